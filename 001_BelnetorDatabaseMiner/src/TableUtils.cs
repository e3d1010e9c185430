/*
 * Runs a SQL Server Compact command against a connection string and returns all of its result rows
 * in a new DataTable.
 */
using System.Data;
using System.Data.SqlServerCe;

namespace Belnetor.DatabaseMiner
{
    public class TableUtils
    {
        public static DataTable GetDataTable(string connectionString, SqlCeCommand command)
        {
            command.Connection = new SqlCeConnection(connectionString);

            SqlCeDataAdapter da = new SqlCeDataAdapter(command);
            DataTable dt = new DataTable();
            // Fill opens the closed connection itself and closes it again afterwards.
            da.Fill(dt);
            return dt;
        }

        public static DataTable GetDataTable(string connectionString, string commandString)
        {
            return GetDataTable(connectionString, new SqlCeCommand(commandString));
        }
    }
}
