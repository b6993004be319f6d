namespace SelviBex.User
{
    /// <summary>Makes a local or a server template, for users holding both roles, or edits a header.</summary>
    public class frmNewTemplate : NewTemplateBase
    {
        public frmNewTemplate()
            : base("New Template", true, true)
        {
        }
    }
}
