// Stand-in for the third-party MyControlLibrary tab control, which is not to be had here: a
// TabControl that draws its own headers, each with a close mark; a click on the mark raises OnClose.
// While disabled it raises no SelectedIndexChanged.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyControlLibrary
{
    public class CloseEventArgs : EventArgs
    {
        private int tabIndex;

        public CloseEventArgs(int tabIndex)
        {
            this.tabIndex = tabIndex;
        }

        public int TabIndex { get { return tabIndex; } }
    }

    public class TabPageEx : TabPage
    {
    }

    public class TabCtlEx : TabControl
    {
        public delegate void OnHeaderCloseDelegate(object sender, CloseEventArgs e);

        public event OnHeaderCloseDelegate OnClose;

        /// <summary>
        /// When set, a click on the close mark asks before OnClose is raised.
        /// </summary>
        public bool ConfirmOnClose { get; set; }

        public TabCtlEx()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// The close mark's square at the right end of a header.
        /// </summary>
        public Rectangle GetCloseRect(int index)
        {
            Rectangle r = GetTabRect(index);
            return new Rectangle(r.Right - 16, r.Top + (r.Height - 10) / 2, 10, 10);
        }

        /// <summary>
        /// A disabled control keeps its selection changes to itself: the owner disables it while
        /// it adds and selects a page whose pairing is not yet complete.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (Enabled) base.OnSelectedIndexChanged(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= TabPages.Count) return;
            TabPage page = TabPages[e.Index];
            Rectangle r = e.Bounds;
            e.Graphics.FillRectangle(e.Index == SelectedIndex ? Brushes.White : SystemBrushes.Control, r);
            TextRenderer.DrawText(e.Graphics, page.Text, Font, new Rectangle(r.X + 4, r.Y, r.Width - 24, r.Height),
                page.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
            Rectangle c = GetCloseRect(e.Index);
            using (Pen pen = new Pen(Color.DimGray, 2))
            {
                e.Graphics.DrawLine(pen, c.Left, c.Top, c.Right, c.Bottom);
                e.Graphics.DrawLine(pen, c.Right, c.Top, c.Left, c.Bottom);
            }
            base.OnDrawItem(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (!GetCloseRect(i).Contains(e.Location)) continue;
                if (ConfirmOnClose && MessageBox.Show("Zamknąć zakładkę '" + TabPages[i].Text.Trim() + "' ?", "",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                if (OnClose != null) OnClose(this, new CloseEventArgs(i));
                return;
            }
        }
    }
}
