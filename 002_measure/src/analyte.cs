/*
 * Reads and writes the analyte table of a SQL Server Compact database through a typed table
 * adapter, and moves single analyte records to and from encrypted XML files. On first use of the
 * class, the static constructor sets the param1 and param2 columns to one fixed nvarchar length.
 * Each instance shares one typed table: every lookup clears it and fills it with the rows that
 * match a filter, so it holds only the latest result. Export writes one row as encrypted XML.
 * Import decrypts a file and inserts the row, or overwrites the stored row with the same
 * analyte_id, then writes back.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace measure
{
    public class analyte
    {
        /// <summary>
        /// Shared by every lookup, export and import below; a lookup replaces its contents, and it
        /// stays null if loading fails in the constructor.
        /// </summary>
        public db.analyteDataTable table;

        measure.dbTableAdapters.analyteTableAdapter adapter;

        /// <summary>
        /// Used both as the target size in ALTER COLUMN and as the value that means no change is
        /// needed.
        /// </summary>
        public static readonly int paramsMaxLength;

        /// <summary>
        /// Runs once, before the first use of the class; an exception thrown here reaches callers
        /// as a TypeInitializationException.
        /// </summary>
        static analyte()
        {
            paramsMaxLength = 80;
            CheckAndAlterParamSizes();
        }

        /// <summary>
        /// Uses DatabaseConfig.db_connection_string, not the string given to an instance. For
        /// example, if param1 reports size 50, it runs ALTER COLUMN param1 nvarchar(80); a column
        /// already at 80 is skipped.
        /// </summary>
        private static void CheckAndAlterParamSizes()
        {
            SqlCeConnection connection = null;
            try
            {
                connection = new SqlCeConnection(DatabaseConfig.db_connection_string);
                connection.Open();

                string[] paramFields = { "param1", "param2" };
                for (int i = 0; i < paramFields.Length; i++)
                {
                    if (GetColumnSize(connection, paramFields[i]) == paramsMaxLength)
                    {
                        continue;
                    }

                    new SqlCeCommand("ALTER TABLE analyte " +
                            "ALTER COLUMN " + paramFields[i] + " nvarchar(" + paramsMaxLength + ")", connection)
                            .ExecuteNonQuery();
                }
            }
            finally
            {
                connection?.Close();
            }
        }

        /// <summary>
        /// Reads the declared length from information_schema and unboxes it to int, so a query that
        /// returns no row throws.
        /// </summary>
        private static int GetColumnSize(SqlCeConnection connection, string columnName)
        {
            SqlCeCommand command = new SqlCeCommand("SELECT character_maximum_length " +
                "FROM information_schema.columns " +
                "WHERE table_name = 'analyte' AND column_name = @columnName", connection);
            command.Parameters.AddWithValue("@columnName", columnName);
            return (int)command.ExecuteScalar();
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted filter literal: a'b becomes
        /// a''b.
        /// </summary>
        private static string escape_sql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public analyte(string db_connection_string)
        {
            adapter = new dbTableAdapters.analyteTableAdapter();
            string password = encryption.strKey;

            adapter.Connection.ConnectionString = db_connection_string;
            try
            {
                // If GetData throws, the error is swallowed and table stays null.
                table = adapter.GetData();
            }
            catch
            { }

        }

        public void update()
        {
            adapter.Update(table);
        }

        /// <summary>
        /// Drops the rows of the last lookup and reloads every analyte row.
        /// </summary>
        public void update_rows()
        {
            table.Clear();
            try
            {
                adapter.Fill(table);
            }
            catch
            { }
        }

        public assay.e_multiplex_assay_interpretation GetAnalyteInterpretation(string analyteId)
        {
            try
            {
                table.Clear();
                adapter.FillWhere(table, "analyte_id = '" + escape_sql(analyteId) + "'");
                // With no match, table[0] throws, and the catch wraps that in an
                // ApplicationException. The stored integer is cast straight to the enum.
                return (assay.e_multiplex_assay_interpretation)table[0].interpretation;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Fetching interpretation type for analyte id from database failed. Analyte id: " +
                    analyteId + ".\r\n" + ex.Message);
            }
        }

        public analyte.error get_analyte_name(string analyte_id, out string analyte_name)
        {
            string expr = "analyte_id = '" + escape_sql(analyte_id) + "';";
            table.Clear();
            // FillWhere returns the number of rows loaded; zero means no analyte has this id.
            if (adapter.FillWhere(table, expr) < 1)
            {
                // On failure the out value holds a localised message, not a name, so callers
                // should test the returned code first.
                analyte_name = measure.Localisation.LanguageResource.GetString("error_analyte_not_found");
                return analyte.error.analyte_not_found;
            }
            db.analyteRow r = (db.analyteRow)table.Rows[0];
            analyte_name = r.name;
            return analyte.error.ok;
        }

        public analyte.error get_analyte_id(string analyte_name, out string analyte_id)
        {
            string expr = "name = '" + escape_sql(analyte_name) + "';";
            table.Clear();
            if (adapter.FillWhere(table, expr) < 1)
            {
                analyte_id = measure.Localisation.LanguageResource.GetString("error_analyte_not_found");
                return analyte.error.analyte_not_found;
            }
            db.analyteRow r = (db.analyteRow)table.Rows[0];
            analyte_id = r.analyte_id;
            return analyte.error.ok;
        }

        /// <summary>
        /// Returns NULL if analyte_id does not exist
        /// </summary>
        public db.analyteRow get_analyte_row(string analyte_id)
        {
            string expr = "analyte_id = '" + escape_sql(analyte_id) + "';";
            table.Clear();
            if (adapter.FillWhere(table, expr) < 1)
            {
                return null;
            }
            // This row belongs to the shared table and is detached by the next lookup or clear.
            return (db.analyteRow)table.Rows[0];
        }

        public analyte.error get_calculation_expr(string analyte_id, out string expr)
        {
            string expr2 = "analyte_id = '" + escape_sql(analyte_id) + "';";
            table.Clear();
            if( adapter.FillWhere( table, expr2) < 1)
            {
                // Unlike the other getters, the not-found text here is a fixed string, not a
                // localised one.
                expr = "analyte_not_found";
                return analyte.error.analyte_not_found;
            }
            db.analyteRow r = (db.analyteRow)table.Rows[0];
            expr = r.calculation_equation;
            return analyte.error.ok;
        }

        public analyte.error get_param1(string analyte_id, out string param1)
        {
            string expr = "analyte_id = '" + escape_sql(analyte_id) + "';";
            table.Clear();
            if (adapter.FillWhere(table, expr) < 1)
            {
                param1 = measure.Localisation.LanguageResource.GetString("error_analyte_not_found");
                return analyte.error.analyte_not_found;
            }
            db.analyteRow r = (db.analyteRow)table.Rows[0];
            // A null param1 is returned as an empty string, with status ok.
            param1 = "";
            if (!r.Isparam1Null())
            {
                param1 = r.param1;
            }
            return analyte.error.ok;
        }

        public analyte.error get_param2(string analyte_id, out string param2)
        {
            string expr = "analyte_id = '" + escape_sql(analyte_id) + "';";
            table.Clear();
            if (adapter.FillWhere(table, expr) < 1)
            {
                param2 = measure.Localisation.LanguageResource.GetString("error_analyte_not_found");
                return analyte.error.analyte_not_found;
            }
            db.analyteRow r = (db.analyteRow)table.Rows[0];
            // A null param2 is returned as an empty string, with status ok.
            param2 = "";
            if (!r.Isparam2Null())
            {
                param2 = r.param2;
            }
            return analyte.error.ok;
        }

        public void save_to_xml_file(string file_name, db.analyteRow row)
        {
            // Clearing the shared table detaches its rows, so a row of it is saved from a copy.
            db.analyteDataTable copy = new db.analyteDataTable();
            copy.ImportRow(row);
            row = copy[0];
            table.Clear();

            /// It is not allowed to save <tag></tag> if tag is NULL
            if (row.Isparam1Null())
            {
                // This changes only the copy, never the caller's row.
                row.param1 = "";

            }
            if (row.Isparam2Null())
            {
                row.param2 = "";
            }
            // The table was cleared above, so the XML that follows holds exactly this one row,
            // with all fourteen columns in adapter order.
            table.AddanalyteRow(row.analyte_id, row.name, row.calculation_equation, row.param1, row.param2, row.created_date, row.updated_date, row.updated_by, row.assay_type,
                row.interpretation, row.ad_report_type, row.label1_long_name, row.label2_long_name, row.label3_long_name);

            StringWriter stream = new StringWriter();
            table.WriteXml(stream);
            string xml_string = stream.ToString();

            string xml_string_encrypted = encryption.Encrypt(xml_string, encryption.strKey);

            // Passing false replaces any existing file instead of appending to it.
            using (StreamWriter writer = new StreamWriter(file_name, false))
            {
                writer.Write(xml_string_encrypted);
            }
            // The shared table is left empty afterwards, so callers must look up again before
            // using it.
            table.Clear();
        }

        public analyte.error read_from_xml_file(string file_name, out string analyte_id)
        {
            analyte_id = "";
            db.analyteDataTable temp_table = new db.analyteDataTable();

            try
            {
                string text_from_file;
                using (StreamReader reader = new StreamReader(file_name))
                {
                    text_from_file = reader.ReadToEnd();
                }

                StringReader stream = new StringReader(encryption.Decrypt(text_from_file, encryption.strKey));
                temp_table.ReadXml(stream);
            }
            catch
            {
                // A missing file, a failed decryption and malformed XML all give this same code.
                return analyte.error.xml_read_failed;
            }

            try
            {
                // Only the first row of the file is imported; any others are ignored.
                if (temp_table.Rows.Count < 1)
                {
                    return analyte.error.xml_read_failed;
                }
                db.analyteRow temp_row = (db.analyteRow)temp_table.Rows[0];

                analyte_id = temp_row.analyte_id;

                /// check if this analyte exists already
                bool new_analyte = true;
                // The shared table is reloaded first, as a lookup may have narrowed it.
                adapter.Fill(table);
                // Every stored row with a matching analyte_id is overwritten in place, which marks
                // it modified for Update.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (((db.analyteRow)table.Rows[i]).analyte_id == analyte_id)
                    {
                        table.Rows[i].ItemArray = temp_row.ItemArray;
                        new_analyte = false;
                    }
                }
                // With no match, the file row is added as a new row, and Update inserts it.
                if (new_analyte)
                {
                    db.analyteRow row = (db.analyteRow)table.NewRow();
                    row.ItemArray = temp_row.ItemArray;
                    table.Rows.Add(row);
                }

                adapter.Update(table);
            }
            catch
            {
                // analyte_id may already hold the file's id here, even though nothing was saved.
                return analyte.error.database_insert_failed;
            }
            return analyte.error.ok;
        }

        /// <summary>
        /// error codes
        /// </summary>
        public enum error
        {
            /// <summary>
            /// The members that follow take the next values: analyte_not_found is 1,
            /// database_insert_failed is 2 and xml_read_failed is 3.
            /// </summary>
            ok = 0,
            analyte_not_found,
            database_insert_failed,
            xml_read_failed
        }
    }
}
