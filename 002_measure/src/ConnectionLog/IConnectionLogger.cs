/*
 * Contract for writing connection log entries, optionally tied to a device, and for recording and
 * checking connected serial numbers.
 */
namespace measure.ConnectionLog
{
    public interface IConnectionLogger
    {
        void AddEntry(string entry, DeviceBase device);
        void AddEntry(string entry);
        void AddToConnected(string serial);
        bool IsPreviouslyConnected(string serial);
    }
}
