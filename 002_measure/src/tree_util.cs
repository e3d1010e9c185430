/*
 * Counts only the label nodes directly under the given node, and holds the settings that describe
 * one USB-connected port.
 */
namespace measure {
	public class tree_util {
		public static int get_n_labels(node assay_tree) {
			int n_labels = 0;
			foreach (node n in assay_tree.node_list) {
				if (n.type == node.node_type.label)
					n_labels++;
			}
			return n_labels;
		}
	}

	public class usb_port_params {
		public ftdi ftdi1;
		public string usb_serial_number;
		public string parameters;
		public string name;
		public string instrument_serial_number;
	}
}
