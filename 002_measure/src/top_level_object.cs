/*
 * StartAll creates one of these objects, and its constructor sets the log4net context, then builds
 * the audit and main logs, the database settings, the device tab (given this object) and the
 * configuration; update_conf copies that configuration into db1.conf.
 */
namespace measure {
    public class top_level_object {
        public enum sizes { n_devices = 8 };
        public main_form main_form1;
        public device_tab device_tab1;
        public DatabaseConfig db1;
        public audit audit1;
        public main_log log;
        public simulator sim;
        public configuration conf;

        public void update_conf() {
            db1.conf.read(conf);
        }

        public top_level_object() {
            log4net.NDC.Push("main");
            audit1 = new audit();
            log = new main_log();
            db1 = new DatabaseConfig();
            device_tab1 = new device_tab(this);
            conf = new configuration();
        }
    }
}
