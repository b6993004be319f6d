namespace SelviBex.User
{
    /// <summary>Makes a server template, or edits a header.</summary>
    public class frmNewSTemplate : NewTemplateBase
    {
        public frmNewSTemplate()
            : base("New Server Template", false, true)
        {
        }
    }
}
