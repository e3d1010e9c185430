namespace measure
{
    partial class ucGeneralConfiguration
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.lisGroupBox = new System.Windows.Forms.GroupBox();
            this.lisExportBrowseButton = new System.Windows.Forms.Button();
            this.lisAutoCheckBox = new System.Windows.Forms.CheckBox();
            this.lisFieldSeparatorLabel = new System.Windows.Forms.Label();
            this.lisFieldSeparatorTextBox = new System.Windows.Forms.TextBox();
            this.lisFolderLabel = new System.Windows.Forms.Label();
            this.lisExportFolderTextBox = new System.Windows.Forms.TextBox();
            this.lbGeneralConfigurationTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.defaultPrinterCheckBox = new System.Windows.Forms.CheckBox();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.deviceTableAdapter = new measure.dbTableAdapters.deviceTableAdapter();
            this.nameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serialCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.originalNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.lisGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameCol,
            this.serialCol,
            this.originalNameCol});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.GridColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.dataGridView1.Location = new System.Drawing.Point(26, 125);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView1.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Teal;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.Size = new System.Drawing.Size(638, 129);
            this.dataGridView1.TabIndex = 32;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // lisGroupBox
            // 
            this.lisGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lisGroupBox.Controls.Add(this.lisExportBrowseButton);
            this.lisGroupBox.Controls.Add(this.lisAutoCheckBox);
            this.lisGroupBox.Controls.Add(this.lisFieldSeparatorLabel);
            this.lisGroupBox.Controls.Add(this.lisFieldSeparatorTextBox);
            this.lisGroupBox.Controls.Add(this.lisFolderLabel);
            this.lisGroupBox.Controls.Add(this.lisExportFolderTextBox);
            this.lisGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lisGroupBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lisGroupBox.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.lisGroupBox.Location = new System.Drawing.Point(26, 272);
            this.lisGroupBox.Name = "lisGroupBox";
            this.lisGroupBox.Size = new System.Drawing.Size(638, 345);
            this.lisGroupBox.TabIndex = 62;
            this.lisGroupBox.TabStop = false;
            this.lisGroupBox.Text = "  LIS  ";
            // 
            // lisExportBrowseButton
            // 
            this.lisExportBrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lisExportBrowseButton.BackColor = System.Drawing.Color.Teal;
            this.lisExportBrowseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lisExportBrowseButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lisExportBrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lisExportBrowseButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lisExportBrowseButton.ForeColor = System.Drawing.Color.White;
            this.lisExportBrowseButton.Location = new System.Drawing.Point(523, 65);
            this.lisExportBrowseButton.Name = "lisExportBrowseButton";
            this.lisExportBrowseButton.Size = new System.Drawing.Size(92, 28);
            this.lisExportBrowseButton.TabIndex = 73;
            this.lisExportBrowseButton.Text = "Browse";
            this.lisExportBrowseButton.UseVisualStyleBackColor = false;
            this.lisExportBrowseButton.Click += new System.EventHandler(this.lisExportBrowseButton_Click);
            // 
            // lisAutoCheckBox
            // 
            this.lisAutoCheckBox.AutoSize = true;
            this.lisAutoCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lisAutoCheckBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lisAutoCheckBox.Location = new System.Drawing.Point(15, 19);
            this.lisAutoCheckBox.Name = "lisAutoCheckBox";
            this.lisAutoCheckBox.Size = new System.Drawing.Size(240, 19);
            this.lisAutoCheckBox.TabIndex = 61;
            this.lisAutoCheckBox.Text = "Automatically export results to LIS folder";
            this.lisAutoCheckBox.UseVisualStyleBackColor = true;
            this.lisAutoCheckBox.Click += new System.EventHandler(this.lisAutoCheckBox_Click);
            // 
            // lisFieldSeparatorLabel
            // 
            this.lisFieldSeparatorLabel.AutoSize = true;
            this.lisFieldSeparatorLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lisFieldSeparatorLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lisFieldSeparatorLabel.Location = new System.Drawing.Point(13, 96);
            this.lisFieldSeparatorLabel.Name = "lisFieldSeparatorLabel";
            this.lisFieldSeparatorLabel.Size = new System.Drawing.Size(200, 15);
            this.lisFieldSeparatorLabel.TabIndex = 60;
            this.lisFieldSeparatorLabel.Text = "Field separator used in LIS reports:";
            // 
            // lisFieldSeparatorTextBox
            // 
            this.lisFieldSeparatorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lisFieldSeparatorTextBox.Location = new System.Drawing.Point(17, 114);
            this.lisFieldSeparatorTextBox.MaxLength = 10000;
            this.lisFieldSeparatorTextBox.Name = "lisFieldSeparatorTextBox";
            this.lisFieldSeparatorTextBox.Size = new System.Drawing.Size(18, 21);
            this.lisFieldSeparatorTextBox.TabIndex = 59;
            this.lisFieldSeparatorTextBox.Text = "|";
            this.lisFieldSeparatorTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lisFieldSeparatorTextBox.Click += new System.EventHandler(this.lisFieldSeparatorTextBox_Click);
            this.lisFieldSeparatorTextBox.TextChanged += new System.EventHandler(this.lisFieldSeparatorTextBox_TextChanged);
            this.lisFieldSeparatorTextBox.Enter += new System.EventHandler(this.lisFieldSeparatorTextBox_Enter);
            // 
            // lisFolderLabel
            // 
            this.lisFolderLabel.AutoSize = true;
            this.lisFolderLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lisFolderLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lisFolderLabel.Location = new System.Drawing.Point(14, 46);
            this.lisFolderLabel.Name = "lisFolderLabel";
            this.lisFolderLabel.Size = new System.Drawing.Size(113, 15);
            this.lisFolderLabel.TabIndex = 56;
            this.lisFolderLabel.Text = "Save LIS reports in:";
            // 
            // lisExportFolderTextBox
            // 
            this.lisExportFolderTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lisExportFolderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lisExportFolderTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lisExportFolderTextBox.Location = new System.Drawing.Point(13, 66);
            this.lisExportFolderTextBox.Name = "lisExportFolderTextBox";
            this.lisExportFolderTextBox.Size = new System.Drawing.Size(501, 21);
            this.lisExportFolderTextBox.TabIndex = 57;
            this.lisExportFolderTextBox.WordWrap = false;
            // 
            // lbGeneralConfigurationTitle
            // 
            this.lbGeneralConfigurationTitle.AutoSize = true;
            this.lbGeneralConfigurationTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbGeneralConfigurationTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbGeneralConfigurationTitle.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.lbGeneralConfigurationTitle.Location = new System.Drawing.Point(22, 22);
            this.lbGeneralConfigurationTitle.Name = "lbGeneralConfigurationTitle";
            this.lbGeneralConfigurationTitle.Size = new System.Drawing.Size(162, 16);
            this.lbGeneralConfigurationTitle.TabIndex = 15;
            this.lbGeneralConfigurationTitle.Text = "General configuration";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.label1.Location = new System.Drawing.Point(24, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 15);
            this.label1.TabIndex = 33;
            this.label1.Text = "Naming of the instrument(s):";
            // 
            // defaultPrinterCheckBox
            // 
            this.defaultPrinterCheckBox.AutoSize = true;
            this.defaultPrinterCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.defaultPrinterCheckBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultPrinterCheckBox.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.defaultPrinterCheckBox.Location = new System.Drawing.Point(27, 66);
            this.defaultPrinterCheckBox.Name = "defaultPrinterCheckBox";
            this.defaultPrinterCheckBox.Size = new System.Drawing.Size(255, 19);
            this.defaultPrinterCheckBox.TabIndex = 74;
            this.defaultPrinterCheckBox.Text = "Automatically print reports to default printer";
            this.defaultPrinterCheckBox.UseVisualStyleBackColor = true;
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(447, 635);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(214, 31);
            this.ucOkCancel1.TabIndex = 63;
            // 
            // deviceTableAdapter
            // 
            this.deviceTableAdapter.ClearBeforeFill = true;
            // 
            // nameCol
            // 
            this.nameCol.FillWeight = 60F;
            this.nameCol.HeaderText = "Name";
            this.nameCol.MaxInputLength = 20;
            this.nameCol.Name = "nameCol";
            this.nameCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // serialCol
            // 
            this.serialCol.FillWeight = 40F;
            this.serialCol.HeaderText = "Serial number";
            this.serialCol.Name = "serialCol";
            this.serialCol.ReadOnly = true;
            this.serialCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // originalNameCol
            // 
            this.originalNameCol.HeaderText = "Original name";
            this.originalNameCol.MaxInputLength = 20;
            this.originalNameCol.Name = "originalNameCol";
            this.originalNameCol.ReadOnly = true;
            this.originalNameCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.originalNameCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.originalNameCol.Visible = false;
            // 
            // ucGeneralConfiguration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.defaultPrinterCheckBox);
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.lisGroupBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.lbGeneralConfigurationTitle);
            this.DoubleBuffered = true;
            this.Name = "ucGeneralConfiguration";
            this.Size = new System.Drawing.Size(691, 680);
            this.Load += new System.EventHandler(this.ucGeneralConfiguration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.lisGroupBox.ResumeLayout(false);
            this.lisGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private measure.dbTableAdapters.deviceTableAdapter deviceTableAdapter;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.GroupBox lisGroupBox;
        private System.Windows.Forms.CheckBox lisAutoCheckBox;
        private System.Windows.Forms.Label lisFieldSeparatorLabel;
        private System.Windows.Forms.TextBox lisFieldSeparatorTextBox;
        private System.Windows.Forms.Label lisFolderLabel;
        private System.Windows.Forms.TextBox lisExportFolderTextBox;
        private measure.user_controls.ucOkCancel ucOkCancel1;
        private System.Windows.Forms.Button lisExportBrowseButton;
        private System.Windows.Forms.Label lbGeneralConfigurationTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox defaultPrinterCheckBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn serialCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn originalNameCol;
    }
}
