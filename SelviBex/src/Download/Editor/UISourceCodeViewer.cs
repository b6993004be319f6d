/*
 * Property-grid type editor that edits a string in a modal SourceCodeViewer dialog whenever the
 * context carries an instance, then returns whatever text the dialog holds after it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using SelviBex.Download.WebSite;

namespace SelviBex.Download.Editor
{
    /// <summary>
    /// Editor cho Source Code
    /// </summary>
    public class UISourceCodeViewer : System.Drawing.Design.UITypeEditor
    {
         #region Constructor
        public UISourceCodeViewer()
            : base()
        {
        }
        #endregion

        #region Method
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal only when a real instance is being edited; otherwise no edit button is
            // offered.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }

            return UITypeEditorEditStyle.None;
        }

        [RefreshProperties(RefreshProperties.All)]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || provider == null || context.Instance == null)
                return base.EditValue(provider, value);

            //Trả về đối tượng cần edit
            SourceCodeViewer viewer = new SourceCodeViewer();
            viewer.Source = value as string;
            viewer.ShowDialog();

            // Runs whatever the dialog outcome, because the ShowDialog result is never checked.
            if (context.Instance is WebSiteBase)
                (context.Instance as WebSiteBase).RaiseWSPropertyChange();

            // Read before Dispose so the edited text is taken from the still-live dialog.
            value = viewer.Source;
            viewer.Dispose();

            return value;
        }
        #endregion
    }
}
