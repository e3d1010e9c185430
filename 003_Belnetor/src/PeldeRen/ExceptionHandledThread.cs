/*
 * Runs a caller-supplied action on its own thread, either once or in a loop with an optional
 * pause, until the stopRequested flag or StopCondition ends it. Start records the delay and
 * run-once settings and starts the thread. ThreadStart wraps the loop so that an exception goes to
 * the handler and is kept in TerminatingException, and it raises OnThreadFinally on the way out.
 * RequestStop sets the shared flag, which the loop reads only between iterations.
 */
using System;
using System.Linq;
using System.Threading;

namespace PeldeRen
{
    public class ExceptionHandledThread
    {
        protected Thread thread;

        protected Action<Exception> exceptionHandler;
        protected Action threadAction;

        public event Action OnThreadFinally;

        /// <summary>
        /// Checked together with stopRequested before every iteration, including the first. The
        /// default never stops, so by default only RequestStop or runOnce ends the loop.
        /// </summary>
        public Func<bool> StopCondition = () =>
        {
            return false;
        };

        protected Exception terminatingException;

        public ExceptionHandledThread(Action threadAction, Action<Exception> exceptionHandler)
        {
            this.exceptionHandler = exceptionHandler;
            this.threadAction = threadAction;

            this.thread = new Thread(ThreadStart);
            this.thread.Name = "ExceptionHandledThread";
        }

        private void ThreadStart()
        {
            try
            {
                this.ThreadLoop();
            }
            catch (Exception ex)
            {
                // With no handler, the exception is rethrown and escapes the thread, but the
                // finally block still raises OnThreadFinally first.
                if (this.exceptionHandler == null)
                {
                    throw;
                }
                this.terminatingException = ex;
                this.exceptionHandler(ex);
            }
            finally
            {
                if (OnThreadFinally != null)
                {
                    OnThreadFinally();
                }
            }
        }

        protected bool stopRequested = false;
        protected bool runOnce = false;

        private uint delayMs;

        private void ThreadLoop()
        {
            while (!this.stopRequested && !this.StopCondition())
            {
                this.threadAction();
                // In run-once mode the loop returns right after the action, so the delay is never
                // slept.
                if (runOnce)
                {
                    this.stopRequested = true;
                    return;
                }
                if (delayMs > 0)
                {
                    // The cast is unchecked. uint.MaxValue becomes -1, which Thread.Sleep treats
                    // as infinite, and other values above int.MaxValue become negative and make
                    // Sleep throw.
                    Thread.Sleep((int)delayMs);
                }
            }
        }

        public void Abort()
        {
            this.thread.Abort();
        }

        /// <summary>
        /// The loop sees the flag only after the current action and sleep finish, so the join can
        /// time out. The abort happens only if the thread is still alive at that point.
        /// </summary>
        public virtual void RequestStop(int timeOutInMs, bool abort)
        {
            this.stopRequested = true;
            this.thread.Join(timeOutInMs);
            if (abort && this.thread.IsAlive)
            {
                this.thread.Abort();
            }
        }

        public virtual void RequestStop(bool join)
        {
            this.stopRequested = true;
            if (join)
            {
                thread.Join();
            }
        }

        /// <summary>
        /// The Thread object is created once in the constructor, so a second Start after the thread
        /// has ended passes the IsAlive check but then fails inside Thread.Start.
        /// </summary>
        public virtual void Start(uint delayMs, bool runOnce)
        {
            if (this.thread.IsAlive)
            {
                throw new ApplicationException("Thread already running.");
            }
            this.delayMs = delayMs;
            this.runOnce = runOnce;
            this.stopRequested = false;
            this.thread.Start();
        }

        public bool IsAlive { get { return this.thread.IsAlive; } }

        public bool IsStopRequested { get { return this.stopRequested; } }

        public bool IsBackground { get { return this.thread.IsBackground; } set { this.thread.IsBackground = value; } }

        public void Join()
        {
            thread.Join();
        }

        public ThreadState ThreadState
        {
            get { return this.thread.ThreadState; }
        }

        public Exception TerminatingException
        {
            get
            {
                return this.terminatingException;
            }
        }

        public static void Main()
        {
            // With a null handler and runOnce, "jep" prints once and the 500 ms delay is skipped.
            // The final join returns at once because the thread has already ended.
            ExceptionHandledThread t = new ExceptionHandledThread(() => { Console.WriteLine("jep"); }, null);
            t.Start(500, true);
            Thread.Sleep(5000);
            t.RequestStop(true);
        }
    }

}
