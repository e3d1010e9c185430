using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace measure
{
    /// <summary>
    /// One name/value pair of an XML attribute. The value is mutable so set_attribute can edit it
    /// in place.
    /// </summary>
    public class attribute
        {
    	public string name;
    	public string value;
    	
    	public attribute (string p_name, string p_value)
    		{
    		name = p_name;
    		value = p_value;
    		}
    		
    	public attribute clone()
    		{
    		return new attribute(name, value);
    		}
    		
    	}// class attribute


	//new style that encapsles all information of a node into a list: this way we can edit assay node contents
	//within the data structure instead of on the xml file. We can regenerate the xml if needed.
    public class node
        {
		public enum node_type { assay, assay_run, label, temperature_block, 
		                protocol, goto_block, seal, test_node, 
		                return_node, call
						};
        public node_type type;
		public List<node> node_list;//all diffent nodes
		public List<attribute> attribute_list;//all attributes of this node

        public node(node_type bt)
			{
			type = bt;
            node_list = new List<node>();
    		attribute_list = new List<attribute>();
			}
			
		/// <summary>
		/// Parses only the first assay element and its descendants. Anything else in the string is
		/// ignored.
		/// </summary>
		public node(string assayXML) : this(node_type.assay)
			{
			  read_assay_from_string(assayXML);
			}
			
		//allow full duplication of node stucture
		public node clone()
			{
			// Deep copy: child nodes and attributes are all new objects, so editing the clone
			// never touches the source.
			node Result = new node(this.type);
			Result.node_list = new List<node>();
			
			foreach (node nl in this.node_list)
    			Result.node_list.Add(nl.clone());
    		
    		foreach (attribute at in this.attribute_list)
    		    Result.attribute_list.Add(at.clone());
    		
    		return Result;
			}

		//allow creation of empty struct copy based on node entered		
		public node copy ()
			{
			// Copies type and attributes but leaves the children empty.
			node Result = new node (this.type);
			Result.node_list = new List<node>();
			Result.attribute_list = new List<attribute>();

				foreach (attribute a in this.attribute_list)
					Result.attribute_list.Add(a.clone());
			
			return Result;
			}

        //add larger node to structure
        public void add_node (node n)
            {
            node_list.Add(n);
            }
		
		//read xml node attributes into datastructure
        public void read_attributes (XmlReader rdr)
            {
            while (rdr.MoveToNextAttribute())
                attribute_list.Add(new attribute(rdr.Name, rdr.Value));
            }
		
		//get attribute based on name
		public string get_attribute (string attribute_name)
			{
			// Returns the first match. Duplicate names are possible only through direct list
			// edits.
			foreach (attribute a in this.attribute_list) {
				if (a.name == attribute_name)
					return a.value;
				}
			
			// A missing attribute gives "", not null. Convert.ToInt32 on that value throws
			// FormatException.
			return "";
			}
			
		public void set_attribute (string attribute_name, string value)
			{
			attribute attr;//Attribute object
			
			foreach (attribute a in this.attribute_list) {
				// Updates the first attribute with that name in place, so attribute order is kept
				// on write.
				if (a.name == attribute_name) {
					a.value = value;
					return;
					}
				}
				
			//not found, new attribute
			attr = new attribute(attribute_name, value); 
			attribute_list.Add(attr);
			}


		//based on node type show informative user string about node
		public string get_type_string()
			{
			string Result = "";
			
			
				if (this.type == node_type.assay) {
    			    Result = "assay";
    			    }
    			else if (this.type == node_type.assay_run) {
    			    Result = "assay_run";
    			    }
    			else if (this.type == node_type.call) {
    				Result = "call " + this.get_attribute("protocol")
    				+ " cycle_count=" + this.get_attribute("cycle_count");
    				}
    			else if (this.type == node_type.protocol) {
    			    Result = "protocol " + this.get_attribute("protocol_name");
    				}
    			else if (this.type == node_type.label) {
    				Result = "label " 
    				+ this.get_attribute("label_number") + " "
    				+ this.get_attribute("label_name") + " "
    				+ this.get_attribute("counting_mode") + " "
    				+ this.get_attribute("emission_filter") + " "
    				+ this.get_attribute("exitation_filter") + " "
    				+ this.get_attribute("flash_number") + " "
    				+ this.get_attribute("low_window") + " "
    				+ this.get_attribute("high_window") + " "
    				+ this.get_attribute("substract")  + " "
    				+ this.get_attribute("retries");
    				}
    			else if (this.type == node_type.temperature_block) {
    				Result = "temperature "
    				+ this.get_attribute("block_name") + " "
    				+ this.get_attribute("temp_target") + " "
    				+ this.get_attribute("temp_zone") + " "
    				+ this.get_attribute("seal_time");
    				}
    			else if (this.type == node_type.seal) {
    			    Result = "seal " + this.get_attribute("seal_wait");
    			    }
    			else if (this.type == node_type.goto_block) {
    				Result = "goto " + this.get_attribute("target") + " heating time " +
    				    this.get_attribute("heat_time") + " seconds";
    				}
    			else if (this.type == node_type.test_node) {
    				Result = "test additional cycles protocol=" 
    				+ this.get_attribute ("additional_cycles_protocol")+ " additional_cycles="
    				+ this.get_attribute ("additional_cycles") + " measurement protocol="
    				+ this.get_attribute ("measurement_protocol") ;
    				}
    			else if (this.type == node_type.return_node) {
    			      Result = "return";
    			     }
    			else {
    			    Result = "unknown node type!";
    	            }
			return Result;
			
			}
			
			
		//counts this node and all its child nodes
		public int node_count()
			{
			  // Counts this node itself, so a leaf returns 1.
			  int Result=1;//current node
			   foreach (node nl in this.node_list)
				{
					int cnt = nl.node_count();
					Result = Result + cnt;
				}
			  return Result;
			}
        //read all nodes into datastructure
		//Not a single nodes are left out in this datastructure, and this is mostly xml as datastructure
		//with added attributes and node types
        public void read_nodes (XmlReader rdr)
            {	//type as datastructure mirror of xml elements
                // Consumes reader input up to this element's end tag. Each recursive call returns
                // after its own EndElement, which keeps nesting aligned.
                while (rdr.Read())
                    {
                    if (rdr.NodeType == XmlNodeType.Element)
                        {
                        // Unrecognised elements are skipped, but their children are still read
                        // into the current node.
                        if (rdr.Name == "protocol")
                            {
                            node p = new node(node_type.protocol);
                            this.add_node(p);
                            // Must be read before read_attributes. MoveToNextAttribute moves the
                            // reader onto an attribute, and IsEmptyElement is then false.
                            bool isempty = rdr.IsEmptyElement;
                            p.read_attributes (rdr);
                            if (!isempty)
							  p.read_nodes(rdr);
                            }
                          else if (rdr.Name == "assay_run") {
                            // Attributes of assay_run are not read, and write_node does not write
                            // any for it either.
                            node ar = new node(node_type.assay_run);
                            this.add_node (ar);
                            // IsEmptyElement is checked here before any attribute move, so it is
                            // still valid.
                            if (!rdr.IsEmptyElement)
								ar.read_nodes(rdr);
                          }
                      else if (rdr.Name == "call") {
                        // Leaf elements from here on: any child content is not nested under them.
                        node cl = new node(node_type.call);
                        this.add_node(cl);
                        cl.read_attributes(rdr);
                        } 
                      else if (rdr.Name == "label") {
                        node l = new node(node_type.label);
                        this.add_node(l);
                        l.read_attributes(rdr);
                        }
                      else if (rdr.Name == "temperature_block") {
                        node tb = new node(node_type.temperature_block);
                        this.add_node (tb);
                        tb.read_attributes(rdr);
                        }
                      else if (rdr.Name == "goto") {
                        node gt = new node(node_type.goto_block);
                        this.add_node(gt);
                        gt.read_attributes(rdr);
                        }
                      else if (rdr.Name == "seal") {
                        node s = new node(node_type.seal);
                        this.add_node(s);
                        s.read_attributes(rdr);
                        }
                      else if (rdr.Name == "test") {
                        node t = new node(node_type.test_node);
                        this.add_node(t);
                        t.read_attributes(rdr);
                        }
					  else if (rdr.Name == "return") {
                        // Attributes of return are not read, so round-tripping drops them.
                        node r = new node(node_type.return_node);
                        this.add_node(r);
                        }
						
                      }// if started element
                  else if(rdr.NodeType == XmlNodeType.EndElement) {
                     //node disappears
                     return;
				  }
                }//while read something
            }//procted read_nodes
	    
        public void read_assay_from_string (string xml_string)
            {
            //converts from normal TextReader to a nonconformatnt XmlReader
            //that allows incomplete xml sections, which we need for the GUI
            StringReader xmlstringrdr = new StringReader(xml_string);
            XmlReaderSettings settings = new XmlReaderSettings();
            // Fragment conformance accepts input without a single root, such as partial sections
            // edited in the GUI.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            XmlReader rdr = XmlReader.Create(xmlstringrdr, settings);
            
            //have to process file manually
                while (rdr.Read())
                    {
                    // Every assay element found is merged into this same node.
                    if (rdr.NodeType == XmlNodeType.Element && rdr.Name == "assay")
                        {
                        this.read_attributes(rdr);
                        this.read_nodes(rdr);
                        }
                    }
            }
            
            
        //write all attributes into xml stream
        public void write_attributes (XmlWriter wrt)
            {
            foreach(attribute a in this.attribute_list)
                wrt.WriteAttributeString(a.name, a.value);
            }
        
        //write all nodes into xml stream
        public void write_nodes (XmlWriter wrt)
            {
             foreach(node n in this.node_list)
                n.write_node(wrt);
            }

        //write single nodes into xml stream
        private void write_node (XmlWriter wrt)
			{ //type based on datastructure and add as element
              // Unknown types write nothing, so their subtree is lost on save.
              if (this.type == node_type.protocol)
                  {
                  wrt.WriteStartElement("protocol");
                  this.write_attributes(wrt);
                  this.write_nodes(wrt);
                  wrt.WriteEndElement();
                  }
              else if (this.type == node_type.assay_run) {
                  wrt.WriteStartElement("assay_run");
                  this.write_nodes (wrt);
                  wrt.WriteEndElement();
                  }
              else if (this.type == node_type.call) {
                  wrt.WriteStartElement("call");
                  this.write_attributes(wrt);
                  wrt.WriteEndElement();
                  }
              else if (this.type == node_type.label) {
                  wrt.WriteStartElement("label");
                  this.write_attributes(wrt);
                  wrt.WriteEndElement();
                  }
              else if (this.type == node_type.temperature_block) {
                  wrt.WriteStartElement("temperature_block");
                  this.write_attributes(wrt);
                  wrt.WriteEndElement();
                  }
              else if (this.type == node_type.goto_block) {
                  wrt.WriteStartElement("goto");
                  this.write_attributes(wrt);
                  wrt.WriteEndElement();
                  }
              else if (this.type == node_type.seal) {
                  wrt.WriteStartElement("seal");
                  this.write_attributes(wrt);
                  wrt.WriteEndElement();
                  }
              else if (this.type == node_type.test_node) {
                  wrt.WriteStartElement("test");
                  this.write_attributes(wrt);
                  wrt.WriteEndElement();
                  }
              else if (this.type == node_type.return_node) {
                  wrt.WriteStartElement("return");
                  this.write_attributes(wrt);
                  wrt.WriteEndElement();
                  }
            } // write_node

        //write structure in memory and return string in xml format
        public void write_assay_to_string (ref string xml_string)
			{ //new style writer
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "    ";
			StringBuilder xmlsb = new StringBuilder();
			
			XmlWriter writer = XmlWriter.Create(xmlsb, settings);
			// Anything other than an assay root produces an empty result string.
			if (type == node_type.assay) {//should be!
			  writer.WriteStartDocument();
			  writer.WriteStartElement("assay");//top of xml
			  this.write_attributes(writer);
			  write_nodes(writer);//write rest of structure
			  writer.WriteEndElement();
			  writer.WriteEndDocument();
			  			 
			  }
            // Close flushes the writer. Reading the builder before this could give incomplete XML.
            writer.Close();
            xml_string = xmlsb.ToString();
			}// write_assay_to_string
        
        //read xml file and convert it to structure
        public void read_assay_from_file (string xml_file_name)
            {
				  // Any exception, including malformed XML, is swallowed. Nodes read before the
				  // error stay in the tree.
				  try {   
            		using (XmlTextReader rdr = new XmlTextReader(xml_file_name)) {
            		// With no resolver, external DTDs and entities are not fetched.
            		rdr.XmlResolver = null;
            		while (rdr.Read())
                    	{
                		if (rdr.NodeType == XmlNodeType.Element
                    	    && rdr.Name == "assay")
                        	{
                            this.read_attributes(rdr);
                            this.read_nodes (rdr);
                            }
                    	}   
            		}
                } catch {
                return;//missing file, ignore
                } 
            }//read_assay_from_file
            
        /// <summary>
        /// Seconds added for each protocol download.
        /// </summary>
        static int protocol_download_time = 60;//all instruments download protocols 
    	/// <returns>Recursive total assay time in seconds summed up per node type</returns>
		public double protocol_assay_time (node assay_node, int n_chips)
				{
				// Uses this node's "protocol" attribute. Only protocols that are direct children
				// of assay_node are searched.
				string pr_name = this.get_attribute("protocol");
				double total = 0;
				foreach(node nl in assay_node.node_list) {
			        // Every protocol with a matching name is summed, so duplicate names add up.
			        if (nl.type == node_type.protocol && nl.get_attribute("protocol_name") == pr_name) {
				        foreach (node pn in nl.node_list) {
							total += pn.node_assay_time(assay_node, n_chips);
						}
			        }
			    }
				return total;
				} // protocol_assay_time

    	/// <returns>Recursive total assay time in seconds summed up per node type</returns>
		public double test_assay_time (node assay_node, int n_chips)
				{
				string add_pr_name = this.get_attribute("additional_cycles_protocol");
			    string meas_pr_name = this.get_attribute("measurement_protocol");
			    // Throws if the attribute is missing or not an integer.
			    int a_cyc = Convert.ToInt32(this.get_attribute("additional_cycles")); 
				double total_add = 0;
				double total_meas = 0;
				foreach(node nl in assay_node.node_list) {
			        if (nl.type == node_type.protocol && nl.get_attribute("protocol_name") == add_pr_name) {
				        foreach (node pn in nl.node_list) {
							total_add += pn.node_assay_time(assay_node, n_chips);
						}
			        }//find additional cycles protocol
					if (nl.type == node_type.protocol && nl.get_attribute("protocol_name") == meas_pr_name) {
				        foreach (node pn in nl.node_list) {
							total_meas += pn.node_assay_time(assay_node, n_chips);
						}
			        }
			    }
			    
				// Example: an additional protocol of 100 s run 3 times gives 300 s.
				total_add = total_add * a_cyc;//additonal cycle callup with multiple additional cycles
				//add downloadtimes, we assume during testing one protocol at the time
				return 2*protocol_download_time + total_add + total_meas;
				} // test_assay_time
				
    	/// <returns>Recursive sum of assay time in seconds excluding one testrun
		/// (aka all additional cycles)</returns>
		public double test_assay_time_additional (node assay_node, int n_chips)
				{
				string add_pr_name = this.get_attribute("additional_cycles_protocol");
			    string meas_pr_name = this.get_attribute("measurement_protocol");
			    int a_cyc = Convert.ToInt32(this.get_attribute("additional_cycles")); 
				double total_add = 0;
				double total_meas = 0;
				foreach(node nl in assay_node.node_list) {
			        if (nl.type == node_type.protocol && nl.get_attribute("protocol_name") == add_pr_name) {
				        foreach (node pn in nl.node_list) {
							total_add += pn.node_assay_time(assay_node, n_chips);
						}
			        }//find additional cycles protocol
					if (nl.type == node_type.protocol && nl.get_attribute("protocol_name") == meas_pr_name) {
				        foreach (node pn in nl.node_list) {
							total_meas += pn.node_assay_time(assay_node, n_chips);
						}
			        }
			    }
			    
				total_add = total_add * a_cyc;//additonal cycle callup with multiple additional cycles
				//call and add downloadtimes, we assume during testing one protocol at the time
				return 2 * protocol_download_time + total_add + total_meas;
				} // test_assay_time_additional				
				
		/// <summary>Recursive helper function. Sums up time needed to execute all child nodes in assay_node.depending on nodetype</summary>
    	/// <param name="assay_node">The assay node holding the protocols.</param>
   		/// <param name="n_chips">The number of chips.</param>
    	/// <returns>Recursive total assay time in seconds summed up per node type</returns>			
	    public double node_assay_time (node assay_node, int n_chips)
				{
				double total = 0;
				
				// Each seal adds 30 s per chip. Example: 4 chips add 120 s.
				if (type == node_type.seal)
					total = total + 30 * n_chips;
			
				if (type == node_type.call) {//find protocol and all its nodes
					double pr_sum = protocol_assay_time(assay_node, n_chips);
					double cnt = Convert.ToInt32(this.get_attribute("cycle_count"));
					total = total + cnt * pr_sum;
					//don't forget extra download time
					total = total + protocol_download_time;
					}
				// Other node types contribute 0 s.
				if (type == node_type.test_node) {
				    double test_sum = 0;
					test_sum = test_assay_time(assay_node, n_chips);
				    total = total + test_sum;					
				    }
				return total;
				}// node_assay_time

		public void remove_node (node n)
			{
			
			// Removes only the first reference-equal match found depth-first, then returns at
			// once. Returning immediately keeps the list from being modified while it is still
			// being enumerated.
			foreach (node nl in node_list) {
				if (nl == n) {
  					node_list.Remove(n);
  					return;
					}
				else
					nl.remove_node(n);
				}//foreach nl
			}//remove_node
					
        }// class node

}// namespace measure
