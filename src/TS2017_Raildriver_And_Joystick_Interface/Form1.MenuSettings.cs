/*
 * Saves and restores the main form's menu check states, overlay options and a few control values
 * through Settings\Menu.xml. It also turns the per-lever notch configuration held in docLevers
 * into a dictionary keyed by control name. saveMenu writes each option as a child element of a
 * Menu root, and loadMenu looks the same element names up again, so an option added to one method
 * needs a matching entry in the other. After reading, loadMenu applies the standard/advanced mode
 * rule and sets menu visibility, so it has an effect even when no file exists. extractLeverNotches
 * empties and refills notchSendContinuously while it parses, and on a malformed number it stops
 * the callback through btnStopCallback and returns early.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Media;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;

using SharpDX.DirectInput;


namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class Form1 : Form
    {
        /// <summary>
        /// Restores the menu state written by saveMenu, then reconciles the two mode flags and
        /// shows or hides overlay menu items to match the chosen mode and the number of monitors.
        /// </summary>
        internal void loadMenu()
        {
            // When the file is missing, every control keeps its designer default, but the mode and
            // visibility logic after this block still runs.
            if (File.Exists(Application.StartupPath + "\\Settings\\Menu.xml"))
            {
                // Shared by every boolean read below. The control is only assigned inside the if,
                // so a value that fails to parse leaves the control's current check state
                // unchanged.
                bool value = false;
                // There is no try block here, so an exception thrown while loading or reading the
                // file reaches the caller of loadMenu.
                XDocument XMLFile = XDocument.Load(Application.StartupPath + "\\Settings\\Menu.xml");
                // bool.TryParse ignores case, so the lowercase "true"/"false" text that XElement
                // writes for a bool reads back correctly. Reads without a null check, like this
                // one, expect the element to be present in the file.
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuPlayAlerter").Value.ToString(), out value))
                {
                    mnuPlayAlerter.Checked = value;
                }


                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMain").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMain.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteam").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteam.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainAcceleration").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainAcceleration.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainBoiler").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainBoiler.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainBrakes").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainBrakes.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainClock").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainClock.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainControls").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainControls.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainDistance").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainDistance.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainGradient").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainGradient.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainIndicators").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainIndicators.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainNextSpeedLimit").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainNextSpeedLimit.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainSpeed").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainSpeed.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainWarnings").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainWarnings.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamDriverPrimary").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamDriverPrimary.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamDriverSecondary").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamDriverSecondary.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamFire").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamFire.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamFireControls").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamFireControls.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamFireIndicators").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamFireIndicators.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamFiremanPrimary").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamFiremanPrimary.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamSteamSafety").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamSteamSafety.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamWater").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamWater.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamWaterControls").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamWaterControls.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowSteamWaterIndicators").Value.ToString(), out value))
                {
                    this.mnuOverlayShowSteamWaterIndicators.Checked = value;
                }

                // The parent overlay item is restored separately from its sub-items. Each has its
                // own element, so the order of the reads does not change the result.
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlay").Value.ToString(), out value))
                {
                    mnuOverlay.Checked = value;
                }

                // Both mode flags are stored and restored independently. The block after the file
                // read settles cases where both or neither are checked.
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuModeAdvanced").Value.ToString(), out value))
                {
                    this.mnuModeAdvanced.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuModeStandard").Value.ToString(), out value))
                {
                    this.mnuModeStandard.Checked = value;
                }

                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainWarningAlarms").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainWarningAlarms.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainWarningDoors").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainWarningDoors.Checked = value;
                }
                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainWarningEmergencyBrake").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainWarningEmergencyBrake.Checked = value;
                }
                // This entry is null-checked, so a Menu.xml without it still loads and the
                // handbrake item keeps its current state.
                if (XMLFile.Element("Menu").Element("mnuOverlayShowMainWarningHandbrake") != null && bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainWarningHandbrake").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainWarningHandbrake.Checked = value;
                }
                if (XMLFile.Element("Menu").Element("mnuOverlayShowMainWarningSpeedLimitAhead") != null && bool.TryParse(XMLFile.Element("Menu").Element("mnuOverlayShowMainWarningSpeedLimitAhead").Value.ToString(), out value))
                {
                    this.mnuOverlayShowMainWarningSpeedLimitAhead.Checked = value;
                }

                if (bool.TryParse(XMLFile.Element("Menu").Element("mnuRunOnStartup").Value.ToString(), out value))
                {
                    mnuRunOnStartup.Checked = value;
                }

                int sensitivity = 0;
                // The parsed integer goes straight into the NumericUpDown, whose Value setter
                // needs a number between the control's Minimum and Maximum.
                if (int.TryParse(XMLFile.Element("Menu").Element("RaildriverSensitivity").Value.ToString(), out sensitivity))
                {
                    numRaildriverSensitivity.Value = sensitivity;
                }

                if (XMLFile.Element("Menu").Element("mnuShowGradientUKStyle") != null && bool.TryParse(XMLFile.Element("Menu").Element("mnuShowGradientUKStyle").Value.ToString(), out value))
                {
                    this.mnuShowGradientUKStyle.Checked = value;
                }

                // The form width changes only when this element exists. It uses the checkbox's
                // resulting state, which stays at its default if parsing fails.
                if (XMLFile.Element("Menu").Element("ShowHideLevers") != null)
                {
                    if (bool.TryParse(XMLFile.Element("Menu").Element("ShowHideLevers").Value.ToString(), out value))
                    {
                        this.chkShowHideLevers.Checked = value;
                    }
                    // The wider 1010 width is used when the levers are shown, and 570 when they
                    // are hidden.
                    if (chkShowHideLevers.Checked)
                        this.Width = 1010;
                    else
                        this.Width = 570;
                }

                if (XMLFile.Element("Menu").Element("OverlayMonitorNumber") != null)
                {
                    // The saved index is kept only if that many screens are attached. For example,
                    // with 2 screens a saved 1 passes (2 >= 2), but a saved 2 fails (2 >= 3) and
                    // the selection falls back to monitor 0.
                    int SelectedMonitor = 0;
                    // check if that monitor is connected
                    if (int.TryParse(XMLFile.Element("Menu").Element("OverlayMonitorNumber").Value.ToString(), out SelectedMonitor) && Screen.AllScreens.Length >= (SelectedMonitor + 1))
                        cboSelectedMonitor.SelectedIndex = SelectedMonitor;
                    else
                        cboSelectedMonitor.SelectedIndex = 0;
                }
                if (XMLFile.Element("Menu").Element("MnuEnabled") != null)
                {
                    if (bool.TryParse(XMLFile.Element("Menu").Element("MnuEnabled").Value.ToString(), out value))
                    {
                        this.MnuEnabled.Checked = value;
                    }
                }

                // Delay_ms is optional. When present and numeric, it replaces the form's delay
                // field, which saveMenu writes back unchanged.
                if (XMLFile.Element("Menu").Element("Delay_ms") != null)
                {
                    int delayMs = 0;
                    if (int.TryParse(XMLFile.Element("Menu").Element("Delay_ms").Value.ToString(), out delayMs))
                    {
                        delay = delayMs;
                    }
                }

                if (XMLFile.Element("Menu").Element("mnuAutomatcallyCheckOnlineForUpdates") != null)
                {
                    if (bool.TryParse(XMLFile.Element("Menu").Element("mnuAutomatcallyCheckOnlineForUpdates").Value.ToString(), out value))
                    {
                        this.mnuAutomatcallyCheckOnlineForUpdates.Checked = value;
                    }
                }

                if (XMLFile.Element("Menu").Element("mnuResetControls") != null)
                {
                    if (bool.TryParse(XMLFile.Element("Menu").Element("mnuResetControls").Value.ToString(), out value))
                    {
                        this.mnuResetControls.Checked = value;
                    }
                }
            }

            // unless only advanced is checked, fall back to standard mode
            if (!mnuModeAdvanced.Checked || mnuModeStandard.Checked)
            {
                // Tracing the condition: both checked gives standard, neither checked gives
                // standard, and only advanced checked keeps advanced. Only one mode is ever
                // checked after this point.
                mnuModeStandard.Checked = true;
                mnuModeAdvanced.Checked = false;
            }

            // Advanced mode makes every entry in the overlay drop-down visible, including the
            // Steam sub-menu.
            if (mnuModeAdvanced.Checked)
            {
                foreach (ToolStripMenuItem item in this.mnuOverlay.DropDownItems)
                {
                    item.Visible = true;
                }
            }
            else if (mnuModeStandard.Checked)
            {
                // Standard mode first hides the whole Main overlay sub-menu and then re-shows the
                // warnings entries. The hide loop must run first, or it would undo the lines
                // below.
                foreach (ToolStripMenuItem item in this.mnuOverlayShowMain.DropDownItems)
                {
                    item.Visible = false;
                }
                // The Steam overlay group is not offered in standard mode.
                mnuOverlayShowSteam.Visible = false;
                mnuOverlayShowMainWarnings.Visible = true;
                mnuOverlayShowMainWarningAlarms.Visible = true;
                mnuOverlayShowMainWarningDoors.Visible = true;
                mnuOverlayShowMainWarningEmergencyBrake.Visible = true;
                // Speed-limit-ahead stays hidden in standard mode even though its saved check
                // state was restored above.
                mnuOverlayShowMainWarningSpeedLimitAhead.Visible = false;

            }

            // if there are multiple monitors then show the each monitor menu option
            if (cboSelectedMonitor.Items.Count > 1)
            {
                // The monitor picker is shown only when the monitor combo box has more than one
                // entry.
                mnuSelectOverlayMonitor.Visible = true;
            }
            else
            {
                mnuSelectOverlayMonitor.Visible = false;
            }

        }

        /// <summary>
        /// Writes the menu XML first and the Railworks path text file second. An exception from
        /// either step lands in the one catch, so a failure in saveMenu means settings.txt is not
        /// written.
        /// </summary>
        private void saveSettings()
        {
            try
            {
                // Save menu options seperately
                saveMenu();

                // Save settings to txt file
                using (StreamWriter writer = new StreamWriter(appPath + @"Settings\settings.txt"))
                {
                    // StreamWriter replaces any existing settings.txt, so the file ends up holding
                    // only this single RailworksPath= line.
                    string path = "RailworksPath=" + railWorksPath + Environment.NewLine;
                    writer.Write(path);
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                // DefaultDesktopOnly shows the message on the active desktop rather than owning it
                // to this form.
                MessageBox.Show("Error saving settings file\r\n" + e.ToString(), "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }

        }

        /// <summary>
        /// Rebuilds the whole Menu.xml from current control state. Bool values are written as
        /// "true"/"false" and numbers as text. loadMenu finds elements by name, so their order here
        /// does not matter.
        /// </summary>
        internal void saveMenu()
        {
            // now saving to an xml file
            XDocument doc = new XDocument(
                 new XElement("Menu",
                    new XElement("mnuModeStandard", mnuModeStandard.Checked),
                    new XElement("mnuModeAdvanced", mnuModeAdvanced.Checked),
                    new XElement("mnuPlayAlerter", mnuPlayAlerter.Checked),
                    new XElement("mnuOverlay", mnuOverlay.Checked),
                    new XElement("mnuOverlayShowMain", mnuOverlayShowMain.Checked),
                    new XElement("mnuOverlayShowSteam", mnuOverlayShowSteam.Checked),
                    new XElement("mnuOverlayShowMainAcceleration", mnuOverlayShowMainAcceleration.Checked),
                    new XElement("mnuOverlayShowMainBoiler", mnuOverlayShowMainBoiler.Checked),
                    new XElement("mnuOverlayShowMainBrakes", mnuOverlayShowMainBrakes.Checked),
                    new XElement("mnuOverlayShowMainClock", mnuOverlayShowMainClock.Checked),
                    new XElement("mnuOverlayShowMainControls", mnuOverlayShowMainControls.Checked),
                    new XElement("mnuOverlayShowMainDistance", mnuOverlayShowMainDistance.Checked),
                    new XElement("mnuOverlayShowMainGradient", mnuOverlayShowMainGradient.Checked),
                    new XElement("mnuOverlayShowMainIndicators", mnuOverlayShowMainIndicators.Checked),
                    new XElement("mnuOverlayShowMainSpeed", mnuOverlayShowMainSpeed.Checked),
                    new XElement("mnuOverlayShowMainNextSpeedLimit", mnuOverlayShowMainNextSpeedLimit.Checked),
                    new XElement("mnuOverlayShowMainWarnings", mnuOverlayShowMainWarnings.Checked),
                    new XElement("mnuOverlayShowSteamDriverPrimary", mnuOverlayShowSteamDriverPrimary.Checked),
                    new XElement("mnuOverlayShowSteamDriverSecondary", mnuOverlayShowSteamDriverSecondary.Checked),
                    new XElement("mnuOverlayShowSteamFiremanPrimary", mnuOverlayShowSteamFiremanPrimary.Checked),
                    new XElement("mnuOverlayShowSteamFire", mnuOverlayShowSteamFire.Checked),
                    new XElement("mnuOverlayShowSteamFireControls", mnuOverlayShowSteamFireControls.Checked),
                    new XElement("mnuOverlayShowSteamFireIndicators", mnuOverlayShowSteamFireIndicators.Checked),
                    new XElement("mnuOverlayShowSteamSteamSafety", mnuOverlayShowSteamSteamSafety.Checked),
                    new XElement("mnuOverlayShowSteamWater", mnuOverlayShowSteamWater.Checked),
                    new XElement("mnuOverlayShowSteamWaterControls", mnuOverlayShowSteamWaterControls.Checked),
                    new XElement("mnuOverlayShowSteamWaterIndicators", mnuOverlayShowSteamWaterIndicators.Checked),
                    new XElement("mnuOverlayShowMainWarningAlarms", mnuOverlayShowMainWarningAlarms.Checked),
                    new XElement("mnuOverlayShowMainWarningDoors", mnuOverlayShowMainWarningDoors.Checked),
                    new XElement("mnuOverlayShowMainWarningEmergencyBrake", mnuOverlayShowMainWarningEmergencyBrake.Checked),
                    new XElement("mnuOverlayShowMainWarningHandbrake", mnuOverlayShowMainWarningHandbrake.Checked),
                    new XElement("mnuOverlayShowMainWarningSpeedLimitAhead", mnuOverlayShowMainWarningSpeedLimitAhead.Checked),
                    new XElement("mnuShowGradientUKStyle", mnuShowGradientUKStyle.Checked),
                    new XElement("mnuRunOnStartup", mnuRunOnStartup.Checked),
                    new XElement("RaildriverSensitivity", numRaildriverSensitivity.Value.ToString()),
                    new XElement("OverlayMonitorNumber", cboSelectedMonitor.SelectedIndex.ToString()),
                    new XElement("ShowHideLevers", chkShowHideLevers.Checked),
                    new XElement("Delay_ms", delay.ToString()),
                    new XElement("mnuAutomatcallyCheckOnlineForUpdates", this.mnuAutomatcallyCheckOnlineForUpdates.Checked),
                    new XElement("mnuResetControls", mnuResetControls.Checked),
                    new XElement("MnuEnabled", MnuEnabled.Checked
                 )
             )
         );

            // XDocument.Save overwrites the file and needs the Settings folder to exist under the
            // startup path.
            doc.Save(Application.StartupPath + @"\Settings\Menu.xml");

        }


        /// <summary>
        /// Builds one userdedinedNotches per TrainControls element, keyed by ControlName, holding
        /// the parsed range, notch values, neutral notch, notch names and notch mode. It also
        /// records the controls that are marked for continuous sending.
        /// </summary>
        private Dictionary<string, userdedinedNotches> extractLeverNotches() // first step: Extracting notch values, number of notches, neutral position, and continous input
        {
            // On an early return, this holds the levers parsed so far, not necessarily nothing.
            Dictionary<string, userdedinedNotches> xmlNotches = new Dictionary<string, userdedinedNotches>();

            string[] tempArrayString;
            float[] tempArrayFloat, outRangeArray;
            userdedinedNotches tempNotchStruct;

            string tempLower = "";

            // Cleared up front so that the continuous-input entries always reflect only the lever
            // configuration being parsed now.
            notchSendContinuously.Clear();

            try
            {
                // Use xml linq to get all the notch configurations for each lever
                var leverSettings = from Notches in docLevers.Descendants("TrainControls")
                                    select new
                                    {
                                        // Casting a missing element to string gives null, which
                                        // the IsNullOrEmpty checks below treat as "not
                                        // configured".
                                        type = (string)Notches.Element("ControlGroup"),
                                        assignedTo = (string)Notches.Element("AssignedTo"),     // the physical key, switch or axis the control is assigned to
                                        direction = (string)Notches.Element("Direction"),       // the axis direction (positive, negative or bidirectional)
                                        name = (string)Notches.Element("ControlName"),         // the actual game name of the control
                                        rangeValue = (string)Notches.Element("RangeValues"),    // the min and max recommended values of the control's range
                                        notchValues = (string)Notches.Element("NotchValues"),   // other specific notch values in addition to the recommended range
                                        notchNames = (string)Notches.Element("NotchNames"),     // notch descriptions for each notch (as per the game)
                                        useNotches = (string)Notches.Element("UseNotches")      // the mode of control when using notches
                                    };

                foreach (var lever in leverSettings)
                {
                    tempNotchStruct = new userdedinedNotches();
                    // controlType comes from AssignedTo (the physical input), not from
                    // ControlGroup. ControlGroup (lever.type) is used only in the error messages.
                    tempNotchStruct.controlType = lever.assignedTo;

                    if (String.IsNullOrEmpty(lever.rangeValue) == false)
                    {
                        // Range values are plain comma-separated numbers. For example, "-1,1"
                        // gives notchRange [-1, 1]. Markers such as N or C are only understood in
                        // NotchValues.
                        tempArrayString = lever.rangeValue.Split(',');
                        outRangeArray = new float[tempArrayString.Length];

                        for (int i = 0; i < tempArrayString.Length; ++i)
                        {
                            if (!float.TryParse(tempArrayString[i], out outRangeArray[i]))
                            {
                                MessageBox.Show("Unable to convert " + lever.type + " " + i + " range values to numbers\r\nPlease check they are entered correctly", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                // Clicking the stop button stops the callback before returning, so
                                // a misconfigured lever is never driven with half-parsed data.
                                btnStopCallback.PerformClick();
                                return xmlNotches; // empty
                            }

                        }
                        tempNotchStruct.notchRange = outRangeArray;
                    }

                    if (String.IsNullOrEmpty(lever.notchValues) == false)
                    {
                        tempArrayString = lever.notchValues.Split(',');
                        tempArrayFloat = new float[tempArrayString.Length];

                        for (int i = 0; i < tempArrayString.Length; ++i)
                        {
                            // check for neutral
                            if (tempArrayString[i].Contains("N") | tempArrayString[i].Contains("n"))
                            {
                                tempLower = tempArrayString[i].ToLower();
                                // Only the marker letter is blanked, and the string is written
                                // back into the array so the normal notch parse below can read the
                                // same number.
                                tempArrayString[i] = tempLower.Replace('n', ' ');

                                if (!float.TryParse(tempArrayString[i], out tempNotchStruct.notchNeutral))
                                {
                                    MessageBox.Show("Unable to convert " + lever.type + " " + i + " neutral value to number\nPlease check they are entered correctly", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                    btnStopCallback.PerformClick();
                                    return xmlNotches; // empty
                                }
                            }

                            // check for continous input - send it continously not like a notch
                            if (tempArrayString[i].Contains("C") | tempArrayString[i].Contains("c"))
                            {
                                // A C-marked notch (either case) is also still kept as a regular
                                // notch below. Here its value is additionally recorded for sending
                                // continuously.
                                float notch = 0.0f;
                                tempLower = tempArrayString[i].ToLower();
                                tempArrayString[i] = tempLower.Replace('c', ' ');

                                if (!float.TryParse(tempArrayString[i], out notch))
                                {
                                    MessageBox.Show("Unable to convert " + lever.type + " " + i + " continous value to number\nPlease check they are entered correctly", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                    btnStopCallback.PerformClick();
                                    return xmlNotches; // empty
                                }
                                else
                                {
                                    // Add to continous input dictionary
                                    // do not send it as an input like other controls otherwise it could 'W' the player
                                    if (!String.IsNullOrEmpty(lever.name) && !notchSendContinuously.ContainsKey(lever.name))
                                    {
                                        notchSendContinuously.Add(lever.name, notch);
                                    }
                                }
                            }

                            // add all the notches in notchValues array
                            if (!float.TryParse(tempArrayString[i], out tempArrayFloat[i]))
                            {
                                // A token with any other non-numeric text, or a marker that is not
                                // stripped, fails here and ends parsing for all remaining levers.
                                MessageBox.Show("Unable to convert " + lever.type + " " + i + " notch values to number\nPlease check they are entered correctly", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                btnStopCallback.PerformClick();
                                return xmlNotches; // empty
                            }
                        }
                        // Worked example: NotchValues "-1,N0,C0.5,1" gives notchValues [-1, 0,
                        // 0.5, 1] and notchNeutral 0, and adds 0.5 to notchSendContinuously for
                        // this control.
                        tempNotchStruct.notchValues = tempArrayFloat;
                    }
                    if (String.IsNullOrEmpty(lever.notchNames) == false)
                    {
                        // Names are split only on comma followed by a space. So "Off, On" gives
                        // two names, but "Off,On" stays as one name.
                        tempArrayString = lever.notchNames.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                        tempNotchStruct.notchNames = tempArrayString;
                    }
                    if (String.IsNullOrEmpty(lever.useNotches) == false)
                    {
                        tempNotchStruct.useNotches = lever.useNotches;
                    }
                    else
                    {
                        // An empty string instead of null lets later code compare the mode without
                        // a null check.
                        tempNotchStruct.useNotches = String.Empty;
                    }


                    // A repeated or missing ControlName makes Add throw. The catch below reports
                    // the error and returns the levers added before it.
                    xmlNotches.Add(lever.name, tempNotchStruct);
                }
                return xmlNotches;
            }
            catch (System.Exception ex)
            {
                // Any other exception, including from reading docLevers, is shown to the user, and
                // whatever had been collected so far is returned.
                MessageBox.Show("Error in reading xml file " + ex.ToString(), "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return xmlNotches; // empty

            }


        }
    }
}
