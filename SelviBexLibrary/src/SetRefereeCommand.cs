using System;
using System.Data.SqlClient;
using System.Linq;
using Csla;
using Csla.Data;

namespace SelviBex.Library
{
    [Serializable()]
    public class SetRefereeCommand : Csla.CommandBase
    {
        public string Referee { get; set; }

        private string UserName { get; set; }

        /// <summary>
        /// Returns null without touching the database when nobody is signed in. Otherwise it
        /// returns the copy coming back from the portal, and that copy carries the result, not this
        /// instance.
        /// </summary>
        public SetRefereeCommand ExecuteServerCode()
        {
            if (!Csla.ApplicationContext.User.Identity.IsAuthenticated)
            {
                return null;
            }

            return Csla.DataPortal.Execute<SetRefereeCommand>(this);
        }

        protected override void DataPortal_Execute()
        {
            using (var ctx = Csla.Data.ContextManager<DalLinq.SelviBexDataContext>.GetManager("SelviBex"))
            {
                // Referee is replaced with the procedure's returned value. Single throws unless
                // exactly one row comes back.
                this.Referee = ctx.DataContext.SetReferee(this.UserName, this.Referee).Single().RetType;
            }
        }

        public SetRefereeCommand(string username, string referee)
        {
            this.UserName = username;
            this.Referee = referee;
        }
    }
}
