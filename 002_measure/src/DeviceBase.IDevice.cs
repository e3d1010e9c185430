/*
 * Turns the device's run, sled, option and test-data requests into calls on the instrument and the
 * database. Each start request goes through run_assay_sequence_instrument, which reports the EC
 * and OC types as unsupported and hands every other type to the abstract Run. Sled and option
 * handlers unbox a parameter, call instrument1, and log the action to the run log and the audit
 * log. add_test_data_to_db replaces asp with a one-chip parameter set and, for each test case,
 * computes a conclusion and stores it as a finished run. Most members use instrument1 without a
 * null check, so they require a connected instrument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnetor.GenomEraCDX;
using measure.conclusions;
using measure.Database;
using measure.Localisation;

namespace measure
{
  /// <summary>
  /// The IDevice members of the older device class, in DeviceBase's names. Every start type runs
  /// through the step sequence Run of the device class (Device2); EC and OC runs are no longer
  /// supported.
  /// </summary>
  public abstract partial class DeviceBase
  {
    /// <summary>
    /// Implemented by the concrete device; the start paths here end in this call.
    /// </summary>
    public abstract void Run();

    /// in instrument thread context
    public void RunAssayAndWriteLogFile(object param)
    {
      // Run writes and zips the run log itself, because the assay it starts ends on a later
      // queued call.
      run_assay_sequence_instrument(param);
    }

    /// in instrument thread context
    public void run_assay_sequence_instrument(object param)
    {
      // Unboxes the start type. The param must be a boxed device.assay_start_type, as run_assay
      // passes it; any other boxed type throws.
      device.assay_start_type start_type = (device.assay_start_type)param;
      if (start_type == device.assay_start_type.ec)
        run_ec(param);
      else if (start_type == device.assay_start_type.oc)
        run_oc(param);
      else
        Run();
    }

    public void run_ec(object param)
    {
      // Writes to the run log and shows a message box; no instrument command is sent.
      RunLog("EC runs are no longer supported.");
      GetUcDevice().Message.ShowOk("EC runs are no longer supported.");
    }

    public void run_oc(object param)
    {
      RunLog("OC runs are no longer supported.");
      GetUcDevice().Message.ShowOk("OC runs are no longer supported.");
    }

    /// in instrument thread context
    public void run_cleaning(object param)
    {
      // Without an instrument the device is marked UNCONNECTED and no run starts.
      if (instrument1 == null)
      {
        SetDeviceStatus(DeviceStatus.UNCONNECTED);
        return;
      }
      // A cleaning barcode in position 1 makes Run a cleaning run.
      Run();
    }

    public bool run_assay(device.assay_start_type start_type)
    {
      // Always returns true, whatever Run does.
      run_assay_sequence_instrument(start_type);
      return true;
    }

    public error.error_code run_assay(string assay_id, device.assay_start_type start_type1)
    {
      // Run takes the assay from the chips' barcodes.
      run_assay_sequence_instrument(start_type1);
      // The assay_id argument is not used, and the result is always ok.
      return error.error_code.ok;
    }

    public error.error_code handle_run_assay_instrument(node assay_tree, assay_params asp, out assay_result assayResult)
    {
      assayResult = new assay_result();
      // The result is labelled with the device's current run number.
      assayResult.assay_run_id = this.run_number;
      // Any instrument error other than Success becomes device_error.
      return instrument1.RunAssay(assay_tree, assayResult) == InstrumentError.Success ? error.error_code.ok : error.error_code.device_error;
    }

    //Device2 deals with the result of its assay in AssayResultHandler.
    public void handle_result(assay_result assayResult, error.error_code error1, string error_msg)
    {
    }

    //Save the data from the sample info panel to the run's chip data
    public void manual_sample_info_ok()
    {
      // Delegates saving to the device's UI control.
      GetUcDevice().AutosaveSampleInfo();
    }

    //The remaining run time: the assay's last recorded duration less the time since the run started
    public double remaining_assay_time_s()
    {
      // Zero whenever the device is not RUNNING.
      if (GetDeviceStatus() != DeviceStatus.RUNNING)
        return 0.0;
      // Uses the assay of the first chip that has an assay_id, so at least one chip must have one.
      // Example: a last duration of 3600 s with 1000 s elapsed gives 2600 s. An overrun clamps to
      // 0.
      return Math.Max(0.0, assay_run.LastAssayDurationInSeconds(asp.chip_tab.First(c => !string.IsNullOrEmpty(c.assay_id)).assay_id) - (DateTime.Now - run_started).TotalSeconds);
    }

    public bool port_active()
    {
      if (instrument1 == null)
        return false;
      // The instrument counts as active only if it exists and does not report Disconnected.
      if (instrument1.CheckConnection() == InstrumentError.Disconnected)
        return false;
      return true;
    }

    public void set_test_row(List<test_ds.testRow> test_rows)
    {
      // Requires instrument1 to be a sim_InstrumentServer; the cast throws for any other
      // instrument.
      if (instrument1 != null)
        ((sim_InstrumentServer)instrument1).set_test_row(test_rows);
    }

    public void test(object param)
    {
      new test(Program.TLOInstance, this).conclusion_test();
    }

    private void CheckSledError(InstrumentError err)
    {
      // The message is built for every result but shown only on failure.
      string msg = device_error(err, usbPortParams.name);
      if (err != InstrumentError.Success)
      {
        RunLog("Sled move failed: " + msg);
        GetUcDevice().Message.ShowOk(LanguageResource.GetString("sled_move_failed") + " " + msg);
      }
    }

    /// in instrument thread context
    public void move_sled_up(object param)
    {
      // Up and down move only the second axis, left and right only the first. Up and left use
      // positive step counts; down and right use the negated count.
      MoveSledBy("move sled up", 0, (int)param);
    }

    public void move_sled_down(object param)
    {
      MoveSledBy("move sled down", 0, -(int)param);
    }

    public void move_sled_left(object param)
    {
      MoveSledBy("move sled left", (int)param, 0);
    }

    public void move_sled_right(object param)
    {
      MoveSledBy("move sled right", -(int)param, 0);
    }

    private void MoveSledBy(string text, int xSteps, int ySteps)
    {
      RunLog(text);
      Program.TLOInstance.audit1.Info(text);
      // Moves by relative steps; any error goes to the run log and a dialog.
      CheckSledError(instrument1.MoveSled(xSteps, ySteps));
    }

    public void move_sled(object param)
    {
      string dir = (string)param;
      string[] keys = { "service_block1", "service_block2", "service_block3", "service_peltier", "service_measurement", "service_sealer", "service_home" };
      // Matches the localised button text, so the param must equal one of these resource strings
      // exactly. Unknown text returns without logging or moving.
      int index = Array.FindIndex(keys, k => dir == LanguageResource.GetString(k));
      if (index < 0)
        return;
      bool homing = keys[index] == "service_home";
      // Except for homing, the key's index is cast to the location, so "service_peltier" at index
      // 3 becomes InstrumentSledLocation 3. Keep the order of keys in step with the enum.
      InstrumentSledLocation pos = homing ? InstrumentSledLocation.Block1 : (InstrumentSledLocation)index;

      RunLog("move sled to block " + dir);
      Program.TLOInstance.audit1.Info("move sled to block " + dir);

      // Always homes first. The target move follows only if homing succeeded, and a home request
      // stops after homing.
      InstrumentError err = instrument1.SledHome();
      if (err == InstrumentError.Success && !homing)
        err = instrument1.MoveSled(pos);

      CheckSledError(err);
    }

    public void set_auto_eject(object param)
    {
      bool enable = (bool)param;
      // Applied to the instrument immediately and then logged.
      instrument1.AutoEjectOnError = enable;
      string text = enable ? "AutoEjectOnError set" : "AutoEjectOnError reset";
      RunLog(text);
      Program.TLOInstance.audit1.Info(text);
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
      // Applied to the instrument immediately and then logged.
      instrument1.LidCheckEnabled = enable;
      string text = enable ? "LidCheckEnabled set" : "LidCheckEnabled reset";
      RunLog(text);
      Program.TLOInstance.audit1.Info(text);
    }

    /// <summary>
    /// Avoiding lid checking out of manual mode as a precaution
    /// </summary>
    public void get_enable_lid_checking(object param)
    {
    }

    /// <summary>
    /// Returns list of strings for info parameter list that are presented in the edit device info
    /// dialog.
    /// </summary>
    public void get_parameters(out List<string> parameter_list)
    {
      parameter_list = new List<string>();
      // An unconnected device returns an empty list.
      if (instrument1 == null)
        return;
      // Flash counts are read by index: 0 under the Tb label, 1 under Eu and 2 under FAM.
      parameter_list.Add(LanguageResource.GetString("tb_flash_number") + " " + instrument1.FlashCount[0].ToString());
      parameter_list.Add(LanguageResource.GetString("eu_flash_number") + " " + instrument1.FlashCount[1].ToString());
      parameter_list.Add(LanguageResource.GetString("fam_flash_number") + " " + instrument1.FlashCount[2].ToString());
      // Leakage scaled from 0..65535 to a percentage. For example, 3277 gives 5.0, shown padded to
      // width five as " 5.0".
      double leak_percent = ((100.0 * instrument1.LeakageTbEu) / 65535.0);
      parameter_list.Add("Subtracting " + string.Format("{0,5:0.0}", leak_percent) + " % of Tb-signal from Eu-signal");
    }

    /// <summary>
    /// Stores the test cases of test_data as finished one-chip runs with their conclusions.
    /// </summary>
    public void add_test_data_to_db(object param)
    {
      chip_params chipParams;
      List<test_item> test_list;
      List<test_item_mpx> test_list_mpx;
      // Replaces the device's current assay parameters with a single-chip set that each group
      // below refills.
      asp = new assay_params();
      asp.chip_tab = new chip_params[1];

      RunLog("adding qualitative test assays");
      test_data.get_test_data_qualitative(out chipParams, out test_list);
      SetTestChip(chipParams, "6", "00001");
      add_test_data_to_db_sub(test_list);

      // The allelic discrimination assays 21 to 25 share one test list.
      for (int ad = 1; ad <= 5; ad++)
      {
        RunLog("adding ad" + ad + " test assays");
        test_data.get_test_data_ad(out chipParams, out test_list);
        // ad 1 to 5 gives assay ids 21 to 25 and lots 00021 to 00025.
        SetTestChip(chipParams, (20 + ad).ToString(), "000" + (20 + ad));
        add_test_data_to_db_ad_sub(test_list);
      }

      RunLog("adding multiplex independent test assays");
      test_data.get_test_data_multiplex_independent(out chipParams, out test_list_mpx);
      SetTestChip(chipParams, "11", "00011");
      add_test_data_to_db_multiplex_sub(test_list_mpx);

      RunLog("adding multiplex both must be positive test assays");
      test_data.get_test_data_multiplex_both_positive(out chipParams, out test_list_mpx);
      SetTestChip(chipParams, "12", "00012");
      add_test_data_to_db_multiplex_sub(test_list_mpx);

      RunLog("adding multiplex both must be positive special test assays");
      test_data.get_test_data_multiplex_either_positive(out chipParams, out test_list_mpx);
      SetTestChip(chipParams, "13", "00013");
      add_test_data_to_db_multiplex_sub(test_list_mpx);

      RunLog("adding multiplex either must be positive test assays");
      test_data.get_test_data_multiplex_either_positive(out chipParams, out test_list_mpx);
      SetTestChip(chipParams, "14", "00014");
      add_test_data_to_db_multiplex_sub(test_list_mpx);

      RunLog("adding test assays ended");
    }

    private void SetTestChip(chip_params chipParams, string assay_id, string lot_id)
    {
      // Changes the chip parameters that test_data returned and makes them chip 0 of asp, which
      // the sub methods read back.
      chipParams.assay_id = assay_id;
      chipParams.lot_id = lot_id;
      chipParams.exists = true;
      asp.chip_tab[0] = chipParams;
    }

    public void add_test_data_to_db_sub(List<test_item> test_tab)
    {
      conclusion conclusion1 = new conclusion(this);
      chip_params chipParams = asp.chip_tab[0];
      foreach (test_item t1 in test_tab)
      {
        double f1, f2;
        pos_item pos1;
        // Each test item sets the sample type on the shared chip before its conclusion is computed
        // and stored.
        chipParams.user_sample_type = t1.user_sample_type;
        conclusion1.calculate_positivity_qualitative(t1.s1, t1.n1, t1.s2, t1.n2, true, chipParams, out f1, out f2, out pos1, false);
        AddTestRun(pos1);
      }
    }

    public void add_test_data_to_db_ad_sub(List<test_item> test_tab)
    {
      conclusion conclusion1 = new conclusion(this);
      chip_params chipParams = asp.chip_tab[0];
      foreach (test_item t1 in test_tab)
      {
        double f1, f2;
        pos_item pos1;
        chipParams.user_sample_type = t1.user_sample_type;
        conclusion1.calculate_positivity_allelic_discrimination(t1.s1, t1.n1, t1.s2, t1.n2, true, chipParams, out f1, out f2, out pos1, false);
        AddTestRun(pos1);
      }
    }

    public void add_test_data_to_db_multiplex_sub(List<test_item_mpx> test_tab)
    {
      conclusion conclusion1 = new conclusion(this);
      chip_params chipParams = asp.chip_tab[0];
      // Every multiplex test run carries this fixed chip serial number.
      chipParams.chip_serial_number = "1234";
      foreach (test_item_mpx t1 in test_tab)
      {
        double f1, f2, f_extra;
        pos_item pos1;
        chipParams.user_sample_type = t1.user_sample_type;
        chipParams.user_sample_type2 = t1.user_sample_type2;
        // The two sample types and three signal pairs of the item produce one positivity result,
        // stored as its own run.
        conclusion1.calculate_positivity_multiplex(t1.s1, t1.n1, t1.s2, t1.n2, t1.s3, t1.n3, true, chipParams, out f1, out f2, out f_extra, out pos1, false);
        AddTestRun(pos1);
      }
    }

    /// <summary>
    /// Inserts an already finished run with a single chip and its result.
    /// </summary>
    private void AddTestRun(pos_item pos1)
    {
      // Each test case takes the next run number and is stored as a separate run.
      run_number = DatabaseUtils.GetNextRunNumber();
      DateTime now = DateTime.Now;
      // A fresh context per run, so the three inserts below are written together by its single
      // SubmitChanges.
      var context = new DatabaseContext(DatabaseConfig.db_connection_string);
      // All timestamps share one instant, and Run_finished is true, so the run is stored as
      // already complete.
      var ar = new Assay_run() { Assay_run_id = Guid.NewGuid(), Assay_id = asp.chip_tab[0].assay_id, Created_date = now, Run_started = now, Run_ended = now, Updated_date = now,
        Operator_name = UserCredentials.userName.ToString(), Updated_by = UserCredentials.userName.ToString(), Instrument_name = usbPortParams != null ? usbPortParams.name : "",
        Run_number = run_number, Notes = "???", Run_finished = true, Quick_ec_result = (short?)asp.qec_result, Quick_oc_result = (short?)asp.qoc_result, Oc_parameters = asp.oc_params.get_string() };
      context.Assay_runs.InsertOnSubmit(ar);

      // The chip row links to the run by Assay_run_id and takes its fields from the chip
      // parameters and then from the result.
      var d = new Chip_data() { Chip_result_id = Guid.NewGuid(), Assay_run_id = ar.Assay_run_id, Created_date = now, Updated_date = now, Updated_by = ar.Updated_by, Notes = "" };
      asp.chip_tab[0].Export(d);
      pos1.Export(d);
      context.Chip_datas.InsertOnSubmit(d);

      // The result row reuses the chip row's id as Result_id, which is the pairing that joins
      // chip_data to assay_run_result.
      var r = new Assay_run_result() { Assay_run_id = ar.Assay_run_id, Result_id = d.Chip_result_id, Created_date = now, Updated_date = now, Updated_by = ar.Updated_by };
      asp.chip_tab[0].Export(r);
      pos1.Export(r);
      context.Assay_run_results.InsertOnSubmit(r);
      // Sends the run, chip and result inserts in one call.
      context.SubmitChanges();
    }
  }
}
