using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace SelviBex.Download.Editor
{
	/// <summary>
	/// Opens PostDataEditor on a Url, PostData or Referer: the raw text and its parameter list.
	/// </summary>
	public class UIPostDataEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Without an instance there is nothing to edit, so the property grid shows no button.
			return context != null && context.Instance != null ? UITypeEditorEditStyle.Modal : UITypeEditorEditStyle.None;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null)
				return base.EditValue(context, provider, value);

			PostDataEditor editor = new PostDataEditor();
			// A null or non-string value opens as empty text.
			editor.ResultText = value as string ?? string.Empty;
			// Cancel hands back the original value untouched.
			if (editor.ShowDialog() != DialogResult.OK)
				return value;
			return UIStringEditor.Changed(context, value, editor.ResultText);
		}
	}
}
