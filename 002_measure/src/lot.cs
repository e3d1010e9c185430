/*
 * Reads and writes lot records. An instance wraps a typed table adapter with a single table, which
 * each lookup clears and refills, so the next call on the same instance removes rows returned by
 * the previous one. The find_*_protocol methods walk the lots in table order and resolve each
 * lot's analyte. They stop at the first lot whose assay type matches, then fetch that lot's assay.
 * The static SaveToDatabase replaces a lot inside a transaction through a separate database
 * context.
 */
using System;
using System.Data;
using System.Linq;
using measure.Database;

namespace measure
{
    public class lot
    {
        public enum error
        {
            ok, lot_not_found, incorrect_lot_data
        }

        private dbTableAdapters.lotTableAdapter adapter;
        private db.lotDataTable table;

        public lot(string db_connection_string)
        {
            adapter = new dbTableAdapters.lotTableAdapter();
            adapter.Connection.ConnectionString = db_connection_string;
            table = adapter.GetData();
        }

        public void update_rows()
        {
            table.Clear();
            adapter.Fill(table);
        }

        public db.lotRow find_lot(string lot_id)
        {
            // Single quotes are doubled so a quote in the id stays inside the string literal, e.g.
            // a'b becomes a''b, and a null id is searched as empty.
            string where = "lot_id = '" + (lot_id ?? "").Replace("'", "''") + "';";
            table.Clear();
            int num_of_lots_found = adapter.FillWhere(table, where);

            // Only the first of several matching rows is returned; no match gives null.
            if (num_of_lots_found < 1)
            {
                return null;
            }
            else
            {
                return (db.lotRow)table.Rows[0];
            }
        }

        public static DateTime parse_lot_time(string lotExpDateField) {
            // The field counts months from the base year in the code, starting at 1: 1 gives
            // January of that year, 12 gives December, and 13 gives January of the next year. Zero
            // or less gives month 0 or below, so the DateTime constructor throws
            // ArgumentOutOfRangeException; non-digit text makes int.Parse throw FormatException.
            int int_exp_date = int.Parse(lotExpDateField);
            return new DateTime(2009 + (int)((int_exp_date - 1) / 12), 1 + ((int_exp_date - 1) % 12), 1);
        }

        private static object ConvertFromString(string s, Type t)
        {
            // For a nullable target type, an empty or null string becomes null; otherwise the
            // string is converted to the underlying type.
            if (System.Nullable.GetUnderlyingType(t) != null)
            {
                if (s == "" || s == null)
                {
                    return null;
                }
                t = System.Nullable.GetUnderlyingType(t);
            }
            if (t == typeof(DateTime))
            {
                // DateTime values use the lot month counter, not a date string.
                return parse_lot_time(s);
            }
            // Convert.ChangeType uses the current culture and throws for text that does not fit
            // the type.
            return System.Convert.ChangeType(s, t);
        }

