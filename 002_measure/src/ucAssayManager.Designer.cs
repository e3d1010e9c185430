namespace measure
{
    partial class ucAssayManager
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
            this.lblAssays = new System.Windows.Forms.Label();
            this.assay_list = new System.Windows.Forms.ListView();
            this.assay_code = new System.Windows.Forms.ColumnHeader();
            this.assay_name = new System.Windows.Forms.ColumnHeader();
            this.assay_description = new System.Windows.Forms.ColumnHeader();
            this.btnNewAssay = new System.Windows.Forms.Button();
            this.btnEditAssay = new System.Windows.Forms.Button();
            this.btnDeleteAssay = new System.Windows.Forms.Button();
            this.btnImportAssay = new System.Windows.Forms.Button();
            this.btnExportAssay = new System.Windows.Forms.Button();
            this.lblAnalytes = new System.Windows.Forms.Label();
            this.analyte_list = new System.Windows.Forms.ListView();
            this.analyte_code = new System.Windows.Forms.ColumnHeader();
            this.analyte_name = new System.Windows.Forms.ColumnHeader();
            this.btnNewAnalyte = new System.Windows.Forms.Button();
            this.btnEditAnalyte = new System.Windows.Forms.Button();
            this.btnDeleteAnalyte = new System.Windows.Forms.Button();
            this.btnImportAnalyte = new System.Windows.Forms.Button();
            this.btnExportAnalyte = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(23, 19);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(453, 20);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "ASSAY MANAGER";
            // 
            // lblAssays
            // 
            this.lblAssays.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAssays.Location = new System.Drawing.Point(25, 50);
            this.lblAssays.Name = "lblAssays";
            this.lblAssays.Size = new System.Drawing.Size(200, 16);
            this.lblAssays.TabIndex = 1;
            this.lblAssays.Text = "Assays";
            // 
            // assay_list
            // 
            this.assay_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.assay_code,
            this.assay_name,
            this.assay_description});
            this.assay_list.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.assay_list.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.assay_list.FullRowSelect = true;
            this.assay_list.GridLines = true;
            this.assay_list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.assay_list.HideSelection = false;
            this.assay_list.Location = new System.Drawing.Point(25, 70);
            this.assay_list.MultiSelect = false;
            this.assay_list.Name = "assay_list";
            this.assay_list.Size = new System.Drawing.Size(544, 180);
            this.assay_list.TabIndex = 2;
            this.assay_list.UseCompatibleStateImageBehavior = false;
            this.assay_list.View = System.Windows.Forms.View.Details;
            this.assay_list.DoubleClick += new System.EventHandler(this.assay_list_DoubleClick);
            // 
            // assay_code
            // 
            this.assay_code.Text = "Assay code";
            this.assay_code.Width = 70;
            // 
            // assay_name
            // 
            this.assay_name.Text = "Assay name";
            this.assay_name.Width = 180;
            // 
            // assay_description
            // 
            this.assay_description.Text = "Assay description";
            this.assay_description.Width = 290;
            // 
            // btnNewAssay
            // 
            this.btnNewAssay.BackColor = System.Drawing.Color.Teal;
            this.btnNewAssay.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnNewAssay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNewAssay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewAssay.ForeColor = System.Drawing.Color.White;
            this.btnNewAssay.Location = new System.Drawing.Point(25, 258);
            this.btnNewAssay.Name = "btnNewAssay";
            this.btnNewAssay.Size = new System.Drawing.Size(100, 28);
            this.btnNewAssay.TabIndex = 3;
            this.btnNewAssay.TabStop = false;
            this.btnNewAssay.Text = "New";
            this.btnNewAssay.UseVisualStyleBackColor = false;
            this.btnNewAssay.Click += new System.EventHandler(this.btnNewAssay_Click);
            // 
            // btnEditAssay
            // 
            this.btnEditAssay.BackColor = System.Drawing.Color.Teal;
            this.btnEditAssay.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnEditAssay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEditAssay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditAssay.ForeColor = System.Drawing.Color.White;
            this.btnEditAssay.Location = new System.Drawing.Point(135, 258);
            this.btnEditAssay.Name = "btnEditAssay";
            this.btnEditAssay.Size = new System.Drawing.Size(100, 28);
            this.btnEditAssay.TabIndex = 4;
            this.btnEditAssay.TabStop = false;
            this.btnEditAssay.Text = "Edit";
            this.btnEditAssay.UseVisualStyleBackColor = false;
            this.btnEditAssay.Click += new System.EventHandler(this.btnEditAssay_Click);
            // 
            // btnDeleteAssay
            // 
            this.btnDeleteAssay.BackColor = System.Drawing.Color.Teal;
            this.btnDeleteAssay.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnDeleteAssay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteAssay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteAssay.ForeColor = System.Drawing.Color.White;
            this.btnDeleteAssay.Location = new System.Drawing.Point(245, 258);
            this.btnDeleteAssay.Name = "btnDeleteAssay";
            this.btnDeleteAssay.Size = new System.Drawing.Size(100, 28);
            this.btnDeleteAssay.TabIndex = 5;
            this.btnDeleteAssay.TabStop = false;
            this.btnDeleteAssay.Text = "Delete";
            this.btnDeleteAssay.UseVisualStyleBackColor = false;
            this.btnDeleteAssay.Click += new System.EventHandler(this.btnDeleteAssay_Click);
            // 
            // btnImportAssay
            // 
            this.btnImportAssay.BackColor = System.Drawing.Color.Teal;
            this.btnImportAssay.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnImportAssay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportAssay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportAssay.ForeColor = System.Drawing.Color.White;
            this.btnImportAssay.Location = new System.Drawing.Point(355, 258);
            this.btnImportAssay.Name = "btnImportAssay";
            this.btnImportAssay.Size = new System.Drawing.Size(100, 28);
            this.btnImportAssay.TabIndex = 6;
            this.btnImportAssay.TabStop = false;
            this.btnImportAssay.Text = "Import";
            this.btnImportAssay.UseVisualStyleBackColor = false;
            this.btnImportAssay.Click += new System.EventHandler(this.btnImportAssay_Click);
            // 
            // btnExportAssay
            // 
            this.btnExportAssay.BackColor = System.Drawing.Color.Teal;
            this.btnExportAssay.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnExportAssay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportAssay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportAssay.ForeColor = System.Drawing.Color.White;
            this.btnExportAssay.Location = new System.Drawing.Point(465, 258);
            this.btnExportAssay.Name = "btnExportAssay";
            this.btnExportAssay.Size = new System.Drawing.Size(100, 28);
            this.btnExportAssay.TabIndex = 7;
            this.btnExportAssay.TabStop = false;
            this.btnExportAssay.Text = "Export";
            this.btnExportAssay.UseVisualStyleBackColor = false;
            this.btnExportAssay.Click += new System.EventHandler(this.btnExportAssay_Click);
            // 
            // lblAnalytes
            // 
            this.lblAnalytes.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnalytes.Location = new System.Drawing.Point(25, 300);
            this.lblAnalytes.Name = "lblAnalytes";
            this.lblAnalytes.Size = new System.Drawing.Size(200, 16);
            this.lblAnalytes.TabIndex = 8;
            this.lblAnalytes.Text = "Analytes";
            // 
            // analyte_list
            // 
            this.analyte_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.analyte_code,
            this.analyte_name});
            this.analyte_list.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.analyte_list.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.analyte_list.FullRowSelect = true;
            this.analyte_list.GridLines = true;
            this.analyte_list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.analyte_list.HideSelection = false;
            this.analyte_list.Location = new System.Drawing.Point(25, 320);
            this.analyte_list.MultiSelect = false;
            this.analyte_list.Name = "analyte_list";
            this.analyte_list.Size = new System.Drawing.Size(544, 160);
            this.analyte_list.TabIndex = 9;
            this.analyte_list.UseCompatibleStateImageBehavior = false;
            this.analyte_list.View = System.Windows.Forms.View.Details;
            this.analyte_list.DoubleClick += new System.EventHandler(this.analyte_list_DoubleClick);
            // 
            // analyte_code
            // 
            this.analyte_code.Text = "Analyte code";
            this.analyte_code.Width = 70;
            // 
            // analyte_name
            // 
            this.analyte_name.Text = "Analyte name";
            this.analyte_name.Width = 470;
            // 
            // btnNewAnalyte
            // 
            this.btnNewAnalyte.BackColor = System.Drawing.Color.Teal;
            this.btnNewAnalyte.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnNewAnalyte.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNewAnalyte.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewAnalyte.ForeColor = System.Drawing.Color.White;
            this.btnNewAnalyte.Location = new System.Drawing.Point(25, 488);
            this.btnNewAnalyte.Name = "btnNewAnalyte";
            this.btnNewAnalyte.Size = new System.Drawing.Size(100, 28);
            this.btnNewAnalyte.TabIndex = 10;
            this.btnNewAnalyte.TabStop = false;
            this.btnNewAnalyte.Text = "New";
            this.btnNewAnalyte.UseVisualStyleBackColor = false;
            this.btnNewAnalyte.Click += new System.EventHandler(this.btnNewAnalyte_Click);
            // 
            // btnEditAnalyte
            // 
            this.btnEditAnalyte.BackColor = System.Drawing.Color.Teal;
            this.btnEditAnalyte.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnEditAnalyte.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEditAnalyte.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditAnalyte.ForeColor = System.Drawing.Color.White;
            this.btnEditAnalyte.Location = new System.Drawing.Point(135, 488);
            this.btnEditAnalyte.Name = "btnEditAnalyte";
            this.btnEditAnalyte.Size = new System.Drawing.Size(100, 28);
            this.btnEditAnalyte.TabIndex = 11;
            this.btnEditAnalyte.TabStop = false;
            this.btnEditAnalyte.Text = "Edit";
            this.btnEditAnalyte.UseVisualStyleBackColor = false;
            this.btnEditAnalyte.Click += new System.EventHandler(this.btnEditAnalyte_Click);
            // 
            // btnDeleteAnalyte
            // 
            this.btnDeleteAnalyte.BackColor = System.Drawing.Color.Teal;
            this.btnDeleteAnalyte.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnDeleteAnalyte.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteAnalyte.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteAnalyte.ForeColor = System.Drawing.Color.White;
            this.btnDeleteAnalyte.Location = new System.Drawing.Point(245, 488);
            this.btnDeleteAnalyte.Name = "btnDeleteAnalyte";
            this.btnDeleteAnalyte.Size = new System.Drawing.Size(100, 28);
            this.btnDeleteAnalyte.TabIndex = 12;
            this.btnDeleteAnalyte.TabStop = false;
            this.btnDeleteAnalyte.Text = "Delete";
            this.btnDeleteAnalyte.UseVisualStyleBackColor = false;
            this.btnDeleteAnalyte.Click += new System.EventHandler(this.btnDeleteAnalyte_Click);
            // 
            // btnImportAnalyte
            // 
            this.btnImportAnalyte.BackColor = System.Drawing.Color.Teal;
            this.btnImportAnalyte.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnImportAnalyte.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportAnalyte.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportAnalyte.ForeColor = System.Drawing.Color.White;
            this.btnImportAnalyte.Location = new System.Drawing.Point(355, 488);
            this.btnImportAnalyte.Name = "btnImportAnalyte";
            this.btnImportAnalyte.Size = new System.Drawing.Size(100, 28);
            this.btnImportAnalyte.TabIndex = 13;
            this.btnImportAnalyte.TabStop = false;
            this.btnImportAnalyte.Text = "Import";
            this.btnImportAnalyte.UseVisualStyleBackColor = false;
            this.btnImportAnalyte.Click += new System.EventHandler(this.btnImportAnalyte_Click);
            // 
            // btnExportAnalyte
            // 
            this.btnExportAnalyte.BackColor = System.Drawing.Color.Teal;
            this.btnExportAnalyte.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnExportAnalyte.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportAnalyte.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportAnalyte.ForeColor = System.Drawing.Color.White;
            this.btnExportAnalyte.Location = new System.Drawing.Point(465, 488);
            this.btnExportAnalyte.Name = "btnExportAnalyte";
            this.btnExportAnalyte.Size = new System.Drawing.Size(100, 28);
            this.btnExportAnalyte.TabIndex = 14;
            this.btnExportAnalyte.TabStop = false;
            this.btnExportAnalyte.Text = "Export";
            this.btnExportAnalyte.UseVisualStyleBackColor = false;
            this.btnExportAnalyte.Click += new System.EventHandler(this.btnExportAnalyte_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.BackColor = System.Drawing.Color.Teal;
            this.btnBack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.ForeColor = System.Drawing.Color.White;
            this.btnBack.Location = new System.Drawing.Point(477, 534);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(92, 28);
            this.btnBack.TabIndex = 15;
            this.btnBack.TabStop = false;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // ucAssayManager
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(140, 192, 192);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.lblAssays);
            this.Controls.Add(this.assay_list);
            this.Controls.Add(this.btnNewAssay);
            this.Controls.Add(this.btnEditAssay);
            this.Controls.Add(this.btnDeleteAssay);
            this.Controls.Add(this.btnImportAssay);
            this.Controls.Add(this.btnExportAssay);
            this.Controls.Add(this.lblAnalytes);
            this.Controls.Add(this.analyte_list);
            this.Controls.Add(this.btnNewAnalyte);
            this.Controls.Add(this.btnEditAnalyte);
            this.Controls.Add(this.btnDeleteAnalyte);
            this.Controls.Add(this.btnImportAnalyte);
            this.Controls.Add(this.btnExportAnalyte);
            this.Controls.Add(this.btnBack);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.Name = "ucAssayManager";
            this.Size = new System.Drawing.Size(610, 594);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label lblAssays;
        private System.Windows.Forms.ColumnHeader assay_code;
        private System.Windows.Forms.ColumnHeader assay_name;
        private System.Windows.Forms.ColumnHeader assay_description;
        private System.Windows.Forms.ListView assay_list;
        private System.Windows.Forms.Button btnNewAssay;
        private System.Windows.Forms.Button btnEditAssay;
        private System.Windows.Forms.Button btnDeleteAssay;
        private System.Windows.Forms.Button btnImportAssay;
        private System.Windows.Forms.Button btnExportAssay;
        private System.Windows.Forms.Label lblAnalytes;
        private System.Windows.Forms.ColumnHeader analyte_code;
        private System.Windows.Forms.ColumnHeader analyte_name;
        private System.Windows.Forms.ListView analyte_list;
        private System.Windows.Forms.Button btnNewAnalyte;
        private System.Windows.Forms.Button btnEditAnalyte;
        private System.Windows.Forms.Button btnDeleteAnalyte;
        private System.Windows.Forms.Button btnImportAnalyte;
        private System.Windows.Forms.Button btnExportAnalyte;
        private System.Windows.Forms.Button btnBack;
    }
}
