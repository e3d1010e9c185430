/*
 * Shows the users of the local SQL Server Compact database in a list and hands the chosen user
 * row, with an Action value, to one shared ucEditUser panel for create, edit, delete or password
 * change. The constructor loads user_table through the typed adapter, localises the labels, fills
 * the list and then builds the hidden editor. fill_user_listbox reads rows with its own SQL join,
 * filtered by the viewer's role, and find_user maps a picked row back to the cached user_table by
 * user id. RefreshUserTable reloads that cache, so find_user can see rows added after the control
 * was built.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using measure.Localisation;
using System.Data.SqlServerCe;
using measure;

namespace measure
{
    public partial class ucUserManagement : UserControl
    {
        /// <summary>
        /// Holds the connection string from the constructor so that get_role_ids and
        /// fill_user_listbox can open their own connections.
        /// </summary>
        private string strCnx = "";
        /// <summary>
        /// Cached copy of the user table that find_user searches, and the table that new rows are
        /// created from; it changes only when RefreshUserTable or the constructor reloads it.
        /// </summary>
        public db.userDataTable user_table;
        public dbTableAdapters.userTableAdapter user_adapter;

        /// <summary>
        /// A single editor panel, created once in the constructor and reused for every action; init
        /// resets it for each request.
        /// </summary>
        private ucEditUser uc_edit_user;

        /// <summary>
        /// Passed to ucEditUser.init to select the mode of the editor for the given row.
        /// </summary>
        public enum Action { new_user, edit_user, delete_user, change_user_password };

        public ucUserManagement()
        {
            string connection_string = DatabaseConfig.db_connection_string;

            InitializeComponent();

            // The connection string is set on the adapter's connection before GetData, so the
            // first load already reads from the configured database.
            this.user_adapter = new dbTableAdapters.userTableAdapter();
            this.user_adapter.Connection.ConnectionString = connection_string;
            this.user_table = this.user_adapter.GetData();

            this.strCnx = connection_string;

            // These assignments come after InitializeComponent because the controls don't exist
            // before it runs.
            lblUserManagementTitle.Text = LanguageResource.GetString("user_management_title");
            btnNewUser.Text = LanguageResource.GetString("new_user");
            btnDeleteUser.Text = LanguageResource.GetString("delete_user");
            btnEditUser.Text = LanguageResource.GetString("edit_user");
            btnResetPassword.Text = LanguageResource.GetString("reset_password");
            btnClose.Text = LanguageResource.GetString("back");

            //columns
            user_list.Columns[0].Text = LanguageResource.GetString("user_id_column");
            // Indices 0 to 4 follow the order of the designer's Columns.AddRange: id, last name,
            // first name, user name, role.
            user_list.Columns[1].Text = LanguageResource.GetString("last_name_column");
            user_list.Columns[2].Text = LanguageResource.GetString("first_name_column");
            user_list.Columns[3].Text = LanguageResource.GetString("user_name_column");
            user_list.Columns[4].Text = LanguageResource.GetString("user_role_column");

            this.fill_user_listbox();

            // The editor gets this control so it can call back into it, and it is added to the
            // main form's right panel and then hidden until a button shows it.
            uc_edit_user = new ucEditUser(this);
            Program.TLOInstance.main_form1.AddSubControlToRightPanel(uc_edit_user);
            uc_edit_user.Hide();
        }

        /// <summary>
        /// Hides the editor as well as this control, because the editor is a sibling in the right
        /// panel and not a child of this control.
        /// </summary>
        public void HideAll()
        {
            uc_edit_user.Hide();
            this.Hide();
        }

        /// <summary>
        /// Looks up the ids of three roles by name and returns them as strings; a role that isn't
        /// found in the role table leaves its id as an empty string.
        /// </summary>
        private void get_role_ids(out string cust_admin_id, out string cust_user_id, out string belnetor_user_id)
        {
            cust_admin_id = "";
            cust_user_id = "";
            belnetor_user_id = "";

            dbTableAdapters.roleTableAdapter roleTableAdapter = new dbTableAdapters.roleTableAdapter();
            roleTableAdapter.Connection.ConnectionString = strCnx;

            foreach (db.roleRow row in roleTableAdapter.GetData())
            {
                // Role names in the table are matched against the enum member names, for example
                // CUST_ADMIN.ToString() gives "CUST_ADMIN".
                if (row.name == UserCredentials.role.CUST_ADMIN.ToString())
                {
                    cust_admin_id = row.role_id.ToString();
                    continue;
                }

                if (row.name == UserCredentials.role.CUST_USER.ToString())
                {
                    cust_user_id = row.role_id.ToString();
                    continue;
                }

                if (row.name == UserCredentials.role.BELNETOR_USER.ToString())
                {
                    belnetor_user_id = row.role_id.ToString();
                    continue;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the database each time, so it must be called again after any
        /// change to show it.
        /// </summary>
        public void fill_user_listbox()
        {
            string cust_admin_id = "";
            string cust_user_id = "";
            string belnetor_user_id = "";
            get_role_ids(out cust_admin_id, out cust_user_id, out belnetor_user_id);

            // Clearing first prevents each refresh from appending duplicate rows.
            user_list.Items.Clear();

            string query = "SELECT * FROM [user] INNER JOIN role ON [user].role_id = role.role_id";

            using (SqlCeConnection conn = new SqlCeConnection(strCnx))
            {
                conn.Open();
                SqlCeCommand command = new SqlCeCommand(query, conn);
                command.CommandType = System.Data.CommandType.Text;

                SqlCeDataReader reader = null;
                reader = command.ExecuteReader();

                ListViewItem item;

                while (reader.Read())
                {
                    // Row filter by the viewer's role. BELNETOR_ADMIN sees every user. BELNETOR_USER
                    // sees CUST_USER, CUST_ADMIN and BELNETOR_USER rows. CUST_ADMIN sees CUST_ADMIN
                    // and CUST_USER rows. Role ids are compared as strings, which is why
                    // get_role_ids returns them as text.
                    if (UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_ADMIN) ||
                        (UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_USER) && reader["role_id"].ToString() == cust_user_id) ||
                        (UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_USER) && reader["role_id"].ToString() == cust_admin_id) ||
                        (UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_USER) && reader["role_id"].ToString() == belnetor_user_id) ||
                        (UserCredentials.GetCredentials(UserCredentials.role.CUST_ADMIN) && reader["role_id"].ToString() == cust_admin_id) ||
                        (UserCredentials.GetCredentials(UserCredentials.role.CUST_ADMIN) && reader["role_id"].ToString() == cust_user_id)
                       )
                    {
                        // The hidden first column (width 0 in the designer) stores the user id as
                        // the item's Text, which the button handlers read back to find the row.
                        item = new ListViewItem(reader["user_id"].ToString());
                        item.SubItems.Add(reader["last_name"].ToString());
                        item.SubItems.Add(reader["first_name"].ToString());
                        item.SubItems.Add(reader["user_name"].ToString());                        
                        // The joined role name is used as a localisation key, so the displayed
                        // role is the translated text and not the raw name.
                        item.SubItems.Add(LanguageResource.GetString(reader["name"].ToString()));
                        user_list.Items.Add(item);
                    }
                    
                }
                // The reader is closed before the using block disposes the connection.
                reader.Close();
            }
        }
       
        /// <summary>
        /// Reloads only the cached table used by find_user and NewRow; the visible list is
        /// refreshed separately by fill_user_listbox.
        /// </summary>
        public void RefreshUserTable()
        {
            this.user_table = this.user_adapter.GetData();
        }

        private void btnNewUser_Click(object sender, EventArgs e)
        {
            // Only the creation of a new user is gated by role here; the other buttons rely on the
            // list already being filtered by fill_user_listbox.
            if (    UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_ADMIN) ||
                    UserCredentials.GetCredentials(UserCredentials.role.BELNETOR_USER) ||
                    UserCredentials.GetCredentials(UserCredentials.role.CUST_ADMIN) )            
            {
                // NewRow builds a row with the table's schema but does not add it to the table.
                db.userRow new_user_row = (db.userRow)user_table.NewRow();
                Action new_user = Action.new_user;

                new_user_row.email = "";
                // email, email_format, sent_to_email and locked get their starting values here
                // before the editor fills in the rest.
                new_user_row.email_format = 3;
                new_user_row.sent_to_email = 0;

                new_user_row.locked = false;

                uc_edit_user.init(new_user_row, new_user);
                uc_edit_user.Show();
                uc_edit_user.BringToFront();
            }
            else
            {
                MessageBox.Show(this, LanguageResource.GetString("error_no_rights"));
            }
        }

        /// <summary>
        /// Linear search of the cached table comparing the string form of user_id with the list
        /// item's text; returns null when the id is absent, for instance for a user added after the
        /// last RefreshUserTable.
        /// </summary>
        private db.userRow find_user(string selected)
        {
            foreach (db.userRow user in this.user_table.Rows)
            {
                if (user.user_id.ToString().Equals(selected))
                {
                    return user;
                }
            }

            return null;
        }

        private void btnEditUser_Click(object sender, EventArgs e)
        {
            // With MultiSelect off, at most one item can be selected, so index 0 below is the only
            // selection.
            if (user_list.SelectedIndices.Count < 1)
            {
                MessageBox.Show(this, LanguageResource.GetString("error_no_user_selected"));
                return;
            }

            db.userRow selected_user = null;
            Action selected_action = Action.edit_user;
            string user_id = user_list.SelectedItems[0].Text;
            selected_user = find_user(user_id);

            uc_edit_user.init(selected_user, selected_action);

            uc_edit_user.Show();
            uc_edit_user.BringToFront();
        }

        private void btnResetPassword_Click(object sender, EventArgs e)
        {
            if (user_list.SelectedIndices.Count < 1)
            {
                MessageBox.Show(this, LanguageResource.GetString("error_no_user_selected"));
                return;
            }
            db.userRow selected_user;
            string user_id = user_list.SelectedItems[0].Text;
            selected_user = find_user(user_id);
            // A locked user gets the default_password message and the editor is not opened.
            if (selected_user.locked)
            {
                MessageBox.Show(this, LanguageResource.GetString("default_password"));
                return;
            }

            Action change_user_password = ucUserManagement.Action.change_user_password;

            uc_edit_user.init(selected_user, change_user_password);

            uc_edit_user.Show();
            uc_edit_user.BringToFront();
        }

        private void btnDeleteUser_Click(object sender, EventArgs e)
        {
            if (user_list.SelectedIndices.Count < 1)
            {
                MessageBox.Show(this, LanguageResource.GetString("error_no_user_selected"));
                return;
            }
            db.userRow selected_user;
            string user_id = user_list.SelectedItems[0].Text;
            selected_user = find_user(user_id);
            Action delete_user = Action.delete_user;

            uc_edit_user.init(selected_user, delete_user);
            uc_edit_user.Show();
            uc_edit_user.BringToFront();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void user_list_DoubleClick(object sender, EventArgs e)
        {
            this.btnEditUser_Click(sender, e);
        }
    }
}
