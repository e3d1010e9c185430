namespace measure
{
    partial class ucLotDataParameter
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
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblScanBarcode1 = new System.Windows.Forms.Label();
            this.existingLotGroupBox = new System.Windows.Forms.GroupBox();
            this.existingLotDataGridView = new System.Windows.Forms.DataGridView();
            this.Lot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AddDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExpDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.barcode = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.existingLotGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.existingLotDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // lblScanBarcode1
            // 
            this.lblScanBarcode1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScanBarcode1.Font = new System.Drawing.Font("Arial", 10.5F);
            this.lblScanBarcode1.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.lblScanBarcode1.Location = new System.Drawing.Point(26, 56);
            this.lblScanBarcode1.Name = "lblScanBarcode1";
            this.lblScanBarcode1.Size = new System.Drawing.Size(265, 164);
            this.lblScanBarcode1.TabIndex = 11;
            this.lblScanBarcode1.Text = "Please, download lot-specific information by scanning the barcode on a kit using the hand-held reader";
            // 
            // existingLotGroupBox
            // 
            this.existingLotGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.existingLotGroupBox.Controls.Add(this.existingLotDataGridView);
            this.existingLotGroupBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.existingLotGroupBox.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.existingLotGroupBox.Location = new System.Drawing.Point(25, 261);
            this.existingLotGroupBox.Name = "existingLotGroupBox";
            this.existingLotGroupBox.Size = new System.Drawing.Size(541, 229);
            this.existingLotGroupBox.TabIndex = 54;
            this.existingLotGroupBox.TabStop = false;
            this.existingLotGroupBox.Text = "Existing Lot codes";
            // 
            // existingLotDataGridView
            // 
            this.existingLotDataGridView.AllowUserToAddRows = false;
            this.existingLotDataGridView.AllowUserToDeleteRows = false;
            this.existingLotDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.existingLotDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(140, 192, 192);
            this.existingLotDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.existingLotDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.existingLotDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            headerCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.existingLotDataGridView.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.existingLotDataGridView.ColumnHeadersHeight = 18;
            this.existingLotDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.existingLotDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Lot,
            this.AddDate,
            this.ExpDate});
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            defaultCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            defaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            defaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.existingLotDataGridView.DefaultCellStyle = defaultCellStyle;
            this.existingLotDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.existingLotDataGridView.EnableHeadersVisualStyles = false;
            this.existingLotDataGridView.GridColor = System.Drawing.Color.White;
            this.existingLotDataGridView.Location = new System.Drawing.Point(15, 16);
            this.existingLotDataGridView.MultiSelect = false;
            this.existingLotDataGridView.Name = "existingLotDataGridView";
            this.existingLotDataGridView.ReadOnly = true;
            this.existingLotDataGridView.RowHeadersVisible = false;
            this.existingLotDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.existingLotDataGridView.RowTemplate.Height = 16;
            this.existingLotDataGridView.RowTemplate.ReadOnly = true;
            this.existingLotDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.existingLotDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.existingLotDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.existingLotDataGridView.Size = new System.Drawing.Size(516, 207);
            this.existingLotDataGridView.TabIndex = 55;
            this.existingLotDataGridView.TabStop = false;
            // 
            // Lot
            // 
            this.Lot.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Lot.Frozen = true;
            this.Lot.HeaderText = "Lot";
            this.Lot.Name = "Lot";
            this.Lot.ReadOnly = true;
            this.Lot.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Lot.Width = 115;
            // 
            // AddDate
            // 
            this.AddDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.AddDate.Frozen = true;
            this.AddDate.HeaderText = "Downloaded";
            this.AddDate.Name = "AddDate";
            this.AddDate.ReadOnly = true;
            this.AddDate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.AddDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.AddDate.Width = 130;
            // 
            // ExpDate
            // 
            this.ExpDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ExpDate.Frozen = true;
            this.ExpDate.HeaderText = "Expires";
            this.ExpDate.Name = "ExpDate";
            this.ExpDate.ReadOnly = true;
            this.ExpDate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ExpDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ExpDate.Width = 130;
            // 
            // barcode
            // 
            this.barcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.barcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.barcode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.barcode.Location = new System.Drawing.Point(25, 235);
            this.barcode.Name = "barcode";
            this.barcode.Size = new System.Drawing.Size(541, 20);
            this.barcode.TabIndex = 14;
            this.barcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.barcode_KeyPress);
            this.barcode.Leave += new System.EventHandler(this.barcode_Leave);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = global::measure.Properties.Resources.kitbarcode;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel1.ForeColor = System.Drawing.Color.Transparent;
            this.panel1.Location = new System.Drawing.Point(308, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(258, 195);
            this.panel1.TabIndex = 56;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.titleLabel.Location = new System.Drawing.Point(22, 25);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(77, 16);
            this.titleLabel.TabIndex = 57;
            this.titleLabel.Text = "Lot codes";
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(356, 497);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.MaximumSize = new System.Drawing.Size(0, 37);
            this.ucOkCancel1.MinimumSize = new System.Drawing.Size(0, 37);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(214, 37);
            this.ucOkCancel1.TabIndex = 55;
            // 
            // ucLotDataParameter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.existingLotGroupBox);
            this.Controls.Add(this.barcode);
            this.Controls.Add(this.lblScanBarcode1);
            this.DoubleBuffered = true;
            this.Name = "ucLotDataParameter";
            this.Size = new System.Drawing.Size(600, 550);
            this.existingLotGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.existingLotDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox barcode;
        private System.Windows.Forms.Label lblScanBarcode1;
        private System.Windows.Forms.GroupBox existingLotGroupBox;
        private System.Windows.Forms.DataGridView existingLotDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn Lot;
        private System.Windows.Forms.DataGridViewTextBoxColumn AddDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExpDate;
        private measure.user_controls.ucOkCancel ucOkCancel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label titleLabel;
    }
}
