using System;
using System.Security.Principal;
using System.Data.SqlClient;
using Csla.Data;

namespace SelviBex.Library.Security
{
    [Serializable()]
    public class SelviBexPrincipal : Csla.Security.BusinessPrincipalBase
    {
        private SelviBexPrincipal(IIdentity identity)
            : base(identity)
        {
        }

        public static bool Login(string username, string pwd)
        {
            return SetPrincipal(SelviBexIdentity.GetIdentity(username, pwd));
        }

        public static bool Login(string username, string pwd, string systemid, string computername)
        {
            return SetPrincipal(SelviBexIdentity.GetIdentity(username, pwd, systemid, computername));
        }

        /// <summary>
        /// The principal is installed even when authentication fails, so a failed login leaves an
        /// unauthenticated user in place of the previous one. The return value is the only sign of
        /// success.
        /// </summary>
        private static bool SetPrincipal(SelviBexIdentity identity)
        {
            SelviBexPrincipal principal = new SelviBexPrincipal(identity);
            Csla.ApplicationContext.User = principal;

            return identity.IsAuthenticated;
        }

        public static void Logout()
        {
            // After this, the IsAuthenticated checks in the factory methods return null.
            SelviBexIdentity identity = SelviBexIdentity.UnauthenticatedIdentity();
            SelviBexPrincipal principal = new SelviBexPrincipal(identity);
            Csla.ApplicationContext.User = principal;
        }

        public static void Logout(string UserName)
        {
            SelviBexIdentity identity = SelviBexIdentity.UnauthenticatedIdentity(UserName);
            SelviBexPrincipal principal = new SelviBexPrincipal(identity);
            Csla.ApplicationContext.User = principal;
        }

        public override bool IsInRole(string role)
        {
            // The cast holds because every principal here is built from a SelviBexIdentity.
            SelviBexIdentity identity = (SelviBexIdentity)this.Identity;
            return identity.IsInRole(role);
        }
    }
}
