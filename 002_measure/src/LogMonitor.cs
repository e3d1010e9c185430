/*
 * Forwards each log message as a protocol line to the object returned by the device's GetUcDevice.
 */
using Belnetor.GenomEraCDX;

namespace measure
{
    public class LogMonitor : ILogMonitor
    {
        private Device2 dev;

        public LogMonitor(Device2 p_dev)
        {
            dev = p_dev;
        }

        public void HandleLogEntry(string msg)
        {
           dev.GetUcDevice().AddProtocolLine(msg);
        }
    }
}
