/*
 * Lets the user add a kit lot by scanning its barcode into a text box, and lists the lots already
 * stored in the lot table. Each time the control becomes visible, it clears the box, focuses it
 * and reloads the grid through one adapter built at construction. Enter or OK decodes the text
 * with lot_barcode and saves it with lot.SaveToDatabase, then checks that the lot's assay and
 * analytes can be found. Show sets the prompt and a callback that Hide runs after hiding, and
 * wasClickCancel tells callers whether Cancel closed the control.
 */
using System;
using System.IO.Ports;
using System.Timers;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using measure.Localisation;
using measure.forms;
using measure.Database;

namespace measure
{
    public partial class ucLotDataParameter : UserControl
    {
        /// <summary>
        /// Set only by Cancel and cleared on each show and each OK attempt, so after the control
        /// hides it tells whether Cancel closed it.
        /// </summary>
        public bool wasClickCancel = false;

        private SqlCeDataAdapter existingLotAdapter = null;
        /// <summary>
        /// Starts as a no-op so Hide does nothing extra before Show has supplied a callback.
        /// </summary>
        private Action hideAction = () => { };

        public ucLotDataParameter()
        {
            InitializeComponent();
            titleLabel.Text = LanguageResource.GetString("lot_codes");
            ucOkCancel1.okClicked += () => btnOk_Click(null, null);
            ucOkCancel1.cancelClicked += () => btnCancel_Click(null, null);
            InitExistingLot();
            InitVisibleChangedListener();
            // Raises VisibleChanged once after the listener is attached, so the handler runs at
            // construction; it only resets and reloads if the control already counts as visible.
            OnVisibleChanged(new EventArgs());
        }
        public void InitVisibleChangedListener()
        {
            this.VisibleChanged += (object a, EventArgs b) =>
            {
                if (this.Visible)
                {
                    wasClickCancel = false;
                    barcode.Clear();
                    barcode.Focus();
                    UpdateExistingLotList();
                }
            };

        }
        private void InitExistingLot()
        {

            // The adapter and its query are built once and reused by every grid refresh.
            existingLotAdapter = new SqlCeDataAdapter("SELECT * FROM lot ORDER BY updated_date DESC;", DatabaseConfig.db_connection_string);
            existingLotGroupBox.Text = LanguageResource.GetString("lots_grid_view");
            this.existingLotDataGridView.Columns[0].HeaderText = LanguageResource.GetString("lots_grid_view_col0");
            this.existingLotDataGridView.Columns[1].HeaderText = LanguageResource.GetString("lots_grid_view_col1");
            this.existingLotDataGridView.Columns[2].HeaderText = LanguageResource.GetString("lots_grid_view_col2");
        }



        /// <summary>
        /// Lots of type 8 and the lot ids 00000, 00001, 99999 and 99998 are left out of the list
        /// unless UserCredentials.IsBelnetor() is true, in which case every lot is shown.
        /// </summary>
        private bool ShowExistingLot(string lotType, string lotId)
        {
            if (UserCredentials.IsBelnetor())
            {
                return true;
            }
            if (lotType == "8" ||
                lotId == "00000" || lotId == "00001" || lotId == "99999" || lotId == "99998")
            {
                return false;
            }

            return true;
        }
        private void UpdateExistingLotList()
        {
            try
            {
                // Any failure below, including an empty lot table, lands in the catch, which
                // leaves a single N/A row instead of a partial list.
                this.existingLotDataGridView.Rows.Clear();

               
                DataTable dt = new DataTable();
                this.existingLotAdapter.Fill(dt);

                if (dt.Rows.Count == 0) 
                {
                    throw new ApplicationException("Database search produced no lot information.");
                }


                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow r = dt.Rows[i];
                    string lotId = r["lot_id"]?.ToString() ?? "";
                    string lotType = r["lot_type"]?.ToString() ?? "";
                    // These casts throw if a date column holds DBNull, which also sends the whole
                    // refresh to the N/A fallback.
                    DateTime addDate = (DateTime)r["updated_date"];

                    DateTime expDate = (DateTime)r["expiration_date"];

                    if (ShowExistingLot(lotType, lotId))
                    {
                        var row = this.existingLotDataGridView.Rows.Add(lotId, addDate.ToString("dd.MM.yyyy"), expDate.ToString("MM/yyyy"));
                        // Marks lots whose expiry month is already past. If the current month is
                        // 6, an expiry in month 5 of this year, or in any month of an earlier
                        // year, gets "(exp)" appended; month 6 itself does not.
                        if (expDate.Year <= DateTime.Now.Year &&
                            (expDate.Year != DateTime.Now.Year ||
                             expDate.Month < DateTime.Now.Month))
                        {
                            this.existingLotDataGridView.Rows[row].Cells[2].Value += "(exp)";
                        }
                    }
                }

                // Sorting by the lot text column, descending, replaces the query's updated_date
                // order in the grid.
                this.existingLotDataGridView.Sort(this.existingLotDataGridView.Columns[0] /* lot col */, ListSortDirection.Descending);
            }
            catch (Exception e)
            {
                Program.LogError("Existing lot list update failed. Exception: " + e.Message);
                this.existingLotDataGridView.Rows.Clear();                
                this.existingLotDataGridView.Rows.Add("N/A", "N/A", "N/A");
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            wasClickCancel = true;
            this.Hide();
        }

