/*
 * Installs assay definitions from encrypted "*.as" files in the install directory into the stored
 * assay table, and installs a demo lot from a built-in lot code. Install gets the file list,
 * decrypts and reads every file into one table, and compares each row with the stored table by
 * assay_id. It returns the names of changed assays.
 */
using measure.dbTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace measure.Database
{
    public class AssayInstaller
    {
        private static string installPath = directories.assayInstallPath;

        public static string[] Install()
        {
            List<string> updatedAssays = new List<string>();
            string[] files = GetNewAssayFiles();
            // A null list means the directory is missing or has no "*.as" files, so Install
            // returns an empty array without reading the database.
            if (files == null)
            {
                return updatedAssays.ToArray();
            }

            measure.dbTableAdapters.assayTableAdapter adapter = new assayTableAdapter();
            measure.db.assayDataTable baseTable = adapter.GetData();

            db.assayDataTable dt = ReadAssayFiles(files);
            foreach (db.assayRow row in dt)
            {
                db.assayRow baseRow = baseTable.FindByassay_id(row.assay_id);
                // A file row replaces a stored row only when its updated_date is later; an equal
                // or older date leaves the stored row unchanged and unreported.
                if (baseRow != null && baseRow.updated_date < row.updated_date)
                {
                    baseRow.ItemArray = row.ItemArray;
                    updatedAssays.Add(row.name);
                }
                if (baseRow == null)
                {
                    // A trailing asterisk marks an assay with no stored row.
                    updatedAssays.Add(row.name + "*");
                }
            }
            if (updatedAssays.Count > 0)
            {
                // AcceptChanges runs before Merge; merging the file's rows, which are added ones,
                // marks the rows changed above as modified again, so Update writes them.
                baseTable.AcceptChanges();
                baseTable.Merge(dt);
                adapter.Update(baseTable);

            }
                return updatedAssays.ToArray();
        }

        public static void InstallDemoLot()
        {
            try
            {
                lot_barcode bc = new lot_barcode();
                bc.decode(conclusions.conclusion.demoLotCode);
                lot.SaveToDatabase(bc);
            }
            catch (Exception e)
            {
                Program.LogError("Demo lot code install failed:\r\n" +
                    e.Message + "\r\n" + e.StackTrace);
                // Rethrows after logging so the caller still sees the failure.
                throw;
            }
        }
        #region private

        private static string[] GetNewAssayFiles()
        {
            if (!Directory.Exists(installPath))
            {
                return null;
            }
            string[] files = Directory.GetFiles(installPath, "*.as");
            // An empty directory is treated the same as a missing one.
            return files.Length == 0 ? null : files;
        }

        private static db.assayDataTable ReadAssayFiles(string[] files)
        {
            db.assayDataTable result = new db.assayDataTable();

            foreach (string file in files)
            {
                // Each file is decrypted whole with the shared key before it is parsed as XML, and
                // rows from all files collect in one table.
                StringReader sr = new StringReader(encryption.Decrypt(File.ReadAllText(file), encryption.strKey));
                result.ReadXml(sr);
            }
            return result;
        }

        #endregion

        public static void Main()
        {
            Install();
        }
    }
}
