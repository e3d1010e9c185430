/*
 * Exposes two instrument communication events, one for enquiries received and one for commands
 * sent, which other components can subscribe to through this manager.
 */
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace PeldeRen
{
    public class InstrumentEventManager2
    {
        public void NotifyInstrumentEventListeners(CommunicationTarget target, double[] numericData)
        {
        }

        #region Enquery Events

        public event InstrumentEnqueryEvent InstrumentEnqueryReceived;

        #endregion

        #region Command Events

        public event InstrumentCommandEvent instrumentCommandSent;

        #endregion
    }
}
