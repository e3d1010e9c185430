/*
 * Runs one measuring instrument on its own worker thread. Other threads post work with the
 * queue_call overloads, and run() takes one func_call at a time from a locked queue and executes
 * it, while the shared flags idle, do_reset and exit_loop tie the two sides together. The main
 * path, run_assay_sequence_instrument, checks login and control-run status, reads and decodes chip
 * barcodes, and validates lots, analytes, assays and expiry against the database. It then hands
 * the assay tree to assay_thread and polls until that thread stops. User answers arrive in
 * last_click through set_last_click, which wakes wait_user_click on the worker; standby, cleaning,
 * sled, parameter and test-data calls share the instrument created by set_ftdi.
 */
using System;
using Belnetor.GenomEraCDX;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using measure.conclusions;
using measure.Database;
using measure.Localisation;
using Crownwood.DotNetMagic.Controls;

namespace measure
{
	/// <summary>
	/// Summary description for device.
	/// </summary>
	public class device: IDevice
	{
		public enum config
		{
			com_port_timeout_sec=15
		}

		// other user controls
        public ucManualSampleIDInfo msi;
        public ucRunningAssay3 ras;
        public ucDeviceMessage message;
        public ucLotDataParameter ucLotScan;
        public ControlRunStatus controlRunStatus;
		public lot lotti;
		public analyte anal;
		public assay assay_obj;
        protected assay_run assay_run_obj;
		private db_device db_device1;
		private user user_obj;
		/// <summary>
		/// Pending work for the device thread. Every access locks on the queue object itself,
		/// because queue_call runs on caller threads while run() dequeues on the worker.
		/// </summary>
		private Queue<func_call> func_call_queue = new Queue<func_call>();
		private static object handleResultLock = new object();
		private Thread thread1;
		private assay_thread assay_thread1;
		private LogMonitor log_monitor1;
        /// <summary>
        /// Auto-reset event: each Set from set_last_click releases one WaitOne in wait_user_click
        /// and then resets, so a single click wakes the waiter only once.
        /// </summary>
        private EventWaitHandle click_event;
		public string run_number;
		public string report_file_name;
		public string operator_name;
		public bool service_mode;
		/// <summary>
		/// Set only by exit(). It ends the run() loop after the current call, and wait_user_click
		/// and the chip, lid and cancel checks of the assay sequence return early when it is set.
		/// </summary>
		protected bool exit_loop;
		/// <summary>
		/// Raised when the queue is cleared by a reset call, by clear_call_queue or by exit.
		/// Waiting loops and the checks after each prompt in the assay sequence return as soon as
		/// they see it.
		/// </summary>
		protected bool do_reset;
        /// <summary>
        /// Filled from the control-run status by get_qc_passed_days at the start of each assay
        /// sequence. It then decides whether runs other than the EC itself may start (ec_passed)
        /// and whether EC and normal runs may start (oc_passed).
        /// </summary>
        protected bool ec_passed;
        protected bool oc_passed;
        /// <summary>
        /// True between queued calls and while a call waits in wait_user_click; is_idle hands the
        /// value to other threads.
        /// </summary>
        protected bool idle = true;
        protected bool show_ras_after_msi;
        /// <summary>
        /// Becomes true only after a standby assay finishes successfully. Until then, every assay
        /// sequence that reaches its end starts a standby run.
        /// </summary>
        protected bool standby_run_done;
        /// <summary>
        /// True only when the last assay sequence reached result handling and the assay thread
        /// reported error code ok.
        /// </summary>
        protected bool lastRunOk=false;
		public DateTime run_started;
		public DateTime time_mark;
		public double remaining_time;
		/// <summary>
		/// Expected run length in seconds, set by init_remaining_time. Together with time_mark it
		/// yields the countdown in remaining_assay_time_s.
		/// </summary>
		private double estimated_time;
		public conclusions.conclusion conclusion1;
		/// <summary>
		/// Barcode table of the current rack. It is replaced at the start of each assay sequence
		/// and each cleaning run, and decoding, optical-check relabelling and the demo step all
		/// change it in place.
		/// </summary>
		public chip_barcodes chip_bcs;
		/// <summary>
		/// Per-chip run parameters of the current run. Both the sample-info screen and the checks
		/// read and write it, and add_test_data_to_db replaces it with a one-slot table.
		/// </summary>
		public assay_params asp;
        /// <summary>
        /// Kind of run in progress. It is set from the queued parameter and can be switched to oc
        /// or cleaning once the barcodes have been decoded.
        /// </summary>
        private assay_start_type assay_start_type1;
		private chip chip_obj; 
		private node assay_tree;
		/// <summary>
		/// Run state shown by the interrupt button. It is set to running when an assay starts, to
		/// stopping by break_run, and to idle after an exception.
		/// </summary>
		public DeviceAssayStatus run_status;
		/// <summary>
		/// Either the real InstrumentServer or the simulator. It stays null until set_ftdi, so
		/// is_connected and port_active report false before that.
		/// </summary>
		public InstrumentInterface instrument1;
        /// <summary>
        /// Port parameters from set_ftdi. Logging and messages read its serial number and name from
        /// here.
        /// </summary>
        public usb_port_params p;
		/// <summary>
		/// Temperature figure captured from instrument log text by CheckForTemperatureErrors. For
		/// the chassis it is the excess over the target, for other heaters the reported value. It
		/// is 0 when nothing was captured and NaN when parsing failed.
		/// </summary>
		public double heaterErrorInC;
        /// <summary>
        /// Result of the latest direct instrument call in the quick EC/OC tests or RunAssay. After
        /// a run it decides whether the remove-chips-after-error message is shown.
        /// </summary>
        InstrumentError device_error1;
		HeatingMonitor heatingMonitor;
		private ftdi ftdi1;
		private UInt32 previousSessionKey;   //previous session key for reconnect to instrument
		/// <summary>
		/// Chassis temperature in °C read just before a standby run. It is NaN until the first
		/// standby.
		/// </summary>
		private double preStandbyTemperature = Double.NaN;
		/// <summary>
		/// Seconds the sample-info screen may stay open during a run before its contents are taken
		/// without a click; 600 s is ten minutes.
		/// </summary>
		private const int msi_timeout_s = 600;
		/// <summary>
		/// Latest user answer. wait_user_click resets it to none before waiting, and prompt callers
		/// read it right after the prompt returns.
		/// </summary>
		public DeviceClick last_click = DeviceClick.none;
        /// <summary>
        /// Index of this device. It names the worker thread, selects the tab page and serves as the
        /// simulated serial number.
        /// </summary>
        public readonly int n_device;
		public text_report text_report1; // text report object
		internal top_level_object tlo1;
		public List<string> report_file_list;  // list of generated report, graph and raw data files
        /// <summary>
        /// Which heater the last parsed temperature error came from: Unknown after a parse failure,
        /// None after ResetHeaterErrorInfo.
        /// </summary>
        public ExceptionGeneratedHeater exceptionGeneratedHeater = ExceptionGeneratedHeater.None;

        /// <summary>
        /// Markers searched for in instrument log messages by CheckForTemperatureErrors. Each is "
        /// ( " followed by an error code written in lowercase hex and a colon, and the text before
        /// the marker carries the reported temperature.
        /// </summary>
        private static readonly string chassisErrorString = " ( " + 0x7027.ToString("x") + ":";
        private static readonly string heaterErrorString = " ( " + 0x7018.ToString("x") + ":";


		/// <summary>
		/// Kinds of run: normal sample runs, electronic check (ec), optical check (oc) and
		/// cleaning. The value decides which checks run_assay_sequence_instrument applies and which
		/// quick tests handle_run_assay_instrument performs.
		/// </summary>
		public enum assay_start_type
		{
			normal,
			ec,
			oc,
			cleaning,
		}

		/// <summary>
		/// Creates the database-backed helpers for this device. The instrument itself is created
		/// later by set_ftdi, so instrument1 stays null and is_connected reports false until then.
		/// </summary>
		public device(top_level_object p_god, int p_n_device)
		{
		    tlo1 = p_god;
            n_device = p_n_device;
			assay_thread1 = new assay_thread(this, tlo1);
            click_event = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
			lotti = new lot(DatabaseConfig.db_connection_string);
			anal = new analyte(DatabaseConfig.db_connection_string);
			assay_obj = new assay(DatabaseConfig.db_connection_string, tlo1);
			assay_run_obj = new assay_run();
            db_device1 = new db_device(tlo1);
			user_obj = new user(tlo1);
			chip_obj = new chip(tlo1);
			text_report1 = new text_report(tlo1);
			conclusion1 = new conclusions.conclusion(this);
		}

		/// <summary>
		/// Starts the worker that runs run(). Queued calls use message, ras and the other UI
		/// control fields, so those need to be assigned before work is queued.
		/// </summary>
		public void start_thread()
		{
			thread1 = new Thread(run); //create a new thread 
			thread1.Start(); //start the new thread   
		}

		/// <summary>
		/// False before start_thread has been called and after run() has returned, which happens
		/// once exit_loop is set.
		/// </summary>
		public bool thread_is_running()
		{
            if (thread1 == null)
            {
                return false;
            }
			if(thread1.IsAlive)
			{
				return true;
			}	
			return false;
		}

		/// <summary>
		/// Only reports that an instrument object exists. port_active additionally asks the
		/// instrument whether its link is up.
		/// </summary>
		public bool is_connected()
		{
			if(instrument1 != null)
			{
				return true;
			}
			return false;
		}

        // fix measuring parameters
		public class MeasParamFix
		{
			/// <summary>
			/// Construction loads the instrument's stored parameters, sets all three flash counts
			/// to 100 and the Tb-to-Eu leakage value to zero, then saves them. get_parameters shows
			/// that leakage as a share of 65535, so zero means no Tb signal is subtracted.
			/// </summary>
			public MeasParamFix(InstrumentServer instrument)
			{
				instrument.LoadParameters();
				instrument.Parameters.FlashCount[0] = 100;
				instrument.Parameters.FlashCount[1] = 100;
				instrument.Parameters.FlashCount[2] = 100;
				instrument.Parameters.LeakageTbEu = 0;
				instrument.SaveParameters();
			}
		}

		private void fix_measpos(InstrumentServer myInstrument)
		{
            // obsolete
		}

        // fix heater parameters
		public class HeaterParamFix
		{
			/// <summary>
			/// Construction loads the instrument's parameters, replaces entries 0 to 5 of
			/// HeaterParamA, HeaterParamB and HeaterParamC with fixed values, and saves. Loading
			/// first means the save starts from the instrument's current parameter set.
			/// </summary>
			public HeaterParamFix(InstrumentServer instrument)
			{
				instrument.LoadParameters();
				instrument.Parameters.HeaterParamA[0] = 6496;
				instrument.Parameters.HeaterParamA[1] = 6652;
				instrument.Parameters.HeaterParamA[2] = 4232;
				instrument.Parameters.HeaterParamA[3] = 4216;
				instrument.Parameters.HeaterParamA[4] = 4269;
				instrument.Parameters.HeaterParamA[5] = 5163;
				instrument.Parameters.HeaterParamB[0] = 19068;
				instrument.Parameters.HeaterParamB[1] = 19959;
				instrument.Parameters.HeaterParamB[2] = 9964;
				instrument.Parameters.HeaterParamB[3] = 9898;
				instrument.Parameters.HeaterParamB[4] = 10123;
				instrument.Parameters.HeaterParamB[5] = 3959;
				instrument.Parameters.HeaterParamC[0] = 5975;
				instrument.Parameters.HeaterParamC[1] = 6132;
				instrument.Parameters.HeaterParamC[2] = 4228;
				instrument.Parameters.HeaterParamC[3] = 4228;
				instrument.Parameters.HeaterParamC[4] = 4266;
				instrument.Parameters.HeaterParamC[5] = 5160;
				instrument.SaveParameters();
			}
		}

