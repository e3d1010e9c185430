/*
 * Runs one instrument on its own device thread. GUI and client code put func_call items on a
 * locked queue, and run() takes them off and executes them one at a time. When the queue is empty,
 * run() polls the instrument through check_instrument on every tenth pass. check_instrument takes
 * the device through connecting, checking parameters, startup and a standby run, and reports each
 * state through ucDevice2. The do_reset and exit_loop flags are shared across threads and cut
 * short click waits, connect retries and startup retries. device_error turns instrument errors
 * into localized text, using temperature details parsed from log messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;
using System.Text;
using FlexCel.Core;
using FlexCel.XlsAdapter;
using FlexCel.Render;
using System.Data;
using System.Data.SqlServerCe;


using measure.Database;
using Belnetor.GenomEraCDX;

using log4net;
using log4net.Config;


using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;

using measure.Localisation;
using measure.conclusions;

namespace measure
{
  public partial class DeviceBase : IDevice
  {
    /// <summary>
    /// Barcodes of the loaded chips. IsDemoAssay reads all of bc_tab, and SetSealedPositions reads
    /// positions 0 to 3.
    /// </summary>
    public chip_barcodes chip_bcs;
    /// <summary>
    /// Assay parameters. run_standby replaces them with a fresh instance, and
    /// GetLocalizedTemperatureErrorMessage reads chip_tab[0] from them.
    /// </summary>
    public assay_params asp;

    /// <summary>
    /// Created by create_instrument and set back to null by check_instrument when the FTDI port is
    /// found closed. is_connected and break_run test it for null.
    /// </summary>
    public Belnetor.GenomEraCDX.InstrumentInterface instrument1;

    /// <summary>
    /// Filled from DatabaseUtils.GetNextRunNumber by run_standby and copied into the run's
    /// assay_result.
    /// </summary>
    public string run_number;
    /// <summary>
    /// Set to running during a standby run or startup and back to idle afterwards. break_run sets
    /// it to stopping.
    /// </summary>
    public DeviceAssayStatus run_status;
    public DateTime run_started;
    /// <summary>
    /// Supplied by set_ftdi and cleared when the port closes. Its serial number, name and
    /// parameters are rewritten during the parameter check.
    /// </summary>
    public usb_port_params usbPortParams;

    /// <summary>
    /// Set by exit, by a resetting queue_call and by clear_call_queue. Click waits, Connect and the
    /// startup retry loop all stop when they see it.
    /// </summary>
    public bool do_reset;
    /// <summary>
    /// Ends run()'s loop at the top of the next pass, after which the instrument is disposed.
    /// </summary>
    public bool exit_loop;
    /// <summary>
    /// Lets check_instrument start the standby run only once per connection. It is cleared on
    /// disconnect, before startup and when the port closes.
    /// </summary>
    public bool standby_run_done;
    /// <summary>
    /// True while a click is awaited or no queued call is executing, false while a call runs.
    /// </summary>
    public bool idle;

    /// <summary>
    /// Written by set_last_click on the GUI thread and by wait_user_click, which resets it to none
    /// and may set it to timeout.
    /// </summary>
    public DeviceClick last_click = DeviceClick.none;
    /// <summary>
    /// Index of this device. It selects the tab page, names the thread and offsets the simulator
    /// serial number.
    /// </summary>
    public int n_device;
    protected LogMonitor logMonitor;
    /// <summary>
    /// Temperature from the last recognised log error. For the chassis it is the reading minus the
    /// set point; it is NaN when parsing failed.
    /// </summary>
    protected double heaterErrorInC;
    /// <summary>
    /// Area named in the last recognised temperature error: Chassis, an area parsed from the log,
    /// or Unknown.
    /// </summary>
    protected ExceptionGeneratedHeater exceptionGeneratedHeater;
    protected HeatingMonitor heatingMonitor;
    protected ftdi ftdi1;
    /// <summary>
    /// SessionKey of the disposed instrument. It is handed to the next InstrumentServer.
    /// </summary>
    protected uint previousSessionKey;

    /// <summary>
    /// Statuses in which IsOkToExit allows the application to close. A device that is heating or
    /// initializing is not in the list.
    /// </summary>
    public static readonly DeviceStatus[] exitOkStatusList = new DeviceStatus[]
    {   DeviceStatus.IDLE,
      DeviceStatus.UNCONNECTED,
      DeviceStatus.ERROR,
      DeviceStatus.STANDBY
    };

    /// <summary>
    /// Markers searched for in log lines: " ( ", then a fixed code in lowercase hexadecimal, then a
    /// colon. CheckForTemperatureErrors uses them to tell chassis errors from heater errors.
    /// </summary>
    private static readonly string chassisErrorString = " ( " + ((ushort)28711).ToString("x") + ":";
    private static readonly string heaterErrorString  = " ( " + ((ushort)28696).ToString("x") + ":";

    // Never ever use the form controls inside the asynchronous call. we don't know what thread they belong to!
    protected db_device db_device1 = new db_device(Program.TLOInstance);
    /// <summary>
    /// Signalled by set_last_click. Waits on it time out every second so that the flags are
    /// rechecked.
    /// </summary>
    protected EventWaitHandle clickEventWaitHandle;
    /// <summary>
    /// Pending work for the device thread. Every access locks the queue object itself.
    /// </summary>
    protected Queue<func_call> func_call_queue = new Queue<func_call>();
    /// <summary>
    /// UI control that holds the status, the protocol lines and the message prompts for this
    /// device.
    /// </summary>
    protected ucDevice2 ucDevice2 = new ucDevice2();
    /// <summary>
    /// NaN until a standby run reads the chassis start temperature.
    /// </summary>
    protected double preStandbyTemperature = double.NaN;
    protected Thread thread1 = null;

    /// <summary>
    /// Same object as instrument1. It is used where settings, parameters or the low-level device
    /// are read.
    /// </summary>
    private InstrumentInterface Instrument
    {
      get { return instrument1; }
    }

    public bool IsOkToExit()
    {
      // Returns true only when the control's current status is one of exitOkStatusList.
      return exitOkStatusList.Contains(GetDeviceStatus());
    }

    /// in instrument thread context
    public void abort_cleaning()
    {
      instrument1.AbortCleaning();
    }

    /// in instrument thread context
    public void break_run()
    {
      // Does nothing when no instrument exists. Otherwise it requests a stop and marks the run as
      // stopping without waiting for it to end.
      if (instrument1 == null) return;
      instrument1.Stop();
      run_status = DeviceAssayStatus.stopping;
    }

    /// <summary>
    /// Parses a log line into heaterErrorInC and exceptionGeneratedHeater. The heater marker is
    /// checked second, so it wins when both markers appear. A line with neither marker leaves both
    /// fields unchanged.
    /// </summary>
    public void CheckForTemperatureErrors(string logMessage)
    {
      string temperatureErrorString = "";

      if (logMessage.Contains(chassisErrorString))
        temperatureErrorString = chassisErrorString;

      if (logMessage.Contains(heaterErrorString))
        temperatureErrorString = heaterErrorString;

      if (temperatureErrorString == "")
        return;

      try
      {
        // Keeps the text before the marker. The number is read from two characters after its last
        // colon, with a decimal comma accepted: "…Measurement: 42,3" gives 42.3.
        string tempErrorPart = logMessage.Substring(0, logMessage.IndexOf(temperatureErrorString));
        double temp = double.Parse(tempErrorPart.Substring(tempErrorPart.LastIndexOf(":") + 2).Replace(",", "."), CultureInfo.InvariantCulture);
        if (temperatureErrorString == chassisErrorString)
        {
          exceptionGeneratedHeater = ExceptionGeneratedHeater.Chassis;
          // The setting is divided by ten, so 370 is read as 37.0. A reading of 39.0 then stores
          // 2.0.
          double chassisTempSetPoint = Instrument.Settings.ChassisTemperature / 10.0;
          temp = temp - chassisTempSetPoint;
        }
        else
        {
          // Format: " ( af07 / 28679: Measurement: "
          int indexOfLastColonBeforeNumber = tempErrorPart.LastIndexOf(":");
          // The area is the word between the last space and the last colon. "… Measurement: 42,3"
          // yields "Measurement", which must match an ExceptionGeneratedHeater name.
          int indexOfLastSpace = tempErrorPart.Substring(0, indexOfLastColonBeforeNumber + 1).LastIndexOf(" ");
          string heaterAreaString = tempErrorPart.Substring(indexOfLastSpace + 1, indexOfLastColonBeforeNumber - indexOfLastSpace - 1);
          exceptionGeneratedHeater = (ExceptionGeneratedHeater)Enum.Parse(typeof(ExceptionGeneratedHeater), heaterAreaString);
        }

        heaterErrorInC = temp;
      }
      catch (Exception)
      {
        // A missing colon, an unparsable number or an unknown area name all end here with Unknown
        // and NaN.
        exceptionGeneratedHeater = ExceptionGeneratedHeater.Unknown;
        heaterErrorInC = double.NaN;
      }
    }

    /// in instrument thread context
    public void close_usb_device(object param)
    {
      if (ftdi1 == null) return;
      ftdi1.close();
    }

    public void exit(object param)
    {
      // Both flags are set before the stop, so any click wait or connect loop returns on its next
      // one-second check.
      do_reset = true;
      exit_loop = true; // stop the device thread's main loop
      break_run();
    }

    public DeviceStatus GetDeviceStatus()
    {
      // Status lives only in the UI control, so this reads back what SetDeviceStatus last stored.
      return GetUcDevice().GetStatus();
    }

    public Crownwood.DotNetMagic.Controls.TabPage GetTabPage()
    {
      // Tab pages are indexed by device number, so n_device must be a valid index into tpPageList.
      return Program.TLOInstance.main_form1.tpPageList[n_device];
    }

    public ucDevice2 GetUcDevice()
    {
      return this.ucDevice2;
    }

    public bool IsDemoAssay()
    {
      // True only when every barcode carries the demo lot id.
      return chip_bcs.bc_tab.ToList().All(b => b.lot_number == conclusion.demoLotId);
    }

    /// in GUI thread context
    public bool is_assay_running()
    {
      // A run that is stopping no longer counts as running.
      return run_status == DeviceAssayStatus.running;
    }

    /// in GUI thread context
    public bool is_connected()
    {
      // Tests only whether an instrument object exists. check_instrument keeps the object while
      // the instrument is unresponsive or unconnected.
      if (instrument1 != null)
        return true;

      return false;
    }

    /// in GUI thread context
    public bool is_idle()
    {
      return run_status == DeviceAssayStatus.idle;
    }

    public void LogGeneralData()
    {
      // Each helper catches its own exceptions, so one failed log line does not skip the others.
      LogAssayCount();
      LogApplicationVersion();
      LogEmbeddedVersion();
      LogSubschemaVersion();
    }

    /// in client's thread context
    /// only used with assay and assay sequence
    public void queue_call(Action a)
    {
      // Wraps an Action without touching pending calls or do_reset.
      lock (func_call_queue)
      {
        func_call_queue.Enqueue(new func_call(a));
      }
    }

    /// in client's thread context
    public void queue_call(func_call.e_function func, object param, bool reset)
    {
      lock (func_call_queue)
      {
        // A reset drops every pending call and sets do_reset before enqueuing, so the new call is
        // the only one left.
        if (reset)
        {
          func_call_queue.Clear();
          do_reset = true;
        }

        func_call priority_call = new func_call(func, param, reset);
        func_call_queue.Enqueue(priority_call);
      }
    }

    public void queue_call(func_call.e_function function, object param)
    {
      // Queues without reset, so earlier calls still run first.
      queue_call(function, param, false);
    }

    public void queue_call(func_call.e_function function)
    {
      queue_call(function, null, false);
    }

    /// in 'threads of the threaded device classes' context
    public void RunLog(string msg)
    {
      // Writes a "[PC]" line with a day.month.year timestamp to the protocol view, and sends the
      // message to the application log with the serial number, or "NULL" when it is not known.
      GetUcDevice().AddProtocolLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss ") + "[PC] " + msg);
      Program.TLOInstance.log.Info(msg, usbPortParams != null && usbPortParams.instrument_serial_number != null ? usbPortParams.instrument_serial_number : "NULL");
    }

    public void RunLogError(string msg)
    {
      // Same as RunLog, but the line is marked ERROR and logged at error level.
      GetUcDevice().AddProtocolLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss ") + "[PC] ERROR: " + msg);
      Program.TLOInstance.log.Error(msg, usbPortParams != null && usbPortParams.instrument_serial_number != null ? usbPortParams.instrument_serial_number : "NULL");
    }

    /// in instrument thread context
    public void run_standby(object param)
    {
      // Runs the database assay with standbyAssayId. Success leaves STANDBY and sets
      // standby_run_done. Any failure leaves ERROR with standby_run_done untouched, so
      // check_instrument tries again on a later poll.
      try
      {
        run_status = DeviceAssayStatus.running;
        SetDeviceStatus(DeviceStatus.HEATING);

        DatabaseContext ctx = new DatabaseContext(DatabaseConfig.db_connection_string);
        measure.Database.Assay assay = ctx.Assays.FirstOrDefault(a => a.Assay_id == DatabaseConfig.standbyAssayId);

        asp = new assay_params();

        run_started = DateTime.Now;

        node assay_root = new node(node.node_type.assay_run);
        assay_root.read_assay_from_string(assay.Xml_data);

        assay_result assayResult = new assay_result();
        run_number = DatabaseUtils.GetNextRunNumber();
        assayResult.assay_run_id = run_number;

        assayResult.result_list = new List<result>();

        // The raw value is divided by ten, so a reading of 215 is logged as 21.5 °C.
        preStandbyTemperature = Instrument.Device.TempControlGetTemperature() / 10.0;
        RunLog("Chassis start temperature is: " + preStandbyTemperature + "°C");

        // The same 34 is passed to the estimate and to the monitor, so the two must change
        // together.
        RunLog("Chassis heat time is: " + HeatingMonitor.GetTimeEstimateInString(preStandbyTemperature, 34));
        heatingMonitor = new HeatingMonitor(GetUcDevice().UpdateHeatTime, preStandbyTemperature, 34);

        heatingMonitor.Start();

        RunLog("Standby run started");

        // Blocks this thread until the run ends, which is why a heating monitor keeps the UI
        // updated meanwhile.
        InstrumentError error = instrument1.RunAssay(assay_root, assayResult);

        heatingMonitor.RequestStop();

        if (error == InstrumentError.Success)
        {
          RunLog("Standby run finished");
          standby_run_done = true;
          run_status = DeviceAssayStatus.idle;
          GetUcDevice().ZipLogFile(directories.assay_run_log_path);
          SetDeviceStatus(DeviceStatus.STANDBY);
        }
        else
        {
          // A failing result becomes an exception, so errors and thrown faults share the handling
          // below.
          throw new Exception(device_error(error, usbPortParams.name));
        }
      }
      catch (Exception e)
      {
        run_status = DeviceAssayStatus.idle;

        SetDeviceStatus(DeviceStatus.ERROR);
        RunLogError("Standby run failed: " + e.Message);
        GetUcDevice().ZipLogFile(directories.error_log_path);
        GetUcDevice().Message.ShowOk(LanguageResource.GetString("error_standby_run_failed") + " " + e.Message);
      }
    }

    /// in instrument thread context
    public void save_parameters(object param)
    {
      // Loads the parameters for the current serial number and validates them with ReadFromString
      // before they are sent. Any failure sets ERROR, which CheckInstrumentParams reads
      // afterwards.
      if (db_device1.get_params(usbPortParams.instrument_serial_number, out usbPortParams.parameters) == db_device.error.ok)
      {
        Belnetor.GenomEraCDX.InstrumentParameters instrumentParameters = new Belnetor.GenomEraCDX.InstrumentParameters();
        if (instrumentParameters.ReadFromString(usbPortParams.parameters))
        {
          // Enabled before CheckParameters, which gets the parameters by ref.
          instrument1.EnableParameterUpdate = true;
          InstrumentError error = instrument1.CheckParameters(ref usbPortParams.parameters);
          string error_msg = device_error(error, usbPortParams.name);

          if (error == InstrumentError.Success)
          {
            RunLog("Save parameters succeeded");
            Program.TLOInstance.audit1.Info("Save parameters succeeded");
            GetUcDevice().Message.ShowOk(LanguageResource.GetString("save_parameters_succeeded"));
          }
          else
          {
            SetDeviceStatus(DeviceStatus.ERROR);
            instrument1.EnableParameterUpdate = false; // Prevent attempting to save erroneuos parameters every 30 seconds. Otherwise, cannot manually fix the parameters.
            ParameterUploadingError("Uploading parameters to the instrument failed: " + error_msg, error_msg);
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
        ParameterUploadingError("Uploading parameters to the instrument failed: Could not find parameter data from the database.", "");
      }
    }

    private void ParameterUploadingError(string logMessage, string userInfo)
    {
      // The full text goes to the log, while the user sees only the localized prefix and userInfo.
      RunLogError(logMessage);
      GetUcDevice().Message.ShowOk(LanguageResource.GetString("save_parameters_failed") + " " + userInfo);
    }

    /// in instrument thread context
    public void send_command(object param)
    {
      // The parameter must be a string. It is written raw to the port and echoed to the protocol
      // view.
      string str = (string)param;
      ftdi1.write(str);
      GetUcDevice().AddProtocolLine(str);
    }

    public void SetDeviceStatus(DeviceStatus status)
    {
      ucDevice2.SetStatus(status);
    }

    public void set_ftdi(object param)
    {
      // Closes the previous port before adopting the new one, then builds a new instrument object
      // around it.
      usbPortParams = (usb_port_params)param;

      if (ftdi1 != null)
        ftdi1.close();

      ftdi1 = usbPortParams.ftdi1;

      create_instrument();
    }

    /// in instrument thread context
    public void set_instrument_name(object param)
    {
      string name = param.ToString();

      // Renaming is only attempted on a ready instrument. The exception is caught and shown by
      // run().
      if (instrument1.IsReady)
      {
        instrument1.Name = (string)param;
      }
      else
      {
        throw new Exception("Instrument name change failed because instrument is not ready.");
      }
    }

    // in GUI thread context
    public void set_last_click(DeviceClick cl)
    {
      // The click is stored before the signal, so the waiting thread sees the value when it wakes.
      last_click = cl;
      clickEventWaitHandle.Set();
    }

    /// in GUI thread context
    public void start_thread()
    {
      // Only one device thread may run. A finished thread can be replaced by a new one.
      if (thread1 != null && thread1.IsAlive)
      {
        throw new Exception("Device thread is already running when calling start.");
      }
      thread1 = new Thread(run);
      thread1.Start();
    }

    /// in GUI thread context
    public bool thread_is_running()
    {
      return (thread1 != null && thread1.IsAlive);
    }

    public double UpdateAndGetHeaterErrorInC()
    {
      // Returns heaterErrorInC as it stands after CollectLog.
      Instrument.CollectLog();
      return heaterErrorInC;
    }

    // in any thread context
    public void wait_user_click()
    {
      // Clears any earlier click so that only a new one ends the wait. It wakes every second to
      // check do_reset and exit_loop, and returns on them with last_click still none.
      idle = true;
      last_click = DeviceClick.none;
      while (last_click == DeviceClick.none)
      {
        clickEventWaitHandle.WaitOne(1000);
        if (do_reset || exit_loop)
        {
          idle = false;
          return;
        }
      }
    }

    /// in threaded device context
    public void wait_user_click(int timeoutInSeconds)
    {
      idle = true;
      last_click = DeviceClick.none;
      DateTime t0 = DateTime.Now;
      bool timeout = false;
      while (last_click == DeviceClick.none)
      {
        // The flags are tested before the timeout, so a reset wins. Because the wait wakes only
        // once a second, a 30-second timeout is noticed when the first one-second wait ends after
        // more than 30 seconds have passed, so it can end up to about a second late.
        clickEventWaitHandle.WaitOne(1000);
        timeout = (DateTime.Now - t0).TotalSeconds > timeoutInSeconds;
        if (do_reset || exit_loop)
        {
          idle = false;
          return;
        }

        if (timeout)
        {
          last_click = DeviceClick.timeout;
          return;
        }
      }
    }

    // in own thread context
    protected void run()
    {
      // The thread is named for logs and given en-US UI culture.
      System.Threading.Thread.CurrentThread.Name = "device " + n_device;
      System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

      // Counts loop passes. A poll happens only on an empty-queue pass whose count is a multiple
      // of ten, so queued calls delay polling.
      int i = 0;

      while (true)
      {
        if (exit_loop)
          break;

        i++;

        try
        {
          func_call fcall = null;
          // The lock covers only the dequeue, so the call runs unlocked and other threads can
          // queue meanwhile.
          lock (func_call_queue)
          {
            if (func_call_queue.Count > 0)
              fcall = func_call_queue.Dequeue();
          }
          if (fcall != null)
          {
            idle = false;
            fcall.call(this);
            idle = true;
          }
          else if (exit_loop == false)
          {
            if (i % 10 == 0)
              check_instrument();

            // Idle passes sleep 100 ms, so about ten passes separate two polls.
            Thread.Sleep(100);
          }
        }
        catch (Exception ee)
        {
          // Any exception is shown and logged, and the loop keeps running.
          GetUcDevice().Message.ShowOk(LanguageResource.GetString("exception"));
          RunLogError("Exception in device thread: \r\n" + ee.Message + "\r\n" + ee.StackTrace);
        }
      }

      // The instrument is disposed only when the loop ends through exit_loop.
      if (instrument1 != null)
        instrument1.Dispose();
    }

    protected void clear_call_queue()
    {
      // Same reset as a resetting queue_call, but without a new call.
      lock (func_call_queue)
      {
        func_call_queue.Clear();
        do_reset = true;
      }
    }

    protected InstrumentError Connect()
    {
      // Stays Disconnected when a flag is already set and no attempt runs, or when Connect throws.
      // Otherwise it holds the last attempt's result.
      assay_result connectResult = null;
      InstrumentError connectError = InstrumentError.Disconnected;
      // Connect blocks, so it runs on its own thread while this thread waits for it, returning
      // early on a reset or exit. The loop retries until it succeeds or a reset or exit is requested.
      Thread connectThread = new Thread(() =>
      {
        try
        {
          while (connectError != InstrumentError.Success && !exit_loop && !do_reset)
          {
            // Attempts follow each other without any delay until one succeeds or a flag is set.
            connectError = instrument1.Connect(out connectResult, () => { });

            // Records the serial number after every attempt, whatever its result.
            ConnectionLog.ConnectionLogger.Current.AddToConnected(instrument1.SerialNumber.ToString());
          }
        }
        catch (Exception e)
        {
          connectError = InstrumentError.Disconnected;
          RunLog("Instrument connect exception: " + e.Message);
        }

        // Always signals, whether the connect succeeded, failed or threw. On reset or exit the
        // wait below returns early, and connectError is then read while the connect thread may
        // still be running.
        set_last_click(DeviceClick.ok);
      });
      connectThread.Start();
      
      // The wait is on the thread itself: a connect that ends at once (the simulator's) signals
      // before wait_user_click would start, and wait_user_click clears that click.
      while (!connectThread.Join(1000) && !exit_loop && !do_reset) { }

      return connectError;
    }

    protected void create_instrument()
    {
      // The simulate_hw app setting equal to "1" selects the simulator. Any other value, or no
      // value, selects real hardware on ftdi1.
      if (System.Configuration.ConfigurationSettings.AppSettings["simulate_hw"] == "1")
      {
        instrument1 = new sim_InstrumentServer(Program.TLOInstance.log);
        // Instrument serial numbers have eight digits (the LIS file name and the QC status read them).
        ((sim_InstrumentServer)instrument1).set_serial_number((uint)(10000000 + n_device));
      }
      else
        instrument1 = new InstrumentServer(ftdi1, Program.TLOInstance.log, previousSessionKey);
      // Set on both kinds of instrument.
      instrument1.LogMonitor = logMonitor;
    }

    // called in threaded context
    protected void check_instrument()
    {
      // With no port, polling does nothing until set_ftdi provides one.
      if (ftdi1 == null)
        return;

      if (ftdi1.is_open())
      {
        if (instrument1 != null)
        {
          // An unresponsive instrument is marked UNCONNECTED. It is rebuilt only when it reports
          // NeedsDisposing.
          if (!instrument1.IsResponding())
          {
            if (ConnectionLog.ConnectionLogger.Current.IsPreviouslyConnected(instrument1.SerialNumber.ToString()))
              ConnectionLog.ConnectionLogger.Current.AddEntry("'Instrument.IsResponding()' returned FALSE for a previously connected device.", this);

            SetDeviceStatus(DeviceStatus.UNCONNECTED);

            if (instrument1.NeedsDisposing)
            {
              GetUcDevice().ZipLogFile(directories.error_log_path);
              ConnectionLog.ConnectionLogger.Current.AddEntry("'Instrument.NeedsDisposing' returned TRUE. Disposing and calling 'create_instrument()'", this);
              RunLog("Instrument is not responding. Calling instrument dispose.");
              // The key is taken before Dispose and passed on to the replacement.
              previousSessionKey = instrument1.SessionKey;
              instrument1.Dispose();
              create_instrument();
            }
          }
          else
          {
            InstrumentError checkError = instrument1.CheckConnection();

            if (checkError == InstrumentError.Success)
            {
              if (instrument1.IsReady)
              {
                // The standby run happens inside the poll, and return skips the startup check
                // below.
                if (!standby_run_done)
                {
                  run_standby(null);
                  return;
                }
                else SetDeviceStatus(DeviceStatus.STANDBY);
              }
            }
            else if (checkError == InstrumentError.Disconnected)
            {
              if (ConnectionLog.ConnectionLogger.Current.IsPreviouslyConnected(instrument1.SerialNumber.ToString()))
                ConnectionLog.ConnectionLogger.Current.AddEntry("'Instrument.CheckConnection()' returned DISCONNECTED. Starting connection thread.", this);

              SetDeviceStatus(DeviceStatus.UNCONNECTED);
              // Cleared so that the standby run repeats after a reconnect.
              standby_run_done = false;
              RunLog("Calling instrument connect");

              checkError = Connect();

              if (checkError == InstrumentError.Success)
              {
                SetDeviceStatus(DeviceStatus.INITIALIZING);
                RunLog("Instrument connect was succesful");

                // When the parameters are rejected, the instrument object is replaced and this
                // poll ends.
                if (!CheckInstrumentParams())
                {
                  instrument1.Dispose();
                  create_instrument();
                  return;
                }
                LogGeneralData();
              }
              else
              {
                SetDeviceStatus(DeviceStatus.ERROR);
                ConnectionLog.ConnectionLogger.Current.AddEntry("Connection attempt failed after instrument has been disconnected.", this);
                RunLog("Instrument connect failed: " + checkError.ToString());
                GetUcDevice().Message.ShowOk(device_error(checkError, usbPortParams.name));
              }
            }
            else
            {
              SetDeviceStatus(DeviceStatus.ERROR);
              ConnectionLog.ConnectionLogger.Current.AddEntry("CheckConnection() returned an error: " + checkError.ToString(), this);
              RunLogError("Instrument check connection failed: " + checkError.ToString());
              GetUcDevice().Message.ShowOk(device_error(checkError, usbPortParams.name));
            }

            // Checked again after every branch above. A connected instrument that is not ready
            // gets StartUp here.
            checkError = instrument1.CheckConnection();
            if (checkError == InstrumentError.Success && !instrument1.IsReady)
            {
              SetDeviceStatus(DeviceStatus.INITIALIZING);
              RunLog("Running instrument startup.");

              standby_run_done = false;
              idle = false;
              // Marks the device busy so that is_idle and is_assay_running reflect the startup.
              run_status = DeviceAssayStatus.running;

              checkError = instrument1.StartUp();
              // Retries StartUp until it succeeds, reports Disconnected, or a flag is set. Each
              // failed attempt is logged and reported.
              while (checkError != InstrumentError.Success && !exit_loop && !do_reset && checkError != InstrumentError.Disconnected)
              {
                SetDeviceStatus(DeviceStatus.ERROR);
              
                ConnectionLog.ConnectionLogger.Current.AddEntry("'Instrument.StartUp()' returned an error: " + checkError.ToString(), this);
                RunLog("Instrument StartUp failed: " + checkError.ToString());
            
                if (checkError == InstrumentError.LidOpened)
                {
                  GetUcDevice().Message.ShowOk(device_error(InstrumentError.LidOpened, instrument1.Name));
                }
                else if (checkError == InstrumentError.NotInitialized)
                {
                  // NotInitialized leads to a new parameter check, and rejected parameters replace
                  // the instrument object.
                  if (!CheckInstrumentParams())
                  {
                    instrument1.Dispose();
                    create_instrument();
                    return;
                  }
                }
                else if (checkError != InstrumentError.Success)
                {
                  SetDeviceStatus(DeviceStatus.ERROR);
                  Program.LogError("Startup failed: " + checkError.ToString() + " " + usbPortParams.name);
                  GetUcDevice().Message.ShowOk(LanguageResource.GetString("startup_failed") + " " + device_error(checkError, usbPortParams.name));
                }
                if (!exit_loop && !do_reset)
                {
                  SetDeviceStatus(DeviceStatus.INITIALIZING);
                  checkError = instrument1.StartUp();
                }
              }
              
              // Restored whatever the outcome, so a failed startup leaves the device idle.
              idle = true;
              run_status = DeviceAssayStatus.idle;

              if (checkError == InstrumentError.Success)
              {
                SetDeviceStatus(DeviceStatus.INITIALIZING);
                RunLog("Instrument StartUp successful.");
              }
            }
          }
        }
      }
      else
      {
        // A closed port tears everything down. Later polls return early until set_ftdi supplies a
        // port again.
        SetDeviceStatus(DeviceStatus.UNCONNECTED);
        ConnectionLog.ConnectionLogger.Current.AddEntry("ftdi.isOpen() returned false. Disposing and setting 'instrument1' and 'ftdi1' to NULL.", this);
        RunLog("FTDI is_open() returned false. Calling instrument dispose.");
        GetUcDevice().ZipLogFile(directories.error_log_path);
        previousSessionKey = instrument1.SessionKey;
        instrument1.Dispose();
        instrument1 = null;
        ftdi1 = null;
        usbPortParams = null;
        standby_run_done = false;
      }
    }

    /// <summary>
    /// Reads the serial number from the instrument, loads its stored parameters and lets
    /// CheckParameters validate or update them by ref. Returns true when they pass, or when a user
    /// accepted by UserCredentials passes despite a leakage error.
    /// </summary>
    protected bool CheckInstrumentParams()
    {
      usbPortParams.instrument_serial_number = instrument1.SerialNumber.ToString();
      
      db_device1.get_params(usbPortParams.instrument_serial_number, out usbPortParams.parameters);

      InstrumentError checkParametersError = instrument1.CheckParameters(ref usbPortParams.parameters);
      if (checkParametersError == InstrumentError.ParametersMissing)
      {
        SetDeviceStatus(DeviceStatus.ERROR);
        string parametersCheckErrorMsg = device_error(checkParametersError, usbPortParams.name);
        RunLogError("Instrument CheckParameters failed: " + parametersCheckErrorMsg);

        string missingParametersMessage = $"{LanguageResource.GetString("parameters_missing1")} {instrument1.Name} {LanguageResource.GetString("parameters_missing2")}";
        GetUcDevice().Message.ShowOk(missingParametersMessage);

        if (UserCredentials.IsBelnetor())
        {
          // last_click is read right after this prompt, and only an ok click leads to
          // save_parameters.
          GetUcDevice().Message.ShowBoth(LanguageResource.GetString("download_parameters_from_service_section"));

          // Attempt to save again now that the user has looked into the error
          if (last_click == DeviceClick.ok)
          {
            save_parameters(null);

            if (GetDeviceStatus() != DeviceStatus.ERROR)
            {
              // Repeats the whole check. This continues while parameters stay missing, the user
              // clicks ok and saving leaves no ERROR.
              return CheckInstrumentParams();
            }
          }
        }
        return false;
      }
      
      if (checkParametersError == InstrumentError.Success)
      {
        // Writes the possibly updated parameters back, together with the instrument name.
        if(usbPortParams.parameters != null)
          db_device1.save_params(usbPortParams.instrument_serial_number, usbPortParams.parameters, instrument1.Name);
        usbPortParams.name = instrument1.Name;
        Program.TLOInstance.main_form1.set_device_name_invoke(n_device, instrument1.Name);
        // An HV mismatch only shows a warning and does not change the result.
        CheckParameterHVMatch();
        
        if (!IsLeakageRangeOk())
        { 
          if (UserCredentials.IsBelnetor())    // If parameters are not OK, allow service tech to overwrite the HW manager led (green) with a red one
          {
            SetLed(AnalyserConstant.LedColourRed);
            return true;
          }
          return false;
        }
      }
      else
      {
        SetDeviceStatus(DeviceStatus.ERROR);
        SetLed(AnalyserConstant.LedColourOff);
        string parametersCheckErrorMsg = device_error(checkParametersError, usbPortParams.name);
        RunLog("Instrument CheckParameters failed: " + parametersCheckErrorMsg);
        GetUcDevice().Message.ShowOk(parametersCheckErrorMsg);
        return false;
      }
      return true;
    }

    private void SetLed(AnalyserConstant color)
    {
      // LED failures are logged and swallowed, so they never abort the parameter check.
      try
      {
        Instrument.Device.SetLed(color);
      }
      catch (Exception e)
      {
        RunLogError("Set led to " + color.ToString() + " failed:" + e.Message);
      }
    }

    private void CheckParameterHVMatch()
    {
      if (!Instrument.Parameters.CheckParameterHVMatch())
      {
        RunLogError("Parameter HV mismatch error.");
        GetUcDevice().ShowWarningText(LanguageResource.GetString("params_hv_warning"));
      }
    }

    private bool IsLeakageRangeOk()
    {
      ushort leakageTbEu = Instrument.Parameters.LeakageTbEu;
      // The accepted range is 1500 to 8000 inclusive: 1499 fails and 1500 passes. A failure sets
      // ERROR and switches the LED off.
      if (leakageTbEu < 1500 || leakageTbEu > 8000)
      {
        SetDeviceStatus(DeviceStatus.ERROR);
        SetLed(AnalyserConstant.LedColourOff);
        RunLogError("Parameter leakage error: " + leakageTbEu);
        GetUcDevice().Message.ShowOk(LanguageResource.GetString("params_leak_error"));
        return false;
      }
      return true;
    }

    protected string GetLocalizedTemperatureErrorMessage()
    {
      string errorMessage = LanguageResource.GetString("error_abnormal_temperature");

      // Only a positive error overrides the default. NaN fails the test, so an unparsed log keeps
      // the abnormal-temperature text; a chassis error of 2.0 selects the over-limit text, while
      // -1.5 keeps the default.
      if (heaterErrorInC > 0)
      {
        if (exceptionGeneratedHeater == ExceptionGeneratedHeater.Chassis)
          errorMessage = LanguageResource.GetString("error_chassis_over_limit");

        if (exceptionGeneratedHeater == ExceptionGeneratedHeater.Measurement)
        {
          // The cool-down text applies only when the first chip is an optical check.
          if (asp.chip_tab[0].sample_type == e_sample_type.optical_check)
            errorMessage = LanguageResource.GetString("error_wait_for_cool");
        }
      }

      return errorMessage;
    }

    protected string device_error(InstrumentError error, string instrument)
    {
      // Success and Malfunction return early. Every other error sets t in at most one of the tests
      // below, and an unmatched error returns the unlocalised "unknown error".
      if (error == InstrumentError.Success)
        return LanguageResource.GetString("success");


      string t = "unknown error";

      if (error == InstrumentError.BadSerialNumber)
        t = LanguageResource.GetString("error_bad_serial_number");

      if (error == InstrumentError.Disconnected)
        t = LanguageResource.GetString("error_disconnected1") + " " + instrument + " " + LanguageResource.GetString("error_disconnected2");

      if (error == InstrumentError.LidOpened)
        t = LanguageResource.GetString("error_lid_open").Replace("$", instrument);

      if (error == InstrumentError.Malfunction) // Also checks the chassis temperature from provided exception text and shows the correct message
      {
        // Refreshes the parsed log error first, so the message matches the latest log. A NaN value
        // is not 0.0 and falls through to the temperature text.
        double errorTemperatureInC = UpdateAndGetHeaterErrorInC();

        // HeaterErrorInC == 0 is an internal temperature sensor error
        if (errorTemperatureInC == 0.0)
          return LanguageResource.GetString("error_malfunction1") + " " + instrument + LanguageResource.GetString("error_malfunction2");
      
        return GetLocalizedTemperatureErrorMessage();
      }

      if (error == InstrumentError.NotInitialized)
        t = LanguageResource.GetString("error_not_initialized");

      if (error == InstrumentError.ParametersMissing)
        t = LanguageResource.GetString("error_parameters_missing1") + " " + instrument + " " + LanguageResource.GetString("error_parameters_missing2");

      if (error == InstrumentError.SledJammed)
        t = LanguageResource.GetString("error_sled_jammed");

      if (error == InstrumentError.Stopped)
        t = LanguageResource.GetString("error_stopped");

      if (error == InstrumentError.UnsupportedVersion)
        t = LanguageResource.GetString("error_unsupported_version");

      if (error == InstrumentError.MechanicalFailure)
        t = LanguageResource.GetString("mechanics_malfunction1") + " " + instrument + LanguageResource.GetString("mechanics_malfunction2");

      if (error == InstrumentError.ElectronicsFailure)
        t = LanguageResource.GetString("electronics_malfunction1") + " " + instrument + LanguageResource.GetString("electronics_malfunction2");

      if (error == InstrumentError.OpticsFailure)
        t = LanguageResource.GetString("optics_malfunction1") + " " + instrument + LanguageResource.GetString("optics_malfunction2");

      if (error == InstrumentError.SledBounds)
        t = LanguageResource.GetString("sled_bounds_error1") + " " + instrument + " " + LanguageResource.GetString("sled_bounds_error2");

      return t;
    }

    protected void eject_chips()
    {
      // Failure is logged and shown. "?" stands in for the instrument name when none is known.
      InstrumentError eject_error = instrument1.EjectChips();

      if (eject_error != InstrumentError.Success)
      {
        string instrument_name = "?";

        if (usbPortParams != null && usbPortParams.name != null)
          instrument_name = usbPortParams.name;

        RunLogError("EjectChips() failed: " + eject_error.ToString());
        GetUcDevice().Message.ShowOk(device_error(eject_error, instrument_name));
      }
    }

    protected void SetSealedPositions()
    {
      // Four chip positions are assumed, so bc_tab must hold at least four entries.
      bool[] sealedPositions = new bool[4];
      // Every position starts as sealed. Only defined dummy barcodes that are already in the
      // database are marked as not sealed.
      sealedPositions = sealedPositions.ToList().ConvertAll<bool>(b => true).ToArray();

      for (int i = 0; i < 4; i++)
      {
        var chipBarcode = chip_bcs.bc_tab[i];
        if (chipBarcode.defined && chipBarcode.sample_type == e_sample_type.dummy)
        {
          if (DatabaseUtils.IsBarcodeInDatabase(chipBarcode.barcode))
            sealedPositions[i] = false;
        }
      }

      instrument1.SealedPositions = sealedPositions;
    }

    private void LogAssayCount()
    {
      try
      {
        // Logs both the database's test-assay count and the instrument's own run counter.
        RunLog("Assay run count for " + usbPortParams.instrument_serial_number + ": " + assay_run.GetTestAssayCount(usbPortParams.instrument_serial_number));
        RunLog("Assay run count (instrument) for " + usbPortParams.instrument_serial_number + ": " + Instrument.GetRunCounter());
      }
      catch (Exception e)
      {
        Program.LogError(e);
      }
    }

    private void LogApplicationVersion()
    {
      try
      {
        // Logged from the host application's product version.
        RunLog("Application version: " + Application.ProductVersion);
      }
      catch (Exception e)
      {
        Program.LogError(e);
      }
    }

    private void LogEmbeddedVersion()
    {
      try
      {
        // Written as the interface version, a dot, then the implementation version.
        RunLog("Embedded software version: " + Instrument.Device.GetInterfaceVersion() + "." + Instrument.Device.GetImplementationVersion());
      }
      catch (Exception e)
      {
        Program.LogError(e);
      }
    }

    private void LogSubschemaVersion()
    {
      try
      {
        // Read from the parameters the instrument currently holds.
        RunLog("Parameter subschema version: " + Instrument.Parameters.SubSchema.ToString());
      }
      catch (Exception e)
      {
        Program.LogError(e);
      }
    }
  }
}
