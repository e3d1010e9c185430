namespace Belnetor.GenomEraCDX
{
	partial class LogViewForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewForm));
			this.closeButton = new System.Windows.Forms.Button();
			this.logGrid = new System.Windows.Forms.DataGridView();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.auditButton = new System.Windows.Forms.RadioButton();
			this.rb_main = new System.Windows.Forms.RadioButton();
			this.rb_severe = new System.Windows.Forms.RadioButton();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.bt_update = new System.Windows.Forms.Button();
			this.gb_log_type = new System.Windows.Forms.GroupBox();
			this.gb_error_level = new System.Windows.Forms.GroupBox();
			this.cb_details = new System.Windows.Forms.CheckBox();
			this.cb_process_info = new System.Windows.Forms.CheckBox();
			this.cb_incidents = new System.Windows.Forms.CheckBox();
			this.cb_ecxeptions = new System.Windows.Forms.CheckBox();
			this.cb_severe_errors = new System.Windows.Forms.CheckBox();
			this.bt_all = new System.Windows.Forms.Button();
			this.DateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.TimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.InfoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.deviceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.logGrid)).BeginInit();
			this.gb_log_type.SuspendLayout();
			this.gb_error_level.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(821, 45);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(57, 23);
			this.closeButton.TabIndex = 2;
			this.closeButton.Text = "Close";
			this.toolTip.SetToolTip(this.closeButton, "Close the event log viewer");
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// logGrid
			// 
			this.logGrid.AllowUserToAddRows = false;
			this.logGrid.AllowUserToDeleteRows = false;
			this.logGrid.AllowUserToResizeRows = false;
			this.logGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.logGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.logGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.logGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.logGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.DateColumn,
			this.TimeColumn,
			this.InfoColumn,
			this.deviceColumn,
			this.CodeColumn,
			this.descriptionColumn});
			this.logGrid.Cursor = System.Windows.Forms.Cursors.Default;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.logGrid.DefaultCellStyle = dataGridViewCellStyle2;
			this.logGrid.Location = new System.Drawing.Point(0, 10);
			this.logGrid.Name = "logGrid";
			this.logGrid.ReadOnly = true;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.logGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.logGrid.RowHeadersVisible = false;
			this.logGrid.RowHeadersWidth = 20;
			this.logGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.logGrid.Size = new System.Drawing.Size(887, 501);
			this.logGrid.TabIndex = 1;
			this.logGrid.TabStop = false;
			// 
			// auditButton
			// 
			this.auditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.auditButton.Checked = true;
			this.auditButton.Location = new System.Drawing.Point(6, 18);
			this.auditButton.Name = "auditButton";
			this.auditButton.Size = new System.Drawing.Size(70, 23);
			this.auditButton.TabIndex = 8;
			this.auditButton.TabStop = true;
			this.auditButton.Text = "Audit";
			this.toolTip.SetToolTip(this.auditButton, "Display the entries of the detail category");
			this.auditButton.UseVisualStyleBackColor = true;
			// 
			// rb_main
			// 
			this.rb_main.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rb_main.Location = new System.Drawing.Point(6, 42);
			this.rb_main.Name = "rb_main";
			this.rb_main.Size = new System.Drawing.Size(70, 23);
			this.rb_main.TabIndex = 9;
			this.rb_main.Text = "Main";
			this.toolTip.SetToolTip(this.rb_main, "Display the entries of the detail category");
			this.rb_main.UseVisualStyleBackColor = true;
			// 
			// rb_severe
			// 
			this.rb_severe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.rb_severe.Location = new System.Drawing.Point(6, 66);
			this.rb_severe.Name = "rb_severe";
			this.rb_severe.Size = new System.Drawing.Size(92, 23);
			this.rb_severe.TabIndex = 12;
			this.rb_severe.Text = "Severe errors";
			this.toolTip.SetToolTip(this.rb_severe, "Display the entries of the detail category");
			this.rb_severe.UseVisualStyleBackColor = true;
			// 
			// openFileDialog
			// 
			this.openFileDialog.CheckFileExists = false;
			this.openFileDialog.DefaultExt = "txt";
			this.openFileDialog.Filter = "Text files (*.txt)|*.txt";
			// 
			// bt_update
			// 
			this.bt_update.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bt_update.Location = new System.Drawing.Point(594, 42);
			this.bt_update.Name = "bt_update";
			this.bt_update.Size = new System.Drawing.Size(75, 23);
			this.bt_update.TabIndex = 10;
			this.bt_update.Text = "Update";
			this.bt_update.UseVisualStyleBackColor = true;
			this.bt_update.Click += new System.EventHandler(this.bt_update_Click);
			// 
			// gb_log_type
			// 
			this.gb_log_type.Controls.Add(this.rb_severe);
			this.gb_log_type.Controls.Add(this.auditButton);
			this.gb_log_type.Controls.Add(this.rb_main);
			this.gb_log_type.Location = new System.Drawing.Point(449, 19);
			this.gb_log_type.Name = "gb_log_type";
			this.gb_log_type.Size = new System.Drawing.Size(120, 104);
			this.gb_log_type.TabIndex = 11;
			this.gb_log_type.TabStop = false;
			this.gb_log_type.Text = "Log type";
			// 
			// gb_error_level
			// 
			this.gb_error_level.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.gb_error_level.Controls.Add(this.cb_details);
			this.gb_error_level.Controls.Add(this.cb_process_info);
			this.gb_error_level.Controls.Add(this.cb_incidents);
			this.gb_error_level.Controls.Add(this.cb_ecxeptions);
			this.gb_error_level.Controls.Add(this.cb_severe_errors);
			this.gb_error_level.Controls.Add(this.bt_all);
			this.gb_error_level.Location = new System.Drawing.Point(13, 20);
			this.gb_error_level.Name = "gb_error_level";
			this.gb_error_level.Size = new System.Drawing.Size(408, 77);
			this.gb_error_level.TabIndex = 13;
			this.gb_error_level.TabStop = false;
			this.gb_error_level.Text = "Instrument error level";
			// 
			// cb_details
			// 
			this.cb_details.AutoSize = true;
			this.cb_details.Location = new System.Drawing.Point(207, 44);
			this.cb_details.Name = "cb_details";
			this.cb_details.Size = new System.Drawing.Size(58, 17);
			this.cb_details.TabIndex = 19;
			this.cb_details.Text = "Details";
			this.cb_details.UseVisualStyleBackColor = true;
			// 
			// cb_process_info
			// 
			this.cb_process_info.AutoSize = true;
			this.cb_process_info.Location = new System.Drawing.Point(106, 44);
			this.cb_process_info.Name = "cb_process_info";
			this.cb_process_info.Size = new System.Drawing.Size(84, 17);
			this.cb_process_info.TabIndex = 18;
			this.cb_process_info.Text = "Process info";
			this.cb_process_info.UseVisualStyleBackColor = true;
			// 
			// cb_incidents
			// 
			this.cb_incidents.AutoSize = true;
			this.cb_incidents.Location = new System.Drawing.Point(106, 21);
			this.cb_incidents.Name = "cb_incidents";
			this.cb_incidents.Size = new System.Drawing.Size(69, 17);
			this.cb_incidents.TabIndex = 17;
			this.cb_incidents.Text = "Incidents";
			this.cb_incidents.UseVisualStyleBackColor = true;
			// 
			// cb_ecxeptions
			// 
			this.cb_ecxeptions.AutoSize = true;
			this.cb_ecxeptions.Location = new System.Drawing.Point(9, 44);
			this.cb_ecxeptions.Name = "cb_ecxeptions";
			this.cb_ecxeptions.Size = new System.Drawing.Size(78, 17);
			this.cb_ecxeptions.TabIndex = 16;
			this.cb_ecxeptions.Text = "Exceptions";
			this.cb_ecxeptions.UseVisualStyleBackColor = true;
			// 
			// cb_severe_errors
			// 
			this.cb_severe_errors.AutoSize = true;
			this.cb_severe_errors.Location = new System.Drawing.Point(9, 21);
			this.cb_severe_errors.Name = "cb_severe_errors";
			this.cb_severe_errors.Size = new System.Drawing.Size(89, 17);
			this.cb_severe_errors.TabIndex = 15;
			this.cb_severe_errors.Text = "Severe errors";
			this.cb_severe_errors.UseVisualStyleBackColor = true;
			// 
			// bt_all
			// 
			this.bt_all.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bt_all.Location = new System.Drawing.Point(293, 38);
			this.bt_all.Name = "bt_all";
			this.bt_all.Size = new System.Drawing.Size(75, 23);
			this.bt_all.TabIndex = 14;
			this.bt_all.Text = "All levels";
			this.bt_all.UseVisualStyleBackColor = true;
			this.bt_all.Click += new System.EventHandler(this.bt_all_Click);
			// 
			// DateColumn
			// 
			this.DateColumn.HeaderText = "Date";
			this.DateColumn.Name = "DateColumn";
			this.DateColumn.ReadOnly = true;
			this.DateColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.DateColumn.Width = 55;
			// 
			// TimeColumn
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.TimeColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.TimeColumn.HeaderText = "Time";
			this.TimeColumn.Name = "TimeColumn";
			this.TimeColumn.ReadOnly = true;
			this.TimeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.TimeColumn.Width = 55;
			// 
			// InfoColumn
			// 
			this.InfoColumn.HeaderText = "Category";
			this.InfoColumn.Name = "InfoColumn";
			this.InfoColumn.ReadOnly = true;
			this.InfoColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.InfoColumn.Width = 74;
			// 
			// deviceColumn
			// 
			this.deviceColumn.HeaderText = "Device";
			this.deviceColumn.Name = "deviceColumn";
			this.deviceColumn.ReadOnly = true;
			this.deviceColumn.Width = 66;
			// 
			// CodeColumn
			// 
			this.CodeColumn.HeaderText = "Code";
			this.CodeColumn.Name = "CodeColumn";
			this.CodeColumn.ReadOnly = true;
			this.CodeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.CodeColumn.Width = 57;
			// 
			// descriptionColumn
			// 
			this.descriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.descriptionColumn.HeaderText = "Description";
			this.descriptionColumn.MinimumWidth = 1000;
			this.descriptionColumn.Name = "descriptionColumn";
			this.descriptionColumn.ReadOnly = true;
			this.descriptionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gb_log_type);
			this.groupBox1.Controls.Add(this.gb_error_level);
			this.groupBox1.Controls.Add(this.closeButton);
			this.groupBox1.Controls.Add(this.bt_update);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox1.Location = new System.Drawing.Point(0, 508);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(887, 130);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			// 
			// LogViewForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(887, 638);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.logGrid);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(895, 560);
			this.Name = "LogViewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "GenomEraCDX Event Log";
			this.Load += new System.EventHandler(this.LogViewForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.logGrid)).EndInit();
			this.gb_log_type.ResumeLayout(false);
			this.gb_error_level.ResumeLayout(false);
			this.gb_error_level.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.DataGridView logGrid;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.RadioButton auditButton;
		private System.Windows.Forms.RadioButton rb_main;
		private System.Windows.Forms.Button bt_update;
		private System.Windows.Forms.GroupBox gb_log_type;
		private System.Windows.Forms.RadioButton rb_severe;
		private System.Windows.Forms.Button bt_all;
		private System.Windows.Forms.CheckBox cb_severe_errors;
		private System.Windows.Forms.CheckBox cb_details;
		private System.Windows.Forms.CheckBox cb_process_info;
		private System.Windows.Forms.CheckBox cb_incidents;
		private System.Windows.Forms.CheckBox cb_ecxeptions;
		private System.Windows.Forms.GroupBox gb_error_level;
		private System.Windows.Forms.DataGridViewTextBoxColumn DateColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn TimeColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn InfoColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn deviceColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn CodeColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumn;
		private System.Windows.Forms.GroupBox groupBox1;
	}
}
