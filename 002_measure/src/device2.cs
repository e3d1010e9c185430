/*
 * Drives one measurement run on an instrument from start to shown results. Run calls a fixed chain
 * of steps: status and login, chip insertion, lid, barcode reading and checks, lot and parameter
 * loading, validation, creating the database run, then a queued assay. Any step can stop the run
 * by throwing BreakRunException, which carries the device status that Run's handler applies. The
 * steps share the chip_bcs barcodes and asp parameter tables; index i in both refers to the same
 * chip position. AssayResultHandler receives the instrument's results, corrects the signals,
 * stores them and their positivities, and reports them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using Belnetor.GenomEraCDX;
using measure.Localisation;
using static measure.lot_barcode;
using measure.Database;
using measure.conclusions;
using log4net;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Data.SqlServerCe;
using System.Xml.Linq;
using System.Text;
using System.Runtime.InteropServices;
using measure.LIS;

namespace measure
{
	public class Device2 : DeviceBase
	{
        /// <summary>
        /// Static, so SaveResultList appends are serialized across every Device2 instance, not just
        /// this device.
        /// </summary>
        static readonly object assayResultHandlerLock = new object();

        conclusion conclusion1;
		/// <summary>
		/// Set in StartAssay before the assay XML is converted; ConvertNoroToOldFilters reads it,
		/// so that order must hold.
		/// </summary>
		public string runningAssayId = "";

		/// <summary>
		/// Control-flow exception for the run sequence: instrumentStatus tells Run's handler which
		/// status to set and whether to eject chips and show a message.
		/// </summary>
		class BreakRunException : Exception
		{
			public readonly DeviceStatus instrumentStatus;
			public readonly string localizedMessage;

			public BreakRunException(string logMessage, DeviceStatus instrumentStatus) : base(logMessage)
			{
				this.instrumentStatus = instrumentStatus;
			}

            public BreakRunException(string localizedMessage, string logMessage, DeviceStatus instrumentStatus) : base(logMessage)
            {
                this.localizedMessage = localizedMessage;
                this.instrumentStatus = instrumentStatus;
            }
        }

        /// <summary>
        /// n_device is assigned before ucDevice2.init(this), so the UI setup can already read it.
        /// </summary>
        public Device2(int n_device)
		{
			this.n_device = n_device;
			ucDevice2.init(this);
			ucDevice2.msiPanel1.SetDevice(this);
			conclusion1 = new conclusion(this);
			logMonitor = new LogMonitor(this);
			// Auto-reset handle: each signal releases one waiter and then clears itself.
			clickEventWaitHandle = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
		}

		/// <summary>
		/// Each step either returns and lets the next one run, or throws to end the run; a cleaning
		/// run returns early after RunCleaning.
		/// </summary>
		public override void Run()
		{
			try
			{
				InitRunSequence();
				LoggedInCheck();
				InitDatabaseVariables();
				InsertChipsMessage();
				LidCheck();
                ReadBarCodes();
                BarCodeCheck();
                PreventOC();
                if (RunCleaning()) return;
                ConvertDummyToDemoChips();
				FillCassetteLotAndSampleType();
				ScanUnknownLotCodes();
                TypeMissingLotCodes();
                UsedChipsCheck();
                LoadChipParamData();
                LoadOCParamData();
                ExpiredLotsCheck();
                AssayIdMatchCheck();
				AssayHardwareCheck();
                AddNewRunToDatabase();
                ShowRunPanel();
                StartAssay();
			}
			catch (BreakRunException e)
			{
				// STANDBY exits only change the status: no chip ejection, log line or message,
				// because the user already stopped or declined the run.
				if (e.instrumentStatus == DeviceStatus.STANDBY)
					SetDeviceStatus(e.instrumentStatus);
				else {
					// Other BreakRunExceptions eject the chips and show e.Message, the log text,
					// to the user; ERROR goes to the error log, anything else to the normal run
					// log.
					instrument1.EjectChips();
					if (e.instrumentStatus == DeviceStatus.ERROR) RunLogError(e.Message);
					else RunLog(e.Message);
					SetDeviceStatus(e.instrumentStatus);
					GetUcDevice().Message.ShowOk(e.Message);
				}
			}
			catch (Exception e)
			{
				// Any other exception is treated as an ERROR run: chips ejected, a generic
				// localized message shown, and the full stack trace kept in both logs.
				instrument1.EjectChips();
				SetDeviceStatus(DeviceStatus.ERROR);
				GetUcDevice().Message.ShowOk(LanguageResource.GetString("exception"));
				RunLogError("Exception in run thread: \r\n" + e.Message + "\r\n" + e.StackTrace);
				Program.LogError(e);
			}
		}

        /// <summary>
        /// Runs only when chip 1 is a cleaning cassette; returns true to end Run after a successful
        /// cleaning and throws on stop or failure.
        /// </summary>
        private bool RunCleaning()
        {
			if (chip_bcs.bc_tab[0].sample_type != e_sample_type.cleaning) return false;

			// Message does not wait for a click here, so the thread goes on to start cleaning
			// while the Ok button serves as the interrupt.
			GetUcDevice().Message.WaitForClick = false;
			// The run_status guard stops a second click from calling abort_cleaning again once
			// stopping has begun.
			var okClick = (Action)(() =>
            {
				if (run_status != DeviceAssayStatus.stopping)
				{
					abort_cleaning();
					SetDeviceStatus(DeviceStatus.STOPPING);
					GetUcDevice().Message.OkButtonText = LanguageResource.GetString("stopping");
				}
			});
			GetUcDevice().Message.ShowOk(LanguageResource.GetString("cleaning_wait"),
											okClick: okClick,
											okText: LanguageResource.GetString("cleaning_interrupt"));
			Program.LogAudit("Cleaning run started.");
			RunLog("Cleaning run started.");
			run_status = DeviceAssayStatus.running;
			SetDeviceStatus(DeviceStatus.CLEANING);
			// This call blocks until cleaning ends. Stopped is the result when the user aborts
			// it through the button above.
			InstrumentError e = instrument1.StartCleaning();
			// Reset before the result is inspected, so the interrupt button stops reacting once
			// cleaning has ended.
			run_status = DeviceAssayStatus.idle;
			GetUcDevice().Message.Hide();
			// A user stop maps to a STANDBY break, so Run's handler only sets the status; the
			// chips were already ejected and the message shown here.
			if (e == InstrumentError.Stopped)
			{
				instrument1.EjectChips();
				SetDeviceStatus(DeviceStatus.CANCELLED);
				GetUcDevice().Message.ShowOk("Please remove the cleaning cassette, the instrument will then initialize.");
				throw new BreakRunException("Cleaning was stopped by user.", DeviceStatus.STANDBY);
			}

			if (e != InstrumentError.Success)
				throw new BreakRunException("Cleaning run failed: " + device_error(e, this.usbPortParams.name), DeviceStatus.ERROR);
			instrument1.EjectChips();
			RunLog("Cleaning ended successfully.");
			GetUcDevice().Message.ShowOk(LanguageResource.GetString("cleaning_successfull"));
			return true;
		}

		/// <summary>
		/// Any chip carrying the optical_check sample type cancels the run.
		/// </summary>
		private void PreventOC()
        {
			List<chip_barcode> chips_tab = this.chip_bcs.bc_tab.ToList();
			if(chips_tab.Any(b => b.sample_type == e_sample_type.optical_check))
				throw new BreakRunException("OC runs are no longer supported.", DeviceStatus.CANCELLED);
		}

        /// <summary>
        /// Loads the assay XML for the run's assay id, then queues the instrument run; the result
        /// handling happens inside the queued call.
        /// </summary>
        private void StartAssay()
        {
            node assayNode = new node(node.node_type.assay_run);
			// Debug multiplication chips and chips with an empty assay id cannot give the assay
			// id.
			chip_params cp = asp.chip_tab.ToList<chip_params>().FirstOrDefault(p => (p.sample_type != e_sample_type.debug_multiplication) && (p.assay_id != ""));
			if (cp == null) throw new BreakRunException("Valid assay id not found in any chip.", DeviceStatus.ERROR);

			// Connection string per call: each database step opens its own DatabaseContext.
			var context = new DatabaseContext(DatabaseConfig.db_connection_string);
			var assay = context.Assays.FirstOrDefault(a => a.Assay_id == cp.assay_id);
            runningAssayId = assay.Assay_id;
            // The XML may have its filter labels rewritten for older hardware before the assay
            // node parses it.
            string assayInXml = ConvertNoroToOldFilters(assay.Xml_data);
			assayNode.read_assay_from_string(assayInXml);

			// Exceptions thrown inside the queued action never reach Run's handler, so they are
			// caught here and passed to AssayExceptionHandler.
			queue_call(() =>
			{
				try {
					// run_number was set by AddNewRunToDatabase earlier in Run; the result handler
					// finds the Assay_run row by it.
					if (!instrument1.IsReady) throw new Exception("Instrument is not ready while trying to start assay.");
					assay_result ar = new assay_result();
                    ar.assay_run_id = this.run_number;
                    run_status = DeviceAssayStatus.running;
                    SetDeviceStatus(DeviceStatus.RUNNING);
					var e = instrument1.RunAssay(assayNode, ar);
					AssayResultHandler(ar, e);
				}
				catch (Exception e) {
					AssayExceptionHandler(e);
				}
			});			
		}

		/// <summary>
		/// Opens sample info entry when any chip still has the unknown sample type, which includes
		/// demo chips after ConvertDummyToDemoChips.
		/// </summary>
		private void ShowRunPanel()
		{
			e_sample_type sample_type0 = asp.chip_tab[0].sample_type;
			e_sample_type sample_type1 = asp.chip_tab[0].sample_type;

			if (asp.chip_tab.ToList<chip_params>().Any(c => c.sample_type == e_sample_type.unknown)) {
				GetUcDevice().msiPanel1.TypeSampleInfo(asp.chip_tab);
			}
		}

		/// <summary>
		/// Failure path for the queued assay: clears the running state, archives the log to the
		/// error path, ejects the chips and leaves the device in ERROR.
		/// </summary>
		private void AssayExceptionHandler(Exception e)
		{
			run_status = DeviceAssayStatus.idle;
			GetUcDevice().ZipLogFile(directories.error_log_path);
			Program.LogError(e);
			RunLog("Assay ended in exception: " + e.Message);
			instrument1.EjectChips();
			SetDeviceStatus(DeviceStatus.ERROR);
			GetUcDevice().Message.ShowOk("Exception occurred while starting or during assay. Please remove the chips.");
		}

        /// <summary>
        /// Closes the Assay_run row for the current run_number by stamping its end time and marking
        /// it finished.
        /// </summary>
        private void MarkAssayRunEnded()
        {
            var context = new DatabaseContext(DatabaseConfig.db_connection_string);
            var assay_run = context.Assay_runs.FirstOrDefault(a => a.Run_number == run_number);
            assay_run.Run_ended = DateTime.Now;
            assay_run.Run_finished = true;
            context.SubmitChanges();
        }

        private void PrintResultListSignals(List<result> resultList)
        {
			// log list
			RunLog("RESULT LIST SIGNALS (chip|cycle|label|signal):");
			// Each OrderBy re-sorts the whole list, so the logged order is decided by the last
			// key, chip.
			resultList.OrderBy(r0 => r0.cycle).OrderBy(r0 => r0.label).OrderBy(r0 => r0.chip).ToList().ForEach(r0 =>
				{
					RunLog(r0.chip.ToString() + "|" + r0.cycle.ToString() + "|" + r0.label.ToString() + "|" + r0.signal.ToString());
				});
        }

        /// <summary>
        /// Appends the result signals to every Chip_data row of the run through DatabaseUtils,
        /// under the static lock.
        /// </summary>
        public static void SaveResultList(Assay_run assayRun, List<result> resultList)
        {
            lock (assayResultHandlerLock)
            {
                // Append signal data to chip data
                assayRun.Chip_datas.ToList().ForEach(c => DatabaseUtils.AddAssayRunDataObjects(c, resultList));
            }
        }

        /// <summary>
        /// Runs on the queued thread once RunAssay returns. The Assay_run row is closed first in
        /// all cases; Run_finished is true only for Success.
        /// </summary>
        private void AssayResultHandler(assay_result assayResult, InstrumentError e)
		{
			// Saves the sample info typed during the run before the results are written against
			// it.
			GetUcDevice().AutosaveSampleInfo();
			var context = new DatabaseContext(DatabaseConfig.db_connection_string);
			Assay_run assayRun = context.Assay_runs.FirstOrDefault(a => a.Run_number == run_number);
			assayRun.Run_ended = DateTime.Now;
            assayRun.Run_finished = e == InstrumentError.Success;
			context.SubmitChanges();

			// and clean up
			run_status = DeviceAssayStatus.idle;

            // The try covers only the success branch; the else below handles instrument errors.
            if (e == InstrumentError.Success)
                try {
                SetDeviceStatus(DeviceStatus.IDLE);
                // list
                List<result> resultList = assayResult.result_list;

				PrintResultListSignals(resultList);

                // correct TB leak
                CorrectTbLeak(assayResult.result_list);
                // The leak correction runs before both multiplications and before saving, so the
                // saved signals are already leak-corrected.
                conclusion1.DebugMultiplication(resultList, assayRun);
                conclusion1.DemoMultiplication(resultList, assayRun);

                // The prompt saturation corrections run after this save and change resultList for
                // the positivity step only.
                SaveResultList(assayRun, resultList);

                // The list is logged again after saturation correction so both versions appear in
                // the run log.
                RealTimeAssayResultParser.CorrectPromptSaturation(resultList);
                conclusion.CorrectOCPromptSaturation(resultList, assayRun);

                PrintResultListSignals(resultList);

                // normalize and calculate positivities and write them to the database
                List<pos_item> posList = new List<pos_item>();
                // Kept parallel to posList: one chip position per positivity item, which
                // LogNormalizedSignals checks by comparing counts.
                List<int> chipIndexList = new List<int>();
				assayRun.Chip_datas.ToList().ForEach(c =>
				{
                    // Real-time chips only get their parsed results logged; every other chip gets
                    // a positivity calculation and stored results.
                    if (c.Assay_type == (short)assay_params.assay_type.real_time)
                    {
                        RunLog(new RealTimeAssayResultParser(resultList, c, s => RunLog(s)).GetResultsAsDebugString());
                    }
                    else
                    {
                        chip_params cpm = new chip_params();
                        cpm.ImportLot(c.Lot_id);
                        cpm.Import(c);
                        cpm.assay_id = assayRun.Assay_id;

                        // A non-ok error code throws, ending all result handling in the catch
                        // below; chips handled earlier are already saved.
                        error.error_code err = conclusion1.CalculateChipPositivity(assayResult.result_list, cpm, posList, true, asp);
                        if (err != error.error_code.ok) {
                        	throw new Exception(err.ToString());
                        }
                        chipIndexList.Add(c.Chip_position);
                        // The last posList entry is taken as this chip's item and exported both to
                        // the Chip_data row and to a new Assay_run_result row, then submitted per
                        // chip.
                        posList.Last().Export(c);
                        Assay_run_result r = DatabaseUtils.CreateAssayRunResult(c);
                        posList.Last().Export(r);
                        context.Assay_run_results.InsertOnSubmit(r);
                        context.SubmitChanges();
                    }
                });

				// Only logs when positivities exist for every processed chip.
				LogNormalizedSignals(posList, chipIndexList);

                // The run is reloaded through the context so the text report reads the newly saved
                // results.
                assayRun = conclusion.GetAssayRun(context, assayResult);
                List<List<string>> strReportMtx = TextReportParser.GetResultsAsStringLists(assayRun);
                string res = TextReportParser.GetResultsAsString(strReportMtx);
                RunLog("\r\n" + res);

                // LIS reporting
                HandleLISReporting();

                // The run log is archived, a PDF report named by run number is written and the
                // results are shown, in that order.
                GetUcDevice().ZipLogFile(directories.assay_run_log_path);
                ucDevice2.SaveAutomaticReport(directories.automatic_report_path + @"\Report-" + run_number + ".pdf", strReportMtx);
                GetUcDevice().ShowScreenResultsWithColors(strReportMtx);
                // This waits for the user to acknowledge the results before the queued call
                // returns. The results are shown only now, after the report is written: the wait
                // forgets a click made before it starts.
                wait_user_click();
            } catch (Exception e2) {
                // The device ends in STANDBY after the ERROR message is acknowledged, so a new run
                // can start.
                Program.LogError(e2);
                RunLog("Assay result handling exception: " + e2.Message);

                GetUcDevice().ZipLogFile(directories.error_log_path);
                SetDeviceStatus(DeviceStatus.ERROR);
                GetUcDevice().Message.ShowOk("Positivity calculation failed: ");
                SetDeviceStatus(DeviceStatus.STANDBY);
            }
            else {
                // e != InstrumentError.Success
                RunLogError("Assay run failed with status: " + e.ToString());
                GetUcDevice().ZipLogFile(directories.error_log_path);
                // Built from the instrument's error text plus the localized instruction to remove
                // the chips.
                var short_msg = device_error(e, instrument1.Name) + " " + LanguageResource.GetString("remove_chips_after_error");
                // Stopped means the user cancelled the run, which is shown as CANCELLED; any other
                // error leaves the device in ERROR.
                if (e == InstrumentError.Stopped) {
                    SetDeviceStatus(DeviceStatus.CANCELLED);
                    GetUcDevice().Message.ShowOk(short_msg);
                    // With Stopped the run was cancelled, and clearing standby_run_done makes
                    // the standby sequence run again.
                    standby_run_done = false;
                }
                else {
                    SetDeviceStatus(DeviceStatus.ERROR);
                    GetUcDevice().Message.ShowOk(short_msg);
                }
            }
		}

		/// <summary>
		/// Failures while formatting the normalized data are only logged, so they cannot stop
		/// result handling.
		/// </summary>
		private void LogNormalizedSignals(List<pos_item> posList, List<int> chipIndexList)
        {
            try {
                var res = "";
                // Example: 3 positivity items but 2 chip positions means the lists are out of step
                // and nothing is logged.
                if (posList.Count > 0 && posList.Count == chipIndexList.Count) {
                    res += "NORMALIZED DATA: \r\n";
                    res += conclusion.LogNormalizedSignals(posList.ToArray(), chipIndexList.ToArray());
                    RunLog(res);
                }
            } catch (Exception e) {
                Program.LogError(e);
            }
        }

        /// <summary>
        /// Reporting to the LIS for this run number and instrument serial; user-facing messages go
        /// through the device's Ok dialog.
        /// </summary>
        private void HandleLISReporting()
        {
            var lisRunningAssay = new LISRunningAssay(run_number, instrument1.SerialNumber, s => GetUcDevice().Message.ShowOk(s));
            lisRunningAssay.HandleLisReporting();
        }

        /// <summary>
        /// Takes the assay id of the first chip that is not a debug multiplication chip.
        /// </summary>
        private string GetCurrentAssayId()
        {
			var currentAssayId = asp.chip_tab.ToList<chip_params>().FirstOrDefault(p => (p.sample_type != e_sample_type.debug_multiplication)).assay_id;
			// A plain Exception, not BreakRunException, so Run's general handler turns a missing
			// id into an ERROR run.
			if (currentAssayId == null || currentAssayId == "") throw new Exception("No valid assay id found from any chip.");
			return currentAssayId;
		}

        /// <summary>
        /// Creates the Assay_run row, plus Chip rows as needed and one Chip_data row per chip, for
        /// a new run number.
        /// </summary>
        private void AddNewRunToDatabase()
        {
            RunLog("Adding run data to database.");
            // The new run number names the log file, is stored in the row, and later locates the
            // row for the result handler.
            run_number = DatabaseUtils.GetNextRunNumber();

			// Create another log file for the new run.
			GetUcDevice().CreateNewLogFile(run_number);
			// One timestamp is used for created, started, ended and updated, so the row looks
			// unfinished until the result handler stamps Run_ended.
			run_started = DateTime.Now;
			var context = new DatabaseContext(DatabaseConfig.db_connection_string);
			var ar = new Assay_run();
			ar.Assay_run_id = Guid.NewGuid();
			ar.Assay_id = GetCurrentAssayId();
			ar.Created_date = run_started;
			ar.Run_started = run_started;
			ar.Run_ended = run_started;
			ar.Updated_date = run_started;
			// Assign assay params
			ar.Operator_name = UserCredentials.userName.ToString();
			ar.Instrument_name = this.instrument1.Name;
			ar.Instrument_serial_number = this.instrument1.SerialNumber.ToString() ?? "";
			ar.Run_number = run_number;
			ar.Notes = "???";
			ar.Updated_by = UserCredentials.userName.ToString();
			ar.Run_finished = false;
			ar.Quick_ec_result = (short?)asp.qec_result;
			ar.Quick_oc_result = (short?)asp.qoc_result;
			ar.Oc_parameters = asp.oc_params.get_string();

			context.Assay_runs.InsertOnSubmit(ar);
			RunLog("  Assay_run id: " + ar.Assay_run_id.ToString());
            // Index i walks chip_bcs and asp.chip_tab together; both must hold the same chip
            // positions in the same order.
            for (int i = 0; i < chip_bcs.bc_tab.Length; i++) {
                // get chip by id ( create one if it does not exist)

                // Create new Chip if needed
                if (!IsCassetteSampleType(chip_bcs.bc_tab[i]) || chip_bcs.bc_tab[i].defined)
                {
                    // Chips are looked up by barcode. Submitting per chip means a barcode repeated
                    // at a later position finds the row just inserted and counts another run on
                    // it.
                    var c = context.Chips.FirstOrDefault(cc => cc.Barcode == chip_bcs.bc_tab[i].barcode);
                    if (c == null)
                    {
                        // Undefined positions of an OC or cleaning cassette are skipped by the
                        // condition above; every other position is written.
                        c = new Chip() { Lot_id = chip_bcs.bc_tab[i].lot_number, Serial_number = chip_bcs.bc_tab[i].chip_serial_number, Barcode = chip_bcs.bc_tab[i].barcode, Sample_type = (short?)chip_bcs.bc_tab[i].sample_type };
                        context.Chips.InsertOnSubmit(c);
                        RunLog("  (new chip added to the database)");
                    }
                    // A null Run_count counts as 0, so a new chip gets 1. Run_started here is what
                    // UsedChipsCheck compares later.
                    c.Run_count = (short?)(c.Run_count.GetValueOrDefault() + 1);
                    c.Run_started = this.run_started;
                    context.SubmitChanges();
                    RunLog("  Chip barcode: " + c.Barcode);
                    // Debug multiplication chips get a Chip row but no Chip_data, so they carry no
                    // results for the run.
                    if (chip_bcs.bc_tab[i].sample_type != e_sample_type.debug_multiplication)
                    {
                        Chip_data d = new Chip_data();
                        d.Chip_result_id = Guid.NewGuid();
                        d.Assay_run_id = ar.Assay_run_id;
                        d.Created_date = run_started;
                        d.Updated_date = run_started;
                        d.Updated_by = UserCredentials.userName.ToString();
                        d.Notes = "";
                        // Copies this position's chip parameters into the Chip_data row.
                        this.asp.chip_tab[i].Export(d);
                        context.Chip_datas.InsertOnSubmit(d);
                        RunLog("  Chip_data id: " + d.Chip_result_id.ToString());
                    }
                }
            }

            context.SubmitChanges();
		}

        /// <summary>
        /// Only a cassette whose first chip is an optical check loads OC parameters, taken from
        /// that chip's lot and the instrument.
        /// </summary>
        private void LoadOCParamData()
        {
            if (asp.chip_tab[0].sample_type == e_sample_type.optical_check) {
                asp.oc_params.Load(asp.chip_tab[0].lot_id, instrument1);
            }
        }
		/// <summary>
		/// First step of Run: log, set STARTING and record general data before any check can fail.
		/// </summary>
		private void InitRunSequence()
        {
			RunLog("Run started.");
			SetDeviceStatus(DeviceStatus.STARTING);
			LogGeneralData();
		}

		// # OC run number check
		private void OCRunCountCheck()
        {
			// Counts earlier Chip_data rows with chip 1's lot and serial; more than 100 cancels
			// the run.
			if ((chip_bcs.bc_tab[0].sample_type == e_sample_type.optical_check)) {
				var context = new DatabaseContext(DatabaseConfig.db_connection_string);
				int runs_used = context.Chip_datas.Count(a => (a.Lot_id == chip_bcs.bc_tab[0].lot_number) && (a.Chip_serial_number == chip_bcs.bc_tab[0].chip_serial_number));
				if (runs_used > 100) {
					GetUcDevice().Message.ShowOk(LanguageResource.GetString("oc_count_exceeded"));
					throw new BreakRunException("OC run aborted, OC runs full or no barcoder found.", DeviceStatus.CANCELLED);
				}
			}
		}

		/// <summary>
		/// A cassette of dummy chips only can be run as a demo assay once the measuring block is
		/// cool enough and the user confirms.
		/// </summary>
		private void ConvertDummyToDemoChips()
		{
			bool allDummyChips = chip_bcs.bc_tab.ToList().All(c => c.sample_type == e_sample_type.dummy);
			if (allDummyChips) {
                instrument1.GetHeaterTemperature(InstrumentHeaterId.Measurement, out var temp);
                // Example: a block at 45 shows the wait message with "45" in place of "$" and ends
                // the run as STANDBY.
                if (temp > 42) {
                    SetDeviceStatus(DeviceStatus.CANCELLED);
                    GetUcDevice().Message.ShowOk(LanguageResource.GetString("demo_wait_temp").Replace("$", temp.ToString("f0")));
                    throw new BreakRunException("Demo assay was cancelled because the measuring block was still cooling down.", DeviceStatus.STANDBY);
                }
				GetUcDevice().Message.ShowBoth(LanguageResource.GetString("demo_note"));
				// The user's choice in the ShowBoth dialog is read from last_click; cancel ends
				// the run.
				if (last_click == DeviceClick.cancel) {
					SetDeviceStatus(DeviceStatus.CANCELLED);
					throw new BreakRunException("Demo assay was cancelled by the user.", DeviceStatus.CANCELLED);
				}
				Program.LogAudit("User chose to run a demo assay.");

				// Each dummy chip becomes an unknown sample with the demo lot id, so later steps
				// handle it as a normal sample chip.
				chip_bcs.bc_tab.ToList().ForEach(c => { c.sample_type = e_sample_type.unknown; c.lot_number = conclusion.demoLotId; });
			}
		}

        /// <summary>
        /// Every chip that is not a dummy must give the same assay id.
        /// </summary>
        private void AssayIdMatchCheck()
        {
			if (chip_bcs.bc_tab.ToList().All(c => c.sample_type == e_sample_type.dummy))
				throw new BreakRunException("All dummy chips.", DeviceStatus.CANCELLED);
			// Example: assay ids A, A, A gives one distinct value and passes; A, A, B gives two
			// and cancels the run.
			bool assayIdOk = asp.chip_tab.ToList().FindAll(c => c.sample_type != e_sample_type.dummy)
				.ConvertAll<string>(c => c.assay_id).Distinct().Count() == 1;
			if (!assayIdOk) throw new BreakRunException(LanguageResource.GetString("incompatible_analytes1"), "Assay cross check failed.", DeviceStatus.CANCELLED);
        }

        /// <summary>
        /// Checked only on instruments whose sub schema is 0 or less; newer sub schemas accept
        /// every chip.
        /// </summary>
        private void AssayHardwareCheck()
		{
			if (GetInstrumentSubschema() > 0) return;
			asp.chip_tab.ToList().ForEach((p =>
			{
				// Dummy chips are never checked.
				if (p.sample_type == e_sample_type.dummy) return;
				if (RequiresNewFilters(p))
					throw new BreakRunException("Instrument hardware configuration is not compatible with all the test chips.", DeviceStatus.CANCELLED);
			}));
		}

        /// <summary>
        /// True when the chip's assay uses a filter pair beyond the older hardware and the chip is
        /// not a Noro chip, which ConvertNoroToOldFilters can rewrite.
        /// </summary>
        private static bool RequiresNewFilters(chip_params p)
        {
            // Example: a filter pair (3, 1) has a first value over 2, so the assay needs the newer
            // filters.
            bool needsNewerHwFilters = DatabaseUtils.GetFilters(DatabaseConfig.GetNewContext().Assays.First(a => a.Assay_id == p.assay_id).Xml_data)
				.Any(a => a[0] > 2 || a[1] > 3);
            bool oldNoroFilter = IsNoro(p);
            return !oldNoroFilter && needsNewerHwFilters;
        }

        /// <summary>
        /// Sub schema values above 0 mean the hardware takes the assay's filters as they are;
        /// callers treat 0 and below as the older configuration.
        /// </summary>
        private int GetInstrumentSubschema()
		{
			return instrument1.Parameters.SubSchema;
		}

        /// <summary>
        /// Each early return leaves the XML unchanged; the labels are rewritten only on an older
        /// sub schema, for a non-demo run of this one assay id where every non-dummy chip is a Noro
        /// chip.
        /// </summary>
        private string ConvertNoroToOldFilters(string assayInXml)
        {
            int subSchema = GetInstrumentSubschema();
            if (subSchema > 0)
            {
                return assayInXml;
            }

            if (IsDemoAssay())
            {
                return assayInXml;
            }
            
            // Assumes that assay calculation is Norovirus
            if (runningAssayId != "32")
            {
                return assayInXml;
            }

            // Assumes that the cassette is for Norovirus
            bool isNoro = asp.chip_tab.ToList().All(p => p.sample_type == e_sample_type.dummy || IsNoro(p));
            if (!isNoro)
            {
                return assayInXml;
            }

            RunLog("ASSAY CONVERSION: Converting filter combinations from 5-channel (123|425) to 3-channel (123|123) configuration.");

            // Assumes that the filters need to be converted
            return TexHilToTbEu(assayInXml);
        }

        /// <summary>
        /// A chip counts as Noro when its two analyte ids match, in order, the first two ids of the
        /// parser's Noro map.
        /// </summary>
        private static bool IsNoro(chip_params cp)
        {
            return cp.analyte_id1 == RealTimeAssayResultParser.noroMap.analyteIdList[0] &&
                   cp.analyte_id2 == RealTimeAssayResultParser.noroMap.analyteIdList[1];
        }

        /// <summary>
        /// Rewrites the label elements of the assay XML and returns the document as a string again.
        /// </summary>
        private static string TexHilToTbEu(string assayInXml)
        {
            XDocument o = XDocument.Parse(assayInXml);
            o.Descendants().Where(x => x.Name == "label").ToList().ForEach(l =>
            {
                // A label with excitation filter 3 becomes tr_fluoro with filters 1 and 1.
                if (l.Attribute("exitation_filter").Value == "3")
                {
                    // 2 3 V 5 -> 1 1 V 3
                    l.Attribute("counting_mode").Value = "tr_fluoro";
                    l.Attribute("exitation_filter").Value = "1";
                    l.Attribute("emission_filter").Value = "1";
                }

                // Tested after the first rewrite: a label just changed to 1 no longer matches, so
                // no label is converted twice.
                if (l.Attribute("exitation_filter").Value == "4")
                {
                    // 2 4 V 5 -> 1 2 V 3
                    l.Attribute("counting_mode").Value = "tr_fluoro";
                    l.Attribute("exitation_filter").Value = "1";
                    l.Attribute("emission_filter").Value = "2";
                }
            });
            // Saving to a StringWriter writes the XML declaration with UTF-16 encoding, the
            // writer's own encoding.
            var stringwriter = new System.IO.StringWriter();
            o.Save(stringwriter);
            return stringwriter.ToString();
        }

        /// <summary>
        /// Imports each chip's barcode data with a 1-based position, then its lot parameters;
        /// lookup failures become CANCELLED breaks with localized messages.
        /// </summary>
        private void LoadChipParamData()
		{
			// IMPORT BARCODE INFORMATION and load lot parameter info
			try {
				for (int c = 0; c < chip_bcs.bc_tab.Length; c++) {
					asp.chip_tab[c].ImportBarcodeData(chip_bcs.bc_tab[c], (short)(c + 1));
					// Dummy chips have no lot to load; only their barcode data is imported.
					if (chip_bcs.bc_tab[c].sample_type == e_sample_type.dummy) RunLog("Dummy lot loading skipped for chip " + (c + 1));
					else asp.chip_tab[c].ImportLot(chip_bcs.bc_tab[c].lot_number);
				}
			} catch (NotFoundException e) {
				// NotFoundException.t names the missing kind of record, which picks the message:
				// analyte, assay or lot type; anything else shows the exception's own text.
				if (e.t == typeof(Analyte))
					throw new BreakRunException(LanguageResource.GetString("error_analyte_not_found"), e.Message, DeviceStatus.CANCELLED);
				if (e.t == typeof(measure.Database.Assay))
					throw new BreakRunException(LanguageResource.GetString("error_no_assay"), e.Message, DeviceStatus.CANCELLED);
				if (e.t == typeof(lot_barcode.e_lot_type))
					throw new BreakRunException(LanguageResource.GetString("wrong_lot_type"), e.Message, DeviceStatus.CANCELLED);
				throw new BreakRunException(e.Message, DeviceStatus.CANCELLED);
			} catch (Exception e) {
				throw new BreakRunException("Exception occurred during loading database information: " + e.Message, DeviceStatus.CANCELLED);
			}
		}

		// patch chip 2-4 with chip 1 LOT and sampletype info in case of oc_run or cleaning_run
		private void FillCassetteLotAndSampleType()
		{
			// BarCodeCheck has already required positions 2 to 4 of such a cassette to have no
			// barcode, so their lot and sample type are copied from chip 1.
			if (chip_bcs.bc_tab[0].sample_type != e_sample_type.optical_check && chip_bcs.bc_tab[0].sample_type != e_sample_type.cleaning) return;
			for (int i = 1; i < chip_bcs.bc_tab.Length; i++) {
				chip_bcs.bc_tab[i].lot_number = chip_bcs.bc_tab[0].lot_number;
				chip_bcs.bc_tab[i].sample_type = chip_bcs.bc_tab[0].sample_type;
			}
		}

		/// <summary>
		/// For each defined non-dummy chip whose lot is missing from the database, asks the user to
		/// scan the lot barcode until the lot exists.
		/// </summary>
		private void ScanUnknownLotCodes()
		{
			for (int i = 0; i < chip_bcs.bc_tab.Length; i++) {
				if (chip_bcs.bc_tab[i].sample_type != e_sample_type.dummy && chip_bcs.bc_tab[i].defined) { // process only known bar codes
					chip_barcode b = chip_bcs.bc_tab[i];
					// The same context is queried again after each scan, so a lot added in the
					// meantime is found on the next pass.
					DatabaseContext context = new DatabaseContext(DatabaseConfig.db_connection_string);
					Lot l = context.Lots.FirstOrDefault(o => o.Lot_id == b.lot_number);
					while (l == null) { // lot does not exist
						GetUcDevice().UcLotScan.Show(LanguageResource.GetString("scan_missing_barcode").Replace("$", b.lot_number), () =>
						{
							last_click = DeviceClick.ok;
						});
						// The scan dialog's callback sets last_click to ok; a timeout leaves
						// last_click set to timeout.
						wait_user_click(180);
						// Cancel is checked before timeout, and both end the run as CANCELLED.
						if (GetUcDevice().UcLotScan.wasClickCancel) {
							throw new BreakRunException(LanguageResource.GetString("missing_lot_cancel"), DeviceStatus.CANCELLED);
						}
						if (last_click == DeviceClick.timeout) {
							GetUcDevice().UcLotScan.Hide();
							throw new BreakRunException(LanguageResource.GetString("missing_lot_timeout"), DeviceStatus.CANCELLED);
						}

						l = context.Lots.FirstOrDefault(o => o.Lot_id == b.lot_number);
					}
				}
			}
		}

        /// <summary>
        /// Repeats the manual lot entry dialog until every chip has a non-empty lot number, or the
        /// user cancels or the device resets or exits.
        /// </summary>
        private void TypeMissingLotCodes()
        {
            // Only Belnetor users may type missing lot numbers. Other users never get here with
            // empty lots, because BarCodeCheck needs four defined barcodes for them.
            if (UserCredentials.IsBelnetor() && chip_bcs.bc_tab.ToList().Any(b => b.lot_number == "")) {
                bool countDone = false;
	            while (!countDone) {

                    // The callback hides the panel and records ok or cancel as the click that
                    // wait_user_click waits for.
                    GetUcDevice().msiPanel1.TypeMissingLotCodes(chip_bcs.bc_tab, isOk: isOk =>
                    {
                        GetUcDevice().msiPanel1.Hide();
                        set_last_click(isOk ? DeviceClick.ok : DeviceClick.cancel);
                    });

                    wait_user_click();
                    // A reset or exit request counts as a cancel here as well.
                    if (last_click == DeviceClick.cancel || do_reset || exit_loop) throw new BreakRunException("Manual lot input was cancelled.", DeviceStatus.CANCELLED);
                    countDone = chip_bcs.bc_tab.ToList().All(b => b.lot_number != "");
                    if(!countDone)
                        GetUcDevice().Message.ShowOk(LanguageResource.GetString("please_enter_missing_lot_numbers"));
		        }
	        }
        }

        /// <summary>
        /// Collects chips whose lot has expired and builds a message listing their lots and
        /// positions.
        /// </summary>
        private void ExpiredLotsCheck()
        {
            System.Collections.Generic.List<chip_params> expiredChips = asp.chip_tab.ToList<chip_params>().FindAll(c => c.expired_chip);
            if (expiredChips == null || expiredChips.Count < 1) return;
            string msg = LanguageResource.GetString("expired_chips1");
            // Example: two expired chips from lot L1 at positions 2 and 4 list "L1, L1", then "2,
            // 4".
            msg += " " + String.Join(", ", expiredChips.ConvertAll<string>(c => c.lot_id).ToArray());
            msg += " " + LanguageResource.GetString("expired_chips_positions");
            msg += " " + String.Join(", ", expiredChips.ConvertAll<string>(c => (c.chip_position).ToString() ?? "").ToArray());
            msg += " " + LanguageResource.GetString("expired_chips2") + " ";
            // A Belnetor user may confirm the run with expired lots. Everyone else is always
            // stopped.
            if (UserCredentials.IsBelnetor())
            {
                // Only an ok click lets the run go on; any other click cancels it.
                GetUcDevice().Message.ShowBoth(msg + LanguageResource.GetString("expired_chips3"));
                if (last_click != DeviceClick.ok)
                    throw new BreakRunException("Expired lot, the assay was cancelled by the user.", DeviceStatus.CANCELLED);
            }
            else
            {
                throw new BreakRunException(msg + LanguageResource.GetString("expired_chips3_abort"), DeviceStatus.CANCELLED);
            }
        }

        /// <summary>
        /// OC and cleaning barcodes describe the whole cassette and are valid only at chip 1.
        /// </summary>
        private bool IsCassetteSampleType(chip_barcode b) => b.sample_type == e_sample_type.optical_check || b.sample_type == e_sample_type.cleaning;

        /// <summary>
        /// Validates the barcodes read: four chips present, no EC chips, cassette barcodes only at
        /// chip 1 and alone; other users also need four distinct defined barcodes.
        /// </summary>
        private void BarCodeCheck()
        {
            List<chip_barcode> chips_tab = this.chip_bcs.bc_tab.ToList();

            // Four chips
            if (chips_tab.Count(b => b.exists) < 4) {
                // Counts chips present, whether or not their barcode was read.
                throw new BreakRunException(LanguageResource.GetString("error_not_all_chips_found"), DeviceStatus.CANCELLED);
            }

			// NO EC BARCODE
			if (chips_tab.Any(b => b.sample_type == e_sample_type.electronic_control)) {
				// Any chip with the electronic control sample type cancels the run.
				throw new BreakRunException("EC runs are no longer supported.", DeviceStatus.CANCELLED);
			}

			// Skip(1) leaves positions 2 to 4; a cassette barcode there cancels the run.
			if (chip_bcs.bc_tab.Skip(1).ToList().Any(b => IsCassetteSampleType(b))) {
                throw new BreakRunException("OC/Cleaning barcode is in the wrong chip.", DeviceStatus.CANCELLED);
            }

            if (IsCassetteSampleType(chips_tab[0])) {
                // A cassette run is accepted only when positions 2 to 4 have no barcode; the later
                // count and uniqueness checks do not apply to it.
                if (chip_bcs.bc_tab.Skip(1).ToList().All(b => !b.defined)) {
                    return;
                } else {
                    throw new BreakRunException("OC/Cleaning cassette has barcodes is in the wrong chip position.", DeviceStatus.CANCELLED);
                }
            }

            // Belnetor users skip the count and uniqueness checks, so they may run with missing or
            // repeated barcodes.
            if (UserCredentials.IsBelnetor()) {
                return;
            }

            // Four barcodes
            if (chips_tab.Count(b => b.defined) != 4) {
                // Counts chips whose barcode was read; it must be exactly 4.
                throw new BreakRunException("Less than four barcodes found.", DeviceStatus.CANCELLED);
            }

            // All unique barcodes
            if (chips_tab.GroupBy(b => b.barcode).Count() != 4) {
                // Example: barcodes A, B, B, C form three groups, not four, so the run is
                // cancelled.
                throw new BreakRunException("Duplicate bar codes found.", DeviceStatus.CANCELLED);
            }
        }

        /// <summary>
        /// Rejects an optical check barcode anywhere but chip 1 as an ERROR, then looks up chip 1's
        /// lot when it is an optical check.
        /// </summary>
        void OCRunCheck()
		{
			if (chip_bcs.bc_tab.Skip(1).ToList().Any(b => (b.sample_type == e_sample_type.optical_check))) {
				throw new BreakRunException("OC barcode is in the wrong chip.", DeviceStatus.ERROR);
			}

			if (chip_bcs.bc_tab[0].sample_type == e_sample_type.optical_check) {
				var context = new DatabaseContext(DatabaseConfig.db_connection_string);
				Lot lot = context.Lots.FirstOrDefault(l => l.Lot_id == chip_bcs.bc_tab[0].lot_number);
            }
		}

		/// <summary>
		/// Finds chips that already ran as samples and cancels the run, listing their 1-based
		/// positions.
		/// </summary>
		private void UsedChipsCheck()
		{
			// Belnetor users, demo runs and the debug setting skip this check.
			if (UserCredentials.IsBelnetor() || IsDemoAssay() || Properties.Settings.Default.AllowDebugUsedChips) return;
			List<int> usedChips = new List<int>();
            // A chip whose last run started within the last five minutes is not counted as used,
            // so a run stopped just after starting can be repeated at once.
            DateTime timeLimit = DateTime.Now.AddMinutes(-5);
			var context = new DatabaseContext(DatabaseConfig.db_connection_string);
			for (int i = 0; i < chip_bcs.bc_tab.Length; i++) {
				// Only rows stored with the unknown sample type and a non-demo lot count as used
				// chips.
				Chip c = context.Chips.FirstOrDefault(d => d.Barcode == chip_bcs.bc_tab[i].barcode && d.Sample_type == (short)e_sample_type.unknown && d.Run_started < timeLimit && d.Lot_id != conclusion.demoLotId);
				if (c != null) {
					usedChips.Add(i + 1);
				}
			}
			// Example: used chips at positions 1 and 3 give a message with "1, 3" between the two
			// localized parts.
			if (usedChips.Count > 0) {
				throw new BreakRunException(LanguageResource.GetString("already_run11") + " " + string.Join(", ", usedChips) + " " + LanguageResource.GetString("already_run12"), DeviceStatus.CANCELLED);
			}
		}

		/// <summary>
		/// Reads the barcodes with a cancel button that stops the reading, then decodes them and
		/// marks the sealed positions.
		/// </summary>
		private void ReadBarCodes()
		{
			// The message does not block, so ReadBarcodes starts at once while the button stays
			// active.
			GetUcDevice().Message.WaitForClick = false;
			// The run_status guard stops repeated clicks from calling break_run again once
			// stopping has begun.
			var okClick = (Action)(() =>
			{
				if (run_status != DeviceAssayStatus.stopping)
				{
					break_run();
					GetUcDevice().Message.OkButtonText = LanguageResource.GetString("stopping");
					SetDeviceStatus(DeviceStatus.STOPPING);
				}
			});
			GetUcDevice().Message.ShowOk(LanguageResource.GetString("reading_barcodes"), okClick: okClick, okText: LanguageResource.GetString("cancel"));

			// read barcodes
			RunLog("reading barcodes");
			// A fresh barcode set for each run, so no value from an earlier run is kept.
			chip_bcs = new chip_barcodes();
			run_status = DeviceAssayStatus.running;
			InstrumentError e = instrument1.ReadBarcodes(chip_bcs);
			run_status = DeviceAssayStatus.idle;
			GetUcDevice().Message.Hide();
			// A user stop ends the run as STANDBY, without ejecting chips or showing a message.
			if (e == InstrumentError.Stopped)
				throw new BreakRunException("Barcode reading was stopped by user.", DeviceStatus.STANDBY);

			if (e != InstrumentError.Success) {
				throw new BreakRunException(LanguageResource.GetString("read_barcodes_failed") + " " + device_error(e, this.usbPortParams.name), DeviceStatus.ERROR);
			}

			// decode and check
			DecodeBarcodes();
			// Runs after decoding, on the decoded barcode data.
			SetSealedPositions();
		}

		/// <summary>
		/// Trims each barcode and decodes it; only a wrong length or an unknown sample type stops
		/// the run, and any other decode error is left in place.
		/// </summary>
		private void DecodeBarcodes()
		{
			chip_bcs.bc_tab.ToList().ForEach (b => {
				b.barcode = b.barcode.Trim ();
				chip_barcode.error e = b.decode (b.barcode);
				if (e == chip_barcode.error.wrong_string_length || e == chip_barcode.error.unknown_sample_type) {
					throw new BreakRunException ("Decoding barcodes failed.", DeviceStatus.ERROR);
				}
			});
		}

		/// <summary>
		/// Repeats the lid check while the lid is open, prompting the user each time; success
		/// returns, any other error stops the run as ERROR.
		/// </summary>
		private void LidCheck()
		{
			RunLog("checking lid");
			InstrumentError e;
			// Leaving the loop without success means a reset, exit or cancel ended the wait, which
			// cancels the run.
			do {
				e = instrument1.CheckLid();
				if (e == InstrumentError.Success) {
					return;
				} else if (e == InstrumentError.LidOpened) {
					GetUcDevice().Message.ShowBoth(LanguageResource.GetString("close_the_lid"));
				} else {
					throw new BreakRunException("Error while checking the lid: " + device_error(e, this.usbPortParams.name), DeviceStatus.ERROR);
				}
                // wait until error fixed
            } while (!do_reset && !exit_loop && last_click != DeviceClick.cancel);
			throw new BreakRunException("Lid check cancelled.", DeviceStatus.CANCELLED);
		}

		/// <summary>
		/// New parameter tables for each run, so values from an earlier run are not kept.
		/// </summary>
		private void InitDatabaseVariables()
		{
			asp = new assay_params();
		}

		/// <summary>
		/// Shows the insert-chips prompt with its image; a cancel, reset or exit returns the device
		/// to STANDBY.
		/// </summary>
		private void InsertChipsMessage()
		{
			GetUcDevice().Message.MessageImage = Properties.Resources.insert_chips;

			GetUcDevice().Message.ShowBoth(LanguageResource.GetString("insert_chips_4"));
			if (do_reset || exit_loop || last_click == DeviceClick.cancel) {
				throw new BreakRunException("Insert chips cancelled.", DeviceStatus.STANDBY);
			}
		}

		private void PreQCStatusCheck()
		{
		}

		/// <summary>
		/// The placeholder user name means nobody is logged in, which cancels the run.
		/// </summary>
		private void LoggedInCheck()
		{
			if (UserCredentials.userName == UserCredentials.unknown_user_name) {
				GetUcDevice().Message.ShowOk(LanguageResource.GetString("please_log_in_first"));
				throw new BreakRunException("Run cancelled, nobody was logged in.", DeviceStatus.CANCELLED);
			}
		}

		/// <summary>
		/// Removes the Tb leakage from each Eu signal, using the Tb signal of the same chip and
		/// cycle scaled by the leak ratio and the flash count ratio.
		/// </summary>
		void CorrectTbLeak(List<result> list)
		{
			// The instrument's leakage value is divided by 65535 to give the ratio.
			double leakRatio = instrument1.LeakageTbEu / 65535.0;
			double flashcount_tb = instrument1.FlashCount[0];
			double flashcount_eu = instrument1.FlashCount[1];
			RunLog("Eu/Tb correction. Leak ratio: " + leakRatio + ", FC Tb: " + flashcount_tb + ", FC Eu: " + flashcount_eu);
			double original = 0;
			for (int i = 0; i < list.Count; i++) {
				if (list[i].label_name == "Eu") {
					// Every Eu result needs a Tb result for its chip and cycle, or the correction
					// throws and result handling fails.
					result tb = list.Find(r => r.chip == list[i].chip && r.cycle == list[i].cycle && r.label_name == "Tb");
					if (tb == null) throw new Exception("Tb/Eu leak correction failed, Tb not found.");
					original = list[i].signal;
					// Example: Eu 1000, Tb 20000, ratio 0.01, equal flash counts: 1000 − 0.01 ×
					// 20000 = 800. A result under 1 is set to 1.
					list[i].signal = Math.Round(Math.Max(1, Math.Round((list[i].signal - leakRatio * tb.signal * flashcount_eu / flashcount_tb))));
					RunLog(list[i].cycle + ": " + original + " -> " + list[i].signal);
				}
			}
		}

        /// <summary>
        /// Same correction as CorrectTbLeak with the ratio and flash counts passed in and logging
        /// through the callback, so it runs without an instrument.
        /// </summary>
        public static void CorrectTbLeakDebug(List<result> list, double leakRatio, double flashcount_tb, double flashcount_eu, Action<string> logWriteLine)
        {
            double original = 0;
            logWriteLine("Eu/Tb correction. Leak ratio: " + leakRatio + ", FC Tb: " + flashcount_tb + ", FC Eu: " + flashcount_eu);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].label_name == "Eu")
                {
                    result tb = list.Find(r => r.chip == list[i].chip && r.cycle == list[i].cycle && r.label_name == "Tb");
                    if (tb == null) throw new Exception("Tb/Eu leak correction failed, Tb not found.");
                    original = list[i].signal;
                    list[i].signal = Math.Round(Math.Max(1, Math.Round((list[i].signal - leakRatio * tb.signal * flashcount_eu / flashcount_tb))));
                    logWriteLine(list[i].cycle + ": " + original + " -> " + list[i].signal);
                }
            }
        }

        /// <summary>
        /// Opens a SQL CE connection beside a data context, and for each Chip_data row of one lot
        /// fetches cycle and signal rows ordered by cycle and label.
        /// </summary>
        public static void Main()
        {
            var connection = new SqlCeConnection(DatabaseConfig.db_connection_string);
            connection.Open();
            var d = DatabaseConfig.GetNewContext();
            d.Chip_datas.Where(a => a.Lot_id == "01009").ToList().ForEach(b =>
            {
                var resultList = new DataTable();
                var res = d.Assay_run_datas.Where(ard => ard.Data_id == b.Chip_result_id).OrderBy(s => s.Cycle).OrderBy(s => s.Lab).Select(s => resultList.Rows.Add(s.Cycle, s.Signal));
                DataTable resultList2 = new DataTable();
                // The query takes the chip's result id through the @data_id parameter, which is
                // bound below.
                var adapter = new SqlCeDataAdapter("SELECT " +
                                             "assay_run_data.Cycle," +
                                             "assay_run_data.Signal" +
                                             " FROM assay_run_data " +
                                             "WHERE assay_run_data.data_id = @data_id ORDER BY assay_run_data.Cycle, assay_run_data.Lab", connection);
                adapter.SelectCommand.Parameters.AddWithValue("@data_id", b.Chip_result_id.ToString());
                adapter.Fill(resultList2);
                string sig = "";
                int currentCycle = -1;
                // Builds a pipe-separated string from the rows, writing a cycle value only when it
                // differs from the previous row's.
                foreach (DataRow s in resultList.Rows)
                {
                    for (int i = 0; i < s.ItemArray.Length; i++)
                    {
                        // Example: rows (1,10), (1,20), (2,30) give "1|10|20|2|30|".
                        if (i != 0 || i == 0 && currentCycle != (int)s[0])
                            sig += s[i].ToString() + "|";
                    }
                    currentCycle = (int)s[0];
                }
            });
        }
    }
}
