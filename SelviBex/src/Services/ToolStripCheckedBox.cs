using System.Windows.Forms;

namespace SelviBex.Services
{
    /// <summary>
    /// A check box on a tool strip.
    /// </summary>
    public class ToolStripCheckedBox : ToolStripControlHost
    {
        public ToolStripCheckedBox()
            : base(new CheckBox())
        {
        }

        public CheckBox CheckBoxStrip
        {
            get { return (CheckBox)Control; }
        }
    }
}
