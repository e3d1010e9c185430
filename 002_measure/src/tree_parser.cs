/*
 * Turns one named protocol in an assay node tree into a queue of text commands.
 * parse_named_protocol first stores the cycle and chip counts and collects actions, labels and
 * temperature blocks into a private chameleon. generate_commands then enqueues, in this order:
 * global settings (ap5, ap9, ap10, ap11), up to eight action entries (ap30) ending with a void
 * action, a chain command, label settings (ap20), and temperature settings (ap40). Every command
 * ends in "\r" and is added to the queue supplied to the constructor. That queue is owned by the
 * caller, and nothing here clears it.
 */
using System;
using System.Collections.Generic;

namespace measure {
	/// This parser generate command queue which later is send to dsp board
	public class tree_parser {
		private Queue<string> command_queue;
		private sb_convert sb_conv = new sb_convert();
		/// <summary>
		/// A single chameleon lives as long as the parser. get_label_list returns its live label
		/// list, not a copy.
		/// </summary>
		chameleon cham = new chameleon();

		public enum error { protocol_not_found, ok };
		public tree_parser(Queue<string>p_command_queue) {
			this.command_queue = p_command_queue;
		}
		public List<label> get_label_list() {
			return this.cham.label_list;
		}
		/// <summary>
		/// Enqueues "ap20 &lt;label&gt; &lt;param&gt;=&lt;value&gt;\r", with the value formatted by
		/// sb_convert.double_to_str. The ap30 and ap40 helpers below use the same shape.
		/// </summary>
		public void queue_ap20_command(int n_label, int param_index, double value) {
			string command = "ap20 "			// label macro
							 + n_label.ToString() + " "
							 + param_index.ToString() + "="
							 + this.sb_conv.double_to_str(value)
							 + "\r";
			this.command_queue.Enqueue(command);
		}
		public void queue_ap30_command(int n_action, int param_index, double value) {
			string command = "ap30 "			// action macro
			   + n_action.ToString() + " "
			   + param_index.ToString() + "="
			   + this.sb_conv.double_to_str(value)
			   + "\r";
			this.command_queue.Enqueue(command);

		}
		public void queue_ap40_command(int n_temp, int param_index, double value) {
			string command = "ap40 "			// temperature macro
			   + n_temp.ToString() + " "
			   + param_index.ToString() + "="
			   + this.sb_conv.double_to_str(value)
			   + "\r";
			this.command_queue.Enqueue(command);
		}

		/// <summary>
		/// Builds a chain command; for example, 3 gives "ap2=Prot3\r".
		/// </summary>
		private string make_chain_command(int n_protocol) {
			return "ap2=Prot" + n_protocol.ToString() + "\r";
		}

		public void generate_commands() {
			int n_action, n_label, n_temp;

			n_action = 0;
			command_queue.Enqueue("ap5=" + this.cham.first_label()+"\r");
			command_queue.Enqueue("ap9=" + this.cham.cycle_count.ToString() + "\r");
			// The label count is raised to at least 1, and forced to 2 when no label is numbered
			// 1, which counts the default label added below. For example, labels {2} give ap10=2,
			// and labels {1, 2, 3} give ap10=3.
			int n_labels = this.cham.label_list.Count;
			if (n_labels < 1)
				n_labels = 1;
			if (this.cham.first_label() == "2")
				n_labels = 2;
			command_queue.Enqueue("ap10=" + n_labels.ToString() + "\r");

			// A chip count of 6 selects plate 1. Every other value, including the unmapped ones,
			// gives 0.
			int plate = 0;
			if (this.cham.chip_count == 1) 
				plate = 0;
			if (this.cham.chip_count == 4)
				plate = 0;
			if (this.cham.chip_count == 6)
				plate = 1;
			command_queue.Enqueue("ap11=" + plate.ToString() + "\r");

			// Action slots are numbered from 0, and only the first eight actions are sent. The
			// stop address is sent as its enum number.
			foreach (action a in this.cham.action_list) {
				if (n_action < 8) {
					this.queue_ap30_command(n_action, 1, System.Convert.ToInt32(a.stop_address));
					this.queue_ap30_command(n_action, 2, a.heating_time);
					this.queue_ap30_command(n_action, 3, a.delay);
				}
				n_action++;
			}
			// Ends the action list with a void action in the next slot. For example, three actions
			// use slots 0 to 2 and the void action goes to slot 3; eight actions put it in slot 8.
			// With nine or more actions no void action is sent.
			if (n_action <= 8) {
				int t = System.Convert.ToInt32(measure.action.address.void_action);
				this.queue_ap30_command(n_action, 1, t);
				this.queue_ap30_command(n_action, 2, 0);
				this.queue_ap30_command(n_action, 3, 0);
			}
			command_queue.Enqueue("ap2=Void\r");

			n_label = 1;
			// When no label is numbered 1, a default label 1 is sent: mode 5, both filters at
			// position 1, one flash, and window parameters 700 and 900. n_label then starts at 2.
			if (this.cham.first_label()=="2") {
				int p = n_label;
				this.queue_ap20_command(p, 1, 5);
				this.queue_ap20_command(p, 2, 1);
				this.queue_ap20_command(p, 3, 1);
				this.queue_ap20_command(p, 4, 1);
				this.queue_ap20_command(p, 5, 700);
				this.queue_ap20_command(p, 6, 900);
				n_label++;
			}
			// The slot is taken from each label's own label_number. n_label only caps how many
			// labels are sent at labels_max (10), or at 9 when the default label was added.
			foreach (label l in this.cham.label_list) {
				if (n_label <= (int)label.label_num.labels_max) {
					int p = l.label_number;
					this.queue_ap20_command(p, 1, (int)l.cnt_mode);
					this.queue_ap20_command(p, 2, l.exitation_filter_pos);
					this.queue_ap20_command(p, 3, l.emission_filter_pos);
					this.queue_ap20_command(p, 4, l.flash_number);
					this.queue_ap20_command(p, 5, l.low_window);
					this.queue_ap20_command(p, 6, l.high_window);
				}
				n_label++;
			}

			for (int i = 0; i < (int)temperature.size.temperatures_max; i++) {
				this.queue_ap40_command(i, 1, 0);	// clear all the temperature blocks; turn off the temperatures not used by protocol
			}

			n_temp = 1;
			// At most six temperatures are sent, in list order. A block name that is not
			// recognised is sent to block 0, and a later entry for the same block overrides an
			// earlier one on the device.
			foreach (temperature t in this.cham.temperature_list) {
				if (n_temp <= (int)temperature.size.temperatures_max) {
					int blk = 0;
					if (t.block_name == "block1")
						blk = 0;
					if (t.block_name == "block2")
						blk = 1;
					if (t.block_name == "block3")
						blk = 2;
					if (t.block_name == "peltier")
						blk = 3;
					if (t.block_name == "measure")
						blk = 4;
					if (t.block_name == "sealer")
						blk = 5;
					this.queue_ap40_command(blk, 1, 1);
					this.queue_ap40_command(blk, 2, t.temp_target);
					this.queue_ap40_command(blk, 3, t.temp_zone);
					this.queue_ap40_command(blk, 4, t.dp_factor);
					// Only the sealer block, index 5, also sends its delay as parameter 2 of
					// action slot 9, with parameter 3 of that slot set to 0.
					if (blk == (int)temperature.size.temperatures_max - 1) {
						this.queue_ap30_command(9, 2, t.delay);
						this.queue_ap30_command(9, 3, 0);
					}
				}
				n_temp++;
			}
		}

