/*
 * Lists the assays and analytes held in the main form's shared assay and analyte objects. It opens
 * one reusable editor per kind for new, edit and delete, and moves single records to and from
 * files. Edit, delete and export all work the same way: take the first selected list item's id,
 * find the matching row by scanning the shared table, then act on that row. After an import or
 * export the table is reloaded and only then is the list refilled, because the fill reads whatever
 * the table holds at that moment. Successful imports and exports are written to the audit log
 * reached through the top-level object.
 */
using System;
using System.IO;
using System.Windows.Forms;
using measure.Localisation;

namespace measure
{
    /// <summary>
    /// Assay manager: the assay and analyte lists, their editors and the import and export of the
    /// encrypted assay and analyte files. The editors sit beside this control in the main form's
    /// right panel and are shown on top of it.
    /// </summary>
    public partial class ucAssayManager : UserControl
    {
        /// <summary>
        /// Passed to the editor's setup call to choose its mode. Each of the three assay buttons
        /// maps to exactly one value.
        /// </summary>
        public enum AssayAction { add_assay, edit_assay, delete_assay };
        public enum AnalyteAction { create_new_analyte, edit_analyte, delete_analyte };

        /// <summary>
        /// File dialog filter in the "description|pattern" form, so the dialogs list only files
        /// ending in .as.
        /// </summary>
        private const string assay_file_filter = "Assay files (*.as)|*.as";
        private const string analyte_file_filter = "Analyte files (*.an)|*.an";

        private main_form main_form1;
        /// <summary>
        /// Source of the audit log that records successful imports and exports.
        /// </summary>
        private top_level_object tlo1;
        private string strCnx;

        /// <summary>
        /// Created once in the constructor and reused for every action; setup or init reloads them
        /// with the chosen row each time.
        /// </summary>
        private ucEditAssay edit_assay;
        private ucEditAnalyte edit_analyte;

        public ucAssayManager(main_form p_main_form, string cs, top_level_object p_god)
        {
            main_form1 = p_main_form;
            strCnx = cs;
            tlo1 = p_god;
            InitializeComponent();

            // Runs after InitializeComponent so the localised texts replace the designer's texts.
            // The column indices assume three assay columns and two analyte columns.
            titleLabel.Text = LanguageResource.GetString("assay_manager").ToUpper();
            lblAssays.Text = LanguageResource.GetString("assays");
            lblAnalytes.Text = LanguageResource.GetString("analytes");
            assay_list.Columns[0].Text = LanguageResource.GetString("assay_code");
            assay_list.Columns[1].Text = LanguageResource.GetString("assay_name");
            assay_list.Columns[2].Text = LanguageResource.GetString("assay_description");
            analyte_list.Columns[0].Text = LanguageResource.GetString("analyte_code");
            analyte_list.Columns[1].Text = LanguageResource.GetString("analyte_name");
            btnNewAssay.Text = btnNewAnalyte.Text = LanguageResource.GetString("new");
            btnEditAssay.Text = btnEditAnalyte.Text = LanguageResource.GetString("edit");
            btnDeleteAssay.Text = btnDeleteAnalyte.Text = LanguageResource.GetString("delete");
            btnImportAssay.Text = btnImportAnalyte.Text = LanguageResource.GetString("import");
            btnExportAssay.Text = btnExportAnalyte.Text = LanguageResource.GetString("export");
            btnBack.Text = LanguageResource.GetString("back");

            // The editors are added to the main form's right panel rather than to this control,
            // and stay hidden until a button shows them. Note the different argument order of the
            // two editor constructors.
            edit_assay = new ucEditAssay(main_form1, this);
            main_form1.AddSubControlToRightPanel(edit_assay);
            edit_assay.Hide();

            edit_analyte = new ucEditAnalyte(this, main_form1);
            main_form1.AddSubControlToRightPanel(edit_analyte);
            edit_analyte.Hide();
        }

        /// <summary>
        /// The editors sit in the main form's right panel, not inside this control, so they are
        /// hidden separately.
        /// </summary>
        public void HideAll()
        {
            edit_assay.Hide();
            edit_analyte.Hide();
            Hide();
        }

        public void focus()
        {
            btnBack.Focus();
        }

