using System;
using System.Collections.Generic;
using System.Linq;

using FTD2XX_NET;

namespace PeldeRen
{
	/// <summary>
	/// Polls the FTDI driver and raises events for devices that appear or stop answering. Devices
	/// are keyed by serial number.
	/// </summary>
	public class USBPoller : ExceptionHandledThread
	{
		public event USBEventHandler DeviceConnected;
		public event USBEventHandler DeviceDisconnected;
		
		/// <summary>
		/// Used only for enumeration. Every opened device gets its own FTDI instance.
		/// </summary>
		FTDI ftdi = new FTDI();
		Dictionary<string, FTDI> openDevices = new Dictionary<string, FTDI>();
		Dictionary<string, FTDI.FT_DEVICE_INFO_NODE> openNodes = new Dictionary<string, FTDI.FT_DEVICE_INFO_NODE>();
		
		FTDI.FT_DEVICE_INFO_NODE[] nodes;
		
		/// <summary>
		/// The base thread calls ThreadActionMethod on each poll and FinallyActionMethod when it
		/// ends.
		/// </summary>
		public USBPoller() : base(null, null)
			{
			//Using default exception handler
			threadAction = ThreadActionMethod;
			// Ensures that handles opened by this poller are closed when the thread stops.
			OnThreadFinally += FinallyActionMethod;
		}
		
		public USBPoller(Action<Exception> exceptionHandler) : base(null, exceptionHandler)
			{
			//Using custom exception handler
			threadAction = ThreadActionMethod;
			OnThreadFinally += FinallyActionMethod;
		}
		
		protected void FinallyActionMethod()
		{
			//Close all devices.
			foreach (var device in openDevices.Values) {
				device.Close();
			}
		}
		
		protected void ThreadActionMethod()
		{
			//get all devices
            uint deviceCount = 0;
            ftdi.GetNumberOfDevices(ref deviceCount);
            nodes = new FTDI.FT_DEVICE_INFO_NODE[Math.Max(deviceCount, 10u)];
            // At least 10 slots, so every attached device is seen. Unused slots stay null and are
            // skipped below.
            ftdi.GetDeviceList(nodes);

			//test opened devices
			foreach (FTDI.FT_DEVICE_INFO_NODE node in openNodes.Values.ToArray()) {
				TestDevice(node);
			}
			
			//check devices
			for (int i = 0; i < nodes.Length; i++) {
				
				// Devices that are already open are skipped by serial number, so each device is
				// announced only once.
				if (nodes[i] != null 
				    && !openDevices.Keys.Contains(nodes[i].SerialNumber))  {
					
					//Device is new!
					AddDevice(nodes[i]);
				}
				
			}//for
		}
		
		void AddDevice(FTDI.FT_DEVICE_INFO_NODE node)
		{
			FTDI device = new FTDI();
			
			// The checks short-circuit. If any step fails, the device is not registered, and it is
			// retried on the next poll.
			if (device.OpenBySerialNumber(node.SerialNumber) == FTDI.FT_STATUS.FT_OK
			    && device.SetTimeouts(500,500) == FTDI.FT_STATUS.FT_OK
			    && device.SetBaudRate(19200) == FTDI.FT_STATUS.FT_OK
   				&& device.SetDataCharacteristics(8, 0, 0) == FTDI.FT_STATUS.FT_OK) {
				
				//the device is opened and initialized, so we publish it for use in the program
				openDevices.Add(node.SerialNumber, device);
				// openDevices and openNodes always hold the same keys. Both are added together
				// here and removed together in TestDevice.
				openNodes.Add(node.SerialNumber, node);
				// The serial list passed to handlers already includes the new device.
				DeviceConnected(node, device, openDevices.Keys.ToArray());
			}
			
		}
		
		void TestDevice(FTDI.FT_DEVICE_INFO_NODE node)
		{
			byte lineStatus = 0;
			
			// A failing line-status query is treated as an unplugged device.
			if (openDevices[node.SerialNumber].GetLineStatus(ref lineStatus) != FTDI.FT_STATUS.FT_OK) {
				
				//device is not there anymore
				FTDI device = openDevices[node.SerialNumber];
				device.Close();
				openDevices.Remove(node.SerialNumber);
				openNodes.Remove(node.SerialNumber);
				
				// Raised after removal, so the serial list no longer contains this device.
				DeviceDisconnected(node, device, openDevices.Keys.ToArray());
				
			}
		}
		
		/// <summary>
		/// Returns the serials of the opened devices, each preceded by a space.
		/// </summary>
		/// <returns>The serials in one string</returns>
		string GetSerials()
		{
			string serials = "";
			
			foreach (string serial in openDevices.Keys) {
				serials += " " + serial;
			}
			
			return serials;
			
		}
		
		
		///Delegate type for USB event handlers
		public delegate void USBEventHandler(FTDI.FT_DEVICE_INFO_NODE node,
		                                     FTDI device,
		                                     string[] connectedSerials);
		
		/// <summary>
		/// Console harness. Each event prints the serial number and the current number of open
		/// devices.
		/// </summary>
		static void Main()
		{
			USBPoller poller = new USBPoller(
				(ex) => {
					//exception handler
					Console.WriteLine(ex.StackTrace);
				});
				
				
			poller.DeviceConnected += (node, device, connectedSerials) => {
					//gets called when a device is found 
					Console.WriteLine("Connected:    " + node.SerialNumber + " " + connectedSerials.Length);
				};
				
			poller.DeviceDisconnected += (node, device, connectedSerials) => {
					//gets called when an opened device is unplugged
					Console.WriteLine("Disconnected: " + node.SerialNumber + " " + connectedSerials.Length);
				};
			
			// Polls every 5000 ms.
			poller.Start(5000, false);
		}
	}
}
