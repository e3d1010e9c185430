/*
 * Main menu screen as a WinForms user control. On the left are quit and logout buttons and a
 * login-name label; on the right is a column of five menu buttons over a panel docked to the right
 * edge. Clicks are forwarded to handlers on the main_form passed to init, so init must run before
 * any click. Which buttons show is decided by role checks in show_main_menu_buttons and undone by
 * hide_main_menu_buttons. Button texts are re-read from localised resources each time visibility
 * changes, and showing the control triggers the recovery-log check.
 */
using measure.Localisation;
using measure.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace measure
{
	public class uc_main_menu : UserControl
	{
		/// <summary>
		/// A relative path, so it is resolved against the process's current directory.
		/// </summary>
		public static readonly string recoveryLogFile = "RecoveryLog.txt";

		/// <summary>
		/// Null until init is called.
		/// </summary>
		private main_form main_form1;

		private IContainer components;

		private Label lb_login;

		private Button bt_service;

		private Button bt_assay_manager;

		private Button bt_settings;

		private Button bt_parameters;

		private Button bt_quality_control;

		private Button quitButton;

		private Button logoutButton;

		private Label infoLabel;

		/// <summary>
		/// Docked to the right and public, so other code can place controls into it.
		/// </summary>
		public Panel subControlPanel;

		public uc_main_menu()
		{
			InitializeComponent();
			// The left-side controls start hidden until show_main_menu_buttons reveals them.
			SetLeftComponentsVisibility(isVisible: false);
			VisibleChanged += uc_main_menu_VisibleChanged;
		}

		/// <summary>
		/// VisibleChanged fires on both hiding and showing; the texts are refreshed either way, but
		/// the recovery check only runs when the control becomes visible.
		/// </summary>
		private void uc_main_menu_VisibleChanged(object sender, EventArgs e)
		{
			quitButton.Text = LanguageResource.GetString("quit");
			logoutButton.Text = LanguageResource.GetString("logout");
			bt_assay_manager.Text = LanguageResource.GetString("assay_manager").ToUpper();
			bt_parameters.Text = LanguageResource.GetString("lot_codes").ToUpper();
			bt_quality_control.Text = LanguageResource.GetString("archives").ToUpper() + " " + LanguageResource.GetString("and").ToUpper() + " " + LanguageResource.GetString("quality_control").ToUpper();
			bt_service.Text = LanguageResource.GetString("log").ToUpper();
			bt_settings.Text = LanguageResource.GetString("settings").ToUpper();
			if (Visible)
			{
				CheckRecoveryFile();
			}
		}

		/// <summary>
		/// Only for users where IsBelnetor() is true, and only when the recovery log exists and is
		/// non-empty; an empty file shows nothing.
		/// </summary>
		public void CheckRecoveryFile()
		{
			if (UserCredentials.IsBelnetor() && System.IO.File.Exists(recoveryLogFile) && new System.IO.FileInfo(recoveryLogFile).Length > 0)
			{
				// BeginInvoke queues the update on the control's UI thread. Visible is checked
				// again when the delegate runs, since the control may have been hidden in the
				// meantime. Nothing shown here hides the label again.
				BeginInvoke(new Action(delegate
				{
					infoLabel.Text = "Check recovery file for log entries: " + System.IO.Path.GetFullPath(recoveryLogFile);
					if (Visible)
					{
						infoLabel.Visible = true;
					}
				}));
			}
		}

		/// <summary>
		/// Must be called before any button click, because every handler dereferences main_form1.
		/// </summary>
		public void init(main_form p_main_form)
		{
			main_form1 = p_main_form;
		}

		/// <summary>
		/// Hides both the menu column and the left-side controls.
		/// </summary>
		public void HideAll()
		{
			hide_main_menu_buttons();
			SetLeftComponentsVisibility(isVisible: false);
		}

		public void SetLeftComponentsVisibility(bool isVisible)
		{
			quitButton.Visible = isVisible;
			logoutButton.Visible = isVisible;
			lb_login.Visible = isVisible;
		}

		/// <summary>
		/// Swaps the background image only; no button visibility changes.
		/// </summary>
		public void ShowFullBG()
		{
			BackgroundImage = Resources.zalvivo_bg_L2;
			Refresh();
		}

		public void hide_main_menu_buttons()
		{
			// The L1 background is used while the menu buttons are hidden; the left-side controls
			// stay as they are.
			BackgroundImage = Resources.zalvivo_bg_L1;
			Refresh();
			bt_assay_manager.Hide();
			bt_parameters.Hide();
			bt_quality_control.Hide();
			bt_settings.Hide();
			bt_service.Hide();
		}

		/// <summary>
		/// Each button needs a matching role: all four roles get log, lot codes and QC; CUST_USER
		/// gets no settings; only the two BELNETOR roles get the assay manager. Buttons are only
		/// shown here, never hidden, so hide_main_menu_buttons must run first when the user
		/// changes.
		/// </summary>
		public void show_main_menu_buttons()
		{
			// The background is switched and repainted before the buttons appear.
			BackgroundImage = Resources.zalvivo_bg_L2;
			Refresh();
			SetLeftComponentsVisibility(isVisible: true);
			if (UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_ADMIN) || UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_USER) || UserCredentials.GetCredentials(UserCredentials.role.CUST_ADMIN) || UserCredentials.GetCredentials(UserCredentials.role.CUST_USER))
			{
				bt_service.Show();
				bt_parameters.Show();
				bt_quality_control.Show();
			}
			if (UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_ADMIN) || UserCredentials.GetCredentials(UserCredentials.role.CUST_ADMIN) || UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_USER))
			{
				bt_settings.Show();
			}
			if (UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_ADMIN) || UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_USER))
			{
				bt_assay_manager.Show();
			}
		}

		public void set_label_login_name(string text)
		{
			lb_login.Text = text;
		}

		private void bt_quit_Click(object sender, EventArgs e)
		{
			main_form1.Close();
		}

		/// <summary>
		/// Each menu handler forwards its sender and args unchanged to the matching main_form
		/// handler.
		/// </summary>
		private void bt_quality_control_Click(object sender, EventArgs e)
		{
			main_form1.bt_quality_control_Click(sender, e);
		}

		private void bt_parameters_Click(object sender, EventArgs e)
		{
			main_form1.bt_parameters_Click(sender, e);
		}

		private void bt_service_Click(object sender, EventArgs e)
		{
			main_form1.bt_service_Click(sender, e);
		}

		private void bt_settings_Click(object sender, EventArgs e)
		{
			main_form1.bt_settings_Click(sender, e);
		}

		private void bt_assay_manager_Click(object sender, EventArgs e)
		{
			main_form1.bt_assay_manager_Click(sender, e);
		}

		private void quitButton_Click(object sender, EventArgs e)
		{
			main_form1.Close();
		}

		private void logoutButton_Click(object sender, EventArgs e)
		{
			// Logout is routed to the main form's login handler.
			main_form1.bt_login_Click(sender, e);
		}

		private void lb_login_Click(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The menu buttons share x 393 and step 79 px down: QC at 186, lot parameters at 265, log
		/// at 344, settings at 423 and assay manager at 502. The panel, 630 wide in a 1008-wide
		/// control, starts at x 378, so the buttons overlap it. They stay on top because they are
		/// added to Controls before the panel.
		/// </summary>
		private void InitializeComponent()
		{
			lb_login = new Label();
			bt_service = new Button();
			bt_assay_manager = new Button();
			bt_settings = new Button();
			bt_parameters = new Button();
			bt_quality_control = new Button();
			quitButton = new Button();
			logoutButton = new Button();
			infoLabel = new Label();
			subControlPanel = new Panel();
			SuspendLayout();
			// 
			// lb_login
			// 
			lb_login.AutoSize = true;
			lb_login.BackColor = Color.Transparent;
			lb_login.ForeColor = Color.Black;
			lb_login.Location = new Point(84, 300);
			lb_login.Name = "lb_login";
			lb_login.Size = new Size(90, 13);
			lb_login.TabIndex = 33;
			lb_login.Text = "Nobody logged in";
			lb_login.Click += lb_login_Click;
			// 
			// bt_service
			// 
			bt_service.BackColor = Color.Teal;
			bt_service.BackgroundImageLayout = ImageLayout.Stretch;
			bt_service.FlatAppearance.BorderColor = Color.White;
			bt_service.FlatStyle = FlatStyle.Flat;
			bt_service.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			bt_service.ForeColor = Color.White;
			bt_service.Location = new Point(393, 344);
			bt_service.Name = "bt_service";
			bt_service.Size = new Size(145, 73);
			bt_service.TabIndex = 30;
			bt_service.TabStop = false;
			bt_service.Text = "LOG";
			bt_service.TextAlign = ContentAlignment.TopLeft;
			bt_service.TextImageRelation = TextImageRelation.ImageAboveText;
			bt_service.UseVisualStyleBackColor = false;
			bt_service.Click += bt_service_Click;
			// 
			// bt_assay_manager
			// 
			bt_assay_manager.BackColor = Color.Teal;
			bt_assay_manager.BackgroundImageLayout = ImageLayout.Stretch;
			bt_assay_manager.FlatAppearance.BorderColor = Color.White;
			bt_assay_manager.FlatStyle = FlatStyle.Flat;
			bt_assay_manager.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			bt_assay_manager.ForeColor = Color.White;
			bt_assay_manager.Location = new Point(393, 502);
			bt_assay_manager.Name = "bt_assay_manager";
			bt_assay_manager.Size = new Size(145, 73);
			bt_assay_manager.TabIndex = 27;
			bt_assay_manager.TabStop = false;
			bt_assay_manager.Text = "ASSAY MANAGER";
			bt_assay_manager.TextAlign = ContentAlignment.TopLeft;
			bt_assay_manager.TextImageRelation = TextImageRelation.ImageAboveText;
			bt_assay_manager.UseVisualStyleBackColor = false;
			bt_assay_manager.Click += bt_assay_manager_Click;
			// 
			// bt_settings
			// 
			bt_settings.BackColor = Color.Teal;
			bt_settings.FlatAppearance.BorderColor = Color.White;
			bt_settings.FlatStyle = FlatStyle.Flat;
			bt_settings.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			bt_settings.ForeColor = Color.White;
			bt_settings.Location = new Point(393, 423);
			bt_settings.Name = "bt_settings";
			bt_settings.Size = new Size(145, 73);
			bt_settings.TabIndex = 26;
			bt_settings.TabStop = false;
			bt_settings.Text = "SETTINGS";
			bt_settings.TextAlign = ContentAlignment.TopLeft;
			bt_settings.TextImageRelation = TextImageRelation.ImageAboveText;
			bt_settings.UseVisualStyleBackColor = false;
			bt_settings.Click += bt_settings_Click;
			// 
			// bt_parameters
			// 
			bt_parameters.BackColor = Color.Teal;
			bt_parameters.BackgroundImageLayout = ImageLayout.Stretch;
			bt_parameters.FlatAppearance.BorderColor = Color.White;
			bt_parameters.FlatStyle = FlatStyle.Flat;
			bt_parameters.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			bt_parameters.ForeColor = Color.White;
			bt_parameters.Location = new Point(393, 265);
			bt_parameters.Name = "bt_parameters";
			bt_parameters.Size = new Size(145, 73);
			bt_parameters.TabIndex = 25;
			bt_parameters.TabStop = false;
			bt_parameters.Text = "LOT PARAMETERS";
			bt_parameters.TextAlign = ContentAlignment.TopLeft;
			bt_parameters.TextImageRelation = TextImageRelation.ImageAboveText;
			bt_parameters.UseVisualStyleBackColor = false;
			bt_parameters.Click += bt_parameters_Click;
			// 
			// bt_quality_control
			// 
			bt_quality_control.BackColor = Color.Teal;
			bt_quality_control.BackgroundImageLayout = ImageLayout.Stretch;
			bt_quality_control.FlatAppearance.BorderColor = Color.White;
			bt_quality_control.FlatStyle = FlatStyle.Flat;
			bt_quality_control.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			bt_quality_control.ForeColor = Color.White;
			bt_quality_control.Location = new Point(393, 186);
			bt_quality_control.Name = "bt_quality_control";
			bt_quality_control.Size = new Size(145, 73);
			bt_quality_control.TabIndex = 24;
			bt_quality_control.TabStop = false;
			bt_quality_control.Text = "QUALITY CONTROL";
			bt_quality_control.TextAlign = ContentAlignment.TopLeft;
			bt_quality_control.TextImageRelation = TextImageRelation.ImageAboveText;
			bt_quality_control.UseVisualStyleBackColor = false;
			bt_quality_control.Click += bt_quality_control_Click;
			// 
			// quitButton
			// 
			quitButton.BackgroundImageLayout = ImageLayout.Stretch;
			quitButton.FlatStyle = FlatStyle.Flat;
			quitButton.Font = new Font("Tahoma", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			quitButton.ForeColor = Color.DarkSlateGray;
			quitButton.Location = new Point(82, 237);
			quitButton.Name = "quitButton";
			quitButton.Size = new Size(92, 51);
			quitButton.TabIndex = 36;
			quitButton.TabStop = false;
			quitButton.Text = "QUIT";
			quitButton.TextImageRelation = TextImageRelation.ImageAboveText;
			quitButton.UseVisualStyleBackColor = true;
			quitButton.Click += quitButton_Click;
			// 
			// logoutButton
			// 
			logoutButton.BackgroundImageLayout = ImageLayout.Stretch;
			logoutButton.FlatStyle = FlatStyle.Flat;
			logoutButton.Font = new Font("Tahoma", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			logoutButton.ForeColor = Color.DarkSlateGray;
			logoutButton.Location = new Point(187, 237);
			logoutButton.Name = "logoutButton";
			logoutButton.Size = new Size(92, 51);
			logoutButton.TabIndex = 37;
			logoutButton.TabStop = false;
			logoutButton.Text = "LOGOUT";
			logoutButton.TextImageRelation = TextImageRelation.ImageAboveText;
			logoutButton.UseVisualStyleBackColor = true;
			logoutButton.Click += logoutButton_Click;
			// 
			// infoLabel
			// 
			infoLabel.BackColor = Color.Transparent;
			infoLabel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
			infoLabel.ForeColor = Color.Black;
			infoLabel.Location = new Point(79, 319);
			infoLabel.Name = "infoLabel";
			infoLabel.Size = new Size(260, 130);
			infoLabel.TabIndex = 41;
			infoLabel.Text = "No errors\r\nNo errors";
			infoLabel.Visible = false;
			// 
			// subControlPanel
			// 
			subControlPanel.BackColor = Color.Transparent;
			subControlPanel.Dock = DockStyle.Right;
			subControlPanel.Location = new Point(378, 0);
			subControlPanel.Name = "subControlPanel";
			subControlPanel.Padding = new Padding(10);
			subControlPanel.Size = new Size(630, 614);
			subControlPanel.TabIndex = 42;
			// 
			// uc_main_menu
			// 
			AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.FromArgb(140, 192, 192);
			BackgroundImage = Resources.zalvivo_bg_L2;
			BackgroundImageLayout = ImageLayout.Stretch;
			Controls.Add(infoLabel);
			Controls.Add(logoutButton);
			Controls.Add(quitButton);
			Controls.Add(lb_login);
			Controls.Add(bt_service);
			Controls.Add(bt_assay_manager);
			Controls.Add(bt_settings);
			Controls.Add(bt_parameters);
			Controls.Add(bt_quality_control);
			Controls.Add(subControlPanel);
			DoubleBuffered = true;
			Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			Name = "uc_main_menu";
			Size = new Size(1008, 614);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
