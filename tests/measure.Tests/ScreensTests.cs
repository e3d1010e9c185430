/*
 * Runs the main menu's screens in a live copy of the program. Each test logs in, clicks menu
 * buttons, waits for the screen that becomes visible, fills its named controls and presses OK. It
 * then answers the message boxes that follow and checks the database rows, files or lists the
 * action changed. Control access is marshalled to the UI thread through program.OnUi, or
 * BeginInvoke for OK. Waits use SpinWait with a 30 second limit. The helpers find controls by name
 * or by private field through reflection, so renaming a designer field breaks them. Some tests put
 * back the files and culture they change in finally blocks.
 */
using System;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Belnetor.GenomEraCDX;
using measure.Localisation;
using Xunit;

namespace measure.Tests
{
    /// <summary>
    /// The screens of the main menu, each opened as the user opens it in the running program
    /// (logged in as the built-in admin) and driven through its own controls.
    /// </summary>
    public class ScreensTests
    {
        static RunningProgram LoggedIn()
        {
            // Each test starts its own program. The role check makes a failed login stop the test
            // here, not at a later missing screen.
            RunningProgram program = new RunningProgram();
            program.LogIn("admin", "Admin123");
            Assert.Equal(UserCredentials.role.BELNETOR_ADMIN, UserCredentials.userRole);
            return program;
        }

        /// <summary>The shown control of type T in the main form's right panel.</summary>
        static T Shown<T>(RunningProgram program) where T : Control
        {
            T shown = null;
            // Re-reads the right panel on the UI thread until a visible control of type T appears.
            // The assignment inside the lambda carries that control out. After 30 seconds the
            // assert fails with the type's name.
            Assert.True(SpinWait.SpinUntil(() => (shown = program.OnUi(() =>
                program.MainForm.uc_main_menu1.subControlPanel.Controls.OfType<T>().FirstOrDefault(c => c.Visible))) != null, 30000), typeof(T).Name + " shown");
            return shown;
        }

        static void Ok(RunningProgram program, Control screen)
        {
            // Posted with BeginInvoke, so this call returns at once even when the OK handler opens
            // a modal box, which the caller then answers with Answer. ucOkCancel1 is searched
            // among the screen's direct children only.
            program.MainForm.BeginInvoke(new Action(() => ((user_controls.ucOkCancel)screen.Controls.Find("ucOkCancel1", false).Single()).buttonOk.PerformClick()));
        }

        /// <summary>Answers the message box the program shows next and returns its text.</summary>
        static string Answer(RunningProgram program, DialogResult answer)
        {
            // Takes the next visible message box form. Its text comes from the private msgbox_text
            // field when that field exists, else from the form's title.
            Form box = program.WaitForForm(f => f.Visible && f.GetType().Name == "MessageBoxForm");
            string text = program.OnUi(() => (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) ?? box.Text);
            // Setting DialogResult closes the modal form. The wait below makes sure it is gone
            // before the caller goes on.
            program.OnUi(() => box.DialogResult = answer);
            Assert.True(SpinWait.SpinUntil(() => !program.OnUi(() => box.Visible), 30000));
            return text;
        }

        static void SetText(RunningProgram program, Control screen, string name, string text)
        {
            program.OnUi(() => RunningProgram.Find(screen, name).Text = text);
        }

