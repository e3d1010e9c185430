/*
 * A fixed-size quit dialog. The constructor keeps the main form and fills the texts from
 * LanguageResource. Each button only calls back into the kept form, which does the work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Asks whether to quit. Yes starts the main form's shutdown, No returns to where the user was;
    /// the main form closes this dialog in both cases.
    /// </summary>
    public class close_form : Form
    {
        private main_form main_form1;

        private Label lbQuestion;
        private Button btYes;
        private Button btNo;

        public close_form(main_form p_main_form)
        {
            main_form1 = p_main_form;
            // This must run before the text lines below, since the label and buttons are null
            // until it creates them.
            InitializeComponent();

            Text = LanguageResource.GetString("application_name");
            lbQuestion.Text = LanguageResource.GetString("quit_question");
            btYes.Text = LanguageResource.GetString("yes");
            btNo.Text = LanguageResource.GetString("no");
        }

        private void btYes_Click(object sender, EventArgs e)
        {
            main_form1.CloseDialogYesAction();
        }

        private void btNo_Click(object sender, EventArgs e)
        {
            main_form1.CloseDialogNoAction();
        }

        private void InitializeComponent()
        {
            lbQuestion = new Label();
            btYes = new Button();
            btNo = new Button();
            SuspendLayout();
            // 
            // lbQuestion
            // 
            lbQuestion.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbQuestion.Location = new Point(20, 20);
            lbQuestion.Name = "lbQuestion";
            lbQuestion.Size = new Size(300, 40);
            lbQuestion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btYes
            // 
            btYes.Location = new Point(65, 75);
            btYes.Name = "btYes";
            btYes.Size = new Size(95, 30);
            btYes.TabIndex = 0;
            btYes.Click += btYes_Click;
            // 
            // btNo
            // 
            btNo.Location = new Point(180, 75);
            btNo.Name = "btNo";
            btNo.Size = new Size(95, 30);
            btNo.TabIndex = 1;
            btNo.Click += btNo_Click;
            // 
            // close_form
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(224, 224, 224);
            ClientSize = new Size(340, 125);
            ControlBox = false;
            Controls.Add(lbQuestion);
            Controls.Add(btYes);
            Controls.Add(btNo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "close_form";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
        }
    }
}
