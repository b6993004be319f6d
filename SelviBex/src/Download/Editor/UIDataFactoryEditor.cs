using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using SelviBex.Download.Editor.CodeEditor;
using SelviBex.Download.Factory;
using SelviBex.Download.WebSite;

namespace SelviBex.Download.Editor
{
	/// <summary>
	/// Opens CodeForm on a page's Event in a dialog; OK writes the code, references and language
	/// back into the Event (the grid shows the Event read-only, so it is changed in place).
	/// </summary>
	public class UIDataFactoryEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return context != null && context.Instance != null ? UITypeEditorEditStyle.Modal : UITypeEditorEditStyle.None;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			Event ev = value as Event;
			if (context == null || context.Instance == null || ev == null)
				return base.EditValue(context, provider, value);

			CodeForm code = new CodeForm();
			code.TopLevel = false;
			code.FormBorderStyle = FormBorderStyle.None;
			code.Dock = DockStyle.Fill;
			code.NameSpace = ev.NameSpace;
			code.Code = ev.Code;
			code.Function = ev.Function;
			code.AssemblyList = new List<string>(ev.References);
			code.CodeLanguage = ev.Language;
			WebSiteLink link = context.Instance as WebSiteLink;
			if (link != null)
				code.InitPageTree(link.Page);

			using (Form dlg = new Form())
			{
				Button ok, cancel;
				FlowLayoutPanel buttons = SourceCodeViewer.ButtonBar(out ok, out cancel);
				dlg.Controls.Add(code);
				dlg.Controls.Add(buttons);
				dlg.CancelButton = cancel;
				dlg.ClientSize = new Size(680, 480);
				dlg.StartPosition = FormStartPosition.CenterScreen;
				dlg.Text = code.Text;
				code.Visible = true;
				// Mono's ShowDialog disables every open form, CodeForm among them: enable it again once shown.
				dlg.Load += delegate { code.Enabled = true; };
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					ev.NameSpace = code.NameSpace;
					ev.Code = code.Code;
					ev.Function = code.Function;
					ev.References = code.AssemblyList;
					ev.Language = code.CodeLanguage;
					if (context.Instance is WebSiteBase)
						(context.Instance as WebSiteBase).RaiseWSPropertyChange();
				}
			}
			return value;
		}
	}
}
