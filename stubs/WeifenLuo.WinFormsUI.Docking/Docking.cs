// Stands in for DockPanelSuite (WeifenLuo.WinFormsUI.Docking), whose served build has no theme and
// shows no content under Mono. Written from its callers (MDIParent and the designers of
// WebSiteEditor, WebSitePanel, frmHttpMessage, CodeForm): a DockContent shown in a DockPanel becomes
// an MDI child of the panel's form when that form is an MDI container, else a child form inside the
// panel; either way the panel lays it out on the side its DockState names. As DockPanelSuite's tabs,
// one content of a side is in front: showing one hides the others of its DockState, and when the
// one in front closes or hides, the last shown of them comes back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    [Flags]
    public enum DockAreas
    {
        Float = 1,
        DockLeft = 2,
        DockRight = 4,
        DockTop = 8,
        DockBottom = 16,
        Document = 32
    }

    public enum DockState
    {
        Unknown,
        Float,
        Document,
        DockTop,
        DockLeft,
        DockBottom,
        DockRight,
        Hidden
    }

    public enum DocumentStyle
    {
        DockingMdi,
        DockingWindow,
        SystemMdi
    }

    public interface IDockContent
    {
        DockPanel DockPanel { get; }
        DockState DockState { get; }
    }

    /// <summary>The area of the main window that holds the contents and lays them out.</summary>
    public class DockPanel : Panel
    {
        const double SidePortion = 0.25;
        readonly List<DockContent> mContents = new List<DockContent>();
        readonly HashSet<Control> mAreas = new HashSet<Control>();

        public DockPanel()
        {
            DockBottomPortion = 0.25;
            DocumentStyle = DocumentStyle.DockingMdi;
        }

        /// <summary>The contents shown in this panel and not yet disposed, in the order last shown.</summary>
        public IReadOnlyList<IDockContent> Contents => mContents;
        public IDockContent ActiveAutoHideContent { get; set; }
        /// <summary>Height of the bottom side: a fraction of the area (up to 1) or pixels.</summary>
        public double DockBottomPortion { get; set; }
        public DocumentStyle DocumentStyle { get; set; }
        public bool ShowDocumentIcon { get; set; }

        internal void Add(DockContent content)
        {
            if (mAreas.Add(content.Parent)) content.Parent.Resize += (s, e) => LayoutContents();
            bool known = mContents.Remove(content);
            mContents.Add(content);
            if (known) return;
            content.VisibleChanged += (s, e) =>
            {
                if (!content.Visible && !content.Behind)
                    mContents.LastOrDefault(c => c.Behind && c.DockState == content.DockState && c.Parent == content.Parent)?.Show(this, content.DockState);
                LayoutContents();
            };
            content.Disposed += (s, e) => mContents.Remove(content);
        }

        /// <summary>Sides take their strips in the order shown; documents fill the rest; floats stay put.</summary>
        internal void LayoutContents()
        {
            foreach (var area in mContents.Where(c => c.Visible && c.Parent != null).GroupBy(c => c.Parent))
            {
                Rectangle r = area.Key.ClientRectangle;
                foreach (var c in area.Where(c => c.DockState >= DockState.DockTop && c.DockState <= DockState.DockRight))
                {
                    double portion = c.DockState == DockState.DockBottom ? DockBottomPortion : SidePortion;
                    bool across = c.DockState == DockState.DockTop || c.DockState == DockState.DockBottom;
                    int size = Math.Min((int)(portion > 1 ? portion : portion * (across ? area.Key.ClientSize.Height : area.Key.ClientSize.Width)), across ? r.Height : r.Width);
                    if (c.DockState == DockState.DockLeft) { c.Bounds = new Rectangle(r.X, r.Y, size, r.Height); r.X += size; r.Width -= size; }
                    else if (c.DockState == DockState.DockRight) { r.Width -= size; c.Bounds = new Rectangle(r.Right, r.Y, size, r.Height); }
                    else if (c.DockState == DockState.DockTop) { c.Bounds = new Rectangle(r.X, r.Y, r.Width, size); r.Y += size; r.Height -= size; }
                    else { r.Height -= size; c.Bounds = new Rectangle(r.X, r.Bottom, r.Width, size); }
                }
                foreach (var c in area.Where(c => c.DockState == DockState.Document)) c.Bounds = r;
            }
        }
    }

    /// <summary>A window that docks in a DockPanel.</summary>
    public class DockContent : Form, IDockContent
    {
        /// <summary>Hidden while another content of its DockState is in front.</summary>
        internal bool Behind;

        public DockContent()
        {
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
        }

        public string TabText { get; set; }
        /// <summary>The state Show(DockPanel) docks into.</summary>
        public DockState ShowHint { get; set; }
        public DockAreas DockAreas { get; set; }
        /// <summary>When set, the user's close hides the content instead of disposing it.</summary>
        public bool HideOnClose { get; set; }
        public bool CloseButton { get => ControlBox; set => ControlBox = value; }
        public DockPanel DockPanel { get; private set; }
        public DockState DockState { get; private set; }

        /// <summary>Shows in the panel at ShowHint, or else at the first state DockAreas allows.</summary>
        public void Show(DockPanel dockPanel)
        {
            DockState state = ShowHint;
            if (state == DockState.Unknown || state == DockState.Hidden)
                state = new[] { DockState.Document, DockState.DockLeft, DockState.DockRight, DockState.DockTop,
                    DockState.DockBottom, DockState.Float }.FirstOrDefault(IsAllowed);
            Show(dockPanel, state);
        }

        /// <summary>An MDI child of the panel's form when that form is an MDI container, else a window inside the panel.</summary>
        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (dockPanel == null) throw new ArgumentNullException("dockPanel");
            if (!IsAllowed(dockState)) throw new InvalidOperationException(dockState + " is not in DockAreas (" + DockAreas + ").");
            Form main = dockPanel.FindForm();
            if (main != null && main.IsMdiContainer)
            {
                MdiParent = main;
                // The MDI client sits under the panel, which fills the same area: bring it up.
                main.Controls.OfType<MdiClient>().First().BringToFront();
            }
            else if (Parent != dockPanel)
            {
                TopLevel = false;
                FormBorderStyle = FormBorderStyle.SizableToolWindow;
                dockPanel.Controls.Add(this);
            }
            DockPanel = dockPanel;
            DockState = dockState;
            Behind = false;
            foreach (DockContent c in dockPanel.Contents.OfType<DockContent>().Where(c => c != this && c.DockState == dockState && dockState != DockState.Float && c.Visible && c.Parent == Parent).ToList())
            {
                c.Behind = true;
                c.Hide();
            }
            dockPanel.Add(this);
            Show();
            Activate();
            dockPanel.LayoutContents();
        }

        bool IsAllowed(DockState state)
        {
            DockAreas area;
            return Enum.TryParse(state.ToString(), out area) && (DockAreas & area) != 0;
        }

        /// <summary>A shown content disposed on its own leaves its panel hidden, so its VisibleChanged handlers run.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Visible && Parent != null && !Parent.Disposing) Hide();
            base.Dispose(disposing);
        }

        /// <summary>Under Mono a maximized MDI child hides without VisibleChanged; a tab has no maximized state to keep.</summary>
        protected override void SetVisibleCore(bool value)
        {
            if (!value && WindowState == FormWindowState.Maximized) WindowState = FormWindowState.Normal;
            base.SetVisibleCore(value);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel || !HideOnClose || e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
            DockState = DockState.Hidden;
        }
    }
}
