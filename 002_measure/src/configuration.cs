/*
 * Loads the configuration table once when constructed and exposes its first row as row, null if
 * the table is empty; changes are written back only when update is called.
 */
using static measure.db;

namespace measure
{
	public class configuration
	{
		private dbTableAdapters.configurationTableAdapter configuration_adapter;
		public configurationDataTable configuration_table;
		public configurationRow row;

		public configuration()
		{
			configuration_adapter = new dbTableAdapters.configurationTableAdapter();
			string key1 = encryption.strKey;
            configuration_adapter.Connection.ConnectionString = DatabaseConfig.db_connection_string; 
			configuration_table = configuration_adapter.GetData();
			if (configuration_table.Count > 0)
				row = (configurationRow)configuration_table.Rows[0];
			else
				row = null;
		}

		public void update()
		{
			configuration_adapter.Update(configuration_table);
		}
	}
}
