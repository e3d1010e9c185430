/*
 * Keeps the list of Device2 objects and looks them up by the n_device handle, by USB or instrument
 * serial number, or by name. It also forwards calls such as queue_call and break_run to the
 * matching device. Every method walks device_list under lock(this), so lookups and changes made
 * through these methods do not overlap. Lookups take the first match in list order, because
 * add_device does not reject a handle already present. A miss returns -1, "?", null, false or true
 * depending on the method, and many methods write a line to the connection log after releasing the
 * lock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Belnetor.GenomEraCDX;

namespace measure
{
    public class device_tab
    {
        top_level_object tlo1;

        public System.Collections.Generic.List<Device2> device_list;

        public device_tab(top_level_object p_god)
        {
            tlo1 = p_god;
            device_list = new List<Device2>();
        }

        public Device2 FindConnectedInstrument(string instrumentSerial)
        {
            lock (this)
            {
                // Unlike the handle lookups, this returns the Device2 itself, and only when
                // instrument1 is set; otherwise it returns null.
                return device_list.FirstOrDefault(d => d.instrument1 != null && d.usbPortParams.instrument_serial_number == instrumentSerial);
            }
        }
        
        public int add_device(int handle)
        {           
            lock (this)
            {
                // Appends without checking for an existing entry with the same handle, and returns
                // the handle passed in unchanged.
                Device2 d = new Device2(handle);
                device_list.Add(d);
                return handle;
            }            
        }

        public int find_device_by_usb_serial_number(string usb_serial_number)
        {
            int res = -1;
            lock (this)
            {
                foreach (Device2 d1 in device_list)
                {
                    if (d1.usbPortParams != null && d1.usbPortParams.usb_serial_number == usb_serial_number)
                    {
                        res = d1.n_device;
                        break;
                    }
                }
            }
            // The miss is logged only for a USB serial number the connection log has seen before,
            // so numbers never seen stay silent.
            if (res == -1)
            {
                if (ConnectionLog.ConnectionLogger.Current.IsPreviouslyConnected(usb_serial_number))
                {
                    ConnectionLog.ConnectionLogger.Current.AddEntry("Previously connected device not found by usb serial number: " + usb_serial_number);
                }
            }
            return res;
        }

        public int find_device_by_name(string instrument_name)
        {
            lock (this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.usbPortParams != null && d.usbPortParams.name == instrument_name)
                    {
                        return d.n_device;
                    }
                }
            }
            // Every miss is logged, unlike in the USB serial lookup.
            ConnectionLog.ConnectionLogger.Current.AddEntry("Device not found by name: " + instrument_name);
            return -1;
        }
        

        /// <summary>
        /// attempts to find unconnected device by iterating all devices and finding one that is unconnected.
        /// </summary>
        /// <returns>-1 if not found. Device number of the first unconnected device if found</returns>
        public int find_unconnected_device()
        {
            lock (this)
            {
                // Returns the first entry in list order whose is_connected is false; Add appends
                // and Remove keeps the order of the rest.
                foreach (Device2 d in device_list)
                {
                    // Skip connected devices
                    if (d.is_connected())
                    {
                        continue;
                    }
                    return d.n_device;
                }
            }
            return -1;
        }

        public void delete_device(int handle)
        {
            lock (this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.n_device != handle)
                    {
                        continue;
                    }
                    // The loop must break right after Remove, because changing a List<T> during
                    // foreach makes the next MoveNext throw InvalidOperationException; only the
                    // first entry with this handle is removed.
                    device_list.Remove(d);
                    break;
                }
            }
        }

        public List<int> get_device_handle_list()
        {
            // Copies the handles into a new list so callers can iterate it after the lock is
            // released.
            List<int> handle_list = new List<int>();
            lock (this)
            {
                foreach (Device2 d in device_list)
                {
                    handle_list.Add(d.n_device);
                }
            }
            return handle_list;
        }

        public int get_device_handle(string instrument_serial_number)
      {
         lock(this)
         {
            foreach (Device2 d in device_list)
            {
               if (d.usbPortParams != null && d.usbPortParams.instrument_serial_number == instrument_serial_number
                  )
               {
                  return d.n_device;
               }
            }
         }
         ConnectionLog.ConnectionLogger.Current.AddEntry("Device handle not found by instrument serial number: " + instrument_serial_number);
         return -1;
      }

        public string get_device_name(int handle)
        {
            lock(this)
            {
                foreach (Device2 d in device_list)
                {
                    if(d.n_device != handle)
                    {
                        continue;
                    }
                   if (d.usbPortParams != null && d.usbPortParams.name != null)
                   {
                      return d.usbPortParams.name;
                   }
                    else
                    {
                        // Fallback when the device has no name: the localized "device" text plus
                        // the one-based handle, so handle 0 gives that text followed by 1.
                        return (measure.Localisation.LanguageResource.GetString("device") + (handle + 1).ToString());
                    }
                }
            }
            // An unknown handle gives "?", which differs from the fallback name above.
            ConnectionLog.ConnectionLogger.Current.AddEntry("Device name not found by handle: " + handle.ToString());
            return "?";
        }

        public string get_instrument_serial_number(int handle)
        {
            lock (this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.n_device != handle)
                    {
                        continue;
                    }
                    if (d.usbPortParams.instrument_serial_number != null)
                    {
                        return d.usbPortParams.instrument_serial_number;
                    }
                    else
                    {
                        // A known device without a serial number gives an empty string, while an
                        // unknown handle gives "?" below, so callers can tell the two cases apart.
                        return "";
                    }
                }
            }
            ConnectionLog.ConnectionLogger.Current.AddEntry("Instrument serial number not found by handle: " + handle.ToString());
            return "?";
        }

        public bool exists(int handle)
        {
            lock (this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.n_device == handle)
                    {
                        // Returns the connection state, not presence: a listed but disconnected
                        // device gives false, the same as an unknown handle.
                        return d.is_connected();
                    }
                }
            }
            return false;
        }

        public void QueueInstrumentNameChange(int handle, string name)
        {
            lock(this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.n_device == handle)
                    {
                        // The local name changes at once, before the queued set_instrument_name
                        // call reaches the device, so find_device_by_name and get_device_name
                        // already see the new name. An unknown handle changes nothing.
                        d.usbPortParams.name = name;
                        d.queue_call(func_call.e_function.set_instrument_name, name);
                        return;
                    }
                }
            }
        }

        public void queue_call(int handle, func_call.e_function func, object param, bool reset)
        {
            lock(this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.n_device == handle)
                    {
                        // Only the first device with this handle receives the call; an unknown
                        // handle drops it without logging.
                        d.queue_call(func, param, reset);
                        return;
                    }
                }
            }
        }

        public bool thread_is_running(int handle)
        {
            lock (this)
            {
                foreach (Device2 d in device_list)                
                {
                    if (d.n_device == handle)
                    {
                        return d.thread_is_running();
                    }
                }
            }
            return false;
        }

        public bool is_idle(int handle)
        {
            lock (this)
            {
                foreach (Device2 d in device_list)                
                {
                    if (d.n_device == handle)
                    {
                        return d.is_idle();
                    }
                }
            }
            // An unknown handle counts as idle.
            return true;
        }

        public bool is_assay_running(int handle)
        {
            lock(this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.n_device == handle)
                    {
                        return d.is_assay_running();
                    }
                }
            }
            ConnectionLog.ConnectionLogger.Current.AddEntry("Assay reported running even when there IS NO SUCH HANDLE: " + handle.ToString());
            // An unknown handle reports an assay as running, the opposite default to is_idle, and
            // is logged.
            return true;
        }

        public Device2 get_device(int handle)
        {
            lock (this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.n_device == handle)
                    {
                        return d;
                    }
                }
            }
            ConnectionLog.ConnectionLogger.Current.AddEntry("Device not found by handle: " + handle.ToString() + ". Returned NULL.");
            // Callers get null for an unknown handle and must check before use.
            return null;
        }

        public int find_dead_usb_device(List<string> usb_serial_numbers)
        {
            lock (this)
            {
                foreach (Device2 d in device_list)                
                {
                    // Devices with no usbPortParams are never reported. With an empty
                    // usb_serial_numbers list, the first device that has usbPortParams is
                    // returned. Each call returns only one dead device, so further ones need
                    // further calls.
                    if (d.usbPortParams != null)
                    {
                        bool found = false;
                        foreach (string s in usb_serial_numbers)
                        {
                            if (s == d.usbPortParams.usb_serial_number)
                            {
                                found = true;
                            }
                        }
                        if (found == false)
                        {
                            ConnectionLog.ConnectionLogger.Current.AddEntry("Found a 'dead' device which has an usb serial number not found in the current usb serial list: " + d.usbPortParams.usb_serial_number + "\r\n Current list: " + string.Join(",", usb_serial_numbers.ToArray()), d);
                            return d.n_device;
                        }
                    }
                }
            }
            return -1;
        }

        public void break_run(int handle)
        {
            lock(this)
            {
                foreach (Device2 d in device_list)
                {
                    if (d.n_device == handle)
                    {
                        // No early return here: every entry with this handle gets break_run,
                        // unlike the other forwarding methods.
                        d.break_run();
                    }
                }
            }
        }
    }
}
