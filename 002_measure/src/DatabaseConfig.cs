/*
 * Holds the application's database settings: a static constructor builds the connection string and
 * the file path for db.sdf beside the executable, and GetNewContext opens a DatabaseContext on
 * that string; each instance also carries its own configuration_obj.
 */
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using measure.Database;

namespace measure
{
    public class DatabaseConfig
    {
        public configuration_obj conf;

        public static string db_connection_string;
        public static readonly string db_path;

        public DatabaseConfig() {
            conf = new configuration_obj();
        }

        public static DatabaseContext GetNewContext()
        {
            return new DatabaseContext(db_connection_string);
        }

        public static readonly int channelCount;
        static DatabaseConfig() {
            // The connection string caps the database at 1024 MB.
            db_connection_string = "Data Source = " + Application.StartupPath + Path.DirectorySeparatorChar + @"db.sdf; Max Database Size=1024; Password = " + encryption.strKey + ";";
            db_path = Application.StartupPath + Path.DirectorySeparatorChar + @"db.sdf";
            channelCount = 6;
            standbyAssayId = "02";
        }

        public static readonly string standbyAssayId;
    }
}
