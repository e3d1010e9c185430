/*
 * Starts a thread-pool timer that runs Export immediately and then every ten minutes (10 * 60 *
 * 1000 ms), each time opening a fresh database context and walking the chip data of each assay run
 * created after fromDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace measure.Database
{
    public class ExportDaemon
    {
        /// <summary>
        /// Held in a field so the timer stays referenced while it runs.
        /// </summary>
        private System.Threading.Timer timer;
        private DateTime fromDate = new DateTime(2020, 1, 1);

        public void Start()
        {
            timer = new System.Threading.Timer(o => {
                Export();
            }, null, 0, 10 * 60 * 1000);
        }

        private void Export()
        {
            var c = new DatabaseContext(DatabaseConfig.db_connection_string);
            c.Assay_runs.Where(a => a.Created_date > fromDate).ToList().ForEach(a => {
                a.Chip_datas.ToList().ForEach(chipData => {
                });
            });
        }

        private void Export(Assay_run assayRun, Chip_data chipData, Assay_run_result assayRunResult)
        {
            List<string> values = new List<string>();
            values.Add(assayRun.Run_number);
        }
    }
}
