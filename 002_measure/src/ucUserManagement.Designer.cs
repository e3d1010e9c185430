namespace measure
{
    partial class ucUserManagement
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
            this.btnDeleteUser = new System.Windows.Forms.Button();
            this.btnEditUser = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnResetPassword = new System.Windows.Forms.Button();
            this.btnNewUser = new System.Windows.Forms.Button();
            this.lblUserManagementTitle = new System.Windows.Forms.Label();
            this.user_list = new System.Windows.Forms.ListView();
            this.user_id = new System.Windows.Forms.ColumnHeader();
            this.last_name = new System.Windows.Forms.ColumnHeader();
            this.first_name = new System.Windows.Forms.ColumnHeader();
            this.user_name = new System.Windows.Forms.ColumnHeader();
            this.user_role = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // btnDeleteUser
            // 
            this.btnDeleteUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteUser.BackColor = System.Drawing.Color.Teal;
            this.btnDeleteUser.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnDeleteUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteUser.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnDeleteUser.ImageIndex = 0;
            this.btnDeleteUser.Location = new System.Drawing.Point(355, 566);
            this.btnDeleteUser.Name = "btnDeleteUser";
            this.btnDeleteUser.Size = new System.Drawing.Size(214, 32);
            this.btnDeleteUser.TabIndex = 55;
            this.btnDeleteUser.Text = "&Delete user";
            this.btnDeleteUser.UseVisualStyleBackColor = false;
            this.btnDeleteUser.Click += new System.EventHandler(this.btnDeleteUser_Click);
            // 
            // btnEditUser
            // 
            this.btnEditUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditUser.BackColor = System.Drawing.Color.Teal;
            this.btnEditUser.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnEditUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEditUser.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnEditUser.ImageIndex = 0;
            this.btnEditUser.Location = new System.Drawing.Point(355, 524);
            this.btnEditUser.Name = "btnEditUser";
            this.btnEditUser.Size = new System.Drawing.Size(214, 32);
            this.btnEditUser.TabIndex = 54;
            this.btnEditUser.Text = "&Edit user";
            this.btnEditUser.UseVisualStyleBackColor = false;
            this.btnEditUser.Click += new System.EventHandler(this.btnEditUser_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoSize = true;
            this.btnClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClose.BackColor = System.Drawing.Color.Teal;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnClose.ImageIndex = 0;
            this.btnClose.Location = new System.Drawing.Point(464, 661);
            this.btnClose.MinimumSize = new System.Drawing.Size(105, 27);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(105, 27);
            this.btnClose.TabIndex = 53;
            this.btnClose.Text = "Back";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnResetPassword
            // 
            this.btnResetPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetPassword.BackColor = System.Drawing.Color.Teal;
            this.btnResetPassword.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnResetPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResetPassword.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnResetPassword.ImageIndex = 0;
            this.btnResetPassword.Location = new System.Drawing.Point(128, 566);
            this.btnResetPassword.Name = "btnResetPassword";
            this.btnResetPassword.Size = new System.Drawing.Size(214, 32);
            this.btnResetPassword.TabIndex = 52;
            this.btnResetPassword.Text = "Reset &password";
            this.btnResetPassword.UseVisualStyleBackColor = false;
            this.btnResetPassword.Click += new System.EventHandler(this.btnResetPassword_Click);
            // 
            // btnNewUser
            // 
            this.btnNewUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewUser.BackColor = System.Drawing.Color.Teal;
            this.btnNewUser.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnNewUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNewUser.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnNewUser.ImageIndex = 0;
            this.btnNewUser.Location = new System.Drawing.Point(128, 524);
            this.btnNewUser.Name = "btnNewUser";
            this.btnNewUser.Size = new System.Drawing.Size(214, 32);
            this.btnNewUser.TabIndex = 51;
            this.btnNewUser.Text = "&New user";
            this.btnNewUser.UseVisualStyleBackColor = false;
            this.btnNewUser.Click += new System.EventHandler(this.btnNewUser_Click);
            // 
            // lblUserManagementTitle
            // 
            this.lblUserManagementTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserManagementTitle.Location = new System.Drawing.Point(23, 19);
            this.lblUserManagementTitle.Name = "lblUserManagementTitle";
            this.lblUserManagementTitle.Size = new System.Drawing.Size(453, 20);
            this.lblUserManagementTitle.TabIndex = 16;
            this.lblUserManagementTitle.Text = "User management";
            // 
            // user_list
            // 
            this.user_list.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.user_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.user_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.user_id,
            this.last_name,
            this.first_name,
            this.user_name,
            this.user_role});
            this.user_list.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.user_list.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.user_list.FullRowSelect = true;
            this.user_list.GridLines = true;
            this.user_list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.user_list.HideSelection = false;
            this.user_list.LabelEdit = true;
            this.user_list.Location = new System.Drawing.Point(25, 56);
            this.user_list.MultiSelect = false;
            this.user_list.Name = "user_list";
            this.user_list.Size = new System.Drawing.Size(544, 454);
            this.user_list.TabIndex = 56;
            this.user_list.UseCompatibleStateImageBehavior = false;
            this.user_list.View = System.Windows.Forms.View.Details;
            // 
            // user_id
            // 
            this.user_id.Text = "User ID";
            this.user_id.Width = 0;
            // 
            // last_name
            // 
            this.last_name.Tag = "";
            this.last_name.Text = "Last name";
            this.last_name.Width = 110;
            // 
            // first_name
            // 
            this.first_name.Tag = "";
            this.first_name.Text = "First name";
            this.first_name.Width = 110;
            // 
            // user_name
            // 
            this.user_name.Text = "User name";
            this.user_name.Width = 110;
            // 
            // user_role
            // 
            this.user_role.Text = "User role";
            this.user_role.Width = 124;
            // 
            // ucUserManagement
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.user_list);
            this.Controls.Add(this.lblUserManagementTitle);
            this.Controls.Add(this.btnDeleteUser);
            this.Controls.Add(this.btnEditUser);
            this.Controls.Add(this.btnResetPassword);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnNewUser);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.Name = "ucUserManagement";
            this.Size = new System.Drawing.Size(594, 707);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblUserManagementTitle;
        private System.Windows.Forms.Button btnNewUser;
        private System.Windows.Forms.Button btnResetPassword;
        private System.Windows.Forms.Button btnDeleteUser;
        private System.Windows.Forms.Button btnEditUser;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ListView user_list;
        private System.Windows.Forms.ColumnHeader user_id;
        private System.Windows.Forms.ColumnHeader last_name;
        private System.Windows.Forms.ColumnHeader first_name;
        private System.Windows.Forms.ColumnHeader user_name;
        private System.Windows.Forms.ColumnHeader user_role;
    }
}
