namespace SelviBex.User
{
    /// <summary>Makes a local template, or edits a header.</summary>
    public class frmNewLTemplate : NewTemplateBase
    {
        public frmNewLTemplate()
            : base("New Local Template", true, false)
        {
        }
    }
}
