/*
 * Lets the user pick the UI culture from the cultures LanguageResource lists. The combo box is
 * filled once at construction, and its labels and selection are refreshed each time the control
 * becomes visible. OK applies and logs the choice, then hides the control. The two static methods
 * pass key lookups straight to LanguageResource.
 */
using measure.forms;
using measure.Localisation;
using measure.user_controls;
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace measure
{
    public partial class ucLanguageSettings : UserControl
    {
        public ucLanguageSettings()
        {
            InitializeComponent();
            // The combo box holds the CultureInfo objects themselves, so the OK handler can cast
            // SelectedItem back without any lookup.
            foreach (System.Globalization.CultureInfo culture in LanguageResource.cultures)
            {
                this.languageComboBox.Items.Add(culture);
            }
            VisibleChanged += ucLanguageSettings_VisibleChanged;
            ucOkCancel1.cancelClicked += ucOkCancel1_cancelClicked;
            ucOkCancel1.okClicked += ucOkCancel1_okClicked;
        }

        private void ucLanguageSettings_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding also raises VisibleChanged, and only a show refreshes the texts, so
            // translated labels follow a language change the next time the control opens.
            if (!this.Visible)
            {
                return;
            }
            this.lblLanguageSettingsTitle.Text = LanguageResource.GetString("language_settings_title");
            this.selectLanguageLabel.Text = LanguageResource.GetString("language_select");
            this.languageComboBox.SelectedItem = LanguageResource.GetCurrentCulture;
        }

        private void ucOkCancel1_cancelClicked()
        {
            this.Hide();
        }

        private void ucOkCancel1_okClicked()
        {
            LanguageResource.SetCulture((System.Globalization.CultureInfo) this.languageComboBox.SelectedItem);
            Program.LogAudit("Language set to: " + this.languageComboBox.SelectedItem);
            GEMessageBox.ShowInfo("language_changed");
            this.Hide();
        }

        public static string GetEnglishString(String key)
        {
            return LanguageResource.GetEnglishString(key);
        }

        public static String GetString(String key)
        {
            return LanguageResource.GetString(key);
        }
    }
}
