/*
 * Forwards each button's click to its event. The buttons start with localised OK and Cancel texts,
 * and the public fields let a host rename or hide them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace measure.user_controls
{
    /// <summary>
    /// An OK and a Cancel button side by side. Each click raises its event; the texts are set by
    /// the host.
    /// </summary>
    public class ucOkCancel : UserControl
    {
        public Button buttonOk;
        public Button buttonCancel;

        public event Action okClicked;
        public event Action cancelClicked;

        public ucOkCancel()
        {
            buttonOk = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            buttonOk.Name = "buttonOk";
            buttonOk.Text = Localisation.LanguageResource.GetString("ok");
            buttonOk.Size = new Size(135, 33);
            buttonOk.Location = new Point(0, 0);
            buttonOk.UseVisualStyleBackColor = true;
            // Without the null check, a click with no subscriber would throw
            // NullReferenceException; now it does nothing.
            buttonOk.Click += (s, e) => { if (okClicked != null) okClicked(); };

            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = Localisation.LanguageResource.GetString("cancel");
            buttonCancel.Size = new Size(135, 33);
            // At x 146, Cancel leaves an 11-pixel gap after the 135-wide OK and ends at 281,
            // inside the 285 width.
            buttonCancel.Location = new Point(146, 0);
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += (s, e) => { if (cancelClicked != null) cancelClicked(); };

            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            Name = "ucOkCancel";
            Size = new Size(285, 37);
            ResumeLayout(false);
        }

        /// <summary>
        /// Only the visibility changes: cancelClicked handlers stay subscribed but cannot fire
        /// while the button is hidden.
        /// </summary>
        public void HideCancel()
        {
            buttonCancel.Visible = false;
        }
    }
}