        /// <summary>
        /// Only reloads the data objects; fill_listboxes must run afterwards for the lists to show
        /// the new rows.
        /// </summary>
        public void update_tables()
        {
            RefreshAssayTable();
            RefreshAnalyteTable();
        }

        public void fill_listboxes()
        {
            fill_assay_listbox();
            fill_analyte_listbox();
        }

        /// <summary>
        /// Reloads every assay into the shared assay object, which lookups narrow to one row.
        /// </summary>
        public void RefreshAssayTable()
        {
            main_form1.assay_obj.read_table();
        }

        public void RefreshAnalyteTable()
        {
            main_form1.anal_obj.update_rows();
        }

        public void fill_assay_listbox()
        {
            // Cleared first so that repeated fills do not duplicate items.
            assay_list.Items.Clear();
            foreach (db.assayRow r in main_form1.assay_obj.table)
            {
                // The first column holds the id, which the selection lookups read back as their
                // key. A null name or description is shown as an empty cell.
                ListViewItem item = new ListViewItem(r.assay_id);
                item.SubItems.Add(r.IsnameNull() ? "" : r.name);
                item.SubItems.Add(r.IsdescriptionNull() ? "" : r.description);
                assay_list.Items.Add(item);
            }
        }

        public void fill_analyte_listbox()
        {
            analyte_list.Items.Clear();
            foreach (db.analyteRow r in main_form1.anal_obj.table)
            {
                ListViewItem item = new ListViewItem(r.analyte_id);
                // Unlike the assay list, the analyte name has no null check.
                item.SubItems.Add(r.name);
                analyte_list.Items.Add(item);
            }
        }

        /// <summary>
        /// Returns null after a message when nothing is selected. It also returns null silently
        /// when the table no longer holds that id. Only the first selected item counts, and the
        /// first row with a matching id wins.
        /// </summary>
        private db.assayRow selected_assay()
        {
            if (assay_list.SelectedItems.Count < 1)
            {
                MessageBox.Show(this, LanguageResource.GetString("error_no_assay_selected"));
                return null;
            }
            string id = assay_list.SelectedItems[0].Text;
            foreach (db.assayRow r in main_form1.assay_obj.table)
            {
                if (r.assay_id == id)
                    return r;
            }
            return null;
        }

        private db.analyteRow selected_analyte()
        {
            if (analyte_list.SelectedItems.Count < 1)
            {
                MessageBox.Show(this, LanguageResource.GetString("error_no_analyte_selected"));
                return null;
            }
            string id = analyte_list.SelectedItems[0].Text;
            foreach (db.analyteRow r in main_form1.anal_obj.table)
            {
                if (r.analyte_id == id)
                    return r;
            }
            return null;
        }

        private void show_assay_editor(db.assayRow row, AssayAction action)
        {
            // Setup comes before Show so the editor opens with the row's values, and BringToFront
            // lifts it above this control in the shared panel.
            edit_assay.setup(row, action);
            edit_assay.BringToFront();
            edit_assay.Show();
        }

        private void show_analyte_editor(db.analyteRow row, AnalyteAction action)
        {
            edit_analyte.init(row, action);
            edit_analyte.BringToFront();
            edit_analyte.Show();
        }

        /// <summary>
        /// Every button handler below goes through the selection lookup, so a missing selection
        /// ends with the lookup's message and no editor.
        /// </summary>
        private void btnNewAssay_Click(object sender, EventArgs e)
        {
            // A detached row of the assay table; the editor copies it into the table on save.
            show_assay_editor((db.assayRow)main_form1.assay_obj.table.NewRow(), AssayAction.add_assay);
        }

        private void btnEditAssay_Click(object sender, EventArgs e)
        {
            db.assayRow row = selected_assay();
            if (row != null)
                show_assay_editor(row, AssayAction.edit_assay);
        }

        private void btnDeleteAssay_Click(object sender, EventArgs e)
        {
            db.assayRow row = selected_assay();
            if (row != null)
                show_assay_editor(row, AssayAction.delete_assay);
        }

        private void btnNewAnalyte_Click(object sender, EventArgs e)
        {
            // Detached until the editor adds it to the analyte table on save.
            show_analyte_editor((db.analyteRow)main_form1.anal_obj.table.NewRow(), AnalyteAction.create_new_analyte);
        }

