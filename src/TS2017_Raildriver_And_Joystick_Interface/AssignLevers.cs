/*
 * Maps each loco lever name to a controller axis and keeps the mapping in
 * Settings\LeverSettings.xml beside the executable. The caller sets leverNames, clsInput and
 * simpleThrottleAndBrake before the form loads: Load builds one grid row per name, then fills rows
 * from the XML file or, if there is no file, writes a default file. Right-clicking a row stores
 * its index in rowNumber and opens a menu whose handlers assign an axis through
 * clsInput.AssignControllerAxis or clear it. Left-clicking the reverse column toggles that flag.
 * Every edit sets saveRequired, and the OK button and form closing both ask before SaveData
 * rewrites the whole file from the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    internal partial class AssignLevers : Form
    {
        internal AssignLevers()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Name of the lever being assigned, set just before clsInput.AssignControllerAxis is
        /// called so the input code can read it back from the form.
        /// </summary>
        internal string selectedLever { get; set; }
        internal Input clsInput { get; set; }
        internal List<string> leverNames { get; set; }

        /// <summary>
        /// Index of the data row last right-clicked; both context menu handlers act on this row
        /// rather than the current selection.
        /// </summary>
        int rowNumber;
        /// <summary>
        /// Set by any toggle, assignment or delete, and cleared after the save prompt so the user
        /// is asked only once per set of changes.
        /// </summary>
        bool saveRequired;
        /// <summary>
        /// When true, toggling the reverse flag on row 2 is copied to row 4; the copy from row 4 to
        /// row 2 happens whether or not this is set.
        /// </summary>
        internal bool simpleThrottleAndBrake;

        private void AssignLevers_Load(object sender, EventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            foreach (string name in leverNames)
            {
                // Cells start as empty strings rather than null, so the many Value.ToString()
                // calls elsewhere don't fail on rows with no saved settings.
                dgvLevers.Rows.Add(new object[] { name, "", "", "", false });
            }

            if (File.Exists(Application.StartupPath + @"\Settings\LeverSettings.xml"))
            {
                XDocument settingsXml = XDocument.Load(Application.StartupPath + @"\Settings\LeverSettings.xml");
                // Each Levers element is applied to the first row with the same lever name.
                // Elements with no matching row are ignored, and if two elements name the same
                // lever the later one wins.
                foreach (XElement elements in settingsXml.Descendants("Levers"))
                {
                    foreach (DataGridViewRow row in dgvLevers.Rows)
                    {
                        if (row.Cells[0].Value.ToString() == elements.Element("Lever").Value)
                        {
                            row.Cells[1].Value = elements.Element("JoystickGuid").Value;
                            row.Cells[2].Value = elements.Element("JoystickName").Value;
                            row.Cells[3].Value = elements.Element("JoystickAxis").Value;
                            // The stored text "true" or "false" matches the column's TrueValue and
                            // FalseValue strings, so the toggle in dgvLevers_CellMouseUp
                            // recognises it.
                            row.Cells[4].Value = elements.Element("ReverseDirection").Value;

                            break;
                        }
                    }
                }
            }
            else
            {
                // With no settings file, a default file is written listing these 22 names with
                // empty assignments. The grid rows keep their blank values, and the rows still
                // come from leverNames, not from this list.
                string[] locoQuadrants = { "Reverser", "Throttle", "ThrottleAndBrake", "DynamicBrake", "TrainBrake", "LocoBrake", "Wiper", "Lights", "Blower", "CruiseControl", "CylinderCock", "Damper", "ExhaustInjectorSteam", "ExhaustInjectorWater", "FireboxDoor", "Gears", "HandBrake", "LargeEjector", "LiveInjectorSteam", "LiveInjectorWater", "SmallEjector", "Stoking" };
                XDocument locoLevers = new XDocument(new XElement("Joystick_Levers"));

                for (int i = 0; i < locoQuadrants.Length; i++)
                {
                    XElement levers = new XElement("Levers",
                                   new XElement("Lever", locoQuadrants[i]),
                                   new XElement("JoystickGuid", string.Empty),
                                   new XElement("JoystickName", string.Empty),
                                   new XElement("JoystickAxis", string.Empty),
                                   new XElement("ReverseDirection", false));

                    locoLevers.Root.Add(levers);
                }

                locoLevers.Save(Application.StartupPath + @"\Settings\LeverSettings.xml");
            }
        }

        private void SaveData()
        {
            XDocument locoLevers = new XDocument(new XElement("Joystick_Levers"));

            // The file is rebuilt from the grid in row order, so any lever in the old file that
            // has no grid row is dropped on save.
            for (int r = 0; r < dgvLevers.Rows.Count; r++)
            {
                XElement levers = new XElement("Levers",
                               new XElement("Lever", dgvLevers.Rows[r].Cells["Lever"].Value.ToString()),
                               new XElement("JoystickGuid", dgvLevers.Rows[r].Cells["JoystickGuid"].Value.ToString()),
                               new XElement("JoystickName", dgvLevers.Rows[r].Cells["JoystickName"].Value.ToString()),
                               new XElement("JoystickAxis", dgvLevers.Rows[r].Cells["JoystickAxis"].Value.ToString()),
                               new XElement("ReverseDirection", dgvLevers.Rows[r].Cells["ReverseDirection"] == null || string.IsNullOrEmpty(dgvLevers.Rows[r].Cells["ReverseDirection"].Value.ToString()) ? "false" : dgvLevers.Rows[r].Cells["ReverseDirection"].Value.ToString()));

                locoLevers.Root.Add(levers);
            }

            locoLevers.Save(Application.StartupPath + @"\Settings\LeverSettings.xml");
        }

        /// <summary>
        /// Sets clsInput.running to false and leaves the form, using the button's DialogResult of
        /// Cancel, which raises FormClosing. If saveRequired is still set, the user is asked there
        /// whether to save.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            //Close all input devices
            clsInput.running = false;
        }

        /// <summary>
        /// Runs before the OK DialogResult closes the form. Clearing saveRequired here stops
        /// AssignLevers_FormClosing from asking the same question a second time.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //Save
            if (saveRequired)
            {
                if (MessageBox.Show("Do you wish to save the changes you have made?", "Save Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SaveData();
                }
                saveRequired = false;
            }
        }

        private void dgvLevers_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // RowIndex is -1 for the column header, so right-clicking the header opens no
                // menu.
                if (e.RowIndex != -1)
                {
                    rowNumber = e.RowIndex;

                    // Delete is offered only when the row shows a joystick name, so an unassigned
                    // row only offers Assign.
                    if (string.IsNullOrEmpty(dgvLevers.Rows[rowNumber].Cells["JoystickName"].Value.ToString()))
                    {
                        mnuDeleteControllerAxis.Visible = false;
                    }
                    else
                    {
                        mnuDeleteControllerAxis.Visible = true;
                    }

                    // The menu is shown at the screen cursor position, not at the cell, so it
                    // opens where the mouse was released.
                    mnuRightClick.Show(Cursor.Position);
                }
            }
            //Reverse
            else
            {
                // Any button other than the right one reaches this branch. Because the grid's
                // EditMode is EditProgrammatically, this code is the only thing that changes the
                // check box.
                if (e.ColumnIndex == 4 && e.RowIndex != -1)
                {
                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgvLevers.Rows[e.RowIndex].Cells[4];
                    if (chk.Value != null)
                    {
                        // Only a value equal to FalseValue ("false") turns on. Any other value,
                        // including "true" loaded from the file, becomes FalseValue. A null cell
                        // is set to true.
                        if (chk.Value.Equals(chk.FalseValue))
                        {
                            chk.Value = chk.TrueValue;
                        }
                        else
                        {
                            chk.Value = chk.FalseValue;
                        }
                    }
                    else
                    {
                        chk.Value = true;
                    }

                    //Sync the ReverseDirection to Dynamic and Throttle (and vice versa)
                    if (e.RowIndex == 2 && simpleThrottleAndBrake)
                    {
                        DataGridViewCheckBoxCell chkDynamic = (DataGridViewCheckBoxCell)dgvLevers.Rows[4].Cells[4];
                        if (chk.Value != null)
                        {
                            chkDynamic.Value = chk.Value;
                        }
                    }
                    else if (e.RowIndex == 4)
                    {
                        DataGridViewCheckBoxCell chkThrottleAndBrake = (DataGridViewCheckBoxCell)dgvLevers.Rows[2].Cells[4];
                        if (chk.Value != null)
                        {
                            chkThrottleAndBrake.Value = chk.Value;
                        }
                    }

                    saveRequired = true;
                }
            }
        }

        private void mnuAssignControllerAxis_Click(object sender, EventArgs e)
        {
            Color startColour;
            Color flashColour = Color.Yellow;
            // The current joystick name is kept so it can be put back if nothing is assigned or
            // the user cancels at the duplicate prompt.
            string ControllerName = dgvLevers.Rows[rowNumber].Cells["JoystickName"].Value.ToString();

            //Flash cell colour
            startColour = dgvLevers.Rows[rowNumber].Cells["JoystickName"].Style.BackColor;
            dgvLevers.Rows[rowNumber].Cells["JoystickName"].Style.BackColor = flashColour;
            // Overwriting JoystickName with this prompt also means the row being assigned can't
            // match itself in the duplicate check further down.
            dgvLevers.Rows[rowNumber].Cells["JoystickName"].Value = "Move the Joystick axis you wish to assign within 10 seconds";

            // clsInput.running is true only for the length of the AssignControllerAxis call and is
            // reset straight after it.
            clsInput.running = true;
            selectedLever = dgvLevers.Rows[rowNumber].Cells["Lever"].Value.ToString();
            // As used below, the result holds the joystick guid, joystick name and axis at indexes
            // 0, 1 and 2. An empty guid means no axis was picked.
            string[] lever = clsInput.AssignControllerAxis(false);
            clsInput.running = false;

            //Restore colour
            dgvLevers.Rows[rowNumber].Cells["JoystickName"].Style.BackColor = startColour;

            if (!string.IsNullOrEmpty(lever[0]))
            {
                //Throttle assigned to the combined ThrottleAndBrake lever
                if (dgvLevers.Rows[rowNumber].Cells["Lever"].Value.ToString().Equals("Throttle") && lever[2].Equals("ThrottleAndBrake"))
                {
                    DialogResult assignResult = MessageBox.Show("Do you wish to assign the Throttle to the Whole ThrottleAndBrake lever?", "Confirm Assignment", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (assignResult == DialogResult.No)
                    {
                        lever[2] = "Throttle";
                    }

                    foreach (DataGridViewRow dynamicRow in dgvLevers.Rows)
                    {
                        if (dynamicRow.Cells["Lever"].Value.ToString().Equals("DynamicBrake"))
                        {
                            // A DynamicBrake row using the combined or dynamic half is either
                            // cleared (Yes) or set to "DynamicBrake" (No), so the two rows end up
                            // on different halves or the DynamicBrake row is left empty.
                            if (dynamicRow.Cells["JoystickAxis"].Value.ToString().Equals("ThrottleAndBrake") || dynamicRow.Cells["JoystickAxis"].Value.ToString().Equals("DynamicBrake"))
                            {
                                assignResult = MessageBox.Show("Do you wish to remove the assignment of the " + dynamicRow.Cells["JoystickAxis"].Value.ToString() + " to the DynamicBrake?", "Confirm Assignment", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (assignResult == DialogResult.Yes)
                                {
                                    dynamicRow.Cells["JoystickGuid"].Value = string.Empty;
                                    dynamicRow.Cells["JoystickName"].Value = string.Empty;
                                    dynamicRow.Cells["JoystickAxis"].Value = string.Empty;

                                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dynamicRow.Cells["ReverseDirection"];
                                    chk.Value = chk.FalseValue;
                                }
                                else
                                {
                                    dynamicRow.Cells["JoystickAxis"].Value = "DynamicBrake";
                                }
                            }
                        }
                    }
                }

                //DynamicBrake assigned to a Raildriver lever
                if (dgvLevers.Rows[rowNumber].Cells["Lever"].Value.ToString().Equals("DynamicBrake") && lever[1].StartsWith("Raildriver"))
                {
                    if (MessageBox.Show("Do you wish to assign the DynamicBrake to the Whole ThrottleAndBrake lever?", "Confirm Assignment", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        lever[2] = "DynamicBrake";
                    }

                    foreach (DataGridViewRow throttleRow in dgvLevers.Rows)
                    {
                        if (throttleRow.Cells["Lever"].Value.ToString().Equals("Throttle"))
                        {
                            // This mirrors the Throttle case above: the Throttle row is either
                            // cleared or kept on the "Throttle" half.
                            if (throttleRow.Cells["JoystickAxis"].Value.ToString().Equals("ThrottleAndBrake") || throttleRow.Cells["JoystickAxis"].Value.ToString().Equals("Throttle"))
                            {
                                if (MessageBox.Show("Do you wish to remove the assignment of the " + throttleRow.Cells["JoystickAxis"].Value.ToString() + " to the Throttle?", "Confirm Assignment", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    throttleRow.Cells["JoystickGuid"].Value = string.Empty;
                                    throttleRow.Cells["JoystickName"].Value = string.Empty;
                                    throttleRow.Cells["JoystickAxis"].Value = string.Empty;

                                    DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)throttleRow.Cells["ReverseDirection"];
                                    chk.Value = chk.FalseValue;
                                }
                                else
                                {
                                    throttleRow.Cells["JoystickAxis"].Value = "Throttle";
                                }
                            }
                        }
                    }
                }

                //Advise user that they have chosen a control already assigned
                foreach (DataGridViewRow row in dgvLevers.Rows)
                {
                    // A row counts as a duplicate only when guid, joystick name and axis all
                    // match. Yes clears that row, No keeps both assignments, and Cancel abandons
                    // this one. Changes already made by the Throttle and DynamicBrake prompts
                    // above stay in place on Cancel.
                    if (row.Cells["JoystickGuid"].Value.ToString().Equals(lever[0]) && row.Cells["JoystickName"].Value.ToString().Equals(lever[1]) && row.Cells["JoystickAxis"].Value.ToString().Equals(lever[2]))
                    {
                        DialogResult result1 = MessageBox.Show("The lever\r\n" + lever[1] + "." + lever[2] + "\r\nHas already been allocated to\r\n" + row.Cells["Lever"].Value.ToString() + "\r\n\nDo you wish to remove the other allocation", "Already Allocated", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly);
                        if (result1 == DialogResult.Yes)
                        {
                            row.Cells["JoystickGuid"].Value = string.Empty;
                            row.Cells["JoystickName"].Value = string.Empty;
                            row.Cells["JoystickAxis"].Value = string.Empty;

                            DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)row.Cells["ReverseDirection"];
                            chk.Value = chk.FalseValue;
                        }
                        else if (result1 == DialogResult.Cancel)
                        {
                            // Cancel puts back the name saved at the start. The guid and axis
                            // cells were never changed, so the row is back to how it was.
                            dgvLevers.Rows[rowNumber].Cells["JoystickName"].Value = ControllerName;
                            return;
                        }
                    }
                }

                dgvLevers.Rows[rowNumber].Cells["JoystickGuid"].Value = lever[0];
                dgvLevers.Rows[rowNumber].Cells["JoystickName"].Value = lever[1];
                dgvLevers.Rows[rowNumber].Cells["JoystickAxis"].Value = lever[2];
                saveRequired = true;
            }
            else
            {
                // When no axis was picked, only the name needs restoring, because just the name
                // cell held the prompt text.
                dgvLevers.Rows[rowNumber].Cells["JoystickName"].Value = ControllerName;
            }
        }

        private void mnuDeleteControllerAxis_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("Are you sure you want to delete the assignment to " + dgvLevers.Rows[rowNumber].Cells["Lever"].Value.ToString(), "Confirm Delete", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Both No and Cancel leave the row unchanged.
            if (dialogResult == DialogResult.Cancel || dialogResult == DialogResult.No)
            {
                return;
            }

            dgvLevers.Rows[rowNumber].Cells["JoystickGuid"].Value = string.Empty;
            dgvLevers.Rows[rowNumber].Cells["JoystickName"].Value = string.Empty;
            dgvLevers.Rows[rowNumber].Cells["JoystickAxis"].Value = string.Empty;

            DataGridViewCheckBoxCell chk = (DataGridViewCheckBoxCell)dgvLevers.Rows[rowNumber].Cells["ReverseDirection"];
            // Setting the string FalseValue, rather than a bool, keeps the cell in the "false"
            // form that the toggle and SaveData expect.
            chk.Value = chk.FalseValue;

            saveRequired = true;
        }

        /// <summary>
        /// This runs for every close, whether by OK, Cancel or the window's close box. The user can
        /// choose to save or not, but the close itself is never stopped.
        /// </summary>
        private void AssignLevers_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Save
            if (saveRequired)
            {
                if (MessageBox.Show("Do you wish to save the changes you have made?", "Save Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SaveData();
                }
                saveRequired = false;
            }
        }
    }
}
