/*
 * Shows one user row for adding, editing, deleting or a password change, and writes the result
 * through the table and adapter owned by the user-management panel. init loads the row and the
 * action, fills the role list and sets which fields can be edited or seen. ok_Click validates
 * according to the action, then either deletes the row or fills it and saves it. After a
 * successful save or delete the panel reloads the shared table and the list, logs an audit entry
 * and hides itself; on failure it logs the error, shows the message and stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Panel that adds, edits, deletes a user or changes a user's password. It is reused: init must
    /// be called before each showing to load the row and the action.
    /// </summary>
    public partial class ucEditUser : UserControl
    {
        /// <summary>
        /// Format of the automatic report mailed to the user; 3 is what a new user gets (no report
        /// by e-mail).
        /// </summary>
        public enum e_email_format { pdf = 0, none = 3 };

        /// <summary>
        /// Owns user_table and user_adapter; every save and delete goes through them.
        /// </summary>
        private ucUserManagement user_management;
        /// <summary>
        /// For a new user this row is not yet in user_table; ok_Click adds it only after the fields
        /// are set.
        /// </summary>
        private db.userRow row;
        private ucUserManagement.Action action;

        // role ids and names in the order of the role list
        private List<Guid> role_ids = new List<Guid>();
        /// <summary>
        /// Names are stored untranslated while the combo box shows translated text, so a role is
        /// matched by index: role_ids[i], role_names[i] and role.Items[i] describe the same role.
        /// </summary>
        private List<string> role_names = new List<string>();

        public ucEditUser(ucUserManagement p_user_management)
        {
            user_management = p_user_management;
            InitializeComponent();
            ucOkCancel1.okClicked += () => ok_Click(null, null);
            ucOkCancel1.cancelClicked += () => cancel_Click(null, null);

            lblUserName.Text = LanguageResource.GetString("user_name_column");
            lblFirstName.Text = LanguageResource.GetString("first_name_column");
            lblLastName.Text = LanguageResource.GetString("last_name_column");
            lblRole.Text = LanguageResource.GetString("user_role_column");
            lblPassword.Text = LanguageResource.GetString("password");
            lblPasswordConfirm.Text = LanguageResource.GetString("password_confirm");
            lblEmail.Text = LanguageResource.GetString("email");
            lblEmailFormat.Text = LanguageResource.GetString("email_format");
            send_to_email.Text = LanguageResource.GetString("send_report_by_email");
            lblNotes.Text = LanguageResource.GetString("notes");
            ucOkCancel1.buttonCancel.Text = LanguageResource.GetString("cancel");
            // The combo box holds the enum names, so stored integers are turned into names in init
            // and back into integers in ok_Click.
            email_format.Items.AddRange(Enum.GetNames(typeof(e_email_format)));
        }

        public void init(db.userRow p_row, ucUserManagement.Action p_action)
        {
            row = p_row;
            action = p_action;

            // Roles are reloaded on every init, because the allowed set depends on the logged-in
            // user.
            fill_roles();

            bool is_new = action == ucUserManagement.Action.new_user;
            bool is_edit = action == ucUserManagement.Action.edit_user;
            bool is_password = action == ucUserManagement.Action.change_user_password;

            if (is_new) titleLabel.Text = LanguageResource.GetString("new_user");
            if (is_edit) titleLabel.Text = LanguageResource.GetString("edit_user");
            if (is_password) titleLabel.Text = LanguageResource.GetString("reset_password");
            if (action == ucUserManagement.Action.delete_user) titleLabel.Text = LanguageResource.GetString("delete_user");
            ucOkCancel1.buttonOk.Text = LanguageResource.GetString(action == ucUserManagement.Action.delete_user ? "delete" : "save");

            // A new row has no name fields yet; reading them would throw.
            user_name.Text = is_new ? "" : row.user_name;
            first_name.Text = is_new ? "" : row.first_name;
            last_name.Text = is_new ? "" : row.last_name;
            email.Text = row.IsemailNull() ? "" : row.email;
            notes.Text = row.IsnotesNull() ? "" : row.notes;
            send_to_email.Checked = !row.Issent_to_emailNull() && row.sent_to_email == 1;
            // An integer with no enum name, for example 1, gives a null name and so no selection.
            email_format.SelectedItem = row.Isemail_formatNull() ? null : Enum.GetName(typeof(e_email_format), row.email_format);
            password.Text = "";
            password_confirm.Text = "";

            role.SelectedIndex = -1;
            if (!is_new)
            {
                // The role name comes back untranslated and is looked up in role_names. A role the
                // current user may not give is absent, IndexOf returns -1 and the box stays empty,
                // so OK will demand a choice.
                string role_name = UserCredentials.get_role_in_edit_user(row.user_name, row.password, DatabaseConfig.db_connection_string).ToString();
                role.SelectedIndex = role_names.IndexOf(role_name);
            }

            // The user name is the login and is set only when the user is added.
            user_name.ReadOnly = !is_new;
            // Delete and password change show the row read-only; only new and edit allow changing
            // the details.
            first_name.ReadOnly = last_name.ReadOnly = email.ReadOnly = notes.ReadOnly = !(is_new || is_edit);
            role.Enabled = send_to_email.Enabled = email_format.Enabled = is_new || is_edit;
            lblPassword.Visible = password.Visible = is_new || is_password;
            lblPasswordConfirm.Visible = password_confirm.Visible = is_new || is_password;
        }

        /// <summary>
        /// Lists the roles the logged-in user may give, the same roles the user list shows them.
        /// </summary>
        private void fill_roles()
        {
            role.Items.Clear();
            role_ids.Clear();
            role_names.Clear();

            dbTableAdapters.roleTableAdapter roleTableAdapter = new dbTableAdapters.roleTableAdapter();
            roleTableAdapter.Connection.ConnectionString = DatabaseConfig.db_connection_string;
            foreach (db.roleRow r in roleTableAdapter.GetData())
            {
                // One role sees every row, a second sees every row except the first role's, and
                // CUST_ADMIN sees only the CUST_ADMIN and CUST_USER rows; a user with none of
                // these gets an empty list.
                bool allowed = UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_ADMIN) ||
                    (UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_USER) && r.name != UserCredentials.role.BELNETOR_ADMIN.ToString()) ||
                    (UserCredentials.GetCredentials(UserCredentials.role.CUST_ADMIN) &&
                        (r.name == UserCredentials.role.CUST_ADMIN.ToString() || r.name == UserCredentials.role.CUST_USER.ToString()));
                if (allowed)
                {
                    role_ids.Add(r.role_id);
                    role_names.Add(r.name);
                    role.Items.Add(LanguageResource.GetString(r.name));
                }
            }
        }

        private bool user_name_exists(string name)
        {
            foreach (db.userRow u in user_management.user_table)
            {
                // Compared in lower case, so names that differ only in letter case count as the
                // same.
                if (u.user_name.ToLower() == name.ToLower())
                    return true;
            }
            return false;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            bool is_new = action == ucUserManagement.Action.new_user;
            bool is_edit = action == ucUserManagement.Action.edit_user;
            bool is_password = action == ucUserManagement.Action.change_user_password;

            // Delete skips all field checks.
            if (action == ucUserManagement.Action.delete_user)
            {
                delete_user();
                return;
            }
            // A role index below zero means no selection; saving would otherwise index role_ids
            // with -1.
            if ((is_new || is_edit) && (user_name.Text.Length < 1 || role.SelectedIndex < 0))
            {
                MessageBox.Show(this.Parent, LanguageResource.GetString("error_mandatory_fields_missing"));
                return;
            }
            // Password checks run in order: the two entries must match, then
            // string_utils.IsValidPassword must accept the text.
            if (is_new || is_password)
            {
                if (password.Text != password_confirm.Text)
                {
                    MessageBox.Show(this.Parent, LanguageResource.GetString("error_password_mismatch"));
                    return;
                }
                if (!string_utils.IsValidPassword(password.Text))
                {
                    MessageBox.Show(this.Parent, LanguageResource.GetString("error_password_not_valid"));
                    return;
                }
            }
            // Duplicates are checked only for new users, because the name is read-only when
            // editing.
            if (is_new && user_name_exists(user_name.Text))
            {
                MessageBox.Show(this.Parent, LanguageResource.GetString("error_user_exists"));
                return;
            }

            try
            {
                if (is_new)
                {
                    // The id, name and creation date are set once, on the new row only.
                    row.user_id = Guid.NewGuid();
                    row.user_name = user_name.Text;
                    row.created_date = DateTime.Now;
                    row.builtin_account = false;
                }
                if (is_new || is_edit)
                {
                    row.first_name = first_name.Text;
                    row.last_name = last_name.Text;
                    row.role_id = role_ids[role.SelectedIndex];
                    row.email = email.Text;
                    row.notes = notes.Text;
                    row.sent_to_email = send_to_email.Checked ? 1 : 0;
                    // With no format chosen, the row's stored format is left as it was.
                    if (email_format.SelectedItem != null)
                        row.email_format = (int)Enum.Parse(typeof(e_email_format), email_format.SelectedItem.ToString());
                }
                if (is_new || is_password)
                {
                    // The text is stored only as returned by frmLogin.EncodePassword; an edit
                    // keeps the old value.
                    row.password = frmLogin.EncodePassword(password.Text);
                }
                row.updated_date = DateTime.Now;
                row.updated_by = UserCredentials.userName.ToString();

                // Edited and password rows are already in the table; only a new row is added
                // before Update writes all pending changes.
                if (is_new)
                    user_management.user_table.Rows.Add(row);
                user_management.user_adapter.Update(user_management.user_table);
            }
            catch (Exception ex)
            {
                // The panel stays open with the entered values so the user can correct them.
                Program.LogError(ex);
                MessageBox.Show(this.Parent, ex.Message);
                return;
            }
            // Logged only after Update succeeds.
            Program.LogAudit("User " + action.ToString() + ": " + row.user_name);
            close();
        }

        private void delete_user()
        {
            if (MessageBox.Show(this.Parent, LanguageResource.GetString("delete_user_question"),
                    LanguageResource.GetString("question"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            // The name is read before Delete, because a deleted DataRow's fields can no longer be
            // read.
            string name = row.user_name;
            try
            {
                row.Delete();
                user_management.user_adapter.Update(user_management.user_table);
            }
            catch (Exception ex)
            {
                Program.LogError(ex);
                // The row stays marked deleted in the cached table even though the write failed,
                // so the table is reloaded to restore it.
                user_management.RefreshUserTable();
                MessageBox.Show(this.Parent, ex.Message);
                return;
            }
            Program.LogAudit("User deleted: " + name);
            close();
        }

        /// <summary>
        /// The cached table and the list are reloaded so both show the change.
        /// </summary>
        private void close()
        {
            user_management.RefreshUserTable();
            user_management.fill_user_listbox();
            Hide();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            // Cancel writes nothing; a new row that was never added stays out of user_table.
            Hide();
        }
    }
}
