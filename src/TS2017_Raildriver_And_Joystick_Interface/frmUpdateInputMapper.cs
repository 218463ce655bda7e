/*
 * Loads an XML map into the dgvMap grid, lets the user edit, add and delete rows, checks the
 * values and writes the file back. In button mode each InputMapper element becomes a row, and a
 * save rebuilds every InputMapper element from the grid; rows for new inputs come from clsInput's
 * capture calls. In lever mode each row's Tag holds the ControlName it was loaded or last saved
 * with. Edits become LeverDataChanges records keyed by row index, so a save touches only the
 * TrainControls elements those records name. The loading flag keeps grid change events quiet while
 * Load fills the grid, and saveRequired drives the prompt on closing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Edits the loaded button map (mode "ButtonMapper": which device input sends which keys) or
    /// the loaded lever map (mode "LeverMapper": how each loco control follows its cab lever). The
    /// file names come from Form1's static map names; the caller reloads the map afterwards.
    /// </summary>
    internal partial class frmUpdateInputMapper : Form
    {
        internal frmUpdateInputMapper()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before Load, which reads buttonMode to pick the file, columns and buttons;
        /// any value other than "ButtonMapper" selects lever mode.
        /// </summary>
        internal string mode { get; set; }
        /// <summary>
        /// In button mode this loads the blank template and makes save ask for a file name; save
        /// clears it, so later saves go to the chosen file.
        /// </summary>
        internal bool newMap { get; set; }
        /// <summary>
        /// Supplies the capture calls and the attached-joystick table; deviceName copes with it
        /// being null.
        /// </summary>
        internal Input clsInput { get; set; }
        /// <summary>
        /// Set after each successful button-map save and never cleared in this form.
        /// </summary>
        internal bool buttonMapChanged { get; set; }

        private static readonly string[] buttonColumns = { "ControllerGuid", "Button", "Control", "Key", "Extended_Key_1", "Extended_Key_2", "State", "Delay_ms" };
        private static readonly string[] leverColumns = { "ControlGroup", "ControlName", "AssignedTo", "Enabled", "Direction", "RangeValues", "NotchValues", "NotchNames", "UseNotches" };

        /// <summary>
        /// Kept from Load to save, so elements of the file other than the ones rewritten survive a
        /// save.
        /// </summary>
        private XDocument doc;
        private bool saveRequired;
        /// <summary>
        /// Setting cell values raises CellValueChanged, so without this flag every loaded row would
        /// mark the map unsaved and, in lever mode, create a change record.
        /// </summary>
        private bool loading;
        /// <summary>
        /// At most one live record per grid row; rowNumber must follow the row's index as rows
        /// above it are deleted.
        /// </summary>
        private List<LeverDataChanges> leverChanges = new List<LeverDataChanges>();

        private bool buttonMode
        {
            get { return mode == "ButtonMapper"; }
        }

        private void frmUpdateInputMapper_Load(object sender, EventArgs e)
        {
            loading = true;
            btnAddButton.Visible = buttonMode;
            btnAddAxis.Visible = buttonMode;
            btnAddControl.Visible = !buttonMode;

            if (buttonMode)
            {
                doc = newMap ? XDocument.Load(Form1.appPath + @"Settings\BlankButtonMapper.xml") : XDocument.Load(Form1.longButtonMapName);
                // The leading empty entry lets a key cell be cleared; ordinal sort gives a stable,
                // culture-independent order.
                List<string> keys = new List<string> { string.Empty };
                keys.AddRange(Input.DX_Keys.Keys.OrderBy(k => k, StringComparer.Ordinal));
                foreach (string name in buttonColumns)
                {
                    DataGridViewColumn column;
                    // Matches "Key", "Extended_Key_1" and "Extended_Key_2", the three key columns
                    // that checkButtonMap also validates.
                    if (name.StartsWith("Key") || name.StartsWith("Extended"))
                    {
                        column = comboColumn(keys);
                    }
                    else if (name == "State")
                    {
                        column = comboColumn(new[] { string.Empty, "Pressed", "Released" });
                    }
                    else
                    {
                        column = new DataGridViewTextBoxColumn();
                    }
                    column.Name = name;
                    column.HeaderText = name.Replace('_', ' ');
                    // These two are filled only by capture, so they are locked against typing.
                    column.ReadOnly = name == "ControllerGuid" || name == "Button";
                    dgvMap.Columns.Add(column);
                }
                // Device is not in buttonColumns, so it is shown but never written to the file.
                dgvMap.Columns.Insert(1, new DataGridViewTextBoxColumn { Name = "Device", HeaderText = "Device", ReadOnly = true });
                // The hidden column still holds the value that save writes as ControllerGuid.
                dgvMap.Columns["ControllerGuid"].Visible = false;
                foreach (XElement mapping in doc.Descendants("InputMapper"))
                {
                    // A missing element becomes an empty string, so every row gets exactly
                    // buttonColumns.Length values in column order.
                    addButtonRow(buttonColumns.Select(c => (string)mapping.Element(c) ?? string.Empty).ToArray());
                }
            }
            else
            {
                doc = XDocument.Load(Form1.longLeverMapName);
                foreach (string name in leverColumns)
                {
                    DataGridViewColumn column;
                    switch (name)
                    {
                        case "Enabled": column = comboColumn(new[] { "Yes", "No" }); break;
                        case "Direction": column = comboColumn(new[] { "Normal", "Reversed" }); break;
                        case "UseNotches": column = comboColumn(new[] { string.Empty, "Yes", "No" }); break;
                        default: column = new DataGridViewTextBoxColumn(); break;
                    }
                    column.Name = name;
                    column.HeaderText = name;
                    dgvMap.Columns.Add(column);
                }
                foreach (XElement control in doc.Descendants("TrainControls"))
                {
                    // Unlike addButtonRow, lever-mode pick lists are not extended with values from
                    // the file.
                    int row = dgvMap.Rows.Add(leverColumns.Select(c => (object)((string)control.Element(c) ?? string.Empty)).ToArray());
                    // The Tag keeps the loaded name, so a row whose ControlName is edited can
                    // still be matched to its element on save.
                    dgvMap.Rows[row].Tag = (string)control.Element("ControlName") ?? string.Empty;
                }
            }
            lblStatus.Text = buttonMode ? "Add a button or an axis, then choose the keys it sends." : "Edit the loco's controls; notch values may carry N (neutral) or C (send continuously).";
            loading = false;
        }

        private static DataGridViewComboBoxColumn comboColumn(IEnumerable<string> items)
        {
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
            column.Items.AddRange(items.Cast<object>().ToArray());
            column.FlatStyle = FlatStyle.Flat;
            return column;
        }

        /// <summary>
        /// One mapping row; a value a pick list does not hold (from a hand-edited file) is added to it.
        /// </summary>
        private void addButtonRow(string[] values)
        {
            // Extending each pick list first makes every value a valid item before it is assigned
            // to its cell.
            for (int i = 0; i < buttonColumns.Length; i++)
            {
                DataGridViewComboBoxColumn combo = dgvMap.Columns[buttonColumns[i]] as DataGridViewComboBoxColumn;
                if (combo != null && !combo.Items.Contains(values[i]))
                {
                    combo.Items.Add(values[i]);
                }
            }
            int row = dgvMap.Rows.Add();
            for (int i = 0; i < buttonColumns.Length; i++)
            {
                dgvMap.Rows[row].Cells[buttonColumns[i]].Value = values[i];
            }
            dgvMap.Rows[row].Cells["Device"].Value = deviceName(values[0]);
        }

        private string deviceName(string guid)
        {
            JoystickDevices jd;
            // Falls back to showing the guid when there is no input object, no joystick table or
            // the device is not attached; TrimEnd drops trailing NUL characters from the name.
            if (clsInput != null && clsInput.attachedJoysticks != null && clsInput.attachedJoysticks.TryGetValue(guid, out jd))
            {
                return jd.joystick.Information.InstanceName.TrimEnd('\0');
            }
            return guid;
        }

        private void btnAddButton_Click(object sender, EventArgs e)
        {
            lblStatus.Text = "Press the button you wish to assign within 10 seconds";
            // Refresh repaints the label now, because the capture call that follows runs on the UI
            // thread before control returns to the message loop.
            lblStatus.Refresh();
            // running is true only for the length of the capture call.
            clsInput.running = true;
            string[] input = clsInput.AssignButtons();
            clsInput.running = false;
            addCaptured(input);
        }

        private void btnAddAxis_Click(object sender, EventArgs e)
        {
            lblStatus.Text = "Move the Joystick axis you wish to assign within 10 seconds";
            lblStatus.Refresh();
            clsInput.running = true;
            string[] input = clsInput.AssignControllerAxis(true);
            clsInput.running = false;
            // Axis capture can also report a Raildriver lever, which this map refuses.
            if (input[0] != null && input[0].StartsWith("Raildriver"))
            {
                MessageBox.Show("The Raildriver's levers can not be used as buttons.", "Button Map", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                lblStatus.Text = string.Empty;
                return;
            }
            addCaptured(input);
        }

        private void addCaptured(string[] input)
        {
            // An empty input[0] means nothing was captured; otherwise [0] is stored as
            // ControllerGuid, [2] as Button and [1] only appears in the status text.
            if (string.IsNullOrEmpty(input[0]))
            {
                lblStatus.Text = "Nothing was assigned";
                MessageBox.Show("No input was chosen within 10 seconds, so nothing was assigned.", "Button Map", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The remaining six columns start empty for the user to fill.
            addButtonRow(new[] { input[0], input[2], string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
            lblStatus.Text = input[1] + " " + input[2] + " added; choose its Key.";
            saveRequired = true;
        }

        private void btnAddControl_Click(object sender, EventArgs e)
        {
            // Nine values in leverColumns order, defaulting Enabled to "Yes" and Direction to
            // "Normal".
            int row = dgvMap.Rows.Add(string.Empty, string.Empty, string.Empty, "Yes", "Normal", string.Empty, string.Empty, string.Empty, string.Empty);
            // A null Tag gives the record an empty OldControlName.
            dgvMap.Rows[row].Tag = null;
            // newRow makes save append a new element instead of looking one up by name.
            leverChange(row).newRow = true;
            saveRequired = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvMap.CurrentRow == null) return;
            if (!buttonMode)
            {
                LeverDataChanges change = leverChange(dgvMap.CurrentRow.Index);
                // A row added since the last save has no element, so its record is dropped; an
                // existing row is flagged so save removes its element.
                if (change.newRow)
                {
                    leverChanges.Remove(change);
                }
                else
                {
                    change.deleteRow = true;
                }
                // Shifts later records to the indices they will have after removal, e.g. deleting
                // row 2 moves a record for row 5 to 4; the deleted row's own record keeps its
                // number.
                foreach (LeverDataChanges later in leverChanges.Where(c => c.rowNumber > dgvMap.CurrentRow.Index))
                {
                    later.rowNumber--;
                }
            }
            // Removal comes after the renumbering, because the loop above reads CurrentRow.Index.
            dgvMap.Rows.RemoveAt(dgvMap.CurrentRow.Index);
            saveRequired = true;
        }

        /// <summary>
        /// The pending change of a lever map row, made when the row is first edited.
        /// </summary>
        private LeverDataChanges leverChange(int row)
        {
            // Deleted records are skipped, so a row that moves into a deleted row's index gets a
            // record of its own.
            LeverDataChanges change = leverChanges.FirstOrDefault(c => c.rowNumber == row && !c.deleteRow);
            if (change == null)
            {
                change = new LeverDataChanges { rowNumber = row, OldControlName = (string)dgvMap.Rows[row].Tag ?? string.Empty };
                leverChanges.Add(change);
            }
            return change;
        }

        private void dgvMap_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for header cells.
            if (loading || e.RowIndex < 0) return;
            saveRequired = true;
            if (buttonMode) return;

            DataGridViewRow row = dgvMap.Rows[e.RowIndex];
            Func<string, string> cell = name => (row.Cells[name].Value ?? string.Empty).ToString().Trim();
            LeverDataChanges change = leverChange(e.RowIndex);
            // The whole row is copied on every change, so the record always holds the row's latest
            // complete values.
            change.ControlGroup = cell("ControlGroup");
            change.ControlName = cell("ControlName");
            change.AssignedTo = cell("AssignedTo");
            change.UseControl = cell("Enabled");
            change.Direction = cell("Direction");
            change.RangeValues = cell("RangeValues");
            change.NotchValues = cell("NotchValues");
            change.NotchNames = cell("NotchNames");
            change.UseNotches = cell("UseNotches");
        }

        private void dgvMap_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a combo choice at once, so CellValueChanged fires on selection instead of
            // when the cell is left.
            if (dgvMap.CurrentCell is DataGridViewComboBoxCell)
            {
                dgvMap.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvMap_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Stops the grid from throwing for a cell value it can not show or convert.
            e.ThrowException = false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            save();
        }

        /// <summary>
        /// Checks and writes the map. False when a value is refused or the user gave no file name.
        /// </summary>
        private bool save()
        {
            // Commits an edit still in progress, so it is checked and saved too.
            dgvMap.EndEdit();
            string error = buttonMode ? checkButtonMap() : checkLeverMap();
            if (error != null)
            {
                MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (buttonMode)
            {
                string fileName = Form1.longButtonMapName;
                if (newMap)
                {
                    SaveFileDialog saveFile = new SaveFileDialog();
                    saveFile.Filter = "(*.XML)|*.xml";
                    saveFile.InitialDirectory = Form1.buttonFolder;
                    saveFile.FileName = "New.xml";
                    // Cancelling the dialog returns false, which also keeps the form open when
                    // closing.
                    if (saveFile.ShowDialog() != DialogResult.OK) return false;
                    fileName = saveFile.FileName;
                }
                // All mappings are removed and rebuilt from the grid in display order, which also
                // drops deleted rows.
                doc.Descendants("InputMapper").Remove();
                foreach (DataGridViewRow row in dgvMap.Rows)
                {
                    doc.Root.Add(new XElement("InputMapper", buttonColumns.Select(c => new XElement(c, (row.Cells[c].Value ?? string.Empty).ToString().Trim()))));
                }
                doc.Save(fileName);
                // The shared map names now point at the written file.
                Form1.longButtonMapName = fileName;
                Form1.shortButtonMapName = Path.GetFileName(fileName);
                newMap = false;
                buttonMapChanged = true;
            }
            else
            {
                // A snapshot of the elements as loaded; elements appended during this save are not
                // searched.
                List<XElement> controls = doc.Descendants("TrainControls").ToList();
                foreach (LeverDataChanges change in leverChanges)
                {
                    // Matched by the name the row had when loaded or last saved; with duplicate
                    // names the first element wins.
                    XElement control = change.newRow ? null : controls.FirstOrDefault(c => (string)c.Element("ControlName") == change.OldControlName);
                    if (change.deleteRow)
                    {
                        if (control != null) control.Remove();
                        continue;
                    }
                    // An edited row with no matching element gets a new one, placed after the last
                    // TrainControls or at the end of the root.
                    if (control == null)
                    {
                        control = new XElement("TrainControls");
                        XElement last = doc.Descendants("TrainControls").LastOrDefault();
                        if (last != null) last.AddAfterSelf(control); else doc.Root.Add(control);
                    }
                    // Same order as leverColumns; UseControl is written as Enabled.
                    string[] values = { change.ControlGroup, change.ControlName, change.AssignedTo, change.UseControl, change.Direction, change.RangeValues, change.NotchValues, change.NotchNames, change.UseNotches };
                    for (int i = 0; i < leverColumns.Length; i++)
                    {
                        // SetElementValue replaces the child's value or creates the child when
                        // missing.
                        control.SetElementValue(leverColumns[i], values[i]);
                    }
                }
                doc.Save(Form1.longLeverMapName);
                // After clearing the records, the Tags take the saved names, so the next save
                // matches renamed controls by their new names.
                leverChanges.Clear();
                foreach (DataGridViewRow row in dgvMap.Rows)
                {
                    row.Tag = (row.Cells["ControlName"].Value ?? string.Empty).ToString().Trim();
                }
            }
            saveRequired = false;
            lblStatus.Text = "Saved";
            return true;
        }

        /// <summary>
        /// The first value sendkey could not use, or null.
        /// </summary>
        private string checkButtonMap()
        {
            foreach (DataGridViewRow row in dgvMap.Rows)
            {
                // Empty is allowed; "250" passes, while "-5" or "1.5" is refused.
                string delay = (row.Cells["Delay_ms"].Value ?? string.Empty).ToString().Trim();
                int ms;
                if (delay.Length > 0 && (!int.TryParse(delay, out ms) || ms < 0))
                {
                    return "Row " + (row.Index + 1) + ": Delay_ms \"" + delay + "\" must be empty or a whole number of milliseconds.";
                }
                foreach (string key in new[] { "Key", "Extended_Key_1", "Extended_Key_2" })
                {
                    string value = (row.Cells[key].Value ?? string.Empty).ToString().Trim();
                    // A key must be a key of Input.DX_Keys exactly as written; an empty cell is
                    // allowed.
                    if (value.Length > 0 && !Input.DX_Keys.ContainsKey(value))
                    {
                        return "Row " + (row.Index + 1) + ": " + value + " is not a key name.";
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The first value extractLeverNotches or TrainControlValues could not read, or null.
        /// </summary>
        private string checkLeverMap()
        {
            // Tracks names already seen, so the first empty or repeated ControlName stops the
            // check; the comparison is case-sensitive.
            HashSet<string> names = new HashSet<string>();
            foreach (DataGridViewRow row in dgvMap.Rows)
            {
                Func<string, string> cell = name => (row.Cells[name].Value ?? string.Empty).ToString().Trim();
                string where = "Row " + (row.Index + 1) + " (" + cell("ControlName") + "): ";
                if (cell("ControlName").Length == 0 || !names.Add(cell("ControlName")))
                {
                    return where + "every control needs its own ControlName.";
                }
                float value;
                // Comma-separated, with empty entries skipped; the invariant culture requires a
                // decimal point, so "0,5" is read as two values.
                foreach (string range in cell("RangeValues").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!float.TryParse(range, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        return where + "the range value \"" + range + "\" is not a number.";
                    }
                }
                foreach (string notch in cell("NotchValues").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // N and C in either case become spaces, so "0.5N" reads as "0.5 ", which
                    // parses because Float style allows surrounding white space.
                    string number = notch.ToLowerInvariant().Replace('n', ' ').Replace('c', ' ');
                    if (!float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        return where + "the notch value \"" + notch + "\" is not a number (N and C may follow it).";
                    }
                }
            }
            return null;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmUpdateInputMapper_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (clsInput != null)
            {
                // Stops any capture state before the form goes away.
                clsInput.running = false;
            }
            // Answering No closes the form without writing.
            if (saveRequired && MessageBox.Show("Do you wish to save the changes you have made?", "Save Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (!save())
                {
                    // A refused value or a cancelled file dialog keeps the form open.
                    e.Cancel = true;
                }
            }
        }
    }
}
