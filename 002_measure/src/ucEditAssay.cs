/*
 * Edits one assay record. The header text boxes are bound to a db.assayRow, and the assay's steps
 * are held in a node tree, assay_tree, which is shown in a TreeView whose TreeNode.Tag points at
 * the matching node. setup must run before the control is shown: it resets assay_tree, parses the
 * row's xml_data into it and rebuilds the view. Tree edits change the TreeView and the node lists
 * together, so the serialised order matches what the user sees. save_Click serialises the tree,
 * runs the nested node_count checks, then inserts, updates or deletes the row through
 * main_form1.assay_obj and returns to the manager control.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using measure.user_controls;
using System.ComponentModel;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// UCEditAssay is the UserControl class for the assay editing. 
    /// </summary>
    public class ucEditAssay : UserControl
    {
        /// <summary>
        /// 'Parent' window.
        /// </summary>
        private ucAssayManager assay_form;

        /// <summary>
        /// Node used with cut/paste operations.
        /// </summary>
        private static  TreeNode copy_buffer = null;

        /// <summary>
        /// The root of the whole assay tree. Always a assay node.
        /// </summary>
        private node assay_tree;

        /// <summary>
        /// The assay being edited.
        /// </summary>
        private db.assayRow row;
        
        /// <summary>
        /// The action associated with this instance, e.g. add or delete.
        /// </summary>
        private ucAssayManager.AssayAction action;

        /// <summary>
        /// Supplies assay_obj, through which save_Click inserts, updates or deletes the row.
        /// </summary>
        private main_form main_form1;

        /// <summary>
        /// Step editor panels, created once in the constructor and placed over the tree. Each stays
        /// hidden until edit_node shows the one that matches the chosen node's type.
        /// </summary>
        private ucEditAssayLabel eal;
        private ucEditAssayTemperature eat;
        private ucEditAssayGoto eag;
        private ucEditAssayCall eac;
        private ucEditAssayProtocol eap;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_main_form">Main window ('base window')</param>
        /// <param name="p_assay_form">'Parent' window</param>
        public ucEditAssay(main_form p_main_form, ucAssayManager p_assay_form)
        {
            // InitializeComponent must run first, because every control touched below is created
            // there.
            InitializeComponent();
            main_form1 = p_main_form;
            assay_form = p_assay_form;

            // Localised captions replace the designer's English defaults.
            titleLabel.Text = LanguageResource.GetString("assay_editor").ToUpper();
            lblAssayCode.Text = LanguageResource.GetString("assay_code");
            lblAssayDescription.Text = LanguageResource.GetString("assay_description");
            lblAssayName.Text = LanguageResource.GetString("assay_name");
            lblCreatedDate.Text = LanguageResource.GetString("created_date");
            lblLastUpdatedDate.Text = LanguageResource.GetString("updated_date");
            lblLastUpdatedBy.Text = LanguageResource.GetString("updated_by");
            lblCreatedDate.Text = LanguageResource.GetString("created_date");

            ucOkCancel1.buttonCancel.Text = LanguageResource.GetString("cancel");
            ucOkCancel1.buttonOk.Text = LanguageResource.GetString("save");

            loadToFileButton.Text = LanguageResource.GetString("load");
            saveToFileButton.Text = LanguageResource.GetString("save");

            // The OK/Cancel control raises parameterless events, so these lambdas forward them to
            // the click handlers with null arguments. Neither handler reads its arguments.
            ucOkCancel1.okClicked += () => save_Click(null, null);
            ucOkCancel1.cancelClicked += () => cancel_Click(null, null);

            // Menu items are addressed by position, so these indexes depend on the item order set
            // in InitializeComponent. For example, root_menu item 0 is the Add submenu, and
            // deleteToolStripMenuItem holds the assay-run and protocol entries.
            root_menu.Items[0].Text = LanguageResource.GetString("menu_root_add");
            deleteToolStripMenuItem.DropDownItems[0].Text = LanguageResource.GetString("menu_root_add_assay_run");
            deleteToolStripMenuItem.DropDownItems[1].Text = LanguageResource.GetString("menu_root_add_protocol");

            child_menu.Items[0].Text = LanguageResource.GetString("menu_child_edit");
            child_menu.Items[1].Text = LanguageResource.GetString("menu_child_delete");

            assay_run_menu.Items[0].Text = LanguageResource.GetString("menu_assay_run_add");
            assay_run_menu.Items[1].Text = LanguageResource.GetString("menu_assay_run_delete");
            addToolStripMenuItem.DropDownItems[0].Text= LanguageResource.GetString("menu_assay_run_add_call");
            addToolStripMenuItem.DropDownItems[1].Text = LanguageResource.GetString("menu_assay_run_add_seal");

            protocol_menu.Items[0].Text = LanguageResource.GetString("menu_protocol_add");
            protocol_menu.Items[1].Text = LanguageResource.GetString("menu_protocol_edit");
            protocol_menu.Items[2].Text = LanguageResource.GetString("menu_protocol_delete");

            addGotoToolStripMenuItem.DropDownItems[0].Text = LanguageResource.GetString("menu_protocol_add_goto");
            addGotoToolStripMenuItem.DropDownItems[1].Text = LanguageResource.GetString("menu_root_add_label");
            addGotoToolStripMenuItem.DropDownItems[2].Text = LanguageResource.GetString("menu_protocol_add_temperature");
            // setup replaces this root again. This instance only ensures assay_tree is non-null
            // before setup runs.
            assay_tree = new node(node.node_type.assay);
            // Each panel sits at the tree's location, so when it is shown and brought to front it
            // covers the tree.
            eal = new ucEditAssayLabel();
            eal.Location = tree.Location;
            eal.Hide();
            Controls.Add(eal);

            eat = new ucEditAssayTemperature();
            eat.Location = tree.Location;
            eat.Hide();
            Controls.Add(eat);

            eag = new ucEditAssayGoto();
            eag.Location = tree.Location;
            eag.Hide();
            Controls.Add(eag);

            eac = new ucEditAssayCall();
            eac.Location = tree.Location;
            eac.Hide();
            Controls.Add(eac);

            eap = new ucEditAssayProtocol();
            eap.Location = tree.Location;
            eap.Hide();
            Controls.Add(eap);

        }

        /// <summary>
        /// Setup editor contents using the given assay row and action.
        /// </summary>
        /// <param name="p_row">Assay to be edited</param>
        /// <param name="p_action">Action for editing</param>
        public void setup(db.assayRow p_row, ucAssayManager.AssayAction p_action)
        {
            // Order matters here. For an add, the row is blanked before fill_form_fields copies it
            // into the text boxes. assay_tree is a new root, so each setup starts from an empty
            // assay rather than the one left by the previous edit.
            row = p_row;
            action = p_action;
            assay_tree = new node(node.node_type.assay);
            // Delete mode relabels OK, makes the fields read-only and disables the tree. Any other
            // action restores the editable state, which an earlier delete on this same instance
            // may have changed.
            if (action == ucAssayManager.AssayAction.delete_assay)
            {
                ucOkCancel1.buttonOk.Text = LanguageResource.GetString("delete");
                DisableInputFields(true);
            }
            else
            {
                ucOkCancel1.buttonOk.Text = LanguageResource.GetString("save");
                DisableInputFields(false);
            }
            if (action == ucAssayManager.AssayAction.add_assay)
            {
                make_empty_assay(row);
            }
            fill_form_fields();

            read_xml_tree();
            update_tree();
        }

        /// <summary>
        /// Gives a new row empty text fields, stamps both dates with the current time and records
        /// the current user, so fill_form_fields has values to show. save_Click later rejects an
        /// empty code or name.
        /// </summary>
        private void make_empty_assay(db.assayRow row)
        {
            row.assay_id = "";
            row.name = "";
            row.description = "";
            row.created_date = DateTime.Now;
            row.updated_date = DateTime.Now;
            row.updated_by = UserCredentials.userName.ToString();
        }
        /// <summary>
        /// A null xml_data column is parsed as an empty string. Any parsing exception is reported
        /// and swallowed, leaving assay_tree in whatever state the parser reached, and the editor
        /// stays open.
        /// </summary>
        private void read_xml_tree()
        {
            string xml = "";
            if (!row.Isxml_dataNull())
            {
                xml = row.xml_data;
            }
            try
            {
                assay_tree.read_assay_from_string(xml);
            }
            catch
            {
                MessageBox.Show(assay_form, LanguageResource.GetString("error_assay_load"));
            }
        }
        /// <summary>
        /// Dates are formatted with the current UI culture. save_Click parses assay_created back
        /// with the same culture, so both sides must keep using it.
        /// </summary>
        private void fill_form_fields()
        {
            assay_code.Text = row.assay_id;
            assay_name.Text = row.name;
            assay_description.Text = row.description;
            assay_created.Text = row.created_date.ToString(Thread.CurrentThread.CurrentUICulture);
            last_updated.Text = row.updated_date.ToString(Thread.CurrentThread.CurrentUICulture);
            last_updated_by.Text = row.updated_by;
        }
        /// <summary>
        /// Copies super_n's children into tn depth-first in node_list order. Each new TreeNode is
        /// tagged with its node, which every other handler casts back from Tag.
        /// </summary>
        private void update_tree_nodes(TreeNode tn, node super_n)
        {

            foreach (node n in super_n.node_list)
            {
                TreeNode new_tn = tn.Nodes.Add(n.get_type_string());
                new_tn.Tag = n;

                update_tree_nodes(new_tn, n);
            }
        }
        /// <summary>
        /// Update all UI elements belonging to the assay presentation.
        /// </summary>
        private void update_tree()
        {
            // Clearing removes the designer's placeholder "assay" node. Afterwards the first
            // TreeView root carries assay_tree as its Tag, which assay_check_ok reads as the head
            // node.
            tree.Nodes.Clear();
            TreeNode tn = new TreeNode();
            if (assay_tree != null)
                tn = tree.Nodes.Add(assay_tree.get_type_string());

            tn.Tag = assay_tree;

            foreach (node n in assay_tree.node_list)
            {
                TreeNode new_tn = tn.Nodes.Add(n.get_type_string());
                new_tn.Tag = n;

                update_tree_nodes(new_tn, n);
            }
            tree.ExpandAll();
        }

        /// <summary>
        /// Appends the Tag node of each direct child of tree to n's list, one level deep.
        /// </summary>
        private void add_nodes(TreeNode tree, node n)
        {
            node node2;
            foreach (TreeNode t in tree.Nodes)
            {
                node2 = (node)t.Tag;
                n.add_node(node2);
            }
        }
        /// <summary>
        /// Counts nodes by walking the TreeView tags from the root and passes the root's node so
        /// call nodes can look up the protocols they name. The three checks run in order and
        /// &amp;&amp; stops at the first failure, so a later check's message only appears when the
        /// earlier checks pass.
        /// </summary>
        private bool assay_check_ok()
        {
            node_count nc = new node_count();
            if(tree.Nodes.Count > 0)
            {
                node head = (node)tree.Nodes[0].Tag;
                nc.count_nodes(tree.Nodes,head);
            }
            return nc.warnings_ok(assay_form,tree.Nodes) && nc.realtime_assay_check(tree.Nodes, assay_form) && nc.protocol_measure_call_check(tree.Nodes, assay_form);
        }

        /// <summary>
        /// Save data input from UI to corresponding assay row and then save all 
        /// data as needed.
        /// </summary>
        private void save_Click(object sender, EventArgs e)
        {
            // The tree is serialised before validation. However, row.xml_data is assigned only
            // after the mandatory-field and structure checks pass, so a rejected save leaves the
            // row unchanged.
            string xml = "";
            if (action == ucAssayManager.AssayAction.add_assay ||
                action == ucAssayManager.AssayAction.edit_assay)
            {
                assay_tree.write_assay_to_string(ref xml);
                // Code and name must both be non-empty; the description may be blank.
                if (assay_code.Text.Length < 1 || assay_name.Text.Length < 1)
                {
                    MessageBox.Show(this.Parent, LanguageResource.GetString("error_mandatory_fields_missing"));
                    return;
                }
                if(!assay_check_ok())
                    return;
                try
                {
                    row.xml_data = xml;
                    row.assay_id = assay_code.Text;
                    row.name = assay_name.Text;
                    row.description = assay_description.Text;
                    // Parsing the created date back from the text box keeps an existing row's
                    // creation time, to the precision the text shows. For a new assay the value is
                    // then overwritten with the current time. A parse failure lands in the catch
                    // below and aborts the save with the editor still open.
                    row.created_date = DateTime.Parse(assay_created.Text, Thread.CurrentThread.CurrentUICulture);
                    if (action == ucAssayManager.AssayAction.add_assay)
                        row.created_date = DateTime.Now;
                    row.updated_date = DateTime.Now;
                    row.updated_by = UserCredentials.userName.ToString();
                }
                catch (Exception ex)
                {
                    LanguageResource.GetString("exception");
                    ex.ToString();
                    MessageBox.Show(assay_form, ex.Message);
                    return;
                }


                // A new row is inserted first and then also goes through update_assay_row below.
                // If the insert fails, update_rows is called and the method returns with the
                // editor still shown.
                if ((action == ucAssayManager.AssayAction.add_assay) &&
                    (main_form1.assay_obj.add_assay(row) != assay.error.ok))
                {
                    MessageBox.Show(assay_form, "assay record insert failed");
                    main_form1.assay_obj.update_rows();
                    return;
                }
                // An update failure is only reported. Control then continues to refresh the list
                // and returns to the manager.
                if (main_form1.assay_obj.update_assay_row(row) != assay.error.ok)
                    MessageBox.Show(assay_form, "assay record update failed");
            }
            // Only a Yes answer deletes. If update_db throws, RejectChanges undoes the row's
            // pending deletion and the editor stays open. A No answer falls through to the refresh
            // and returns to the manager without deleting.
            if (action == ucAssayManager.AssayAction.delete_assay)
            {

                // Catched errors:
                // 1) If an assay tray_run uses a certain assay, it will not be possible to delete
                try
                {
                    if (MessageBox.Show(this.Parent, LanguageResource.GetString("delete_assay_question"),
                                LanguageResource.GetString("question"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            row.Delete();                            
                            main_form1.assay_obj.update_db();
                        }
                        catch
                        {
                            row.RejectChanges();
                            MessageBox.Show(this.Parent, LanguageResource.GetString("delete_assay_error"));
                            return;
                        }                        
                    }
                }
                catch (System.Data.ConstraintException ce)
                {
                    MessageBox.Show(this.Parent, ce.Message);
                    return;
                }                                                
            } 
            // Reached after a successful save or delete, or after a declined delete. The manager's
            // table and list are refreshed before it is shown again.
            assay_form.RefreshAssayTable();
            assay_form.fill_assay_listbox();
            
            this.Hide();
            assay_form.Show();
        }
        

        /// <summary>
        /// Cancel adding a new assay.
        /// </summary>
        private void cancel_Click(object sender, EventArgs e)
        {
            // Nothing is written back. Text box values only reach the row in save_Click, and
            // assay_tree is rebuilt on the next setup.
            this.Hide();
            assay_form.Show();
        }

        /// <summary>
        /// Display context menu for the tree control.
        /// </summary>
        /// <param name="sender">TreeView.</param>
        /// <param name="e">TreeNodeMouseClickEventArgs.</param>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            // The node is selected first so that the menu handlers, which all act on
            // tree.SelectedNode, target the clicked node. The menu is chosen from the Tag's type;
            // every type other than assay, assay_run and protocol gets child_menu.
            if (e.Button == MouseButtons.Right)
            {
                // Select the clicked node
                tree.SelectedNode = e.Node;

                TreeView tv = (TreeView)sender;
                TreeNode clickedTreeNode = e.Node;
                if (clickedTreeNode != null)
                {
                    node n = (node)clickedTreeNode.Tag;
                    if (n.type == node.node_type.assay)
                        tree.ContextMenuStrip = root_menu;
                    else if (n.type == node.node_type.assay_run)
                        tree.ContextMenuStrip = assay_run_menu;
                    else if (n.type == node.node_type.protocol)
                        tree.ContextMenuStrip = protocol_menu;
                    else
                        tree.ContextMenuStrip = child_menu;
                }
            }
        }

        /// <summary>
        /// Add assay run node to tree.
        /// </summary>
        private void add_assay_run_Click(object sender, EventArgs e)
        {
            // The new run is appended to assay_tree's own list and shown under tree.TopNode,
            // whichever node is selected. The check only requires that some node is selected.
            if (tree.SelectedNode != null)
            {
                node n = new node(node.node_type.assay_run);
                assay_tree.add_node(n);
                tree.TopNode.Nodes.Add(n.get_type_string()).Tag = n;
            }
        }
        /// <summary>
        /// Add protocol node to tree.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void add_protocol_Click(object sender, EventArgs e)
        {
            // Same pattern as add_assay_run_Click, for a protocol node.
            if (tree.SelectedNode != null)
            {
                node n = new node(node.node_type.protocol);
                assay_tree.add_node(n);
                tree.TopNode.Nodes.Add(n.get_type_string()).Tag = n;
            }
        }
        /// <summary>
        /// Removes the selected node from assay_tree and from the view, keeping a TreeNode clone in
        /// copy_buffer so it can be pasted later. The clone still tags the removed node objects;
        /// every paste path calls clone_node to give the pasted copy its own nodes.
        /// </summary>
        private void cut_Click(object sender, EventArgs e)
        {

            TreeNode n = tree.SelectedNode;
            TreeNode p = tree.TopNode;
            if (n != null)
            {
                node nd = (node)n.Tag;
                assay_tree.remove_node(nd);
                copy_buffer = (TreeNode)n.Clone();
                n.Remove();
            }
        }
        /// <summary>
        /// Appends a new node of the given type to the selected node's list and adds a matching
        /// TreeNode as the last child, keeping both structures in the same order. Nothing happens
        /// when no node is selected.
        /// </summary>
        private void add_child_node(node.node_type type)
        {
            TreeNode n = tree.SelectedNode;
            if (n != null)
            {
                node nd = new node(type);
                ((node)n.Tag).add_node(nd);
                n.Nodes.Add(nd.get_type_string()).Tag = nd;
            }
        }
        /// <summary>
        /// These menu handlers each add one step type under the selected node via add_child_node.
        /// </summary>
        private void add_label_Click(object sender, EventArgs e)
        {
            add_child_node(node.node_type.label);
        }
        private void add_temperature_Click(object sender, EventArgs e)
        {
            add_child_node(node.node_type.temperature_block);
        }
        private void add_test_Click(object sender, EventArgs e)
        {
            add_child_node(node.node_type.test_node);
        }
        private void add_call_Click(object sender, EventArgs e)
        {
            add_child_node(node.node_type.call);
        }
        private void add_seal_Click(object sender, EventArgs e)
        {
            add_child_node(node.node_type.seal);
        }
        private void add_goto_Click(object sender, EventArgs e)
        {
            add_child_node(node.node_type.goto_block);
        }
        private void add_return_Click(object sender, EventArgs e)
        {
            add_child_node(node.node_type.return_node);
        }



        /// <summary>
        /// Buffers the subtree only when its node_count() is below max_node. For example, a count
        /// of 100 or more clears copy_buffer, so a later paste does nothing. The buffered clone
        /// shares node objects with the source until a paste runs clone_node on its own clone.
        /// </summary>
        private void copy_node_Click(object sender, EventArgs e)
        {
            TreeNode source_tn = tree.SelectedNode;

            if (source_tn != null)
            {
                int nodes_in_tree = ((node)source_tn.Tag).node_count();
                int max_node = 100;
                if (nodes_in_tree < max_node)
                {
                    copy_buffer = (TreeNode)source_tn.Clone();
                }
                else
                {
                    copy_buffer = null;
                }
            }
        }

        /// <summary>
        /// TreeNode.Clone copies Tag by reference, so each Tag is swapped for a node copy holding
        /// the copies of its children; without this a pasted step would share its node with the
        /// original and editing one would change both.
        /// </summary>
        private void clone_node(TreeNode tn)
        {
            node n = (node)tn.Tag;
            node clone = n.copy();

            tn.Tag = clone;
            // Children are handled depth-first: each child's new node is appended to
            // clone.node_list in TreeNode order, so the copy keeps the displayed order.
            foreach (TreeNode tn_child in tn.Nodes)
            {
                clone_node(tn_child);
                clone.node_list.Add((node)tn_child.Tag);
            }
        }

        /// <summary>
        /// With a selection, the paste goes under the selected node; with none, it falls back to
        /// the TreeView roots and assay_tree. The buffer is cloned again on each paste and its tags
        /// copied, so one buffer can be pasted repeatedly with independent nodes each time.
        /// </summary>
        private void assay_run_paste_Click(object sender, EventArgs e)
        {

            TreeNode n = tree.SelectedNode;
            TreeNodeCollection col_tn = tree.Nodes;
            node nd = assay_tree;
            if (n != null)
            {
                col_tn = n.Nodes;
                nd = (node)n.Tag;
            }

            if (copy_buffer != null)
            {
                TreeNode new_tn = (TreeNode)copy_buffer.Clone();
                clone_node(new_tn);

                col_tn.Add(new_tn);
                nd.add_node((node)new_tn.Tag);
            }
        }




        /// <summary>
        /// Same steps as assay_run_paste_Click, used by the protocol menu's Paste item.
        /// </summary>
        private void protocol_paste_Click(object sender, EventArgs e)
        {

            TreeNode n = tree.SelectedNode;
            TreeNodeCollection col_tn = tree.Nodes;
            node nd = assay_tree;
            if (n != null)
            {
                col_tn = n.Nodes;
                nd = (node)n.Tag;
            }

            if (copy_buffer != null)
            {
                TreeNode new_tn = (TreeNode)copy_buffer.Clone();
                clone_node(new_tn);

                col_tn.Add(new_tn);
                nd.add_node((node)new_tn.Tag);
            }
        }

        /// <summary>
        /// Requires a non-null n. Unlike the menu paste handlers, it has no fallback when nothing
        /// is selected.
        /// </summary>
        private void paste_as_last_child(TreeNode n)
        {
            if (copy_buffer != null)
            {
                TreeNode new_tn = (TreeNode)copy_buffer.Clone();
                clone_node(new_tn);

                n.Nodes.Add(new_tn);
                ((node)n.Tag).add_node((node)new_tn.Tag);
            }
        }

        private void assay_paste_Click(object sender, EventArgs e)
        {
            paste_as_last_child(tree.SelectedNode);
        }

        /// <summary>
        /// Inserts the pasted copy before the selected node, at the same index in both the TreeView
        /// and the parent's node_list. For example, selecting the third child (index 2) puts the
        /// copy at 2 and shifts the selected node to 3. This relies on both lists sharing order and
        /// on the selection having a parent.
        /// </summary>
        private void child_insert_Click(object sender, EventArgs e)
        {
            if (copy_buffer != null)
            {
                TreeNode inserted_child = tree.SelectedNode;
                TreeNode parent = inserted_child.Parent;
                int index = parent.Nodes.IndexOf(inserted_child);
                TreeNode new_child = (TreeNode)copy_buffer.Clone();

                clone_node(new_child);
                parent.Nodes.Insert(index, new_child);
                ((node)parent.Tag).node_list.Insert(index, (node)new_child.Tag);
            }
        }

        /// <summary>
        /// Initialises the panel for the node's type from the TreeNode and brings it in front of
        /// the tree. Other types, such as assay_run or seal, open nothing.
        /// </summary>
        private void edit_node(TreeNode tn)
        {
            if (tn == null)
                return;
            node n = (node)tn.Tag;
            if (n.type == node.node_type.temperature_block)
            {
                eat.init(tn);
                eat.Show();
                // Called after init and Show, so it acts on the values just loaded from the node.
                eat.update_seal_time_visible();
                eat.BringToFront();
            }
            if (n.type == node.node_type.label)
            {
                eal.init(tn);
                eal.Show();
                eal.BringToFront();
            }
            if (n.type == node.node_type.goto_block)
            {
                eag.init(tn);
                eag.Show();
                eag.BringToFront();
            }
            if (n.type == node.node_type.call)
            {
                eac.init(tn);
                eac.Show();
                eac.BringToFront();
            }
            if (n.type == node.node_type.protocol)
            {
                eap.init(tn);
                eap.Show();
                eap.BringToFront();
            }


        }

        private void child_edit_Click(object sender, EventArgs e)
        {
            TreeNode tn = tree.SelectedNode;
            edit_node(tn);
        }

        /// <summary>
        /// Handle double click on tree node by editing the node.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">TreeNodeMouseClickEventArgs.</param>
        private void tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode tn = tree.SelectedNode;
            edit_node(tn);
        }
        /// <summary>
        /// Enable/disable user input.
        /// </summary>
        /// <param name="blnEnable">Boolean for enabling/disabling.</param>
        private void DisableInputFields(bool blnEnable)
        {
            // A true argument locks the header fields and disables the whole tree, so no context
            // menu or step editor can be opened in delete mode.
            assay_code.ReadOnly = blnEnable;
            assay_name.ReadOnly = blnEnable;
            assay_description.ReadOnly = blnEnable;
            tree.Enabled = !blnEnable;
        }

        

        /// <summary>
        /// Only accept digits in assay code.
        /// </summary>
        private void assay_code_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Characters 48 to 57 are '0' to '9', and 8 is backspace; any other key is marked
            // handled and never reaches the box. With MaxLength 2, typing yields at most two
            // digits, such as "07".
            if ((e.KeyChar < 48) || (e.KeyChar > 57))
            {
                if (e.KeyChar != 8)
                    e.Handled = true;
            }
        }
        private void assay_name_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts digits (48–57), upper-case letters (65–90), lower-case letters (97–122),
            // backspace (8) and space (32). For example, '-' (45) is suppressed.
            if ((e.KeyChar < 48) || (e.KeyChar > 57))
            {
                if ((e.KeyChar < 65) || (e.KeyChar > 90))
                {
                    if ((e.KeyChar < 97) || (e.KeyChar > 122))
                    {
                        if (e.KeyChar != 8 && e.KeyChar != 32)
                            e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the node with its previous sibling in both the TreeView and the parent node's
        /// node_list, using the TreeView index for both, so the two must share order. For example,
        /// index 2 moves to 1. Root nodes and a first child (index 0) stay put. Reselecting keeps
        /// the moved node selected for repeated clicks.
        /// </summary>
        private void move_node_up(TreeNode tn)
        {
            if (tn != null)
            {
                TreeNode parent = tn.Parent;
                node parent_node = parent != null ? (node)parent.Tag : null;
                node n = (node)tn.Tag;
                if (parent != null)
                {
                    int index = parent.Nodes.IndexOf(tn);
                    if (index > 0)
                    {
                        parent.Nodes.RemoveAt(index);
                        parent.Nodes.Insert(index - 1, tn);
                        tree.SelectedNode = tn;

                        parent_node.node_list.RemoveAt(index);
                        parent_node.node_list.Insert(index - 1, n);
                    }

                }

            }

        }

        private void up_Click(object sender, EventArgs e)
        {
            TreeNode tn = tree.SelectedNode;
            move_node_up(tn);
        }

        /// <summary>
        /// Mirror of move_node_up. A last child (index Count - 1) stays put; with three children,
        /// index 1 moves to 2.
        /// </summary>
        private void move_node_down(TreeNode tn)
        {
            if (tn != null)
            {
                TreeNode parent = tn.Parent;
                node parent_node = parent != null ? (node)parent.Tag : null;
                node n = (node)tn.Tag;
                if (parent != null)
                {
                    int index = parent.Nodes.IndexOf(tn);
                    if (index < parent.Nodes.Count - 1)
                    {
                        parent.Nodes.RemoveAt(index);
                        parent.Nodes.Insert(index + 1, tn);
                        tree.SelectedNode = tn;
                        parent_node.node_list.RemoveAt(index);
                        parent_node.node_list.Insert(index + 1, n);
                    }

                }

            }

        }

        private void down_Click(object sender, EventArgs e)
        {
            TreeNode tn = tree.SelectedNode;
            move_node_down(tn);
        }

        /// <summary>
        /// Reads the chosen file into the current assay_tree and redraws it. Fewer than two nodes
        /// afterwards is treated as a failure through the thrown exception, but the redraw has
        /// already happened, so the view shows whatever was read. The row changes only on a later
        /// save.
        /// </summary>
        private void loadButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog load_file_dialog = new OpenFileDialog();
            if (load_file_dialog.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(load_file_dialog.FileName))
                {
                    try
                    {
                        assay_tree.read_assay_from_file(load_file_dialog.FileName);
                        update_tree();
                        if (assay_tree.node_count() < 2)
                            throw new Exception();
                    }
                    catch(Exception)
                    {
                        MessageBox.Show(LanguageResource.GetString("error_assay_load"));
                    }                    
                }
            }
        }

        /// <summary>
        /// Writes only the serialised step tree, without the header fields. Loading the file back
        /// restores the steps but not the code or name. Any error is shown and the editor stays
        /// open.
        /// </summary>
        private void saveToFileButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog save_file_dialog = new SaveFileDialog();
            if (save_file_dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string xml = "";
                    assay_tree.write_assay_to_string(ref xml);
                    // The text declares utf-16, as written through a StringBuilder.
                    File.WriteAllText(save_file_dialog.FileName, xml, System.Text.Encoding.Unicode);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }                
            }
        }

        /// <summary>
        /// Disposes the designer components, such as the context menus; the base class disposes
        /// child controls, including the step panels.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components;
        private Label lblAssayCode;
        private TextBox assay_code;
        private Label lblAssayName;
        private TextBox assay_name;
        private Label lblAssayDescription;
        private TextBox assay_description;
        private Label lblCreatedDate;
        private TextBox assay_created;
        private Label lblLastUpdatedDate;
        private TextBox last_updated;
        private Label lblLastUpdatedBy;
        private TextBox last_updated_by;
        /// <summary>
        /// The visible copy of assay_tree; each TreeNode.Tag holds the node it shows.
        /// </summary>
        private TreeView tree;
        /// <summary>
        /// These context menus are swapped into tree.ContextMenuStrip by tree_NodeMouseClick
        /// according to the clicked node's type.
        /// </summary>
        private ContextMenuStrip root_menu;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem add_assay_run;
        private ToolStripMenuItem add_protocol;
        private ContextMenuStrip child_menu;
        private ToolStripMenuItem cut_child;
        private ContextMenuStrip assay_run_menu;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem add_call;
        private ToolStripMenuItem add_seal;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ContextMenuStrip protocol_menu;
        private ToolStripMenuItem cutToolStripMenuItem1;
        private ToolStripMenuItem child_edit;
        private ToolStripMenuItem editToolStripMenuItem1;
        private Label titleLabel;
        private ToolStripMenuItem addGotoToolStripMenuItem;
        private ToolStripMenuItem add_goto;
        private ToolStripMenuItem protocol_add_label;
        private ToolStripMenuItem temperatureToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem1;
        private ToolStripMenuItem copyToolStripMenuItem1;
        private ToolStripMenuItem pasteToolStripMenuItem2;
        private Button up;
        private Button down;
        private Button loadToFileButton;
        private measure.user_controls.ucOkCancel ucOkCancel1;
        private Button saveToFileButton;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            TreeNode treeNode1 = new TreeNode("assay");
            this.lblAssayCode = new Label();
            this.assay_code = new TextBox();
            this.lblAssayName = new Label();
            this.assay_name = new TextBox();
            this.lblAssayDescription = new Label();
            this.assay_description = new TextBox();
            this.lblCreatedDate = new Label();
            this.assay_created = new TextBox();
            this.lblLastUpdatedDate = new Label();
            this.last_updated = new TextBox();
            this.lblLastUpdatedBy = new Label();
            this.last_updated_by = new TextBox();
            this.tree = new TreeView();
            this.root_menu = new ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.add_assay_run = new ToolStripMenuItem();
            this.add_protocol = new ToolStripMenuItem();
            this.pasteToolStripMenuItem2 = new ToolStripMenuItem();
            this.child_menu = new ContextMenuStrip(this.components);
            this.child_edit = new ToolStripMenuItem();
            this.cut_child = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.assay_run_menu = new ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new ToolStripMenuItem();
            this.add_call = new ToolStripMenuItem();
            this.add_seal = new ToolStripMenuItem();
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new ToolStripMenuItem();
            this.protocol_menu = new ContextMenuStrip(this.components);
            this.addGotoToolStripMenuItem = new ToolStripMenuItem();
            this.add_goto = new ToolStripMenuItem();
            this.protocol_add_label = new ToolStripMenuItem();
            this.temperatureToolStripMenuItem = new ToolStripMenuItem();
            this.editToolStripMenuItem1 = new ToolStripMenuItem();
            this.cutToolStripMenuItem1 = new ToolStripMenuItem();
            this.copyToolStripMenuItem1 = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.titleLabel = new Label();
            this.up = new Button();
            this.down = new Button();
            this.loadToFileButton = new Button();
            this.saveToFileButton = new Button();
            this.ucOkCancel1 = new measure.user_controls.ucOkCancel();
            this.root_menu.SuspendLayout();
            this.child_menu.SuspendLayout();
            this.assay_run_menu.SuspendLayout();
            this.protocol_menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAssayCode
            // 
            this.lblAssayCode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAssayCode.Location = new System.Drawing.Point(30, 39);
            this.lblAssayCode.Name = "lblAssayCode";
            this.lblAssayCode.Size = new System.Drawing.Size(127, 17);
            this.lblAssayCode.TabIndex = 0;
            this.lblAssayCode.Text = "Assay code";
            // 
            // assay_code
            // 
            this.assay_code.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.assay_code.Location = new System.Drawing.Point(170, 39);
            this.assay_code.MaxLength = 2;
            this.assay_code.Name = "assay_code";
            this.assay_code.Size = new System.Drawing.Size(40, 20);
            this.assay_code.TabIndex = 0;
            this.assay_code.KeyPress += new KeyPressEventHandler(this.assay_code_KeyPress);
            // 
            // lblAssayName
            // 
            this.lblAssayName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAssayName.Location = new System.Drawing.Point(30, 65);
            this.lblAssayName.Name = "lblAssayName";
            this.lblAssayName.Size = new System.Drawing.Size(127, 13);
            this.lblAssayName.TabIndex = 2;
            this.lblAssayName.Text = "Assay name";
            // 
            // assay_name
            // 
            this.assay_name.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.assay_name.Location = new System.Drawing.Point(170, 65);
            this.assay_name.MaxLength = 40;
            this.assay_name.Name = "assay_name";
            this.assay_name.Size = new System.Drawing.Size(394, 20);
            this.assay_name.TabIndex = 1;
            this.assay_name.KeyPress += new KeyPressEventHandler(this.assay_name_KeyPress);
            // 
            // lblAssayDescription
            // 
            this.lblAssayDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAssayDescription.Location = new System.Drawing.Point(30, 91);
            this.lblAssayDescription.Name = "lblAssayDescription";
            this.lblAssayDescription.Size = new System.Drawing.Size(127, 20);
            this.lblAssayDescription.TabIndex = 4;
            this.lblAssayDescription.Text = "Assay description";
            // 
            // assay_description
            // 
            this.assay_description.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.assay_description.Location = new System.Drawing.Point(170, 91);
            this.assay_description.MaxLength = 255;
            this.assay_description.Multiline = true;
            this.assay_description.Name = "assay_description";
            this.assay_description.Size = new System.Drawing.Size(394, 45);
            this.assay_description.TabIndex = 2;
            // 
            // lblCreatedDate
            // 
            this.lblCreatedDate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreatedDate.Location = new System.Drawing.Point(30, 142);
            this.lblCreatedDate.Name = "lblCreatedDate";
            this.lblCreatedDate.Size = new System.Drawing.Size(127, 13);
            this.lblCreatedDate.TabIndex = 6;
            this.lblCreatedDate.Text = "Created";
            // 
            // assay_created
            // 
            this.assay_created.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.assay_created.Location = new System.Drawing.Point(170, 142);
            this.assay_created.Name = "assay_created";
            this.assay_created.ReadOnly = true;
            this.assay_created.Size = new System.Drawing.Size(220, 20);
            this.assay_created.TabIndex = 7;
            // 
            // lblLastUpdatedDate
            // 
            this.lblLastUpdatedDate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastUpdatedDate.Location = new System.Drawing.Point(30, 168);
            this.lblLastUpdatedDate.Name = "lblLastUpdatedDate";
            this.lblLastUpdatedDate.Size = new System.Drawing.Size(127, 17);
            this.lblLastUpdatedDate.TabIndex = 8;
            this.lblLastUpdatedDate.Text = "Last updated";
            // 
            // last_updated
            // 
            this.last_updated.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.last_updated.Location = new System.Drawing.Point(170, 168);
            this.last_updated.Name = "last_updated";
            this.last_updated.ReadOnly = true;
            this.last_updated.Size = new System.Drawing.Size(220, 20);
            this.last_updated.TabIndex = 9;
            // 
            // lblLastUpdatedBy
            // 
            this.lblLastUpdatedBy.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastUpdatedBy.Location = new System.Drawing.Point(30, 194);
            this.lblLastUpdatedBy.Name = "lblLastUpdatedBy";
            this.lblLastUpdatedBy.Size = new System.Drawing.Size(127, 17);
            this.lblLastUpdatedBy.TabIndex = 10;
            this.lblLastUpdatedBy.Text = "Last updated by";
            // 
            // last_updated_by
            // 
            this.last_updated_by.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.last_updated_by.Location = new System.Drawing.Point(170, 194);
            this.last_updated_by.Name = "last_updated_by";
            this.last_updated_by.ReadOnly = true;
            this.last_updated_by.Size = new System.Drawing.Size(220, 20);
            this.last_updated_by.TabIndex = 11;
            // 
            // tree
            //
            this.tree.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tree.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tree.HideSelection = false;
            this.tree.ImeMode = System.Windows.Forms.ImeMode.Alpha;
            this.tree.Location = new System.Drawing.Point(33, 220);
            this.tree.Name = "tree";
            treeNode1.Name = "assay";
            treeNode1.Text = "assay";
            this.tree.Nodes.AddRange(new TreeNode[] {
            treeNode1});
            this.tree.Size = new System.Drawing.Size(531, 247);
            this.tree.TabIndex = 5;
            this.tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tree_NodeMouseClick);
            this.tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tree_NodeMouseDoubleClick);
            // 
            // root_menu
            // 
            this.root_menu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.root_menu.Items.AddRange(new ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.pasteToolStripMenuItem2});
            this.root_menu.Name = "root_menu";
            this.root_menu.Size = new System.Drawing.Size(103, 48);
            this.root_menu.Click += new EventHandler(this.assay_paste_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.add_assay_run,
            this.add_protocol});
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.deleteToolStripMenuItem.Text = "&Add";
            // 
            // add_assay_run
            // 
            this.add_assay_run.Name = "add_assay_run";
            this.add_assay_run.Size = new System.Drawing.Size(125, 22);
            this.add_assay_run.Text = "&Assay run";
            this.add_assay_run.Click += new EventHandler(this.add_assay_run_Click);
            // 
            // add_protocol
            // 
            this.add_protocol.Name = "add_protocol";
            this.add_protocol.Size = new System.Drawing.Size(125, 22);
            this.add_protocol.Text = "&Protocol";
            this.add_protocol.Click += new EventHandler(this.add_protocol_Click);
            // 
            // pasteToolStripMenuItem2
            // 
            this.pasteToolStripMenuItem2.Name = "pasteToolStripMenuItem2";
            this.pasteToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.pasteToolStripMenuItem2.Text = "&Paste";
            // 
            // child_menu
            // 
            this.child_menu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.child_menu.Items.AddRange(new ToolStripItem[] {
            this.child_edit,
            this.cut_child,
            this.copyToolStripMenuItem});
            this.child_menu.Name = "contextMenuStrip1";
            this.child_menu.Size = new System.Drawing.Size(108, 70);
            // 
            // child_edit
            // 
            this.child_edit.Name = "child_edit";
            this.child_edit.Size = new System.Drawing.Size(107, 22);
            this.child_edit.Text = "Edit";
            this.child_edit.Click += new EventHandler(this.child_edit_Click);
            // 
            // cut_child
            // 
            this.cut_child.Name = "cut_child";
            this.cut_child.Size = new System.Drawing.Size(107, 22);
            this.cut_child.Text = "Delete";
            this.cut_child.Click += new EventHandler(this.cut_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copy_node_Click);
            // 
            // assay_run_menu
            // 
            this.assay_run_menu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.assay_run_menu.Items.AddRange(new ToolStripItem[] {
            this.addToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem1});
            this.assay_run_menu.Name = "assay_run_menu";
            this.assay_run_menu.Size = new System.Drawing.Size(108, 70);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.add_call,
            this.add_seal});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.addToolStripMenuItem.Text = "&Add";
            // 
            // add_call
            // 
            this.add_call.Name = "add_call";
            this.add_call.Size = new System.Drawing.Size(95, 22);
            this.add_call.Text = "&Call";
            this.add_call.Click += new EventHandler(this.add_call_Click);
            // 
            // add_seal
            // 
            this.add_seal.Name = "add_seal";
            this.add_seal.Size = new System.Drawing.Size(95, 22);
            this.add_seal.Text = "&Seal";
            this.add_seal.Click += new EventHandler(this.add_seal_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.cutToolStripMenuItem.Text = "&Delete";
            this.cutToolStripMenuItem.Click += new EventHandler(this.cut_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
            this.pasteToolStripMenuItem1.Text = "&Paste";
            this.pasteToolStripMenuItem1.Click += new EventHandler(this.assay_run_paste_Click);
            // 
            // protocol_menu
            // 
            this.protocol_menu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.protocol_menu.Items.AddRange(new ToolStripItem[] {
            this.addGotoToolStripMenuItem,
            this.editToolStripMenuItem1,
            this.cutToolStripMenuItem1,
            this.copyToolStripMenuItem1,
            this.pasteToolStripMenuItem});
            this.protocol_menu.Name = "protocol_menu";
            this.protocol_menu.Size = new System.Drawing.Size(108, 114);
            // 
            // addGotoToolStripMenuItem
            // 
            this.addGotoToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.add_goto,
            this.protocol_add_label,
            this.temperatureToolStripMenuItem});
            this.addGotoToolStripMenuItem.Name = "addGotoToolStripMenuItem";
            this.addGotoToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.addGotoToolStripMenuItem.Text = "&Add";
            // 
            // add_goto
            // 
            this.add_goto.Name = "add_goto";
            this.add_goto.Size = new System.Drawing.Size(140, 22);
            this.add_goto.Text = "&Goto";
            this.add_goto.Click += new EventHandler(this.add_goto_Click);
            // 
            // protocol_add_label
            // 
            this.protocol_add_label.Name = "protocol_add_label";
            this.protocol_add_label.Size = new System.Drawing.Size(140, 22);
            this.protocol_add_label.Text = "Label";
            this.protocol_add_label.Click += new EventHandler(this.add_label_Click);
            // 
            // temperatureToolStripMenuItem
            // 
            this.temperatureToolStripMenuItem.Name = "temperatureToolStripMenuItem";
            this.temperatureToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.temperatureToolStripMenuItem.Text = "Temperature";
            this.temperatureToolStripMenuItem.Click += new EventHandler(this.add_temperature_Click);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            this.editToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
            this.editToolStripMenuItem1.Text = "Edit";
            this.editToolStripMenuItem1.Click += new EventHandler(this.child_edit_Click);
            // 
            // cutToolStripMenuItem1
            // 
            this.cutToolStripMenuItem1.Name = "cutToolStripMenuItem1";
            this.cutToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
            this.cutToolStripMenuItem1.Text = "&Delete";
            this.cutToolStripMenuItem1.Click += new EventHandler(this.cut_Click);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
            this.copyToolStripMenuItem1.Text = "Copy";
            this.copyToolStripMenuItem1.Click += new EventHandler(this.copy_node_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new EventHandler(this.protocol_paste_Click);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(18, 13);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(109, 16);
            this.titleLabel.TabIndex = 32;
            this.titleLabel.Text = "ASSAY EDITOR";
            // 
            // up
            // 
            this.up.BackColor = System.Drawing.Color.Teal;
            this.up.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
            this.up.FlatStyle = FlatStyle.Flat;
            this.up.ForeColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)));
            this.up.ImageIndex = 0;
            this.up.Location = new System.Drawing.Point(35, 475);
            this.up.Name = "up";
            this.up.Size = new System.Drawing.Size(100, 29);
            this.up.TabIndex = 49;
            this.up.Text = "&Up";
            this.up.UseVisualStyleBackColor = false;
            this.up.Click += new EventHandler(this.up_Click);
            // 
            // down
            // 
            this.down.BackColor = System.Drawing.Color.Teal;
            this.down.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
            this.down.FlatStyle = FlatStyle.Flat;
            this.down.ForeColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)));
            this.down.ImageIndex = 0;
            this.down.Location = new System.Drawing.Point(144, 475);
            this.down.Name = "down";
            this.down.Size = new System.Drawing.Size(100, 29);
            this.down.TabIndex = 50;
            this.down.Text = "&Down";
            this.down.UseVisualStyleBackColor = false;
            this.down.Click += new EventHandler(this.down_Click);
            // 
            // loadToFileButton
            // 
            this.loadToFileButton.BackColor = System.Drawing.Color.Teal;
            this.loadToFileButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
            this.loadToFileButton.FlatStyle = FlatStyle.Flat;
            this.loadToFileButton.ForeColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)));
            this.loadToFileButton.ImageIndex = 0;
            this.loadToFileButton.Location = new System.Drawing.Point(250, 475);
            this.loadToFileButton.Name = "loadToFileButton";
            this.loadToFileButton.Size = new System.Drawing.Size(100, 29);
            this.loadToFileButton.TabIndex = 53;
            this.loadToFileButton.Text = "Load";
            this.loadToFileButton.UseVisualStyleBackColor = false;
            this.loadToFileButton.Click += new EventHandler(this.loadButton_Click);
            // 
            // saveToFileButton
            // 
            this.saveToFileButton.BackColor = System.Drawing.Color.Teal;
            this.saveToFileButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
            this.saveToFileButton.FlatStyle = FlatStyle.Flat;
            this.saveToFileButton.ForeColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(255)));
            this.saveToFileButton.ImageIndex = 0;
            this.saveToFileButton.Location = new System.Drawing.Point(356, 475);
            this.saveToFileButton.Name = "saveToFileButton";
            this.saveToFileButton.Size = new System.Drawing.Size(100, 29);
            this.saveToFileButton.TabIndex = 55;
            this.saveToFileButton.Text = "Save";
            this.saveToFileButton.UseVisualStyleBackColor = false;
            this.saveToFileButton.Click += new EventHandler(this.saveToFileButton_Click);
            // 
            // ucOkCancel1
            // 
            this.ucOkCancel1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
            this.ucOkCancel1.AutoSize = true;
            this.ucOkCancel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucOkCancel1.BackColor = System.Drawing.Color.Transparent;
            this.ucOkCancel1.Location = new System.Drawing.Point(382, 533);
            this.ucOkCancel1.Margin = new Padding(4);
            this.ucOkCancel1.MaximumSize = new System.Drawing.Size(0, 37);
            this.ucOkCancel1.MinimumSize = new System.Drawing.Size(0, 37);
            this.ucOkCancel1.Name = "ucOkCancel1";
            this.ucOkCancel1.Size = new System.Drawing.Size(214, 37);
            this.ucOkCancel1.TabIndex = 54;
            // 
            // ucEditAssay
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((byte)(140)), ((byte)(192)), ((byte)(192)));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.saveToFileButton);
            this.Controls.Add(this.ucOkCancel1);
            this.Controls.Add(this.loadToFileButton);
            this.Controls.Add(this.down);
            this.Controls.Add(this.up);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.assay_code);
            this.Controls.Add(this.tree);
            this.Controls.Add(this.lblAssayDescription);
            this.Controls.Add(this.lblAssayCode);
            this.Controls.Add(this.assay_name);
            this.Controls.Add(this.lblAssayName);
            this.Controls.Add(this.assay_created);
            this.Controls.Add(this.assay_description);
            this.Controls.Add(this.lblLastUpdatedBy);
            this.Controls.Add(this.lblCreatedDate);
            this.Controls.Add(this.last_updated);
            this.Controls.Add(this.lblLastUpdatedDate);
            this.Controls.Add(this.last_updated_by);
            this.ForeColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(64)), ((byte)(64)));
            this.Name = "ucEditAssay";
            this.Size = new System.Drawing.Size(612, 585);
            this.root_menu.ResumeLayout(false);
            this.child_menu.ResumeLayout(false);
            this.assay_run_menu.ResumeLayout(false);
            this.protocol_menu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Collects per-type counts and rule violations in one pass over the TreeView; the check
        /// methods then turn them into message boxes and a pass/fail result. count_nodes must run
        /// before warnings_ok and realtime_assay_check. protocol_measure_call_check walks the node
        /// lists itself and needs no prior count.
        /// </summary>
        private class node_count
        {
            private int assay;
            private int assay_run;
            private int label;
            private int temperature_block;
            private int illegal_temperature;
            private int protocol;
            private int goto_block;
            private int seal;
            private int test_node;
            private int return_node;
            private int call;
            private int label1_measurement;
            private int label2_measurement;
            private int too_many_goto_steps_in_protocol;
            /// <summary>
            /// Set when a call reaches a measuring protocol and never reset. Every later call to a
            /// non-measuring protocol then counts in non_measurement_after_measurement.
            /// </summary>
            private bool last_protocol_had_measurement;
            private int non_measurement_after_measurement;
            public node_count()
            {
                assay = 0;
                assay_run = 0;
                label = 0;
                temperature_block = 0;
                illegal_temperature = 0;
                protocol = 0;
                goto_block = 0;
                seal = 0;
                test_node = 0;
                return_node = 0;
                call = 0;
                label1_measurement = 0;
                label2_measurement = 0;
                too_many_goto_steps_in_protocol = 0;
                last_protocol_had_measurement = false;
                non_measurement_after_measurement = 0;
            }
            /// <summary>
            /// A protocol measures when any direct child is a goto whose target attribute is
            /// "measure"; nested children are not searched.
            /// </summary>
            private bool protocol_has_measurement(node n)
            {
                foreach (node n2 in n.node_list)
                {
                    if (n2.type == node.node_type.goto_block)
                        if (n2.get_attribute("target") == "measure")
                            return true;
                }
                return false;
            }

            /// <summary>
            /// Checks direct children only, comparing label numbers as strings, so "01" does not
            /// match "1".
            /// </summary>
            private bool protocol_has_label1(node n)
            {

                foreach (node n2 in n.node_list)
                {
                    if (n2.type == node.node_type.label)
                        if (n2.get_attribute("label_number") == "1")
                            return true;
                }
                return false;
            }
            private bool protocol_has_label2(node n)
            {

                foreach (node n2 in n.node_list)
                {
                    if (n2.type == node.node_type.label)
                        if (n2.get_attribute("label_number") == "2")
                            return true;
                }
                return false;
            }
            private bool protocol_has_label1_measurement(node n)
            {
                if ((protocol_has_label1(n)) && (protocol_has_measurement(n)))
                    return true;
                return false;
            }
            private bool protocol_has_label2_measurement(node n)
            {
                if ((protocol_has_label2(n)) && (protocol_has_measurement(n)))
                    return true;
                return false;
            }
            /// <summary>
            /// Counts direct goto children, whatever their target.
            /// </summary>
            private int protocol_goto_count(node n)
            {
                int count = 0;
                foreach (node n2 in n.node_list)
                {
                    if (n2.type == node.node_type.goto_block)
                    {
                        ++count;
                    }
                }
                return count;
            }
            /// <summary>
            /// Finds the first protocol among assay_node's direct children whose protocol_name
            /// equals the call's protocol attribute and reports whether it measures. An unknown
            /// name yields false.
            /// </summary>
            public bool called_protocol_has_measurement(node call_node, node assay_node)
            {
                string protocol_name = call_node.get_attribute("protocol");
                foreach (node n1 in assay_node.node_list)
                {
                    if (n1.type == node.node_type.protocol)
                        if (n1.get_attribute("protocol_name") == protocol_name)
                        {
                            if (protocol_has_measurement(n1)) return true;
                            return false;
                        }
                }
                return false;
            }
            /// <summary>
            /// Called once per TreeNode in depth-first order, so the call-order rule follows the
            /// order in which calls appear in the tree. For example, with calls to protocols A
            /// (measures), B (does not) and C (measures): A sets the flag, B adds one to
            /// non_measurement_after_measurement, and C adds nothing.
            /// </summary>
            private void count(node n, node assay_node)
            {
                if (n.type == node.node_type.assay)
                    ++assay;
                if (n.type == node.node_type.assay_run)
                    ++assay_run;
                if (n.type == node.node_type.call)
                {
                    ++call;
                    if (last_protocol_had_measurement)
                        if (!called_protocol_has_measurement(n, assay_node))
                            ++non_measurement_after_measurement;
                    if (called_protocol_has_measurement(n, assay_node)) last_protocol_had_measurement = true;
                }
                if (n.type == node.node_type.goto_block)
                    ++goto_block;
                if (n.type == node.node_type.label)
                    ++label;
                if (n.type == node.node_type.temperature_block)
                {
                    ++temperature_block;
                    // An unparsable temp_target leaves temp at 0. For block1–block3, sealer and
                    // measure, a 0 is skipped and any value outside 20..250, such as 15 or 260, is
                    // illegal. For peltier the range is 10..35 with no exception for 0, so a
                    // missing target is illegal there. Other block names are not range-checked.
                    string target_temp = n.get_attribute("temp_target");
                    double temp;
                    double.TryParse(target_temp, out temp);

                    string block_name = n.get_attribute("block_name");
                    if (block_name == "block1" || (block_name == "block2") || (block_name == "block3") || (block_name == "sealer") || (block_name == "measure"))
                    {
                        if (temp != 0)
                            if ((temp < 20) || (temp > 250)) ++illegal_temperature;
                    }
                    if (block_name == "peltier")
                    {
                        if ((temp < 10) || (temp > 35)) ++illegal_temperature;
                    }
                }
                if (n.type == node.node_type.protocol)
                {
                    ++protocol;
                    if (protocol_has_label1_measurement(n)) ++label1_measurement;
                    if (protocol_has_label2_measurement(n)) ++label2_measurement;
                    // A measuring protocol with more than six goto children, such as seven, is
                    // flagged.
                    if (protocol_has_measurement(n) && (protocol_goto_count(n) > 6)) ++too_many_goto_steps_in_protocol;
                }
                if (n.type == node.node_type.return_node)
                    ++return_node;
                if (n.type == node.node_type.seal)
                    ++seal;
                if (n.type == node.node_type.test_node)
                    ++test_node;

            }
            /// <summary>
            /// Recursive pre-order walk over the TreeView that counts each tag, passing assay_node
            /// down unchanged for protocol lookups.
            /// </summary>
            public void count_nodes(TreeNodeCollection nodes, node assay_node)
            {
                //TreeNodeCollection nodes is just the root(assay) node.
                foreach (TreeNode tn in nodes)
                {
                    count((node)tn.Tag, assay_node);
                    if (tn.Nodes.Count > 0)
                    {
                        count_nodes(tn.Nodes, assay_node);
                    }
                }
            }
            /// <summary>
            /// Fails only when the call's cycle_count is above 1 and the protocol has more than one
            /// measuring goto among its direct children. For example, cycle_count 3 with two
            /// measure gotos fails, while cycle_count 1 with five passes.
            /// </summary>
            public bool measure_check(node no, node call_node)
            {
                int cycle_count = new sb_convert().to_int(call_node.get_attribute("cycle_count"));
                int measure_count = 0;
                foreach (node n1 in no.node_list)
                {
                    string target = n1.get_attribute("target");
                    if (n1.type == node.node_type.goto_block && target == "measure")
                    {
                        ++measure_count;
                    }
                }
                if (cycle_count > 1 && measure_count > 1) return false;
                return true;
            }

            /// <summary>
            /// Checks every protocol that matches the call's name, not only the first, and passes
            /// when none matches.
            /// </summary>
            public bool protocol_measure_check(node call_node, node assay_node)
            {
                string protocol_name = call_node.get_attribute("protocol");
                foreach (node n1 in assay_node.node_list)
                {
                    //Find called protocol node.
                    if (n1.type == node.node_type.protocol && n1.get_attribute("protocol_name") == protocol_name)
                    {
                        if (!measure_check(n1, call_node)) return false;
                    }
                }
                return true;
            }
            /// <summary>
            /// For each root tag of type assay, checks every call inside each assay_run child. The
            /// first failure shows a message and stops the walk.
            /// </summary>
            public bool protocol_measure_call_check(TreeNodeCollection nodes, UserControl assay_form)
            {
                foreach (TreeNode tn in nodes)
                {
                    //This loop checks the data in the treenode tags - check all 
                    //assays in the tree - if there are many.
                    node n = (node)tn.Tag;
                    if (n.type == node.node_type.assay)
                    {
                        foreach (node n1 in n.node_list)
                        {
                            //This loop iterates over assay runs - containing call and seal nodes.
                            if (n1.type == node.node_type.assay_run)
                            {
                                foreach (node n2 in n1.node_list)
                                {
                                    if (n2.type == node.node_type.call && !protocol_measure_check(n2, n))
                                    {
                                        // There is a call node in current assay that calls a protocol
                                        // with measurement in different cycles
                                        MessageBox.Show(assay_form, LanguageResource.GetString("invalid_assay_real_time_measurement_is_not_allowed"));
                                        return false; // This is a serious error - prohibited.
                                    }
                                }
                            }
                        }
                    }
                }
                return true;
            }
            /// <summary>
            /// Uses the counts from count_nodes. Any of these fails with the same message and no
            /// option to override: more than one measuring protocol with label 1, more than one
            /// with label 2, any protocol flagged for gotos, or any non-measuring call after a
            /// measuring one.
            /// </summary>
            public bool realtime_assay_check(TreeNodeCollection nodes, UserControl assay_form)
            {
                if (label1_measurement > 1)
                {
                    MessageBox.Show(assay_form, LanguageResource.GetString("invalid_assay_real_time_measurement_is_not_allowed"));
                    return false;
                }
                if (label2_measurement > 1)
                {
                    MessageBox.Show(assay_form, LanguageResource.GetString("invalid_assay_real_time_measurement_is_not_allowed"));
                    return false;
                }
                if (too_many_goto_steps_in_protocol > 0)
                {
                    MessageBox.Show(assay_form, LanguageResource.GetString("invalid_assay_real_time_measurement_is_not_allowed"));
                    return false;
                }
                if (non_measurement_after_measurement > 0)
                {
                    MessageBox.Show(assay_form, LanguageResource.GetString("invalid_assay_real_time_measurement_is_not_allowed"));
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Run-count, label and temperature-block rules are warnings the user may accept with
            /// Yes; each No stops the save. Illegal temperatures cannot be overridden. For example,
            /// one run, two labels and three blocks all in range show no box.
            /// </summary>
            public bool warnings_ok(UserControl assay_form, TreeNodeCollection nodes)
            {
                if (assay_run < 1)
                    if (MessageBox.Show(assay_form, LanguageResource.GetString("one_assay_run_must_be_defined"), LanguageResource.GetString("question"), MessageBoxButtons.YesNo) == DialogResult.No)
                        return false;
                if (assay_run > 1)
                    if (MessageBox.Show(assay_form, LanguageResource.GetString("more_than_one_assay_run_defined"), LanguageResource.GetString("question"), MessageBoxButtons.YesNo) == DialogResult.No)
                        return false;
                if (label < 2)
                    if (MessageBox.Show(assay_form, LanguageResource.GetString("at_least_two_labels_must_be_defined"), LanguageResource.GetString("question"), MessageBoxButtons.YesNo) == DialogResult.No)
                        return false;
                if (temperature_block < 3)
                    if (MessageBox.Show(assay_form, LanguageResource.GetString("at_least_three_temperature_blocks_must_be_defined"), LanguageResource.GetString("question"), MessageBoxButtons.YesNo) == DialogResult.No)
                        return false;
                if (illegal_temperature > 0)
                {
                    MessageBox.Show(assay_form, LanguageResource.GetString("illegal_temperatures"), "", MessageBoxButtons.OK);
                    return false;
                }
                return true;
            }
        }


    }
}
