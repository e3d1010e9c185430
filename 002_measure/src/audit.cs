/*
 * Writes info messages to log4net with a fixed prefix, so Info("x") logs "audit - all - x".
 */
using log4net;


namespace measure
{
	public class audit
	{
		public static string audit_tag = "audit";
		readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		string all_devices= "all";
		string sep = " - ";

		public audit()
		{
		}

		public void Info(string msg)
		{
			log.Info(audit_tag + sep + all_devices + sep + msg);
		}
	}
}
