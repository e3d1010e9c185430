/*
 * Reads and writes device rows keyed by serial number. Each public method opens its own context
 * from DatabaseConfig.GetNewContext and looks the device up with find. A write changes that
 * tracked row, then calls SubmitChanges on the same context. A lookup reports a missing serial
 * number through the error enum and a null out value. save_params turns a missing device into an
 * insert through add_device.
 */
using System.Linq;
using measure.Database;

namespace measure
{
    /// <summary>
    /// The device table: each instrument's name and its parameters text, keyed by its serial
    /// number.
    /// </summary>
    public class db_device
    {
        /// <summary>
        /// device_not_found is the only failure value; add_device returns ok whenever it returns.
        /// </summary>
        public enum error { ok, device_not_found };

        private top_level_object tlo1;

        public db_device(top_level_object tlo)
        {
            tlo1 = tlo;
        }

        /// <summary>
        /// Returns the first row with this serial number, or null. The row is tracked by the given
        /// context, so edits to it are written only by SubmitChanges on that context.
        /// </summary>
        private static Device find(DatabaseContext context, string serial_number)
        {
            return context.Devices.FirstOrDefault(d => d.Serial_number == serial_number);
        }

        /// <summary>
        /// parameters is null when the device is not stored.
        /// </summary>
        public error get_params(string serial_number, out string parameters)
        {
            Device device = find(DatabaseConfig.GetNewContext(), serial_number);
            parameters = device == null ? null : device.Params;
            return device == null ? error.device_not_found : error.ok;
        }

        /// <summary>
        /// Stores the parameters and the name; a device not stored yet is added.
        /// </summary>
        public error save_params(string serial_number, string parameters, string name)
        {
            DatabaseContext context = DatabaseConfig.GetNewContext();
            Device device = find(context, serial_number);
            // The context opened above is not used for the insert, because add_device opens its
            // own. Note that add_device takes name before parameters.
            if (device == null)
                return add_device(serial_number, name, parameters);
            device.Params = parameters;
            device.Name = name;
            context.SubmitChanges();
            return error.ok;
        }

        public error get_device_name(string serial_number, out string name)
        {
            Device device = find(DatabaseConfig.GetNewContext(), serial_number);
            name = device == null ? null : device.Name;
            return device == null ? error.device_not_found : error.ok;
        }

        public error set_device_name(string serial_number, string name)
        {
            DatabaseContext context = DatabaseConfig.GetNewContext();
            Device device = find(context, serial_number);
            if (device == null)
                return error.device_not_found;
            device.Name = name;
            context.SubmitChanges();
            return error.ok;
        }

        public error add_device(string serial_number, string name, string parameters)
        {
            DatabaseContext context = DatabaseConfig.GetNewContext();
            Device device = new Device();
            device.Serial_number = serial_number;
            device.Name = name;
            device.Params = parameters;
            // The new row is only queued here; SubmitChanges writes it.
            context.Devices.InsertOnSubmit(device);
            context.SubmitChanges();
            return error.ok;
        }
    }
}