        /// <summary>
        /// Each of the three logging helpers catches its own exception and sends it to the
        /// application error log, so LogGeneralData still attempts every line when one of them
        /// fails.
        /// </summary>
        private void LogAssayCount()
        {
            try
            {
                // p is read here, so this line throws inside the try (and only the error is
                // logged) if set_ftdi has not supplied the port parameters yet.
                RunLog("Assay run count for " + p.instrument_serial_number + ": " + assay_run.GetTestAssayCount(p.instrument_serial_number).ToString());
            }
            catch (Exception ex)
            {
                tlo1.log.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        private void LogApplicationVersion()
        {
            try
            {
                RunLog("Application version: " + System.Windows.Forms.Application.ProductVersion);
            }
            catch (Exception ex)
            {
                tlo1.log.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        private void LogEmbeddedVersion()
        {
            try
            {
                // The embedded version is written as the interface version, a dot, then the
                // implementation version. instrument1 is cast to InstrumentServer to reach Device,
                // and a failed cast is logged rather than thrown.
                RunLog("Embedded software version: " + ((InstrumentServer)instrument1).Device.GetInterfaceVersion().ToString() + "." + ((InstrumentServer)instrument1).Device.GetImplementationVersion().ToString());
            }
            catch (Exception ex)
            {
                tlo1.log.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes the run count, application version and embedded version to the protocol at the
        /// start of each assay sequence.
        /// </summary>
        public void LogGeneralData()
        {
            LogAssayCount();
            LogApplicationVersion();
            LogEmbeddedVersion();
        }

        private void check_instrument()
        {
        }

        //run in the new thread
        private void run()
		{
			// The thread name carries the device index so log output from different devices can be
			// told apart.
			Thread.CurrentThread.Name = "device " + n_device;
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");

			// t counts loop passes. When no call is waiting, every tenth pass outside service mode
			// runs check_instrument, and each idle pass sleeps 100 ms, so that check comes about
			// once a second.
			int t = 0;
			while (!exit_loop)
			{
				t++;
				try
				{
					func_call call1 = null; //declare a new func_call class 
					lock (func_call_queue)
					{
						if (func_call_queue.Count > 0)
						{
							// At most one call is taken per pass, and it is executed outside the
							// lock, so callers can enqueue new work while a long call such as an
							// assay sequence is still running.
							call1 = func_call_queue.Dequeue();
						}
					}
					if (call1 != null)//if the queue was not empty, and we pulled out a func_call class
					{
						// idle is false only while a call executes, apart from the time that call
						// spends in wait_user_click, which sets it back to true.
						idle = false;
						call1.call(this);
						idle = true;
					}
					else
					{
						if (!exit_loop)  //if exit_loop is false, which it should be
						{
                            if (!service_mode && t % 10 == 0)
                            {
                                check_instrument();
                            }
							Thread.Sleep(100);
						}
					}
				}
				catch (Exception ex)
				{
					// An exception from a call is shown and logged, and the loop then moves on to
					// the next queued call instead of ending the thread.
					message.ShowOk(LanguageResource.GetString("exception"));
					RunLogError("Exception in device thread: \r\n" + ex.Message + "\r\n" + ex.StackTrace);
				}
			}
			// Reached only after exit_loop ends the loop. The worker disposes the instrument and
			// closes the chip object itself, after the last call has finished.
			if (instrument1 != null)
			{
				instrument1.Dispose();
			}
			chip_obj.close();
		}

		/// <summary>
		/// Wraps any delegate, so arbitrary work can run on the device thread in first-in,
		/// first-out order alongside the enumerated calls.
		/// </summary>
		public void queue_call(Action a)
		{
			lock (func_call_queue)
			{
                func_call_queue.Enqueue(new func_call(a)); //add a new func_call class to the queue (containing the delegate to method a)
			}
		}

		/// <summary>
		/// With reset true, pending calls are discarded and do_reset is raised before the new call
		/// is queued. A running prompt or wait therefore sees the reset and returns early. Both
		/// steps happen under the lock, so no other caller can slip a call in between them.
		/// </summary>
		public void queue_call(func_call.e_function func, object param, bool reset)
		{
			lock (func_call_queue)
			{
				if (reset)
				{
					func_call_queue.Clear();
					do_reset = true;
				}
				func_call func_call1 = new func_call(func, param, reset);
				func_call_queue.Enqueue(func_call1);
			}
		}

        /// <summary>
        /// Shorthand for a call that does not reset the queue.
        /// </summary>
        public void queue_call(func_call.e_function function, object param)
        {
            queue_call(function, param, false);
        }

        /// <summary>
        /// Shorthand for a call with no parameter that does not reset the queue.
        /// </summary>
        public void queue_call(func_call.e_function function)
        {
            queue_call(function, null, false);
        }

		/// <summary>
		/// Drops all pending calls and raises do_reset under the same lock used by the queue_call
		/// overloads.
		/// </summary>
		private void clear_call_queue()
		{
			lock(func_call_queue)
			{
				func_call_queue.Clear();
				do_reset = true;
			}
		}

		/// <summary>
		/// An instrument that is null or answers Disconnected counts as inactive. Any other answer
		/// from CheckConnection, including other errors, counts as active.
		/// </summary>
		public bool port_active()
		{
            if (instrument1 == null)
            {
                return false;
            }
            if (instrument1.CheckConnection() == InstrumentError.Disconnected)
            {
                return false;
            }
            return true;
		}

		public bool is_idle()
		{
			return idle;
		}

		public bool is_assay_running()
		{
			if(run_status == DeviceAssayStatus.running)
			{
				return true;
			}
			return false;
		}

		//Method for a func_call to perform.  This func_call can be started by sending device.exit to the func_call queue
		public void exit(object param)
		{
			do_reset = true;
			exit_loop = true;
			break_run();
		}

		/// <summary>
		/// Closes the FTDI port if one was set, so other programs can open it.
		/// </summary>
		public void close_usb_device(object param)
		{
			if(ftdi1 != null)
			{
				ftdi1.close();  //Close the ftdi port for access by other programs
			}
		}

		/// <summary>
		/// Runs the conclusion test of the test class on this device's thread.
		/// </summary>
		public void test(object param)
		{
			test test1 = new test(tlo1, this);
			test1.conclusion_test();
		}

		/// <summary>
		/// The simulate_hw application setting chooses the simulator, whose serial number is the
		/// device index. Otherwise a real InstrumentServer opens over the FTDI port and reuses
		/// previousSessionKey. In both cases log_monitor1 is attached afterwards.
		/// </summary>
		private void create_instrument()
		{
			if (System.Configuration.ConfigurationSettings.AppSettings["simulate_hw"] == "1")
			{
				instrument1 = new sim_InstrumentServer(tlo1.log);
				((sim_InstrumentServer)instrument1).set_serial_number((uint)n_device);
			}
			else
			{
				instrument1 = new InstrumentServer(ftdi1, tlo1.log, previousSessionKey);
			}
			instrument1.LogMonitor = log_monitor1;
		}

		/// <summary>
		/// Stores the port parameters in p, closes any previously used FTDI port and builds a new
		/// instrument over the new one. The parameter must be a usb_port_params.
		/// </summary>
		public void set_ftdi(object param)
		{
			p = (usb_port_params)param;
			if (ftdi1 != null)
			{
				ftdi1.close();
			}
			ftdi1 = p.ftdi1;
			create_instrument();
		}

		/// <summary>
		/// Asks the instrument to stop and marks the status stopping so the interrupt button
		/// updates. With no instrument it does nothing. The cancel buttons of the barcode-reading
		/// messages and exit() call it.
		/// </summary>
		public void break_run()
		{
			if (instrument1 != null)
			{
				instrument1.Stop();
				run_status = DeviceAssayStatus.stopping;
				ras.update_interrupt_button(run_status);
			}
		}

		/// <summary>
		/// Writes the raw command string to the FTDI port and echoes it to the protocol. The
		/// parameter must be a string, and a port must have been set.
		/// </summary>
		public void send_command(object param)
		{
			string command = (string)param;
			ftdi1.write(command);
			GetUcDevice().AddProtocolLine(command);
		}

		/// <summary>
		/// Adds the timestamped line, marked as an error, to the device protocol and writes the
		/// message to the application error log, tagged with the serial number or "NULL" before
		/// set_ftdi.
		/// </summary>
		public void RunLogError(string msg)
		{
			GetUcDevice().AddProtocolLine(System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss ") + "[PC] ERROR: " + msg);
			tlo1.log.Error(msg, (p != null && p.instrument_serial_number != null) ? p.instrument_serial_number : "NULL");
		}

		/// <summary>
		/// Same as RunLogError, but at info level and without the ERROR marker.
		/// </summary>
		public void RunLog(string msg)
		{
			GetUcDevice().AddProtocolLine(System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss ") + "[PC] " + msg);
			tlo1.log.Info(msg, (p != null && p.instrument_serial_number != null) ? p.instrument_serial_number : "NULL");
		}

		/// <summary>
		/// Called from UI threads. The answer is stored before the event is signalled, so the woken
		/// waiter reads the new value.
		/// </summary>
		public void set_last_click(DeviceClick cl)
		{
			last_click = cl;
			click_event.Set();
		}

		/// <summary>
		/// Blocks the device thread until a non-none answer arrives. last_click is cleared first so
		/// an earlier click is not taken as the answer. The loop wakes at least once a second to
		/// poll do_reset, exit_loop and service_mode, and returns on any of them with last_click
		/// still none.
		/// </summary>
		public void wait_user_click()
		{
			idle = true;
			last_click = DeviceClick.none;
			while (last_click == DeviceClick.none)
			{
				click_event.WaitOne(1000, false);
				if (do_reset || exit_loop)
				{
					idle = false;
					return;
				}
				if (service_mode)
				{
					idle = false;
					return;
				}
			}
		}

		/// <summary>
		/// Same wait with an upper limit. The elapsed time is checked after each wake, so with a 10
		/// s limit the timeout is noticed on the first wake after 10 s and the wait can last about
		/// 11 s. Reset, exit and service mode are checked before the timeout, and a timeout leaves
		/// DeviceClick.timeout in last_click.
		/// </summary>
		public void wait_user_click(int timeoutInSeconds)
		{
			idle = true;
			last_click = DeviceClick.none;
			DateTime start_time = System.DateTime.Now;
			bool timed_out = false;
			while (last_click == DeviceClick.none)
			{
				click_event.WaitOne(1000, false);
				timed_out = (System.DateTime.Now - start_time).TotalSeconds > timeoutInSeconds;
				if (do_reset || exit_loop)
				{
					idle = false;
					return;
				}
				if (service_mode)
				{
					idle = false;
					return;
				}
				if (timed_out)
				{
					last_click = DeviceClick.timeout;
					return;
				}
			}
		}

		private void hide_panels()
		{
		}

		/// <summary>
		/// Appends the current time, the label and the seconds since t0 to a hang-debug file named
		/// after the serial number in the current directory. t0 is passed by value, so resetting it
		/// on the last line does not reach the caller, and every mark of one run measures from the
		/// run's start. For example, a mark 2.5 s in ends with 2.500.
		/// </summary>
		private void MarkTime(string comment, DateTime t0)
		{
			string ts = System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff [") + comment + "] " + (System.DateTime.Now - t0).TotalSeconds.ToString("f3") + "\r\n";
			System.IO.File.AppendAllText("hang-debug-" + instrument1.SerialNumber.ToString() + ".log", ts);
			t0 = System.DateTime.Now;
		}

		/// <summary>
		/// Wraps the assay sequence. If the sequence left the status ERROR, the protocol log is
		/// zipped to the error folder; if it left IDLE, it is zipped to the run-log folder. In
		/// every case the status is then set to STANDBY.
		/// </summary>
		public void RunAssayAndWriteLogFile(object param)
		{
			run_assay_sequence_instrument(param);
            if(GetDeviceStatus() == DeviceStatus.ERROR)
            {
                GetUcDevice().ZipLogFile(directories.error_log_path);
            }
            if (GetDeviceStatus() == DeviceStatus.IDLE)
            {
                GetUcDevice().ZipLogFile(directories.assay_run_log_path);
            }
		    SetDeviceStatus(DeviceStatus.STANDBY);
		}

        //run assay
		public void run_assay_sequence_instrument(object param)
		{
			// The whole sequence runs inside one try. An exception marks ERROR, logs the stack,
			// shows a generic message and sets run_status to idle. Each early return leaves the
			// status it set (CANCELLED, ERROR or STANDBY) for RunAssayAndWriteLogFile to act on.
			try
			{
			    // Cleared first so only a run that reaches result handling without error can set
			    // it true again.
			    lastRunOk = false;

				DateTime t0 = System.DateTime.Now;
				RunLog("Run button pressed.");
                SetDeviceStatus(DeviceStatus.RUNNING);
				MarkTime("LOG GENERAL DATA", t0);
				LogGeneralData();


                // The queued parameter must be an assay_start_type. run_ec and run_oc pass ec and
                // oc.
                this.assay_start_type1 = (device.assay_start_type)param;
                MarkTime("LOGIN CHECK", t0);

                // The unknown user name means nobody is logged in, and the run is cancelled before
                // any hardware is touched.
                operator_name = UserCredentials.userName.ToString();
                if(operator_name == UserCredentials.unknown_user_name)
                {
                    SetDeviceStatus(DeviceStatus.CANCELLED);
                    RunLog("Run cancelled, nobody was logged in.");
					message.ShowOk(LanguageResource.GetString("please_log_in_first"));
					return;
                }

                MarkTime("INIT", t0);
				MarkTime("QC PASSED CHECK", t0);

                // check if ec and oc pass timed out

                int qc_passed_last;
                int qc_passed_next;
                bool qc_valid;
                bool qc_passed;
				
                // Sets the ec_passed and oc_passed fields plus local QC data. A failed EC returns
                // early and leaves oc_passed at its default of true, and without an instrument, p
                // or name all defaults remain: EC and OC passed, QC not passed.
                get_qc_passed_days(out qc_passed_last, out qc_passed_next, out ec_passed, out oc_passed, out qc_valid, out qc_passed);
                
                // Stays true unless check_qc_passed_initial finds the QC overdue or failed. A
                // false value later forces the sample-info screen and switches off barcode use.
                bool initial_qc_passed = true;

                MarkTime("QC PASSED INITIAL CHECK", t0);

				// Only normal runs are held to the periodic QC here. A false result means the user
				// did not confirm the overdue-QC prompt.
				if(this.assay_start_type1 == device.assay_start_type.normal)
				{
                    if (!check_qc_passed_initial(out initial_qc_passed, qc_passed))
                    {
                        SetDeviceStatus(DeviceStatus.CANCELLED);
                        RunLog("Run cancelled, QC not passed.");
						return;
					}
				}


				MarkTime("INIT CHIPS", t0);

				// Fresh barcode and parameter tables for this rack; all following steps fill them
				// in place.
				this.chip_bcs = new chip_barcodes();
				this.asp = new assay_params();

				//Initialize the chip barcode list, and show the message instructing the user to insert the chips
				if (this.assay_start_type1 != device.assay_start_type.ec)
				{
                    // Every run other than the EC itself needs a passed EC.
                    if (!ec_passed)
                    {
                        SetDeviceStatus(DeviceStatus.CANCELLED);
                        RunLog("Run cancelled, EC required.");
						string msg = LanguageResource.GetString("tab_next_ec4") + " " + instrument1.Name + " " + LanguageResource.GetString("tab_next_ec5");
						message.ShowOk(msg);
                        SetDeviceStatus(DeviceStatus.STANDBY);
						return;
					}
				}

				MarkTime("NO EC", t0);

				if (this.assay_start_type1 == device.assay_start_type.ec)
				{
                    // An EC run in turn needs a passed OC.
                    if (!oc_passed)
                    {
                        SetDeviceStatus(DeviceStatus.CANCELLED);
                        RunLog("EC run cancelled, OC required.");
						string msg = LanguageResource.GetString("tab_next_oc4") + " " + instrument1.Name + " " + LanguageResource.GetString("tab_next_oc5");
						message.ShowOk(msg);
                        SetDeviceStatus(DeviceStatus.STANDBY);
						return;
					}
				}

				MarkTime("INSERT CHIPS", t0);

				if (this.assay_start_type1 == device.assay_start_type.normal ||
					this.assay_start_type1 == device.assay_start_type.oc)
				{
                    // Normal and OC runs ask the user to insert chips. EC runs skip this prompt
                    // because the EC branch below refuses a rack that holds chips.
                    message.MessageImage = Properties.Resources.insert_chips;
					message.ShowBoth(LanguageResource.GetString("insert_chips_4"));
					// The answer to the prompt arrives in last_click. Cancel, a reset or exit ends
					// the sequence here.
					if (do_reset || exit_loop || last_click == DeviceClick.cancel)
					{
                        SetDeviceStatus(DeviceStatus.STANDBY);
						return;
					}
				}

				MarkTime("LID CHECK", t0);

				//If the user clicked ok, check if the instrument lid is closed 
                InstrumentError instrument_error;
                RunLog("checking lid");

				// Repeats until the lid reads closed. An open lid shows a prompt and checks again,
				// any other error ends the run with ERROR, and cancel, reset or exit leaves with
				// CANCELLED.
				while(true)
				{
					instrument_error = instrument1.CheckLid();
					if (instrument_error == InstrumentError.Success)
					{
						break;
					}
					if (instrument_error == InstrumentError.LidOpened)
					{
						message.ShowBoth(LanguageResource.GetString("close_the_lid"));
					}
					else
					{
                        SetDeviceStatus(DeviceStatus.ERROR);
                        RunLogError("Error while checking the lid: " + instrument_error.ToString());

                        message.ShowOk(device_error(instrument_error, p.name));
						return;
					}
					if (do_reset || exit_loop || last_click == DeviceClick.cancel)
					{
                        SetDeviceStatus(DeviceStatus.CANCELLED);
						return;
					}
				}

				MarkTime("INIT BARCODE", t0);

				//If the lid is closed, read the barcodes
				bool ecstart = (this.assay_start_type1 == device.assay_start_type.ec);
				// The reading message is shown with WaitForClick off and a cancel button that
				// calls break_run, and it is hidden once ReadBarcodes returns.
				message.WaitForClick = false;
				message.ShowOk(
                ecstart ? LanguageResource.GetString("reading_barcodes_ec") : LanguageResource.GetString("reading_barcodes"),
					new System.Action(()=>break_run()),
					LanguageResource.GetString("cancel")
				);
				
				//Initialize the barcode list to strings do they won't be null	 
				for (int chip_i1 = 0; chip_i1 < tlo1.db1.conf.rack_size; chip_i1++)
				{
                    // Every slot starts with an empty, undefined barcode, so a slot the reader
                    // does not fill stays marked undefined for the checks below.
                    string barcode = "";
                    this.chip_bcs.bc_tab[chip_i1].barcode = barcode;
					this.chip_bcs.bc_tab[chip_i1].defined = false;
				}
                RunLog("reading barcodes");

				//Try to read the barcodes
				instrument_error = instrument1.ReadBarcodes(chip_bcs);

				//If the barcode reading was unsuccessful, give an error message, and stop the run
				message.Hide();

				// Any read error ends the run with the instrument's own message appended; nothing
				// has been ejected at this point.
				if (instrument_error != InstrumentError.Success)
				{
                    SetDeviceStatus(DeviceStatus.ERROR);
                    RunLogError("Reading barcodes failed.");
					message.ShowOk(
						LanguageResource.GetString("read_barcodes_failed") + " " +
						device_error(instrument_error, p.name));
					return;
				}

				// EjectChips runs right after a successful read; everything that follows works on
				// the decoded barcode data.
				instrument1.EjectChips();

				// The order matters here. The defined flags are first copied to the parameter
				// table for slots 0 to 3, decode_barcodes then fills in sample types and lots, and
				// SetSealedPositions needs those sample types.
				update_defined(asp.chip_tab, chip_bcs);
				chip_bcs.decode_barcodes();
				SetSealedPositions();

                // A rack of dummies only is offered as a demo run. False means the demo was
                // refused or blocked by temperature, and in both cases the chips were already
                // ejected.
                if (!CheckForDemoAssay())
                {
                    SetDeviceStatus(DeviceStatus.STANDBY);
                    return;
                }

				// Any cleaning barcode switches the run to cleaning and returns after the cleaning
				// assay, skipping all sample checks.
				if(cleaning_barcode(chip_bcs))
				{
					assay_start_type1 = assay_start_type.cleaning;
					runCleaningAssay();
					return;
				}

                if(this.assay_start_type1 == device.assay_start_type.normal)
                {
                    // Normal runs stop if an unknown-sample chip has been run before; demo racks
                    // are exempt. already_run_chips has already ejected the chips and told the
                    // user which positions.
                    if (!IsDemoAssay() && already_run_chips())
                    {
                        SetDeviceStatus(DeviceStatus.CANCELLED);
                        RunLog("Run cancelled, old chips.");
                        return;
                    }
                }

                // An optical-check barcode anywhere turns a non-EC run into an OC run, and
                // optical_check_barcode has then relabelled every slot as optical check. A run
                // started as OC without such a barcode stops with a no-cassette message.
                if (this.assay_start_type1 != device.assay_start_type.ec)
                {
                    if (optical_check_barcode(chip_bcs))
                    {
                        assay_start_type1 = assay_start_type.oc;
                        if (!check_all_oc_chips(chip_bcs))
                        {
                            SetDeviceStatus(DeviceStatus.ERROR);
                            RunLogError("Faulty OC barcodes.");
                            eject_chips();
                            message.ShowOk(LanguageResource.GetString("OC_barcodes_faulty"));
                            return;
                        }
                    }
                    else
                    {
                        if (this.assay_start_type1 == device.assay_start_type.oc)
                        {
                            SetDeviceStatus(DeviceStatus.ERROR);
                            RunLogError("No OC cassette.");
                            eject_chips();
                            message.ShowOk(LanguageResource.GetString("no_OC_cassette"));
                            return;
                        }
                    }
                }

                // Two defined slots with the same barcode stop a normal run.
                if (this.assay_start_type1 == device.assay_start_type.normal && identical_serial_numbers(chip_bcs))
                {
                    SetDeviceStatus(DeviceStatus.ERROR);
                    RunLogError("Identical barcodes");
                    eject_chips();
					message.ShowOk(LanguageResource.GetString("similar_barcodes"));
					return;
				}

				//If there are no chips in the rack or barcodes not present, abort
                int n_chips_found;
                int n_valid_barcodes;
				int n_read_barcodes;                
                // barcodes_ok is false when a present chip lacks a barcode. It also counts present
                // chips, valid non-dummy barcodes and read barcodes. For OC runs it only looks for
                // an OC barcode and leaves all three counts at zero.
                bool barcodes_ok1 = barcodes_ok(this.assay_start_type1, out n_chips_found, out n_valid_barcodes, out n_read_barcodes);


				// A rack of four present chips without any valid barcode ends a non-EC run, but
				// only when the UserCredentials check at this line is false.
				if ( !(this.assay_start_type1 == device.assay_start_type.ec) && 
					!barcodes_ok1 &&
                    !UserCredentials.IsBelnetor() && 
					n_valid_barcodes == 0 && 
					n_chips_found == 4 )
				{
                    SetDeviceStatus(DeviceStatus.ERROR);
                    RunLogError("Run aborted, no barcodes found.");
                    message.ShowOk(n_chips_found.ToString() + " " + LanguageResource.GetString("error_no_barcodes_found"));
					eject_chips();
					return;
				}

				//If for some reason there are no chips and barcodes are defined in the chip rack anyway, then the ignore barcodes checkbox was checked
				//and barcodes will not be used
                if (false == UserCredentials.IsBelnetor())
                {
                    // Where the UserCredentials check is false, barcodes count as fine from here
                    // on. Missing barcodes then no longer force the sample-info screen, and
                    // use_barcodes starts from this value.
                    barcodes_ok1 = true;
                }
                bool use_barcodes = barcodes_ok1;

				if(this.assay_start_type1 == assay_start_type.oc)
				{
                    int n_runs;
					// OC runs look up how often the OC chips were used. More than 100 runs, or no
					// barcode to look up, ends the run.
					chip.error chip_error = chip_obj.oc_run_count_any_chip(chip_bcs, out n_runs);
					if(n_runs > 100 || chip_error == chip.error.no_barcodes_found)
					{
                        SetDeviceStatus(DeviceStatus.ERROR);
                        RunLogError("OC run aborted, OC runs full or no barcoder found.");
                        message.ShowOk(LanguageResource.GetString("oc_count_exceeded"));
						eject_chips();
						return;
					}
				}

                // Normal runs also need a passed OC; EC and OC runs are exempt from this check.
                if (this.assay_start_type1 != device.assay_start_type.oc)
                {
                    if (!oc_passed)
                    {
                        if (this.assay_start_type1 != device.assay_start_type.ec)
                        {
                            SetDeviceStatus(DeviceStatus.ERROR);
                            RunLogError("Run aborted, OC not passed.");
							message.ShowOk(LanguageResource.GetString("tab_next_oc4") + " " + instrument1.Name + " " + LanguageResource.GetString("tab_next_oc5"));
							eject_chips();
							return;
						}
					}
				}

				// OC and cleaning runs never take sample data from barcodes.
				if(this.assay_start_type1 == device.assay_start_type.oc ||
                   this.assay_start_type1 == device.assay_start_type.cleaning)
				{
					use_barcodes = false;
				}

				// An EC run must start with an empty rack. The EC lot from the database is then
				// written into every slot, with only slot 0 marked present and defined, so the
				// following steps see exactly one chip.
				if (this.assay_start_type1 == device.assay_start_type.ec)
				{
					if(check_chips_exist(asp, chip_bcs))
					{
                        SetDeviceStatus(DeviceStatus.CANCELLED);
                        RunLog("EC run cancelled, chips detected.");
						message.ShowOk(LanguageResource.GetString("remove_chips_ec"));
						return;
					}

					use_barcodes = false;

					db.analyteRow analyte_row;
					db.lotRow lot_row1;
					if (lotti.find_ec_protocol(this.anal, this.assay_obj, out analyte_row, out lot_row1) == null)
					{
                        SetDeviceStatus(DeviceStatus.ERROR);
						eject_chips();
                        RunLogError("EC run aborted, no EC lot found.");
						message.ShowOk(LanguageResource.GetString("error_no_ec_protocol"));
						return;
					}

					for (int chip_nro = 0; chip_nro < tlo1.db1.conf.rack_size; chip_nro++)
					{
						if (chip_nro == 0)
						{
							asp.chip_tab[chip_nro].exists = true;
							chip_bcs.bc_tab[chip_nro].exists = true;
							chip_bcs.bc_tab[chip_nro].defined = true;
						}
						else
						{
							asp.chip_tab[chip_nro].exists = false;
							chip_bcs.bc_tab[chip_nro].exists = false;
						}
						chip_bcs.bc_tab[chip_nro].lot_number = lot_row1.lot_id;
						chip_bcs.bc_tab[chip_nro].sample_type = e_sample_type.electronic_control;
						asp.chip_tab[chip_nro].user_sample_type = e_user_sample_type.electronic_control;
						asp.chip_tab[chip_nro].sample_type = e_sample_type.electronic_control;
						asp.chip_tab[chip_nro].assay_type = assay_params.assay_type.electronic_check;
					}
				}

				// EC runs skip this check, since only slot 0 was marked present. For other runs,
				// dummy chips are marked absent in both tables and any empty slot fails the check.
				bool all_chips_exist = true;

				if (this.assay_start_type1 != device.assay_start_type.ec)
				{
					all_chips_exist = check_all_chips_exist(this.asp, this.chip_bcs);
				}

				if (!all_chips_exist)
				{
                    SetDeviceStatus(DeviceStatus.ERROR);
					eject_chips();
                    RunLogError("Run aborted, not all chips found.");
					message.ShowOk(LanguageResource.GetString("error_not_all_chips_found"));
					return;
				}

				if ( !UserCredentials.IsBelnetor() &&
                    (this.assay_start_type1 == device.assay_start_type.normal))
				{
                    // For normal runs where the UserCredentials check is false, slots without a
                    // barcode get the placeholder lot number and the missing_barcode flag, which
                    // run_assay later uses to skip them.
                    update_missing_barcodes();
                }

				// Loops until the QC is accepted. Each pass collects or copies the sample info,
				// loads missing lots and runs the analyte, assay, compatibility and expiry checks,
				// and every failure leaves through a return. A new pass happens only when
				// check_qc_passed returns false with OK pressed and failed-QC assays are disabled.
				bool qc_ok = false;
				while (!qc_ok)
				{
					// The sample-info screen is shown when barcodes are incomplete or the initial
					// QC check failed. Otherwise the decoded barcode data is passed straight
					// through set_msi and get_msi.
					if (!barcodes_ok1 || !initial_qc_passed)
					{
						set_msi();  //Initialize the list of chip_barcode clases inside of ucManualSampleIDInfo
						bool ok = true;
						// Waits for OK or cancel. OK with an empty lot ID shows a warning and
						// waits again, and only a complete form is read back into asp.chip_tab.
						while (ok)
						{
							msi.show_cancel_button(true);
							show_ras_after_msi = false;
							wait_user_click(); //start waiting for a click on an input control

							if ((last_click == DeviceClick.cancel) || do_reset || exit_loop)
							{
								eject_chips();
								SetDeviceStatus(DeviceStatus.CANCELLED);
								return;
							}

							if (last_click == DeviceClick.ok)
							{
                                if (msi.empty_lot_ids(asp.chip_tab))
								{
									message.ShowOk(LanguageResource.GetString("please_enter_missing_lot_numbers"));
								}
								else
								{
									get_msi();
									break;
								}
							}
						}
					}
					else
					{
						if (barcodes_ok1)
						{
							set_msi();  //Initialize the list of chip_barcode clases inside of ucManualSampleIDInfo
							get_msi();
						}
					}

					// Every present chip's lot must be in the database before the checks below use
					// it; TryLoadingMissingLots prompts for each missing one.
					if (!TryLoadingMissingLots())
					{
                        SetDeviceStatus(DeviceStatus.ERROR);
                        RunLogError("Run aborted, failed to get missing lot info from user.");
                        eject_chips();
						return;
					}

					// analyte_check throws when a lot is missing, which lands in the outer catch;
					// it returns false only for an unknown analyte.
					if (!analyte_check(assay_start_type1)) //If any analytes are wrong, abort
					{
                        RunLogError("Run aborted, analyte check failed.");
                        eject_chips();
						return;
					}

					if (!this.assay_check()) //If any assays are wrong, abort
					{
                        RunLogError("Run aborted, assay check failed.");
						eject_chips();
						return;
					}

                    // All present chips must map to a single assay ID.
                    if (!this.incompatible_analytes_check()) //Check that all assays are compatible
                    {
                        RunLogError("Run aborted, analyte compability check failed.");
                        eject_chips();
                        return;
                    }
				

					if (this.assay_start_type1 == device.assay_start_type.normal || 
						this.assay_start_type1 == device.assay_start_type.oc)
					{
						// If the expiry prompt is allowed and the user clicks OK, the run
						// continues with the expired chips marked in asp.chip_tab.
						if (!this.check_expired_chips()) //see if any of the chips is expired, if so, ask the user to continue or abort
						{
                            eject_chips();
                            SetDeviceStatus(DeviceStatus.CANCELLED);
							return;
						}
					}

                    // When any QC chip is in the rack, the periodic QC check is skipped and the
                    // loop ends.
                    if(chip_params.IsAnyChipQC(asp.chip_tab))
                    {
                        qc_ok = true;
                    }
                    else
                    {
                        if (this.assay_start_type1 == device.assay_start_type.normal)
                        {
                            bool ok_pressed;
                            // ok_pressed reports the answer to the overdue-QC prompt. Declining it
                            // ends the run with ERROR and ejects the chips.
                            qc_ok = check_qc_passed(out ok_pressed, qc_passed);

                            if ((qc_ok == false) && (ok_pressed == false))
                            {
                                SetDeviceStatus(DeviceStatus.ERROR);
                                RunLog("Run aborted, QC check failed."); 
                                eject_chips();
                                return;
                            }
                            else
                            {
                                // With failed-QC assays enabled, the run continues after the
                                // warning. Otherwise pressing OK leads into another pass of the
                                // loop, and the checks and any screen run again.
                                if (tlo1.db1.conf.enable_failed_qc_assays)
                                {
                                    qc_ok = true;
                                }
                            }
                        }
                        else
                        {
                            qc_ok = true;
                        }
                    }
				}

                bool hide_ras = true;

                ras.set_position_invoke(hide_ras, asp);

                bool run_ended = false;

                show_ras_after_msi = true;

                // An overdue or failed initial QC switches off barcode use, so the sample-info
                // screen is not reopened during the run.
                if (!initial_qc_passed)
                {
                    use_barcodes = false;
                }

                // Deadline for the sample-info screen during the run: once 600 s have passed, its
                // contents are taken even without a click.
                DateTime stop_at = System.DateTime.Now + new TimeSpan(0,0,msi_timeout_s);

				this.time_mark = System.DateTime.Now;
				// The estimate comes from the last recorded run of the first present chip's assay;
				// see init_remaining_time.
				init_remaining_time(assay_start_type1);

				//Run the protocols for the rack and check the barcode
				
				//Do the actual run
				if (!run_assay(this.assay_start_type1))
				{
					// run_assay returns false only when no slot holds a present chip with a
					// barcode, so only dummies remained; it has already ejected the chips.
					SetDeviceStatus(DeviceStatus.CANCELLED);
					message.ShowOk(LanguageResource.GetString("dummies_only"));
					return;
				}
                else
                {
                    // Normal runs with fewer than four read barcodes are marked ERROR and show a
                    // message, but the run already started and continues.
                    if (assay_start_type1 == device.assay_start_type.normal)
                    {
                        if (!UserCredentials.IsBelnetor())
                        {
							if (n_read_barcodes < 4)
                            {
                                SetDeviceStatus(DeviceStatus.ERROR);
                                message.ShowOk(LanguageResource.GetString("missing_barcode_message"));
						    }
                        }
                    }
                }

                show_run_assay(use_barcodes, run_ended);

                if ((assay_start_type1 == device.assay_start_type.oc) ||
                    (assay_start_type1 == device.assay_start_type.ec))
                {
                    ras.disable_sample_names(4);
                }

                // Polls every 100 ms while the assay thread runs and updates the remaining time.
                // While the sample-info screen is in use, the first click or the 600 s deadline
                // saves its data and closes it. The loop outlives the assay until that screen is
                // closed.
                last_click = DeviceClick.none;
                bool show_screen = use_barcodes;
                while ((assay_thread1.get_state() == assay_thread.run_state.running) || show_screen)
                {
                    OnTimedEvent(null, null);
                    System.Threading.Thread.Sleep(100);

                    if (use_barcodes && show_screen)
                    {
                        if ((last_click != DeviceClick.none) || (System.DateTime.Now > stop_at))
                        {
                            last_click = DeviceClick.none;
                            manual_sample_info_ok();
                            show_screen = false;
                        }
                    }
                    // Once the screen is closed, clicks during the run are discarded, so they
                    // cannot answer the report prompt below.
                    if (!show_screen && (last_click != DeviceClick.none))
                    {
                        last_click = DeviceClick.none;
                    }
                }	

                // IDLE marks a finished run. RunAssayAndWriteLogFile zips the run log for this
                // status unless a later step changes it.
                SetDeviceStatus(DeviceStatus.IDLE);
				
				// Sample names edited on the running-assay panel are read back before end_run
				// redraws the panel.
				ras.get_sample_names(4, asp.chip_tab);
				end_run();
				RunLog("Result processing started.");
				
                //Get the results From the assay run
				error.error_code run_error = error.error_code.ok;
				string error_msg = "";
				assay_result assayResult;
				// The assay thread supplies the error code and the result object, and
				// handle_result receives both together with the error text.
				assay_thread1.get_results(out run_error, out assayResult);
				error_msg = error.error_msg(run_error);

				handle_result(assayResult, run_error, error_msg);
				ResetHeaterErrorInfo();
                controlRunStatus.Update();
				
                lastRunOk = (run_error == error.error_code.ok);
                
                //Show the report if the user requested it.
				user user1 = new user(tlo1);
				db.userRow user_row;
				user_row = user1.find_user(operator_name);
				if (user_row != null)
				{
					if (run_error == error.error_code.ok)
					{
						report report1 = new report();
						report1.automatic_report(run_number, this.tlo1, false, false, Program.TLOInstance.conf.row.auto_print);
					}
					wait_user_click();
					while (last_click == DeviceClick.export)
					{
						report report1 = new report();
						report1.automatic_report(run_number, this.tlo1, false, true, false);
						wait_user_click();
					}
				}

				//Hide the running assay panel
				hide_panels();

				//Show the instructions to remove the chips
				//If a device specific error occured, set the device window state to error.

				if (this.assay_start_type1 == device.assay_start_type.normal)
				{
					// For normal runs, a device error other than disconnection marks ERROR and
					// asks the user to remove the chips. A disconnection shows nothing here, and
					// every other outcome simply asks for chip removal.
					if (run_error == error.error_code.device_error)
					{
						if(this.device_error1 != InstrumentError.Disconnected)
						{
                            SetDeviceStatus(DeviceStatus.ERROR);
							message.ShowOk(LanguageResource.GetString("remove_chips_after_error"));
						}
					}
					else
					{
						message.ShowOk(LanguageResource.GetString("remove_chips"));
					}
				}
				// A standby run follows every sequence that reaches this point until one standby
				// succeeds.
				if (!standby_run_done)
				{
					run_standby(null);
				}

			}
			catch (Exception ex)
			{
                // Any exception in the sequence ends up here.
                SetDeviceStatus(DeviceStatus.ERROR);
                RunLogError("Assay run aborted. Exception: " + ex.Message + " Stack: " + ex.StackTrace);
				hide_panels();
				message.ShowOk(LanguageResource.GetString("exception"));
				run_status = DeviceAssayStatus.idle;
			}
		}

		/// <summary>
		/// Clears the temperature error captured by CheckForTemperatureErrors, so the next
		/// Malfunction message is not built from the previous run.
		/// </summary>
		private void ResetHeaterErrorInfo()
		{
			heaterErrorInC = 0;
			exceptionGeneratedHeater = ExceptionGeneratedHeater.None;
		}

		/// <summary>
		/// Copies only slots 0 to 3, whatever rack_size is configured.
		/// </summary>
		private void update_defined(chip_params[] chip_tab, chip_barcodes barcodes)
		{
			for(int i = 0; i < 4; i ++)
			{
				chip_tab[i].defined = barcodes.bc_tab[i].defined;
			}
		}

		//Eject all chips from the rack
		protected void eject_chips()
		{
            // Unlike the bare EjectChips calls, failures here are logged and shown, with "?" as
            // the instrument name when p has none.
            InstrumentError err = instrument1.EjectChips();
            if (err != InstrumentError.Success)
            {
                string instr = "?";
                if (p != null && p.name != null) instr = p.name;
                RunLogError("EjectChips() failed: " + err.ToString());
                message.ShowOk(device_error(err, instr));
            }
        }

        //When ignoring barcodes, samples are added to the database using sample_id numbers present in chip_bcs.
        //update_missing_barcodes() proceeds to set the lot_numbers of these barcodes to 99999
        //Is needed to recognize these barcodes when exporting results to a web accessible database.
        private void update_missing_barcodes()
        {
            // The missing_barcode flag of every slot is rewritten, so slots that do have a barcode
            // get it cleared.
            for (int bi = 0; bi < tlo1.db1.conf.rack_size; bi++)
            {
                chip_barcode bc = chip_bcs.bc_tab[bi];
                asp.chip_tab[bi].missing_barcode = !bc.defined;

                if (asp.chip_tab[bi].missing_barcode)
                {
                    bc.lot_number = "99999";
                }
            }
        }

        //Checks whether all rack chips exist
		private bool check_all_chips_exist(assay_params asp, chip_barcodes chip_bcs)
		{
			// The result reflects presence before dummy chips are removed. A dummy in a slot still
			// counts as found, and is then marked absent in both tables so it is not run.
			bool found = true;
			for (int Ichip1 = 0; Ichip1 < tlo1.db1.conf.rack_size; Ichip1++)
			{
				if (chip_bcs.bc_tab[Ichip1].exists == false)
				{
					found = false;
				}
				if (chip_bcs.bc_tab[Ichip1].sample_type == e_sample_type.dummy)
				{
					chip_bcs.bc_tab[Ichip1].exists = false;
				}
				asp.chip_tab[Ichip1].exists = chip_bcs.bc_tab[Ichip1].exists;
			}
			return found;
		}

        //Checks whether any rack chips exist (needed for EC and OC runs)
        private bool check_chips_exist(assay_params asp, chip_barcodes chip_bcs)
        {
            // True if any slot holds a chip. Each slot's presence is also copied into asp along
            // the way.
            bool found = false;
            for (int Ichip1 = 0; Ichip1 < tlo1.db1.conf.rack_size; Ichip1++)
            {
                if (chip_bcs.bc_tab[Ichip1].exists == true)
                {
                    found = true;
                }
                asp.chip_tab[Ichip1].exists = chip_bcs.bc_tab[Ichip1].exists;
            }
            return found;
        }

        //Save the data from the sample info panel to chip_bcs to use in the run
		public void manual_sample_info_ok()
		{
            // Does nothing while any lot ID on the screen is empty. Otherwise it reads the screen
            // into asp.chip_tab and shows the names on the running-assay panel as a run still in
            // progress.
            if (msi.empty_lot_ids(asp.chip_tab))
			{
                return;
			}
			get_msi();
			bool run_ended = false;			
			ras.set_sample_names(tlo1.db1.conf.rack_size, asp.chip_tab, asp, run_ended);
		}

		protected bool cleaning_barcode(chip_barcodes chip_bcs)
		{
			// True if at least one slot carries a cleaning barcode; the other slots may hold
			// anything.
			bool ret = false;
			for (int i = 0; i < tlo1.db1.conf.rack_size; i++)
			{
				if (chip_bcs.bc_tab[i].sample_type == e_sample_type.cleaning)
				{
					ret = true;
				}
			}
			return ret;
		}

        //Look in the database to check whether there are chips already run


		private bool already_run_chips()
		{
			// Returns false without any lookup when the UserCredentials check is true.
			if(UserCredentials.IsBelnetor())
			{
				return false;
			}

            int n_already_run_chips = 0;
            List<int> already_run_places = new List<int>();
			// Only defined barcodes of unknown samples are looked up. Positions are stored 1-based
			// for the message.
			for (int chip_nro = 0; chip_nro < tlo1.db1.conf.rack_size; chip_nro++)
			{
				if (chip_bcs.bc_tab[chip_nro].defined && chip_bcs.bc_tab[chip_nro].sample_type == e_sample_type.unknown)
				{
                    int run_count;
					chip_obj.run_count(chip_bcs.bc_tab[chip_nro].barcode, out run_count);
					if (run_count > 0)
					{
						n_already_run_chips += 1;
                        already_run_places.Add(chip_nro + 1);
					}
				}
			}
            if (n_already_run_chips == 0)
            {
                return false;
            }
            // The chips are ejected before the message. The wording depends on the count: one
            // position, two or three positions joined with commas and "and", or a general text for
            // four or more.
            eject_chips();
            if (n_already_run_chips == 1)
            {
                message.ShowOk(LanguageResource.GetString("already_run1") + " " + already_run_places[0].ToString() + " " + LanguageResource.GetString("already_run2"));
            }
            if ((n_already_run_chips > 1) && (n_already_run_chips < 4))
            {
                string msg = LanguageResource.GetString("already_run11") + " ";
                // Example: for positions 1, 3 and 4 the loop appends "1, ", then "3 and ", then "4
                // ", with "and" taken from the language resources.
                for (int place_i = 0; place_i < already_run_places.Count; place_i++)
                {
                    int chip_nro = already_run_places[place_i];
                    if (place_i < (already_run_places.Count - 2))
                    {
                        msg = msg + chip_nro.ToString() + ", ";
                    }
                    else if (place_i < (already_run_places.Count - 1))
                    {
                        msg = msg + chip_nro.ToString() + " " + LanguageResource.GetString("already_run_and") + " ";
                    }
                    else
                    {
                        msg = msg + chip_nro.ToString() + " ";
                    }
                }
                msg = msg + LanguageResource.GetString("already_run12");
                message.ShowOk(msg);
            }
            if (n_already_run_chips > 3)
            {
                string msg = LanguageResource.GetString("already_run21");
                message.ShowOk(msg);
            }
            return true;
		}

		private bool identical_serial_numbers(chip_barcodes chip_bcs)
		{
			// Each pair is compared once, since j starts after i. Undefined slots never match, so
			// several empty barcodes do not count as duplicates.
			for (int i = 0; i < tlo1.db1.conf.rack_size; i++)
			{
				for (int j = i + 1; j < tlo1.db1.conf.rack_size; j++)
				{
					if (chip_bcs.bc_tab[i].defined && 
						chip_bcs.bc_tab[j].defined &&
						chip_bcs.bc_tab[i].barcode == chip_bcs.bc_tab[j].barcode)
					{
						return true;
					}
				}
			}
			return false;
		}

		
		private bool optical_check_barcode(chip_barcodes chip_bcs)
		{
			// If several slots carry OC barcodes, the lot of the last one wins.
			bool found = false;
			string oc_lot = "";
			for (int chip_nro = 0; chip_nro < tlo1.db1.conf.rack_size; chip_nro++)
			{
				if (chip_bcs.bc_tab[chip_nro].sample_type == e_sample_type.optical_check)
				{
					found = true;
					oc_lot = chip_bcs.bc_tab[chip_nro].lot_number;
				}
			}
			//set the sample type of each existing chip to optical check
			if (found)
			{
				// Every other slot is relabelled as optical check with that lot, which changes
				// chip_bcs for the rest of the run.
				for (int chip_nro = 0; chip_nro < tlo1.db1.conf.rack_size; chip_nro++)
				{
					if (chip_bcs.bc_tab[chip_nro].sample_type != e_sample_type.optical_check)
					{
						chip_bcs.bc_tab[chip_nro].sample_type = e_sample_type.optical_check;
						chip_bcs.bc_tab[chip_nro].lot_number = oc_lot;
					}
				}
			}
			return found;
		}

		private bool check_all_oc_chips(chip_barcodes chip_bcs)
		{
			// Undefined slots are ignored; any defined slot that is not an optical check fails.
			bool ret = true;

			for (int chip_nro = 0; chip_nro < tlo1.db1.conf.rack_size; chip_nro++)
			{
				if (chip_bcs.bc_tab[chip_nro].defined &&
					chip_bcs.bc_tab[chip_nro].sample_type != e_sample_type.optical_check)
				{
					ret = false;
				}
			}
			return ret; 
		}

		private bool barcodes_ok(	device.assay_start_type assay_start_type1,
									out int n_chips_found,
									out int n_valid_barcodes,
									out int n_read_barcodes)
		{
			// Example: chips in slots 0, 1 and 2, barcodes read for 0 and 1, slot 1 a dummy. The
			// result is false because slot 2 is present but undefined, with n_chips_found 3,
			// n_valid_barcodes 1 and n_read_barcodes 2.
			n_chips_found = 0;
			n_valid_barcodes = 0;
			n_read_barcodes = 0;
			// OC runs return here, so all three counts stay zero.
			if (assay_start_type1 == device.assay_start_type.oc)
			{
				return barcodes_ok_oc();
			}
			bool found = true;
			for (int chip_nro = 0; chip_nro < tlo1.db1.conf.rack_size; chip_nro++)
			{
				chip_barcode chip_bc = chip_bcs.bc_tab[chip_nro];
				if (chip_bc.exists && (chip_bc.defined == false))
				{
					found = false;
				}
				if (chip_bc.exists == true)
				{
					n_chips_found += 1;
				}
				if (chip_bc.exists == true &&
					chip_bc.defined == true &&
					chip_bc.sample_type != e_sample_type.dummy)
				{
					n_valid_barcodes += 1;
				}
				if (chip_bc.exists == true && chip_bc.defined == true)
				{
					n_read_barcodes += 1;
				}
			}
			return found;
		}

		private bool barcodes_ok_oc()
		{
			// True if any present, defined slot is an optical check.
			bool ret = false;
			for (int chip_nro = 0; chip_nro < tlo1.db1.conf.rack_size; chip_nro++)
			{
				chip_barcode chip_bc = chip_bcs.bc_tab[chip_nro];
				if (chip_bc.exists == true &&
					chip_bc.defined == true &&
					chip_bc.sample_type == e_sample_type.optical_check)
				{
					ret = true;
				}
			}
			return ret;
		}

		private int chips_in_rack()
		{
			int amount = 0;
			for (int i = 0; i < tlo1.db1.conf.rack_size; i++)
			{
				if (chip_bcs.bc_tab[i].exists)
				{
					amount++;
				}
			}
			return amount;
		}

		//Create and initialize the class set_msi
        protected void set_msi()
		{
            // Fills the sample-info control from chip_bcs in this order: chip count, cleared
            // names, per-chip info, then the QC part. get_msi reads the user's entries back into
            // asp.chip_tab.
            int rack_size = tlo1.db1.conf.rack_size;
			msi.set_chip_count(chips_in_rack(), chip_bcs);
			msi.clear_sample_names();
			msi.set_chip_info(rack_size, chip_bcs);
            msi.set_qc();
		}

        protected void get_msi()
        {
            int rack_size = tlo1.db1.conf.rack_size;
            msi.get_chip_info(rack_size, asp.chip_tab, chip_bcs);
        }

		private bool TryLoadingMissingLots()
		{
			// For each present chip whose lot is not in the database, prompts for a scan and
			// waits, checking again after every answer until the lot appears. A cancel stops the
			// prompts for the remaining chips and makes the method return false.
			bool newLotWasLoaded = false, userCanceled = false;

			chip_bcs.bc_tab.ToList().ForEach(b => {
				if(!b.exists || userCanceled){return;}

				var ctx = new measure.Database.DatabaseContext(DatabaseConfig.db_connection_string);
				var lot = ctx.Lots.FirstOrDefault(l => l.Lot_id == b.lot_number);
				while(lot == null)
				{
					// "$" in the localized prompt is replaced by the missing lot number. The
					// callback only sets last_click to ok without signalling, so wait_user_click
					// notices it on its next once-a-second wake.
					ucLotScan.Show(LanguageResource.GetString("scan_missing_barcode").Replace("$",b.lot_number), () => last_click = DeviceClick.ok);
					wait_user_click();
					if(ucLotScan.wasClickCancel)
					{
						userCanceled = true;
						break;
					}
					
					lot = ctx.Lots.FirstOrDefault(l => l.Lot_id == b.lot_number);
					newLotWasLoaded = lot != null;
				}});
			return !userCanceled;
		}

		private void RenameTriplexAnalyteTypes(chip_params chipParams)
		{
			// For triplex multiplex chips, keeps the text before the first "/" in analyte_type1
			// and the text after it in analyte_type2. Example: "A/B" in both becomes "A" and "B".
			if(chipParams.assay_type == assay_params.assay_type.multiplex && chipParams.ma_interpretation == assay.e_multiplex_assay_interpretation.triplex)
			{
				chipParams.analyte_type1 = chipParams.analyte_type1.Split('/')[0];
				chipParams.analyte_type2 = chipParams.analyte_type2.Split('/')[1];
			}
		}

		//find analyites for the corresponding chips
		private bool analyte_check(device.assay_start_type assay_start_type1)
		{
            string lot_id;
			// Checks each present chip's lot and its first analyte. A missing lot sets ERROR, is
			// logged and throws; an unknown analyte sets ERROR, shows a message and returns false.
			for (int chip_nro = 0, count = tlo1.db1.conf.rack_size; chip_nro < count; chip_nro++)
			{
				if (chip_bcs.bc_tab[chip_nro].exists)
				{
					lot_id = asp.chip_tab[chip_nro].lot_id;
					db.lotRow lot_row;
					lot_row = lotti.find_lot(lot_id);
					if (lot_row == null)
					{
                        SetDeviceStatus(DeviceStatus.ERROR);
                        RunLogError("Lot not found in database: " + lot_id);
						throw new System.Exception("Lot not found in database: " + lot_id);
					}
					
                    string analyte_name;
					analyte.error analyte_error1 = this.anal.get_analyte_name(lot_row.analyte_id1, out analyte_name);
					if (analyte_error1 != analyte.error.ok)
                    {
                        SetDeviceStatus(DeviceStatus.ERROR);
                        message.ShowOk(LanguageResource.GetString("error_analyte_not_found"));
						return false;
					}
				}
			}
			return true;
		}

		private bool lot_type_ok(db.assayRow assay_row, db.lotRow lot_row, db.analyteRow analyte_row)
		{
			// Accepts only the listed pairings of lot type with the analyte's assay type.
			// Qualitative lots also serve electronic-check and cleaning assays, and every other
			// pairing returns false.
			lot_barcode.e_lot_type lot_type = (lot_barcode.e_lot_type)lot_row.lot_type;
			assay_params.assay_type assay_type = (assay_params.assay_type)analyte_row.assay_type;

			if (lot_type == lot_barcode.e_lot_type.qualitative_special &&
				assay_type == assay_params.assay_type.qualitative_special)
			{
				return true;
			}

			if (lot_type == lot_barcode.e_lot_type.qualitative &&
				assay_type == assay_params.assay_type.qualitative)
			{
				return true;
			}

			if (lot_type == lot_barcode.e_lot_type.qualitative &&
                assay_type == assay_params.assay_type.electronic_check)
			{
				return true;
			}

			if (lot_type == lot_barcode.e_lot_type.optical_check &&
				assay_type == assay_params.assay_type.optical_check)
			{
				return true;
			}

			if (lot_type == lot_barcode.e_lot_type.qualitative &&
				assay_type == assay_params.assay_type.cleaning)
			{
				return true;
			}

			if (lot_type == lot_barcode.e_lot_type.multiplexed &&
				assay_type == assay_params.assay_type.multiplex)
			{
				return true;
			}

			if (lot_type == lot_barcode.e_lot_type.ad &&
				assay_type == assay_params.assay_type.allelic_discrimination)
			{
				return true;
			}

			return false;
		}

		//Set the estimated run time
		private void init_remaining_time(device.assay_start_type assay_start_type1)
		{
			// Uses the first present chip whose lot is found: its assay's last recorded duration
			// becomes the estimate. If that duration is 0, 3000 s is used for normal runs and 300
			// s for EC or OC runs. If no lot is found, the 3000 s default stays.
			this.estimated_time = 3000; //set the estimated time to 3000 seconds by default
			this.remaining_time = this.estimated_time;
			for (int chip_nro = 0, count = tlo1.db1.conf.rack_size; chip_nro < count; chip_nro++)
			{
				if (chip_bcs.bc_tab[chip_nro].exists)
				{
					string lot_id = this.asp.chip_tab[chip_nro].lot_id;
					db.lotRow lot_row = lotti.find_lot(lot_id);
					if (lot_row != null)
					{
						string assay_id = lot_row.assay_id;
						estimated_time = assay_run.LastAssayDurationInSeconds(assay_id);
						if (estimated_time == 0)
						{
							this.estimated_time = 3000;
							if (assay_start_type1 == device.assay_start_type.ec ||
								assay_start_type1 == device.assay_start_type.oc)
							{
								this.estimated_time = 300;
							}
						}
						this.remaining_time = this.estimated_time;
						return;
					}
				}
			}
		}


		private bool assay_check()
		{
			//Check that the assay exists

			for(int chip_nro = 0, count = tlo1.db1.conf.rack_size; chip_nro < count; chip_nro++)
			{
				// Lots missing from the database, or without a known analyte, are passed over
				// here; in the sequence, analyte_check has already rejected missing lots.
				if (! chip_bcs.bc_tab[chip_nro].exists) {continue;}

				string lot_id = this.asp.chip_tab[chip_nro].lot_id;

				db.lotRow lot_row = lotti.find_lot(lot_id);

				if(lot_row != null)
				{
					string assay_id = lot_row.assay_id;

					db.assayRow assay_row;
					if (this.assay_obj.get_assay(assay_id, out assay_row) != assay.error.ok)
					{
                        SetDeviceStatus(DeviceStatus.ERROR);
                        message.ShowOk(LanguageResource.GetString("error_no_assay"));
						return false;
					}
					//check the lot type and analyte type
					db.analyteRow analyte_row = this.anal.get_analyte_row(lot_row.analyte_id1);

					if(analyte_row != null)
					{
						if (!lot_type_ok(assay_row, lot_row, analyte_row))
						{ 
                            SetDeviceStatus(DeviceStatus.ERROR);
							message.ShowOk(LanguageResource.GetString("wrong_lot_type"));
							return false;
						}
					}
				}
			}
			return true;
		}

		private string get_assay_id(int chip)
		{
			// Returns "?" when the lot is unknown.
			string lot_id = asp.chip_tab[chip].lot_id;
			db.lotRow lot_row = lotti.find_lot(lot_id);
			if (lot_row != null)
			{
				return lot_row.assay_id;
			}
			else
			{
				return "?";
			}
		}

		//Check that assays are compatible with each other
		private bool incompatible_analytes_check()
		{
            // Maps each present chip to its lot's assay ID and counts the distinct IDs, and
            // exactly one passes; with no present chip the count is 0 and the check fails. The lot
            // number comes from chip_bcs, not from the lot ID in asp.chip_tab.
            List<string> assayIds = chip_bcs.bc_tab.ToList().FindAll(c => c.exists).ConvertAll(
                new Converter<chip_barcode, string>(c => lotti.find_lot(c.lot_number).assay_id)).Distinct().ToList();
		    if(assayIds.Count() == 1)
		    {
                return true;
		    }

            SetDeviceStatus(DeviceStatus.ERROR);
            message.ShowOk(LanguageResource.GetString("incompatible_analytes1"));
			return false;
		}

		private string make_and_list(List<string> lot_list)
		{
			// Examples: ["a"] gives "a", ["a","b"] gives "a and b", ["a","b","c"] gives "a, b and
			// c", with "and" taken from the language resources.
			if (lot_list.Count == 0)
			{
				return "";
			}
			if (lot_list.Count == 1)
			{
				return lot_list[0];
			}
			if (lot_list.Count == 2)
			{
				return lot_list[0] + " " + LanguageResource.GetString("and") + " " + lot_list[1];
			}
			string list = lot_list[0];
			for (int i = 1; i < lot_list.Count - 1; i++)
			{
				list = list + ", " + lot_list[i];
			}
			list = list + " " + LanguageResource.GetString("and") + " " + lot_list[lot_list.Count - 1];
			return list;
		}

        //Find out which chips are expired, as defined by the year and month of its 'expired on' date
        //So, an assay that expires in October will be valid until October ends, but no longer
		private bool check_expired_chips()
		{
			// Example: a lot expiring on any day of the current month still passes, while one from
			// last month or an earlier year is marked expired_chip. Its lot and 1-based position
			// are collected once each for the message.
			bool found = true;
			int chip_count = tlo1.db1.conf.rack_size;
			string lot_id = "666";
            List<string> lot_list = new List<string>();
            List<string> pos_list = new List<string>();
			string msg_chips = "";

			for (int chip_nro = 0; chip_nro < chip_count; chip_nro++)
			{
				if (chip_bcs.bc_tab[chip_nro].exists)
				{
					bool add_to_list = true;
					lot_id = asp.chip_tab[chip_nro].lot_id;
					db.lotRow lot_row = this.lotti.find_lot(lot_id);
					if (lot_row != null)
					{
						DateTime lot_date = lot_row.expiration_date;
						DateTime current_date = DateTime.Now;
						if (lot_date.Year < current_date.Year)
						{
							found = false;
							add_to_list = false;
							asp.chip_tab[chip_nro].expired_chip = true;
						}
						if (lot_date.Year == current_date.Year)
						{
							if (lot_date.Month < current_date.Month)
							{
								found = false;
								add_to_list = false;
								asp.chip_tab[chip_nro].expired_chip = true;
							}
						}
						if (add_to_list == false)
						{
							if (!lot_list.Contains(lot_id))
							{
								lot_list.Add(lot_id);
							}
							if (!pos_list.Contains((chip_nro + 1).ToString()))
							{
								pos_list.Add((chip_nro + 1).ToString());
							}
						}
					}
				}
			}
			// The message is built even when nothing expired, but it is only shown when found is
			// false.
			msg_chips = make_and_list(lot_list);
			msg_chips = msg_chips + " " + LanguageResource.GetString("expired_chips_positions") + " ";
			msg_chips = msg_chips + make_and_list(pos_list);
			if (found == false)
			{
				// Expired chips may be run only if expired assays are enabled in the configuration
				// and the user holds one of the listed roles, and then only after OK. Otherwise
				// the run is refused with ERROR.
				bool auth = UserCredentials.GetCredentials(
					new UserCredentials.role[] 
					{ 
						UserCredentials.role.BELNETOR_ADMIN,
						UserCredentials.role.BELNETOR_USER
					}
				);
				string msg_qc = LanguageResource.GetString("expired_chips1") + " " + msg_chips + " " + LanguageResource.GetString("expired_chips2") + " ";
				if(tlo1.db1.conf.enable_expired_assays & auth)
				{
					message.ShowBoth(msg_qc + LanguageResource.GetString("expired_chips3"));					
					return last_click == DeviceClick.ok;
				}
				else
				{
                    SetDeviceStatus(DeviceStatus.ERROR);
                    RunLog("Run aborted, expired chips.");
                    message.ShowOk(msg_qc + LanguageResource.GetString("expired_chips3_abort"));
					return false;
				}
			}
			return true;
		}

		private void show_run_assay(bool hide_ras, bool run_ended)
		{//Obsolete GUI function removed
		}

		private bool check_qc_passed(out bool ok_pressed, bool last_qc_passed)
		{
            ok_pressed = false;

            // Applies only when passed_qc_since is positive; a value of 0 returns true without any
            // prompt.
            int qc_passed_since = tlo1.db1.conf.passed_qc_since;
			int rack_size = tlo1.db1.conf.rack_size;

			// if configured chip needs quality control check it
			if (qc_passed_since > 0)
			{
				// With no passed QC on record, a rack holding a QC chip counts as 0 days, so the
				// QC check can start working on a new instrument.
				int days_since_qc = controlRunStatus.DaysSincePassedQC;

				//Atleast something has happened for qc passed system to start working. This prevents the instument attached first time
                //To jump right away to 1 qc missing. 
				if (days_since_qc == ControlRunStatus.noPassedQCs)
				{
					if (chip_params.IsAnyChipQC(asp.chip_tab))
					{
						days_since_qc = 0;
					}
				}

				// Every present chip records the day count in its parameters before anything is
				// decided.
				for (int bi = 0; bi < rack_size; bi++)
				{
					if (chip_bcs.bc_tab[bi].exists)
					{
						asp.chip_tab[bi].days_since_last_qc = days_since_qc;
					}
				}

				//If its been too long since the last qc was ok, ask for clicking ok or cancel the run
				for(int bi = 0; bi < rack_size; bi++)
				{
					if (chip_bcs.bc_tab[bi].exists)
					{
						// The first present chip decides. Too many days or a failed last QC shows
						// the prompt and returns false, with ok_pressed taken from the answer.
						// With no passed QC on record it returns true with ok_pressed set.
						// Example: limit 30 and 31 days gives the prompt, while 30 days passes.
						if ((days_since_qc > qc_passed_since) || !last_qc_passed)
						{
							string msg_qc = LanguageResource.GetString("qc_passed_message1") + " " + p.name + " " + LanguageResource.GetString("qc_passed_message2") + " " + qc_passed_since.ToString() + " ";
							if (tlo1.db1.conf.enable_failed_qc_assays)
							{
								msg_qc = msg_qc + LanguageResource.GetString("qc_passed_message3_enable") + " " + LanguageResource.GetString("qc_passed_message4_enable");
							}
							else
							{
								msg_qc = msg_qc + LanguageResource.GetString("qc_passed_message3_disable") + " " + LanguageResource.GetString("qc_passed_message4_disable");
							}
                            if (days_since_qc != ControlRunStatus.noPassedQCs)
                            {
                                message.ShowBoth(msg_qc);
                                ok_pressed = (last_click == DeviceClick.ok);
                                return false;
                            }
                            else
                            {
                                ok_pressed = true;
                                return true;
                            }
						}
						else
						{
							// A negative day count that is not the no-QC marker means the clock
							// has moved back. This sets ERROR and returns false, with ok_pressed
							// taken from the answer.
							if ((days_since_qc < 0) && (days_since_qc != ControlRunStatus.noPassedQCs))
							{
                                SetDeviceStatus(DeviceStatus.ERROR);
								message.ShowBoth(LanguageResource.GetString("clock_changed_1") + " " + LanguageResource.GetString("clock_changed_2") + " " + LanguageResource.GetString("clock_changed_3"));
								ok_pressed = (last_click == DeviceClick.ok);
								return false;
							}
						}
					}
				}
			}
            return true;
		}

        private void get_qc_passed_days(out int qc_passed_last, out int qc_passed_next, out bool ec_passed, out bool oc_passed, out bool qc_valid, out bool qc_passed)
        {
            // Example: passed_qc_since 30 and 12 days since the last passed QC give qc_passed_last
            // 12 and qc_passed_next 18. qc_valid becomes true only when a passed QC is on record.
            qc_passed_last = 0;
            qc_passed_next = 0;
            ec_passed = true;
            oc_passed = true;
            qc_valid = false;
            qc_passed = false;

            if (instrument1 != null)
            {
                if (p != null)
                {
                    if (p.name != null)
                    {

                        ec_passed = controlRunStatus.IsECPassed;
                        if (ec_passed == false)
                        {
                            return;
                        }
                        oc_passed = controlRunStatus.IsOCPassed;
                        if (oc_passed == false)
                        {
                            return;
                        }
                        int qc_passed_since = tlo1.db1.conf.passed_qc_since;
                        int days_since_qc = controlRunStatus.DaysSincePassedQC;
                        if (days_since_qc != ControlRunStatus.noPassedQCs)
                        {
                            qc_valid = true;
                        }
                        qc_passed_last = days_since_qc;
                        qc_passed_next = qc_passed_since - days_since_qc;
                        qc_passed = controlRunStatus.IsQCPassed;
                    }
                }
            }           
        }

        // check if qc pass info should be shown in the inital screen
        private bool check_qc_passed_initial(out bool initial_qc_passed, bool qc_passed)
        {
            // Returns false only when the user does not confirm the overdue-QC prompt. Without a
            // passed QC on record, or with passed_qc_since 0, it passes silently.
            initial_qc_passed = true;

            bool qc_valid = false;
            
            int qc_passed_since = tlo1.db1.conf.passed_qc_since;
            int warn_limit = Program.TLOInstance.conf.row.qc_warn_days;
            
            // if configured chip needs quality control check it
            if (qc_passed_since > 0)
            {
                int days_since_qc = controlRunStatus.DaysSincePassedQC;
                if (days_since_qc != ControlRunStatus.noPassedQCs)
                {
                    qc_valid = true;
                }
                if (!qc_valid)
                {
                    return true;
                }
                // Overdue here means days >= the limit, or a failed last QC. With failed-QC assays
                // enabled the run continues silently, only marked through initial_qc_passed.
                if ((days_since_qc >= qc_passed_since) || !qc_passed)
                {
                    initial_qc_passed = false;
                    if (tlo1.db1.conf.enable_failed_qc_assays)
                    {
                        return true;
                    }
                    else
                    {
                        message.ShowBoth(LanguageResource.GetString("qc_passed_message1") + " " + p.name + " " + LanguageResource.GetString("qc_passed_message2") + " " + qc_passed_since.ToString() + " " + LanguageResource.GetString("qc_passed_message_initial"));
                        return (last_click == DeviceClick.ok);
                    }
                }
                else
                {
                    // Not overdue but within qc_warn_days: a warning with the remaining days
                    // replaces "<x>". Example: limit 30, 27 days and a window of 5 give remains 3
                    // and the warning. With failed-QC assays enabled no warning is shown.
                    int remains = qc_passed_since - days_since_qc;
                    if (remains <= warn_limit)
                    {
                        if (tlo1.db1.conf.enable_failed_qc_assays)
                        {
                            return true;
                        }
                        message.ShowOk(LanguageResource.GetString("qc_warn_message1").Replace("<x>", remains.ToString()));
                        return true;
                    }
                }
            }
            return true;
        }

        private bool check_oc_passed()
        {
            // Shows the OC-failed message with the instrument name when the OC did not pass, and
            // returns that status.
            string instrument_name = p.name;

            bool res = controlRunStatus.IsOCPassed;

            if (!res)
            {
                message.ShowOk(LanguageResource.GetString("oc_failed1") + " " + instrument_name + " " + LanguageResource.GetString("oc_failed2"));
            }
            return res;
        }


		public bool run_assay(device.assay_start_type start_type)
		{
			//Do the run for each chip
			for (int chip_nro = 0, count = tlo1.db1.conf.rack_size; chip_nro < count; chip_nro++)
			{
                // Only the first present slot with a barcode starts the run. Its analyte's assay
                // type and multiplex interpretation are copied into that slot, and its assay ID is
                // used. If no slot qualifies, the chips are ejected and false is returned.
                if(asp.chip_tab[chip_nro].exists && !asp.chip_tab[chip_nro].missing_barcode)
				{
					string assay_id = asp.chip_tab[chip_nro].assay_id;
					db.analyteRow analyte_row = this.anal.get_analyte_row(asp.chip_tab[chip_nro].analyte_id1);
					if (analyte_row != null)
					{
                        asp.chip_tab[chip_nro].assay_type = (assay_params.assay_type)analyte_row.assay_type;
                        asp.chip_tab[chip_nro].ma_interpretation = (assay.e_multiplex_assay_interpretation)analyte_row.interpretation;
                        run_assay(assay_id, start_type);
					}
                    return true;
				}
			}
            eject_chips();
            return false;
        }

        private void show_automatic_report(string run_number)
        {            
            // Produces a report when the operator has a user record. The third argument is true
            // only for users set to receive e-mail in PDF format, and printing follows the
            // auto_print setting.
            user user1 = new user(tlo1);
            db.userRow user_row;
            user_row = user1.find_user(operator_name);
            if (user_row != null)
            {
                report report1 = new report();
                bool sent_report1 = false;
                bool sent_report2 = false;
                int email_format = user_row.email_format;
                
                if (user_row.sent_to_email == 1)
                {
                    if (email_format == (int)ucEditUser.e_email_format.pdf)
                    {
                        sent_report2 = true;
                    }
                }
                bool print = Program.TLOInstance.conf.row.auto_print;

                report1.automatic_report(run_number, this.tlo1, sent_report2, sent_report1, print);
            }
        }
		

		// get next run number
		private bool get_run_number(out string number)
		{
			// Takes the next run number from the database and starts a new protocol log file named
			// after it; the method always returns true.
			number = DatabaseUtils.GetNextRunNumber();
			
			GetUcDevice().CreateNewLogFile(number);

			return true;	// OK
		}

        //Setup and run assay
		public error.error_code run_assay(string assay_id, assay_start_type start_type1)
		{
			//Call the instrument run function
			this.run_started = System.DateTime.Now;
			// Each call draws a new run number. If the assay exists, its XML becomes the node
			// tree, the status turns running, the rack's chips are recorded as started, and the
			// tree goes to the assay thread; otherwise a message is shown. It returns ok in both
			// cases.
			this.assay_tree = new node(node.node_type.assay_run);

			if (!this.get_run_number(out run_number))
			{
				return error.error_code.unknown_error;
			}

			ras.set_run_number(run_number);

			error.error_code return_value1 = error.error_code.ok;

			db.assayRow assay_row;
			if (this.assay_obj.get_assay(assay_id, out assay_row) == assay.error.ok)
			{
				string xml_string = assay_row.xml_data;
				this.assay_tree.read_assay_from_string(xml_string);
				run_status = DeviceAssayStatus.running;
				ras.update_interrupt_button(run_status);
				save_started_chips(chip_bcs, start_type1);
				assay_thread1.start_assay_run(this.assay_tree); //call
			}
			else
			{
				message.ShowOk(LanguageResource.GetString("error_no_assay"));
			}
			return return_value1;
		}

        error.error_code run_quick_ec_test(out e_quick_ec_result qec_result)
        {
            // Success counts as passed and ElectronicsFailure as failed; both return ok, so the
            // run goes on and the outcome is judged later. Any other instrument error returns
            // device_error.
            qec_result = e_quick_ec_result.qec_no_result;

            device_error1 = instrument1.PerformEC();

            if (device_error1 == InstrumentError.Success)
            {
                qec_result = e_quick_ec_result.qec_passed;
                RunLog("quick electronic test passed");
            }
            else if (device_error1 == InstrumentError.ElectronicsFailure)
            {
                qec_result = e_quick_ec_result.qec_failed;
                RunLog("quick electronic test failed");
            }
            else
            {
                RunLog("quick electronic test failed");
                return error.error_code.device_error;
            }
            return error.error_code.ok;
        }


        error.error_code run_quick_oc_test(out e_quick_oc_result qoc_result)
        {
            // Success counts as passed and OpticsFailure as failed; both return ok. Any other
            // instrument error returns device_error.
            qoc_result = e_quick_oc_result.qoc_no_result;

            device_error1 = instrument1.PerformShortOC();

            if (device_error1 == InstrumentError.Success)
            {
                qoc_result = e_quick_oc_result.qoc_passed;
                RunLog("quick optical test passed");
            }
            else if (device_error1 == InstrumentError.OpticsFailure)
            {
                qoc_result = e_quick_oc_result.qoc_failed;
                RunLog("quick optical test failed");
            }
            else
            {
                RunLog("quick optical test failed");
                return error.error_code.device_error;
            }
            return error.error_code.ok;
        }

        private error.error_code get_oc_params(assay_params asp)
        {
            // Copies the first three normalized background values from the instrument and the
            // three expected OC signals from slot 0's lot into asp.oc_params. An unknown lot
            // returns unknown_error.
            string lot_id = asp.chip_tab[0].lot_id;
            uint[] background = instrument1.NormalizedBackground;
            optical_parameters oc_params = asp.oc_params;
            oc_params.norm_bg_label1 = (int)background[0];
            oc_params.norm_bg_label2 = (int)background[1];
            oc_params.norm_bg_label3 = (int)background[2];
            db.lotRow lot_row = lotti.find_lot(lot_id);
            if (lot_row != null)
            {
                oc_params.oc_signal_label1 = lot_row.oc_signal_label1;
                oc_params.oc_signal_label2 = lot_row.oc_signal_label2;
                oc_params.oc_signal_label3 = lot_row.oc_signal_label3;
            }
            else
            {
                RunLog("could not find oc lot info");
                return error.error_code.unknown_error;
            }
            return error.error_code.ok;
        }

        public error.error_code handle_run_assay_instrument(node assay_tree, assay_params asp, out assay_result assayResult)
		{
			// EC runs do the quick electronic test and then the quick optical test, while OC runs
			// do the quick optical test and the OC parameter lookup. Any error there returns
			// before the run is recorded. The run is then registered with add_started_run and
			// executed by the instrument, whose error maps to ok or device_error.
			assayResult = null;

			this.tlo1.audit1.Info(LanguageResource.GetString("assay_run_started") + " " + p.name);
            RunLog("Assay run started in " + p.name);

            // Both quick results start as no_result, so normal runs carry that value into the
            // conclusions.
            asp.qec_result = e_quick_ec_result.qec_no_result;
            asp.qoc_result = e_quick_oc_result.qoc_no_result;

            error.error_code run_error;

            if (this.assay_start_type1 == device.assay_start_type.ec)
            {
                run_error = run_quick_ec_test(out asp.qec_result);
                if (run_error != error.error_code.ok)
                {
                    return run_error;
                }
            }

            if (this.assay_start_type1 == device.assay_start_type.ec ||
				 this.assay_start_type1 == device.assay_start_type.oc)
            {
                run_error = run_quick_oc_test(out asp.qoc_result);
                if (run_error != error.error_code.ok)
                {
                    return run_error;
                }
            }
            if (assay_start_type1 == device.assay_start_type.oc)
            {
                run_error = get_oc_params(asp);
                if (run_error != error.error_code.ok)
                {
                    return run_error;
                }
            }


			if (this.assay_run_obj.add_started_run(this) != assay_run.assay_run_error.ok)
			{
				return error.error_code.unknown_error;
			}

			assayResult = new assay_result();
			assayResult.assay_run_id = this.run_number;
            device_error1 = instrument1.RunAssay(assay_tree, assayResult);
            if (device_error1 == InstrumentError.Success)
            {
                run_error = error.error_code.ok;
            }
            else
            {
                run_error = error.error_code.device_error;
            }

			tlo1.audit1.Info(LanguageResource.GetString("assay_run_stopped_result") + " " + p.name + " " + device_error(device_error1, p.name));
			RunLog("Assay run finished, result: " + device_error(device_error1, p.name));
			return run_error;		
		}

		private void end_run()
		{
			// Redraws the running-assay panel in its finished state: remaining time cleared,
			// interrupt button updated, sample names shown as run ended, and the panel positioned.
			ras.clear_remaining_time_end();
			ras.update_interrupt_button(run_status);
			bool hide_ras = false;
			int rack_size = tlo1.db1.conf.rack_size;
			bool run_ended = true;
			ras.set_sample_names(rack_size, asp.chip_tab, asp, run_ended);
			ras.set_position_invoke(hide_ras, asp);
		}

		//This function marks the rack's chips as used in the database, but not actually submitted until later
		private void save_started_chips(chip_barcodes chip_bcs, device.assay_start_type start_type1)
		{
			// OC runs record only defined slots, and only the first of them gets first_oc true.
			// Every other run records all slots with first_oc true.
			bool first_oc = true;
			if(start_type1 == device.assay_start_type.oc)
			{
				for(int i = 0; i < tlo1.db1.conf.rack_size; i++)
				{
					if(chip_bcs.bc_tab[i].defined)
					{
						chip_obj.add_started_chip(chip_bcs.bc_tab[i], first_oc);
						first_oc = false;
					}
				}
				return;
			}

			for(int chip_nro = 0; chip_nro < tlo1.db1.conf.rack_size; chip_nro++)
			{
				chip_obj.add_started_chip(chip_bcs.bc_tab[chip_nro], first_oc);
			}
		}

		//General method for checking whether a chip passes QC and what its values are.  Wrapper for various conclusion calculation methods
		protected error.error_code calc_positivity(assay_result assayResult, out List<conclusions.pos_item> positivity_list, device.assay_start_type assay_start_type1)
		{
			// Calculates the conclusions with a fresh conclusion object and lot count increments
			// disabled, and writes them to the log only when the calculation succeeds.
			positivity_list = new List<conclusions.pos_item>();
			conclusions.conclusion conclusion1 = new conclusions.conclusion(this);
			bool disable_lot_count_increment = true;
			error.error_code return_value = conclusion1.calculate_positivity(this.asp, assayResult, positivity_list, disable_lot_count_increment, assay_start_type1);
			if (return_value != error.error_code.ok)
			{
				return return_value;
			}
            conclusion1.write_conclusions_to_log(asp, positivity_list);
			return return_value;
		}

		//If the assay run was an EC or OC run and it fails, in addition to blocking the user from doing a normal run and making a note of it in the database, 
		//we also write the failure in the log repository
		private void write_ec_oc_failed_results(List<conclusions.pos_item> positivity_list, string run_number, chip_params[] chip_tab, assay_params asp)
		{

			// An EC chip fails when its QC or either quick test did not pass, and an OC chip fails
			// when any of its three label results is QC_failed. One error line is written, naming
			// the type of the last failure found. positivity_list and chip_tab are indexed
			// together.
			bool failed = false;
			string run_reason = "";

			for (int i = 0; i < positivity_list.Count; i++)
			{
				if (!chip_tab[i].exists)
				{
					continue;
				}
				if (chip_tab[i].assay_type == assay_params.assay_type.electronic_check)
				{
					if (positivity_list[i].qc_result1 != conclusions.e_qc_result.QC_passed ||
						asp.qec_result != conclusions.e_quick_ec_result.qec_passed ||
						asp.qoc_result != conclusions.e_quick_oc_result.qoc_passed)
					{
						failed = true;
						run_reason = LanguageResource.GetString("assay_type_ec");
					}
				}
				if (chip_tab[i].assay_type == assay_params.assay_type.optical_check)
				{
					conclusions.pos_item pos1 = positivity_list[i];
					if (pos1.qc_result1 == conclusions.e_qc_result.QC_failed)
					{
						failed = true;
						run_reason = LanguageResource.GetString("assay_type_oc");
					}
					if (pos1.qc_result2 == conclusions.e_qc_result.QC_failed)
					{
						failed = true;
						run_reason = LanguageResource.GetString("assay_type_oc");
					}
					if (pos1.qc_result3 == conclusions.e_qc_result.QC_failed)
					{
						failed = true;
						run_reason = LanguageResource.GetString("assay_type_oc");
					}
				}
			}
			if (failed)
			{
				tlo1.log.Error(run_reason + " " + LanguageResource.GetString("failed"));  //Write the error down in the repository
			}
		}

        //The method that deals with the result of the assay.
		public void handle_result(assay_result assayResult, error.error_code error1, string error_msg)
		{
		}

		public void set_test_row(List<test_ds.testRow> test_rows)
        {
            // Hands test rows to the simulated instrument. instrument1 must then be a
            // sim_InstrumentServer, otherwise the cast throws InvalidCastException.
            if (instrument1 != null)
            {
                ((sim_InstrumentServer)instrument1).set_test_row(test_rows);
            }
		}

        public void add_test_data_to_db(object param)
        {
            // Qualitative
            chip_params chipParams;
            // Seeds the database with test runs. For each assay and lot pair it loads a prepared
            // parameter set and item list from test_data, puts them in the one-slot asp, and calls
            // the matching sub, which stores one run per item. asp is replaced by this one-slot
            // table, so this shares state with any run in progress.
            chip_params[] chip_tab1 = new chip_params[1];
            asp = new assay_params();
            asp.chip_tab = chip_tab1;

			RunLog("adding qualitative test assays");
            List<test_item> test_list;

			test_data.get_test_data_qualitative(out chipParams, out test_list);

            chipParams.assay_id = "6";
			chipParams.lot_id = "00001";
			asp.chip_tab[0] = chipParams;
            add_test_data_to_db_sub(test_list);

			RunLog("adding ad1 test assays");
			test_data.get_test_data_ad(out chipParams, out test_list);
			
			chipParams.assay_id = "21";
			chipParams.lot_id = "00021";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_ad_sub(test_list);	

			RunLog("adding ad2 test assays");
			test_data.get_test_data_ad(out chipParams, out test_list);

			chipParams.assay_id = "22";
			chipParams.lot_id = "00022";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_ad_sub(test_list);	

			RunLog("adding ad3 test assays");
			test_data.get_test_data_ad(out chipParams, out test_list);

			chipParams.assay_id = "23";
			chipParams.lot_id = "00023";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_ad_sub(test_list);	

			RunLog("adding ad4 test assays");
			test_data.get_test_data_ad(out chipParams, out test_list);

			chipParams.assay_id = "24";
			chipParams.lot_id = "00024";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_ad_sub(test_list);	

			RunLog("adding ad5 test assays");
			test_data.get_test_data_ad(out chipParams, out test_list);

			chipParams.assay_id = "25";
			chipParams.lot_id = "00025";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_ad_sub(test_list);			

			RunLog("adding multiplex independent test assays");
			chipParams.ma_interpretation = assay.e_multiplex_assay_interpretation.independent;
			List<test_item_mpx> test_list_mpx;
			test_data.get_test_data_multiplex_independent(out chipParams, out test_list_mpx);
						
			chipParams.assay_id = "11";
			chipParams.lot_id = "00011";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_multiplex_sub(test_list_mpx);

			RunLog("adding multiplex both must be positive test assays");
			chipParams.ma_interpretation = assay.e_multiplex_assay_interpretation.both_positive;
			test_data.get_test_data_multiplex_both_positive(out chipParams, out test_list_mpx);
						
			chipParams.assay_id = "12";
			chipParams.lot_id = "00012";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_multiplex_sub(test_list_mpx);

			RunLog("adding multiplex both must be positive special test assays");
			chipParams.ma_interpretation = assay.e_multiplex_assay_interpretation.both_special;
			test_data.get_test_data_multiplex_either_positive(out chipParams, out test_list_mpx);

			chipParams.assay_id = "13";
			chipParams.lot_id = "00013";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_multiplex_sub(test_list_mpx);
						
			RunLog("adding multiplex either must be positive test assays");
			chipParams.ma_interpretation = assay.e_multiplex_assay_interpretation.either_positive;
			test_data.get_test_data_multiplex_either_positive(out chipParams, out test_list_mpx);

			chipParams.assay_id = "14";
			chipParams.lot_id = "00014";
			asp.chip_tab[0] = chipParams;
			add_test_data_to_db_multiplex_sub(test_list_mpx);

			RunLog("adding test assays ended");
		}

        public void add_test_data_to_db_sub(List<test_item> test_tab)
        {
			pos_item pos1;
            // Each item reuses the same chip_params, sets its sample type, calculates a
            // qualitative conclusion and stores it under a new run number with an empty result
            // list.
            chip_params chipParams = asp.chip_tab[0];
            chipParams.exists = true;

            operator_name = UserCredentials.userName.ToString();

            foreach (test_item t1 in test_tab)
            {
                int i = test_tab.IndexOf(t1);
                chipParams.user_sample_type = t1.user_sample_type;

                double f1;
                double f2;

                bool is_service_operation = false;
                bool is_multiplex_conclusion_parameter = true;

                this.conclusion1.calculate_positivity_qualitative(t1.s1, t1.n1, t1.s2, t1.n2, is_multiplex_conclusion_parameter, chipParams, out f1, out f2, out pos1, is_service_operation);

				List<pos_item> pos_items_list = new List<pos_item>();
				pos_items_list.Add(pos1);

			    List<result> result_list = new List<result>();

                chip_barcodes chip_bcs = new chip_barcodes();
                chip_bcs.bc_tab[0].exists = true;
                this.get_run_number(out run_number);

                assay_run_obj.add_test_run(run_number, result_list, this, tlo1, pos_items_list, asp);


            }
        }

    
        public void add_test_data_to_db_ad_sub(List<test_item> test_tab)
        {
			// Same as the qualitative version, but the conclusion is calculated with the allelic
			// discrimination rules.
			pos_item pos1;
			chip_params chipParams = asp.chip_tab[0];
			chipParams.exists = true;

			operator_name = UserCredentials.userName.ToString();

			foreach (test_item t1 in test_tab)
			{
				int i = test_tab.IndexOf(t1);

				chipParams.user_sample_type = t1.user_sample_type;

				double f1;
				double f2;

				bool is_service_operation = false;
				bool is_multiplex_conclusion_parameter = true;

				this.conclusion1.calculate_positivity_allelic_discrimination(t1.s1, t1.n1, t1.s2, t1.n2, is_multiplex_conclusion_parameter, chipParams, out f1, out f2, out pos1, is_service_operation);

				List<pos_item> pos_items_list = new List<pos_item>();
				pos_items_list.Add(pos1);

				List<result> result_list = new List<result>();

				chip_barcodes chip_bcs = new chip_barcodes();
				chip_bcs.bc_tab[0].exists = true;
				this.get_run_number(out run_number);

				assay_run_obj.add_test_run(run_number, result_list, this, tlo1, pos_items_list, asp);


			}
		}

        public void add_test_data_to_db_multiplex_sub(List<test_item_mpx> test_tab)
        {
            pos_item pos1;
			// Multiplex variant: both sample types are set, and the conclusion uses three signal
			// and noise pairs.
			chip_params chipParams = asp.chip_tab[0];
			chipParams.exists = true;

            operator_name = UserCredentials.userName.ToString();

            foreach (test_item_mpx t1 in test_tab)
            {
                int i = test_tab.IndexOf(t1);

                chipParams.user_sample_type = t1.user_sample_type;
                chipParams.user_sample_type2 = t1.user_sample_type2;
                
                double f1;
                double f2;
                double f_extra;

                bool is_service_operation = false;
                bool is_multiplex_conclusion_parameter = true;

                this.conclusion1.calculate_positivity_multiplex(t1.s1, t1.n1, t1.s2, t1.n2, t1.s3, t1.n3, is_multiplex_conclusion_parameter, chipParams, out f1, out f2, out f_extra, out pos1, is_service_operation);

				List<pos_item> pos_items_list = new List<pos_item>();
				pos_items_list.Add(pos1);


				List<result> result_list = new List<result>();

                chip_barcodes chip_bcs = new chip_barcodes();
                chip_bcs.bc_tab[0].exists = true;
				chip_bcs.bc_tab[0].chip_serial_number = "1234";
                this.get_run_number(out run_number);

                assay_run_obj.add_test_run(run_number, result_list, this, tlo1, pos_items_list, asp);
            }

            
        }

        private void run_standby_assay(string assay_id, assay_params asp)
        {
            //Call the instrument run function
            this.run_started = System.DateTime.Now;
            // Loads the standby assay XML and takes a new run number. It then runs the assay on
            // this thread while HeatingMonitor reports the time to reach 34 °C. Success sets
            // standby_run_done and STANDBY; failure sets ERROR, zips the error log and shows the
            // error. An unknown assay throws, and run_standby catches it.
            node standby_assay_tree = new node(node.node_type.assay_run);

            db.assayRow assay_row;
            assay.error aerror = this.assay_obj.get_assay(assay_id, out assay_row);
            if (aerror == assay.error.ok)
            {
                string xml_string = assay_row.xml_data;
                standby_assay_tree.read_assay_from_string(xml_string);

				assay_result assay_result1 = new assay_result();

				if (get_run_number(out run_number))
				{
					assay_result1.assay_run_id = run_number;
					assay_result1.result_list = new List<result>();

					// The chassis reading is in tenths of a degree, so 215 becomes 21.5 °C.
					this.preStandbyTemperature = ((InstrumentServer)instrument1).Device.TempControlGetTemperature() / 10.0;
					RunLog("Chassis start temperature is: " + preStandbyTemperature + "°C");
					RunLog("Chassis heat time is: " + HeatingMonitor.GetTimeEstimateInString(preStandbyTemperature, 34.0));
					heatingMonitor = new HeatingMonitor(GetUcDevice().UpdateHeatTime, preStandbyTemperature, 34.0);
					heatingMonitor.Start();
					RunLog("Standby run started");
					// RunAssay blocks until the standby run ends, and only then is the monitor
					// asked to stop.
					InstrumentError instrument_error=instrument1.RunAssay(standby_assay_tree, assay_result1);
					heatingMonitor.RequestStop();
					if (instrument_error == InstrumentError.Success)
					{
						RunLog("Standby run finished");
						standby_run_done = true;
						GetUcDevice().ZipLogFile(directories.assay_run_log_path);
                        SetDeviceStatus(DeviceStatus.STANDBY);
					}
					else
					{
                        SetDeviceStatus(DeviceStatus.ERROR);
						string error_str = this.device_error(instrument_error, p.name);
                        RunLogError("Standby run failed: " + error_str);
						GetUcDevice().ZipLogFile(directories.error_log_path);

						message.ShowOk(LanguageResource.GetString("error_standby_run_failed") + " " + error_str);
					}
					return;
				}
            }
            else
            {
                throw new System.Exception("Could not start assay run. assay_obj.get_assay() with assay id = " + assay_id + " returned " + aerror.ToString());
            }
        }

		public void run_standby(object param)
		{
			try
			{
				// HEATING stays until run_standby_assay sets STANDBY or ERROR. A missing standby
				// protocol or any exception sets ERROR.
				SetDeviceStatus(DeviceStatus.HEATING);

				db.analyteRow analyte_row;
				db.assayRow assay_row = lotti.find_standby_protocol(anal, assay_obj, out analyte_row);
				if (assay_row == null)
				{
                    SetDeviceStatus(DeviceStatus.ERROR);
                    RunLogError("Standby protocol not found.");
					message.ShowOk(LanguageResource.GetString("error_no_standby_protocol"));
					return;
				}

				assay_params asp = new assay_params();

				this.run_standby_assay(assay_row.assay_id, asp);
			}
			catch (System.Exception ex)
			{
                SetDeviceStatus(DeviceStatus.ERROR);
                RunLogError("Exception while running standby: " + ex.ToString());
			}
		}

		//Update the remaining run time, based on how much time has passed since the beginning of the assay
        public double remaining_assay_time_s()
		{
			//get the time right now
			DateTime t_now = System.DateTime.Now;
			// Example: an estimate of 3000 s with 1200 s since time_mark gives 1800 s; past the
			// estimate the value stays at 0.
			TimeSpan t_diff = t_now - this.time_mark;
			double t_remaining = this.estimated_time - t_diff.TotalSeconds;
			if(t_remaining < 0.0)
			{
				t_remaining = 0.0;
			}
			this.remaining_time = t_remaining;
			return t_remaining;
		}

		private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
		{
		    // Has timer-event parameters but is called directly with nulls from the polling loop
		    // of the assay sequence.
		    remaining_assay_time_s();
            ras.set_remaining_time(this.estimated_time, Math.Round(this.remaining_time)); 
		}

		public void run_ec(object param)
		{
			// Queued entry for an EC run; it takes the same path, including log zipping, as a
			// normal run.
			RunAssayAndWriteLogFile(device.assay_start_type.ec);
		}


		public void run_oc(object param)
		{
			RunAssayAndWriteLogFile(device.assay_start_type.oc);
		}

		//Check the rack for cleaning barcodes (It may include regular sample barcodes as well)
		private bool check_cleaning(chip_barcodes chip_bcs)
		{
			// True only if at least one slot has a cleaning barcode and all four slots hold a
			// chip.
			bool found_cleaning = true;

			bool found_cleaning_barcode = false;

			for (int i = 0; i < 4; i++)
			{
				if (chip_bcs.bc_tab[i].sample_type == e_sample_type.cleaning)
				{
					found_cleaning_barcode = true;
				}

				if (chip_bcs.bc_tab[i].exists == false)
				{
					found_cleaning = false;
				}
			}

			if (found_cleaning_barcode && found_cleaning)
			{
				return true;
			}
			return false;
		}

		//Read barcodes for a cleaning rack and start the cleaning process
		public void run_cleaning(object param)
		{
			// Without an instrument the status becomes UNCONNECTED and nothing else happens.
			if (instrument1 == null)
			{
                SetDeviceStatus(DeviceStatus.UNCONNECTED);
				return;
			}

			this.chip_bcs = new chip_barcodes();
			for (int chip_i1 = 0; chip_i1 < tlo1.db1.conf.rack_size; chip_i1++)
			{
                string barcode = "";
                this.chip_bcs.bc_tab[chip_i1].barcode = barcode;
				this.chip_bcs.bc_tab[chip_i1].defined = false;
			}
			this.RunLog("reading barcodes");
			message.WaitForClick = false;
			message.ShowOk(LanguageResource.GetString("reading_barcodes"), new System.Action(()=>break_run()), LanguageResource.GetString("cancel"));

			InstrumentError error;

			// Barcodes are read with a cancel button that calls break_run, the same way as in the
			// assay sequence.
			error = instrument1.ReadBarcodes(chip_bcs);

			message.Hide();

			if (error != InstrumentError.Success)
			{
                SetDeviceStatus(DeviceStatus.ERROR);
                RunLogError("Reading barcodes failed: " + error.ToString());
				message.ShowOk(
					LanguageResource.GetString("read_barcodes_failed") + " " +
					device_error(error, p.name));
				return;
			}

			// The chips are ejected before the rack is checked; a rack that is not a full cleaning
			// rack ends with ERROR and a message.
			instrument1.EjectChips();
			chip_bcs.decode_barcodes();

			bool is_cleaning = check_cleaning(chip_bcs);
			if (!is_cleaning)
			{
                SetDeviceStatus(DeviceStatus.ERROR);
                RunLogError("Cleaning barcodes failed.");
				message.ShowOk(
					LanguageResource.GetString("cleaning_barcodes_failed"));
				return;
			}

			runCleaningAssay();            
		}

		private void runCleaningAssay()
		{
		    // Shows a wait message whose button calls abort_cleaning, runs StartCleaning on this
		    // thread, then hides the message. Success and failure both end in STANDBY; failure
		    // first sets ERROR and shows the error.
		    message.WaitForClick = false;
		    message.ShowOk(LanguageResource.GetString("cleaning_wait"), new System.Action(()=>abort_cleaning()), LanguageResource.GetString("cleaning_interrupt"));

		    InstrumentError error;
            RunLog("Calling StartCleaning()");
			error = instrument1.StartCleaning();

		    message.Hide();

		    if (error != InstrumentError.Success)
		    {
                SetDeviceStatus(DeviceStatus.ERROR);
                RunLogError("StartCleaning() failed: " + error.ToString());
		        message.ShowOk(device_error(error, p.name));
                SetDeviceStatus(DeviceStatus.STANDBY);
		        return;
		    }

		    instrument1.EjectChips();

            RunLog("Cleaning ended successfully.");
		    message.ShowOk(LanguageResource.GetString("cleaning_successfull"));
            SetDeviceStatus(DeviceStatus.STANDBY);
		}

		public void abort_cleaning()
		{
			instrument1.AbortCleaning();
		}

        public void set_instrument_name(object param)
        {
            // The parameter must be a string.
            string name = (string)param;
            instrument1.Name = name;
        }

        public void save_parameters(object param)
        {
            // Reloads the stored parameter string for this serial number into p.parameters and
            // checks that it parses. It then enables updates and passes it by reference to
            // CheckParameters. An instrument error disables updates again, and every failure sets
            // ERROR and reports through ParameterUploadingError.
            if (db_device1.get_params(p.instrument_serial_number, out p.parameters) == db_device.error.ok)
            {
                var instrumentParameters = new InstrumentParameters();
                bool isParametersValid = instrumentParameters.ReadFromString(p.parameters);
                if (isParametersValid)
                {
                    instrument1.EnableParameterUpdate = true;
                    InstrumentError error = instrument1.CheckParameters(ref p.parameters);
                    string error_str = device_error(error, p.name);

                    if (error == InstrumentError.Success)
                    {
                        RunLog("Save parameters succeeded");
                        tlo1.audit1.Info("Save parameters succeeded");
                        message.ShowOk(LanguageResource.GetString("save_parameters_succeeded"));
                    }
                    else
                    {
                        SetDeviceStatus(DeviceStatus.ERROR);
                        instrument1.EnableParameterUpdate = false;
                        ParameterUploadingError("Uploading parameters to the instrument failed: " + error_str, error_str);
                    }
                }
                else
                {
                    SetDeviceStatus(DeviceStatus.ERROR);
                    ParameterUploadingError("Uploading parameters to the instrument failed: Parameters in the database are corrupt.", "");
                }
            }
            else
            {
                SetDeviceStatus(DeviceStatus.ERROR);
                ParameterUploadingError("Uploading parameters to the instrument failed: Could not find parameter data from device database", "");
            }
        }

        private void ParameterUploadingError(string logMessage, string userInfo)
        {
            // Logs the detailed text and shows the localized failure message followed by userInfo,
            // which is empty when the stored data itself was the problem.
            RunLogError(logMessage);
            message.ShowOk(LanguageResource.GetString("save_parameters_failed") + " " +  userInfo);
        }

		private void CheckSledError(InstrumentError err)
		{
			// The message is built even on success but only used on failure.
			string msg = device_error(err, p.name);
			if(err != InstrumentError.Success)
			{
				RunLog("Sled move failed: " + msg);
				message.ShowOk(LanguageResource.GetString("sled_move_failed") + " " + msg);
			}
		}

		public void move_sled_up(object param)
		{
			// Up and down move along the second axis, left and right along the first. Down and
			// right pass negative steps, so move_sled_down with 50 calls MoveSled(0, -50).
			int steps = (int)param;
			RunLog("move sled up");
			tlo1.audit1.Info("move sled up");
			InstrumentError err = instrument1.MoveSled(0, steps);
			CheckSledError(err);
		}

		public void move_sled_down(object param)
		{
			int steps = (int)param;
			RunLog("move sled down");
			tlo1.audit1.Info("move sled down");
			InstrumentError err = instrument1.MoveSled(0, -steps);
			CheckSledError(err);
		}

		public void move_sled_left(object param)
		{
			int steps = (int)param;
			RunLog("move sled left");
			tlo1.audit1.Info("move sled left");
			InstrumentError err = instrument1.MoveSled(steps, 0);
			CheckSledError(err);
		}

		public void move_sled_right(object param)
		{
			int steps = (int)param;
			RunLog("move sled right");
			tlo1.audit1.Info("move sled right");
			InstrumentError err = instrument1.MoveSled(-steps, 0);
			CheckSledError(err);
		}

		public void set_auto_eject(object param)
		{
			bool enable = (bool)param;
			instrument1.AutoEjectOnError = enable;
			if(enable)
			{
				RunLog("AutoEjectOnError set");
				tlo1.audit1.Info("AutoEjectOnError set");
			}
			else
			{
				RunLog("AutoEjectOnError reset");
				tlo1.audit1.Info("AutoEjectOnError reset");
			}
		}

        /// <summary>
        /// Avoiding sled move out of manual mode as a precaution
        /// </summary>
        public void get_auto_eject(object param)
        {
        }

        public void enable_lid_checking(object param)
        {
            bool enable = (bool)param;
            instrument1.LidCheckEnabled = enable;
            if (enable)
            {
                RunLog("LidCheckEnabled set");
                tlo1.audit1.Info("LidCheckEnabled set");
            }
            else
            {
                RunLog("LidCheckEnabled reset");
                tlo1.audit1.Info("LidCheckEnabled reset");
            }
        }

        /// <summary>
        /// Avoiding lid checking out of manual mode as a precaution
        /// </summary>
        public void get_enable_lid_checking(object param)
        {
        }

		public void move_sled(object param)
		{
			// The parameter is a localized menu label compared with the same resource strings, and
			// an unmatched label does nothing. The home entry targets Block1 with homing set, so
			// only SledHome runs.
			string dir = (string)param;
            var pos = InstrumentSledLocation.Block1;
            var homing = false;
			if (dir == LanguageResource.GetString("service_block1"))
            {
                pos = InstrumentSledLocation.Block1;
            }
            else if (dir == LanguageResource.GetString("service_block2"))
            {
                pos = InstrumentSledLocation.Block2;
            }
            else if (dir == LanguageResource.GetString("service_block3"))
            {
                pos = InstrumentSledLocation.Block3;
            }
            else if (dir == LanguageResource.GetString("service_peltier"))
            {
                pos = InstrumentSledLocation.Peltier;
            }
            else if (dir == LanguageResource.GetString("service_measurement"))
            {
                pos = InstrumentSledLocation.Measurement;
            }
            else if (dir == LanguageResource.GetString("service_sealer"))
            {
                pos = InstrumentSledLocation.Sealer;
            }
            else if (dir == LanguageResource.GetString("service_home"))
            {
                pos = InstrumentSledLocation.Block1;
                homing = true;
            }
            else
            {
                return;
            }
            RunLog("move sled to block " + dir);
            tlo1.audit1.Info("move sled to block " + dir);
    
            // The sled is homed before every move, and only a successful homing is followed by the
            // move to the chosen location.
            InstrumentError err = instrument1.SledHome();

            //Resume normal operation
            if (err == InstrumentError.Success && !homing)
            {
                err = instrument1.MoveSled(pos);
            }

            CheckSledError(err);
		}

        string GetLocalizedTemperatureErrorMessage()
		{
			// Starts with the generic abnormal-temperature text. With a positive captured error, a
			// chassis error gives the over-limit text, and a measurement heater error during an EC
			// or OC run gives the wait-to-cool text. A NaN from a failed parse fails the > 0 test
			// and keeps the generic text.
			string msg = LanguageResource.GetString("error_abnormal_temperature");

			if (heaterErrorInC > 0)
			{
				if (exceptionGeneratedHeater == ExceptionGeneratedHeater.Chassis)
				{
					msg = LanguageResource.GetString("error_chassis_over_limit");
				}

			    var epLocal = assay_start_type1 == assay_start_type.oc || assay_start_type1 == assay_start_type.ec;
				if (exceptionGeneratedHeater == ExceptionGeneratedHeater.Measurement && epLocal)
				{
					msg = LanguageResource.GetString("error_wait_for_cool");
				}
			}
			return msg;
		}

        /// <summary>
        /// Asks the instrument to collect its log and then returns heaterErrorInC, which
        /// CheckForTemperatureErrors fills from log messages. The cast needs a real
        /// InstrumentServer.
        /// </summary>
        public double UpdateAndGetHeaterErrorInC()
        {
            ((InstrumentServer)instrument1).CollectLog();
            return heaterErrorInC;
        }

        //Return a comprehensible error message from an error code returned by the reader
        protected string device_error(InstrumentError error, string instrument)
        {
            // Maps each InstrumentError to a localized message, inserting the instrument name
            // where the text needs it. Codes not listed give "unknown error".
            if (error == InstrumentError.Success)
            {
                return LanguageResource.GetString("success");
            }

            string ret = "unknown error";

            if (error == InstrumentError.BadSerialNumber)
            {
                ret = LanguageResource.GetString("error_bad_serial_number");
            }

            if (error == InstrumentError.Disconnected)
            {
                ret = LanguageResource.GetString("error_disconnected1") + " " + instrument + " " + LanguageResource.GetString("error_disconnected2");
            }

            if (error == InstrumentError.LidOpened)
            {
                ret = LanguageResource.GetString("error_lid_open").Replace("$", instrument);
            }

            // Malfunction first refreshes the heater error. Zero gives the general malfunction
            // text, and any other value, NaN included, gives the temperature message.
            if (error == InstrumentError.Malfunction)
            {
                if (UpdateAndGetHeaterErrorInC() == 0)
                {
                    return LanguageResource.GetString("error_malfunction1") + " " + instrument + LanguageResource.GetString("error_malfunction2");
                }
                return GetLocalizedTemperatureErrorMessage();
            }

            if (error == InstrumentError.NotInitialized)
            {
                ret = LanguageResource.GetString("error_not_initialized");
            }

            if (error == InstrumentError.ParametersMissing)
            {
                ret = LanguageResource.GetString("error_parameters_missing1") + " " + instrument + " " + LanguageResource.GetString("error_parameters_missing2");
            }

            if (error == InstrumentError.SledJammed)
            {
                ret = LanguageResource.GetString("error_sled_jammed");
            }

            if (error == InstrumentError.Stopped)
            {
                ret = LanguageResource.GetString("error_stopped");
            }

            if (error == InstrumentError.UnsupportedVersion)
            {
                ret = LanguageResource.GetString("error_unsupported_version");
            }

            if (error == InstrumentError.MechanicalFailure)
            {
                ret = LanguageResource.GetString("mechanics_malfunction1") + " " + instrument + LanguageResource.GetString("mechanics_malfunction2");
            }

            if (error == InstrumentError.ElectronicsFailure)
            {
                ret = LanguageResource.GetString("electronics_malfunction1") + " " + instrument + LanguageResource.GetString("electronics_malfunction2");
            }

            if (error == InstrumentError.OpticsFailure)
            {
                ret = LanguageResource.GetString("optics_malfunction1") + " " + instrument + LanguageResource.GetString("optics_malfunction2");
            }

            if (error == InstrumentError.SledBounds)
            {
                ret = LanguageResource.GetString("sled_bounds_error1") + " " + instrument + " " + LanguageResource.GetString("sled_bounds_error2");
            }            
            return ret;
        }

        /// <summary>
        /// Returns list of strings for info parameter list 
        /// that are presented in the edit device info dialog.
        /// </summary>
        /// <param name="parameter_list"></param>
        public void get_parameters(out List<string> parameter_list)
        {

            // Returns an empty list when no instrument exists.
            parameter_list = new List<string>();
            
            if (instrument1 == null)
            {
                return;
            }
            parameter_list.Add(LanguageResource.GetString("tb_flash_number") + " " + instrument1.FlashCount[0].ToString());
            parameter_list.Add(LanguageResource.GetString("eu_flash_number") + " " + instrument1.FlashCount[1].ToString());
            parameter_list.Add(LanguageResource.GetString("fam_flash_number") + " " + instrument1.FlashCount[2].ToString());
            // The leakage value is a share of 65535. Example: 6554 gives 10.0, shown as " 10.0 %"
            // because of the five-character field.
            double leak_percent = ((100.0 * instrument1.LeakageTbEu) / 65535.0);
            parameter_list.Add("Subtracting " + string.Format("{0,5:0.0}", leak_percent) + " % of Tb-signal from Eu-signal");
        }

        #region sample_id's

		protected void SetSealedPositions()
		{
			// All four positions are sealed except dummy chips whose barcode is already in the
			// database.
			var sealers = new [] { true, true, true, true };
			for(int i = 0; i < 4; i++)
			{
				var bc = chip_bcs.bc_tab[i];
				if(bc.defined && bc.sample_type == e_sample_type.dummy && DatabaseUtils.IsBarcodeInDatabase(bc.barcode))
				{
				    sealers[i] = false;
				}
			}
			instrument1.SealedPositions = sealers;
		}
 
        public bool IsDemoAssay()
        {
            // True only when every slot carries the demo lot code.
            return chip_bcs.bc_tab.ToList().All(b => b.lot_number == conclusion.demoLotCode);
        }

		protected bool CheckForDemoAssay()
		{
			// Only racks where every slot is a dummy are considered; any other rack returns true
			// unchanged.
			if(chip_bcs.bc_tab.ToList().All(c => c.sample_type == e_sample_type.dummy))
			{
				double currTemp = 0.0;
				((InstrumentServer)instrument1).GetHeaterTemperature(InstrumentHeaterId.Measurement, out currTemp);
				// Above 42 °C on the measurement heater the demo is refused, the chips are ejected
				// and the temperature is shown in place of "$" as a whole number.
				if(currTemp > 42.0)
				{
					tlo1.audit1.Info("Demo assay was cancelled because the measuring block was still cooling down.");
					message.ShowOk(LanguageResource.GetString("demo_wait_temp").Replace("$", currTemp.ToString("f0")));
					eject_chips();
					return false;
				} 
				else
				{
					message.ShowBoth(LanguageResource.GetString("demo_note"));
					if(last_click == DeviceClick.cancel)
					{
						tlo1.audit1.Info("User cancelled demo assay.");
						eject_chips();
						return false;
					} 
					tlo1.audit1.Info("User chose to run a demo assay.");
					// After the user confirms, every slot becomes an unknown sample with the demo
					// lot ID, which IsDemoAssay no longer matches because it compares against the
					// demo lot code.
					chip_bcs.bc_tab.ToList().ForEach(c => {c.sample_type = e_sample_type.unknown; c.lot_number = conclusion.demoLotId;});
				}
			}
			return true;
		}
		#endregion

        #region delegate maker

        public Crownwood.DotNetMagic.Controls.TabPage GetTabPage()
        {
            // Tab page of this device, selected by its index.
            return Program.TLOInstance.main_form1.tpPageList[n_device];            
        }

        public ucDevice2 GetUcDevice()
        {
            return null;
        }

		public DeviceStatus GetDeviceStatus()
		{
		    return GetUcDevice().GetStatus();
		}


        public void SetDeviceStatus(DeviceStatus status)
        {
            // Does nothing when GetUcDevice returns null.
            var ucDevice = GetUcDevice();
            if (ucDevice == null)
            {
                return;
            }
            ucDevice.SetStatus(status);
        }

		private void ShowDeviceError(string errorMessage)
		{
            // Two-button error message. Close hides it, shows the running-assay panel and answers
            // cancel; the support button first produces a report for the run, then does the same
            // and answers export. Answers go through set_last_click, which wakes a waiting worker.
            message.ShowBoth(errorMessage,
                new Action(() =>
                    {
                        message.Hide();
                        ras.Show();
                        set_last_click(DeviceClick.cancel);
                    }),
                new Action(() =>
                    {
                        report rep = new report();
                        rep.automatic_report(run_number, tlo1, false, true, false);
                        
                        message.Hide();
                        ras.Show();
                        set_last_click(DeviceClick.export);
                    }),
                    LanguageResource.GetString("close"),
                    LanguageResource.GetString("send_to_tech_support")
            );
		}

		public void CheckForTemperatureErrors(string logMessage)
		{

			// The heater marker is checked second, so it wins when both markers appear. With no
			// marker the method returns and leaves the stored values unchanged.
			string temperatureErrorString = "";

			if (logMessage.Contains(chassisErrorString))
			{
				temperatureErrorString = chassisErrorString;
			}

			if (logMessage.Contains(heaterErrorString))
			{
				temperatureErrorString = heaterErrorString;
			}

			if (temperatureErrorString == "")
			{
				return;
			}

			try
			{
				// The error text is everything before the marker, and the temperature is the text
				// two characters past its last colon, with a comma read as a decimal point.
				// Example: text ending in "Measurement: 45,3" yields 45.3.
				string errorMsg = logMessage.Substring(0,logMessage.IndexOf(temperatureErrorString));

				double temperature = double.Parse(errorMsg.Substring(errorMsg.LastIndexOf(":") + 2).Replace(",",".") , System.Globalization.CultureInfo.InvariantCulture);

				// For the chassis, the configured target (in tenths of a degree) is subtracted.
				// Example: 41.0 °C read against a target of 350 gives 6.0.
				if (temperatureErrorString == chassisErrorString)
				{
					exceptionGeneratedHeater = ExceptionGeneratedHeater.Chassis;
                    double chassis_target_temperature = ((InstrumentServer)instrument1).Settings.ChassisTemperature / 10.0;
					temperature = temperature - chassis_target_temperature;
				}
				else
				{
					// The heater is the word between the last space and the last colon, so
					// "Measurement: 45,3" gives "Measurement". It must match an
					// ExceptionGeneratedHeater name exactly, or Enum.Parse throws.
					int indexForFirstSemicolon = errorMsg.LastIndexOf(":");

					int indexForWordBeforeFirstSemicolon = errorMsg.Substring(0, indexForFirstSemicolon + 1).LastIndexOf(" ");

					string heaterName = errorMsg.Substring(indexForWordBeforeFirstSemicolon + 1, indexForFirstSemicolon - indexForWordBeforeFirstSemicolon - 1);

					exceptionGeneratedHeater = (ExceptionGeneratedHeater)Enum.Parse(typeof(ExceptionGeneratedHeater), heaterName);
				}

				heaterErrorInC = temperature;
			}
			catch (Exception)
			{

				// Any parsing failure marks the source Unknown and the value NaN.
				exceptionGeneratedHeater = ExceptionGeneratedHeater.Unknown;
				heaterErrorInC = Double.NaN;
			}
		}
        #endregion

        #region sample type

        public static void sample_type_str(e_user_sample_type sample_type, string gt1, string gt2, string analyte_type, bool run_ended, out string sample_type_text, out string sample_type_text2, bool show_genotype, bool report_mode)
        {
            // Checks run in a fixed order: electronic control first, optical control outside
            // report mode, then negative and positive controls, which get " for <analyte>" while
            // the run is not ended. unknown_ad gives the report text in report mode. Genotype
            // controls get text only while the run is not ended. unknown_qualitative gives the
            // report text in reports, and any other type ends as empty text.
            sample_type_text2 = "";
            string at = "";
            if (analyte_type != "")
            {
                at = " " + LanguageResource.GetString("for") + " " + analyte_type;
            }
            if (sample_type == e_user_sample_type.electronic_control)
            {
                sample_type_text = LanguageResource.GetString("ELECTRONIC_CONTROL");
                return;
            }
            if (report_mode == false)
            {
                if (sample_type == e_user_sample_type.optical_check)
                {
                    sample_type_text = LanguageResource.GetString("OPTICAL_CONTROL");
                    return;
                }
            }
            if (sample_type == e_user_sample_type.negative_ctrl)
            {
                if (run_ended)
                {
                    sample_type_text = LanguageResource.GetString("NEG_CONTROL");
                }
                else
                {
                    sample_type_text = LanguageResource.GetString("NEG_CONTROL") + at;
                }
                return;
            }
            if (sample_type == e_user_sample_type.positive_ctrl)
            {
                if (run_ended)
                {
                    sample_type_text = LanguageResource.GetString("POS_CONTROL");
                }
                else
                {
                    sample_type_text = LanguageResource.GetString("POS_CONTROL") + at;
                }
                return;
            }
            if (sample_type == e_user_sample_type.unknown_ad)
            {
                if (report_mode)
                {
                    sample_type_text = LanguageResource.GetString("report_unknown");
                }
                else
                {
                    // unknown
                    sample_type_text = "";
                }
                return;
            }

            // This reset only matters for the genotype controls and types not listed above, which
            // then fall through to an empty text.
            if (run_ended)
			{
				sample_type_text = "";
			}

            if (run_ended == false)
            {
                // The three genotype layouts differ by screen. Example with gt1 "A" and gt2 "G"
                // for gt_12_control: the report gives the control word plus "A/G" as a second
                // text, the result selection screen gives the control word followed by "A/G", and
                // the run result screen gives "A/G" followed by the control word.
                if (show_genotype) // called from result selection screen
                {
                    if (report_mode)
                    {
                        if (sample_type == e_user_sample_type.gt_11_control)
                        {
                            sample_type_text = LanguageResource.GetString("control");
                            sample_type_text2 = gt1 + "/" + gt1;
                            return;
                        }
                        if (sample_type == e_user_sample_type.gt_12_control)
                        {
                            sample_type_text = LanguageResource.GetString("control");
                            sample_type_text2 = gt1 + "/" + gt2;
                            return;
                        }
                        if (sample_type == e_user_sample_type.gt_22_control)
                        {
                            sample_type_text = LanguageResource.GetString("control");
                            sample_type_text2 = gt2 + "/" + gt2;
                            return;
                        }
                    }
                    else
                    {
                        if (sample_type == e_user_sample_type.gt_11_control)
                        {
                            sample_type_text = LanguageResource.GetString("control") + " " + gt1 + "/" + gt1;
                            return;
                        }
                        if (sample_type == e_user_sample_type.gt_12_control)
                        {
                            sample_type_text = LanguageResource.GetString("control") + " " + gt1 + "/" + gt2;
                            return;
                        }
                        if (sample_type == e_user_sample_type.gt_22_control)
                        {
                            sample_type_text = LanguageResource.GetString("control") + " " + gt2 + "/" + gt2;
                            return;
                        }
                    }
                }
                else // called from the run result screen
                {
                    if (sample_type == e_user_sample_type.gt_11_control)
                    {
                        sample_type_text = gt1 + "/" + gt1 + " " + LanguageResource.GetString("control");
                        return;
                    }
                    if (sample_type == e_user_sample_type.gt_12_control)
                    {
                        sample_type_text = gt1 + "/" + gt2 + " " + LanguageResource.GetString("control");
                        return;
                    }
                    if (sample_type == e_user_sample_type.gt_22_control)
                    {
                        sample_type_text = gt2 + "/" + gt2 + " " + LanguageResource.GetString("control");
                        return;
                    }
                }
            }

			// unknown_qualitative gives the report text only in report mode, and empty text
			// everywhere else.
			if (sample_type == e_user_sample_type.unknown_qualitative)
			{
				sample_type_text = "";
				if (report_mode)
				{
					sample_type_text = LanguageResource.GetString("report_unknown");
				}
				return;
			}

			// unknown sample type
			sample_type_text = "";
		}


        public static void sample_type_str_ad(string sample_type_string, string gt1, string gt2, bool report_mode, out string sample_type_text1, out string sample_type_text2)
        {
            // Always uses the genotype layout and returns both texts.
            bool show_control = true; // show "control" word
            sample_type_text1 = device.sample_type_str(sample_type_string, gt1, gt2, show_control, report_mode, out sample_type_text2);
        }

        public static string sample_type_str(string sample_type_string, string gt1, string gt2, bool report_mode)
        {
            bool show_control = true; // show "control" word
            string sample_type_text2;
            return device.sample_type_str(sample_type_string, gt1, gt2, show_control, report_mode, out sample_type_text2);
        }

		public static string sample_type_str(string sample_type_string, string gt1, string gt2, bool show_genotype, bool report_mode, out string sample_type_text2)
		{
			string analyte_type = "";
            // The string must hold the integer value of an e_user_sample_type; Convert.ToInt32
            // throws FormatException for non-numeric text. The run counts as not ended and no
            // analyte text is added.
            e_user_sample_type sample_type = (e_user_sample_type)(System.Convert.ToInt32(sample_type_string));
            string sample_type_text;
            bool run_ended = false;
            device.sample_type_str(sample_type, gt1, gt2, analyte_type, run_ended, out sample_type_text, out sample_type_text2, show_genotype, report_mode);
			return sample_type_text;
		}
		#endregion
	}
}
