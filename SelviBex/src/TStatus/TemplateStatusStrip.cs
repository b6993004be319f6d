using System.ComponentModel;
using System.Windows.Forms;

namespace SelviBex.TStatus
{
	/// <summary>
	/// The status strip of the template editor and panel: the task (page) running, what it is
	/// doing, and how far it has got.
	/// </summary>
	public class TemplateStatusStrip : StatusStrip
	{
		readonly ToolStripStatusLabel lblTask = new ToolStripStatusLabel();
		readonly ToolStripStatusLabel lblInfo = new ToolStripStatusLabel();
		readonly ToolStripProgressBar pbPercentage = new ToolStripProgressBar();

		public TemplateStatusStrip()
		{
			lblInfo.Spring = true;
			lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Items.AddRange(new ToolStripItem[] { lblTask, lblInfo, pbPercentage });
		}

		public TemplateStatusStrip(IContainer container) : this()
		{
			container.Add(this);
		}

		public string TaskMessage
		{
			get { return lblTask.Text; }
			set { lblTask.Text = value; }
		}

		public string InfomationMessage
		{
			get { return lblInfo.Text; }
			set { lblInfo.Text = value; }
		}

		/// <summary>
		/// 0 to 100.
		/// </summary>
		public int Percentage
		{
			get { return pbPercentage.Value; }
			set { pbPercentage.Value = value; }
		}

		/// <summary>
		/// While busy the progress bar runs without a value.
		/// </summary>
		public bool IsBusy
		{
			get { return pbPercentage.Style == ProgressBarStyle.Marquee; }
			set { pbPercentage.Style = value ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks; }
		}
	}
}
