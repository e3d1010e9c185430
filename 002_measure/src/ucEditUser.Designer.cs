namespace measure
{
    partial class ucEditUser
    {
        private System.ComponentModel.IContainer components = null;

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
            this.titleLabel = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.user_name = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.first_name = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.last_name = new System.Windows.Forms.TextBox();
            this.lblRole = new System.Windows.Forms.Label();
            this.role = new System.Windows.Forms.ComboBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.password = new System.Windows.Forms.TextBox();
            this.lblPasswordConfirm = new System.Windows.Forms.Label();
            this.password_confirm = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.email = new System.Windows.Forms.TextBox();
            this.send_to_email = new System.Windows.Forms.CheckBox();
            this.lblEmailFormat = new System.Windows.Forms.Label();
            this.email_format = new System.Windows.Forms.ComboBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.notes = new System.Windows.Forms.TextBox();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(23, 19);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(453, 20);
            this.titleLabel.TabIndex = 30;
            this.titleLabel.Text = "User";
            // 
            // lblUserName
            // 
            this.lblUserName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.Location = new System.Drawing.Point(30, 59);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(132, 17);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User name";
            // 
            // user_name
            // 
            this.user_name.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.user_name.Location = new System.Drawing.Point(170, 56);
            this.user_name.MaxLength = 20;
            this.user_name.Name = "user_name";
            this.user_name.Size = new System.Drawing.Size(200, 20);
            this.user_name.TabIndex = 1;
            // 
            // lblFirstName
            // 
            this.lblFirstName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstName.Location = new System.Drawing.Point(30, 91);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(132, 17);
            this.lblFirstName.TabIndex = 2;
            this.lblFirstName.Text = "First name";
            // 
            // first_name
            // 
            this.first_name.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.first_name.Location = new System.Drawing.Point(170, 88);
            this.first_name.MaxLength = 50;
            this.first_name.Name = "first_name";
            this.first_name.Size = new System.Drawing.Size(200, 20);
            this.first_name.TabIndex = 3;
            // 
            // lblLastName
            // 
            this.lblLastName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastName.Location = new System.Drawing.Point(30, 123);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(132, 17);
            this.lblLastName.TabIndex = 4;
            this.lblLastName.Text = "Last name";
            // 
            // last_name
            // 
            this.last_name.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.last_name.Location = new System.Drawing.Point(170, 120);
            this.last_name.MaxLength = 50;
            this.last_name.Name = "last_name";
            this.last_name.Size = new System.Drawing.Size(200, 20);
            this.last_name.TabIndex = 5;
            // 
            // lblRole
            // 
            this.lblRole.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRole.Location = new System.Drawing.Point(30, 155);
            this.lblRole.Name = "lblRole";
            this.lblRole.Size = new System.Drawing.Size(132, 17);
            this.lblRole.TabIndex = 6;
            this.lblRole.Text = "User role";
            // 
            // role
            // 
            this.role.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.role.Location = new System.Drawing.Point(170, 152);
            this.role.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.role.Name = "role";
            this.role.Size = new System.Drawing.Size(200, 20);
            this.role.TabIndex = 7;
            // 
            // lblPassword
            // 
            this.lblPassword.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(30, 187);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(132, 17);
            this.lblPassword.TabIndex = 8;
            this.lblPassword.Text = "Password";
            // 
            // password
            // 
            this.password.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.password.Location = new System.Drawing.Point(170, 184);
            this.password.MaxLength = 50;
            this.password.UseSystemPasswordChar = true;
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(200, 20);
            this.password.TabIndex = 9;
            // 
            // lblPasswordConfirm
            // 
            this.lblPasswordConfirm.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPasswordConfirm.Location = new System.Drawing.Point(30, 219);
            this.lblPasswordConfirm.Name = "lblPasswordConfirm";
            this.lblPasswordConfirm.Size = new System.Drawing.Size(132, 17);
            this.lblPasswordConfirm.TabIndex = 10;
            this.lblPasswordConfirm.Text = "Confirm password";
            // 
            // password_confirm
            // 
            this.password_confirm.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.password_confirm.Location = new System.Drawing.Point(170, 216);
            this.password_confirm.MaxLength = 50;
            this.password_confirm.UseSystemPasswordChar = true;
            this.password_confirm.Name = "password_confirm";
            this.password_confirm.Size = new System.Drawing.Size(200, 20);
            this.password_confirm.TabIndex = 11;
            // 
            // lblEmail
            // 
            this.lblEmail.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.Location = new System.Drawing.Point(30, 251);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(132, 17);
            this.lblEmail.TabIndex = 12;
            this.lblEmail.Text = "E-mail";
            // 
            // email
            // 
            this.email.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.email.Location = new System.Drawing.Point(170, 248);
            this.email.MaxLength = 100;
            this.email.Name = "email";
            this.email.Size = new System.Drawing.Size(394, 20);
            this.email.TabIndex = 13;
            // 
            // send_to_email
            // 
            this.send_to_email.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.send_to_email.Location = new System.Drawing.Point(30, 280);
            this.send_to_email.Name = "send_to_email";
            this.send_to_email.Size = new System.Drawing.Size(300, 20);
            this.send_to_email.TabIndex = 14;
            this.send_to_email.Text = "Send reports by e-mail";
            // 
            // lblEmailFormat
            // 
            this.lblEmailFormat.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailFormat.Location = new System.Drawing.Point(30, 315);
            this.lblEmailFormat.Name = "lblEmailFormat";
            this.lblEmailFormat.Size = new System.Drawing.Size(132, 17);
            this.lblEmailFormat.TabIndex = 15;
            this.lblEmailFormat.Text = "E-mail format";
            // 
            // email_format
            // 
            this.email_format.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.email_format.Location = new System.Drawing.Point(170, 312);
            this.email_format.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.email_format.Name = "email_format";
            this.email_format.Size = new System.Drawing.Size(200, 20);
            this.email_format.TabIndex = 16;
            // 
            // lblNotes
            // 
            this.lblNotes.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotes.Location = new System.Drawing.Point(30, 347);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(132, 17);
            this.lblNotes.TabIndex = 17;
            this.lblNotes.Text = "Notes";
            // 
            // notes
            // 
            this.notes.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.notes.Location = new System.Drawing.Point(170, 344);
            this.notes.MaxLength = 255;
            this.notes.Multiline = true;
            this.notes.Name = "notes";
            this.notes.Size = new System.Drawing.Size(394, 45);
            this.notes.TabIndex = 18;
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(355, 650);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(214, 37);
            this.ucOkCancel1.TabIndex = 19;
            // 
            // ucEditUser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.user_name);
            this.Controls.Add(this.lblFirstName);
            this.Controls.Add(this.first_name);
            this.Controls.Add(this.lblLastName);
            this.Controls.Add(this.last_name);
            this.Controls.Add(this.lblRole);
            this.Controls.Add(this.role);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.password);
            this.Controls.Add(this.lblPasswordConfirm);
            this.Controls.Add(this.password_confirm);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.email);
            this.Controls.Add(this.send_to_email);
            this.Controls.Add(this.lblEmailFormat);
            this.Controls.Add(this.email_format);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.notes);
            this.Controls.Add(this.titleLabel);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.Name = "ucEditUser";
            this.Size = new System.Drawing.Size(594, 707);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox user_name;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox first_name;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox last_name;
        private System.Windows.Forms.Label lblRole;
        private System.Windows.Forms.ComboBox role;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox password;
        private System.Windows.Forms.Label lblPasswordConfirm;
        private System.Windows.Forms.TextBox password_confirm;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox email;
        private System.Windows.Forms.CheckBox send_to_email;
        private System.Windows.Forms.Label lblEmailFormat;
        private System.Windows.Forms.ComboBox email_format;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.TextBox notes;
        private measure.user_controls.ucOkCancel ucOkCancel1;
    }
}
