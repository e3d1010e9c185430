/*
 * Turns a numeric lot barcode into a database lot row. decode checks a two-digit weighted checksum
 * at the end of the barcode, picks a fixed-width layout from the first digit, and fills LotRow
 * field by field; optical-check signals go into an optical_parameters object instead.
 * optical_parameters keeps named integers as string pairs that can be written to and read back
 * from one space-separated string, and derives background and optical-check warning and failure
 * limits from them. main_log formats lines for two log4net loggers. report_thread runs queued
 * report jobs one at a time on its own worker thread, woken through an auto-reset event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using measure.Localisation;
using System.Threading;

namespace measure {
	public class lot_barcode {
		/// <summary>
		/// The numeric values are the barcode's first digit; decode handles every value except
		/// not_defined, which falls into its default branch and ends as barcode_format_error.
		/// </summary>
		public enum e_lot_type {
			not_defined = 0, // no lot
			qualitative = 1, // 2 analytes
			ad = 2, // 1 analyte
			qualitative_special = 3, // 2 analytes + flu
			multiplexed = 4, // no lot
			six_channel = 5, // 6 analytes
			steyx = 6, // 6 analytes
			optical_check = 7, // OC bead
			cleaning = 8,
			six_channel_2 = 9 // 6 analytes
		}

		/// <summary>
		/// Created once per instance and filled in place by the decoders; callers read it through
		/// LotRow, and a failed decode can leave it partly filled.
		/// </summary>
		private Database.Lot lotRow;

		public Database.Lot LotRow {
			get { return lotRow; }
		}


		/// <summary>
		/// DeNullLot must run first: it blanks every string and nullable double, so running it
		/// afterwards would wipe Expiration_code back to empty. The type and expiration set here
		/// stay whenever decode does not overwrite them, for example for cleaning lots, whose
		/// layout has no expiration field.
		/// </summary>
		public lot_barcode() {
			lotRow = new Database.Lot();
			DeNullLot();

			LotRow.Lot_type = (short)e_lot_type.not_defined;
			LotRow.Expiration_date = lot.parse_lot_time("999");
			LotRow.Expiration_code = "???"; // so they will show up in the reports
		}

		// optical parameters (needed for 3-channel adjustment)
		public optical_parameters OpticalParams {
			get { return op; }
		}

		/// <summary>
		/// Inside this class only DecodeOC writes to it, and the three OC signals it stores are not
		/// copied into LotRow.
		/// </summary>
		optical_parameters op = new optical_parameters();


		/// <summary> De-nulls lot: string properties are set to "" and nullable double properties are set to 0.0.</summary>
		private void DeNullLot() {
			// Walks all public properties by reflection and touches only those declared exactly as
			// double? or string; properties of any other type keep their defaults.
			lotRow.GetType().GetProperties().ToList().ForEach(p => {
				if (p.PropertyType == typeof(double?))
					p.SetValue(lotRow, 0.0, null);
				if (p.PropertyType == typeof(string))
					p.SetValue(lotRow, "", null);
			});
		}

		/// <summary>
		/// Reads len characters into a fresh array; if the reader runs out early, the unread slots
		/// stay as null characters. The decoders rule this out by checking the total length before
		/// reading, and every layout stops two characters short of the end, leaving the checksum
		/// digits unread.
		/// </summary>
		private string read_field( StringReader rd, int len) {
			char[] ch = new char[ len];
			rd.Read( ch, 0, len);
			return new string( ch);
		}

		/// <summary>
		/// incorrect_string_length is signalled by throwing an exception whose message is this
		/// member's name, which decode then compares as text.
		/// </summary>
		public enum error { ok, incorrect_string_length, checksum_error, barcode_format_error}

		/// <summary>
		/// Needs at least two characters; the last two must parse as an integer equal to
		/// get_137_checksum of everything before them, so a barcode ending in "07" passes only if
		/// the rest weighs to 7. Any non-digit in the body fails the check.
		/// </summary>
		private Boolean checksum_ok( string barcode) {

			int character_checksum = 0;

			if ( barcode.Length < 2) {
				return false;
			}

			barcode = barcode.Trim();

			if ( !get_137_checksum( barcode.Substring( 0, barcode.Length - 2 ), out character_checksum ) )
				return false;

			string checkString = barcode.Substring( barcode.Length - 2, 2 );
			int check = 0;

			if ( !int.TryParse( checkString, out check) ) {
				return false;
			}
			if (character_checksum != check) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Set before any validation, so an instance decodes at most once even if that attempt
		/// fails; another barcode needs a new lot_barcode.
		/// </summary>
		private Boolean decoded = false;

		/// <summary> Decodes barcode into the lot row. Returns ok if the barcode is valid, otherwise the error found. </summary>
		public lot_barcode.error decode(string barcode) {
			if (decoded)
				throw new Exception("Already decoded.");
			decoded = true;

			// Returns before anything is written to LotRow when the check fails.
			if (!checksum_ok(barcode))
				return error.checksum_error;

			try {
				// Any exception from here on, including parse errors inside the type decoders and
				// the unknown-type throw, is caught below and turned into an error code instead of
				// propagating.
				LotRow.Lot_type = Int16.Parse(barcode[0].ToString());
				switch ((e_lot_type)LotRow.Lot_type) {
					case e_lot_type.qualitative: {
						DecodeQualitative(barcode);
						break;
					}
					case e_lot_type.multiplexed:
					case e_lot_type.qualitative_special: {
						DecodeMultiplexOrQualitativeSpecial(barcode);
						break;
					}
					case e_lot_type.six_channel:
					case e_lot_type.six_channel_2: {
						DecodeSixChannel(barcode, false);
						break;
					}
					case e_lot_type.steyx: {
						DecodeSixChannel(barcode, true);
						break;
					}
					case e_lot_type.optical_check: {
						DecodeOC(barcode);
						break;
					}
					case e_lot_type.cleaning: {
						DecodeCleaning(barcode);
						break;
					}
					case e_lot_type.ad: {
						DecodeAD(barcode);
						break;
					}
					default:
						throw new Exception("Unknown lot type: " + ((e_lot_type)LotRow.Lot_type).ToString());
				}
				// Runs only after a type decoder finished without throwing; an exception from it
				// is caught the same way.
				Database.SixChannelUpdate.ConvertOldNoro(this);
			}
			catch (Exception e) {
				Program.LogAudit("Barcode decode error: " + e.Message);
				// Only the incorrect_string_length message maps to its own code; everything else,
				// from a non-numeric field to an unknown type, becomes barcode_format_error after
				// being written to the audit log.
				return e.Message == lot_barcode.error.incorrect_string_length.ToString() ? error.incorrect_string_length : error.barcode_format_error;
			}
			return error.ok;
		}

		/// <summary>
		/// Layout of the 66 characters: type 1, lot 5, assay 2, analyte 3, two label blocks of
		/// 5+5+3+3, A1 and A2 of 4 each, C1 and C2 each as a sign digit plus 4 digits, expiration
		/// 3, checksum 2.
		/// </summary>
		private void DecodeAD(string barcode) {
			if (barcode.Length != 66)
				throw new Exception(error.incorrect_string_length.ToString());

			StringReader rd = new StringReader(barcode);

			read_field(rd, 1); // first char is lot type, already decoded
			LotRow.Lot_id = read_field(rd, 5);
			LotRow.Assay_id = read_field(rd, 2);
			LotRow.Analyte_id1 = read_field(rd, 3);

			LotRow.Label1_low_failure_limit = Convert.ToDouble(read_field(rd, 5));
			// The high limit is stored in hundreds, so digits "00042" give 4200; the HL value is
			// in tenths, so "075" gives 7.5.
			LotRow.Label1_high_failure_limit = 100.0 * Convert.ToDouble(read_field(rd, 5));
			LotRow.Label1_failed_limit = Convert.ToDouble(read_field(rd, 3));
			LotRow.Label1_hl_value = 0.1 * Convert.ToDouble(read_field(rd, 3));

			LotRow.Label2_low_failure_limit = Convert.ToDouble(read_field(rd, 5));
			LotRow.Label2_high_failure_limit = 100.0 * Convert.ToDouble(read_field(rd, 5));
			LotRow.Label2_failed_limit = Convert.ToDouble(read_field(rd, 3));
			LotRow.Label2_hl_value = 0.1 * Convert.ToDouble(read_field(rd, 3));

			// A1 and A2 are in thousandths: "1250" gives 1.25.
			LotRow.A1 = 0.001 * Convert.ToDouble(read_field(rd, 4));
			LotRow.A2 = 0.001 * Convert.ToDouble(read_field(rd, 4));

			string C1_sign = read_field(rd, 1);
			// C1 digits are in hundredths; sign "0" with digits "0125" gives -1.25, and any other
			// sign digit keeps the value positive.
			LotRow.C1 = 0.01 * Convert.ToDouble(read_field(rd, 4));
			if (C1_sign == "0") // if sign is zero (negative), then save a negative C1
				LotRow.C1 = -LotRow.C1;

			string C2_sign = read_field(rd, 1);
			LotRow.C2 = 0.01 * Convert.ToDouble(read_field(rd, 4));
			if (C2_sign == "0") // if sign is zero (negative), then save a negative C2
				LotRow.C2 = -LotRow.C2;
			LotRow.Expiration_date = lot.parse_lot_time(read_field(rd, 3));
		}

		/// <summary>
		/// Same header and two label blocks as the AD layout without the calibration fields:
		/// 1+5+2+3+16+16+3 = 46 characters, plus the checksum makes 48.
		/// </summary>
		private void DecodeQualitative(string barcode) {
			if (barcode.Length != 48)
				throw new Exception(error.incorrect_string_length.ToString());

			StringReader rd = new StringReader(barcode);

			read_field(rd, 1); // first char is lot type, already decoded

			LotRow.Lot_id = read_field(rd, 5);
			LotRow.Assay_id = read_field(rd, 2);
			LotRow.Analyte_id1 = read_field(rd, 3);

			LotRow.Label1_low_failure_limit = Convert.ToDouble(read_field(rd, 5));
			LotRow.Label1_high_failure_limit = 100.0 * Convert.ToDouble(read_field(rd, 5));
			LotRow.Label1_failed_limit = Convert.ToDouble(read_field(rd, 3));
			LotRow.Label1_hl_value = 0.1 * Convert.ToDouble(read_field(rd, 3));

			LotRow.Label2_low_failure_limit = Convert.ToDouble(read_field(rd, 5));
			LotRow.Label2_high_failure_limit = 100.0 * Convert.ToDouble(read_field(rd, 5));
			LotRow.Label2_failed_limit = Convert.ToDouble(read_field(rd, 3));
			LotRow.Label2_hl_value = 0.1 * Convert.ToDouble(read_field(rd, 3));

			LotRow.Expiration_date = lot.parse_lot_time(read_field(rd, 3));
		}

		/// <summary>
		/// Layout of the 44 characters: type, lot, assay, three analyte ids of 3, three OC signals
		/// of 7 digits, one channel-count digit, expiration, checksum.
		/// </summary>
		private void DecodeOC(string barcode)
		{
			if (barcode.Length != 44)
				throw new Exception(error.incorrect_string_length.ToString());

			StringReader rd = new StringReader(barcode);

			read_field(rd, 1); // first char is lot type, already decoded
			// Zeroing first means that if one of the signal parses below throws, the labels not
			// yet reached read 0 rather than any earlier value.
			op.oc_signal_label1 = 0;
			op.oc_signal_label2 = 0;
			op.oc_signal_label3 = 0;

			LotRow.Lot_id = read_field(rd, 5);
			LotRow.Assay_id = read_field(rd, 2);
			LotRow.Analyte_id1 = read_field(rd, 3);
			LotRow.Analyte_id2 = read_field(rd, 3);
			LotRow.Analyte_id3 = read_field(rd, 3);
			op.oc_signal_label1 = Int32.Parse(read_field(rd, 7));
			op.oc_signal_label2 = Int32.Parse(read_field(rd, 7));
			op.oc_signal_label3 = Int32.Parse(read_field(rd, 7));
			int expected_channel_count = Int32.Parse(read_field(rd, 1));

			LotRow.Expiration_date = lot.parse_lot_time(read_field(rd, 3));
		}

		/// <summary>
		/// Only the header is read: type, lot, assay and checksum make 10 characters. The analyte
		/// is fixed to "888", and because there is no expiration field, the constructor's
		/// placeholder expiration stays.
		/// </summary>
		private void DecodeCleaning(string barcode)
		{
			if (barcode.Length != 10)
				throw new Exception(error.incorrect_string_length.ToString());

			StringReader rd = new StringReader(barcode);

			read_field(rd, 1); // first char is lot type, already decoded
			LotRow.Lot_id = read_field(rd, 5);
			LotRow.Assay_id = read_field(rd, 2);
			LotRow.Analyte_id1 = "888";
		}

		/// <summary>
		/// Shared by multiplexed and qualitative_special lots: a header with two analyte ids, three
		/// label blocks scaled as in the AD layout, one channel-count digit and expiration, 68
		/// characters with the checksum.
		/// </summary>
		private void DecodeMultiplexOrQualitativeSpecial(string barcode) {
			if (barcode.Length != 68)
				throw new Exception(error.incorrect_string_length.ToString());

			StringReader rd = new StringReader(barcode);

			read_field(rd, 1); // first char is lot type, already decoded

			LotRow.Lot_id = read_field(rd, 5);
			LotRow.Assay_id = read_field(rd, 2);
			LotRow.Analyte_id1 = read_field(rd, 3);
			LotRow.Analyte_id2 = read_field(rd, 3);
			if (LotRow.Analyte_id1 == LotRow.Analyte_id2) // must do this or we have lots with duplicate analytes!!!
				LotRow.Analyte_id2 = "";

			LotRow.Label1_low_failure_limit = Convert.ToDouble(read_field(rd, 5));
			LotRow.Label1_high_failure_limit = 100.0 * Convert.ToDouble(read_field(rd, 5));
			LotRow.Label1_failed_limit = Convert.ToDouble(read_field(rd, 3));
			LotRow.Label1_hl_value = 0.1 * Convert.ToDouble(read_field(rd, 3));

			LotRow.Label2_low_failure_limit = Convert.ToDouble(read_field(rd, 5));
			LotRow.Label2_high_failure_limit = 100.0 * Convert.ToDouble(read_field(rd, 5));
			LotRow.Label2_failed_limit = Convert.ToDouble(read_field(rd, 3));
			LotRow.Label2_hl_value = 0.1 * Convert.ToDouble(read_field(rd, 3));

			LotRow.Label3_low_failure_limit = Convert.ToDouble(read_field(rd, 5));
			LotRow.Label3_high_failure_limit = 100.0 * Convert.ToDouble(read_field(rd, 5));
			LotRow.Label3_failed_limit = Convert.ToDouble(read_field(rd, 3));
			LotRow.Label3_hl_value = 0.1 * Convert.ToDouble(read_field(rd, 3));

			read_field(rd, 1); // expected channel count, not used

			LotRow.Expiration_date = lot.parse_lot_time(read_field(rd, 3));
		}

		/// <summary>
		/// Six-channel layout, 61 characters: type, lot, assay, expiration directly after the
		/// header, six 2-digit analyte ids, then for each channel three 2-digit fields in the order
		/// HL value, low limit, high limit. Field names are built by replacing # with the 1-based
		/// channel number.
		/// </summary>
		void DecodeSixChannel(string barcode, bool isSteyx) {
			if (barcode.Length != 61)
				throw new Exception(error.incorrect_string_length.ToString());

			// Each array is indexed 0 for HL value, 1 for low limit and 2 for high limit. Channel
			// 1 digits "25", "03", "04" give 2.5, 600 and 40000; an SLV channel with the same
			// digits gives 2.5, 150 and 2000.
			Func<double, double>[] C1C2NoroConversions = new Func<double, double>[] { a => a * 0.1, a => a * 200.0, a => a * 10000.0 };
			Func<double, double>[] SLVConversions = new Func<double, double>[] { a => a * 0.1, a => a * 50.0, a => a * 500.0 };
			// Used for channels 1, 3 and 6 of steyx lots: HL "25" gives 0.025, and high "20" gives
			// 0.8 + 20 × 0.01 = 1.0.
			Func<double, double>[] EVSteyxConversions = new Func<double, double>[] { a => a * 0.001, a => a * 0.001, a => 0.8 + a * 0.01 };

			StringReader rd = new StringReader(barcode);
			read_field(rd, 1);  // first char is lot type, already decoded

			LotRow.Lot_id = read_field(rd, 5);
			LotRow.Assay_id = read_field(rd, 2);
			LotRow.Expiration_date = lot.parse_lot_time(read_field(rd, 3));
			// Analyte IDs List ID is long form Analyte IDs
			for (var i = 0; i < 6; i++) {
				var id = read_field(rd, 2);
				// "00" marks an unused channel and becomes empty; any other pair is padded to
				// three characters, so "12" becomes "012".
				id = id == "00" ? "" : "0" + id;
				Database.SixChannelUpdate.SetDBField(LotRow, "Analyte_id#".Replace("#", (i + 1).ToString()), id);
			}
			// HL value, low and high failure limits per channel
			for (var i = 0; i < 6; i++) {
				// channels 1 and 3 use their own conversions
				var channelConversions = (i == 0 || i == 2) ? C1C2NoroConversions : SLVConversions;
				// EV Assays have a special conversion formula
				var conversions = (isSteyx && (i == 0 || i == 2 || i == 5)) ? EVSteyxConversions : channelConversions;
				// Only the HL value is rounded to three decimals; the limits are stored exactly as
				// the conversion returns them.
				Database.SixChannelUpdate.SetDBField(LotRow, "Label#_hl_value".Replace("#", (i + 1).ToString())
					, Math.Round(conversions[0](Convert.ToDouble(read_field(rd, 2))), 3));
				Database.SixChannelUpdate.SetDBField(LotRow, "Label#_low_failure_limit".Replace("#", (i + 1).ToString()),
					conversions[1](Convert.ToDouble(read_field(rd, 2))));
				Database.SixChannelUpdate.SetDBField(LotRow, "Label#_high_failure_limit".Replace("#", (i + 1).ToString()),
					conversions[2](Convert.ToDouble(read_field(rd, 2))));
			}
		}

		/// <summary> Calculates the 137 checksum value. Returns true if all the characters are valid </summary>
		public static bool get_137_checksum( string s, out int checksum ) {

			// Weights cycle 7, 3, 1 starting from the rightmost digit. For "12": 2×7 + 1×3 = 17,
			// and 100 − 17 = 83 is the checksum. A sum ending in 00 gives 100, which the second
			// modulo folds to 0; an empty string also yields 0 and true.
			checksum = 0;

			int[] constants = new int[3] { 7, 3, 1 };

			int length = s.Length;
			int cksum = 0;
			for ( int i = 0; i < length; i++ ) {
				int digit = 0;
				// A single character parses only if it is a digit, so any other character stops
				// the loop with checksum left at 0.
				if ( ! int.TryParse( s[ length - 1 - i ].ToString(), out digit) ) {
					return false;
				}
				cksum += digit*constants[i%3];
			}
			checksum = 100 - cksum%100;	// remainder
			checksum = checksum%100;

			return true;
		}

		public static void Main() {
			Database.Lot lot_params = new Database.Lot();
			lot_params.GetType().GetProperties().ToList().ForEach(p => {
				if (p.PropertyType == typeof(double?))
					p.SetValue(lot_params, 0.0, null);
				if (p.PropertyType == typeof(string))
					p.SetValue(lot_params, "", null);
			});
		}
	}

	/// <summary>
	/// Every line is prefixed with a tag and a device name ("all" when none is given), joined by "
	/// - "; Info("x", "D1") logs "main_log - D1 - x".
	/// </summary>
	public class main_log : Belnetor.GenomEraCDX.IGenomeraLog {
		readonly log4net.ILog log = log4net.LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
		readonly log4net.ILog severe_log = log4net.LogManager.GetLogger( "measure.severe_log" );
		string all_devices = "all";

		string sep = " - ";
		public static string log_type_tag = "main_log";
		public static string severe_log_type_tag = "severe_log";

		public main_log() {
		}

		#region IGenomeraLog Members

		public void Info(string msg) {
			log.Info(log_type_tag + sep + all_devices + sep + msg);
		}

		public void Info(string msg, string device) {
			log.Info(log_type_tag + sep + device + sep + msg);
		}

		/// <summary>
		/// Writes the same severe_log-tagged line to both the class logger and the separately named
		/// severe logger.
		/// </summary>
		public void Error(string msg) {
			log.Error(severe_log_type_tag + sep + all_devices + sep + msg);
			severe_log.Error(severe_log_type_tag + sep + all_devices + sep + msg);
		}

		public void Error(string msg, string serial) {
			log.Error(severe_log_type_tag + sep + serial + sep + msg);
			severe_log.Error(severe_log_type_tag + sep + serial + sep + msg);
		}

		/// <summary>
		/// Written at Error level on both loggers, the same as Error(msg).
		/// </summary>
		public void Fatal(string msg) {
			log.Error(severe_log_type_tag + sep + all_devices + sep + msg);
			severe_log.Error(severe_log_type_tag + sep + all_devices + sep + msg);
		}

		public void Warn(string msg) {
			log.Warn(log_type_tag + sep + all_devices + sep + msg);
		}

		public void Debug(string msg) {
			log.Debug(log_type_tag + sep + all_devices + sep + msg);
		}
		#endregion
	}

	public class parameter_pair {
		public string name;
		public string value;
		public parameter_pair(string p_name, string p_value) {
			name = p_name;
			value = p_value;
		}

		/// <summary>
		/// TryParse sets result to 0 on failure, so a missing or non-numeric value reads as 0.
		/// </summary>
		public int get_int() {
			int result = 0;
			int.TryParse(value, out result);
			return result;
		}
	}

	/// <summary>
	/// Holds named integer parameters as name/value string pairs. Each typed property below is a
	/// lookup or update by its fixed name, so the serialised string and the properties share one
	/// list.
	/// </summary>
	public class optical_parameters {
		public void Load(string lotId, Belnetor.GenomEraCDX.InstrumentInterface instrument)
		{
			// Takes the first three entries of the instrument's normalized background for labels 1
			// to 3; the array must have at least three.
			uint[] f = instrument.NormalizedBackground;
			norm_bg_label1 = (int)f[0];
			norm_bg_label2 = (int)f[1];
			norm_bg_label3 = (int)f[2];

			// loads OCs from database
			Database.DatabaseContext db = new Database.DatabaseContext(DatabaseConfig.db_connection_string);
			// Uses the first lot whose id matches; no match throws, leaving the background values
			// already set above in place.
			Database.Lot lot = db.Lots.FirstOrDefault(l => l.Lot_id == lotId);
			if (lot == null) {
				throw new Exception("Lot not found from database while loading optical parameters (lot id): " + lotId);
			}
			oc_signal_label1 = (int)lot.Oc_signal_label1;
			oc_signal_label2 = (int)lot.Oc_signal_label2;
			oc_signal_label3 = (int)lot.Oc_signal_label3;
		}

		/// <summary> adds a parameter to the parameters list </summary>
		void add_param( string name, int value ) {
			pair_list.Add( new parameter_pair( name, value.ToString() ) );
		}

		/// <summary>
		/// Writes " name value" for each pair in list order, with a leading space, e.g. "
		/// norm_Bg_label1 10 OC_signal_label1 500".
		/// </summary>
		public string get_string() {
			string result = string.Empty;
			foreach ( parameter_pair p in pair_list ) {
				result += " " + p.name + " " + p.value;
			}
			return result;
		}

		/// <summary>
		/// Replaces the whole list, so any pair absent from p is gone afterwards.
		/// </summary>
		public void set( string p ) {
			pair_list = get_tab(p);
		}

		/// <summary>
		/// Trimming drops the leading space that get_string writes, so its output parses back into
		/// the same pairs. Tokens are paired in order and an odd trailing token is ignored;
		/// consecutive spaces produce empty tokens that are paired like any other.
		/// </summary>
		List<parameter_pair> get_tab( string parameters ) {
			parameters = parameters.Trim();
			string[] tab = parameters.Split( ' ' );
			int length = tab.Length / 2;
			List<parameter_pair> p_list = new List<parameter_pair>();

			for ( int i=0; i < length*2; i+=2)
			{
				p_list.Add( new parameter_pair( tab[ i ], tab[ i + 1 ] ) );
			}
			return p_list;
		}

		/// <summary>
		/// Returns the value of the first pair with this exact, case-sensitive name; an absent name
		/// and a stored 0 both give 0.
		/// </summary>
		public int get_int( string name )
		{
			foreach ( parameter_pair p in pair_list ) {
				if ( p.name == name ) {
					return p.get_int();
				}
			}
			return 0;
		}

		/// <summary> Sets an integer value in the parameter list. Searches through the list for a parameter with a given name, then sets it's
		/// value to the given one. If no parameter with the given name is found, adds it to the list.</summary>
		public void set_int( string name, int value ) {
			foreach (parameter_pair p in pair_list) {
				if (p.name == name) {
					p.value = value.ToString();
					return;
				}
			}
			add_param(name, value);
		}

		List<parameter_pair> pair_list = new List<parameter_pair>();
		public int norm_bg_label1 {get{return get_int("norm_Bg_label1");}
								   set{set_int("norm_Bg_label1", value);}
		}
		public int norm_bg_label2 {get{return get_int("norm_Bg_label2");}
								   set{set_int("norm_Bg_label2", value);}
		}
		public int norm_bg_label3 {get{return get_int("norm_Bg_label3");}
			                       set {set_int("norm_Bg_label3", value);}
		}

		public int oc_signal_label1 {
			get { return get_int("OC_signal_label1"); }
			set { set_int("OC_signal_label1", value); }
		}

		public int oc_signal_label2 {
			get { return get_int("OC_signal_label2"); }
			set { set_int("OC_signal_label2", value); }
		}

		public int oc_signal_label3 {
			get { return get_int("OC_signal_label3"); }
			set { set_int("OC_signal_label3", value); }
		}

// RULES:
// warning at/above 3x Normal Background
// failure at/above 5x Normal Background

		public int bg_warn_limit1() {
			// With a normal background of 40, the warning limit is 120 and the failure limit below
			// is 200.
			return norm_bg_label1*3;
		}
		public int bg_warn_limit2() {
			return norm_bg_label2*3;
		}
		public int bg_warn_limit3() {
			return norm_bg_label3*3;
		}

		public int bg_fail_limit1() {
			return norm_bg_label1*5;
		}
		public int bg_fail_limit2() {
			return norm_bg_label2*5;
		}
		public int bg_fail_limit3() {
			return norm_bg_label3*5;
		}

		/// <summary>
		/// OC limits are fractions of the expected signal, truncated toward zero: a signal of 500
		/// warns at 300 and fails at 150, and a signal of 7 gives 4 and 2.
		/// </summary>
		public int oc_warn_limit1() {
			return (int)((double)oc_signal_label1*0.6);
		}
		public int oc_warn_limit2() {
			return (int)((double)oc_signal_label2*0.6);
		}
		public int oc_warn_limit3() {
			return (int)((double)oc_signal_label3*0.6);
		}

		public int oc_fail_limit1() {
			return (int)((double)oc_signal_label1*0.3);
		}
		public int oc_fail_limit2() {
			return (int)((double)oc_signal_label2*0.3);
		}
		public int oc_fail_limit3() {
			return (int)((double)oc_signal_label3*0.3);
		}

	}


	public class report_item {
		public query_options opt;
		public bool move_to_file;
		public bool send_to_user;
		public bool send_to_tech_support;
		public report.report_type report_type;
		public bool auto_print;
		public bool start_viewer;

		public report_item(main_form p_main_form, query_options p_opt, bool p_move_to_file, report.report_type p_report_type, bool p_send_to_user, bool p_send_to_tech_support, bool p_auto_print, bool p_start_viewer) {
			opt = p_opt;
			move_to_file = p_move_to_file;
			send_to_user = p_send_to_user;
			send_to_tech_support = p_send_to_tech_support;
			report_type = p_report_type;
			auto_print = p_auto_print;
			start_viewer = p_start_viewer;
		}
	}

	/// <summary>
	/// Producer and consumer: queue_report adds jobs under a lock and signals an auto-reset event,
	/// and the worker started in the constructor wakes on it, drains the queue and runs each job.
	/// stop sets a flag, signals and joins.
	/// </summary>
	public class report_thread {
		top_level_object tlo1;
		main_form main_form1;
		Queue<report_item> report_queue;
		System.Threading.EventWaitHandle report_added;
		Thread fThread;
		bool stopReportThread;

		/// <summary>
		/// Counts the job in progress when currently_active is true, so with two queued and one
		/// running the label shows the processing text followed by 3; a count of 0 clears the
		/// label.
		/// </summary>
		void show_queue_length( bool currently_active ) {
			int n = report_queue.Count;
			if ( currently_active ) { // add the item being currently processed
				n++;
			}
			string text = LanguageResource.GetString( "processing_report" );
			text += " " + n.ToString();
			if ( n > 0 ) {
				main_form1.set_label_report( text );
			} else {
				main_form1.set_label_report( "" );
			}
		}

		public void queue_report( report_item item ) {
			lock ( report_queue ) {
				report_queue.Enqueue( item );
			}
			show_queue_length( true ); 
			// Signalled after enqueueing, so by the time the worker wakes, this item is already in
			// the queue.
			report_added.Set();
		}

		public report_thread( top_level_object p_god, main_form p_main_form ) {
			// These set the culture of the thread that constructs the object, not of the worker
			// thread started below.
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

			this.tlo1 = p_god;
			this.report_queue = new Queue<report_item>();
			// AutoReset: several signals before the worker wakes collapse into one wake-up, which
			// is why the worker drains the whole queue each time.
			this.report_added = new System.Threading.EventWaitHandle( false, System.Threading.EventResetMode.AutoReset);
			this.main_form1 = p_main_form;
			System.Threading.ThreadStart tstart = new System.Threading.ThreadStart(report_thread_func);
			fThread = new Thread( tstart );
			fThread.Name = "archives_report_thread";
			// The thread starts at once, so reports can be queued as soon as the constructor
			// returns.
			fThread.Start();
		}

		/// <summary>
		/// The flag is checked only after a wake-up, between batches. If stop is called while a
		/// batch runs, the worker first finishes everything queued, then finds the event still
		/// signalled and exits, and only then does Join return.
		/// </summary>
		public void stop() {
			stopReportThread = true;
			report_added.Set();
			fThread.Join();
		}

		void report_thread_func() {
			report report1 = null;
			while ( true ) {
				report_added.WaitOne();
				if ( stopReportThread ) {
					break;
				}
				while (report_queue.Count > 0) {
					// Each job runs on its own report instance.
					report1 = new report();
					report_item item;
					lock ( report_queue ) {
						item = report_queue.Dequeue();
					}
					show_queue_length( true );
					if ( item != null ) {
						try {
							report1.any_report(item.report_type, tlo1, item.opt, item.send_to_user, item.send_to_tech_support, item.auto_print, item.start_viewer);
						} catch (Exception e) {
							string caption = LanguageResource.GetString("exception");
							string msg = LanguageResource.GetString("report_exception") + " " + e.ToString();
							tlo1.main_form1.show_main_win_message(caption);
							tlo1.log.Error(msg);
						}
					}
					// Once the queue is empty, this call clears the label.
					show_queue_length( false );
				}
			}
		}
	}
}
