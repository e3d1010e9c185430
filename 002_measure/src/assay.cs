using System;
using System.Text;
using System.Data;
using System.IO;

namespace measure
{
    /// <summary>
    /// Wraps the assay table; lookups clear and refill the shared table just like analyte.
    /// </summary>
    public class assay
    {
        private top_level_object tlo1;

        private measure.dbTableAdapters.assayTableAdapter adapter;
        public db.assayDataTable table;

        public assay(string db_connection_string, top_level_object tlo)
        {
            tlo1 = tlo;
            adapter = new measure.dbTableAdapters.assayTableAdapter();
            string password = encryption.strKey;

            adapter.Connection.ConnectionString = db_connection_string;
            table = adapter.GetData();
        }

        private static string escape_sql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public void read_table()
        {
            table = adapter.GetData();
        }

        public void update_rows()
        {

            adapter.Update(table);
        }

        public error get_assay_name(string assay_id, out string assay_name)
        {
            string expr = "assay_id = '" + escape_sql(assay_id) + "';";
            table.Clear();
            if (adapter.FillWhere(table, expr) < 1)
            {
                assay_name = "assay_not_found";
                return error.assay_not_found;
            }
            db.assayRow r = (db.assayRow)table.Rows[0];
            assay_name = r.name;
            return error.ok;
        }

        /// <summary>
        /// Assay for specified assay_id will be loaded.
        /// </summary>
        public error get_assay(string assay_id, out db.assayRow r)
        {
            string expr = "assay_id = '" + escape_sql(assay_id) + "';";
            table.Clear();
            if (adapter.FillWhere(table, expr) < 1)
            {
                r = null;
                return error.assay_not_found;
            }
            r = (db.assayRow)table.Rows[0];
            return error.ok;
        }

        /// <summary>
        /// Assay is written into xml file. Row must be of type (assayRow) - written in db file
        /// </summary>
        public void save_assay_to_xml_file(string file_name, db.assayRow row)
        {
            db.assayDataTable temp = new db.assayDataTable();
            temp.AddassayRow(row.assay_id, row.name, row.description, row.xml_data, row.created_date, row.updated_date, row.updated_by);

            StringWriter stream = new StringWriter();
            temp.WriteXml(stream);
            string xml_string = stream.ToString();

            // IsBelnetor users also get a plain-text copy named file_name + ".txt" with the xml_data
            // escapes turned back into angle brackets.
            if (UserCredentials.IsBelnetor())
            {
                File.WriteAllText(file_name + ".txt", xml_string.Replace("&lt;", "<").Replace("&gt;", ">"));
            }

            string xml_string_encrypted = encryption.Encrypt(xml_string, encryption.strKey);

            using (StreamWriter writer = new StreamWriter(file_name))
            {
                writer.Write(xml_string_encrypted);
            }
            table.Clear();
        }

        /// <summary>
        /// The assay defined by row will be added to the database.
        /// Assays are in *xml format. 
        /// </summary>
        public error add_assay(db.assayRow row)
        {
            try
            {
                db.assayRow new_row = (db.assayRow)table.NewRow();
                new_row.ItemArray = row.ItemArray;
                table.Rows.Add(new_row);
                adapter.Update(table);
            }
            catch (Exception)
            {
                return error.database_insert_failed;
            }
            return error.ok;
        }

        /// <summary>
        /// Saves every pending change in the table, not only edited_row, and always returns ok.
        /// </summary>
        public error update_assay_row(db.assayRow edited_row)
        {
            adapter.Update(table);
            return error.ok;
        }

        /// <summary>
        /// Read assay from *.xml file and save it to the dB. 
        /// </summary>
        public error read_assay_from_xml_file(string file_name, out string assay_id)
        {
            assay_id = "";
            // The table is reloaded first, so the existence check below sees every stored assay.
            adapter.Fill(table);
            db.assayDataTable temp = new db.assayDataTable();

            string textFromFile;
            string res;
            StringReader stream;

            try
            {
                using (StreamReader reader = new StreamReader(file_name))
                {
                    textFromFile = reader.ReadToEnd();
                }
            }
            catch
            {
                return error.xml_read_failed;
            }

            // For IsBelnetor users a file holding both xml_data tags is read as plain text, the
            // reverse of the .txt copy: markup inside xml_data is escaped again, e.g. <a> becomes
            // &lt;a&gt;. The offset 10 is the length of "<xml_data>". Any other file is decrypted.
            if (UserCredentials.IsBelnetor() && textFromFile.Contains("<xml_data>") && textFromFile.Contains("</xml_data>"))
            {
                int start = textFromFile.IndexOf("<xml_data>", 0);
                int end = textFromFile.IndexOf("</xml_data>", 0);
                string mid = textFromFile.Substring(start + 10, end - start - 10).Replace("<", "&lt;").Replace(">", "&gt;");
                textFromFile = textFromFile.Substring(0, start + 10) + mid + textFromFile.Substring(end);
                res = textFromFile;
            }
            else
            {
                try
                {
                    res = encryption.Decrypt(textFromFile, encryption.strKey);
                }
                catch
                {
                    return error.xml_read_failed;
                }
            }

            stream = new StringReader(res);

            try
            {
                temp.ReadXml(stream);

                if (temp.Rows.Count < 1)
                {
                    return error.xml_read_failed;
                }
                db.assayRow temp_row = (db.assayRow)temp.Rows[0];

                assay_id = temp_row.assay_id;

                /// check if this assay exists already
                bool new_assay = true;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (((db.assayRow)table.Rows[i]).assay_id == assay_id)
                    {
                        table.Rows[i].ItemArray = temp_row.ItemArray;
                        new_assay = false;
                    }
                }
                if (new_assay)
                {
                    db.assayRow row = (db.assayRow)table.NewRow();
                    row.ItemArray = temp_row.ItemArray;
                    table.Rows.Add(row);
                }

                adapter.Update(table);
            }
            catch (Exception e)
            {
                string display = measure.Localisation.LanguageResource.GetString("exception");
                tlo1.main_form1.show_main_win_message(display);
                tlo1.log.Error(e.ToString());
                return error.database_insert_failed;
            }

            return error.ok;
        }

        public void update_db()
        {
            adapter.Update(table);
        }

        public enum e_assay_class
        {
            normal = 1,
            stand_by = 2,
            EC = 3
        };

        public enum e_multiplex_assay_interpretation
        {
            not_defined,
            independent,
            both_positive,
            both_special,
            either_positive,
            triplex
        };

        /// <summary>
        /// error codes
        /// </summary>
        public enum error
        {
            ok = 0,
            assay_not_found,
            database_insert_failed,
            xml_read_failed
        }
    }
}
