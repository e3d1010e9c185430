/*
 * Plain data holders for one parsed assay protocol: a list of actions, each with a stop address, a
 * heating time and a delay; counting labels with filter, flash and window settings; temperature
 * blocks with target, zone, dp factor and delay; and cycle and chip counts. They do no work on
 * their own. The parser fills a chameleon from protocol nodes and later reads it back to build
 * device commands.
 */
using System.Collections.Generic;

namespace measure {
	/// <summary>
	/// There are 8 actions for each protocol
	/// </summary>
	class action {
		public enum address { void_action = 0, block1 = 1, block2 = 2, block3 = 3, peltier = 4, measure = 5, print_temp = 6 };
		public address stop_address;
		public double heating_time;
		public double delay;
		/// <summary>
		/// Maps a target name to its enum value. Any name not listed here, "void_action" included,
		/// falls back to block1, so this method never yields void_action.
		/// </summary>
		public void set_stop_address(string addr) {
			if (addr == "block1")
				this.stop_address = address.block1;
			else if (addr == "block2")
				this.stop_address = address.block2;
			else if (addr == "block3")
				this.stop_address = address.block3;
			else if (addr == "peltier")
				this.stop_address = address.peltier;
			else if (addr == "measure")
				this.stop_address = address.measure;
			else if (addr == "print_temp")
				this.stop_address = address.print_temp;
			else
				this.stop_address = address.block1;
		}
	}
	public class label {
		public enum label_num { label1 = 1, label2, label3, label4, label5, label6, label7, label8, label9, labels_max };
		public enum counting_mode { fluoro = 4, tr_fluoro = 5 }
		public int label_number;
		public counting_mode cnt_mode;
		public int exitation_filter_pos;
		public int emission_filter_pos;
		public int flash_number;
		public int low_window;
		public int high_window;
		public int substract_pros;
	}
	class temperature {
		public enum size { temperatures_max = 6 };
		public string block_name;
		public double temp_target;
		public double temp_zone;
		public double dp_factor;
		public double delay;
		/// <summary>
		/// Placeholder defaults. A field keeps its value only when the parser does not overwrite
		/// it. dp_factor is one such field, because the temperature parser never assigns it.
		/// </summary>
		public temperature() {
			this.block_name = "???";
			this.temp_target = 80.1;
			this.temp_zone = 1.1;
			this.dp_factor = 300.1;
			this.delay = 0.1;
		}

	}
	class chameleon {
		enum size{	actions_per_protocol=8};
		public List<action> action_list;
		public List<label> label_list;
		public List<temperature> temperature_list;
		public int cycle_count;
		public int chip_count;

		public chameleon() {
			this.action_list = new List<action>();
			this.label_list = new List<label>();
			this.temperature_list = new List<temperature>();
			// Defaults to one cycle. chip_count stays 0 until the parser sets it.
			cycle_count = 1;
		}
		/// <summary>
		/// Returns "1" if any label has label_number 1, and "2" otherwise. An empty label list also
		/// gives "2".
		/// </summary>
		public string first_label()
        {
			string r = "2";
			foreach (label l in label_list)
            {
				if (l.label_number == 1)
					r = "1";
            }
			return r;
        }
	}
}
