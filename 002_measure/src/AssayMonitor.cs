/*
 * Runs one assay at a time on its own thread: StartAssay refuses while the previous thread is
 * alive, then the thread checks readiness, runs the assay and hands result and error to
 * resultHandler.
 */
using System;
using Belnetor.GenomEraCDX;
using PeldeRen;

namespace measure
{
    public class AssayMonitor
    {
        private ExceptionHandledThread assayThread;

        /// <summary>
        /// Its value is taken when StartAssay builds the thread, so later assignments miss a
        /// started assay.
        /// </summary>
        public Action<Exception> exceptionHandler;
        public Action<assay_result, InstrumentError> resultHandler;
        
        public void StartAssay(InstrumentInterface instrument, node assayNode, string runNumber)
        {
            if(IsRunning())
                throw new Exception("Assay thread is running while calling Run().");

            assayThread = new ExceptionHandledThread(delegate
            {
                if (!instrument.IsReady)
                    throw new Exception("Instrument is not ready while trying to start assay.");
                
                assay_result result = new assay_result();
                result.assay_run_id = runNumber;
                
                InstrumentError err = instrument.RunAssay(assayNode, result);

                // Read when the thread gets here, not at StartAssay, and called on the assay
                // thread.
                resultHandler(result, err);
            },
            exceptionHandler);

            assayThread.IsBackground = false;
            assayThread.Start(0u, true);
        }

        public bool IsRunning()
        {
            // False before the first StartAssay call, since no thread exists yet.
            return assayThread != null && assayThread.IsAlive;
        }
    }
}
