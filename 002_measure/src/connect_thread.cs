/*
 * Runs one instrument connection attempt on its own thread, so the caller is not blocked while it
 * waits. start_connect marks the object running and starts run_thread. run_thread calls Connect on
 * the instrument, adds the serial number to the connection log on success, and stores the return
 * code and assay result in fields. A caller polls get_state until it reads stopped, then reads
 * those fields through get_results.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Belnetor.GenomEraCDX;
using measure;


namespace measure
{
    class connect_thread
    {
        /// <summary>
        /// Read through get_state. Stopped means no attempt is in progress: either the object is
        /// new, or run_thread has finished.
        /// </summary>
        public enum run_state
        {
            stopped         = 0,
            running         = 1,
            
        } // end run_state

        Thread connect_thread1;

        device              dev1;
        InstrumentInterface instrument1;
        
        run_state           state;
        bool                exception;
        
        assay_result        a_result;
        InstrumentError     rc;

        /*------+----------------------------------------------------------*/
        /*      | connect_thread constructor                               */
        /*------+----------------------------------------------------------*/
        public connect_thread ( device                  p_dev,
                                top_level_object        p_tlo1,
                                InstrumentInterface     p_instrument)
        {
            dev1        = p_dev;
            instrument1 = p_instrument;
            state       = run_state.stopped;
        } // end connect_thread constructor

        /*------+----------------------------------------------------------*/
        /*      | start_connect                                            */
        /*------+----------------------------------------------------------*/
        public void start_connect ()
        {
            // Set here, before the thread starts, so a caller polling get_state right after this
            // call cannot see the earlier stopped value and read results too early.
            state = run_state.running;

            connect_thread1             = new Thread ( new ThreadStart (run_thread));
            connect_thread1.Name        = "connect thread for device " + dev1.n_device.ToString ();
            connect_thread1.Start ();

        } // end start_connect

        /*------+----------------------------------------------------------*/
        /*      | run_thread                     (PRIVATE)                    */
        /*------+----------------------------------------------------------*/
        private void run_thread()
        {
            state = run_state.running;

            try
            {
                // Connect fills a_result through the out parameter. If it throws, the logging call
                // below is skipped and rc is set in the catch instead.
                rc = instrument1.Connect ( out a_result, null );
                
                ConnectionLog.ConnectionLogger.Current.AddToConnected(instrument1.SerialNumber.ToString());

            }

            catch ( Exception e )
            {
                // Once set, this flag is never cleared in this class; get_results reports the
                // failure as Disconnected.
                exception = true;
                rc = InstrumentError.Disconnected;

                dev1.RunLogError ( "Exception in device thread: " + e.ToString () );

            } // end catch ( Exception e )

            // Set only after rc has been written on either path, so stopped tells the caller that
            // get_results now holds this attempt's outcome.
            state = run_state.stopped;
            connect_thread1 = null;

        }

        /*------+----------------------------------------------------------*/
        /*      | get_state                                                */
        /*------+----------------------------------------------------------*/
        public run_state get_state ()
        {
            return state;

        } // end get_state

        /*------+----------------------------------------------------------*/
        /*      | get_results                                              */
        /*------+----------------------------------------------------------*/
        public void get_results ( out InstrumentError       p_rc,
                                  out assay_result          p_a_result )
        {
            // Hands back the stored values without checking state, so it should be called only
            // once get_state reports stopped.
            p_rc       = rc;
            p_a_result = a_result;

        } // end get_results


    } // end class connect_thread

} // end namespace
