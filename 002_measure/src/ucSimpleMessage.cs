/*
 * Provides a reusable message panel with a text label, an optional image and OK/Cancel buttons,
 * usable from any thread. Show fills in text, handlers and button captions on the UI thread.
 * Unless waiting is turned off, it then blocks the calling thread until a button is tapped, and
 * hides the panel. Each tap runs the current handler and signals an auto-reset event that the
 * waiting Show is blocked on. Hide and re-showing over a visible panel both restore defaults:
 * localised captions, no image, a visible Cancel button, and a pending WaitForClick value. The
 * ShowOk and ShowBoth overloads differ only in which handlers and captions they pass on.
 */
using log4net;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace measure
{
    public partial class ucSimpleMessage : UserControl
    {
        /// <summary>
        /// Read when a button is tapped, not when subscribed, so replacing these fields changes
        /// what the next tap runs.
        /// </summary>
        public Action okClick;
        public Action cancelClick;

        private System.ComponentModel.IContainer components = null;

        public string Message
        {
            set { InvokeAction(() => label1.Text = value); }
        }

        /// <summary>
        /// The protected getter lets the overloads keep the current caption when no new text is
        /// given.
        /// </summary>
        public string OkButtonText
        {
            protected get { return ucOkCancel1.buttonOk.Text; }
            set { InvokeAction(() => ucOkCancel1.buttonOk.Text = value); }
        }

        public string CancelButtonText
        {
            protected get { return ucOkCancel1.buttonCancel.Text; }
            set { InvokeAction(() => ucOkCancel1.buttonCancel.Text = value); }
        }

        public Image MessageImage
        {
            set { InvokeAction(() => label1.Image = value); }
        }

        /// <summary>
        /// waitForClick is what Show uses now; nextWaitForClick is a value set while visible that
        /// takes effect at the next SetDefaults.
        /// </summary>
        private bool waitForClick = true;
        private bool nextWaitForClick = true;
        public bool WaitForClick
        {
            get
            {
                return waitForClick;
            }
            set
            {
                // For example, setting false while shown keeps this Show waiting; after Hide,
                // SetDefaults copies false into waitForClick, so the following Show returns at
                // once, and the Hide after that puts true back.
                if (this.Visible)
                {
                    nextWaitForClick = value;
                }
                else
                {
                    waitForClick = value;
                    nextWaitForClick = true;
                }
            }
        }

        /// <summary>
        /// Auto-reset so each button tap releases exactly one waiting Show call; a tap with nobody
        /// waiting is cleared when the next message is shown.
        /// </summary>
        private AutoResetEvent autoEvent = new AutoResetEvent(false);




        public ucSimpleMessage()
        {
            InitializeComponent();
            this.MessageImage = null;
            // The handler runs before Set, so a waiting Show returns only after the handler has
            // finished.
            ucOkCancel1.okClicked += new Action(() =>
                {
                    okClick();
                    autoEvent.Set();
                });
            ucOkCancel1.cancelClicked += new Action(() =>
                {
                    cancelClick();
                    autoEvent.Set();
                });

            SetDefaults();
        }

        /// <summary>
        /// Derived classes override this to rebind handlers and must call the base to keep the
        /// WaitForClick hand-over.
        /// </summary>
        protected virtual void SetDefaults()
        {
            SetDefaultsVisuals();

            waitForClick = nextWaitForClick;
            nextWaitForClick = true;
        }

        protected virtual void SetDefaultsVisuals()
        {
            this.OkButtonText = measure.Localisation.LanguageResource.GetString("ok"); 
            this.CancelButtonText = measure.Localisation.LanguageResource.GetString("cancel");
            this.MessageImage = null;

            ucOkCancel1.buttonCancel.Visible = true;
        }

        public void SetContent(string message, Action okClick, Action cancelClick)
        {
            // A null cancel handler hides the Cancel button, which is how ShowOk offers a single
            // button.
            ucOkCancel1.buttonCancel.Visible = cancelClick != null;
            this.Message = message;
            this.okClick = okClick;
            this.cancelClick = cancelClick;
        }
        public virtual void Show(string message, Action okClick, Action cancelClick, string okText, string cancelText)
        {
            // A message replacing one still on screen resets captions, image and WaitForClick
            // first.
            SetDefaultsIfVisible();

            InvokeAction(() =>
            {
                SetContent(message, okClick, cancelClick);
                this.OkButtonText = okText;
                this.CancelButtonText = cancelText;
                autoEvent.Reset();
                base.Show();
                this.BringToFront();

            });
            // The wait runs on the calling thread after the marshalled block has returned, then
            // the panel hides and restores defaults.
            if (waitForClick)
            {
                    WaitForClickAction();
                    this.Hide();
            }
        }

        private void SetDefaultsIfVisible()
        {
            if (this.Visible)
            {
                InvokeAction(() => SetDefaults());
            }
        }

        protected virtual void WaitForClickAction()
        {
            this.autoEvent.WaitOne();
        }


        public void ShowBoth(string message, Action okClick, Action cancelClick)
        {
            SetDefaultsIfVisible();
            this.Show(message, okClick, cancelClick, OkButtonText, CancelButtonText);
        }
        public void ShowBoth(string message, Action okClick, Action cancelClick, string okText, string cancelText)
        {
            SetDefaultsIfVisible();
            this.Show(message, okClick, cancelClick, okText, cancelText);
        }

        public void ShowOk(string message, Action okClick, string okText)
        {
            SetDefaultsIfVisible();
            this.Show(message, okClick, null, okText, this.CancelButtonText);
        }

        /// <summary>
        /// Reuses the handlers and captions already stored, such as those left by SetContent.
        /// </summary>
        public void ShowBoth(string message)
        {
            SetDefaultsIfVisible();
            this.Show(message, this.okClick, this.cancelClick, OkButtonText, CancelButtonText);
        }

        public void ShowOk(string message)
        {
            SetDefaultsIfVisible();
            this.Show(message, this.okClick, null, OkButtonText, CancelButtonText);
        }

        public void ShowOk(string message, string okText)
        {
            SetDefaultsIfVisible();
            this.Show(message, this.okClick, null, okText, this.CancelButtonText);
        }



        /// <summary>
        /// Invoke is synchronous, so the property or UI change has been applied when this returns,
        /// whichever thread called it.
        /// </summary>
        private void InvokeAction(Action a)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(a);
            }
            else
            {
                a();
            }
        }

        /// <summary>
        /// Hides the control through InvokeAction and also restores defaults, so every dismissal
        /// leaves the panel ready for the next message.
        /// </summary>
        public new void Hide()
        {
            InvokeAction(() =>
                {
                    base.Hide();
                    SetDefaults();
                });
        }

        /// <summary>
        /// Builds a test form and calls Hide from a second thread to exercise the marshalling
        /// through InvokeAction.
        /// </summary>
        public static void Main()
        {
            Form f = new Form();
            ucSimpleMessage l = new ucSimpleMessage();
            l.SetContent("TEST", new Action(() => Console.WriteLine("ok")), new Action(() => Console.WriteLine("Cancel")));
            f.AutoSize = true;
            f.Controls.Add(l);
            f.Show();
            new Thread(() =>
                {
                    l.Hide();
                }).Start();

            Application.Run();
        }


        

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Image = global::measure.Properties.Resources.insert_chips;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.label1.Location = new System.Drawing.Point(50, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(324, 236);
            this.label1.TabIndex = 0;
            this.label1.Text = "hiliaslkdj asldk asld jsalda slj aslkj asldkj asldkj asldkj asldk jasld asld asldk" +
    "j asldja sldjas ldkas dlaj dlaj dlaj d";
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(108, 303);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(285, 37);
            this.ucOkCancel1.TabIndex = 1;
            // 
            // ucSimpleMessage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.Name = "ucSimpleMessage";
            this.Size = new System.Drawing.Size(424, 361);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        public System.Windows.Forms.Label label1;
        /// <summary>
        /// The constructor subscribes to this control's okClicked and cancelClicked events to drive
        /// the handlers and the wait.
        /// </summary>
        public measure.user_controls.ucOkCancel ucOkCancel1;

        #endregion
    }
}
