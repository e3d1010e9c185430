/*
 * Simulates the remote instrument interface without hardware. Most motion, sealing and clutch
 * calls succeed at once. State is kept in a few flags: connected is set by Connect, startup_called
 * by StartUp, and stop_asked is shared between Stop and the blocking loops. Test rows handed in
 * through set_test_row drive the check results, the reported barcodes and the signals RunAssay
 * returns; with no rows, fixed defaults are used. ReadBarcodes and the assay runs block the
 * calling thread in one-second sleeps and check stop_asked after each one, so Stop is meant to be
 * called from another thread. LogMonitor must be assigned before ReadBarcodes or RunAssay_old,
 * because both write to m_monitor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using RemoteInstruments;
using static RemoteInstruments.EventLog;
using Belnetor.GenomEraCDX;

namespace measure {
	internal class sim_InstrumentServer : InstrumentInterface, IDisposable {

		private bool m_lidCheckEnabled = false;

		private ILogMonitor m_monitor;
		/// <summary>
		/// Holds the caller's list itself, not a copy, so the padding rows that ReadBarcodes
		/// appends are visible to the caller and to later calls.
		/// </summary>
		private List<test_ds.testRow> test_rows;
		private Random rand;
		/// <summary>
		/// Three fixed flash counts, returned as the same array instance on every read of
		/// FlashCount. A caller that changes an element changes what later reads see.
		/// </summary>
		private UInt16[] FlashCount_tab;
		private IGenomeraLog logger1;

		/// <summary>
		/// Assigning the monitor immediately writes an "Instrument started" entry to it.
		/// </summary>
		public ILogMonitor LogMonitor { set { m_monitor = value; m_monitor.HandleLogEntry(new Entry(new DeviceIdentifier(3, "sim_InstrumentServer"), DateTime.Now, 1, 2, "Instrument started").ToString()); } }
		/// <summary>
		/// Length of a simulated assay run, in seconds. It is slept off one second at a time so
		/// that a stop request is noticed within about a second.
		/// </summary>
		private int assay_run_time = 7;
		/// <summary>
		/// Length of a simulated barcode read, in seconds, handled the same way as assay_run_time.
		/// </summary>
		private int barcode_read_time = 5;
		public string m_name = "simu";
		/// <summary>
		/// Reads as the name plus the serial number. With the defaults this is "simu 0", and after
		/// set_serial_number(42) it is "simu 42".
		/// </summary>
		public string Name {
			get { return m_name + " " + m_serial_number.ToString(); }
			set { m_name = value; }
		}
		public Entry StartOfLatestRun { get; set; }
		public void set_serial_number(uint sernum) {
			m_serial_number = sernum;
		}

		public uint SerialNumber {
			get {
				return m_serial_number;
			}
		}

		public bool EnableParameterUpdate { get; set; }

		/// <summary>
		/// Each read returns a new three-element array. Values assigned to the property are
		/// discarded.
		/// </summary>
		public uint[] NormalizedBackground {

			get { return (new uint[] { 50, 50, 50 }); }
			set { }
		}
		public bool AutoEjectOnError { get; set; }
		public bool IsResponding()
		{
			return true;
		}
		public bool MonitorTemperatureDuringMeasurement { get; set; }
		public bool WaitForMeasurementTemperature { get; set; }

		public sim_InstrumentServer(IGenomeraLog logger) {
			logger1 = logger;
			rand = new Random();
			FlashCount_tab = new UInt16[3] { 10, 11, 12 };

		}

		public void set_test_row(List<test_ds.testRow> p_test_rows) {
			test_rows = p_test_rows;
		}

		/// <summary>
		/// With no test rows the check passes. Otherwise the electronics_check flag of the first
		/// row alone decides the result for all chips.
		/// </summary>
		public InstrumentError PerformEC() {
			if (test_rows == null)
				return(InstrumentError.Success);
			if(test_rows[0].electronics_check)
				return InstrumentError.Success;
			return InstrumentError.ElectronicsFailure;
		}

		/// <summary>
		/// Works like PerformEC, but the first row's optics_check flag decides the result.
		/// </summary>
		public InstrumentError PerformShortOC()
		{
			if (test_rows == null)
				return (InstrumentError.Success);
			if (test_rows[0].optics_check)
				return InstrumentError.Success;
			return InstrumentError.OpticsFailure;
		}

		public InstrumentError EjectChips()
		{
			return InstrumentError.Success;
		}

		bool connected = false;
		/// <summary>
		/// Reports Disconnected until Connect has been called once. Nothing here resets the flag
		/// afterwards.
		/// </summary>
		public InstrumentError CheckConnection() {
			if (connected)
				return InstrumentError.Success;
			return InstrumentError.Disconnected;
		}
		private UInt32 m_serial_number = 0;
		/// <summary>
		/// Always succeeds. It hands back an empty result list with run id "0", so callers find no
		/// unsaved results to recover.
		/// </summary>
		public InstrumentError Connect(out assay_result unsavedResults)
		{
			unsavedResults = new assay_result();
			unsavedResults.result_list = new List<result>();
			unsavedResults.assay_run_id = "0";
			connected = true;
			return InstrumentError.Success;
		}

		/// <summary>
		/// Replaces whatever string the caller passed with a bare XML declaration.
		/// </summary>
		public InstrumentError CheckParameters(ref string parameters) {
			parameters = "<?xml version=\"1.0\" encoding=\"utf-16\"?>";
			return InstrumentError.Success;
		}
		bool startup_called = false;
		/// <summary>
		/// Becomes true only after StartUp has run.
		/// </summary>
		public Boolean IsReady { get {
				if (startup_called) return true;
				return false;
			} }
		public InstrumentError StartUp() {
			startup_called = true;
			return InstrumentError.Success;
		}
		public void Dispose() {

		}
		/// <summary>
		/// Only sets a flag. A running ReadBarcodes, RunAssay or RunAssay_old sees it after its
		/// current one-second sleep and returns Stopped.
		/// </summary>
		public void Stop() {
			stop_asked = true;
		}
		public InstrumentError CheckLid() {
			return InstrumentError.Success;
		}

		/// <summary>
		/// Next excludes its upper bound, so rn lies between 1000 and 9998. The result is always
		/// ten characters; for example, rn = 4321 gives "1900043211".
		/// </summary>
		private string random_barcode() {
			int rn = rand.Next(1000, 9999);
			return "19000" + rn.ToString() + "1";
		}

		/// <summary>
		/// Fills the four chip slots of bc and then blocks for barcode_read_time seconds. The log
		/// entry is written both to m_monitor and to logger1. bc.bc_tab must have at least four
		/// entries.
		/// </summary>
		public InstrumentError ReadBarcodes(chip_barcodes bc) {
			string str1 = new Entry(new DeviceIdentifier(3, "sim_InstrumentServer"), DateTime.Now, 1, 2, "Barcode reading started").ToString();
			m_monitor.HandleLogEntry(str1);
			logger1.Info(str1);

			int status = 0;
			bool read_barcode_fails = false;
			bool read_barcode_fails_with_noise = false;
			bool read_barcode_fails_without_1 = false;
			bool read_barcode_fails_without_1_and_2 = false;
			bool read_barcode_fails_without_1_and_2_and_noise = false;
			bool read_barcode_fails_without_1_and_2_and_noise_and_nobar = false;

			bc.bc_tab[0].exists = true;
			bc.bc_tab[1].exists = true;
			bc.bc_tab[2].exists = true;
			bc.bc_tab[3].exists = true;

			if (status != 0)
			{
				bc.bc_tab[0].exists = false;
				bc.bc_tab[1].exists = false;
				bc.bc_tab[2].exists = false;
				bc.bc_tab[3].exists = false;
			}
			// Baseline layout without test rows: slot 0 has no barcode and is not defined, slots 1
			// to 3 carry fixed barcodes, and slots 2 and 3 are marked as electronic controls.
			bc.bc_tab[0].sample_type = e_sample_type.unknown;
			bc.bc_tab[1].sample_type = e_sample_type.unknown;
			bc.bc_tab[2].sample_type = e_sample_type.electronic_control;
			bc.bc_tab[3].sample_type = e_sample_type.electronic_control;
			bc.bc_tab[0].defined = false;
			bc.bc_tab[1].defined = true;
			bc.bc_tab[2].defined = true;
			bc.bc_tab[3].defined = true;
			bc.bc_tab[0].barcode = "";
			bc.bc_tab[1].barcode = "0000112361";
			bc.bc_tab[2].barcode = "0000112371";
			bc.bc_tab[3].barcode = "0000112386";
			if (read_barcode_fails)
			{
				bc.bc_tab[0].sample_type = e_sample_type.unknown;
				bc.bc_tab[1].sample_type = e_sample_type.unknown;
				bc.bc_tab[2].sample_type = e_sample_type.unknown;
				bc.bc_tab[3].sample_type = e_sample_type.unknown;
				bc.bc_tab[0].barcode = ""; bc.bc_tab[1].barcode = ""; bc.bc_tab[2].barcode = ""; bc.bc_tab[3].barcode = "";

				bc.bc_tab[0].barcode = random_barcode();
				bc.bc_tab[1].barcode = random_barcode();
				bc.bc_tab[2].barcode = random_barcode();
				bc.bc_tab[3].barcode = random_barcode();
			}
			if (read_barcode_fails_without_1)
			{
				bc.bc_tab[0].exists = true;
				bc.bc_tab[1].exists = true;
				bc.bc_tab[2].exists = true;
				bc.bc_tab[3].exists = true;
				bc.bc_tab[0].defined = true;
				bc.bc_tab[1].defined = false;
				bc.bc_tab[2].defined = false;
				bc.bc_tab[3].defined = false;
				bc.bc_tab[0].sample_type = e_sample_type.unknown;
				bc.bc_tab[1].sample_type = e_sample_type.unknown;
				bc.bc_tab[2].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[3].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[0].barcode = "";
				bc.bc_tab[1].barcode = "";
				bc.bc_tab[2].barcode = "";
				bc.bc_tab[3].barcode = "";
				bc.bc_tab[0].barcode = random_barcode();
			}
			if (read_barcode_fails_with_noise)
			{
				string str;

				str = random_barcode();
				bc.bc_tab[0].barcode = str;
			}
			if (read_barcode_fails_without_1_and_2)
			{
				bc.bc_tab[0].sample_type = e_sample_type.unknown;
				bc.bc_tab[1].sample_type = e_sample_type.unknown;
				bc.bc_tab[2].sample_type = e_sample_type.unknown;
				bc.bc_tab[3].sample_type = e_sample_type.unknown;
				bc.bc_tab[0].defined = true;
				bc.bc_tab[1].defined = true;
				bc.bc_tab[2].defined = true;
				bc.bc_tab[3].defined = true;
				bc.bc_tab[0].barcode = "7777712347";
				bc.bc_tab[1].barcode = "7777712347";
				bc.bc_tab[2].barcode = "7777712347";
				bc.bc_tab[3].barcode = "7777712377";
			}
			if (read_barcode_fails_without_1_and_2_and_noise)
			{
				bc.bc_tab[0].sample_type = e_sample_type.unknown;
				bc.bc_tab[1].sample_type = e_sample_type.unknown;
				bc.bc_tab[2].sample_type = e_sample_type.unknown;
				bc.bc_tab[3].sample_type = e_sample_type.unknown;
				bc.bc_tab[0].defined = true;
				bc.bc_tab[1].defined = false;
				bc.bc_tab[2].defined = false;
				bc.bc_tab[3].defined = false;
				bc.bc_tab[0].barcode = "8888812348";
				bc.bc_tab[1].barcode = "";
				bc.bc_tab[2].barcode = "";
				bc.bc_tab[3].barcode = "";
			}
			if (read_barcode_fails_without_1_and_2_and_noise_and_nobar)
			{
				bc.bc_tab[0].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[1].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[2].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[3].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[0].defined = true;
				bc.bc_tab[1].defined = true;
				bc.bc_tab[2].defined = true;
				bc.bc_tab[3].defined = true;
				bc.bc_tab[0].barcode = "0000112316";
				bc.bc_tab[1].barcode = "0000112326";
				bc.bc_tab[2].barcode = "0000112336";
				bc.bc_tab[3].barcode = "0000112346";
			}
			// With test rows, the rows override the baseline. The fixed barcodes and control types
			// written first are replaced by the row values in the copy loop below.
			if (test_rows != null)
			{
				bc.bc_tab[0].defined = true;
				bc.bc_tab[1].defined = true;
				bc.bc_tab[2].defined = true;
				bc.bc_tab[3].defined = true;
				bc.bc_tab[0].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[1].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[2].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[3].sample_type = e_sample_type.electronic_control;
				bc.bc_tab[0].barcode = "0000112316";
				bc.bc_tab[1].barcode = "0000112326";
				bc.bc_tab[2].barcode = "0000112336";
				bc.bc_tab[3].barcode = "0000112346";

				test_ds.testDataTable the_test_table = new test_ds.testDataTable();
				// Pads the shared row list to four entries so that each chip slot has a row. Each
				// dummy row gets a fixed barcode chosen by its position, zero signals and a
				// failing electronics check. For example, a list of one row gains three dummy rows
				// at positions 1 to 3.
				while (test_rows.Count < 4)
				{
					test_ds.testRow testrow = the_test_table.NewtestRow();
					if (test_rows.Count == 0)
						testrow.chip_barcode = "0000166616";
					if (test_rows.Count == 1)
						testrow.chip_barcode = "0000166626";
					if (test_rows.Count == 2)
						testrow.chip_barcode = "0000166636";
					if (test_rows.Count == 3)
						testrow.chip_barcode = "0000166646";
					testrow.chip_exists = true;
					testrow.electronics_check = false;
					testrow.n1 = 0;
					testrow.n2 = 0;
					testrow.n3 = 0;
					testrow.s1 = 0;
					testrow.s2 = 0;
					testrow.s3 = 0;
					testrow.test_name = "dummy";
					test_rows.Add(testrow);
				}
				// Copies each row's barcode and chip_exists flag into its slot. Every sample type
				// becomes unknown, which undoes the electronic_control values set just above.
				for (int i = 0; i < test_rows.Count && i < 4; i++)
				{
					int chipArrayPosition = i;
					test_ds.testRow tr = test_rows[i];
					bc.bc_tab[chipArrayPosition].defined = true;
					bc.bc_tab[chipArrayPosition].barcode = tr.chip_barcode;
					bc.bc_tab[chipArrayPosition].exists = tr.chip_exists;
					bc.bc_tab[chipArrayPosition].sample_type = e_sample_type.unknown;
				}
				// When the first row has no chip, all four slots are reported absent, whatever the
				// other rows say.
				if (!test_rows[0].chip_exists)
				{
					bc.bc_tab[0].exists = false;
					bc.bc_tab[1].exists = false;
					bc.bc_tab[2].exists = false;
					bc.bc_tab[3].exists = false;
				}

			}

			// Clears any earlier stop request so that it cannot cut this read short. A Stop that
			// arrives before this line is therefore lost.
			stop_asked = false;
			for (int i = 0; i < this.barcode_read_time; i++)
			{
				Thread.Sleep(1000);
				if (stop_asked)
					return InstrumentError.Stopped;
			}
			return InstrumentError.Success;
		}


		/// <summary>
		/// Counts the run before anything else, so runs served by RunAssay_old are counted too.
		/// With test rows, it returns each row's stored signals instead of measuring; without them,
		/// it hands over to RunAssay_old.
		/// </summary>
		public InstrumentError RunAssay(node assay, assay_result result)
		{
			run_counter++;
			result.result_list = new List<result>();
			if (test_rows == null)
				return this.RunAssay_old(assay, result);
			
			// Each of the first four rows gives six results for chip i + 1: cycle 1 with labels 1
			// to 3 from s1 to s3, and cycle 2 with labels 1 to 3 from n1 to n3. After ReadBarcodes
			// has padded the list, this makes 24 results.
			for (int i = 0; i < 4 && i < test_rows.Count; i++) {
				test_ds.testRow tr = test_rows[i];
				int chip = i + 1;
				result res1 = new result();
				res1.signal = tr.s1;
				res1.chip = chip;
				res1.label = 1;
				res1.cycle = 1;
				res1.label_name = "Fam";
				res1.valid_result = true;
				result.result_list.Add(res1);

				res1 = new result();
				res1.signal = tr.s2;
				res1.chip = chip;
				res1.label = 2;
				res1.cycle = 1;
				res1.label_name = "Fam";
				res1.valid_result = true;
				result.result_list.Add(res1);

				res1 = new result();
				res1.signal = tr.s3;
				res1.chip = chip;
				res1.label = 3;
				res1.cycle = 1;
				res1.label_name = "Fam";
				res1.valid_result = true;
				result.result_list.Add(res1);

				res1 = new result();
				res1.signal = tr.n1;
				res1.chip = chip;
				res1.label = 1;
				res1.cycle = 2;
				res1.label_name = "Fam";
				res1.valid_result = true;
				result.result_list.Add(res1);

				res1 = new result();
				res1.signal = tr.n2;
				res1.chip = chip;
				res1.label = 2;
				res1.cycle = 2;
				res1.label_name = "Fam";
				res1.valid_result = true;
				result.result_list.Add(res1);

				res1 = new result();
				res1.signal = tr.n3;
				res1.chip = chip;
				res1.label = 3;
				res1.cycle = 2;
				res1.label_name = "Fam";
				res1.valid_result = true;
				result.result_list.Add(res1);
			}

			// The results are already filled in before the wait begins, so a run that returns
			// Stopped still leaves a complete result list in result.
			stop_asked = false;
			for(int i = 0; i < this.assay_run_time; i++) {
				Thread.Sleep(1000);
				if (stop_asked)
					return InstrumentError.Stopped;
			}
			return InstrumentError.Success;
		}

		private bool stop_asked = false;

		/// <summary>
		/// Produces a fixed set of 24 results and blocks for about two seconds plus assay_run_time.
		/// No "Instrument is idle." entry is logged when the run is stopped.
		/// </summary>
		public InstrumentError RunAssay_old(node assay, assay_result result) {
			result.result_list = new List<result>();
			// Results are ordered by cycle, then label, then chip. Each has signal 20000, except
			// cycle 2 label 2, which gets 44000.
			for (int cyc = 1; cyc <= 2; cyc++)
				for (int lab = 1; lab <= 3; lab++)
					for (int chp = 1; chp <= 4; chp++)
					{
						result res1 = new result();
						res1.signal = 20000;
						res1.chip = chp;
						res1.label = lab;
						res1.cycle = cyc;
						res1.label_name = "Fam";
						res1.valid_result = true;
						if (cyc == 2 && lab == 1)
						{
							res1.signal = 20000;
						}
						if (cyc == 2 && lab == 2)
						{
							res1.signal = 44000;
						}
						result.result_list.Add(res1);
					}
			// These messages go only to m_monitor and not to logger1. The two one-second pauses
			// here do not check for a stop request.
			m_monitor.HandleLogEntry("Sending protocol");
			Thread.Sleep(1000);
			m_monitor.HandleLogEntry("Starting assay run");
			Thread.Sleep(1000);
			stop_asked = false;
			for(int i = 0; i < this.assay_run_time; i++) {
				Thread.Sleep(1000);
				if(stop_asked)
					return InstrumentError.Stopped;
			}
			m_monitor.HandleLogEntry("Instrument is idle.");
			return InstrumentError.Success;
		}

		public InstrumentError OpenClutch() {
			return InstrumentError.Success;
		}

		public InstrumentError CloseClutch() {
			return InstrumentError.Success;
		}

		public InstrumentError MoveSled(int xSteps, int ySteps) {
			return InstrumentError.Success;
		}

		public InstrumentError MoveSled(InstrumentSledLocation destination) {
			return InstrumentError.Success;
		}

		public InstrumentError SledHome() {
			return InstrumentError.Success;
		}

		/// <summary>
		/// The heaters are at the chassis set temperature (tenths of a degree), as in standby.
		/// </summary>
		public InstrumentError GetHeaterTemperature(InstrumentHeaterId heater, out double temperature) {
			// The heater argument is ignored, so every heater reports the same value. For example,
			// a chassis setting of 250 reads as 25.0.
			temperature = m_settings.ChassisTemperature / 10.0;
			return InstrumentError.Success;
		}

		public InstrumentError MoveSealerToSealingPosition() {
			return InstrumentError.Success;
		}

		public InstrumentError SealerHome() {
			return InstrumentError.Success;
		}

		public bool LidCheckEnabled
		{
			get
			{
				return m_lidCheckEnabled;
			}
			set
			{
				m_lidCheckEnabled = value;
			}
		}

		public bool NeedsDisposing
		{
			get { return false; }
		}

		public double LeakageTbEu
		{
			get { return 1.0; }
		}

		public UInt16[] FlashCount {
			get { return FlashCount_tab; }
		}

		/// <summary>
		/// Blocks for five seconds and takes no notice of Stop. AbortCleaning has no effect on it.
		/// </summary>
		public InstrumentError StartCleaning() {
			Thread.Sleep(5000);
			return InstrumentError.Success;
		}

		public void AbortCleaning() {

		}

		/// <summary>
		/// preBusyAction is never invoked; the call behaves exactly like the single-argument
		/// Connect.
		/// </summary>
		public InstrumentError Connect(out assay_result unsavedResults, Action preBusyAction)
		{
			return Connect(out unsavedResults);
		}

		public uint SessionKey
		{
			get { return 0; }
		}


		public bool[] SealedPositions
		{
			set { }
		}

		/// <summary>
		/// Increased once per RunAssay call and read through GetRunCounter.
		/// </summary>
		private uint run_counter = 0;
		private readonly InstrumentSettings m_settings = new InstrumentSettings();
		// The parameters' leakage must lie in the range the device layer accepts (1500 to 8000).
		private readonly InstrumentParameters m_parameters = new InstrumentParameters() { LeakageTbEu = 1500 };
		private readonly sim_Analyser m_analyser = new sim_Analyser();

		public InstrumentSettings Settings { get { return m_settings; } }

		public InstrumentParameters Parameters { get { return m_parameters; } }

		public IAnalyser Device { get { return m_analyser; } }

		/// <summary>
		/// The simulator keeps no instrument log to collect.
		/// </summary>
		public void CollectLog() {
		}

		public uint GetRunCounter() {
			return run_counter;
		}

		/// <summary>
		/// Answers the analyser calls: the chassis is at its set temperature (tenths of a degree).
		/// </summary>
		private class sim_Analyser : IAnalyser {
			/// <summary>
			/// Reads a newly constructed InstrumentSettings, not the server's m_settings.
			/// </summary>
			public ushort TempControlGetTemperature() {
				return new InstrumentSettings().ChassisTemperature;
			}
			public void SetLed(AnalyserConstant colour) {
			}
			public ushort GetInterfaceVersion() {
				// Reports the firmware version constant as the interface version.
				return (ushort)AnalyserConstant.FirmwareVersion;
			}
			public ushort GetImplementationVersion() {
				return 0;
			}
		}

	} // class
} // namespace
