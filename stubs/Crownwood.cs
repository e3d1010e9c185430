// Stand-in for Crownwood.DotNetMagic.Controls (commercial docking and tab controls, not served here):
// TabControl, TabPage and OfficeStyle with the members the main program calls, built on WinForms' own
// TabControl and TabPage so that the tabs really show. The tab headers are drawn with the page's
// selected/inactive colours and the control's text and hot-text colours.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public enum OfficeStyle
    {
        DarkWhite = 2
    }

    public class TabControl : System.Windows.Forms.TabControl
    {
        private Size imageSize = new Size(16, 16);
        private int hotIndex = -1;

        public TabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
            TextColor = SystemColors.ControlText;
            HotTextColor = SystemColors.HotTrack;
        }

        /// <summary>
        /// These settings are only stored in this stub and change nothing on screen, whereas in
        /// DotNetMagic they set the control's drag, border and style behaviour.
        /// </summary>
        public bool AllowDragReorder { get; set; }
        public bool IDE2005PixelBorder { get; set; }
        public bool OfficeDockSides { get; set; }
        public bool OfficePixelBorder { get; set; }
        public bool ShowDropSelect { get; set; }
        public OfficeStyle OfficeStyle { get; set; }
        public Color TextColor { get; set; }
        public Color HotTextColor { get; set; }

        /// <summary>Tabs on top, or at the bottom when false.</summary>
        public bool PositionTop
        {
            get { return Alignment == TabAlignment.Top; }
            set { Alignment = value ? TabAlignment.Top : TabAlignment.Bottom; }
        }

        /// <summary>Tool tips of the pages are shown on their tabs.</summary>
        public bool TextTips
        {
            get { return ShowToolTips; }
            set { ShowToolTips = value; }
        }

        /// <summary>The image size sets the height of the tab headers.</summary>
        public Size ImageSize
        {
            get { return imageSize; }
            set
            {
                imageSize = value;
                ItemSize = new Size(ItemSize.Width, value.Height);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!HotTrack)
                return;
            int index = -1;
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(e.Location))
                    index = i;
            }
            if (index != hotIndex)
            {
                hotIndex = index;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            if (hotIndex != -1)
            {
                hotIndex = -1;
                Invalidate();
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0 || e.Index >= TabCount)
                return;
            var page = TabPages[e.Index];
            var magicPage = page as TabPage;
            bool selected = e.Index == SelectedIndex;

            Color back = SystemColors.Control;
            Color textBack = Color.Empty;
            Color text = Color.Empty;
            if (magicPage != null)
            {
                back = selected ? magicPage.SelectBackColor : magicPage.InactiveBackColor;
                textBack = selected ? magicPage.SelectTextBackColor : magicPage.InactiveTextBackColor;
                text = selected ? magicPage.SelectTextColor : magicPage.InactiveTextColor;
            }
            if (HotTrack && e.Index == hotIndex && !HotTextColor.IsEmpty)
                text = HotTextColor;
            if (back.IsEmpty)
                back = SystemColors.Control;
            if (text.IsEmpty)
                text = TextColor.IsEmpty ? ForeColor : TextColor;

            using (var brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, e.Bounds);
            if (!textBack.IsEmpty && textBack.A != 0)
            {
                using (var brush = new SolidBrush(textBack))
                    e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, page.Text, Font, e.Bounds, text,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }

    public class TabPage : System.Windows.Forms.TabPage
    {
        private System.Windows.Forms.Control control;

        public TabPage()
        {
            SelectBackColor = SystemColors.Window;
            InactiveBackColor = SystemColors.Control;
        }

        public Color InactiveBackColor { get; set; }
        public Color InactiveTextBackColor { get; set; }
        public Color InactiveTextColor { get; set; }
        public Color SelectBackColor { get; set; }
        public Color SelectTextBackColor { get; set; }
        public Color SelectTextColor { get; set; }

        /// <summary>The text on the page's tab.</summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public string ToolTip
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }

        /// <summary>The control shown on the page, filling it.</summary>
        public System.Windows.Forms.Control Control
        {
            get { return control; }
            set
            {
                if (control != null)
                    Controls.Remove(control);
                control = value;
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                    Controls.Add(control);
                }
            }
        }

        /// <summary>True while the page is the selected page of its tab control; setting true selects it.</summary>
        public bool Selected
        {
            get
            {
                var owner = Parent as System.Windows.Forms.TabControl;
                return owner != null && owner.SelectedTab == this;
            }
            set
            {
                var owner = Parent as System.Windows.Forms.TabControl;
                if (value && owner != null)
                    owner.SelectedTab = this;
            }
        }
    }
}
