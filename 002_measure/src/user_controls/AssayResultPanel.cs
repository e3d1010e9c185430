/*
 * Stacks a read-only monospaced rich text box above an OK/Cancel pair. Both are public fields, so
 * the host writes the result and wires the buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace measure.user_controls
{
    /// <summary>
    /// The result text of a finished run with a button to acknowledge it.
    /// </summary>
    public class AssayResultPanel : UserControl
    {
        public RichTextBox textBox1;
        public ucOkCancel ucOkCancel1;

        public AssayResultPanel()
        {
            textBox1 = new RichTextBox();
            ucOkCancel1 = new ucOkCancel();
            SuspendLayout();

            textBox1.Name = "textBox1";
            // A fixed-width font keeps column-aligned result text lined up.
            textBox1.Font = new Font("Courier New", 9.75F);
            textBox1.Location = new Point(10, 10);
            textBox1.Size = new Size(590, 540);
            // Anchored on all sides, the text grows with the panel, while the buttons anchored
            // bottom-right stay in the corner.
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.ReadOnly = true;
            textBox1.BackColor = Color.White;

            ucOkCancel1.Name = "ucOkCancel1";
            ucOkCancel1.Location = new Point(315, 565);
            ucOkCancel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.Add(textBox1);
            Controls.Add(ucOkCancel1);
            Name = "AssayResultPanel";
            Size = new Size(610, 614);
            ResumeLayout(false);
        }
    }
}
