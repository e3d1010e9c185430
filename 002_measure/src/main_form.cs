/*
 * Hosts the main window of the measurement program: a tab control with one main-menu page and
 * eight instrument pages, and a status label. The constructor builds the database helpers, the
 * sub-controls shown in the main menu's right panel and eight device slots. It then binds the FTDI
 * USB instruments found at start and starts a background thread that polls the USB list every
 * second, adding or removing instrument tabs as instruments come and go. Worker threads reach the
 * UI only through the Invoke and BeginInvoke wrappers below. Closing runs from FormClosing to a
 * confirm dialog and then StartShutdown, which stops every thread off the UI thread before the
 * application exits.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace measure
{
    public class main_form : Form
    {
        #region Delegates

        /// <summary>
        /// Typed delegates for the UI methods that other threads call; each is bound once in the
        /// constructor and passed to Invoke or BeginInvoke so the method runs on the UI thread.
        /// </summary>
        private delegate void hide_tab_page_callback(int n_page);

        private delegate void hide_tab_page_control_callback(Crownwood.DotNetMagic.Controls.TabPage tp);

        private delegate void set_device_name_callback(int n_device, string instrument_name);

        private delegate void set_label_login_name_callback(string text);

        private delegate void set_label_report_callback(string text);

        private delegate void show_tab_page_callback(int n_page);

        private delegate void show_tab_page_control_callback(Crownwood.DotNetMagic.Controls.TabPage tp);

        #endregion

        /// <summary>
        /// Read from the language resource when the type is first used; the constructor appends the
        /// product version to form the window title.
        /// </summary>
        public static string program_name = Localisation.LanguageResource.GetString("application_name");
        private int subControlsXLocation = 390;
        /// <summary>
        /// Never assigned, so it stays 0 and AddSubControlToRightPanel makes every sub-control fill
        /// the right panel.
        /// </summary>
        private int subControlsMargin;
        /// <summary>
        /// Data-access objects built in the constructor from the shared Program.TLOInstance or the
        /// database connection string.
        /// </summary>
        public assay assay_obj;

        public lot lotti;

        public db_device db_device1;


        public counter counter_obj;


        public user user_obj;


        public analyte anal_obj;

        public chip chip_obj;


        /// <summary>
        /// Set only while the login dialog is open: ShowLoginDialog assigns it before ShowDialog
        /// and clears it after. Message boxes take it as their owner while it is visible.
        /// </summary>
        private frmLogin loginForm = null;
        private bool wasLoginHidden = false;
        /// <summary>
        /// Sub-controls that all live in the main menu's right panel; only one is shown at a time,
        /// and the main menu buttons are hidden while it is.
        /// </summary>
        private ucAssayManager amc;
        private ucSettings set;
        public ucArchives arc;
        private ucService ser;
        private ucLotDataParameter ucLotScan;
        public uc_main_menu uc_main_menu1;



        /// <summary>
        /// Confirm-exit dialog created by ShowCloseDialog; StartShutdown closes it if it is still
        /// set.
        /// </summary>
        private close_form close_form1 = null;
        /// <summary>
        /// FormClosing cancels every close until the shutdown thread sets this, just before it
        /// calls Application.Exit.
        /// </summary>
        private bool ok_to_close_main_window = false;
        /// <summary>
        /// Read by usb_scan on each pass; stop_usb_scan_thread sets it and then waits for the loop
        /// to end.
        /// </summary>
        private bool stop_usb_scan = false;
        /// <summary>
        /// True from StartShutdown until the shutdown thread finishes; it blocks a second shutdown,
        /// makes ClosingAction let the final close through and suppresses show_main_win_message.
        /// </summary>
        public bool IsShutdownThreadAlive { get { return shutdown_thread != null && shutdown_thread.IsAlive; } }
        private Thread shutdown_thread = null;
        private Thread usb_scan_thread;
        public report_thread report_thread_obj;

        /// <summary>
        /// Delegate instances reused on every Invoke, so the calls do not allocate new delegates.
        /// </summary>
        private set_label_report_callback set_label_report_callback1;
        private set_label_login_name_callback set_label_login_name_callback1;
        private set_device_name_callback set_device_name_callback1;
        private hide_tab_page_callback hide_tab_page_callback1;
        private show_tab_page_callback show_tab_page_callback1;
        private show_tab_page_control_callback show_tab_page_control_callback1;
        private hide_tab_page_control_callback hide_tab_page_control_callback1;
        /// <summary>
        /// Instrument pages by slot number 0 to 7, filled by CreateUserControls. CreateDevices and
        /// every tab show/hide method index into it, so it must be built before them.
        /// </summary>
        public TabPage[] tpPageList;

        private System.ComponentModel.IContainer components = null;
        private TabControl tabControl1;
        private TabPage tp_main_menu;
        private TabPage tp_device1;
        private TabPage tp_device2;
        private TabPage tp_device3;
        private TabPage tp_device4;
        private TabPage tp_device5;
        private TabPage tp_device6;
        private TabPage tp_device7;
        private TabPage tp_device8;
        private Label statusLabel;

        /// <summary>
        /// The order of steps matters: the tab pages must exist before their style is copied, and
        /// tpPageList must be filled by CreateUserControls before CreateDevices puts each slot's
        /// control on its page. Devices must exist before update_direct_command walks them and
        /// before scan_usb_devices binds instruments.
        /// </summary>
        public main_form()
        {
            InitializeComponent();
            // Registers the form on the shared top-level object before any of the objects below
            // are built from that object.
            Program.TLOInstance.main_form1 = this;

            // Runs while all nine pages are still in the tab control; CreateUserControls later
            // removes the eight instrument pages, and this copy would no longer reach them.
            CopyTabPageSettingsFromMainPage();

            // The handler runs after the window is first shown. That is later than this
            // constructor, so the backup reminder and the login dialog appear over a visible
            // window.
            Shown += Main_form_Shown;

            string version = Application.ProductVersion;
            Text = program_name + " " + version;

            statusLabel.Text = "";

            assay_obj = new assay(measure.DatabaseConfig.db_connection_string, Program.TLOInstance);

            //get db classes
            lotti = new lot(measure.DatabaseConfig.db_connection_string);

            Program.TLOInstance.update_conf();

            db_device1 = new db_device(Program.TLOInstance);

            counter_obj = new counter(Program.TLOInstance);

            user_obj = new user(Program.TLOInstance);

            anal_obj = new measure.analyte(measure.DatabaseConfig.db_connection_string);

            chip_obj = new chip(Program.TLOInstance);

            shutdown_thread = null;
            // Created here but started only at the end of scan_usb_devices, after the instruments
            // present at start have been bound.
            usb_scan_thread = new Thread(usb_scan);
            report_thread_obj = new report_thread(Program.TLOInstance, this);

            set_label_report_callback1 = new set_label_report_callback(set_label_report_sub);

            set_label_login_name_callback1 = new set_label_login_name_callback(set_label_login_name_sub);
            set_device_name_callback1 = new set_device_name_callback(set_device_name);
            hide_tab_page_callback1 = new hide_tab_page_callback(hide_tab_page);
            show_tab_page_callback1 = new show_tab_page_callback(show_tab_page);
            hide_tab_page_control_callback1 = new hide_tab_page_control_callback(hide_tab_page_control);
            show_tab_page_control_callback1 = new show_tab_page_control_callback(show_tab_page_control);

            CreateUserControls();

            CreateDevices();

            update_direct_command();

            // The instruments found now connect on their threads and name their tabs through
            // BeginInvoke, which needs the window's handle before Program shows the window.
            CreateHandle();
            scan_usb_devices();
        }

        /// <summary>
        /// Gives every page currently in tabControl1 the colours, font and background layout of the
        /// main menu page, so instrument tabs look the same in the active and inactive states.
        /// </summary>
        private void CopyTabPageSettingsFromMainPage()
        {
            var mainTab = tp_main_menu;
            tabControl1.TabPages.Cast<TabPage>().ToList().ForEach(tabPage =>
            {
                tabPage.BackColor = mainTab.BackColor;
                tabPage.BackgroundImageLayout = mainTab.BackgroundImageLayout;
                tabPage.Font = mainTab.Font;
                tabPage.ForeColor = mainTab.ForeColor;

                tabPage.InactiveBackColor = mainTab.InactiveBackColor;
                tabPage.InactiveTextBackColor = mainTab.InactiveTextBackColor;
                tabPage.InactiveTextColor = mainTab.InactiveTextColor;

                tabPage.SelectBackColor = mainTab.SelectBackColor;
                tabPage.SelectTextBackColor = mainTab.SelectTextBackColor;
                tabPage.SelectTextColor = mainTab.SelectTextColor;

            });
        }

        private void Main_form_Shown(object sender, EventArgs e)
        {
            // The handle, made in the constructor, is older than the simulator window's, so the
            // window is raised above it.
            BringToFront();
            // The backup reminder comes first. Then the login dialog opens through the same path
            // as the login button, where UserCredentials decides whether a logout comes before the
            // dialog.
            backup_check();
            bt_login_Click(this, new EventArgs());
        }

        /// <summary>
        /// Creates the eight device slots in the shared device table and puts each slot's UI
        /// control on its tab page. CreateControl builds the page's control now, even though the
        /// page was already removed from the tab control by CreateUserControls.
        /// </summary>
        private void CreateDevices()
        {
            for (int i = 0; i < 8; i++)
            {
                Program.TLOInstance.device_tab1.add_device(i);

                tpPageList[i].Control = Program.TLOInstance.device_tab1.get_device(i).GetUcDevice();
                tpPageList[i].CreateControl();
            }
        }

        /// <summary>
        /// Sizes the control to the panel less the margin on each side and centres it. Example: a
        /// 600x500 panel with margin 10 gives a 580x480 control at (10,10); with the margin at 0 it
        /// gives 600x500 at (0,0).
        /// </summary>
        public void AddSubControlToRightPanel(Control c)
        {
            c.Width = uc_main_menu1.subControlPanel.Width - subControlsMargin * 2;
            c.Height = uc_main_menu1.subControlPanel.Height - subControlsMargin * 2;

            int newX = (uc_main_menu1.subControlPanel.Width - c.Width) / 2;
            int newY = (uc_main_menu1.subControlPanel.Height - c.Height) / 2;

            uc_main_menu1.subControlPanel.Controls.Add(c);
            c.Location = new System.Drawing.Point(newX, newY);
        }

        /// <summary>
        /// Builds the main menu page, initialises it with this form, and adds the five right-panel
        /// sub-controls hidden. It titles the instrument pages with the localised word and slot
        /// number, for example "device 3", then leaves only the main menu tab in the control.
        /// </summary>
        private void CreateUserControls()
        {
            tp_main_menu.Title = measure.Localisation.LanguageResource.GetString("main_menu");
            uc_main_menu1 = new uc_main_menu();
            tp_main_menu.Control = uc_main_menu1;
            tp_main_menu.CreateControl();

            uc_main_menu1.init(this);

            amc = new ucAssayManager(this, measure.DatabaseConfig.db_connection_string, Program.TLOInstance);


            AddSubControlToRightPanel(amc);
            amc.Hide();

            set = new ucSettings(this, Program.TLOInstance);
            AddSubControlToRightPanel(set);
            set.Hide();

            arc = new ucArchives();
            arc.init(Program.TLOInstance, this, report.report_type.archives);
            AddSubControlToRightPanel(arc);
            arc.Hide();

            ser = new ucService(Program.TLOInstance);
            AddSubControlToRightPanel(ser);
            ser.Hide();

            ucLotScan = new ucLotDataParameter();
            AddSubControlToRightPanel(ucLotScan);
            ucLotScan.Hide();

            tpPageList = new TabPage[] { tp_device1, tp_device2, tp_device3, tp_device4, tp_device5, tp_device6, tp_device7, tp_device8 };
            for (int i = 0; i < tpPageList.Length; i++)
            {
                tpPageList[i].Title = measure.Localisation.LanguageResource.GetString("device") + " " + (i + 1);
            }
            hide_main_menu_buttons();
            uc_main_menu1.ShowFullBG();
            // Removes indices 8 down to 1 in descending order so the positions still to be removed
            // do not shift; index 0, the main menu, stays. Instrument pages come back through
            // show_tab_page once an instrument is bound.
            tabControl1.TabPages.RemoveAt(8);
            tabControl1.TabPages.RemoveAt(7);
            tabControl1.TabPages.RemoveAt(6);
            tabControl1.TabPages.RemoveAt(5);
            tabControl1.TabPages.RemoveAt(4);
            tabControl1.TabPages.RemoveAt(3);
            tabControl1.TabPages.RemoveAt(2);
            tabControl1.TabPages.RemoveAt(1);
        }

        /// <summary>
        /// Used on logout so no sub-control stays open for the next user; amc and set use HideAll,
        /// the others a plain Hide.
        /// </summary>
        private void HideAllSubControls()
        {
            amc.HideAll();
            set.HideAll();
            arc.Hide();
            ser.Hide();
            ucLotScan.Hide();
        }

        /// <summary>
        /// Sets the stop flag and polls every 100 ms until the scan thread ends. Because the loop
        /// sleeps a second per pass, this can take about a second plus one scan. It returns at once
        /// if the thread never started. It is called from the shutdown thread, so the UI thread
        /// does not block here.
        /// </summary>
        private void stop_usb_scan_thread()
        {
            stop_usb_scan = true;
            while (usb_scan_thread.IsAlive)
                Thread.Sleep(100);
        }

        /// <summary>
        /// Asks the device table which slot is bound to an instrument no longer in serial_numbers;
        /// a negative result means none. Otherwise that slot's tab is removed through a blocking
        /// Invoke and close_usb_device is queued to the slot's device. One slot is handled per
        /// one-second pass.
        /// </summary>
        private void check_tab(List<string> serial_numbers)
        {
            int n_device = Program.TLOInstance.device_tab1.find_dead_usb_device(serial_numbers);
            if (n_device < 0)
                return;


            if (tabControl1.TabPages.Contains(tpPageList[n_device]))
                hide_tab_page_control_invoke(tpPageList[n_device]);

            Program.TLOInstance.device_tab1.get_device(n_device).queue_call(func_call.e_function.close_usb_device, null);
        }

        /// <summary>
        /// Background loop: each second it lists the FTDI serial numbers and drops one slot whose
        /// instrument vanished. For each listed serial it either re-shows the tab of the slot
        /// already bound to it, or binds it to a free slot. Any exception is logged and the loop
        /// goes on with the next pass.
        /// </summary>
        private void usb_scan()
        {
            int timeout_sec = (int)device.config.com_port_timeout_sec;

            ftdi ftdi1 = new ftdi(timeout_sec);
            while (!stop_usb_scan)
            {
                try
                {
                    Thread.Sleep(1000);


                    List<string> serial_numbers;
                    // ftdi1 is used only to list devices; each instrument gets its own handle
                    // below.
                    int device_count = ftdi1.get_device_list(out serial_numbers);

                    check_tab(serial_numbers);

                    //for every existing USB device, see if they are being used
                    for (int j = 0; j < device_count && j < serial_numbers.Count; j++)
                    {
                        string serial_number = serial_numbers[j];

                        int n_device = Program.TLOInstance.device_tab1.find_device_by_usb_serial_number(serial_number);

                        if (n_device < 0)
                        {
                            //if device is not being used, see if there is a free slot for it 
                            int n_device_free = Program.TLOInstance.device_tab1.find_unconnected_device();
                            // An empty serial number is never bound, and when all eight slots are
                            // bound new instruments are ignored until one frees up.
                            if (n_device_free >= 0 && serial_number!="")
                            {
                                ftdi ftdi2 = new ftdi(timeout_sec);

                                if (ftdi2.open_serial_number(serial_number) == ftdi.error.ok)
                                {
                                    ConnectionLog.ConnectionLogger.Current.AddToConnected(serial_number);
                                    Device2 device = Program.TLOInstance.device_tab1.get_device(n_device_free);
                                    usb_port_params usb_params = new usb_port_params();
                                    usb_params.ftdi1 = ftdi2;
                                    usb_params.usb_serial_number = serial_number;

                                    // The opened handle and its serial number go to the device
                                    // through its call queue, and the serial lets later passes
                                    // match the slot to this instrument.
                                    device.queue_call(func_call.e_function.set_ftdi, usb_params);

                                    show_tab_page_invoke(n_device_free);
                                }
                                else
                                {
                                    ConnectionLog.ConnectionLogger.Current.AddEntry($"FTDI open by usb serial number failed. Serial: {serial_number}");
                                    Program.LogInfo("usb port open failed");
                                    // On a failed open the handle is closed and the instrument is
                                    // retried on the next pass, since it still has no slot.
                                    ftdi2.close();
                                    ftdi2 = null;
                                }
                            }
                        }
                        else
                        {
                            // Already bound: show its tab again in case it was removed;
                            // show_tab_page ignores a page already present.
                            show_tab_page_invoke(n_device);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ConnectionLog.ConnectionLogger.Current.AddEntry("Exception in usb thread: " + ex);
                    Program.LogError("exception in usb thread: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Disables the main window and overlays a uc_exit control as a child, centred horizontally
        /// and 50 px above centre. Example: a 1024x720 window and a 300x100 control give the point
        /// (512,310) and location (362,260).
        /// </summary>
        private void ShowClosingForm()
        {
            this.Enabled = false;            
            var form = new uc_exit();
            form.Parent = this;

            var formLocation = new Point(Width / 2, Height / 2 - 50);
            var location = new Point(formLocation.X - form.Width / 2, formLocation.Y - form.Height / 2);

            form.Location = location;
            form.Show();
            form.BringToFront();
        }

        /// <summary>
        /// Throws if a shutdown is already running. On the UI thread it closes the confirm and
        /// login dialogs and shows the closing overlay. The work then moves to a thread so the UI
        /// stays responsive while instrument threads are awaited.
        /// </summary>
        public void StartShutdown()
        {          
            if (this.IsShutdownThreadAlive) throw new Exception("Shutdown thread is already running while trying to start it.");
            if (close_form1 != null) close_form1.Close();
            if (loginForm != null) loginForm.Close();

            ShowClosingForm();

            shutdown_thread = new Thread(() =>
            {
                // USB scanning and the report thread stop before the handle list is taken, so no
                // instrument is bound to a slot after the list is read.
                stop_usb_scan_thread();
                report_thread_obj.stop();
                var handleList = Program.TLOInstance.device_tab1.get_device_handle_list();
                foreach (var handle in handleList)
                {
                    // Each device first has its run broken and its exit queued. The second loop
                    // then waits, polling every 100 ms, until every device thread has stopped.
                    Program.TLOInstance.device_tab1.break_run(handle);
                    Program.TLOInstance.device_tab1.queue_call(handle, func_call.e_function.exit, null, true);
                }
                foreach (var handle in handleList)
                {
                    while (Program.TLOInstance.device_tab1.thread_is_running(handle)) Thread.Sleep(100);
                }

                // Must be set before Application.Exit: that raises FormClosing, and ClosingAction
                // cancels the close while this is false. The exit check lets the close through
                // because this thread is still alive.
                ok_to_close_main_window = true;
                System.Windows.Forms.Application.Exit();
                // The Windows logout runs only when the app setting logout_on_exit is exactly "1".
                if (ConfigurationManager.AppSettings["logout_on_exit"] == "1") exit_windows.exit();
            });

            shutdown_thread.Start();
        }

#pragma warning disable

        /// <summary>
        /// Appends to threads.txt, in the current working directory, a timestamp, the note and one
        /// line per process thread with id, state, start time and wait reason.
        /// ProcessThread.WaitReason throws for a thread that is not waiting, so each thread line is
        /// tried alone and failures are skipped.
        /// </summary>
        public static void ThreadHangDebug(string note)
        {
            StringWriter result = new StringWriter();
            ProcessThreadCollection threads = Process.GetCurrentProcess().Threads;

            result.WriteLine("************** Threads running: ************** ");
            result.WriteLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            result.WriteLine("NOTE: " + note);
            foreach (ProcessThread thread in threads)
            {
                try
                {
                    result.WriteLine(thread.Id.ToString() + "|" + thread.ThreadState.ToString() + "|" + thread.StartTime.ToString() + "|" + thread.WaitReason.ToString());
                }
                catch (System.Exception ex)
                {
                }
            }
            result.WriteLine();
            File.AppendAllText("threads.txt", result.ToString());
        }

#pragma warning restore

        /// <summary>
        /// True when every device reports it can exit; an empty device list gives true.
        /// </summary>
        public bool AreAllInstrumentsReadyForExit()
        {
            return Program.TLOInstance.device_tab1.device_list.All(d => d.IsOkToExit());            
        }
        
        /// <summary>
        /// Refuses to close while an instrument is busy or an archive export runs, telling the user
        /// why. Otherwise the close is still cancelled unless the shutdown thread allowed it. A
        /// user close with no shutdown running hides the login dialog and opens the confirm dialog,
        /// and Yes there starts the real shutdown.
        /// </summary>
        private void ClosingAction(object sender, FormClosingEventArgs e)
        {
            if (!this.AreAllInstrumentsReadyForExit())
            {
                e.Cancel = true;
                this.show_main_win_message(measure.Localisation.LanguageResource.GetString("please_wait_until_assay_runs_finished"));
                return;
            }
            if (this.arc.IsExportAlive())
            {
                e.Cancel = true;
                this.show_main_win_message("Please cancel the LIS or Raw Data export operation before exiting the program.");
                return;
            }

            if (!ok_to_close_main_window) e.Cancel = true;

            if (this.IsShutdownThreadAlive) return;

            if (loginForm != null) loginForm.Hide();
            ShowCloseDialog();
        }

        /// <summary>
        /// Restores the window and opens the confirm dialog modally, centred on the form in screen
        /// coordinates. TopMost is turned off first.
        /// </summary>
        private void ShowCloseDialog()
        {
            WindowState = FormWindowState.Normal;
            close_form1 = new close_form(this);
            var formLocation = new Point(this.Location.X + this.Width / 2, this.Location.Y + this.Height / 2);
            var location = new Point(formLocation.X - close_form1.Width / 2, formLocation.Y - close_form1.Height / 2);
            close_form1.Location = location;
            this.TopMost = false;
            close_form1.ShowDialog();
        }

        /// <summary>
        /// Hides the main menu's left components and starts the shutdown; the confirm dialog is
        /// closed inside StartShutdown.
        /// </summary>
        public void CloseDialogYesAction()
        {
            uc_main_menu1.SetLeftComponentsVisibility(false);
            StartShutdown();
        }

        /// <summary>
        /// Brings back the login dialog hidden by ClosingAction and closes the confirm dialog; the
        /// form stays open.
        /// </summary>
        public void CloseDialogNoAction()
        {
            if (loginForm != null) loginForm.Show();
            close_form1.Close();
        }

        /// <summary>
        /// An index outside 0 to 7, or any error from the tab control, is logged instead of thrown.
        /// </summary>
        public void select_tab_page(int n_device)
        {
            try
            {
                tabControl1.SelectedTab = tpPageList[n_device];
            }
            catch (Exception ex)
            {
                Program.LogError(ex);
            }
        }

        /// <summary>
        /// During shutdown no box is shown and OK is returned at once. Any exception while showing
        /// the box is swallowed and also reported as OK.
        /// </summary>
        public DialogResult show_main_win_message(string msg)
        {
            if (this.IsShutdownThreadAlive) return DialogResult.OK;
            try
            {
                return show_main_win_message(msg, false);
            }
            catch(Exception e)
            {
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// Invoke runs the box on the UI thread and blocks the calling thread until the user
        /// answers, so worker threads may call this. The owner is the login dialog while it is
        /// visible, so the box opens above that modal dialog.
        /// </summary>
        public DialogResult show_main_win_message(string msg, bool yesno)
        {
            var result = (DialogResult)this.Invoke(new Func<object>(() =>
            {
                IWin32Window a;
                IWin32Window parent;
                if (loginForm == null || loginForm.Visible == false)
                {
                    a = this;
                    parent = a;
                }
                else
                {
                    a = loginForm;
                    parent = a;
                }

                return MessageBox.Show(parent, msg, "Message", (yesno ? MessageBoxButtons.YesNo : MessageBoxButtons.OK));

            }));
            return result;
        }

        /// <summary>
        /// Same as the Yes/No overload but with an icon and an empty caption.
        /// </summary>
        public DialogResult show_main_win_message(string msg, bool yesno, MessageBoxIcon icon)
        {
            var result = (DialogResult)this.Invoke(new Func<object>(() =>
            {
                IWin32Window a;
                IWin32Window parent;
                if (loginForm == null || loginForm.Visible == false)
                {
                    a = this;
                    parent = a;
                }
                else
                {
                    a = loginForm;
                    parent = a;
                }
                return MessageBox.Show(parent, msg, "", (yesno ? MessageBoxButtons.YesNo : MessageBoxButtons.OK), icon);
            }));

            return result;
        }

        /// <summary>
        /// BeginInvoke returns at once and queues the rename to the UI thread; it needs the window
        /// handle, which the constructor creates early for this. Failures are logged.
        /// </summary>
        public void set_device_name_invoke(int n_device, string instrument_name)
        {
            try
            {
                BeginInvoke(set_device_name_callback1, new object[] { n_device, instrument_name });
            }
            catch (Exception ex)
            {
                Program.LogError(ex);
            }
        }

        /// <summary>
        /// Does nothing while the slot has no instrument serial number. Otherwise the name is
        /// stored in the database under that serial and shown on the slot's run button and tab
        /// title.
        /// </summary>
        private void set_device_name(int n_device, string instrument_name)
        {
            string instrument_serial_number = Program.TLOInstance.device_tab1.get_instrument_serial_number(n_device);
            if (instrument_serial_number != "")
            {
                db_device1.set_device_name(instrument_serial_number, instrument_name);
                Program.TLOInstance.device_tab1.get_device(n_device).GetUcDevice().SetRunButtonDeviceName(instrument_name);
                tpPageList[n_device].Title = instrument_name;
            }
        }

        /// <summary>
        /// Registers a serial number in the device table with the name "unknown" only when it is
        /// not stored yet, so a repeat call adds nothing.
        /// </summary>
        private void add_usb_device(string instrument_serial_number)
        {
            string device_name;
            if (db_device1.get_device_name(instrument_serial_number, out device_name) == db_device.error.device_not_found)
                db_device1.add_device(instrument_serial_number, "unknown", "");
        }

        /// <summary>
        /// Invoke blocks the calling thread until the page is removed on the UI thread.
        /// </summary>
        private void hide_tab_page_invoke(int n_device)
        {
            Invoke(hide_tab_page_callback1, new object[] { n_device });
        }
        /// <summary>
        /// The Contains check makes removal harmless when the page is already gone.
        /// </summary>
        private void hide_tab_page(int n_device)
        {
            var p = tpPageList[n_device];
            if (tabControl1.TabPages.Contains(p))
                tabControl1.TabPages.Remove(p);
        }

        private void hide_tab_page_control_invoke(TabPage tp)
        {
            Invoke(hide_tab_page_control_callback1, new object[] { tp });
        }
        private void hide_tab_page_control(TabPage tp)
        {
            if (tabControl1.TabPages.Contains(tp))
                tabControl1.TabPages.Remove(tp);
        }

        /// <summary>
        /// Any exception from Invoke is ignored, so the scan loop keeps going.
        /// </summary>
        private void show_tab_page_invoke(int n_device)
        {
            try
            {
                Invoke(show_tab_page_callback1, new object[] { n_device });
            }
            catch(Exception e){}
            
        }
        /// <summary>
        /// Pages are appended at the end, so tab order follows connect order. Example: if slot 2 is
        /// shown before slot 0, the tabs read main menu, device 3, device 1.
        /// </summary>
        public void show_tab_page(int n_device)
        {
            var p = tpPageList[n_device];
            if (!tabControl1.TabPages.Contains(p))
                tabControl1.TabPages.Add(p);
        }

        private void show_tab_page_control_invoke(TabPage tp)
        {
            try
            {
                Invoke(show_tab_page_control_callback1, new object[] { tp });
            }
            catch(Exception e){}
        }
        private void show_tab_page_control(TabPage tp)
        {
            if (!tabControl1.TabPages.Contains(tp))
                tabControl1.TabPages.Add(tp);
        }
        /// <summary>
        /// Start-up pass on the UI thread: it starts every slot's device thread and pairs slot i
        /// with the i-th listed serial number. Example: two instruments found bind slots 0 and 1
        /// and show their tabs, while slots 2 to 7 keep their tabs hidden. Last, it starts the scan
        /// thread.
        /// </summary>
        private void scan_usb_devices()
        {
            int timeout_sec = (int)device.config.com_port_timeout_sec;

            ftdi ftdi1 = new ftdi(timeout_sec);
            List<string> serial_numbers;
            int device_count = ftdi1.get_device_list(out serial_numbers);
            //For every existing instrument slot
            for (int i = 0; i < (int)top_level_object.sizes.n_devices; i++)
            {
                Device2 device = Program.TLOInstance.device_tab1.get_device(i);
                if (device != null)
                {
                    device.start_thread(); //Starts the device (to first see does this device exist)
                    if (i < device_count)//If device is found connect to it
                    {
                        ftdi ftdi2 = new ftdi(timeout_sec);

                        string sn = serial_numbers[i];
                        // On a failed open the message is shown and the handle closed; the slot
                        // stays unbound and the scan thread tries the instrument again.
                        if (ftdi2.open_serial_number(sn) != ftdi.error.ok)
                        {
                            ConnectionLog.ConnectionLogger.Current.AddEntry("USB open failed at main form initialisation.");
                            // Called on the UI thread, so the message box shows at once and
                            // start-up waits for the user.
                            show_main_win_message(measure.Localisation.LanguageResource.GetString("usb_port_open_failed"));
                            ftdi2.close();
                            continue;
                        }

                        ConnectionLog.ConnectionLogger.Current.AddToConnected(sn);
                        usb_port_params usb_params = new usb_port_params();
                        usb_params.ftdi1 = ftdi2;
                        usb_params.usb_serial_number = sn;

                        device.queue_call(func_call.e_function.set_ftdi, usb_params); //Send open command
                        
                        show_tab_page(i); //Show tab page for device that is found
                   }
                    else //Remove tab page that has no device
                    {
                        hide_tab_page(i);
                    }
                }
            }
            usb_scan_thread.Name = "usb_scan_thread";
            usb_scan_thread.Start();
        }

        //create backup remind
        private void backup_check()
        {
            try
            {
                //if this workstation has not run any cassettes yet, remind backup in six months
                //also avoid popup from them users who might not have privileges to backup - 
                //like service technicians' workstations have no cassettes run, like ours
                if (assay_run.GetLatestRunNumber() == "")
                {
                    Program.TLOInstance.conf.row.last_backup_date = DateTime.Now;
                    Program.TLOInstance.conf.update();
                }

                // 182 days is the limit. A last backup 200 days ago shows the reminder; a
                // workstation with no runs has its date reset to now on every start, so it is
                // never reminded. Errors show a generic message and are logged.
                if ((DateTime.Now - Program.TLOInstance.conf.row.last_backup_date).TotalDays > 182)
                {
                    this.show_main_win_message(Localisation.LanguageResource.GetString("please_backup"));
                }
            }
            catch (Exception ex)
            {
                show_main_win_message(measure.Localisation.LanguageResource.GetString("exception"));
                Program.LogError("Database backup check failed: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Hides the menu buttons, refreshes the assay manager's tables and lists, then brings it
        /// up and focuses it.
        /// </summary>
        public void bt_assay_manager_Click(object sender, EventArgs e)
        {
            Program.LogInfo(measure.Localisation.LanguageResource.GetString("user_clicked_assay_manager_button"));

            hide_main_menu_buttons();

            amc.update_tables();
            amc.fill_listboxes();
            amc.BringToFront();
            amc.Show();
            amc.focus();
        }
        private void hide_main_menu_buttons()
        {
            uc_main_menu1.hide_main_menu_buttons();
        }
        public void show_main_menu_buttons()
        {
            uc_main_menu1.show_main_menu_buttons();
        }
        /// <summary>
        /// Hides and then shows the buttons through uc_main_menu1; it is used on logout.
        /// </summary>
        public void update_main_menu_buttons()
        {
            hide_main_menu_buttons();
            show_main_menu_buttons();
        }

        public void bt_parameters_Click(object sender, EventArgs e)
        {
            Program.LogInfo(measure.Localisation.LanguageResource.GetString("user_clicked_parameters_button"));
            hide_main_menu_buttons();

            ucLotScan.BringToFront();
            // The callback passed to Show puts the main menu buttons back when the lot scan
            // control is done.
            ucLotScan.Show(measure.Localisation.LanguageResource.GetString("scan_lot_information1"),  () => { show_main_menu_buttons(); });
        }

        /// <summary>
        /// Logs the archives key and opens the archives control through LoadAndShow.
        /// </summary>
        public void bt_quality_control_Click(object sender, EventArgs e)
        {
            Program.LogInfo(measure.Localisation.LanguageResource.GetString("user_clicked_archives_button"));
            hide_main_menu_buttons();

            arc.LoadAndShow();
        }

        public void bt_settings_Click(object sender, EventArgs e)
        {
            Program.LogInfo(measure.Localisation.LanguageResource.GetString("user_clicked_settings_button"));
            hide_main_menu_buttons();

            set.BringToFront();
            set.Show();
            set.Focus();
        }

        public void bt_service_Click(object sender, EventArgs e)
        {
            Program.LogInfo(measure.Localisation.LanguageResource.GetString("user_clicked_service_button"));
            hide_main_menu_buttons();

            ser.clear_warnings();
            ser.update_buttons();
            ser.focus();
            ser.BringToFront();
            ser.Show();
        }


        /// <summary>
        /// Invoke blocks the caller until the status label is set on the UI thread.
        /// </summary>
        public void set_label_report(string text)
        {
            Invoke(set_label_report_callback1, new object[] { text });
        }

        private void set_label_report_sub(string text)
        {
            statusLabel.Text = text;
        }

        public void set_label_login_name(string text)
        {
            Invoke(set_label_login_name_callback1, new object[] { text });
        }

        private void set_label_login_name_sub(string text)
        {
            uc_main_menu1.set_label_login_name(text);
        }

        /// <summary>
        /// Refreshes the log visibility on each of the eight slots' controls; empty slots are
        /// skipped. It runs at start-up and on logout.
        /// </summary>
        public void update_direct_command()
        {
            for (int i = 0; i < 8; i++)
            {
                Device2 device = Program.TLOInstance.device_tab1.get_device(i);
                if (device != null)
                    device.GetUcDevice().UpdateLogVisibility();
            }
        }

        /// <summary>
        /// Hides the main menu's left components and shows the login dialog modally, centred on the
        /// form. Example: a form at (100,50) sized 1024x720 and a 400x300 dialog place it at
        /// (412,260). loginForm is cleared once the dialog closes.
        /// </summary>
        private void ShowLoginDialog()
        {
            uc_main_menu1.ShowFullBG();
            uc_main_menu1.SetLeftComponentsVisibility(false);
            loginForm = new frmLogin(Program.TLOInstance);
            var formLocation = new Point(this.Location.X + this.Width / 2, this.Location.Y + this.Height / 2);
            var location = new Point(formLocation.X - loginForm.Width / 2, formLocation.Y - loginForm.Height / 2);

            loginForm.Location = location;

            loginForm.ShowDialog();
            loginForm = null;
        }
        /// <summary>
        /// When UserCredentials.GetCredentials with NO_ROLE returns true, the dialog opens
        /// directly. Otherwise the current user is logged out first: sub-controls are hidden, the
        /// login label is reset, and the menu buttons and slot logs are refreshed.
        /// </summary>
        public void bt_login_Click(object sender, EventArgs e)
        {
            TopMost = false;                       
            if (UserCredentials.GetCredentials(new[] { UserCredentials.role.NO_ROLE }))
            {
                ShowLoginDialog();
            }
            else
            {
                HideAllSubControls();

                Program.LogInfo(UserCredentials.userName + " " + measure.Localisation.LanguageResource.GetString("logged_out"));
                UserCredentials.logout();
                set_label_login_name("nobody logged in");
                update_main_menu_buttons();
                update_direct_command();

                ShowLoginDialog();
            }
        }
        /// <summary>
        /// Unlike show_tab_page this has no Contains check.
        /// </summary>
        public void add_tab(int n_device)
        {
            tabControl1.TabPages.Add(tpPageList[n_device]);
        }
        /// <summary>
        /// Index 0, the main menu, is never removed, and an index past the last tab is ignored.
        /// </summary>
        public void remove_tab(int index)
        {
            if (index >= 1 && index < tabControl1.TabPages.Count)
                tabControl1.TabPages.RemoveAt(index);
        }

        private void main_form_Resize(object sender, EventArgs e)
        {
            // Invalidate(true) repaints the form and all its child controls.
            Invalidate(true);
        }

        /// <summary>
        /// Tab index 0 is the main menu and is logged by name; index k is logged with the name the
        /// device table gives slot k-1.
        /// </summary>
        private void tabControl1_MouseClick(object sender, MouseEventArgs e)
        {
            int i = tabControl1.SelectedIndex - 1;
            if (i == -1)
                Program.LogInfo(measure.Localisation.LanguageResource.GetString("user_clicked_instrument_tab") + " " + measure.Localisation.LanguageResource.GetString("main_menu"));

            if (i >= 0)
            {
                string tab_name = Program.TLOInstance.device_tab1.get_device_name(i);

                Program.LogInfo(measure.Localisation.LanguageResource.GetString("user_clicked_instrument_tab") + " " + tab_name);
            }

        }

        /// <summary>
        /// Disposes the designer component container, when there is one, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a fixed tool window with a 1008x682 client area and no maximize box. A
        /// tab control 662 high is docked at the top and holds the main menu and eight instrument
        /// pages in slot order, with the status label below it on the left. FormClosing and Resize
        /// are wired to their handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(main_form));
            this.tabControl1 = new TabControl();
            this.tp_main_menu = new TabPage();
            this.tp_device1 = new TabPage();
            this.tp_device2 = new TabPage();
            this.tp_device3 = new TabPage();
            this.tp_device4 = new TabPage();
            this.tp_device5 = new TabPage();
            this.tp_device6 = new TabPage();
            this.tp_device7 = new TabPage();
            this.tp_device8 = new TabPage();
            this.statusLabel = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.AllowDragReorder = false;
            this.tabControl1.AllowDrop = false;
            this.tabControl1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Font = new System.Drawing.Font("Arial Rounded MT Bold", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.ForeColor = System.Drawing.Color.Black;
            this.tabControl1.HotTextColor = System.Drawing.Color.White;
            this.tabControl1.HotTrack = true;
            this.tabControl1.IDE2005PixelBorder = false;
            this.tabControl1.ImageSize = new System.Drawing.Size(16, 40);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.OfficeDockSides = false;
            this.tabControl1.OfficePixelBorder = false;
            this.tabControl1.OfficeStyle = (Crownwood.DotNetMagic.Controls.OfficeStyle)2;
            this.tabControl1.PositionTop = true;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowDropSelect = false;
            this.tabControl1.Size = new System.Drawing.Size(1008, 662);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabPages.AddRange(new TabPage[] {
            this.tp_main_menu,
            this.tp_device1,
            this.tp_device2,
            this.tp_device3,
            this.tp_device4,
            this.tp_device5,
            this.tp_device6,
            this.tp_device7,
            this.tp_device8});
            this.tabControl1.TextColor = System.Drawing.Color.Black;
            this.tabControl1.TextTips = true;
            this.tabControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabControl1_MouseClick);
            // 
            // tp_main_menu
            // 
            this.tp_main_menu.BackColor = System.Drawing.Color.LightGray;
            this.tp_main_menu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tp_main_menu.Font = new System.Drawing.Font("Arial", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tp_main_menu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tp_main_menu.InactiveBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.tp_main_menu.InactiveTextBackColor = System.Drawing.Color.Transparent;
            this.tp_main_menu.InactiveTextColor = System.Drawing.Color.Black;
            this.tp_main_menu.Location = new System.Drawing.Point(0, 48);
            this.tp_main_menu.Name = "tp_main_menu";
            this.tp_main_menu.SelectBackColor = System.Drawing.Color.FromArgb(205, 205, 205);
            this.tp_main_menu.SelectTextBackColor = System.Drawing.Color.Transparent;
            this.tp_main_menu.SelectTextColor = System.Drawing.Color.Black;
            this.tp_main_menu.Size = new System.Drawing.Size(1008, 614);
            this.tp_main_menu.TabIndex = 4;
            this.tp_main_menu.Title = "NO KEY: main_menu";
            this.tp_main_menu.ToolTip = "Page";
            // 
            // tp_device1
            // 
            this.tp_device1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tp_device1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tp_device1.InactiveBackColor = System.Drawing.Color.LightGray;
            this.tp_device1.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tp_device1.InactiveTextColor = System.Drawing.Color.Black;
            this.tp_device1.Location = new System.Drawing.Point(0, 48);
            this.tp_device1.Name = "tp_device1";
            this.tp_device1.SelectBackColor = System.Drawing.Color.Silver;
            this.tp_device1.Selected = false;
            this.tp_device1.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tp_device1.SelectTextColor = System.Drawing.Color.Empty;
            this.tp_device1.Size = new System.Drawing.Size(1008, 614);
            this.tp_device1.TabIndex = 5;
            this.tp_device1.ToolTip = "Page";
            // 
            // tp_device2
            // 
            this.tp_device2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tp_device2.InactiveBackColor = System.Drawing.Color.LightGray;
            this.tp_device2.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tp_device2.InactiveTextColor = System.Drawing.Color.Empty;
            this.tp_device2.Location = new System.Drawing.Point(0, 48);
            this.tp_device2.Name = "tp_device2";
            this.tp_device2.SelectBackColor = System.Drawing.Color.FromArgb(45, 117, 113);
            this.tp_device2.Selected = false;
            this.tp_device2.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tp_device2.SelectTextColor = System.Drawing.Color.Empty;
            this.tp_device2.Size = new System.Drawing.Size(1008, 614);
            this.tp_device2.TabIndex = 6;
            this.tp_device2.ToolTip = "Page";
            // 
            // tp_device3
            // 
            this.tp_device3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tp_device3.InactiveBackColor = System.Drawing.Color.LightGray;
            this.tp_device3.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tp_device3.InactiveTextColor = System.Drawing.Color.Empty;
            this.tp_device3.Location = new System.Drawing.Point(0, 48);
            this.tp_device3.Name = "tp_device3";
            this.tp_device3.SelectBackColor = System.Drawing.Color.FromArgb(45, 117, 113);
            this.tp_device3.Selected = false;
            this.tp_device3.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tp_device3.SelectTextColor = System.Drawing.Color.Empty;
            this.tp_device3.Size = new System.Drawing.Size(1008, 614);
            this.tp_device3.TabIndex = 7;
            this.tp_device3.ToolTip = "Page";
            // 
            // tp_device4
            // 
            this.tp_device4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tp_device4.InactiveBackColor = System.Drawing.Color.LightGray;
            this.tp_device4.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tp_device4.InactiveTextColor = System.Drawing.Color.Empty;
            this.tp_device4.Location = new System.Drawing.Point(0, 48);
            this.tp_device4.Name = "tp_device4";
            this.tp_device4.SelectBackColor = System.Drawing.Color.FromArgb(45, 117, 113);
            this.tp_device4.Selected = false;
            this.tp_device4.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tp_device4.SelectTextColor = System.Drawing.Color.Empty;
            this.tp_device4.Size = new System.Drawing.Size(1008, 614);
            this.tp_device4.TabIndex = 8;
            this.tp_device4.ToolTip = "Page";
            // 
            // tp_device5
            // 
            this.tp_device5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tp_device5.InactiveBackColor = System.Drawing.Color.LightGray;
            this.tp_device5.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tp_device5.InactiveTextColor = System.Drawing.Color.Empty;
            this.tp_device5.Location = new System.Drawing.Point(0, 48);
            this.tp_device5.Name = "tp_device5";
            this.tp_device5.SelectBackColor = System.Drawing.Color.FromArgb(45, 117, 113);
            this.tp_device5.Selected = false;
            this.tp_device5.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tp_device5.SelectTextColor = System.Drawing.Color.Empty;
            this.tp_device5.Size = new System.Drawing.Size(1008, 614);
            this.tp_device5.TabIndex = 9;
            this.tp_device5.ToolTip = "Page";
            // 
            // tp_device6
            // 
            this.tp_device6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tp_device6.InactiveBackColor = System.Drawing.Color.LightGray;
            this.tp_device6.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tp_device6.InactiveTextColor = System.Drawing.Color.Empty;
            this.tp_device6.Location = new System.Drawing.Point(0, 48);
            this.tp_device6.Name = "tp_device6";
            this.tp_device6.SelectBackColor = System.Drawing.Color.FromArgb(45, 117, 113);
            this.tp_device6.Selected = false;
            this.tp_device6.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tp_device6.SelectTextColor = System.Drawing.Color.Empty;
            this.tp_device6.Size = new System.Drawing.Size(1008, 614);
            this.tp_device6.TabIndex = 10;
            this.tp_device6.ToolTip = "Page";
            // 
            // tp_device7
            // 
            this.tp_device7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tp_device7.InactiveBackColor = System.Drawing.Color.LightGray;
            this.tp_device7.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tp_device7.InactiveTextColor = System.Drawing.Color.Empty;
            this.tp_device7.Location = new System.Drawing.Point(0, 48);
            this.tp_device7.Name = "tp_device7";
            this.tp_device7.SelectBackColor = System.Drawing.Color.FromArgb(45, 117, 113);
            this.tp_device7.Selected = false;
            this.tp_device7.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tp_device7.SelectTextColor = System.Drawing.Color.Empty;
            this.tp_device7.Size = new System.Drawing.Size(1008, 614);
            this.tp_device7.TabIndex = 11;
            this.tp_device7.ToolTip = "Page";
            // 
            // tp_device8
            // 
            this.tp_device8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tp_device8.InactiveBackColor = System.Drawing.Color.LightGray;
            this.tp_device8.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tp_device8.InactiveTextColor = System.Drawing.Color.Empty;
            this.tp_device8.Location = new System.Drawing.Point(0, 48);
            this.tp_device8.Name = "tp_device8";
            this.tp_device8.SelectBackColor = System.Drawing.Color.FromArgb(45, 117, 113);
            this.tp_device8.Selected = false;
            this.tp_device8.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tp_device8.SelectTextColor = System.Drawing.Color.Empty;
            this.tp_device8.Size = new System.Drawing.Size(1008, 614);
            this.tp_device8.TabIndex = 12;
            this.tp_device8.ToolTip = "Page";
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.statusLabel.AutoSize = true;
            this.statusLabel.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.statusLabel.Location = new System.Drawing.Point(10, 666);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(61, 13);
            this.statusLabel.TabIndex = 1;
            this.statusLabel.Text = "statusLabel";
            // 
            // main_form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1008, 682);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.tabControl1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "main_form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "main_form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClosingAction);
            this.Resize += new System.EventHandler(this.main_form_Resize);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
