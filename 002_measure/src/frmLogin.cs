using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Login dialog shown over the main window. A user name and password that match a user row give
    /// that user's role; the main form then shows the login name and the menu buttons of the role.
    /// Quit closes the main window, which asks for confirmation.
    /// </summary>
    public class frmLogin : Form
    {
        private top_level_object tlo1;

        private Label lbTitle;
        private Label lbUserName;
        private Label lbPassword;
        private TextBox tbUserName;
        private TextBox tbPassword;
        private Button btLogin;
        private Button btQuit;

        public frmLogin(top_level_object tlo)
        {
            tlo1 = tlo;
            InitializeComponent();

            Text = LanguageResource.GetString("application_name");
            lbTitle.Text = LanguageResource.GetString("login_title");
            lbUserName.Text = LanguageResource.GetString("user_name");
            lbPassword.Text = LanguageResource.GetString("password");
            btLogin.Text = LanguageResource.GetString("login");
            btQuit.Text = LanguageResource.GetString("quit");
        }

        /// <summary>
        /// The form in which passwords are stored in the user table: the SHA-256 hash of the
        /// password's UTF-8 bytes, in Base64 (44 characters). Used at login and wherever a user's
        /// password is saved.
        /// </summary>
        public static string EncodePassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
            }
        }

        private void btLogin_Click(object sender, EventArgs e)
        {
            UserCredentials.AcquireRole(tbUserName.Text, EncodePassword(tbPassword.Text), DatabaseConfig.db_connection_string);

            if (UserCredentials.GetCredentials(UserCredentials.role.NO_ROLE))
            {
                MessageBox.Show(this, LanguageResource.GetString("wrong_user_name_or_password"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbPassword.Clear();
                tbPassword.Focus();
                return;
            }

            Program.LogInfo(UserCredentials.userName + " " + LanguageResource.GetString("logged_in"));
            tlo1.main_form1.set_label_login_name(UserCredentials.userName);
            tlo1.main_form1.update_main_menu_buttons();
            tlo1.main_form1.update_direct_command();
            Close();
        }

        /// <summary>
        /// Closing the main window asks for confirmation (close_form); on No this dialog comes back.
        /// Under Mono a window that this modal dialog has disabled ignores Close, so the main window
        /// is enabled for the call and disabled again while the dialog stays open.
        /// </summary>
        private void btQuit_Click(object sender, EventArgs e)
        {
            tlo1.main_form1.Enabled = true;
            tlo1.main_form1.Close();
            tlo1.main_form1.Enabled = false;
        }

        private void InitializeComponent()
        {
            lbTitle = new Label();
            lbUserName = new Label();
            lbPassword = new Label();
            tbUserName = new TextBox();
            tbPassword = new TextBox();
            btLogin = new Button();
            btQuit = new Button();
            SuspendLayout();
            // 
            // lbTitle
            // 
            lbTitle.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbTitle.Location = new Point(20, 15);
            lbTitle.Name = "lbTitle";
            lbTitle.Size = new Size(320, 25);
            lbTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbUserName
            // 
            lbUserName.Location = new Point(20, 58);
            lbUserName.Name = "lbUserName";
            lbUserName.Size = new Size(110, 20);
            // 
            // tbUserName
            // 
            tbUserName.Location = new Point(140, 55);
            tbUserName.Name = "tbUserName";
            tbUserName.Size = new Size(200, 20);
            tbUserName.TabIndex = 0;
            // 
            // lbPassword
            // 
            lbPassword.Location = new Point(20, 93);
            lbPassword.Name = "lbPassword";
            lbPassword.Size = new Size(110, 20);
            // 
            // tbPassword
            // 
            tbPassword.Location = new Point(140, 90);
            tbPassword.Name = "tbPassword";
            tbPassword.Size = new Size(200, 20);
            tbPassword.TabIndex = 1;
            tbPassword.UseSystemPasswordChar = true;
            // 
            // btLogin
            // 
            btLogin.Location = new Point(140, 130);
            btLogin.Name = "btLogin";
            btLogin.Size = new Size(95, 30);
            btLogin.TabIndex = 2;
            btLogin.Click += btLogin_Click;
            // 
            // btQuit
            // 
            btQuit.Location = new Point(245, 130);
            btQuit.Name = "btQuit";
            btQuit.Size = new Size(95, 30);
            btQuit.TabIndex = 3;
            btQuit.Click += btQuit_Click;
            // 
            // frmLogin
            // 
            AcceptButton = btLogin;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(224, 224, 224);
            ClientSize = new Size(360, 180);
            ControlBox = false;
            Controls.Add(lbTitle);
            Controls.Add(lbUserName);
            Controls.Add(tbUserName);
            Controls.Add(lbPassword);
            Controls.Add(tbPassword);
            Controls.Add(btLogin);
            Controls.Add(btQuit);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmLogin";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
