using System;
using db;
using log4net;
using Ctl;

namespace measure
{
    [Obsolete]
    public partial class assay_run_data
    {
        /// <summary>
        /// Kept only so existing references still compile; the type is marked obsolete.
        /// </summary>
        [Obsolete]
        public enum error { ok, record_not_found, db_exception };
        private top_level_object tlo1;
		private dbTableAdapters.assay_run_dataTableAdapter adapter;
		public assay_run_dataDataTable table;
    }
}
