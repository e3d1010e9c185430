using System;
using System.Threading;
using System.Windows.Forms;

using Belnetor.GenomEraCDX;

namespace measure
{
    class assay_thread
    {
        public enum run_state
        {
            stopped = 0,
            running = 1,

        } // end run_state

        Thread assay_thread1;

        device              dev1;
        top_level_object    tlo1;
        run_state           state;
        bool                exception;
        node                assay_tree;
        assay_result        assayResult;
        error.error_code    rc;

        /*------+----------------------------------------------------------*/
        /*      | assay_thread constructor                                 */
        /*------+----------------------------------------------------------*/
        public assay_thread ( device            p_dev,
                              top_level_object  p_tlo1 )
        {
            tlo1        = p_tlo1;
            dev1        = p_dev;
            state       = run_state.stopped;
        } // end assay_thread constructor

        /*------+----------------------------------------------------------*/
        /*      | start_assay_run                                          */
        /*------+----------------------------------------------------------*/
        public void start_assay_run ( node p_assay_tree )
        {
            // Set on the caller's thread so polling sees running before the worker is scheduled;
            // exception is reset so a previous run's failure does not leak into this one.
            state = run_state.running;
            exception = false;
            assay_tree = p_assay_tree;

            assay_thread1 = new Thread ( new ThreadStart ( run_thread ) );
            assay_thread1.Name = "assay run thread for device " +
                                    dev1.n_device.ToString ();

            assay_thread1.Start ();
	
        } // end start_assay_run

        /*------+----------------------------------------------------------*/
        /*      | run_thread                     (PRIVATE)                    */
        /*------+----------------------------------------------------------*/
        private void run_thread ()
        {
            state = run_state.running;

            try
            {
                // Reset first so a run that throws before handle_run_assay_instrument returns
                // still has ok in rc, which get_results then turns into break_requested.
                rc = error.error_code.ok;

                // The chip settings passed in come from dev1.asp.
                rc = dev1.handle_run_assay_instrument (
                        assay_tree,
                        dev1.asp,
                        out assayResult );
            }

            catch ( Exception e )
            {
                exception = true;

                // This localised string is fetched but not used; the log text uses the fixed
                // English prefix.
                String exceptionString = Localisation.LanguageResource.GetString ( "exception" );
                String text = "Exception in device thread: " + e.ToString ();

                dev1.RunLog ( text );

            } // end catch ( Exception e )

            // Only set after rc, assayResult and exception are written, so a caller that sees
            // stopped reads the finished outcome.
            state = run_state.stopped;
            assay_thread1 = null;

        }

        /*------+----------------------------------------------------------*/
        /*      | get_state                                                */
        /*------+----------------------------------------------------------*/
        public run_state get_state ()
        {
            return state;
        }

        /*------+----------------------------------------------------------*/
        /*      | get_results                                              */
        /*------+----------------------------------------------------------*/
        public void get_results (   out error.error_code    p_rc,
                                    out assay_result        assayResult )
        {
            p_rc = rc;
            assayResult = this.assayResult;

            // An exception with rc still ok would otherwise look like success; it is reported as
            // break_requested instead, and rc is updated so later calls return the same code. A non-ok rc
            // is kept as it is.
            if ( exception && p_rc == error.error_code.ok )
            {
                p_rc = rc = error.error_code.break_requested;
            }

        } // end get_results
    } // end class assay_thread

} // end namespace