        private bool find_lot_assay(string assay_id)
        {
            return DatabaseUtils.Count("assay", "assay_id", assay_id) > 0;
        }

        private bool find_lot_analyte(string analyte_id)
        {
            return DatabaseUtils.Count("lot", "analyte_id1", analyte_id) > 0;
        }

        /// <summary>
        /// Save button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            wasClickCancel = false;
            // db_error stays ok when decoding fails, so the branches below are chosen by
            // decode_error first; a decoded barcode whose save fails falls to the generic
            // load-failed message.
            lot.error db_error = lot.error.ok;
            lot_barcode.error decode_error;
            lot_barcode lb = new lot_barcode();


            decode_error = lb.decode(barcode.Text);
            if (decode_error == lot_barcode.error.ok)
            {
                db_error = lot.SaveToDatabase(lb);
            }

            if (decode_error == lot_barcode.error.ok && db_error == lot.error.ok)
            {
                barcode.Text = "";
                // The lot is already saved at this point; the assay and analyte checks below only
                // decide which message appears and whether the control hides.
                Program.LogInfo(LanguageResource.GetString("lot_info_added_audit1") + " " + lb.LotRow.Lot_id + " " + LanguageResource.GetString("lot_info_added_audit2"));
                if (DatabaseUtils.Count("assay", "assay_id", lb.LotRow.Assay_id) < 1)
                {
                    MessageBox.Show(LanguageResource.GetString("lot_assay_not_found") + "id: " + lb.LotRow.Assay_id + ".", "", MessageBoxButtons.OK);
                }
                else
                {
                    try
                    {
                        // Only a throw matters here and the result is discarded; on a throw the
                        // early return keeps the control open, so hideAction does not run.
                        DatabaseUtils.GetAnalytes(lb.LotRow.Lot_id);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(LanguageResource.GetString("lot_analyte_not_found"), "", MessageBoxButtons.OK);
                        return;
                    }
                    MessageBox.Show(LanguageResource.GetString("lot_load_ok"));
                    // Only this path hides after OK, which runs the callback passed to Show.
                    this.Hide();
                }

            }
            else if (decode_error == lot_barcode.error.checksum_error)
            {
                MessageBox.Show(LanguageResource.GetString("lot_checksum_error"));
            }
            else
            {
                MessageBox.Show(LanguageResource.GetString("lot_load_failed"));
            }
        }


        /// <summary>
        /// Hiding is marshalled to the UI thread once the handle exists; before that (the device tab
        /// is still being built) it runs here. The stored callback runs only while the main form
        /// exists and its shutdown thread is not running.
        /// </summary>
        new public void Hide()
        {
            Action hide = () =>
            {
                base.Hide();
                if (Program.TLOInstance.main_form1 != null && !Program.TLOInstance.main_form1.IsShutdownThreadAlive)

                {
                    this.hideAction();
                }
            };
            if (IsHandleCreated) this.Invoke(hide); else hide();
        }

        public void Show(string message, Action hideAction)
        {
            // Unlike Hide, Show always goes through Invoke, so the control's handle must already
            // exist; the prompt and callback are set on the UI thread just before showing.
            this.Invoke(new Action(() =>
            {
                this.lblScanBarcode1.Text = message;
                this.hideAction = hideAction;
                base.Show();
            }));
        }



        private void barcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A carriage return ends the typed or scanned text and submits it exactly as the OK
            // button does.
            if (e.KeyChar == '\r')
            {
                btnOk_Click(sender, e);
            }
        }

        private void barcode_Leave(object sender, EventArgs e)
        {
            // Pulling focus back whenever the box loses it keeps later keystrokes, such as those
            // of the hand-held reader, landing in the barcode box.
            barcode.Focus();
        }
    }
}
