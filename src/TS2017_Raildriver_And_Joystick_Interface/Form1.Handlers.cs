using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class Form1 : Form
    {

        /// <summary>
        /// Copies a chosen button map to a new file, opens the mapper on the copy, then can write
        /// the copy's file name into one or more lever files.
        /// </summary>
        private void mnuCopyButtonMap_Click(object sender, EventArgs e)
        {
            string keymapPath = Application.StartupPath + "\\KeyMaps\\Buttons";
            string[] locoFileSplit = new string[3] { "", "", "" };
            string loadedLoco = Marshal.PtrToStringAnsi(Input.GetLocoName());
            string locoFileMapName = string.Empty;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = keymapPath;
            ofd.Filter = "(*.XML)|*.xml";

            if (ofd.ShowDialog() == DialogResult.Cancel) return;

            SaveFileDialog savefile = new SaveFileDialog();
            savefile.Filter = "(*.XML)|*.xml";
            savefile.InitialDirectory = keymapPath;

            if (!string.IsNullOrEmpty(loadedLoco))
            {
                loadedLoco = ts_methods.SanitizeFileName(loadedLoco);
                // The loaded loco name is split on ".." and its first two parts joined with "_" as
                // the suggested file name; for example "A..B..C" gives "A_B".
                locoFileSplit = loadedLoco.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries);
                locoFileMapName = locoFileSplit[0] + "_" + locoFileSplit[1];
                savefile.FileName = locoFileMapName;
            }

            if (savefile.ShowDialog() == DialogResult.Cancel) return;

            try
            {
                File.Copy(ofd.FileName, savefile.FileName, true);
            }
            catch (Exception exe)
            {
                MessageBox.Show("Unable to copy file\r\n" + exe.ToString(), "File Copy Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            // The short name is what gets shown and written into lever files as MapName; the long
            // name is the full path.
            shortButtonMapName = Path.GetFileName(savefile.FileName);
            longButtonMapName = savefile.FileName;

            frmUpdateInputMapper frmInputMapper = new frmUpdateInputMapper();
            frmInputMapper.Text = shortButtonMapName;
            frmInputMapper.mode = "ButtonMapper";
            frmInputMapper.clsInput = clsInput;
            // Modal, so UpdateMapData below reads the map only after the mapper is closed.
            frmInputMapper.ShowDialog();

            lblLoadedButtonMapName.Text = shortButtonMapName;
            UpdateMapData("ButtonMapper");

            if (MessageBox.Show("Do you wish to assign the new Button Map to a loco?", "Assign loco", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) == DialogResult.No) return;
            // No is the default button here, so pressing Enter does not assign the default map.
            if (shortButtonMapName == "Default_ButtonMapper.xml" && MessageBox.Show("You are about to assign the 'Default Button Mapper' which is assigned automatically, are you sure you want to do this?", "Button Map Error", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly) == DialogResult.No) return;

            // The loco's own lever folder is opened only when the map was saved under the
            // suggested loco name. Otherwise the map is not tied to the loaded loco, and browsing
            // starts at the lever root.
            if (String.IsNullOrEmpty(loadedLoco) || Path.GetFileNameWithoutExtension(savefile.FileName) != locoFileMapName)
            {
                ofd.InitialDirectory = leverFolder;
            }
            else
            {
                ofd.InitialDirectory = leverFolder + locoFileSplit[0] + "\\" + locoFileSplit[1];
            }

            // Clearing FileName stops the source map from being preselected. Multiselect lets one
            // map be assigned to several lever files at once.
            ofd.FileName = string.Empty;
            ofd.Multiselect = true;
            ofd.Filter = "*xml files (*.xml)|*.xml";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                foreach (string filesToSave in ofd.FileNames)
                {
                    XDocument updatemapper = XDocument.Load(filesToSave);
                    // ResetControls reads ButtonMap/MapName from the lever file, so an existing
                    // entry is overwritten and a missing one is added as the root's first child.
                    if (updatemapper.Root.Element("ButtonMap") != null)
                    {
                        updatemapper.Root.Element("ButtonMap").Element("MapName").Value = shortButtonMapName;
                    }
                    else
                    {
                        XElement controller = new XElement("ButtonMap", new XElement("MapName", shortButtonMapName));
                        updatemapper.Root.AddFirst(controller);
                    }
                    // Each selected lever file is overwritten in place.
                    updatemapper.Save(filesToSave);
                }
            }


        }

        /// <summary>
        /// Runs on every tick while Train Simulator is not in front, not only when focus is lost.
        /// Each such tick clears every Raildriver's buffer and calls resetControls.
        /// </summary>
        private void TSHasFocusTimer_Tick(object sender, EventArgs e)
        {
            currentWindow = NativeMethods.User32.GetForegroundWindow();
            // The window is matched by the exact title "Train Simulator".
            TSHandle = NativeMethods.User32.FindWindow(null, "Train Simulator");

            if (currentWindow == TSHandle)
            {
                tsHasFocus = true;
            }
            else
            {
               tsHasFocus = false;
               if (raildriverFound)
                {
                    foreach (RaildriverDevice raildevice in clsInput.attachedRaildrivers.Values)
                    {
                        raildevice.device.ClearBuffer();
                    }
                }
                resetControls();
            }
            Application.DoEvents();
        }

        private void dgvLeverAssignment_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button opens the menu, but only while not running.
            if (!running)
            {
                mnuLeverRightClick.Show(Cursor.Position);
            }
        }

        private void mnuCancel_Click(object sender, EventArgs e)
        {
            mnuLeverRightClick.Close();
        }

        private void mnuEditLeverNames_Click(object sender, EventArgs e)
        {
            mnuEditControlNames.PerformClick();
        }

        private void MnuEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (MnuEnabled.Checked)
            {
                MnuUpdateSerialData.Visible = true;
                // A new ClsOutput is created on every check. outputData is set only when port
                // names were found; otherwise it is not touched.
                Output = new ClsOutput();
                
                if (Output.portNames.Length > 0)
                {
                    outputData = true;
                }
            }
            else
            {
                if (Output != null)
                {
                    int count = Output.attachedSerialPorts.Count;
                    if (count > 0)
                    {
                        foreach (AttachedSerialPorts attachedSerialPort in Output.attachedSerialPorts)
                        {
                            // Only ports that are open get closed; Output is then dropped whether
                            // or not any were open.
                            if (attachedSerialPort.SerialPort.IsOpen)
                            {
                                attachedSerialPort.SerialPort.Close();
                            }
                        }
                    }
                    Output = null;
                }

                outputData = false;
                MnuUpdateSerialData.Visible = false;
            }
        }

        private void MnuUpdateSerialData_Click(object sender, EventArgs e)
        {
            if (outputData && Output != null)
            {
                frmOutput frmOutput = new frmOutput();
                frmOutput.Output = Output;
                frmOutput.ShowDialog();

                if (frmOutput.saveRequired)
                {
                    // Settings are saved only if the dialog flagged a change, but LoadSettings
                    // runs either way.
                    Output.SaveSetting();
                }
                Output.LoadSettings();
            }
        }

        private void MnuDefaultKeyboardDelay_MouseEnter(object sender, EventArgs e)
        {
            mnuDelay_ms.SelectedItem = delay.ToString();
        }

        private void MnuDelay_ms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If the item does not parse, TryParse sets delay to 0.
            int.TryParse(mnuDelay_ms.SelectedItem.ToString(), out delay);
        }

        private void NumberOfMonitorsAttached()
        {
            Screen[] numberOfScreens = Screen.AllScreens;
            int numScreens = numberOfScreens.Length;

            for (int i = 0; i < numScreens; i++)
            {
                // Entries read like "2 - 1920 x 1080" for the second screen; the list order
                // follows Screen.AllScreens.
                cboSelectedMonitor.Items.Add((i+1).ToString() + " - " + numberOfScreens[i].Bounds.Width.ToString() +" x "+ numberOfScreens[i].Bounds.Height.ToString());
            }

            cboSelectedMonitor.SelectedIndex = 0;
        }

        private void mnuCheckOnlineForUpdates_Click(object sender, EventArgs e)
        {
            CheckForUpdates(true);
        }

        private void cboSelectedMonitor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Zero-based, matching the Screen.AllScreens index, while the list text shows the
            // index plus one.
            monitorNumber = cboSelectedMonitor.SelectedIndex;
            mnuSettings.HideDropDown();
        }

        private void AppendTextToTextBox(System.Windows.Forms.TextBox textbox, string text, bool autoscroll)
        {
            // The position is read before Text is replaced, because replacing the text resets the
            // scroll position.
            int vertScrollPos = GetScrollPos(textbox.Handle, SB_VERT);

            // The whole text is replaced, not appended.
            textbox.Text = text;

            if (autoscroll)
            {
                // Posted rather than sent, so the scroll is queued behind the text change.
                PostMessageA(textbox.Handle, WM_VSCROLL, SB_BOTTOM, 0);
            }
            else
            {
                // SetScrollPos moves only the scroll bar; the WM_VSCROLL message moves the
                // content.
                SetScrollPos(textbox.Handle, SB_VERT, vertScrollPos, true);
                // The position goes in the high word of wParam and the scroll code in the low
                // word; for example, position 12 adds 12 × 65536 = 786432.
                PostMessageA(textbox.Handle, WM_VSCROLL, SB_THUMBPOSITION + 65536 * vertScrollPos, 0);
            }
        }

        //checks for updates online
        private void CheckForUpdates(bool ManualCheck)
        {
            CheckOnlineForUpdate clsCheckForUpdates = new CheckOnlineForUpdate();
            clsCheckForUpdates.CheckForUpdate(ManualCheck);
        }

        /// <summary>
        /// For the current loco, sets each control bound to a joystick button to 1 or 0 from that
        /// button's present state. It returns silently if the lever map, input mapper or button map
        /// file is missing.
        /// </summary>
        private void ResetControls()
        {
            string leverMapFile = "";
            string inputMapFile = "";
            string buttonMapName = "";
            string shift1 = "";
            string shift2 = "";
            string ControlName = "";

            //only continue if there is a lever assigned
            if (string.IsNullOrEmpty(currentLoco)) return;
            {
                // Polled first so currentButtonState below reflects the buttons now.
                clsInput.PollJoysticks();
                int controllerNumber;
                ts_methods.GetControlData(ref engineControls, appPath, railWorksPath);

                // currentLoco needs three ".."-separated parts; for example "A..B..C" gives
                // KeyMaps\Levers\A\B\C.xml.
                string[] locoSplit = currentLoco.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries);

                leverMapFile = appPath + "\\KeyMaps\\Levers\\" + locoSplit[0] + "\\" + locoSplit[1] + "\\" + locoSplit[2] + ".xml";
                if (!File.Exists(leverMapFile)) return;

                XDocument leverDoc = XDocument.Load(leverMapFile);


                inputMapFile = appPath + "\\InputMapper\\" + leverDoc.Root.Element("InputMapperFileName").Element("Name").Value.ToString();
                if (!File.Exists(inputMapFile)) return;

                // This is the ButtonMap/MapName that mnuCopyButtonMap_Click writes.
                buttonMapName = appPath + "\\KeyMaps\\Buttons\\" + leverDoc.Root.Element("ButtonMap").Element("MapName").Value.ToString();
                if (!File.Exists(buttonMapName)) return;
                XDocument buttonMapDoc = XDocument.Load(buttonMapName);

                foreach (XElement buttons in buttonMapDoc.Root.Descendants("InputMapper"))
                {
                    if (buttons.Element("State") != null)
                    {
                        if (!string.IsNullOrEmpty(buttons.Element("State").Value.ToString()) && !string.IsNullOrEmpty(buttons.Element("Button").Value.ToString()))
                        {
                            // The input mapper file is reread from the start for every button
                            // entry.
                            using (StreamReader sr = new StreamReader(inputMapFile))
                            {
                                while (!sr.EndOfStream)
                                {
                                    // Each line is read as control name, key, modifier; lines with
                                    // fewer than three fields are skipped.
                                    string[] split = sr.ReadLine().Split(new char[] { ',' });
                                    if (split.Length > 2 && split[1].Trim() == buttons.Element("Key").Value.ToString())
                                    {
                                        switch (split[2].Trim())
                                        {
                                            case "NOSHIFT":
                                                shift1 = "";
                                                shift2 = "";
                                                break;
                                            case "SHIFT":
                                                shift1 = "KEY_LEFTSHIFT";
                                                shift2 = "";
                                                break;
                                            case "CONTROL":
                                                shift1 = "KEY_LEFTCONTROL";
                                                shift2 = "";
                                                break;
                                            case "SHIFT_CONTROL":
                                                shift1 = "KEY_LEFTSHIFT";
                                                shift2 = "KEY_LEFTCONTROL";
                                                break;
                                        }

                                        // The modifiers must match in order: SHIFT_CONTROL expects
                                        // shift in Extended_Key_1 and control in Extended_Key_2.
                                        if (buttons.Element("Extended_Key_1").Value.ToString() == shift1 && buttons.Element("Extended_Key_2").Value.ToString() == shift2)
                                        {
                                            ControlName = split[0];
                                            controllerNumber = engineControls.Find(delegate (EngineControls x) { return x.Name == ControlName; }).controlNumber;

                                            foreach (KeyValuePair<string, JoystickDevices> joystick in clsInput.attachedJoysticks)
                                            {
                                                // Only the joystick whose key equals the entry's
                                                // ControllerGuid is used.
                                                if (joystick.Key == buttons.Element("ControllerGuid").Value.ToString())
                                                {
                                                    // Entries whose Button is not a number are skipped.
                                                    if (int.TryParse(buttons.Element("Button").Value.ToString(), out int buttonNumber))
                                                    {
                                                        if (joystick.Value.currentButtonState[buttonNumber])
                                                        {
                                                            Input.SetControllerValue(controllerNumber, 1);
                                                        }
                                                        else
                                                        {
                                                            Input.SetControllerValue(controllerNumber, 0);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