        static void MenuItem(RunningProgram program, ucEditAssay editor, string item, TreeNode on)
        {
            program.OnUi(() =>
            {
                // The node is selected before the private menu item is clicked, so the item acts
                // on that node.
                on.TreeView.SelectedNode = on;
                ((ToolStripMenuItem)typeof(ucEditAssay).GetField(item, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(editor)).PerformClick();
                // OnUi takes a function, so a dummy value is returned.
                return 0;
            });
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            // Depth first: each child is followed by all of its own descendants. Used to reach the
            // controls inside the file dialogs.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        [Fact]
        public void AnAssayWithAGotoAndACallStepIsSavedAndReadBack()
        {
            using (RunningProgram program = LoggedIn())
            {
                program.Click(program.MainForm.uc_main_menu1, "bt_assay_manager");
                ucAssayManager manager = Shown<ucAssayManager>(program);
                program.Click(manager, "btnNewAssay");
                ucEditAssay editor = Shown<ucEditAssay>(program);
                TreeView tree = (TreeView)RunningProgram.Find(editor, "tree");
                // A new assay's tree starts with a single root node.
                TreeNode root = program.OnUi(() => tree.Nodes[0]);

                MenuItem(program, editor, "add_protocol", root);
                // The added protocol is the root's first child.
                TreeNode protocol = program.OnUi(() => root.Nodes[0]);
                MenuItem(program, editor, "editToolStripMenuItem1", protocol);
                // The sub-editors are children of the assay editor. Single requires exactly one of
                // them to be visible.
                ucEditAssayProtocol protocolEditor = program.OnUi(() => editor.Controls.OfType<ucEditAssayProtocol>().Single(c => c.Visible));
                SetText(program, protocolEditor, "protocol_name", "P1");
                Ok(program, protocolEditor);

                MenuItem(program, editor, "add_goto", protocol);
                TreeNode gotoStep = program.OnUi(() => protocol.Nodes[0]);
                MenuItem(program, editor, "child_edit", gotoStep);
                ucEditAssayGoto gotoEditor = program.OnUi(() => editor.Controls.OfType<ucEditAssayGoto>().Single(c => c.Visible));
                program.OnUi(() => ((ComboBox)RunningProgram.Find(gotoEditor, "target")).SelectedItem = "measure");
                SetText(program, gotoEditor, "heat_time", "15");
                Ok(program, gotoEditor);
                // After OK the goto node's text is rebuilt from its fields, so the wait compares
                // the whole text.
                Assert.True(SpinWait.SpinUntil(() => program.OnUi(() => gotoStep.Text) == "goto measure heating time 15 seconds", 30000));

                MenuItem(program, editor, "add_assay_run", root);
                // The run is the root's second node, after the protocol.
                TreeNode run = program.OnUi(() => root.Nodes[1]);
                MenuItem(program, editor, "add_call", run);
                TreeNode call = program.OnUi(() => run.Nodes[0]);
                MenuItem(program, editor, "child_edit", call);
                ucEditAssayCall callEditor = program.OnUi(() => editor.Controls.OfType<ucEditAssayCall>().Single(c => c.Visible));
                // The call offers the protocols of its assay.
                Assert.Equal(new object[] { "P1" }, program.OnUi(() => ((ComboBox)RunningProgram.Find(callEditor, "protocol")).Items.Cast<object>().ToArray()));
                SetText(program, callEditor, "protocol", "P1");
                SetText(program, callEditor, "cycle_count", "40");
                Ok(program, callEditor);
                Assert.True(SpinWait.SpinUntil(() => program.OnUi(() => call.Text) == "call P1 cycle_count=40", 30000));
                // A copy of the protocol pasted into the run is a step of its own; the protocol
                // copied keeps its one goto.
                MenuItem(program, editor, "copyToolStripMenuItem1", protocol);
                // The pasted copy becomes the run's second step. Read back below, it is
                // readRun[1], whose single child is a goto.
                MenuItem(program, editor, "pasteToolStripMenuItem1", run);

                // Saved to a file, and below loaded from it into a new assay's editor.
                string saved = Path.Combine(Path.GetTempPath(), "assay-" + Guid.NewGuid() + ".xml");
                // Counted before saving. The tree loaded from the file must reach the same count.
                int nodes = program.OnUi(() => root.GetNodeCount(true));
                // Clicks the editor's save or load button and waits for the file dialog. It types
                // the path into the dialog's plain, editable ComboBox and presses the button whose
                // caption, with the mnemonic & removed, equals the action.
                Action<ucEditAssay, string, string> file = (on, button, action) =>
                {
                    program.Click(on, button);
                    Form dialog = program.WaitForForm(f => f.GetType().Name == "DialogForm");
                    program.OnUi(() => Descendants(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = saved);
                    program.OnUi(() => { Descendants(dialog).OfType<Button>().Single(b => b.Text.Replace("&", "") == action).PerformClick(); return 0; });
                };
                file(editor, "saveToFileButton", "Save");

                SetText(program, editor, "assay_code", "11");
                SetText(program, editor, "assay_name", "Goto and call");
                // A call to no measuring protocol after the measuring one breaks the real-time rules.
                MenuItem(program, editor, "add_call", run);
                // Two questions are answered yes before the real-time error appears, and that
                // error is answered OK.
                Ok(program, editor);
                Answer(program, DialogResult.Yes);
                Answer(program, DialogResult.Yes);
                Assert.Equal(LanguageResource.GetString("invalid_assay_real_time_measurement_is_not_allowed"), Answer(program, DialogResult.OK));
                // Cutting the call just added removes the step that broke the rule, so the next OK
                // can save.
                MenuItem(program, editor, "cut_child", program.OnUi(() => run.LastNode));
                Ok(program, editor);
                // An assay without labels and temperature steps is saved only when the user says so.
                Answer(program, DialogResult.Yes);
                Answer(program, DialogResult.Yes);
                // A successful save hides the editor and shows the manager again, whose list must
                // then hold code 11.
                Assert.True(SpinWait.SpinUntil(() => program.OnUi(() => !editor.Visible && manager.Visible), 30000));
                Assert.Contains("11", program.OnUi(() => ((ListView)RunningProgram.Find(manager, "assay_list")).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));

                db.assayRow row;
                // The stored row is read through the assay class rather than the screens. Its
                // xml_data is parsed into nodes to check structure and attributes.
                Assert.Equal(assay.error.ok, new assay(DatabaseConfig.db_connection_string, Program.TLOInstance).get_assay("11", out row));
                Assert.Equal("Goto and call", row.name);
                node read = new node(row.xml_data);
                node readProtocol = read.node_list.Single(n => n.type == node.node_type.protocol);
                node readGoto = readProtocol.node_list.Single();
                // readRun[0] is the call and readRun[1] the pasted protocol copy.
                node[] readRun = read.node_list.Single(n => n.type == node.node_type.assay_run).node_list.ToArray();
                node readCall = readRun[0];
                Assert.Equal(node.node_type.goto_block, readRun[1].node_list.Single().type);
                Assert.Equal("P1", readProtocol.get_attribute("protocol_name"));
                Assert.Equal(new[] { node.node_type.goto_block, node.node_type.call }, new[] { readGoto.type, readCall.type });
                Assert.Equal(new[] { "measure", "15" }, new[] { readGoto.get_attribute("target"), readGoto.get_attribute("heat_time") });
                Assert.Equal(new[] { "P1", "40" }, new[] { readCall.get_attribute("protocol"), readCall.get_attribute("cycle_count") });

                program.Click(manager, "btnNewAssay");
                editor = Shown<ucEditAssay>(program);
                // Loads the saved file into a second new-assay editor. The tree is looked up again
                // because this is another editor instance.
                file(editor, "loadToFileButton", "Open");
                tree = (TreeView)RunningProgram.Find(editor, "tree");
                Assert.True(SpinWait.SpinUntil(() => program.OnUi(() => tree.Nodes[0].GetNodeCount(true)) == nodes, 30000), "tree loaded");
                File.Delete(saved);
            }
        }

        [Fact]
        public void AnAnalyteIsSavedAndAnIllegalTriplexNameRefused()
        {
            using (RunningProgram program = LoggedIn())
            {
                program.Click(program.MainForm.uc_main_menu1, "bt_assay_manager");
                ucAssayManager manager = Shown<ucAssayManager>(program);

                program.Click(manager, "btnNewAnalyte");
                ucEditAnalyte editor = Shown<ucEditAnalyte>(program);
                SetText(program, editor, "analyte_id", "123");
                SetText(program, editor, "analyte_name", "Flu A");
                // Typed with a decimal comma. The query below expects it stored with a point, as
                // 2.5*x.
                SetText(program, editor, "calculation_equation", "2,5*x");
                Ok(program, editor);
                Assert.True(SpinWait.SpinUntil(() => !program.OnUi(() => editor.Visible), 30000));
                // Scalar reads one value straight from the program's database, apart from the
                // screens.
                Assert.Equal("Flu A", RunningProgram.Scalar("SELECT name FROM analyte WHERE analyte_id = '123'"));
                Assert.Equal("2.5*x", RunningProgram.Scalar("SELECT calculation_equation FROM analyte WHERE analyte_id = '123'"));
                Assert.Contains("123", program.OnUi(() => ((ListView)RunningProgram.Find(manager, "analyte_list")).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
                // A row the analyte object looked up is exported by it, and the file reads back.
                analyte analytes = new analyte(DatabaseConfig.db_connection_string);
                string file = Path.Combine(Path.GetTempPath(), "analyte-" + Guid.NewGuid() + ".an");
                // The row saved through the screen is looked up and written to a file. Reading
                // that file back returns its id.
                analytes.save_to_xml_file(file, analytes.get_analyte_row("123"));
                string id;
                Assert.Equal(analyte.error.ok, analytes.read_from_xml_file(file, out id));
                Assert.Equal("123", id);
                File.Delete(file);

                // A triplex analyte is named after its two analytes; "Flu B" is not.
                program.Click(manager, "btnNewAnalyte");
                editor = Shown<ucEditAnalyte>(program);
                SetText(program, editor, "analyte_id", "124");
                SetText(program, editor, "analyte_name", "Flu B");
                program.OnUi(() => ((ComboBox)RunningProgram.Find(editor, "assay_type")).SelectedItem = LanguageResource.GetString("assay_type_multiplex"));
                // The combo's index is one below the enum value, so triplex is picked by its value
                // minus one.
                program.OnUi(() => ((ComboBox)RunningProgram.Find(editor, "result_interpretation")).SelectedIndex = (int)assay.e_multiplex_assay_interpretation.triplex - 1);
                Ok(program, editor);
                // The name is refused with a message. The editor stays open and no row for 124 is
                // stored.
                Assert.Equal(LanguageResource.GetString("illegal_triplex_name_description"), Answer(program, DialogResult.OK));
                Assert.True(program.OnUi(() => editor.Visible));
                Assert.Equal(0L, Convert.ToInt64(RunningProgram.Scalar("SELECT COUNT(*) FROM analyte WHERE analyte_id = '124'")));
            }
        }

        [Fact]
        public void AnAssayExportedToAFileIsImportedIntoAFreshDatabase()
        {
            // A fresh database, deleted in finally. The test relies on
            // DatabaseConfig.db_connection_string naming the database NewDatabase created last.
            string first = RunningProgram.NewDatabase();
            string file = Path.Combine(Path.GetTempPath(), "assay-" + Guid.NewGuid() + ".as");
            string second = null;
            try
            {
                using (SqlCeConnection connection = new SqlCeConnection(DatabaseConfig.db_connection_string))
                {
                    connection.Open();
                    // The row is inserted with SQL, so the export does not depend on the editor
                    // screens. Parameters carry the XML text and the time.
                    SqlCeCommand insert = new SqlCeCommand("INSERT INTO assay (assay_id, name, description, xml_data, created_date, updated_date, updated_by) " +
                        "VALUES ('12', 'Exported', 'one protocol', @xml, @now, @now, 'admin')", connection);
                    insert.Parameters.AddWithValue("@xml", "<assay><protocol protocol_name=\"P1\" /></assay>");
                    insert.Parameters.AddWithValue("@now", DateTime.Now);
                    insert.ExecuteNonQuery();
                }
                assay assays = new assay(DatabaseConfig.db_connection_string, null);
                db.assayRow row;
                Assert.Equal(assay.error.ok, assays.get_assay("12", out row));
                assays.save_assay_to_xml_file(file, row);
                // The file is encrypted: the assay's text does not stand in it.
                Assert.DoesNotContain("protocol_name", File.ReadAllText(file));

                // A second fresh database. A new assay object is built on the connection string,
                // and the import must recreate the row there with the same id.
                second = RunningProgram.NewDatabase();
                string id;
                assays = new assay(DatabaseConfig.db_connection_string, null);
                Assert.Equal(assay.error.ok, assays.read_assay_from_xml_file(file, out id));
                Assert.Equal("12", id);
                Assert.Equal(assay.error.ok, new assay(DatabaseConfig.db_connection_string, null).get_assay("12", out row));
                // Name, description and XML text all arrive unchanged.
                Assert.Equal(new[] { "Exported", "one protocol", "<assay><protocol protocol_name=\"P1\" /></assay>" }, new[] { row.name, row.description, row.xml_data });

                // A file that is not an assay export is refused as one that does not read.
                File.WriteAllText(file, "not an assay");
                // Text that is not an export fails as a read error, not with another code.
                Assert.Equal(assay.error.xml_read_failed, assays.read_assay_from_xml_file(file, out id));
                // So is, for a BELNETOR_ADMIN, who may also import plain files, a plain file without the assay's text.
                UserCredentials.AcquireRole("admin", frmLogin.EncodePassword("Admin123"), DatabaseConfig.db_connection_string);
                File.WriteAllText(file, "<?xml version=\"1.0\"?><DocumentElement />");
                Assert.Equal(assay.error.xml_read_failed, assays.read_assay_from_xml_file(file, out id));
            }
            finally
            {
                // Both databases and the file are removed whatever the outcome. The second only if
                // it was created.
                File.Delete(first);
                File.Delete(file);
                if (second != null) File.Delete(second);
            }
        }

        [Fact]
        public void AUserIsAddedEditedAndDeleted()
        {
            using (RunningProgram program = LoggedIn())
            {
                program.Click(program.MainForm.uc_main_menu1, "bt_settings");
                ucSettings settings = Shown<ucSettings>(program);
                program.Click(settings, "btnUserManagement");
                ucUserManagement users = Shown<ucUserManagement>(program);
                ListView list = (ListView)RunningProgram.Find(users, "user_list");
                // Finds a list row by its fourth column, the user name. Null while the user is not
                // listed.
                Func<string, ListViewItem> item = name => program.OnUi(() => list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[3].Text == name));

                program.Click(users, "btnNewUser");
                ucEditUser editor = Shown<ucEditUser>(program);
                SetText(program, editor, "user_name", "jdoe");
                SetText(program, editor, "first_name", "John");
                SetText(program, editor, "last_name", "Doe");
                // The role is chosen by its localized text, so the pick works in the current
                // culture.
                program.OnUi(() => ((ComboBox)RunningProgram.Find(editor, "role")).SelectedItem = LanguageResource.GetString("CUST_USER"));
                SetText(program, editor, "password", "Abc1!xyz");
                SetText(program, editor, "password_confirm", "Abc1!xyz");
                Ok(program, editor);
                Assert.True(SpinWait.SpinUntil(() => item("jdoe") != null, 30000));
                // The user is stored with the password given, in the role chosen.
                Assert.Equal(UserCredentials.role.CUST_USER, UserCredentials.get_role_in_edit_user("jdoe", frmLogin.EncodePassword("Abc1!xyz"), DatabaseConfig.db_connection_string));

                program.OnUi(() => item("jdoe").Selected = true);
                program.Click(users, "btnEditUser");
                editor = Shown<ucEditUser>(program);
                Assert.Equal(LanguageResource.GetString("CUST_USER"), program.OnUi(() => RunningProgram.Find(editor, "role").Text));
                SetText(program, editor, "first_name", "Jane");
                Ok(program, editor);
                // The null-conditional allows for the row being briefly absent while the list
                // reloads.
                Assert.True(SpinWait.SpinUntil(() => item("jdoe")?.SubItems[2].Text == "Jane", 30000));

                // A new password is saved in the login's encoding; a weak one is refused.
                program.OnUi(() => item("jdoe").Selected = true);
                program.Click(users, "btnResetPassword");
                editor = Shown<ucEditUser>(program);
                SetText(program, editor, "password", "weak");
                SetText(program, editor, "password_confirm", "weak");
                Ok(program, editor);
                // The weak password is refused with a message, and the editor stays open for the
                // second try.
                Assert.Equal(LanguageResource.GetString("error_password_not_valid"), Answer(program, DialogResult.OK));
                SetText(program, editor, "password", "Xyz9#abc");
                SetText(program, editor, "password_confirm", "Xyz9#abc");
                Ok(program, editor);
                Assert.True(SpinWait.SpinUntil(() => !program.OnUi(() => editor.Visible), 30000));
                // The stored value equals EncodePassword of the plain text, the same encoding the
                // login uses.
                Assert.Equal(frmLogin.EncodePassword("Xyz9#abc"), RunningProgram.Scalar("SELECT password FROM [user] WHERE user_name = 'jdoe'"));

                program.OnUi(() => item("jdoe").Selected = true);
                program.Click(users, "btnDeleteUser");
                // Deleting also goes through the editor: OK, then a yes to the confirmation.
                editor = Shown<ucEditUser>(program);
                Ok(program, editor);
                Answer(program, DialogResult.Yes);
                Assert.True(SpinWait.SpinUntil(() => item("jdoe") == null, 30000));
                // Gone from the table as well as from the list.
                Assert.Equal(0L, Convert.ToInt64(RunningProgram.Scalar("SELECT COUNT(*) FROM [user] WHERE user_name = 'jdoe'")));
            }
        }

        [Fact]
        public void ALanguageSwitchIsStored()
        {
            using (RunningProgram program = LoggedIn())
            {
                // The finally block sets cultures[0] again, so later tests do not run with the
                // Spanish texts.
                CultureInfo spanish = LanguageResource.cultures.Single(c => c.Name == "es-ES");
                try
                {
                    program.Click(program.MainForm.uc_main_menu1, "bt_settings");
                    ucSettings settings = Shown<ucSettings>(program);
                    program.Click(settings, "btnLanguageSettings");
                    ucLanguageSettings language = Shown<ucLanguageSettings>(program);
                    // The combo's items are the CultureInfo objects themselves.
                    program.OnUi(() => ((ComboBox)RunningProgram.Find(language, "languageComboBox")).SelectedItem = spanish);
                    Ok(program, language);
                    // The message box after the switch is answered before the checks.
                    Answer(program, DialogResult.OK);

                    Assert.Equal(spanish, LanguageResource.GetCurrentCulture);
                    // Stored in the user's settings, which the next start reads.
                    Assert.Equal("es", new Properties.Settings().AppLanguage);
                    // The settings the switch did not change are stored with their values.
                    Assert.Equal(';', new Properties.Settings().LisSeparatorChar);
                    // The texts are the Spanish ones, and the English ones again after switching back.
                    Assert.Equal("Iniciar sesión", LanguageResource.GetString("login"));
                    LanguageResource.SetCulture(LanguageResource.cultures[0]);
                    Assert.Equal("Log in", LanguageResource.GetString("login"));
                }
                finally
                {
                    LanguageResource.SetCulture(LanguageResource.cultures[0]);
                }
            }
        }

        [Fact]
        public void AnInstrumentIsRenamed()
        {
            using (SimulatedInstrument instrument = new SimulatedInstrument())
            {
                // The simulated instrument brings its own running program.
                RunningProgram program = instrument.Program;
                instrument.Program.LogIn("admin", "Admin123");
                // Waiting for STANDBY lets the instrument connect before the configuration screen
                // is opened.
                instrument.WaitFor(DeviceStatus.STANDBY);
                string serial = instrument.Device.usbPortParams.instrument_serial_number;

                // Back on the main menu's tab.
                program.OnUi(() => program.MainForm.Controls.OfType<Crownwood.DotNetMagic.Controls.TabControl>().Single().SelectedIndex = 0);
                program.Click(program.MainForm.uc_main_menu1, "bt_settings");
                ucSettings settings = Shown<ucSettings>(program);
                program.Click(settings, "btnGeneralConfiguration");
                ucGeneralConfiguration configuration = Shown<ucGeneralConfiguration>(program);
                // Column 0 holds the name and column 1 the serial. Row 0 must be the connected
                // instrument.
                DataGridView names = (DataGridView)RunningProgram.Find(configuration, "dataGridView1");
                // The connected instrument is listed under its stored name.
                Assert.Equal(new object[] { RunningProgram.Scalar("SELECT name FROM device WHERE serial_number = @p0", serial), serial },
                    program.OnUi(() => new[] { names[0, 0].Value, names[1, 0].Value }));
                program.OnUi(() => names[0, 0].Value = "Lab A");
                // An existing folder is put in the LIS export field before OK.
                SetText(program, configuration, "lisExportFolderTextBox", Path.GetTempPath());
                Ok(program, configuration);

                // "Lab A".Equals(...) turns a null or missing row into false rather than an
                // exception.
                Assert.True(SpinWait.SpinUntil(() => "Lab A".Equals(RunningProgram.Scalar("SELECT name FROM device WHERE serial_number = @p0", serial)), 30000), "name stored");
                // The instrument's tab title follows the new name.
                Assert.True(SpinWait.SpinUntil(() => program.OnUi(() => instrument.Device.GetTabPage().Title) == "Lab A", 30000), "tab renamed");
            }
        }

        [Fact]
        public void ALotBarcodeIsDecodedAndStoredAndAMistypedOneRefused()
        {
            // type 1, lot, assay, analyte, two labels of limits, expiry month 240, check digits
            string qualitative = "112345111230010000012050025001000001205002524098";
            // type 2 (AD): the same fields and then A1, A2, signed C1 and C2
            string ad = "254321111240010000012050025001000001205002512500800101500007524095";
            using (RunningProgram program = LoggedIn())
            {
                program.Click(program.MainForm.uc_main_menu1, "bt_parameters");
                ucLotDataParameter lots = Shown<ucLotDataParameter>(program);
                // Types the barcode, presses OK, and returns the text of the message box,
                // answering it OK. Each scan here ends in a box.
                Func<string, string> scan = barcode =>
                {
                    SetText(program, lots, "barcode", barcode);
                    Ok(program, lots);
                    return Answer(program, DialogResult.OK);
                };

                // The first 46 characters plus "99" keep the length of 48 but change the check
                // digits. The lot is refused and no row for 12345 exists.
                Assert.Equal(LanguageResource.GetString("lot_checksum_error"), scan(qualitative.Substring(0, 46) + "99"));
                Assert.Equal(0L, Convert.ToInt64(RunningProgram.Scalar("SELECT COUNT(*) FROM lot WHERE lot_id = '12345'")));

                // The lot is stored even though its assay is not installed; the user is told.
                Assert.StartsWith(LanguageResource.GetString("lot_assay_not_found"), scan(qualitative));
                Assert.Equal("11", RunningProgram.Scalar("SELECT assay_id FROM lot WHERE lot_id = '12345'"));
                Assert.Equal(1200.0, Convert.ToDouble(RunningProgram.Scalar("SELECT label1_high_failure_limit FROM lot WHERE lot_id = '12345'")));
                Assert.Equal(new DateTime(2028, 12, 1), Convert.ToDateTime(RunningProgram.Scalar("SELECT expiration_date FROM lot WHERE lot_id = '12345'")));

                scan(ad);
                // The four coefficient columns are read one by one, each converted to double.
                Assert.Equal(new[] { 1.25, 0.8, 1.5, -0.75 }, new[] { "a1", "a2", "c1", "c2" }.Select(c => Convert.ToDouble(RunningProgram.Scalar("SELECT " + c + " FROM lot WHERE lot_id = '54321'"))));
                Assert.Equal("124", RunningProgram.Scalar("SELECT analyte_id1 FROM lot WHERE lot_id = '54321'"));
            }
        }

        [Fact]
        public void TheLogViewListsTheLinesOfTheThreeLogs()
        {
            // A unique mark, so lines left from earlier runs are not taken for these. The time
            // uses the log's timestamp format.
            string mark = Guid.NewGuid().ToString("N");
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff");
            // Lines as log4net_config.xml writes them to the files the viewer reads; the main log
            // also holds a line that is not in that form, which must not stop the lines after it.
            var logs = new[]
            {
                new { File = directories.measure_log, Button = "rb_main", Lines = new[] { main_log.log_type_tag + " - all - main " + mark, "only two fields", main_log.log_type_tag + " - all - after " + mark } },
                new { File = directories.audit_log, Button = "auditButton", Lines = new[] { audit.audit_tag + " - all - audit " + mark } },
                new { File = directories.severe_log, Button = "rb_severe", Lines = new[] { main_log.severe_log_type_tag + " - all - severe " + mark } },
            };
            // Each log's bytes before the test, or null where the file did not exist. The finally
            // block writes them back or deletes the file.
            var before = logs.ToDictionary(l => l.File, l => File.Exists(Path.Combine(directories.log_path, l.File)) ? File.ReadAllBytes(Path.Combine(directories.log_path, l.File)) : null);
            try
            {
                foreach (var log in logs)
                    File.AppendAllLines(Path.Combine(directories.log_path, log.File), log.Lines.Select(line => time + " - " + line));
                using (RunningProgram program = LoggedIn())
                {
                    program.Click(program.MainForm.uc_main_menu1, "bt_service");
                    ucService service = Shown<ucService>(program);
                    program.Click(service, "buttonLogViewer");
                    LogViewForm view = (LogViewForm)program.WaitForForm(f => f is LogViewForm);
                    DataGridView grid = (DataGridView)RunningProgram.Find(view, "logGrid");
                    // Column 5 holds the message text of each listed line.
                    Func<string[]> listed = () => program.OnUi(() => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[5].Value).ToArray());

                    foreach (var log in logs)
                    {
                        program.OnUi(() => ((RadioButton)RunningProgram.Find(view, log.Button)).Checked = true);
                        // Update is ignored while a list is still being built, so it is pressed until the lines show.
                        Assert.True(SpinWait.SpinUntil(() =>
                        {
                            program.Click(view, "bt_update");
                            Thread.Sleep(300);
                            // Only lines with the mark are checked, by the text after their last "
                            // - ". "<time> - <tag> - all - after <mark>" must show as "after
                            // <mark>", so the bad middle line must not hide the one after it.
                            return log.Lines.Where(line => line.Contains(mark)).All(line => listed().Contains(line.Substring(line.LastIndexOf(" - ") + 3)));
                        }, 30000), log.Button);
                    }
                    // Closes the viewer before the program is disposed.
                    program.Click(view, "closeButton");
                }
            }
            finally
            {
                foreach (var log in logs)
                {
                    if (before[log.File] == null) File.Delete(Path.Combine(directories.log_path, log.File));
                    else File.WriteAllBytes(Path.Combine(directories.log_path, log.File), before[log.File]);
                }
            }
        }

        [Fact]
        public void ADatabaseBackupIsMade()
        {
            using (RunningProgram program = LoggedIn())
            {
                // Named after today's date and deleted first, so the comparison below sees a file
                // this run made.
                string backup = Path.Combine(directories.backup_path, "BackupDB" + DateTime.Now.ToString("yyyyMMdd") + ".sdf");
                File.Delete(backup);
                // The backup is of db.sdf beside the program, where the program keeps its database.
                string database = Path.Combine(Application.StartupPath, "db.sdf");
                // The test's database is copied over db.sdf beside the program, since that file is
                // what is backed up.
                File.Copy(program.Database, database, true);
                program.Click(program.MainForm.uc_main_menu1, "bt_service");
                ucService service = Shown<ucService>(program);
                program.Click(service, "buttonBackupDatabase");
                // Yes to the question, then the save dialog appears.
                Answer(program, DialogResult.Yes);
                // The save dialog offers the day's backup file in the backup folder; the user saves.
                Form dialog = program.WaitForForm(f => f.GetType().Name == "DialogForm");
                program.OnUi(() => { Descendants(dialog).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Save").PerformClick(); return 0; });
                Assert.Equal(LanguageResource.GetString("backup_done"), Answer(program, DialogResult.OK));

                // The backup must equal db.sdf byte for byte. db.sdf is then removed, and the
                // stored backup date must be under five minutes old.
                Assert.Equal(File.ReadAllBytes(database), File.ReadAllBytes(backup));
                File.Delete(database);
                Assert.True((DateTime.Now - Convert.ToDateTime(RunningProgram.Scalar("SELECT last_backup_date FROM configuration"))).TotalMinutes < 5);
            }
        }
    }
}