        /// <summary>
        /// Replaces a lot by deleting it and inserting it again while keeping its original
        /// Created_date. The two SubmitChanges calls run in one transaction, so a failed insert
        /// leaves the old row in place.
        /// </summary>
        public static lot.error SaveToDatabase(lot_barcode lot_bcode)
        {
            Database.DatabaseContext context = null;
            try
            {
                context = new Database.DatabaseContext(DatabaseConfig.db_connection_string);
                context.Connection.Open();
                context.Transaction = context.Connection.BeginTransaction();
                var table = context.Lots;
                Lot existing_lot = table.FirstOrDefault(l => l.Lot_id == lot_bcode.LotRow.Lot_id);
                if (existing_lot != null)
                {
                    lot_bcode.LotRow.Created_date = existing_lot.Created_date;
                    table.DeleteOnSubmit(existing_lot);
                    context.SubmitChanges();
                }
                else
                {
                    lot_bcode.LotRow.Created_date = DateTime.Now;
                }                
                lot_bcode.LotRow.Updated_date = DateTime.Now;
                lot_bcode.LotRow.Updated_by = UserCredentials.userName.ToString();
                // The three optical labels are copied from OpticalParams onto the row before
                // insertion, so they are saved with the lot.
                lot_bcode.LotRow.Oc_signal_label1 = lot_bcode.OpticalParams.oc_signal_label1;
                lot_bcode.LotRow.Oc_signal_label2 = lot_bcode.OpticalParams.oc_signal_label2;
                lot_bcode.LotRow.Oc_signal_label3 = lot_bcode.OpticalParams.oc_signal_label3;
                table.InsertOnSubmit(lot_bcode.LotRow);
                context.SubmitChanges();
                context.Transaction.Commit();
                //Logging only the lot data (without the related tables).
                Program.LogAudit("Lot saved:");
                // Runs only after Commit and writes every public property of the row, sorted by
                // name, with the value read by reflection.
                lot_bcode.LotRow.GetType().GetProperties()
                    .ToList()
                    .OrderBy(p => p.Name).ToList()
                    .ForEach(p => {
                        Program.LogAudit(p.Name + ": " + p.GetValue(lot_bcode.LotRow,null));
                    });
            }
            catch (System.Exception exc)
            {
                // Every exception inside the try, whatever its cause, is logged with its stack
                // trace and reported as incorrect_lot_data.
                Program.LogError("Lot database error:\r\n" + exc.Message + "\r\n" + exc.StackTrace);
                if (context != null)
                {
                    context.Dispose();
                }
                return lot.error.incorrect_lot_data;
            }
            return lot.error.ok;
        }

        //standby lot. probably the first one
        public db.assayRow find_standby_protocol(analyte anal, assay assay_obj, out db.analyteRow analyte_row)
        {
            table.Clear();
            adapter.Fill(table);
            analyte_row = null;

            // Lots are checked in table order, and the first lot with a standby analyte decides
            // the result: if its assay lookup fails, null is returned without trying later standby
            // lots. When nothing matches, analyte_row still holds the result for the last lot,
            // which may be a non-standby row or null.
            foreach (db.lotRow lr in table)
            {
                string analyte_id1 = lr.analyte_id1;
                analyte_row = anal.get_analyte_row(analyte_id1);
                if (analyte_row != null)
                {
                    if (analyte_row.assay_type == (int)assay_params.assay_type.standby)
                    {
                        db.assayRow ar;
                        if (assay_obj.get_assay(lr.assay_id, out ar) == (int)assay.error.ok)
                        {
                            return ar;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        //heater_check lot
        public db.assayRow find_ec_protocol(analyte anal, assay assay_obj, out db.analyteRow analyte_row, out db.lotRow lot_row)
        {
            update_rows();
            analyte_row = null;
            lot_row = null;
            foreach (db.lotRow lr in table)
            {
                string analyte_id1 = lr.analyte_id1;
                analyte_row = anal.get_analyte_row(analyte_id1);
                if (analyte_row != null)
                {
                    if (analyte_row.assay_type == (int)assay_params.assay_type.electronic_check)
                    {
                        db.assayRow ar;
                        if (assay_obj.get_assay(lr.assay_id, out ar) == (int)assay.error.ok)
                        {
                            // lot_row is set only on success and stays null on every null return,
                            // while analyte_row can hold the last looked-up row, as in
                            // find_standby_protocol.
                            lot_row = lr;
                            return ar;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as find_ec_protocol for oc_protocol lots, with the same refilling of the
        /// table contents.
        /// </summary>
        public db.assayRow find_oc_protocol(analyte anal, assay assay_obj, out db.analyteRow analyte_row, out db.lotRow lot_row)
        {
            update_rows();
            analyte_row = null;
            lot_row = null;
            foreach (db.lotRow lr in table)
            {
                string analyte_id1 = lr.analyte_id1;
                analyte_row = anal.get_analyte_row(analyte_id1);
                if (analyte_row != null)
                {
                    if (analyte_row.assay_type == (int)assay_params.assay_type.optical_check)
                    {
                        db.assayRow ar;
                        if (assay_obj.get_assay(lr.assay_id, out ar) == (int)assay.error.ok)
                        {
                            lot_row = lr;
                            return ar;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
            return null;
        }
    }
}
