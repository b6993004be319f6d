using System;

namespace SelviBex.Library
{
    /// <summary>
    /// A message with display data for both sender and target. The constructor is internal, so only
    /// this assembly creates instances.
    /// </summary>
    [Serializable()]
    public class MessageInfo : Csla.ReadOnlyBase<MessageInfo>
    {
        public int Id { get; set; }
        public string SendUser { get; set; }
        public string Msg { get; set; }
        public string TargetUser { get; set; }
        /// <summary>
        /// SmartDate rather than DateTime, so an unset send date can be held as empty.
        /// </summary>
        public Csla.SmartDate SendDate { get; set; }
        public bool IsRead { get; set; }
        /// <summary>
        /// Sid and ShowSid come in pairs for each user. Elsewhere in this library, ShowSid decides
        /// whether the Sid or the user name is displayed.
        /// </summary>
        public int SendUserSid { get; set; }
        public bool SendUserShowSid { get; set; }
        public int TargetUserSid { get; set; }
        public bool TargetUserShowSid { get; set; }

        internal MessageInfo(int id, string senduser, string msg, string targetuser, Csla.SmartDate senddate,
            bool isread, int sendusersid, bool sendusershowsid, int targetusersid, bool targetusershowsid)
        {
            this.SendUser = senduser;
            this.Msg = msg;
            this.Id = id;
            this.TargetUser = targetuser;
            this.SendDate = senddate;
            this.IsRead = isread;
            this.SendUserSid = sendusersid;
            this.SendUserShowSid = sendusershowsid;
            this.TargetUserSid = targetusersid;
            this.TargetUserShowSid = targetusershowsid;
        }
    }
}
