using System;

namespace SelviBex.Library
{
    /// <summary>
    /// Read-only only through its base type: it is built with the public constructor rather than
    /// fetched through the data portal, and every property keeps a public setter.
    /// </summary>
    [Serializable()]
    public class UserInfo : Csla.ReadOnlyBase<UserInfo>
    {
        public string UserName { get; set; }

        public int Sid { get; set; }

        public bool ShowSid { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime ExpiredDate { get; set; }

        public DateTime LastActiveDate { get; set; }

        public string Referee { get; set; }

        public bool IsRead { get; set; }

        public string SysMsg { get; set; }

        public string UserMsg { get; set; }

        public string Comment { get; set; }

        public string Role { get; set; }

        public decimal RefRate { get; set; }

        /// <summary>
        /// Only PayDate is nullable, so callers must handle null here but always get a value from
        /// the other dates.
        /// </summary>
        public DateTime? PayDate { get; set; }

        public int PayRef { get; set; }

        public UserInfo(
            string username, int sid, bool showsid, DateTime createdate, DateTime expireddate, DateTime lastactivedate,
            string referee, bool isread, string sysmsg, string usermsg, string comment,
            string role, decimal refrate, DateTime? paydate, int payref)
        {
            this.UserName = username;
            this.Sid = sid;
            this.ShowSid = showsid;
            this.CreateDate = createdate;
            this.ExpiredDate = expireddate;
            this.LastActiveDate = lastactivedate;
            this.Referee = referee;
            this.IsRead = isread;
            this.SysMsg = sysmsg;
            this.UserMsg = usermsg;
            this.Comment = comment;
            this.Role = role;
            this.RefRate = refrate;
            this.PayDate = paydate;
            this.PayRef = payref;
        }

        /// <summary>
        /// Always empty, so anything that displays this object through ToString shows nothing.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
