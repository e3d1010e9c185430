// Stand-in for FTD2XX_NET (FTDI's .NET wrapper of the D2XX USB driver); the device is hardware.
// The attached devices are the serial numbers named in the environment variable FTD2XX_DEVICES
// (comma separated, e.g. "Ge000001"); with no variable set none is attached. A listed device opens
// by its serial number and accepts writes, but no instrument answers: reads return no bytes.
// Its byte I/O members are virtual, so that a test can stand in for the instrument.
using System;
using System.Linq;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED
        }

        public class FT_DEVICE_INFO_NODE
        {
            public string SerialNumber;
        }

        string openSerial;

        static string[] Attached()
        {
            string devices = Environment.GetEnvironmentVariable("FTD2XX_DEVICES") ?? "";
            return devices.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        public bool IsOpen { get { return openSerial != null; } }

        FT_STATUS OpenStatus { get { return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED; } }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)Attached().Length;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            string[] serials = Attached();
            for (int i = 0; i < serials.Length && i < devicelist.Length; i++)
                devicelist[i] = new FT_DEVICE_INFO_NODE { SerialNumber = serials[i] };
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            if (!Attached().Contains(serialnumber))
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            openSerial = serialnumber;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            FT_STATUS status = OpenStatus;
            openSerial = null;
            return status;
        }

        public FT_STATUS Rescan() { return FT_STATUS.FT_OK; }

        public FT_STATUS CyclePort() { return OpenStatus; }

        public FT_STATUS RestartInTask() { return OpenStatus; }

        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout) { return OpenStatus; }

        public FT_STATUS SetBaudRate(uint BaudRate) { return OpenStatus; }

        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity) { return OpenStatus; }

        // An open device that is no longer listed has been unplugged.
        public FT_STATUS GetLineStatus(ref byte LineStatus)
        {
            LineStatus = 0;
            if (IsOpen && !Attached().Contains(openSerial))
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            return OpenStatus;
        }

        public virtual FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            RxQueue = 0;
            return OpenStatus;
        }

        public virtual FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            return OpenStatus;
        }

        public FT_STATUS Read(out string dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            dataBuffer = "";
            numBytesRead = 0;
            return OpenStatus;
        }

        public virtual FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = IsOpen ? (uint)Math.Min(numBytesToWrite, dataBuffer.Length) : 0;
            return OpenStatus;
        }

        public FT_STATUS Write(string dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = IsOpen ? (uint)Math.Min(numBytesToWrite, dataBuffer.Length) : 0;
            return OpenStatus;
        }
    }
}
