using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using SelviBex.Download.WebSite;

namespace SelviBex.Download.Editor
{
	/// <summary>
	/// Edits a text in a box that drops down under the grid row.
	/// </summary>
	public class UIStringEditorControl : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return context != null && context.Instance != null ? UITypeEditorEditStyle.DropDown : UITypeEditorEditStyle.None;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService svc = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (context == null || context.Instance == null || svc == null)
				return base.EditValue(context, provider, value);

			TextBox tb = new TextBox();
			tb.Multiline = true;
			tb.AcceptsReturn = true;
			tb.ScrollBars = ScrollBars.Vertical;
			tb.Size = new Size(250, 100);
			tb.Text = value as string;
			svc.DropDownControl(tb);
			return UIStringEditor.Changed(context, value, tb.Text);
		}
	}

	/// <summary>
	/// Shows a text in SourceCodeViewer; it can be changed there unless the property is read-only.
	/// </summary>
	public class UIStringEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return context != null && context.Instance != null ? UITypeEditorEditStyle.Modal : UITypeEditorEditStyle.None;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null)
				return base.EditValue(context, provider, value);

			bool readOnly = context.PropertyDescriptor != null && context.PropertyDescriptor.IsReadOnly;
			SourceCodeViewer viewer = new SourceCodeViewer();
			viewer.Source = value is byte[] ? Encoding.Default.GetString((byte[])value) : value as string;
			viewer.ReadOnly = readOnly;
			if (viewer.ShowDialog() != DialogResult.OK || readOnly)
				return value;
			return Changed(context, value, viewer.Source);
		}

		/// <summary>
		/// Returns the new text, telling the node of the change, or the old value when the text is
		/// the same.
		/// </summary>
		internal static object Changed(ITypeDescriptorContext context, object value, string text)
		{
			if (text == ((value as string) ?? string.Empty))
				return value;
			if (context.Instance is WebSiteBase)
				(context.Instance as WebSiteBase).RaiseWSPropertyChange();
			return text;
		}
	}
}
