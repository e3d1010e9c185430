using System;
using System.Collections.Generic;
using System.Text;

namespace measure
{	/**  @brief measure FTDI device class */
	/// <summary>
	/// Thin wrapper around one FTD2XX device. Failures are reported as the error enum, not as
	/// exceptions.
	/// </summary>
	public class ftdi
	{
		private FTD2XX_NET.FTDI ftdi_device = null;
		private FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = null;
		/// <summary>
		/// Given in seconds. It is converted to milliseconds for the driver, so 5 becomes 5000.
		/// </summary>
		public int read_timeout_sec = 5;
		public enum error { ok, failed, timeout };

		/// <summary> initialize the FTDI device class </summary>
		/// <param name="timeout_sec">Read timeout of the device in seconds.</param>
		public ftdi(int timeout_sec)
		{
			ftdi_device = new FTD2XX_NET.FTDI();
			read_timeout_sec = timeout_sec;
		}
		
		public FTD2XX_NET.FTDI.FT_STATUS GetLineStatus ()
		{
			byte outStat = 0;
			return ftdi_device.GetLineStatus(ref outStat);
		}

		// Create FTDI from the opened device, used when serial numbers are all equal
		public ftdi (FTD2XX_NET.FTDI openedDevice, int timeoutSec)
		{
		  // The caller must pass a device that is already open. This instance then shares that
		  // handle.
		  if(!openedDevice.IsOpen) throw new ApplicationException("Device is not open.");

		  this.ftdi_device = openedDevice;

		  // set timeout
		  if(set_timeout(timeoutSec) != ftdi.error.ok) throw new ApplicationException("Setting timeout failed.");
		}

		/// <summary>Searches for connected devices with the given Vendor
		/// and Product setting and determines the serial numbers.</summary>
		/// <param name="serial_numbers">Found serial numbers.</param>
		/// <returns>Returns the number of connected USB devices
		/// with the set Vendor and Product settings.</returns>
		public int find_devices(out List<string> serial_numbers)
		{
			// The list is never null on return, even when the result is 0.
			serial_numbers = new List<string>();
			uint ftdiDeviceCount = 0;
			FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OK;

			// Determine the number of FTDI devices connected
			ftStatus = ftdi_device.GetNumberOfDevices(ref ftdiDeviceCount);


			// Allocate storage for device info list
			ftdiDeviceCount = Math.Max(ftdiDeviceCount, 10u);//at least the number of expected devices, around 9 usually

			// Populate our device list
			if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && ftdiDeviceCount > 0)
			{
				ftdiDeviceList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[ftdiDeviceCount];
				
				ftStatus = ftdi_device.GetDeviceList(ftdiDeviceList);
				
				if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				{	
					//loop through found FTDI devices to check if any start with Ge
					for (int i = 0; i < ftdiDeviceCount; i++)
					{
						// Unfilled slots of the fixed-size array are null.
						if (ftdiDeviceList[i] != null)
						{
							//filtering for Evtebex serial, this is slow for a huge list of devices
							//but there should be only a couple
							if (ftdiDeviceList[i].SerialNumber.StartsWith("Ge")) {
								serial_numbers.Add(ftdiDeviceList[i].SerialNumber);
							}
						}
					}
					return serial_numbers.Count;
				}
			}
			// Also returned when the driver query fails, so 0 does not distinguish an error from
			// no devices.
			return 0;
		} //find_devices

		/// <summary>Searches for connected devices with the given Vendor
		/// and Product setting and determines the serial numbers.</summary>
		/// <param name="serial_numbers">Found serial numbers.</param>
		/// <returns>Returns the number of connected USB devices
		/// with the set Vendor and Product settings.</returns>
		public int get_device_list(out List<string> serial_numbers)
		{
		    return find_devices(out serial_numbers);
		} // get_device_list

		/// <summary>Open a device with the given serial number and
		/// returns the opening state.</summary>
		/// <param name="serial_number">Serial number to use for
		/// opening.</param>
		/// <returns>Returns the error value.</returns>
		public error open_serial_number(string serial_number)
		{
			// open already applied the timeout, so this call applies it a second time.
			error err = open(serial_number);
			if (err == error.ok)
				set_timeout(read_timeout_sec);
			return err;
		} // open_serial_number

		public bool is_open()
		{	//get's the device open state
			return ftdi_device.IsOpen;
		}
		
