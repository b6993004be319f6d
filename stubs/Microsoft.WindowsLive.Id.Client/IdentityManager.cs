// Stands in for the Windows Live ID client (Microsoft.WindowsLive.Id.Client), whose sign-in service
// is not to be had here. Written from its callers (MDIParent): a name given to CreateIdentity counts
// as stored, so Silent sign-in succeeds for it; the interactive sign-in asks for a name in SignInForm.
using System;
using System.Linq;

namespace Microsoft.WindowsLive.Id.Client
{
    /// <summary>Which credentials of a user are stored on this computer.</summary>
    public enum CredentialType
    {
        None,
        SignInNameAndPassword
    }

    /// <summary>Passed to Identity.Authenticate to sign in from the stored credentials, without a dialog.</summary>
    public enum AuthenticationType
    {
        Silent
    }

    /// <summary>The error every member of the client throws.</summary>
    public class WLLogOnException : Exception
    {
        public WLLogOnException(string errorString, Uri flowUrl = null) : base(errorString)
        {
            ErrorString = errorString;
            FlowUrl = flowUrl;
        }

        public string ErrorString { get; }
        /// <summary>A page where the user can correct the cause, or null.</summary>
        public Uri FlowUrl { get; }
    }

    /// <summary>The application's connection to the sign-in service; creates the identities.</summary>
    public class IdentityManager
    {
        IdentityManager() { }

        public static IdentityManager CreateInstance(string applicationId, string applicationName)
        {
            if (string.IsNullOrEmpty(applicationId) || string.IsNullOrEmpty(applicationName))
                throw new WLLogOnException("The application id and name must be given.");
            return new IdentityManager();
        }

        /// <summary>An identity without a user; it can only sign in interactively.</summary>
        public Identity CreateIdentity()
        {
            return new Identity(null, CredentialType.None);
        }

        /// <summary>An unauthenticated identity for a stored sign-in name; null acts as CreateIdentity().</summary>
        public Identity CreateIdentity(string userName)
        {
            if (userName == null) return CreateIdentity();
            Identity.CheckName(userName);
            return new Identity(userName, CredentialType.SignInNameAndPassword);
        }
    }

    /// <summary>One user of the application and whether the user is signed in.</summary>
    public class Identity
    {
        internal Identity(string userName, CredentialType saved)
        {
            UserName = userName;
            SavedCredentials = saved;
        }

        public string UserName { get; private set; }
        public CredentialType SavedCredentials { get; }
        public bool IsAuthenticated { get; private set; }

        internal static void CheckName(string userName)
        {
            if (userName.Length == 0 || userName.Any(char.IsWhiteSpace))
                throw new WLLogOnException("'" + userName + "' is not a valid sign-in name.");
        }

        /// <summary>Interactive sign-in: asks for the sign-in name unless already signed in; false when the user cancels.</summary>
        public bool Authenticate()
        {
            if (IsAuthenticated) return true;
            using (var form = new SignInForm(UserName))
            {
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
                string name = form.SignInName.Trim();
                CheckName(name);
                UserName = name;
            }
            return IsAuthenticated = true;
        }

        /// <summary>Silent sign-in from the stored credentials; false when none are stored.</summary>
        public bool Authenticate(AuthenticationType authType)
        {
            return IsAuthenticated = SavedCredentials == CredentialType.SignInNameAndPassword;
        }

        /// <summary>Ends the sign-in; the identity can sign in again.</summary>
        public void CloseIdentityHandle()
        {
            IsAuthenticated = false;
        }
    }
}
