using measure.dbTableAdapters;
using System.Collections.Generic;
using System.IO;

namespace measure.Database
{
    /// <summary>
    /// Installs the analyte files (*.an, as analyte.save_to_xml_file writes them) found in the
    /// analyte install folder, in the same way AssayInstaller installs the assay files.
    /// </summary>
    public class AnalyteInstaller
    {
        private static string installPath = directories.analyteInstallPath;

        /// <summary>
        /// Returns the names of the analytes added (with a trailing asterisk) or replaced by a
        /// file copy with a newer updated_date.
        /// </summary>
        public static string[] Install()
        {
            List<string> updatedAnalytes = new List<string>();
            if (!Directory.Exists(installPath))
            {
                return updatedAnalytes.ToArray();
            }
            string[] files = Directory.GetFiles(installPath, "*.an");
            if (files.Length == 0)
            {
                return updatedAnalytes.ToArray();
            }

            analyteTableAdapter adapter = new analyteTableAdapter();
            db.analyteDataTable baseTable = adapter.GetData();

            db.analyteDataTable dt = new db.analyteDataTable();
            foreach (string file in files)
            {
                dt.ReadXml(new StringReader(encryption.Decrypt(File.ReadAllText(file), encryption.strKey)));
            }
            foreach (db.analyteRow row in dt)
            {
                db.analyteRow baseRow = baseTable.FindByanalyte_id(row.analyte_id);
                if (baseRow != null && baseRow.updated_date < row.updated_date)
                {
                    baseRow.ItemArray = row.ItemArray;
                    updatedAnalytes.Add(row.name);
                }
                if (baseRow == null)
                {
                    updatedAnalytes.Add(row.name + "*");
                    baseTable.ImportRow(row);
                }
            }
            if (updatedAnalytes.Count > 0)
            {
                adapter.Update(baseTable);
            }
            return updatedAnalytes.ToArray();
        }
    }
}