		public error rescan()
		{
			if (ftdi_device.Rescan() != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
			    return error.failed;
			
			return error.ok;
		}

		/// <summary>
		/// For debouncing quick open/close/openbyserialnumber
		/// </summary>
		/// <returns>Returns the error result.</returns>
		public error cycle_port()
		{
			if (ftdi_device.CyclePort() != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.failed;
			// otherwise
			return error.ok;
		} // cyclePort

		/// <summary>Open a device with the given serial number and
		/// return the result.</summary>
		/// <param name="serial_number">Serial number to use for
		/// opening.</param>
		/// <returns>Returns the error result.</returns>
		public error open(string serial_number)
		{
			// Open the device
			if (ftdi_device.OpenBySerialNumber(serial_number) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.failed;

			// Set the timeouts
			if (ftdi_device.SetTimeouts((UInt32)(1000 * read_timeout_sec), (UInt32)(1000 * read_timeout_sec)) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.failed;

			// Set the baud rate
			if (ftdi_device.SetBaudRate(19200) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.failed;

			// Set the data byte length
			if (ftdi_device.SetDataCharacteristics(8, 0, 0) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.failed;

			return error.ok;
		} // open

		/// <summary> Set a new read timeout.</summary>
		/// <param name="timeout_sec">The time in seconds to wait for
		/// characters to be read, when the read functions are used.</param>
		/// <returns>Returns the error result.</returns>
		public error set_timeout(int timeout_sec)
		{
			// The field is updated even if the driver call below fails.
			read_timeout_sec = timeout_sec;

			// Set the timeouts
			if (ftdi_device.SetTimeouts((UInt32)(1000 * read_timeout_sec), (UInt32)(1000 * read_timeout_sec)) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.failed;
			return error.ok;
		} // setTimeout

		/// <summary>Restart the device</summary>
		/// <returns>Returns error.OK if successful else returns error.FAILED.</returns>
		public error Reset()
		{
			if (ftdi_device.RestartInTask() == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.ok;
			// otherwise
			return error.failed;
		}

		/// <summary>Close the device and return the result.</summary>
		/// <returns>Returns the error result.</returns>
		public error close()
		{
			if (ftdi_device.Close() == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.ok;
			return error.failed;
		} // close

		/// <summary>Write a string to the device and return the result.</summary>
		/// <param name="text">The string to write to the device.</param>
		/// <returns>Returns the error result.</returns>
		public error write(string text)
		{
			uint bytes_written = 0;
			// A partial write counts as failure. Length is in chars, so this assumes one byte per
			// char.
			if (ftdi_device.Write(text, text.Length, ref bytes_written) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK || bytes_written != text.Length)
				return error.failed;
			return error.ok;
		} // write

		/// <summary>Test if characters are available for reading.</summary>
		/// <param name="has_chars">True if there are character(s) to
		/// read, else false.</param>
		/// <returns>Error or OK</returns>
		public error has_chars_to_read(out bool has_chars)
		{
			has_chars = false;
			uint chars_to_read = 0;

			if (ftdi_device.GetRxBytesAvailable(ref chars_to_read) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return error.failed;
			if (chars_to_read > 0)
				has_chars = true;
			return error.ok;
		} // has_chars_to_read

		/// <summary> How many characters are available for reading.</summary>
		/// <returns>The number of character(s) to read. 0 is returned on error</returns>
		public int n_chars_to_read()
		{
			uint chars_to_read = 0;
			if (ftdi_device.GetRxBytesAvailable(ref chars_to_read) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
				return 0;

			// On failure the result is 0, the same as an empty buffer.
			return (int)chars_to_read;
		} // n_chars_to_read

		/// <summary>Read a specific amount of characters and return the
		/// result. </summary>
		/// <remarks>The function returns after a specific amount of
		/// characters are received or a timeout was reached.</remarks>
		/// <param name="text">Characters read from the device</param>
		/// <param name="n_chars">The number of characters to read.</param>
		/// <returns>Returns the error result.</returns>
		public error read(out string text, int n_chars)
		{
			UInt32 ulBytesRead = 0;

			// Fewer bytes than requested after the driver timeout gives error.timeout. Any other
			// shortfall gives failed.
			if (ftdi_device.Read(out text, (UInt32)n_chars, ref ulBytesRead) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && ulBytesRead == n_chars)
				return error.ok;
				
			if (ulBytesRead < n_chars)
				{
     				return error.timeout;
				}
				
			return error.failed;
		} // read

		/// <summary> Reads existing characters and return the result. </summary>
		/// <returns>Returns the characters read, or an empty string on error.</returns>
		public string read_existing()
		{
			UInt32 numBytesRead = 0;
			int numchars = n_chars_to_read();
			string text = "";
			
			// An error or a short read returns "", the same value as having no data.
			if (ftdi_device.Read(out text, (UInt32)numchars, ref numBytesRead) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && numBytesRead == numchars)
				return text;
			else
				return "";
		} // read_existing

		/// <summary>Read a specific amount of characters and return the
		/// result. </summary>
		/// <remarks>The function returns after a specific amount of
		/// characters are received or a timeout was reached.</remarks>
		/// <param name="text">Characters read from the device</param>
		/// <param name="n_chars">The number of characters to read.</param>
		/// <param name="bytes_read">Bytes actually read.</param>
		/// <returns>Returns the error result. If the result is an error
		/// the number of chars read is returned in bytes_read.</returns>
		public error read(out byte[] text, int n_chars, out UInt32 bytes_read)
		{
			// On a short read the buffer keeps its full size. Only the first bytes_read entries
			// are valid.
			text = new byte[n_chars];
			bytes_read = 0;
			if (ftdi_device.Read(text, (UInt32)n_chars, ref bytes_read) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && bytes_read == n_chars)
				return error.ok;
			if (bytes_read < n_chars)
				return error.timeout;
			return error.failed;
		} // read

		// This function blocks until one byte has been read
		public error ReadByte(byte[] buffer)
		{
			UInt32 bytesRead = 0;
			// Blocks for at most the configured read timeout. A timeout reports failed, not
			// timeout.
			if (ftdi_device.Read(buffer, 1, ref bytesRead) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && bytesRead == 1)
				return error.ok;
			// otherwhise
			return error.failed;
		} // ReadByte

		// This function blocks until 'count' bytes has been read
		public error ReadBlock(byte[] buffer, UInt32 count)
		{
			UInt32 bytesRead = 0;
			if (ftdi_device.Read(buffer, count, ref bytesRead) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && bytesRead == count)
				return error.ok;
			// otherwhise
			return error.failed;
		} // ReadBlock

		// Writes a byte array to the device
		public error Write(byte[] message, int length)
		{
			UInt32 numBytesWritten = 0;

			if (ftdi_device.Write(message, length, ref numBytesWritten) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && length == numBytesWritten)
				return error.ok;
			// otherwhise
			return error.failed;
		} // Write

		/// <summary> Read a character and return the result.</summary>
		/// <param name="ch">Character read from the device.</param>
		/// <returns>Returns the error result.</returns>
		public error read_char(out char ch)
		{
			ch = '?';
			byte[] str_buf = new byte[1];
			UInt32 char_count = 0;
			UInt32 one = 1;

			// A single byte is widened to char, so only values 0..255 can be returned.
			if (ftdi_device.Read(str_buf, one, ref char_count) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK && char_count == one)
			{
				ch = (char)str_buf[0];
				return error.ok;
			}
			if (char_count < 1)
				return error.timeout;
			return error.failed;
		} // read_char

		/// <summary>Read characters until a carriage return character is
		/// received, convert to a string and return the result.</summary>
		/// <param name="line">Returned device response is string without
		/// carriage return or line feed character(s).</param>
		/// <returns>Returns the error result.</returns>
		public error read_line(out string line)
		{
			// On error the partial line is discarded and line stays "".
			line = "";
			char ch = '?';
			error err = error.ok;
			StringBuilder stb = new StringBuilder();
			do
			{
			    string tempStr;
				// Reads one char at a time, so each character can wait up to the full read
				// timeout.
				err = read(out tempStr, 1);
				if (err != error.ok)
					return err;
				ch = tempStr.ToCharArray()[0];
				// other wise
				if (ch == '\r') // a carriage return ends the line
					break;
				// LF characters are dropped wherever they appear, so "a\nb\r" yields "ab".
				if (ch != '\n') // ignore LF's these can appear mid string for some reason
					// other wise
					stb.Append(ch);
			} while (err == error.ok);
			line = stb.ToString();
			return error.ok;
		} // read_line

	} // public class ftdi
} // namespace measure
