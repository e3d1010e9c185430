/*
 * Runs a background countdown of the time left to heat from a start temperature to a target
 * temperature, and reports it as text. The constructor builds the thread, Start runs it, and
 * RequestStop ends the loop and waits for it. A cubic fit maps each temperature to seconds, and
 * the estimate is the difference between the target and start values. The estimate is capped at
 * maxInitialEstimateInSecs, and elapsed wall-clock time is subtracted from it on every tick. The
 * static helpers give the same estimate without a thread.
 */
using System;
using System.Linq;
using System.Threading;

namespace measure
{
    public class HeatingMonitor
    {
        /// <summary>
        /// Static, so it sets the threshold for every instance and for both text formats; below it
        /// only the "&lt; minimum" text is shown.
        /// </summary>
        public static int minimumTimeInMin = 5;
        private Thread thread;
        private bool requestStop;
        public int threadSleepTime = 1000;
        public int maxInitialEstimateInSecs = 3600;

        public HeatingMonitor(Action<string> updateHandler, double startTempInC, double targetTempInC)
        {
            thread = new Thread(new ThreadStart(() =>
            {
                try
                {
                    DateTime startTime = DateTime.Now;
                    var remainingTimeInSecs = GetTimeEstimateInSec(startTempInC, targetTempInC);
                    // Example: start 20 and target 40 give 2432.0 - (-141.5) = 2573.5, which is
                    // truncated to 2573 s and stays under the cap. Start 20 and target 95 give
                    // about 62139 s, which is capped to 3600. A start above the target gives a
                    // negative estimate, shown as below the minimum.
                    remainingTimeInSecs = Math.Min(maxInitialEstimateInSecs, remainingTimeInSecs);
                    var remainingTimeInSecsBaseLine = remainingTimeInSecs;
                    do
                    {
                        // Recomputed from the baseline instead of decremented, so time spent in
                        // the handler or the sleep does not make the countdown drift; 60 s after
                        // start the 2573 example gives 2513 s, shown as 41 min.
                        remainingTimeInSecs = remainingTimeInSecsBaseLine - (int)(DateTime.Now - startTime).TotalSeconds;
                        updateHandler(GetRemainingMinutes(remainingTimeInSecs));
                        Thread.Sleep(threadSleepTime);
                    }
                    while (!requestStop);
                }
                catch (Exception e)
                {
                    Program.LogError("HeatingMonitor exception: " + e.Message);
                }
            }));
            thread.Name = "Heating monitor thread";
            thread.IsBackground = true;
        }

        public void Start()
        {
            thread.Start();
        }

        public void RequestStop()
        {
            requestStop = true;
            // The flag is checked only after each sleep, so Join can block for up to
            // threadSleepTime plus one handler call. Start must have run first, because Join on an
            // unstarted thread throws ThreadStateException.
            thread.Join();
        }

        /// <summary>
        /// Estimate the time until heating is finished.
        /// </summary>
        /// <returns>Remaining time estimation in seconds.</returns>
        public static int GetTimeEstimateInSec(double currentTempInC, double targetTempInC)
        {
            return (int)(GetTimeInSec(targetTempInC) - GetTimeInSec(currentTempInC));
        }

        private string GetRemainingMinutes(int secs)
        {
            int remainingMins = secs / 60;

            if(remainingMins < minimumTimeInMin)
            {
                return "< " + minimumTimeInMin + " min";
            }

            return remainingMins.ToString() + " min";
        }

        public static string GetTimeEstimateInString(double currentTempInC, double targetTempInC)
        {
            return SecondsToString(GetTimeEstimateInSec(currentTempInC, targetTempInC));
        }

        /// <summary>
        /// Example: 3725 s gives "1 h 2 min 5 s ". 200 s gives m = 3 and shows " &lt; 5 min".
        /// Exactly 5 minutes shows the minutes, as in GetRemainingMinutes.
        /// </summary>
        private static string SecondsToString(int s)
        {
            if (s < 0)
            {
                s = 0;
            }
            var hr = s / 3600;
            s %= 3600;

            var m = s / 60;
            s %= 60;
            return (hr > 0 ? hr.ToString() + " h " : "") +
                (hr > 0 || m >= minimumTimeInMin ? m.ToString() + " min " : " < " + minimumTimeInMin + " min") +
                (hr > 0 || m >= minimumTimeInMin ? s.ToString() + " s " : "");
        }

        /// <summary>
        /// Temperature in deg Celsius to temperature in secs.
        /// </summary>
        private static double GetTimeInSec(double temperatureInC)
        {
            try
            {
                return 0.111 * Math.Pow(temperatureInC, 3) - 4.4805 * Math.Pow(temperatureInC, 2) + 86.705 * temperatureInC - 971.4;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
