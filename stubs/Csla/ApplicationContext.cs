// Stand-in for CSLA .NET 3.x (Csla.ApplicationContext), written from the SelviBex callers.
using System.Security.Principal;

namespace Csla
{
    /// <summary>
    /// The current user, process wide (the program is a single-user WinForms application).
    /// </summary>
    public static class ApplicationContext
    {
        private static IPrincipal _user = Anonymous();

        /// <summary>Starts as, and falls back to, an unauthenticated principal with no roles.</summary>
        public static IPrincipal User
        {
            get { return _user; }
            set { _user = value ?? Anonymous(); }
        }

        private static IPrincipal Anonymous() => new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
    }
}

namespace Csla.Serialization
{
    // Callers import this namespace; nothing in it is used.
    internal static class NamespaceMarker { }
}
