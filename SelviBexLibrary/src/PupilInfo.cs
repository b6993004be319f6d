using System;

namespace SelviBex.Library
{
    /// <summary>
    /// A smaller set of the UserInfo fields, built directly through its public constructor.
    /// </summary>
    [Serializable()]
    public class PupilInfo : Csla.ReadOnlyBase<PupilInfo>
    {
        public string UserName { get; set; }

        public int Sid { get; set; }

        public bool ShowSid { get; set; }

        public string Role { get; set; }

        public int PayRef { get; set; }

        public PupilInfo(
            string uname, int sid, bool showsid, string role, int payref)
        {
            this.UserName = uname;
            this.Sid = sid;
            this.ShowSid = showsid;
            this.Role = role;
            this.PayRef = payref;
        }

        /// <summary>
        /// Always empty, so list controls that display ToString show blank entries.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