		/// <summary>
		/// Any counting mode other than "tr_fluoro" becomes fluoro. Every numeric attribute goes
		/// through sb_convert.to_int.
		/// </summary>
		public label parse_label(node label_node) {
			label new_label = new label();
			string cm = label_node.get_attribute("counting_mode");
			if (cm == "fluoro")
				new_label.cnt_mode = label.counting_mode.fluoro;
			else if (cm == "tr_fluoro")
				new_label.cnt_mode = label.counting_mode.tr_fluoro;
			else
				new_label.cnt_mode = label.counting_mode.fluoro;
			new_label.label_number = this.sb_conv.to_int(label_node.get_attribute("label_number"));
			new_label.emission_filter_pos = this.sb_conv.to_int(label_node.get_attribute("emission_filter"));
			new_label.exitation_filter_pos = this.sb_conv.to_int(label_node.get_attribute("exitation_filter"));
			new_label.flash_number = this.sb_conv.to_int(label_node.get_attribute("flash_number"));
			new_label.low_window = this.sb_conv.to_int(label_node.get_attribute("low_window"));
			new_label.high_window = this.sb_conv.to_int(label_node.get_attribute("high_window"));
			new_label.substract_pros = this.sb_conv.to_int(label_node.get_attribute("substract"));
			return new_label;
		}
		/// <summary>
		/// parse a temperature block
		/// </summary>
		/// <param name="temperature_node">node of type node.node_type.temperature_block</param>
		/// 
		public void parse_temperature(node temperature_node) {
			// The entry is added to the list before it is filled. dp_factor is not read from the
			// node and keeps its constructor default, and the delay comes from the "seal_time"
			// attribute.
			temperature new_temp = new temperature();
			this.cham.temperature_list.Add(new_temp);
			new_temp.block_name = temperature_node.get_attribute("block_name");
			new_temp.temp_target = this.sb_conv.to_double(temperature_node.get_attribute("temp_target"));
			new_temp.temp_zone = this.sb_conv.to_double(temperature_node.get_attribute("temp_zone"));
			new_temp.delay = this.sb_conv.to_double(temperature_node.get_attribute("seal_time"));
		}
		/// <summary>
		/// Reads only the protocol's direct children: goto blocks become actions, labels are parsed
		/// by parse_label, and temperature blocks are parsed by parse_temperature. Other node types
		/// are ignored.
		/// </summary>
		public void parse_protocol(node prot) {

			foreach (node n in prot.node_list) {
				if (n.type == node.node_type.goto_block) {
					action new_action = new action();
					string delay = n.get_attribute("goto_wait");
					new_action.delay = this.sb_conv.to_double(delay);
					string time = n.get_attribute("heat_time");
					new_action.heating_time = this.sb_conv.to_double(time);
					new_action.set_stop_address(n.get_attribute("target"));
					this.cham.action_list.Add(new_action);
				}
				if (n.type == node.node_type.label) {
					label new_label = this.parse_label(n);
					this.cham.label_list.Add(new_label);
				}
				if (n.type == node.node_type.temperature_block) {
					this.parse_temperature(n);
				}
			}
		}
		public error parse_named_protocol(node assay_tree, string protocol_name, int cycle_count, int chip_count) {
			this.cham.cycle_count = cycle_count;
			this.cham.chip_count = chip_count;
			// Only the temperature list is cleared here. Actions and labels parsed by earlier
			// calls on the same parser remain and are sent again.
			this.cham.temperature_list.Clear();
			bool found = false;
			// Every top-level protocol with a matching name is parsed, so duplicate names add
			// their entries together. If no protocol matches, nothing is enqueued.
			foreach (node n in assay_tree.node_list) {
				if (n.type==node.node_type.protocol && n.get_attribute("protocol_name")==protocol_name) {
					this.parse_protocol(n);
					found = true;
				}
			}
			if (!found)
				return error.protocol_not_found;
			this.generate_commands();
			return error.ok;
		}
	}
}
