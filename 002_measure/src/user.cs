/*
 * Gives access to user records and holds the state of the user who is logged in. The user class
 * wraps a typed table adapter: each lookup reloads the whole table from the database, and update
 * writes pending edits back. UserCredentials keeps static fields for the current user; get_role
 * fills them from a name and encoded-password match, AcquireRole stores the resulting role, and
 * the role checks compare userRole with allowed values. user_email links the two parts by looking
 * up the row for the static userName.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using measure.Localisation;



namespace measure
{
    public class user
    {
        private top_level_object tlo1;
        private measure.dbTableAdapters.userTableAdapter adapter;
        public db.userDataTable table;
        

        public user(top_level_object tlo)
        {
            tlo1 = tlo;
            adapter = new measure.dbTableAdapters.userTableAdapter();
            // The connection string has to be set before GetData so the first load reads the
            // configured database.
            adapter.Connection.ConnectionString = DatabaseConfig.db_connection_string;
            table = adapter.GetData(); 
        }

        // don't forget to update everything atfer scaning and clearing 
        private void update_rows()
        {
            // Clear then Fill reloads every row, so edits to table not yet saved through update()
            // are lost whenever find_user or user_email runs.
            table.Clear();
            adapter.Fill(table);
        }

        public db.userRow find_user(string user_name)
        {
            update_rows();
            foreach (db.userRow u in table)
            {
                // Names are compared after ToLower, so "Admin" matches a stored "admin"; the first
                // match is returned, and null when there is none.
                if (u.user_name.ToLower() == user_name.ToLower())
                    return u;
            }
            return null;
        }

        public string user_email()
        {
            
            // Reads the session name, which is "Unknown" while nobody is logged in, so the result
            // is usually null then.
            string username = UserCredentials.userName.ToString();
            update_rows();
            foreach (db.userRow ur in table)
            {
                if (ur.user_name.ToLower() == username.ToLower())
                    return ur.email;
            }

            return null;
        }

        public void update()
        {
            // Writes added, changed and deleted rows of table back to the database.
            adapter.Update(table);
        }

        public void close()
        {
            table.Dispose();
            adapter.Dispose();
        }
    }
   

    internal static class UserCredentials
    {        
        /// <summary>
        /// Role rows store these member names as text and are parsed by name, so renaming a member
        /// stops rows with the old name from parsing.
        /// </summary>
        public enum role { BELNETOR_ADMIN, BELNETOR_USER, CUST_ADMIN, CUST_USER,  NO_ROLE }; 
        public static string unknown_user_name = "Unknown";
        public static string userLastName;
        public static string userFirstName;
        public static Guid userID;
        public static Guid roleID;
        /// <summary>
        /// Before any login and after logout the session has NO_ROLE and the "Unknown" name.
        /// </summary>
        public static UserCredentials.role userRole = UserCredentials.role.NO_ROLE;
        public static string userName = unknown_user_name;

        /// <summary>
        /// Shared lock for the role checks that use it; the other members read the static fields
        /// without it.
        /// </summary>
        private static object lock_object = new Object();

        /// <summary>
        /// Sets the static user fields from the first row that matches the name and encoded
        /// password, then returns that row's role; NO_ROLE when no row matches.
        /// </summary>
        public static UserCredentials.role get_role(string username, string passwordEncoded, string strCnx)
        {
            // The using block closes the connection on every path, including the early NO_ROLE
            // return and exceptions.
            using (SqlCeConnection cnn = new SqlCeConnection(strCnx))
            {
                cnn.Open();

                // roleID
                SqlCeCommand comm = new SqlCeCommand("SELECT * FROM [user] WHERE user_name=@username AND password=@password", cnn);
                comm.CommandType = CommandType.Text;
                SqlCeParameter param = new SqlCeParameter("@username", SqlDbType.NVarChar, 20);
                param.Direction = ParameterDirection.Input;
                param.Value = username;
                comm.Parameters.Add(param);
                param = new SqlCeParameter("@password", SqlDbType.NVarChar);
                param.Direction = ParameterDirection.Input;
                param.Value = passwordEncoded;
                comm.Parameters.Add(param);

                
                // only take the first one
                SqlCeDataReader reader = null;
                reader = comm.ExecuteReader();
                // With no matching row the name or password is wrong: no role.
                roleID = Guid.Empty;
                // The break means at most one row is read; if several rows match, whichever the
                // database returns first sets the static fields.
                while (reader.Read())
                {
                    roleID = (Guid)reader["role_id"];
                    userID = (Guid)reader["user_id"];
                    UserCredentials.userName = reader["user_name"].ToString();
                    UserCredentials.userLastName = reader["last_name"].ToString();
                    UserCredentials.userFirstName = reader["first_name"].ToString();
                    break;
                }
                reader.Close();
                // The static name fields are left unchanged when nothing matches, because they are
                // only written inside the loop.
                if (roleID == Guid.Empty)
                    return UserCredentials.role.NO_ROLE;
                
                // role
                comm = new SqlCeCommand("SELECT name FROM [role] WHERE role_id=@role_id", cnn);
                comm.CommandType = CommandType.Text;
                param = new SqlCeParameter("@role_id", SqlDbType.UniqueIdentifier);
                param.Direction = ParameterDirection.Input;
                param.Value = roleID;
                comm.Parameters.Add(param);
                // The role name must match an enum member exactly, including case; an unknown name
                // makes Enum.Parse throw, and so does a missing role row, which leaves role null.
                string role = (string)comm.ExecuteScalar();
                return (UserCredentials.role)Enum.Parse(typeof(UserCredentials.role), role);
            }
        }

        /// <summary>
        /// Method to get role of user!!!!!
        /// </summary>
        public static UserCredentials.role get_role_in_edit_user(string username, string passwordEncoded, string strCnx)
        {
            // Runs the same two lookups as get_role but writes no static field, so it can check
            // another user's role without changing the current session.
            using (SqlCeConnection cnn = new SqlCeConnection(strCnx))
            {
                cnn.Open();

                // roleID
                SqlCeCommand comm = new SqlCeCommand("SELECT * FROM [user] WHERE user_name=@username AND password=@password", cnn);
                comm.CommandType = CommandType.Text;
                SqlCeParameter param = new SqlCeParameter("@username", SqlDbType.NVarChar, 20);
                param.Direction = ParameterDirection.Input;
                param.Value = username;
                comm.Parameters.Add(param);
                param = new SqlCeParameter("@password", SqlDbType.NVarChar);
                param.Direction = ParameterDirection.Input;
                param.Value = passwordEncoded;
                comm.Parameters.Add(param);
                // A name and password with no match have no role.
                Guid role_id = Guid.Empty;
                // only take the first one
                SqlCeDataReader reader = null;
                reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    role_id = (Guid)reader["role_id"];
                    
                    break;
                }
                reader.Close();
                if (role_id == Guid.Empty)
                    return UserCredentials.role.NO_ROLE;

                // role
                comm = new SqlCeCommand("SELECT name FROM [role] WHERE role_id=@role_id", cnn);
                comm.CommandType = CommandType.Text;
                param = new SqlCeParameter("@role_id", SqlDbType.UniqueIdentifier);
                param.Direction = ParameterDirection.Input;
                param.Value = role_id;
                comm.Parameters.Add(param);
                string role = (string)comm.ExecuteScalar();
                return (UserCredentials.role)Enum.Parse(typeof(UserCredentials.role), role);
            }
        }

        public static void AcquireRole(string username, string passwordEncoded, string strCnx)
        {
            try
            {
                // Any exception from connecting, querying or parsing shows an error box and leaves
                // userRole at its previous value.
                userRole = get_role(username, passwordEncoded, strCnx);
            }
            catch
            {
                MessageBox.Show(LanguageResource.GetString("error_db"), "GenomEra", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Logging out a user/logoff...
        /// </summary>
        public static void logout()
        {
            // Only the role and name are reset; userID, roleID and the first and last names keep
            // their last values.
            measure.UserCredentials.userRole = UserCredentials.role.NO_ROLE;
            measure.UserCredentials.userName = UserCredentials.unknown_user_name;
        }

        public static bool GetCredentials(params UserCredentials.role[] requiredRole)
        {
            // check role matches
            foreach (UserCredentials.role rl in requiredRole)
            {
                // True when the current role is any of the roles passed; with no arguments it is
                // always false.
                if (rl == userRole)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True for both Belnetor roles as well as the customer admin.
        /// </summary>
        public static bool customer_admin()
        {
            lock (lock_object)
            {
                // True for every role except CUST_USER and NO_ROLE.
                return GetCredentials(UserCredentials.role.BELNETOR_ADMIN, UserCredentials.role.BELNETOR_USER, UserCredentials.role.CUST_ADMIN);
            }
        }

        public static bool IsBelnetor()
        {
            // True only for the first two roles of the enum.
            return userRole == UserCredentials.role.BELNETOR_ADMIN || userRole == UserCredentials.role.BELNETOR_USER;
        }

        public static bool is_customer_admin()
        {
            lock (lock_object)
            {
                if (userRole == UserCredentials.role.CUST_ADMIN)
                    return true;
                else return false;
            }
        }


        public static bool is_customer_user()
        {
            lock (lock_object)
            {
                if (userRole == UserCredentials.role.CUST_USER)
                    return true;
                else return false;
            }
        }
    }
}
