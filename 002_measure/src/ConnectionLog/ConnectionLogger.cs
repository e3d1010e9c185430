/*
 * Routes connection and device event logging through one IConnectionLogger, chosen on each access
 * by the EnableConnectionLog setting: a no-op logger when the setting is off, otherwise a single
 * shared file logger. The file logger appends timestamped lines to one text file per process start
 * in a "Connection logs" directory. It also keeps an in-memory list of serials seen as connected,
 * and for entries tied to a device it asks that device to save a run log beside the file. All
 * writing and the serial list share one lock object, and because C# locks are re-entrant on the
 * same thread, the overloads and AddToConnected can nest calls into AddEntry without deadlocking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace measure.ConnectionLog
{
    public static class ConnectionLogger
    {
        /// <summary>
        /// The setting is read on every access, so changing it at run time switches loggers for the
        /// next call; a caller that keeps the returned logger keeps the old choice.
        /// </summary>
        public static IConnectionLogger Current
        {
            get
            {
                if (!Properties.Settings.Default.EnableConnectionLog)
                {
                    return DummyLogger.Instance;
                }
                else
                {
                    return DefaultLogger.instance;
                }
            }
        }
    }

    internal class DummyLogger : IConnectionLogger
    {
        private DummyLogger()
        {
        }

        internal static IConnectionLogger Instance
        {
            get { return instance; }
        }

        private static IConnectionLogger instance = new DummyLogger();

        public void AddToConnected(string serial)
        {
        }

        /// <summary>
        /// Always true: no serials are recorded here, so each serial counts as previously
        /// connected.
        /// </summary>
        public bool IsPreviouslyConnected(string serial)
        {
            return true;
        }

        public void AddEntry(string entry, DeviceBase device)
        {
        }

        public void AddEntry(string entry)
        {
        }
    }

    internal class DefaultLogger : IConnectionLogger
    {
        /// <summary>
        /// Created once at type initialization. Its constructor creates the log directory relative
        /// to the current working directory and fixes the file name to the minute, so all entries
        /// of a run share one file.
        /// </summary>
        internal static IConnectionLogger instance = new DefaultLogger();
        string connectionLogPrefix = "ConnectionLog";
        string runLogPrefix = "RunLog";
        string logFileName = "";
        string dir = "Connection logs";
        object entryLock = new object();
        List<string> connectedSerials = new List<string>();
        /// <summary>
        /// Minimum age in seconds between run logs for the same instrument name; zero or less turns
        /// off the check in RecentLogFileExists.
        /// </summary>
        int logWriteTimeoutInSec = 0;
            
        private DefaultLogger()
        {
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }

            // The name is the prefix plus -ddMMyyyy-HHmm, so two processes started in the same
            // minute append to the same file.
            logFileName = dir + "/" + connectionLogPrefix + DateTime.Now.ToString("-ddMMyyyy-HHmm") + ".txt";
        }

        public void AddEntry(string entry, DeviceBase device, bool printStack)
        {
            lock (entryLock)
            {
                try
                {
                    var sw = new System.IO.StreamWriter(logFileName, true);
                    // The line holds the timestamp, then the USB serial and instrument serial when
                    // present, then the entry. The extra "\r\n" after WriteLine's own newline
                    // leaves a blank line, or comes before the stack trace when printStack is set.
                    sw.WriteLine(DateTime.Now.ToString("dd.MM.yyyy - HH:mm:ss.fff - ") + (device != null && device.usbPortParams != null ? device.usbPortParams.usb_serial_number + " - " : "")
                       + (device != null && device.instrument1 != null ? device.instrument1.SerialNumber + " - " : "")
                       + entry
                       + "\r\n"
                       + (printStack ? new StackTrace().ToString() : ""));
                    sw.Close();
                    // Only device-bound entries trigger a run-log save and go to the program error
                    // log; plain entries stay in this file only.
                    if (device != null)
                    {
                        SaveDirectCommand(device);
                        Program.LogError(entry);
                    }
                }
                catch (Exception e)
                {
                    // Write failures are swallowed and reported only for device entries, so a
                    // failed plain entry is lost without notice.
                    if (device != null)
                    {
                        Program.LogError(e.Message);
                    }
                }
            }
        }

        public bool IsPreviouslyConnected(string serial)
        {
            lock (entryLock)
            {
                return connectedSerials.Contains(serial);
            }
        }

        public void AddToConnected(string serial)
        {
            lock (entryLock)
            {
                // Keeps the list free of duplicates, but the connection entry below is written on
                // every call, repeated connects included.
                if (!connectedSerials.Contains(serial))
                {
                    connectedSerials.Add(serial);
                }

                AddEntry("USB/Instrument connected: " + serial);
            }
        }

        private void SaveDirectCommand(DeviceBase device)
        {
            try
            {
                if (RecentLogFileExists(device))
                {
                    return;
                }

                device.GetUcDevice().SaveLog(dir + "/" + runLogPrefix + "-" + device.instrument1.Name + "-" + DateTime.Now.ToString("ddMMyyy-HHmmss") + ".txt");
            }
            catch (Exception e)
            {
                // Uses the device-less overload, so a failed save is logged without triggering
                // another save attempt.
                AddEntry("Log file saving failed: " + e.Message + "\r\n" + e.StackTrace);
            }
        }

        private bool RecentLogFileExists(DeviceBase device)
        {
            if (logWriteTimeoutInSec <= 0)
            {
                return false;
            }

            string[] files = System.IO.Directory.GetFiles(dir);

            foreach(string file in files){
                var f = new System.IO.FileInfo(file);
                // Matches by substring on the full path. For example, with a timeout of 60, a
                // RunLog file for the same instrument name created 30 seconds ago returns true and
                // the new save is skipped.
                if(file.Contains(runLogPrefix) && file.Contains(device.instrument1.Name) && (DateTime.Now - f.CreationTime).TotalSeconds < logWriteTimeoutInSec){
                    return true;
                }
            }

            return false;
        }

        public void AddEntry(string entry, DeviceBase device)
        {
            lock (entryLock)
            {
                // Device entries always carry a stack trace.
                AddEntry(entry, device, true);
            }
        }

        public void AddEntry(string entry)
        {
            lock (entryLock)
            {
                AddEntry(entry, null, false);
            }
        }
    }
}
