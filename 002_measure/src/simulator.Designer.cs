namespace measure
{
    partial class simulator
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
            this.bt_open = new System.Windows.Forms.Button();
            this.lb_test = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bt_clear = new System.Windows.Forms.Button();
            this.bt_clear_chips = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bt_open
            // 
            this.bt_open.Location = new System.Drawing.Point(424, 58);
            this.bt_open.Name = "bt_open";
            this.bt_open.Size = new System.Drawing.Size(112, 23);
            this.bt_open.TabIndex = 0;
            this.bt_open.Text = "Open test data file";
            this.bt_open.UseVisualStyleBackColor = true;
            this.bt_open.Click += new System.EventHandler(this.bt_open_Click);
            // 
            // lb_test
            // 
            this.lb_test.FormattingEnabled = true;
            this.lb_test.Location = new System.Drawing.Point(27, 54);
            this.lb_test.Name = "lb_test";
            this.lb_test.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_test.Size = new System.Drawing.Size(346, 420);
            this.lb_test.TabIndex = 1;
            this.lb_test.SelectedIndexChanged += new System.EventHandler(this.lb_test_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select test data to be used in next run";
            // 
            // bt_clear
            // 
            this.bt_clear.Location = new System.Drawing.Point(424, 104);
            this.bt_clear.Name = "bt_clear";
            this.bt_clear.Size = new System.Drawing.Size(194, 23);
            this.bt_clear.TabIndex = 3;
            this.bt_clear.Text = "Clear selection (use default params)";
            this.bt_clear.UseVisualStyleBackColor = true;
            this.bt_clear.Click += new System.EventHandler(this.bt_clear_Click);
            // 
            // bt_clear_chips
            // 
            this.bt_clear_chips.Location = new System.Drawing.Point(424, 194);
            this.bt_clear_chips.Name = "bt_clear_chips";
            this.bt_clear_chips.Size = new System.Drawing.Size(161, 23);
            this.bt_clear_chips.TabIndex = 4;
            this.bt_clear_chips.Text = "Clear already run chips data";
            this.bt_clear_chips.UseVisualStyleBackColor = true;
            this.bt_clear_chips.Click += new System.EventHandler(this.bt_clear_chips_Click);
            // 
            // simulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 483);
            this.Controls.Add(this.bt_clear_chips);
            this.Controls.Add(this.bt_clear);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lb_test);
            this.Controls.Add(this.bt_open);
            this.Name = "simulator";
            this.Text = "simulator";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bt_open;
        private System.Windows.Forms.ListBox lb_test;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_clear;
        private test_ds.testDataTable table;
        private System.Windows.Forms.Button bt_clear_chips;
        private top_level_object tlo1;

    }
}
