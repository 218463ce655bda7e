/*
 * Handles the main window's map, overlay, mode and tray actions. Button maps are picked or edited
 * through frmUpdateInputMapper, and the chosen map's name is written into lever map files. The
 * in-game overlay form is created, fed overlayData, has its settings saved back into docLevers and
 * is closed, all through showOverlay. Switching to Advanced copies the Backup folder over the
 * RailWorks tree with CopyScripts; switching to Standard finds ".rdbak" backups under the assets
 * and hands each to restoreFile. Both switches share the single status form and leave it closed
 * and null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    internal partial class Form1 : Form
    {
        /// <summary>
        /// With no button map loaded the user goes straight to a file dialog; otherwise a
        /// Yes/No/Cancel box chooses between editing the current map (Yes), loading another (No) or
        /// doing nothing (Cancel). Every path that opens the editor ends by refreshing the label
        /// and calling UpdateMapData("ButtonMapper").
        /// </summary>
        private void mnuEditButtonMap_Click(object sender, EventArgs e)
        {
            // An empty short name is the marker for "no button map loaded yet".
            if (shortButtonMapName == String.Empty)
            {
                OpenFileDialog ofdOpen = new OpenFileDialog();
                ofdOpen.Filter = "*xml files (*.xml)|*.xml";
                ofdOpen.InitialDirectory = buttonFolder;
                if (ofdOpen.ShowDialog() == DialogResult.OK)
                {
                    // Both names are set before the editor opens; frmUpdateInputMapper receives
                    // only the short name as its title, the mode string and clsInput.
                    shortButtonMapName = Path.GetFileName(ofdOpen.FileName);
                    longButtonMapName = ofdOpen.FileName;
                    frmUpdateInputMapper inter = new frmUpdateInputMapper() { Text = shortButtonMapName, mode = "ButtonMapper", clsInput = this.clsInput };
                    inter.ShowDialog();
                    lblLoadedButtonMapName.Text = shortButtonMapName;
                    UpdateMapData("ButtonMapper");
                }
            }
            else
            {
                DialogResult dr;
                
                // Button2 makes "No" (load another map) the default answer, so pressing Enter does
                // not start an edit of the current map.
                dr = MessageBox.Show("Are you sure you want to edit the\r\n\n" + shortButtonMapName + "\r\n\nSelect 'Yes' to continue.\r\nSelect 'No' to load anothe map.\r\nOr select 'Cancel'.", "Editing " + shortButtonMapName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly);
                if (dr == DialogResult.Yes)
                {
                    // The stored full path is checked first, so a map deleted since it was loaded
                    // produces an error box instead of opening the editor.
                    if (File.Exists(longButtonMapName))
                    {
                        frmUpdateInputMapper inter = new frmUpdateInputMapper() { Text = shortButtonMapName, mode = "ButtonMapper", clsInput = this.clsInput };
                        inter.ShowDialog();
                        shortButtonMapName = Path.GetFileName(longButtonMapName);
                        lblLoadedButtonMapName.Text = shortButtonMapName;
                        UpdateMapData("ButtonMapper");
                    }
                    else
                    {
                        MessageBox.Show("The button map\r\n" + shortButtonMapName + ".\r\nDoes not exist anymore", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
                else if (dr == DialogResult.No)
                {
                    OpenFileDialog ofdOpen = new OpenFileDialog();
                    ofdOpen.Filter = "*xml files (*.xml)|*.xml";
                    ofdOpen.InitialDirectory = buttonFolder;
                    if (ofdOpen.ShowDialog() == DialogResult.OK)
                    {
                        // The full path is stored first and the short name derived from it, so the
                        // two names refer to the same file on this path.
                        longButtonMapName = ofdOpen.FileName;
                        shortButtonMapName = Path.GetFileName(longButtonMapName);
                        frmUpdateInputMapper inter = new frmUpdateInputMapper() { Text = shortButtonMapName, mode = "ButtonMapper", clsInput = this.clsInput };
                        inter.ShowDialog();
                        shortButtonMapName = Path.GetFileName(longButtonMapName);
                        lblLoadedButtonMapName.Text = shortButtonMapName;
                        UpdateMapData("ButtonMapper");
                    }
                }
            }
        }

        private void mnuAssignToLocos_Click(object sender, EventArgs e)
        {
            // The default map is recognised by file name only; answering No here returns before
            // any file is opened or written.
            if (shortButtonMapName == "Default_ButtonMapper.xml")
            {
                if (MessageBox.Show("You are about to assign the 'Default Button Mapper' which is assigned automatically, are you sure you want to do this?", "Button Map Error", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly) == DialogResult.No)
                {
                    return;
                }
            }

            OpenFileDialog ofdOpen = new OpenFileDialog();
            // The selected files are lever map XMLs from the lever folder; each gets the current
            // button map's short name recorded in its ButtonMap/MapName element.
            ofdOpen.InitialDirectory = leverFolder;
            ofdOpen.Multiselect = true;
            ofdOpen.Filter = "*xml files (*.xml)|*.xml";
            if (ofdOpen.ShowDialog() == DialogResult.OK)
            {
                foreach (string f in ofdOpen.FileNames)
                {
                    // Each file is loaded, changed and saved in turn, so an exception on one file
                    // leaves the files after it unchanged.
                    XDocument doc = XDocument.Load(f);
                    // Only the whole ButtonMap block is created when missing, and it goes in as
                    // the root's first child; an existing ButtonMap element is expected to already
                    // hold a MapName child.
                    if (doc.Root.Element("ButtonMap") != null)
                    {
                        doc.Root.Element("ButtonMap").Element("MapName").Value = shortButtonMapName;
                    }
                    else
                    {
                        XElement x = new XElement("ButtonMap",
                            new XElement("MapName", shortButtonMapName));

                        doc.Root.AddFirst(x);
                    }
                    doc.Save(f);
                }
            }
        }

        private void mnuButtonMap_DropDownOpened(object sender, EventArgs e)
        {
            mnuButtonMap.Visible = false;
            mnuButtonMap.Visible = true;
        }

        private void mnuLeverMap_DropDownOpened(object sender, EventArgs e)
        {
            mnuLeverMap.Visible = false;
            mnuLeverMap.Visible = true;
        }

        /// <summary>
        /// Takes one of three actions. "Show" creates the overlay on first use and then pushes the
        /// latest overlayData on each call. "Hide" only hides it. "Close" stops it, closes it and
        /// sets overlay to null. Any other string does nothing.
        /// </summary>
        private void showOverlay(string showStyle)
        {
            switch (showStyle)
            {
                case "Show":
                    // On first use the overlay settings are read from the OverlayData element of
                    // docLevers.
                    if (overlay == null)
                    {
                        // Read Overlay settings
                        float addLineNumbers = 0;
                        int sideMargin = 0;
                        int fontSize = 0;
                        int fontColour = 3;
                        bool drawFontBorder = true;
                        try
                        {
                            // A failed parse sets these three to 0, which matches their defaults;
                            // FontColour and DrawFontBorder go through separate variables because
                            // their defaults, 3 and true, would otherwise be overwritten by a
                            // failed TryParse.
                            float.TryParse(docLevers.Root.Element("OverlayData").Element("AddLineNumbers").Value, out addLineNumbers);
                            Int32.TryParse(docLevers.Root.Element("OverlayData").Element("SideMargin").Value, out sideMargin);
                            Int32.TryParse(docLevers.Root.Element("OverlayData").Element("FontSize").Value, out fontSize);
                            // A value that does not parse keeps the default above.
                            int parsedColour;
                            if (Int32.TryParse(docLevers.Root.Element("OverlayData").Element("FontColour").Value, out parsedColour))
                            {
                                fontColour = parsedColour;
                            }
                            bool parsedBorder;
                            // bool.TryParse accepts "True" or "False" in any case, the same text
                            // the save branch below writes with ToString.
                            if (bool.TryParse(docLevers.Root.Element("OverlayData").Element("DrawFontBorder").Value, out parsedBorder))
                            {
                                drawFontBorder = parsedBorder;
                            }
                        }
                        catch (Exception)
                        {
                            // A missing OverlayData element or child throws while reading, and the
                            // method returns with no overlay created, so the next "Show" call
                            // tries again.
                            return;
                        }

                        // Get TS window handle and create overlay
                        TSHandle = NativeMethods.User32.FindWindow(null, "Train Simulator");
                        // If no window titled "Train Simulator" exists, nothing is created and the
                        // next "Show" call retries the lookup.
                        if (TSHandle == IntPtr.Zero)
                        { return; }

                        // Apply Overlay Settings
                        overlay = new frmOverlay();
                        overlay.tsHandle = TSHandle;
                        overlay.running = true;
                        overlay.ParentForm = this;
                        overlay.sideMargin = sideMargin;
                        overlay.addLineNumbers = addLineNumbers;
                        overlay.fontSize = fontSize;
                        overlay.fontColour = fontColour;
                        overlay.drawFontBorder = drawFontBorder;
                        overlay.overlayMonitor = monitorNumber;
                        overlay.Show();
                        // Direct3D setup is checked after Show. On failure the overlay is stopped
                        // and hidden, but the overlay field keeps the form. Later "Show" calls
                        // therefore land in the else branch below and hide it again instead of
                        // rebuilding it.
                        if (!overlay.direct3dCreated)
                        {
                            overlay.running = false;
                            overlay.Hide();
                            Thread.Sleep(20);
                            return;
                        }
                    }
                    else
                    {
                        if (!overlay.direct3dCreated)
                        {
                            if (overlay != null)
                            {
                                overlay.running = false;
                                Thread.Sleep(20);
                                overlay.Hide();
                                return;
                            }
                        }
                    }

                    // Once created, the overlay is reshown only while the main loop is running,
                    // for example after an earlier "Hide".
                    if (running && overlay.Visible == false)
                    {
                        overlay.Show(); // The Overlay
                    }

                    // Each "Show" call hands the current overlayData to the overlay, so repeated
                    // calls to this method are what keep its display current.
                    overlay.data = overlayData;

                    // When the overlay flags saveRequired, its current settings are written into
                    // docLevers' OverlayData. The whole lever map is then saved to
                    // longLeverMapName, and the flag is cleared so each change is saved once.
                    if (overlay.saveRequired)
                    {
                        docLevers.Root.Element("OverlayData").Element("AddLineNumbers").Value = overlay.addLineNumbers.ToString();
                        docLevers.Root.Element("OverlayData").Element("SideMargin").Value = overlay.sideMargin.ToString();
                        docLevers.Root.Element("OverlayData").Element("FontSize").Value = overlay.fontSize.ToString();
                        docLevers.Root.Element("OverlayData").Element("FontColour").Value = overlay.fontColour.ToString();
                        docLevers.Root.Element("OverlayData").Element("DrawFontBorder").Value = overlay.drawFontBorder.ToString();
                        docLevers.Save(longLeverMapName);
                        overlay.saveRequired = false;
                    }

                    if (overlay != null)
                    {
                        // The overlay can stop itself by clearing its running flag. The next
                        // "Show" call then closes it, clears overlayShow and sets overlay to null,
                        // so a later "Show" builds a fresh one with settings reread.
                        if (overlay.running == false)
                        {
                            this.overlayShow = false;
                            overlay.Enabled = true; // a disabled form ignores Close under Mono
                            overlay.Close();
                            overlay = null;
                            return;
                        }
                    }
                    break;
                case "Hide":
                    if (overlay != null)
                    {
                        // Hide keeps the form and its settings, so a later "Show" reuses it
                        // without rereading docLevers.
                        overlay.Hide();
                        return;
                    }
                    break;
                case "Close":
                    if (overlay != null)
                    {
                        overlay.running = false;
                        this.overlayShow = false;

                        Thread.Sleep(20);
                        overlay.Enabled = true; // a disabled form ignores Close under Mono
                        overlay.Close();
                        overlay = null;
                        return;
                    }
                    break;
                default :
                    return;
            }
        }

        /// <summary>
        /// Serves several menu items. Only items whose text is "Standard" or "Advanced" trigger a
        /// mode switch; the rest just close the Settings drop-down and save the menu state.
        /// </summary>
        private void handleOverlayMenuCheck(object sender, EventArgs e)
        {
            string error = "There was an error in the reading of the game files while changing mode";
            error += "\r\nYou may need to run a \"verify game cache\" in steam to fix this,";
            error += "\r\nthen run the menu item \"Railworks Data Extractor\\Extract All Files\" option.";

            // ToolStripItem.ToString returns the item's text, which is what is compared here.
            if (sender.ToString() == "Standard" || sender.ToString() == "Advanced")
            {
                // The target mode is chosen from the check marks at entry, not from which item was
                // clicked: with Standard checked it tries Advanced, otherwise Standard. If the
                // target fails the other mode is tried as a fallback, and only when both fail is
                // the error shown and saveMenu skipped.
                if (mnuModeStandard.Checked)
                {
                    // The check marks are flipped before the switch, and flipped back when the
                    // fallback mode is the one that succeeds.
                    mnuModeAdvanced.Checked = true;
                    mnuModeStandard.Checked = false;
                    bool success = this.SetAdvanced();
                    if (!success)
                    {
                        success = this.SetStandard();
                        // Example: Advanced fails and Standard succeeds, so Standard ends checked
                        // and Advanced unchecked. If Standard also fails, the marks show Advanced
                        // and the error path follows.
                        mnuModeStandard.Checked = success;
                        mnuModeAdvanced.Checked = !success;
                    }
                    if (!success)
                    {
                        MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.mnuSettings.HideDropDown();
                        return;
                    }
                }
                else
                {
                    mnuModeStandard.Checked = true;
                    mnuModeAdvanced.Checked = false;
                    bool success = this.SetStandard();
                    if (!success)
                    {
                        success = this.SetAdvanced();
                        mnuModeAdvanced.Checked = success;
                        mnuModeStandard.Checked = !success;
                    }
                    if (!success)
                    {
                        MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        this.mnuSettings.HideDropDown();
                        return;
                    }
                }
            }
            this.mnuSettings.HideDropDown();

            saveMenu();
        }

        /// <summary>
        /// Accumulates distance from the change in simulation time between calls. A zero
        /// OldSimulationTime marks the first sample after a reset; it is seeded with the current
        /// time, so that step adds no distance.
        /// </summary>
        private void DistanceTravelled()
        {
            if (this.overlayData.OldSimulationTime == 0)
            {
                this.overlayData.OldSimulationTime = this.overlayData.SimulationTime;
            }

            // Simulation time running backwards is treated as a new loco. All four
            // DistancesTravelled entries, both distance totals, the stored speed and the
            // acceleration are zeroed, and OldSimulationTime is set to 0 so the next call reseeds.
            if (this.overlayData.SimulationTime < this.overlayData.OldSimulationTime)
            {
                // new loco
                this.overlayData.DistancesTravelled[0] = 0;
                this.overlayData.DistancesTravelled[1] = 0;
                this.overlayData.DistancesTravelled[2] = 0;
                this.overlayData.DistancesTravelled[3] = 0;
                this.overlayData.TotalDistance = 0;
                this.overlayData.TripDistance = 0;
                this.overlayData.OldSimulationTime = 0;
                this.overlayData.OldSpeed = 0;
                this.overlayData.Acceleration = 0;
                return;
            }
            else
            {
                double timesDiff = this.overlayData.SimulationTime - this.overlayData.OldSimulationTime;
                // LastTimeOfDay, OldSimulationTime and OldSpeed keep this sample's values for the
                // next call.
                this.overlayData.LastTimeOfDay  = this.overlayData.CurrentTimeOfDay;
                this.overlayData.OldSimulationTime = this.overlayData.SimulationTime;
                this.overlayData.OldSpeed = this.overlayData.CurrentSpeed;
                // Distance is the absolute value of speed times elapsed time, so moving in reverse
                // still adds. Example: CurrentSpeed -12 with a step from 100.0 to 100.5 adds 6 to
                // both TotalDistance and TripDistance, in the units of CurrentSpeed times
                // SimulationTime.
                double distance = Math.Abs(this.overlayData.CurrentSpeed * timesDiff);
                this.overlayData.TotalDistance += distance;
                this.overlayData.TripDistance += distance;
            }
        }

        /// <summary>
        /// Deleting Menu.xml drops the saved menu state, and the overlay side margin is reset to 0
        /// along with it.
        /// </summary>
        private void ResetMenuSettings()
        {
            if (File.Exists(appPath + "Settings\\Menu.xml"))
            {
                File.Delete(appPath + "Settings\\Menu.xml");
            }
            this.overlaySideMargin = 0;
        }

        /// <summary>
        /// overlayShow and playSound are true only when currentTime has moved past oldTime since
        /// the previous tick. overlayShow also needs the overlay item checked plus the Main or
        /// Steam display item checked.
        /// </summary>
        private void overlayTimer_Tick(object sender, EventArgs e)
        {
            // have to do it this way to prevent the overlay switching off because of speed settings.
            if (currentTime > oldTime) // game time is still going
            {
                if (mnuOverlay.Checked) // has to be on
                    if (mnuOverlayShowMain.Checked || mnuOverlayShowSteam.Checked)  // has to be in a drive
                        overlayShow = true;
                    else
                        overlayShow = false;
                else
                    overlayShow = false;
            }
            else
                overlayShow = false;

            if (currentTime > oldTime)
            {
                playSound = true;
            }
            else
            {
                playSound = false;
            }
            // oldTime is moved up on every tick, so a game whose time has stopped reads as stopped
            // on the next tick.
            oldTime = currentTime;
            Application.DoEvents();
        }

        /// <summary>
        /// Recursively copies every file of sourceDirName over same-named files under destDirName,
        /// overwriting them, while the shared status form shows a row of '&gt;' marks. Files are
        /// copied only into destination folders that already exist; no folder is created, so files
        /// whose target folder is missing are skipped. The status form is left open for the caller
        /// to close.
        /// </summary>
        private void CopyScripts(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Recursive calls find status already set and reuse the same form.
            if (this.status == null)
            {
                this.status = new frmStatus();
            }
            int ctr = 0;

            this.status.lblStatus.Text = "Processing Please Wait. " + new string('>', ctr);
            this.status.Show();
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            Application.DoEvents();
            if (!dir.Exists)
            {
                // A missing source directory throws after the status form is shown; SetAdvanced
                // catches this, closes the form and reports a failed switch.
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            DirectoryInfo[] dirs = dir.GetDirectories();
            Application.DoEvents();

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            Application.DoEvents();
            foreach (FileInfo file in files)
            {
                ctr++;
                // The counter wraps at 20, so the label shows 1 to 19 marks, then none, then
                // climbs again.
                if (ctr == 20)
                    ctr = 0;
                this.status.lblStatus.Text = "Processing Please Wait. " + new string('>', ctr);

                String temppath = Path.Combine(destDirName, file.Name);
                if (Directory.Exists(Path.GetDirectoryName(temppath)))
                {
                    // Clearing read-only first lets CopyTo overwrite the target file.
                    this.checkSetReadOnly(temppath);
                    this.status.Text = "Copying " + temppath;
                    file.CopyTo(temppath, true);
                }
                Application.DoEvents();
            }
            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string tempPath = Path.Combine(destDirName, subdir.Name);
                    // Subfolders are mapped by name. For example, a Content\scripts folder under
                    // the source is copied onto Content\scripts under the destination.
                    CopyScripts(subdir.FullName, tempPath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Checking the item writes a shortcut named after the program into the user's Startup
        /// folder; unchecking deletes it if present. The menu state is saved either way.
        /// </summary>
        private void mnuRunOnStartup_CheckedChanged(object sender, EventArgs e)
        {
            if (mnuRunOnStartup.Checked)
            {
                // create a Shortcut in the Startup folder
                string deskDir = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                string sLinkFile = "TS2017 Raildriver & Joystick Interface";

                string sShortcutPath = Path.Combine(deskDir, sLinkFile + ".lnk");
                // The path of the running executable is the shortcut target
                string appPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

                IWshRuntimeLibrary.WshShell shell = (IWshRuntimeLibrary.WshShell)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"))); // WshShell Object
                // CreateShortcut only builds the shortcut object in memory; nothing is written to
                // disk until Save is called.
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut) shell.CreateShortcut(sShortcutPath);

                // The short cut properties
                shortcut.Description = "TS2017 Raildriver & Joystick Interface";
                shortcut.IconLocation = Application.StartupPath + "\\Icon\\TS2017 Raildriver Interface.ico";
                shortcut.TargetPath = appPath;
                // Form1.appPath here is the static field, not the local appPath above, which holds
                // the executable's own path.
                shortcut.WorkingDirectory = Form1.appPath;    // The app root folder
                // The "-Minimized" argument is passed on each start made through this shortcut.
                shortcut.Arguments = @"-Minimized";
                shortcut.Save();
            }
            else
            {
                string sShortCutName = "TS2017 Raildriver & Joystick Interface";
                String startupPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

                // just delete the shortcut
                if (File.Exists(startupPath + "\\" + sShortCutName + ".lnk"))
                {
                    File.Delete(startupPath + "\\" + sShortCutName + ".lnk");
                }
            }
            this.saveMenu();
        }

        /// <summary>
        /// Minimizing sends the window to the tray, hides it and starts the main loop if it is not
        /// already running. Any other window state removes the tray icon and puts the current mode
        /// in the title.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                myNotifyIcon.Text = "TS2017 Raildriver And Joystick Interface";
                myNotifyIcon.Visible = true;
                this.Hide();
                this.Text = "TS2017 Raildriver And Joystick Interface";
                if (!running)
                {
                    this.Start();
                }
            }
            else
            {
                myNotifyIcon.Visible = false;
                if (mnuModeStandard.Checked)
                    this.Text = programName + " Mode = Standard" + programMode;
                else
                    this.Text = programName + " Mode = Advanced" + programMode;

            }
        }

        /// <summary>
        /// A left click restores the window; a right click opens the tray menu.
        /// </summary>
        private void myNotifyIcon_Click(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Puts a ".rdbak" backup back in place of its original. An original still containing one
        /// of the two plugin require lines counts as edited and is deleted; an original without
        /// them is kept and its backup deleted instead. Any backup left after that is copied over
        /// the original path and removed. Errors are shown in a message box, not thrown.
        /// </summary>
        private void restoreFile(string originalfileName, string editedfilename)
        {
            try
            {
                if (File.Exists(originalfileName))
                {
                    FileInfo originalFileInfo = new FileInfo(originalfileName);
                    // Read-only is cleared before anything else so File.Delete can remove the
                    // original.
                    originalFileInfo.IsReadOnly = false;
                    string output = String.Empty;
                    using (StreamReader sr = new StreamReader(originalfileName))
                    {
                        output = sr.ReadToEnd();
                    }
                    if (output.Contains("require (\"plugins/Railworks_GetData_Script\")") || output.Contains("require(\"plugins/trainsim-helper.lua\")"))
                    {
                        File.Delete(originalfileName);
                    }
                    else
                    {
                        // originalfile exists and is not an edited file so Delete the backup file
                        if (File.Exists(originalfileName) && File.Exists(editedfilename))
                        {
                            FileInfo editFileInfo = new FileInfo(editedfilename);
                            editFileInfo.IsReadOnly = false;
                            File.Delete(editedfilename);
                        }
                    }
                }
                if (File.Exists(editedfilename))
                {
                    FileInfo editFileInfo = new FileInfo(editedfilename);
                    editFileInfo.IsReadOnly = false;
                    // Copying with overwrite and then deleting leaves the original name holding
                    // the backup's contents and removes the .rdbak file.
                    File.Copy(editedfilename, originalfileName, true);
                    File.Delete(editedfilename);
                }
                Application.DoEvents();
            }
            catch (Exception exc)
            {
                MessageBox.Show("There was an error in restoring the file " + originalfileName + "\r\nThe error is " + exc.ToString(), "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        /// <summary>
        /// Returns true when the restore loop finishes and the wiper values are written. Any
        /// exception closes the status form and returns false, so handleOverlayMenuCheck can fall
        /// back to Advanced. restoreFile catches its own errors, so a single failed file does not
        /// make this return false.
        /// </summary>
        private bool SetStandard()
        {
            try
            {
                if (this.status == null)
                {
                    this.status = new frmStatus();
                }

                int ctr = 0;
                this.status.lblStatus.Text = "Processing Please Wait. " + new string('>', ctr);
                this.status.Show();
                this.status.lblStatus.Refresh();

                // restoring the renamed files
                // get all filenames 
                string[] files = Directory.GetFiles(assetsPath, "*.rdbak", SearchOption.AllDirectories);
                Application.DoEvents();
                if (files.Length > 0)
                {
                    foreach (String fl in files)
                    {
                        ctr++;
                        // Here the wrap at 20 also pumps messages, so DoEvents runs once per 20
                        // files.
                        if (ctr == 20)
                        {
                            Application.DoEvents();
                            ctr = 0;
                        }
                        this.status.lblStatus.Text = "Processing Please Wait. " + new string('>', ctr);

                        // the file to be renamed as originalfile.
                        String fileToBeRenamed = fl;
                        // get the filename without the path
                        String filename = Path.GetFileName(fileToBeRenamed);
                        // get the directory of the file
                        String directory = Path.GetDirectoryName(fileToBeRenamed);
                        // get the name without the '.rdbak' part
                        String originalfile = System.Text.RegularExpressions.Regex.Replace(filename, ".rdbak", string.Empty);
                        restoreFile(directory + "\\" + originalfile, fileToBeRenamed);
                    }
                }
                this.status.Close();
                this.status = null;

                // Standard mode hides the main overlay sub-items and the Steam item but shows the
                // warnings item; SetAdvanced makes the first two visible again.
                foreach (ToolStripMenuItem itm in mnuOverlayShowMain.DropDownItems)
                {
                    itm.Visible = false;
                }
                mnuOverlayShowSteam.Visible = false;
                mnuOverlayShowMainWarnings.Visible = true;

                // The three wiper values are all set to 0 and sent as "name:value" lines separated
                // by newlines.
                string writeString = "Wipers:0" + Environment.NewLine;
                writeString += "WiperSpeed:0" + Environment.NewLine;
                writeString += "swDriverWiper:0";
                this.writeData(writeString);
                this.Text = programName + " Mode = Standard" + programMode;
                modeAdvanced = false;
                MessageBox.Show("Change to \"Standard\" mode complete", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return true;
            }
            catch (Exception exc)
            {
                this.status?.Close();
                this.status = null;
                MessageBox.Show("Unable to undo files\r\nResetting to \"Advanced Mode\"" + exc.ToString(), "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return false;
            }
        }

        /// <summary>
        /// Copies the Backup folder next to the program over the RailWorks folder tree. CopyScripts
        /// creates the status form that this method then closes. Returns false after any exception,
        /// letting handleOverlayMenuCheck fall back to Standard.
        /// </summary>
        private bool SetAdvanced()
        {
            try
            {
                // first copy the backup files into the rail dir and its subdir's
                // these are:
                //      \Content\route
                //      \Content\scripts
                //      \Content\Overlays
                // containing:
                //      '_data_backups'         // for Raildriver\scripts.zip
                //      'Apptitude In-Cabs'     // for Apptitude In-Cabs.zip
                CopyScripts(Application.StartupPath + "\\Backup", Form1.railWorksPath, true);

                this.status.Close();
                this.status = null;
                foreach (ToolStripMenuItem itm in mnuOverlayShowMain.DropDownItems)
                {
                    itm.Visible = true;
                }
                mnuOverlayShowSteam.Visible = true;
                this.Text = programName + " Mode = Advanced" + programMode;
                modeAdvanced = true;

                MessageBox.Show("Change to \"Advanced\" mode complete", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

                return true;
            }
            catch (Exception exc)
            {
                this.status?.Close();
                this.status = null;
                MessageBox.Show("Unable to restore from backup\r\nResetting Files to Standard Mode.\r\n" + exc.ToString(), "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return false;
            }
        }

        private void mnuMinimizeRestore_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// The tray menu's Start Callback. The main loop is started after the menu has closed, so the
        /// loop does not run inside the menu's click.
        /// </summary>
        private void mnuMinimizeStartCallback_Click(object sender, EventArgs e)
        {
            // The tray item is gated on the form's Start button being enabled, so the tray cannot
            // start the loop when the button could not.
            if (btnStartCallback.Enabled)
            {
                BeginInvoke(new MethodInvoker(Start));
            }
        }

        private void mnuMinimizeStopCallback_Click(object sender, EventArgs e)
        {
            // Stop is gated the same way, on the form's Stop button being enabled.
            if (btnStopCallback.Enabled)
            {
                Stop();
            }
        }

        private void mnuMinimizeExit_Click(object sender, EventArgs e)
        {
            running = false;
            this.Close();
        }

        private void mnuShowGradientUKStyle_Click(object sender, EventArgs e)
        {
            // Toggling the check mark is the only thing this handler does.
            mnuShowGradientUKStyle.Checked = !mnuShowGradientUKStyle.Checked;
        }

        private void mnuAssignLevers_Click(object sender, EventArgs e)
        {
            // The dialog receives the current input class, the lever names and the simple-mode
            // flag. Only an OK result rebuilds AssignedLevers and the grid from the saved settings
            // file.
            AssignLevers assignLevers = new AssignLevers() { clsInput = this.clsInput, leverNames = leverNames, simpleThrottleAndBrake = this.simpleThrottleAndBrake };
            DialogResult dr = assignLevers.ShowDialog();
            if (dr == DialogResult.OK)
            {
                this.UpdateLeverAssignmentDisplay();
            }
            assignLevers.Close();
        }

        private void chkShowHideLevers_CheckedChanged(object sender, EventArgs e)
        {
            if (chkShowHideLevers.Checked)
            {
                // Setting MinimumSize and MaximumSize to the same width locks the width, leaving
                // the height free between 325 and 5000. The width is 1030 with the box checked and
                // 570 without.
                this.Width = 1030;
                this.MinimumSize = new Size(1030, 325);
                this.MaximumSize = new Size(1030, 5000);
            }
            else
            {
                this.Width = 570;
                this.MinimumSize = new Size(570, 325);
                this.MaximumSize = new Size(570, 5000);
            }
            if(mnuModeAdvanced.Checked)
                this.Text = programName + " Mode = Advanced" + programMode;
            else
                this.Text = programName + " Mode = Standard" + programMode;

        }

        /// <summary>
        /// Rebuilds AssignedLevers from Settings\LeverSettings.xml. For each lever it writes
        /// "JoystickName.Axis.Normal" or "JoystickName.Axis.Reversed" into the grid row whose first
        /// cell matches, or an empty cell when no joystick GUID is stored. Without the file, the
        /// list and grid stay as they are and only the flag below is recomputed.
        /// </summary>
        private void UpdateLeverAssignmentDisplay()
        {
            if (File.Exists(Form1.appPath + @"Settings\LeverSettings.xml"))
            {
                AssignedLevers = new List<JoystickLever>();
                XDocument storedLevers = XDocument.Load(Form1.appPath + @"Settings\LeverSettings.xml");

                foreach (XElement xe in storedLevers.Descendants("Levers"))
                {
                    JoystickLever leverData = new JoystickLever();
                    leverData.Lever = xe.Element("Lever").Value;
                    leverData.JoystickGuid = xe.Element("JoystickGuid").Value;
                    leverData.JoystickName = xe.Element("JoystickName").Value;
                    leverData.JoystickAxis = xe.Element("JoystickAxis").Value;
                    // Convert.ToBoolean accepts "True" or "False" in any case and throws on other
                    // text, so a bad ReverseDirection value stops the reload partway through.
                    leverData.ReverseDirection = Convert.ToBoolean(xe.Element("ReverseDirection").Value);
                    leverData.lastValue = 0;
                    AssignedLevers.Add(leverData);
                    string directionText = leverData.ReverseDirection ? ".Reversed" : ".Normal";
                    foreach (DataGridViewRow v in this.dgvLeverAssignment.Rows)
                    {
                        if (v.Cells[0].Value.ToString() == leverData.Lever)
                        {
                            if (!string.IsNullOrEmpty(xe.Element("JoystickGuid").Value))
                            {
                                // Example: joystick name "Stick", axis "Y" and ReverseDirection
                                // true give "Stick.Y.Reversed".
                                v.Cells[1].Value = leverData.JoystickName + @"." + leverData.JoystickAxis + directionText;
                            }
                            else
                            {
                                v.Cells[1].Value = String.Empty;
                            }
                        }
                    }
                }
            }
            // simpleThrottleAndBrake is set when the third and fifth grid rows show the same
            // assignment text, which includes both being empty.
            if (this.dgvLeverAssignment.Rows[2].Cells[1].Value.ToString() == this.dgvLeverAssignment.Rows[4].Cells[1].Value.ToString())
            {
                this.simpleThrottleAndBrake = true;
            }
            else
            {
                this.simpleThrottleAndBrake = false;
            }
        }

        private void lblCurrentLoco_MouseHover(object sender, EventArgs e)
        {
            // Hovering swaps the loco label for the engine bin file path stored in docLevers'
            // EditedFiles element; a label reading "None" is left alone.
            if (lblCurrentLoco.Text != "None")
            {
                lblCurrentLoco.Text = docLevers.Root.Element("EditedFiles").Element("EngineBinFile").Value.ToString();
            }
        }

        private void mnuAssignLever_Click(object sender, EventArgs e)
        {
            this.mnuAssignLevers.PerformClick();
        }

        private void checkSetReadOnly(String fname)
        {
            // Only an existing file that is read-only is changed.
            if(File.Exists(fname)) {
                FileInfo fi = new FileInfo(fname);
                if(fi.IsReadOnly)
                {
                    fi.IsReadOnly = false;
                }
            }
        }

        private void lblLoadedLeverMapName_Click(object sender, EventArgs e)
        {
            // The map context menus open at the cursor only while the main loop is stopped.
            if (!running)
                cmsLeverMap.Show(Cursor.Position);
        }

        private void lblLoadedButtonMapName_Click(object sender, EventArgs e)
        {
            if (!running)
                cmsButtonMap.Show(Cursor.Position);
        }

        /// <summary>
        /// Each context-menu item forwards to the matching main menu item with PerformClick, so
        /// both run the same handler.
        /// </summary>
        private void cmsEditLeverMap_Click(object sender, EventArgs e)
        {
            mnuEditLeverMap.PerformClick();
        }
        private void cmsLoadLeverMap_Click(object sender, EventArgs e)
        {
            mnuLoadLeverMap.PerformClick();
        }
        private void cmsEditButtonMap_Click(object sender, EventArgs e)
        {
            mnuEditButtonMap.PerformClick();
        }
        private void cmsNewButtonMap_Click(object sender, EventArgs e)
        {
            mnuNewButtonMap.PerformClick();
        }
        private void cmsLoadButtonMap_Click(object sender, EventArgs e)
        {
            mnuLoadButtonMap.PerformClick();
        }
        private void cmsAssignToLocos_Click(object sender, EventArgs e)
        {
            mnuAssignToLocos.PerformClick();
        }
    }
}
