/*
 * Lets the user create, edit or delete a single analyte row inside a WinForms user control. The
 * host calls init with a row and an action. init fills the localized labels and combo boxes,
 * copies the row into the inputs, and runs show_or_hide_fields so only the fields for the current
 * assay type are visible. OK runs ok_Click, which validates the inputs, writes them back into the
 * row, adds new rows to main_form1.anal_obj.table and calls anal_obj.update. It then asks
 * assay_form to refresh before hiding. Assay type is matched by localized display text in both
 * directions, so the combo items and the two mapping methods must use the same resource keys.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using measure.Localisation;
using measure.conclusions.Text;

namespace measure
{
	/// <summary>
	/// One instance can be reused: every call to init clears and refills the combo lists and
	/// overwrites all input texts from the given row.
	/// </summary>
	public class ucEditAnalyte : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by init; decides the OK button caption, which fields are editable and which branch
		/// ok_Click takes.
		/// </summary>
		private ucAssayManager.AnalyteAction action;
		/// <summary>
		/// Edited in place. For a new analyte it is reset by make_empty_analyte and only joins the
		/// table when ok_Click adds it.
		/// </summary>
		private db.analyteRow			row;
		/// <summary>
		/// Asked to reload its analyte table and list box after every OK that gets past validation
		/// and error handling.
		/// </summary>
		private ucAssayManager			assay_form;
		/// <summary>
		/// Supplies anal_obj, whose table receives new rows and whose update call persists changes
		/// and deletions.
		/// </summary>
		private main_form				main_form1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblAnalyteId;
        private System.Windows.Forms.TextBox analyte_id;
        private System.Windows.Forms.TextBox analyte_name;
        private System.Windows.Forms.Label lblAnalyteName;
        private System.Windows.Forms.TextBox created;
        private System.Windows.Forms.Label lblCreatedDate;
        private System.Windows.Forms.TextBox last_updated;
        private System.Windows.Forms.Label lblLastUpdatedDate;
        private System.Windows.Forms.TextBox last_updated_by;
        private System.Windows.Forms.Label lblLastUpdatedBy;
        private System.Windows.Forms.TextBox calculation_equation;
        private System.Windows.Forms.Label lblCalculationEquation;
        private System.Windows.Forms.TextBox tb_param1;
        private System.Windows.Forms.Label lb_param1;
        private System.Windows.Forms.TextBox tb_param2;
        private System.Windows.Forms.Label lb_param2;
        private System.Windows.Forms.ComboBox cb_ad_report_type;
        private System.Windows.Forms.Label lb_ad_report_type;
        private System.Windows.Forms.Label lblResult_interpretation;
        private System.Windows.Forms.ComboBox result_interpretation;
        private System.Windows.Forms.ComboBox assay_type;
        private System.Windows.Forms.Label lblAssayType;
        private System.Windows.Forms.TextBox tb_label1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_label2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_label3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label_ad_warning;
        private measure.user_controls.ucOkCancel ucOkCancel1;
        private System.Windows.Forms.Label titleLabel;



		/// <summary>
		/// The OK and Cancel events of ucOkCancel1 are forwarded with null arguments, since neither
		/// handler reads them. row stays null until init is called, so init must run before the
		/// user can press OK.
		/// </summary>
		public ucEditAnalyte(ucAssayManager p_assay_form, main_form p_main_form)
		{
			main_form1 = p_main_form;
			InitializeComponent();
			assay_form = p_assay_form;
			this.ucOkCancel1.okClicked += delegate { this.ok_Click(null, null); };
			this.ucOkCancel1.cancelClicked += delegate { this.cancel_Click(null, null); };
		}

		/// <summary>
		/// Must be called before each showing. The row is read immediately, so for
		/// create_new_analyte it must be a fresh, writable row that make_empty_analyte can fill.
		/// </summary>
		public void init(db.analyteRow p_row, ucAssayManager.AnalyteAction p_action)
		{
			this.row = p_row;
			this.action = p_action;

			this.titleLabel.Text				= LanguageResource.GetString("analyte_editor").ToUpper();
			this.lblAnalyteId.Text				= LanguageResource.GetString("analyte_code");
			this.lblAnalyteName.Text			= LanguageResource.GetString("analyte_name");
			this.lblCalculationEquation.Text	= LanguageResource.GetString("calculation_equation");
			this.lb_param1.Text					= LanguageResource.GetString("param1");
			this.lb_param2.Text					= LanguageResource.GetString("param2");
			this.lblCreatedDate.Text			= LanguageResource.GetString("created_date");
			this.lblLastUpdatedDate.Text		= LanguageResource.GetString("updated_date");
			this.lblLastUpdatedBy.Text			= LanguageResource.GetString("updated_by");
			this.label_ad_warning.Text			= LanguageResource.GetString("ad_warning");
			this.label_ad_warning.Visible		= false;

			this.lblAssayType.Text				= LanguageResource.GetString("assay_type");
			this.lblResult_interpretation.Text	= LanguageResource.GetString("result_interpretation");

			// Delete mode makes the text inputs read-only (DisableInputFields(true) means
			// read-only), so the user only confirms.
			if (this.action == ucAssayManager.AnalyteAction.delete_analyte)
			{
				this.ucOkCancel1.buttonOk.Text = LanguageResource.GetString("delete");
				this.DisableInputFields(true);
			}
			else 
			{
				this.ucOkCancel1.buttonOk.Text = LanguageResource.GetString("save");
				this.DisableInputFields(false);
			}
			// Code, name and both params can only be changed when creating. Editing keeps them
			// disabled, and ok_Click writes their unchanged text back.
			if (this.action == ucAssayManager.AnalyteAction.create_new_analyte)
			{
				this.make_empty_analyte(row);
				this.analyte_id.Enabled = true;
				this.analyte_name.Enabled = true;
				this.tb_param1.Enabled = true;
				this.tb_param2.Enabled = true;
			}
			else
			{
				this.analyte_id.Enabled = false;
				this.analyte_name.Enabled = false;
				this.tb_param1.Enabled = false;
				this.tb_param2.Enabled = false;
			}

			this.analyte_id.Text = row.analyte_id;
			this.analyte_name.Text = row.name;
			// The equation is shown and saved with dots instead of commas, e.g. "1,5*x" becomes
			// "1.5*x", so stored equations never contain a comma.
			this.calculation_equation.Text = row.calculation_equation.Replace(",",".");
			// A null param clears the text box, so no text from a previous init is kept.
			this.tb_param1.Text = row.Isparam1Null() ? "" : row.param1;
			this.tb_param2.Text = row.Isparam2Null() ? "" : row.param2;
			// Dates are formatted with the UI culture of the current thread; these boxes are
			// read-only and never written back.
			this.created.Text = row.created_date.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture);
			this.last_updated.Text = row.updated_date.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture);
			this.last_updated_by.Text = row.updated_by;

			// The order here does not matter for the type mapping, because set_assay_type and
			// get_assay_type match by text, not by index.
			this.assay_type.Items.Clear();
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_qualitative"));
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_qualitative_special"));
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_ac"));
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_multiplex"));
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_standby"));
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_ec"));
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_oc"));
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_cleaning"));
			this.assay_type.Items.Add(LanguageResource.GetString("assay_type_real_time"));

			// Item order matters: the stored interpretation equals SelectedIndex + 1, so item 1 is
			// interpretation 1, and so on.
			this.result_interpretation.Items.Clear();
			this.result_interpretation.Items.Add(LanguageResource.GetString("assay_interpretation_independent"));
			this.result_interpretation.Items.Add(LanguageResource.GetString("assay_interpretation_both"));
			this.result_interpretation.Items.Add(LanguageResource.GetString("assay_interpretation_both_special"));
			this.result_interpretation.Items.Add(LanguageResource.GetString("assay_interpretation_either"));
			this.result_interpretation.Items.Add(LanguageResource.GetString("assay_interpretation_triplex"));

			// Setting the selection can raise assay_type_SelectedIndexChanged, which calls
			// show_or_hide_fields before the remaining combos are filled.
			this.set_assay_type((assay_params.assay_type)row.assay_type);
			// A stored 3 selects index 2. A stored 0 gives -1, which leaves nothing selected;
			// values above 5 are outside the five items and make the ComboBox throw.
			this.result_interpretation.SelectedIndex = row.interpretation - 1;

			this.cb_ad_report_type.Items.Clear();
			this.cb_ad_report_type.Items.Add("1");
			this.cb_ad_report_type.Items.Add("2");
			this.cb_ad_report_type.Items.Add("3");
			this.cb_ad_report_type.Items.Add("4");
			this.cb_ad_report_type.Items.Add("5");
			
			// Items "1" to "5" map directly: a stored ad_report_type of 4 selects index 3, which
			// shows "4".
			this.cb_ad_report_type.SelectedIndex = row.ad_report_type - 1;

			this.label1.Text = LanguageResource.GetString("label1_long_name");
			this.label2.Text = LanguageResource.GetString("label2_long_name");
			this.label3.Text = LanguageResource.GetString("label3_long_name");

			this.tb_label1.Text = row.label1_long_name;
			this.tb_label2.Text = row.label2_long_name;
			this.tb_label3.Text = row.label3_long_name;

			// Called explicitly because the selection events do not fire when the index is already
			// the same as before.
			show_or_hide_fields();
		}
        //-------------------------------------------------------------------------------
        private void make_empty_analyte(db.analyteRow row)
        {
            row.analyte_id = "";
            row.name = "";
            row.calculation_equation = "";
            row.param1 = "";
            row.param2 = "";
            row.created_date = DateTime.Now;
            row.updated_date = DateTime.Now;
            row.updated_by = UserCredentials.userName.ToString();
			row.ad_report_type = 1;
            row.assay_type = 1;
            row.interpretation = 1;
            row.label1_long_name = "";
            row.label2_long_name = "";
            row.label3_long_name = "";
        }
        //-------------------------------------------------------------------------------
        private assay_params.assay_type get_assay_type()
        {
            if (this.assay_type.SelectedItem == null)           
                return assay_params.assay_type.not_defined;

            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_qualitative_special"))          
                return assay_params.assay_type.qualitative_special;
            
            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_qualitative"))            
                return assay_params.assay_type.qualitative;
            
            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_ac"))            
                return assay_params.assay_type.allelic_discrimination;
            
            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_multiplex"))            
                return assay_params.assay_type.multiplex;
            
            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_standby"))            
                return assay_params.assay_type.standby;
            
            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_ec"))            
                return assay_params.assay_type.electronic_check;

            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_oc"))            
                return assay_params.assay_type.optical_check;

            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_cleaning"))            
                return assay_params.assay_type.cleaning;

            if (this.assay_type.SelectedItem.ToString() == LanguageResource.GetString("assay_type_real_time"))            
                return assay_params.assay_type.real_time;          
                       
            throw new ApplicationException("No selected assay type found in locale file: " + this.assay_type.SelectedItem?.ToString());
        }
        //-------------------------------------------------------------------------------
        private void set_assay_type(assay_params.assay_type type)
        {
            if (type == assay_params.assay_type.qualitative_special)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_qualitative_special");

            if (type == assay_params.assay_type.qualitative)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_qualitative");
            
            if (type == assay_params.assay_type.allelic_discrimination)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_ac");
            
            if (type == assay_params.assay_type.multiplex)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_multiplex");
            
            if (type == assay_params.assay_type.standby)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_standby");
            
            if (type == assay_params.assay_type.electronic_check)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_ec");
            
            if (type == assay_params.assay_type.optical_check)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_oc");
            
            if (type == assay_params.assay_type.cleaning)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_cleaning");
            
            if (type == assay_params.assay_type.real_time)
                this.assay_type.SelectedItem = LanguageResource.GetString("assay_type_real_time");
              
        }        
        //-------------------------------------------------------------------------------
		private bool IsTriplexNameLegal()
		{
			// The name check only applies when the selected interpretation is triplex; every other
			// interpretation passes straight through.
			if (this.result_interpretation.SelectedIndex + 1 != (int)assay.e_multiplex_assay_interpretation.triplex) return true;
			try
			{
				// CheckAnalyteName reports a rejected name by throwing, so any exception counts as
				// an illegal name.
				ConclusionWrapper.CheckAnalyteName(this.analyte_name.Text);
				return true;
			}
			catch (Exception)
			{
				MessageBox.Show(LanguageResource.GetString("illegal_triplex_name_description"), 
                                LanguageResource.GetString("illegal_triplex_name_error"), 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Hand);
				return false;
			}
		}
        //-------------------------------------------------------------------------------
		private void ok_Click(object sender, System.EventArgs e)
		{
			if( ( this.action == ucAssayManager.AnalyteAction.create_new_analyte ) ||
				( this.action == ucAssayManager.AnalyteAction.edit_analyte ) )
			{
				// Code and name are mandatory; an empty one stops the save and leaves the editor
				// open.
				if (this.analyte_id.Text.Length < 1 || this.analyte_name.Text.Length < 1)
				{
					MessageBox.Show(this.Parent, LanguageResource.GetString("error_mandatory_fields_missing"));
					return;
				}
				if (!this.IsTriplexNameLegal()) return;
				// Column constraints can throw ConstraintException on assignment; the row may then
				// already hold some of the new values when the message is shown.
				try
				{
					row.analyte_id = analyte_id.Text;
					row.name = analyte_name.Text;
					row.param1 = tb_param1.Text;
					row.param2 = tb_param2.Text;
					row.updated_date = DateTime.Now;
					row.updated_by = UserCredentials.userName.ToString();
					row.calculation_equation = calculation_equation.Text.Replace(",",".");
					row.assay_type = (short)this.get_assay_type();
					row.interpretation = (short)(this.result_interpretation.SelectedIndex + 1);
					row.ad_report_type = (short)(this.cb_ad_report_type.SelectedIndex + 1);
					row.label1_long_name = this.tb_label1.Text;
					row.label2_long_name = this.tb_label2.Text;
					row.label3_long_name = this.tb_label3.Text;
				}
				catch(ConstraintException ec)
				{
					MessageBox.Show(this, ec.Message);
					return;
				}
				// Only new rows are added; an edited row already belongs to the table. A duplicate
				// key throws here, the row stays out of the table and the editor stays open.
				if(this.action == ucAssayManager.AnalyteAction.create_new_analyte)
				{
					try
					{
						this.main_form1.anal_obj.table.Rows.Add(row);
					}
					catch(ConstraintException ec)
					{
						MessageBox.Show(this, ec.Message);
						return;
					}
				}
				this.main_form1.anal_obj.update();
			}
			if(this.action == ucAssayManager.AnalyteAction.delete_analyte)
			{
				try
				{
					// No is the default button, so pressing Enter does not delete.
					DialogResult result = MessageBox.Show(this.Parent,
						LanguageResource.GetString("delete_analyte_question"),
						LanguageResource.GetString("question"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

					// Answering No skips the deletion but still falls through to the refresh and
					// Hide below.
					if(result == DialogResult.Yes)
					{
						try
						{
							// Delete only marks the row; update sends the deletion. If either step
							// fails, RejectChanges restores the row and the method returns without
							// refreshing or hiding.
							this.row.Delete();
							this.main_form1.anal_obj.update();
						}
						catch
						{
							this.row.RejectChanges();
							MessageBox.Show(this.Parent,
								LanguageResource.GetString("delete_analyte_error"));
							return;
						}
					}
				}
				catch(ConstraintException ec)
				{
					MessageBox.Show(this.Parent, ec.Message);
					return;
				}
			}
			// Reached after a successful save, a confirmed delete or a declined delete.
			this.assay_form.RefreshAnalyteTable();
			this.assay_form.fill_analyte_listbox();
			Hide();
		}
        //-------------------------------------------------------------------------------
		private void DisableInputFields(bool blnEnable)
		{
			this.analyte_id.ReadOnly = blnEnable;
			this.analyte_name.ReadOnly = blnEnable;
			this.calculation_equation.ReadOnly = blnEnable;
			this.tb_param1.ReadOnly = blnEnable;
			this.tb_param2.ReadOnly = blnEnable;
		}		
        //-------------------------------------------------------------------------------
		private void cancel_Click(object sender, System.EventArgs e)
		{
			Hide();
		}		
        //-------------------------------------------------------------------------------
		private void analyte_id_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar < '0' || e.KeyChar > '9')
			{
				if(e.KeyChar != 8) 
				{
					e.Handled = true;
				} 
			}
		}		
        //-------------------------------------------------------------------------------
		private void analyte_name_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Accepts ASCII letters, digits, space and backspace; any other key is swallowed by
			// setting Handled.
			if(
				(e.KeyChar < '0' || e.KeyChar > '9') &&
				(e.KeyChar < 'A' || e.KeyChar > 'Z') &&
				(e.KeyChar < 'a' || e.KeyChar > 'z') &&
				e.KeyChar != 8 && e.KeyChar != ' ')
			{
				e.Handled = true;
			} 
		}		
        //-------------------------------------------------------------------------------
		private void show_or_hide_fields()
		{
			assay_params.assay_type type = this.get_assay_type();
			// Interpretation follows the same 1-based mapping used in ok_Click; with no selection
			// the index of -1 casts to 0.
			var multiplex_interpretation = (assay.e_multiplex_assay_interpretation) (this.result_interpretation.SelectedIndex + 1);
			// Multiplex shows the interpretation combo and hides the AD report type. Its params
			// are visible only for the triplex and both_special interpretations.
			if (type == assay_params.assay_type.multiplex)
			{
				this.lblResult_interpretation.Show();
				this.result_interpretation.Show();
				this.lb_ad_report_type.Hide();
				this.cb_ad_report_type.Hide();
				if (multiplex_interpretation == assay.e_multiplex_assay_interpretation.triplex || 
					multiplex_interpretation == assay.e_multiplex_assay_interpretation.both_special)
				{
					this.tb_param1.Show();
					this.tb_param2.Show();
				}
				else
				{
					this.tb_param1.Hide();
					this.tb_param2.Hide();
				}
			}
			else if (type == assay_params.assay_type.allelic_discrimination)
			{
				this.lb_ad_report_type.Show();
				this.cb_ad_report_type.Show();
				this.result_interpretation.Hide();
				this.tb_param1.Show();
				this.tb_param2.Show();
				this.label_ad_warning.Show();
			}
			else
			{
				this.lblResult_interpretation.Hide();
				this.result_interpretation.Hide();
				this.lb_ad_report_type.Hide();
				this.cb_ad_report_type.Hide();
				this.tb_param1.Hide();
				this.tb_param2.Hide();
				this.label_ad_warning.Hide();
			}
			// The three long-name fields are shown only for optical check assays; for other types
			// their values stay in the row but are hidden.
			bool visible_opt_check = false;
			//special label names for use in optical check assays
			if ( type == assay_params.assay_type.optical_check)
			{
				visible_opt_check = true;
			}
			this.label1.Visible = visible_opt_check;
			this.label2.Visible = visible_opt_check;
			this.label3.Visible = visible_opt_check;
			this.tb_label1.Visible = visible_opt_check;
			this.tb_label2.Visible = visible_opt_check;
			this.tb_label3.Visible = visible_opt_check;
		}		
        //-------------------------------------------------------------------------------
		private void assay_type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			show_or_hide_fields();
		}		
        //-------------------------------------------------------------------------------
		private void result_interpretation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			show_or_hide_fields();
		}

        /// <summary>
        /// Disposes the designer component container only on explicit disposal; the child controls
        /// are released by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.lblAnalyteId = new System.Windows.Forms.Label();
            this.analyte_id = new System.Windows.Forms.TextBox();
            this.analyte_name = new System.Windows.Forms.TextBox();
            this.lblAnalyteName = new System.Windows.Forms.Label();
            this.created = new System.Windows.Forms.TextBox();
            this.lblCreatedDate = new System.Windows.Forms.Label();
            this.last_updated = new System.Windows.Forms.TextBox();
            this.lblLastUpdatedDate = new System.Windows.Forms.Label();
            this.last_updated_by = new System.Windows.Forms.TextBox();
            this.lblLastUpdatedBy = new System.Windows.Forms.Label();
            this.calculation_equation = new System.Windows.Forms.TextBox();
            this.lblCalculationEquation = new System.Windows.Forms.Label();
            this.tb_param1 = new System.Windows.Forms.TextBox();
            this.lb_param1 = new System.Windows.Forms.Label();
            this.tb_param2 = new System.Windows.Forms.TextBox();
            this.lb_param2 = new System.Windows.Forms.Label();
            this.cb_ad_report_type = new System.Windows.Forms.ComboBox();
            this.lb_ad_report_type = new System.Windows.Forms.Label();
            this.lblResult_interpretation = new System.Windows.Forms.Label();
            this.result_interpretation = new System.Windows.Forms.ComboBox();
            this.assay_type = new System.Windows.Forms.ComboBox();
            this.lblAssayType = new System.Windows.Forms.Label();
            this.tb_label1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_label2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_label3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label_ad_warning = new System.Windows.Forms.Label();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblAnalyteId
            // 
            this.lblAnalyteId.AutoSize = true;
            this.lblAnalyteId.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblAnalyteId.Location = new System.Drawing.Point(32, 40);
            this.lblAnalyteId.Name = "lblAnalyteId";
            this.lblAnalyteId.Size = new System.Drawing.Size(55, 14);
            this.lblAnalyteId.TabIndex = 0;
            this.lblAnalyteId.Text = "Analyte id";
            // 
            // analyte_id
            // 
            this.analyte_id.Font = new System.Drawing.Font("Arial", 8.25F);
            this.analyte_id.Location = new System.Drawing.Point(243, 37);
            this.analyte_id.MaxLength = 3;
            this.analyte_id.Name = "analyte_id";
            this.analyte_id.Size = new System.Drawing.Size(70, 20);
            this.analyte_id.TabIndex = 0;
            this.analyte_id.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.analyte_id_KeyPress);
            // 
            // analyte_name
            // 
            this.analyte_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.analyte_name.Font = new System.Drawing.Font("Arial", 8.25F);
            this.analyte_name.Location = new System.Drawing.Point(243, 66);
            this.analyte_name.MaxLength = 40;
            this.analyte_name.Name = "analyte_name";
            this.analyte_name.Size = new System.Drawing.Size(319, 20);
            this.analyte_name.TabIndex = 1;
            // 
            // lblAnalyteName
            // 
            this.lblAnalyteName.AutoSize = true;
            this.lblAnalyteName.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblAnalyteName.Location = new System.Drawing.Point(32, 69);
            this.lblAnalyteName.Name = "lblAnalyteName";
            this.lblAnalyteName.Size = new System.Drawing.Size(73, 14);
            this.lblAnalyteName.TabIndex = 2;
            this.lblAnalyteName.Text = "Analyte name";
            // 
            // created
            // 
            this.created.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.created.Font = new System.Drawing.Font("Arial", 8.25F);
            this.created.Location = new System.Drawing.Point(243, 379);
            this.created.MaxLength = 80;
            this.created.Name = "created";
            this.created.ReadOnly = true;
            this.created.Size = new System.Drawing.Size(319, 20);
            this.created.TabIndex = 5;
            this.created.TabStop = false;
            // 
            // lblCreatedDate
            // 
            this.lblCreatedDate.AutoSize = true;
            this.lblCreatedDate.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblCreatedDate.Location = new System.Drawing.Point(32, 382);
            this.lblCreatedDate.Name = "lblCreatedDate";
            this.lblCreatedDate.Size = new System.Drawing.Size(45, 14);
            this.lblCreatedDate.TabIndex = 4;
            this.lblCreatedDate.Text = "Created";
            // 
            // last_updated
            // 
            this.last_updated.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.last_updated.Font = new System.Drawing.Font("Arial", 8.25F);
            this.last_updated.Location = new System.Drawing.Point(243, 408);
            this.last_updated.MaxLength = 80;
            this.last_updated.Name = "last_updated";
            this.last_updated.ReadOnly = true;
            this.last_updated.Size = new System.Drawing.Size(319, 20);
            this.last_updated.TabIndex = 7;
            this.last_updated.TabStop = false;
            // 
            // lblLastUpdatedDate
            // 
            this.lblLastUpdatedDate.AutoSize = true;
            this.lblLastUpdatedDate.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblLastUpdatedDate.Location = new System.Drawing.Point(32, 411);
            this.lblLastUpdatedDate.Name = "lblLastUpdatedDate";
            this.lblLastUpdatedDate.Size = new System.Drawing.Size(70, 14);
            this.lblLastUpdatedDate.TabIndex = 6;
            this.lblLastUpdatedDate.Text = "Last updated";
            // 
            // last_updated_by
            // 
            this.last_updated_by.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.last_updated_by.Font = new System.Drawing.Font("Arial", 8.25F);
            this.last_updated_by.Location = new System.Drawing.Point(243, 437);
            this.last_updated_by.MaxLength = 80;
            this.last_updated_by.Name = "last_updated_by";
            this.last_updated_by.ReadOnly = true;
            this.last_updated_by.Size = new System.Drawing.Size(319, 20);
            this.last_updated_by.TabIndex = 9;
            this.last_updated_by.TabStop = false;
            // 
            // lblLastUpdatedBy
            // 
            this.lblLastUpdatedBy.AutoSize = true;
            this.lblLastUpdatedBy.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblLastUpdatedBy.Location = new System.Drawing.Point(32, 440);
            this.lblLastUpdatedBy.Name = "lblLastUpdatedBy";
            this.lblLastUpdatedBy.Size = new System.Drawing.Size(85, 14);
            this.lblLastUpdatedBy.TabIndex = 8;
            this.lblLastUpdatedBy.Text = "Last updated by";
            // 
            // calculation_equation
            // 
            this.calculation_equation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.calculation_equation.Font = new System.Drawing.Font("Arial", 8.25F);
            this.calculation_equation.Location = new System.Drawing.Point(243, 95);
            this.calculation_equation.MaxLength = 255;
            this.calculation_equation.Multiline = true;
            this.calculation_equation.Name = "calculation_equation";
            this.calculation_equation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.calculation_equation.Size = new System.Drawing.Size(319, 43);
            this.calculation_equation.TabIndex = 2;
            // 
            // lblCalculationEquation
            // 
            this.lblCalculationEquation.AutoSize = true;
            this.lblCalculationEquation.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblCalculationEquation.Location = new System.Drawing.Point(32, 98);
            this.lblCalculationEquation.Name = "lblCalculationEquation";
            this.lblCalculationEquation.Size = new System.Drawing.Size(103, 14);
            this.lblCalculationEquation.TabIndex = 12;
            this.lblCalculationEquation.Text = "Calculation equation";
            // 
            // tb_param1
            // 
            this.tb_param1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_param1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.tb_param1.Location = new System.Drawing.Point(243, 144);
            this.tb_param1.MaxLength = 40;
            this.tb_param1.Name = "tb_param1";
            this.tb_param1.Size = new System.Drawing.Size(319, 20);
            this.tb_param1.TabIndex = 3;
            // 
            // lb_param1
            // 
            this.lb_param1.AutoSize = true;
            this.lb_param1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lb_param1.Location = new System.Drawing.Point(32, 147);
            this.lb_param1.Name = "lb_param1";
            this.lb_param1.Size = new System.Drawing.Size(43, 14);
            this.lb_param1.TabIndex = 14;
            this.lb_param1.Text = "Param1";
            // 
            // tb_param2
            // 
            this.tb_param2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_param2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.tb_param2.Location = new System.Drawing.Point(243, 173);
            this.tb_param2.MaxLength = 40;
            this.tb_param2.Name = "tb_param2";
            this.tb_param2.Size = new System.Drawing.Size(319, 20);
            this.tb_param2.TabIndex = 4;
            // 
            // lb_param2
            // 
            this.lb_param2.AutoSize = true;
            this.lb_param2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lb_param2.Location = new System.Drawing.Point(32, 176);
            this.lb_param2.Name = "lb_param2";
            this.lb_param2.Size = new System.Drawing.Size(43, 14);
            this.lb_param2.TabIndex = 16;
            this.lb_param2.Text = "Param2";
            // 
            // cb_ad_report_type
            // 
            this.cb_ad_report_type.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_ad_report_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ad_report_type.Font = new System.Drawing.Font("Arial", 8.25F);
            this.cb_ad_report_type.FormattingEnabled = true;
            this.cb_ad_report_type.Location = new System.Drawing.Point(243, 232);
            this.cb_ad_report_type.Name = "cb_ad_report_type";
            this.cb_ad_report_type.Size = new System.Drawing.Size(319, 22);
            this.cb_ad_report_type.TabIndex = 42;
            // 
            // lb_ad_report_type
            // 
            this.lb_ad_report_type.AutoSize = true;
            this.lb_ad_report_type.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lb_ad_report_type.Location = new System.Drawing.Point(32, 235);
            this.lb_ad_report_type.Name = "lb_ad_report_type";
            this.lb_ad_report_type.Size = new System.Drawing.Size(78, 14);
            this.lb_ad_report_type.TabIndex = 41;
            this.lb_ad_report_type.Text = "AD report type";
            // 
            // lblResult_interpretation
            // 
            this.lblResult_interpretation.AutoSize = true;
            this.lblResult_interpretation.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblResult_interpretation.Location = new System.Drawing.Point(32, 265);
            this.lblResult_interpretation.Name = "lblResult_interpretation";
            this.lblResult_interpretation.Size = new System.Drawing.Size(103, 14);
            this.lblResult_interpretation.TabIndex = 40;
            this.lblResult_interpretation.Text = "Result interpretation";
            // 
            // result_interpretation
            // 
            this.result_interpretation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.result_interpretation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.result_interpretation.Font = new System.Drawing.Font("Arial", 8.25F);
            this.result_interpretation.FormattingEnabled = true;
            this.result_interpretation.Location = new System.Drawing.Point(243, 262);
            this.result_interpretation.Name = "result_interpretation";
            this.result_interpretation.Size = new System.Drawing.Size(319, 22);
            this.result_interpretation.TabIndex = 39;
            this.result_interpretation.SelectedIndexChanged += new System.EventHandler(this.result_interpretation_SelectedIndexChanged);
            // 
            // assay_type
            // 
            this.assay_type.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.assay_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.assay_type.Font = new System.Drawing.Font("Arial", 8.25F);
            this.assay_type.FormattingEnabled = true;
            this.assay_type.Items.AddRange(new object[] {
            "Qualitative",
            "Quantitative"});
            this.assay_type.Location = new System.Drawing.Point(243, 202);
            this.assay_type.Name = "assay_type";
            this.assay_type.Size = new System.Drawing.Size(319, 22);
            this.assay_type.TabIndex = 37;
            this.assay_type.SelectedIndexChanged += new System.EventHandler(this.assay_type_SelectedIndexChanged);
            // 
            // lblAssayType
            // 
            this.lblAssayType.AutoSize = true;
            this.lblAssayType.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblAssayType.Location = new System.Drawing.Point(32, 205);
            this.lblAssayType.Name = "lblAssayType";
            this.lblAssayType.Size = new System.Drawing.Size(63, 14);
            this.lblAssayType.TabIndex = 38;
            this.lblAssayType.Text = "Assay type";
            // 
            // tb_label1
            // 
            this.tb_label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_label1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.tb_label1.Location = new System.Drawing.Point(243, 292);
            this.tb_label1.MaxLength = 100;
            this.tb_label1.Name = "tb_label1";
            this.tb_label1.Size = new System.Drawing.Size(319, 20);
            this.tb_label1.TabIndex = 44;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.label1.Location = new System.Drawing.Point(32, 295);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 14);
            this.label1.TabIndex = 43;
            this.label1.Text = "Label1 long name";
            // 
            // tb_label2
            // 
            this.tb_label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_label2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.tb_label2.Location = new System.Drawing.Point(243, 321);
            this.tb_label2.MaxLength = 100;
            this.tb_label2.Name = "tb_label2";
            this.tb_label2.Size = new System.Drawing.Size(319, 20);
            this.tb_label2.TabIndex = 46;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.label2.Location = new System.Drawing.Point(32, 324);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 14);
            this.label2.TabIndex = 45;
            this.label2.Text = "Label2 long name";
            // 
            // tb_label3
            // 
            this.tb_label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_label3.Font = new System.Drawing.Font("Arial", 8.25F);
            this.tb_label3.Location = new System.Drawing.Point(243, 350);
            this.tb_label3.MaxLength = 100;
            this.tb_label3.Name = "tb_label3";
            this.tb_label3.Size = new System.Drawing.Size(319, 20);
            this.tb_label3.TabIndex = 48;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F);
            this.label3.Location = new System.Drawing.Point(32, 353);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 14);
            this.label3.TabIndex = 47;
            this.label3.Text = "Label3 long name";
            // 
            // label_ad_warning
            // 
            this.label_ad_warning.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ad_warning.Location = new System.Drawing.Point(32, 484);
            this.label_ad_warning.Name = "label_ad_warning";
            this.label_ad_warning.Size = new System.Drawing.Size(572, 43);
            this.label_ad_warning.TabIndex = 51;
            this.label_ad_warning.Text = "NOTE: IT IS FORBIDDEN TO USE MULTIPLIERS IN CASE OF AD ASSAYS! ONLY MIN AND MAX J" +
    "USTIFICATION IS ALLOWED!";
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(348, 539);
            this.ucOkCancel1.Margin = new System.Windows.Forms.Padding(4);
            this.ucOkCancel1.MaximumSize = new System.Drawing.Size(0, 37);
            this.ucOkCancel1.MinimumSize = new System.Drawing.Size(0, 37);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(214, 37);
            this.ucOkCancel1.TabIndex = 52;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(22, 15);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(126, 16);
            this.titleLabel.TabIndex = 53;
            this.titleLabel.Text = "ANALYTE EDITOR";
            // 
            // ucEditAnalyte
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.label_ad_warning);
            this.Controls.Add(this.tb_label3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tb_label2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tb_label1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_ad_report_type);
            this.Controls.Add(this.lb_ad_report_type);
            this.Controls.Add(this.lblResult_interpretation);
            this.Controls.Add(this.result_interpretation);
            this.Controls.Add(this.assay_type);
            this.Controls.Add(this.lblAssayType);
            this.Controls.Add(this.tb_param2);
            this.Controls.Add(this.lb_param2);
            this.Controls.Add(this.tb_param1);
            this.Controls.Add(this.lb_param1);
            this.Controls.Add(this.calculation_equation);
            this.Controls.Add(this.lblCalculationEquation);
            this.Controls.Add(this.last_updated_by);
            this.Controls.Add(this.lblLastUpdatedBy);
            this.Controls.Add(this.last_updated);
            this.Controls.Add(this.lblLastUpdatedDate);
            this.Controls.Add(this.created);
            this.Controls.Add(this.lblCreatedDate);
            this.Controls.Add(this.analyte_name);
            this.Controls.Add(this.lblAnalyteName);
            this.Controls.Add(this.analyte_id);
            this.Controls.Add(this.lblAnalyteId);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Name = "ucEditAnalyte";
            this.Size = new System.Drawing.Size(600, 599);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
        //-------------------------------------------------------------------------------
	}
}