        private void btnEditAnalyte_Click(object sender, EventArgs e)
        {
            db.analyteRow row = selected_analyte();
            if (row != null)
                show_analyte_editor(row, AnalyteAction.edit_analyte);
        }

        private void btnDeleteAnalyte_Click(object sender, EventArgs e)
        {
            db.analyteRow row = selected_analyte();
            if (row != null)
                show_analyte_editor(row, AnalyteAction.delete_analyte);
        }

        private void btnImportAssay_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = assay_file_filter;
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            string assay_id;
            // Failure comes back as an error value rather than an exception. The table is reloaded
            // and the list refilled whatever the outcome, so the list always matches the table
            // after an import attempt.
            assay.error err = main_form1.assay_obj.read_assay_from_xml_file(dialog.FileName, out assay_id);
            RefreshAssayTable();
            fill_assay_listbox();
            if (err == assay.error.ok)
            {
                tlo1.audit1.Info("Assay " + assay_id + " imported from " + dialog.FileName);
                MessageBox.Show(this, LanguageResource.GetString("assay_imported") + " " + assay_id);
            }
            else
                MessageBox.Show(this, LanguageResource.GetString("assay_import_failed") + " " + err.ToString());
        }

        private void btnExportAssay_Click(object sender, EventArgs e)
        {
            db.assayRow row = selected_assay();
            if (row == null)
                return;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = assay_file_filter;
            // Suggests the assay id as the file name, for example "A1.as" for id "A1".
            dialog.FileName = row.assay_id + ".as";
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                main_form1.assay_obj.save_assay_to_xml_file(dialog.FileName, row);
                // The id is read from the list item, which is not refilled until after the save,
                // so its text is still present.
                tlo1.audit1.Info("Assay " + assay_list.SelectedItems[0].Text + " exported to " + dialog.FileName);
            }
            catch (Exception ex)
            {
                // Any exception from the save is only shown as its message; the reload and refill
                // below run in both cases.
                MessageBox.Show(this, ex.Message);
            }
            // Saving empties the assay object's table.
            RefreshAssayTable();
            fill_assay_listbox();
        }

        private void btnImportAnalyte_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = analyte_file_filter;
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            string analyte_id;
            // Unlike the assay import, the analyte object is reloaded before the read as well as
            // after it.
            RefreshAnalyteTable();
            analyte.error err = main_form1.anal_obj.read_from_xml_file(dialog.FileName, out analyte_id);
            RefreshAnalyteTable();
            fill_analyte_listbox();
            if (err == analyte.error.ok)
            {
                tlo1.audit1.Info("Analyte " + analyte_id + " imported from " + dialog.FileName);
                MessageBox.Show(this, LanguageResource.GetString("analyte_imported") + " " + analyte_id);
            }
            else
                MessageBox.Show(this, LanguageResource.GetString("analyte_import_failed") + " " + err.ToString());
        }

        private void btnExportAnalyte_Click(object sender, EventArgs e)
        {
            db.analyteRow row = selected_analyte();
            if (row == null)
                return;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = analyte_file_filter;
            // Same naming as assay export, with the .an extension.
            dialog.FileName = row.analyte_id + ".an";
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            // Saving empties the analyte object's table, which holds the row, so its id is read first.
            string analyte_id = row.analyte_id;
            try
            {
                main_form1.anal_obj.save_to_xml_file(dialog.FileName, row);
                tlo1.audit1.Info("Analyte " + analyte_id + " exported to " + dialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            RefreshAnalyteTable();
            fill_analyte_listbox();
        }

        /// <summary>
        /// Behaves exactly like the Edit button, including the message when nothing is selected.
        /// </summary>
        private void assay_list_DoubleClick(object sender, EventArgs e)
        {
            btnEditAssay_Click(sender, e);
        }

        private void analyte_list_DoubleClick(object sender, EventArgs e)
        {
            btnEditAnalyte_Click(sender, e);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // HideAll also hides the editors, which live outside this control, before the main
            // menu buttons come back.
            HideAll();
            main_form1.show_main_menu_buttons();
        }
    }
}
