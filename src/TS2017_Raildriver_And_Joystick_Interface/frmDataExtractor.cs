/*
 * Walks every .bin under the chosen Assets folder and skips those outside the folders named in
 * FolderNames.txt. It converts each with serz.exe into a temporary XML file, and hands every
 * cEngineBlueprint to extractEngine. That writes the engine's input mapper as text, passes its
 * scripts to wrapScript and builds its lever map XML. undoFiles reverses the wrapping from the
 * .rdbak copies that wrapScript leaves beside the scripts. railWorks must be set before assetPath,
 * convert or extractEngine run, and tempFolder is set only by extractFiles, so convert needs
 * extractFiles first. Cancel is seen only because showProgress and convert pump messages with
 * Application.DoEvents.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Progress window of the Railworks Data Extractor. It walks the game's assets, converts each
    /// engine blueprint with the game's serz.exe and writes the engine's lever map, the text copy
    /// of its input mapper and, for the Advanced mode, the engine script wrapped so that it loads
    /// Railworks_GetData_Script. The caller shows the form and calls one method on the UI thread.
    /// </summary>
    internal partial class frmDataExtractor : Form
    {
        internal frmDataExtractor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When false, an engine whose lever map already exists keeps that map; its input mapper
        /// and scripts are still handled, because that check comes after them in extractEngine.
        /// </summary>
        internal bool deleteExisting;
        /// <summary>
        /// Forces Railworks_GetData_Script.lua to be copied over any copy already in the game's
        /// plugins folder.
        /// </summary>
        internal bool firstRun;
        /// <summary>
        /// File under Settings whose %ORIGINAL_SCRIPT% text wrapScript replaces with the path of
        /// the script's .rdbak copy.
        /// </summary>
        internal string template = "New_Engine_Template.lua";

        /// <summary>
        /// isEdited treats a script containing this exact text, spacing and case included, as
        /// already wrapped.
        /// </summary>
        private const string marker = "require (\"plugins/Railworks_GetData_Script\")";
        /// <summary>
        /// Set by the Cancel button and read between files. Nothing here clears it, so it stays set
        /// for the life of the form.
        /// </summary>
        private bool cancelled;
        /// <summary>
        /// Game folder with a trailing '\'. Paths are built by appending to it, e.g. railWorks +
        /// @"Assets\".
        /// </summary>
        private string railWorks;
        /// <summary>
        /// Temporary folder for serz output. Each conversion gets its own GUID-named file there,
        /// deleted once loaded.
        /// </summary>
        private string tempFolder;
        private TS_Methods ts_methods = new TS_Methods();
        /// <summary>
        /// Lower-cased paths of input mappers and scripts already handled in this run, so engines
        /// that share one are only processed once.
        /// </summary>
        private HashSet<string> doneFiles = new HashSet<string>();

        /// <summary>
        /// Extracts every engine under assetsPath. True when the walk finished, false on Cancel or
        /// when serz.exe or the template is missing.
        /// </summary>
        internal bool extractFiles(string railWorksPath, string assetsPath)
        {
            railWorks = railWorksPath;
            // local turns the '\' separators into the platform's so File.Exists and Process.Start
            // get a usable path.
            string serz = local(railWorksPath + "serz.exe");
            if (!File.Exists(serz))
            {
                MessageBox.Show("serz.exe was not found in\r\n" + railWorksPath + "\r\nThe data can not be extracted without it.", "Data Extractor", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return false;
            }
            // The template is checked before anything is created or copied, so a missing one
            // changes nothing.
            if (!File.Exists(Form1.appPath + @"Settings\" + template))
            {
                MessageBox.Show("The template\r\n" + Form1.appPath + @"Settings\" + template + "\r\nwas not found.", "Data Extractor", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return false;
            }

            Directory.CreateDirectory(Form1.appPath + @"Backup\Assets");
            Directory.CreateDirectory(Form1.appPath + "InputMapper");
            if (firstRun || !File.Exists(railWorksPath + @"plugins\Railworks_GetData_Script.lua"))
            {
                Directory.CreateDirectory(railWorksPath + "plugins");
                File.Copy(Form1.appPath + @"Settings\Railworks_GetData_Script.lua", railWorksPath + @"plugins\Railworks_GetData_Script.lua", true);
            }

            List<string> folderNames = new List<string>();
            if (File.Exists(Form1.appPath + @"Settings\FolderNames.txt"))
            {
                // Lines are trimmed, and blank lines and // lines are dropped. An empty list turns
                // the folder filter off.
                folderNames = File.ReadAllLines(Form1.appPath + @"Settings\FolderNames.txt").Select(f => f.Trim()).Where(f => f.Length > 0 && !f.StartsWith("//")).ToList();
            }

            tempFolder = Path.Combine(Path.GetTempPath(), "TS2017_DataExtractor");
            Directory.CreateDirectory(tempFolder);
            int engines = 0;
            List<string> failed = new List<string>();
            // The full file list is gathered before the loop, so files created during the walk are
            // not visited.
            foreach (string bin in Directory.GetFiles(assetsPath, "*.bin", SearchOption.AllDirectories))
            {
                if (cancelled) return false;
                // E.g. P\Q\RailVehicles\Diesel\Engine.bin splits into five parts; the filter below
                // looks only at RailVehicles and Diesel, the folders between Product and the file
                // name.
                string[] parts = assetPath(bin).Split('\\');
                // Only folders named in FolderNames.txt below Provider\Product are searched.
                if (parts.Length < 3 || (folderNames.Count > 0 && !parts.Skip(2).Take(parts.Length - 3).Any(p => folderNames.Contains(p, StringComparer.OrdinalIgnoreCase)))) continue;

                // showProgress pumps messages here, which is what lets a Cancel click set
                // cancelled before the next file.
                showProgress("Reading " + assetPath(bin));
                try
                {
                    // Files serz cannot read, and blueprints that are not engines, are skipped
                    // without counting as failures.
                    XDocument blueprint = convert(serz, bin);
                    XElement engine = blueprint == null ? null : blueprint.Descendants("cEngineBlueprint").FirstOrDefault();
                    if (engine == null) continue;
                    extractEngine(serz, bin, parts, engine);
                    engines++;
                }
                catch (Exception exc)
                {
                    // One bad file is recorded and the walk goes on; the list is shown in the
                    // closing message.
                    failed.Add(assetPath(bin) + ": " + exc.Message);
                }
            }
            // Catches a Cancel clicked during the last file, so no summary is shown.
            if (cancelled) return false;

            MessageBox.Show(engines + " engines extracted." + (failed.Count > 0 ? "\r\nThese files could not be read:\r\n" + string.Join("\r\n", failed) : string.Empty), "Data Extractor", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            return true;
        }

        /// <summary>
        /// Lets the user pick one engine script and wraps it, live whatever the mode, and in Backup.
        /// </summary>
        internal void editSingleFile(string railWorksPath, string assetsPath)
        {
            // wrapScript calls assetPath, which needs railWorks.
            railWorks = railWorksPath;
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Train Sim files (*.lua;*.out)|*.lua;*.out";
            fileDialog.InitialDirectory = assetsPath;
            // If the dialog is cancelled or the template is missing, nothing is changed and the
            // form just closes.
            if (fileDialog.ShowDialog() == DialogResult.OK && File.Exists(Form1.appPath + @"Settings\" + template))
            {
                // live is true here, so the chosen file becomes the wrapper whatever
                // Form1.modeAdvanced says. A script that is already wrapped and has no .rdbak
                // gives false and no message.
                if (wrapScript(fileDialog.FileName, true))
                {
                    MessageBox.Show(fileDialog.FileName + "\r\nhas been edited", "Data Extractor", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            Close();
        }

        /// <summary>
        /// Puts back every original script kept as .rdbak under assetsPath, as the Standard mode
        /// does; Backup and the lever maps stay.
        /// </summary>
        internal void undoFiles(string assetsPath)
        {
            int count = 0;
            foreach (string backup in Directory.GetFiles(assetsPath, "*.rdbak", SearchOption.AllDirectories))
            {
                if (cancelled) break;
                showProgress("Restoring " + backup);
                // Strips the suffix: Scripts\Engine.lua.rdbak restores to Scripts\Engine.lua.
                string original = backup.Substring(0, backup.Length - ".rdbak".Length);
                try
                {
                    // Read-only flags are cleared so the delete and copy below can succeed.
                    new FileInfo(backup).IsReadOnly = false;
                    if (File.Exists(original))
                    {
                        new FileInfo(original).IsReadOnly = false;
                        // A wrapped live file is replaced by the backup. An unwrapped one is kept,
                        // and that backup is dropped without being counted.
                        if (isEdited(original))
                        {
                            File.Delete(original);
                        }
                        else
                        {
                            // The live file is an original already, so the backup is not needed.
                            File.Delete(backup);
                            continue;
                        }
                    }
                    File.Copy(backup, original, true);
                    File.Delete(backup);
                    count++;
                }
                catch (Exception exc)
                {
                    MessageBox.Show("There was an error in restoring the file " + original + "\r\nThe error is " + exc.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            MessageBox.Show("All files restored (" + count + ")", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            Close();
        }

        /// <summary>
        /// Writes the engine's lever map and input mapper, and wraps its script.
        /// </summary>
        private void extractEngine(string serz, string bin, string[] parts, XElement engine)
        {
            string provider = parts[0];
            string product = parts[1];
            // The name goes through ts_methods because it becomes the lever map's file name.
            string engineName = ts_methods.SanitizeFileName((string)engine.Element("Name"));

            string inputMapperName = string.Empty;
            XElement mapperId = engine.Descendants("InputMapper").Descendants("iBlueprintLibrary-cAbsoluteBlueprintID").FirstOrDefault();
            if (mapperId != null)
            {
                // The mapper is looked up under the provider and product named in its own ID, not
                // the engine's.
                string mapperBin = railWorks + @"Assets\" + (string)mapperId.Descendants("Provider").First() + @"\" + (string)mapperId.Descendants("Product").First() + @"\" + ((string)mapperId.Element("BlueprintID")).Trim();
                // E.g. engine provider P, product Q and BlueprintID InputMappers\Loco.xml give
                // P_Q_Loco.txt. The name is set, and written into the lever map, even when the
                // mapper file is missing.
                inputMapperName = provider + "_" + product + "_" + Path.GetFileNameWithoutExtension(mapperBin.Replace('\\', '/')) + ".txt";
                // Add runs first, so a missing mapper is also marked as done and not checked
                // again.
                if (doneFiles.Add(mapperBin.ToLowerInvariant()) && File.Exists(mapperBin))
                {
                    writeInputMapper(convert(serz, mapperBin), Form1.appPath + @"InputMapper\" + inputMapperName);
                }
            }

            string scriptName = string.Empty;
            // Only the first script component's Name is used.
            XElement script = engine.Descendants("cScriptComponentBlueprint").Elements("Name").FirstOrDefault();
            if (script != null)
            {
                scriptName = ((string)script).Trim();
                // Strips the extension so both compiled and source forms are tried, e.g.
                // P\Q\Scripts\Engine.lua gives ...\Assets\P\Q\Scripts\Engine plus .out and .lua.
                string scriptBase = railWorks + @"Assets\" + scriptName.Substring(0, scriptName.Length - Path.GetExtension(scriptName.Replace('\\', '/')).Length);
                foreach (string extension in new[] { ".out", ".lua" })
                {
                    if (File.Exists(scriptBase + extension) && doneFiles.Add((scriptBase + extension).ToLowerInvariant()))
                    {
                        // Only the Advanced mode puts the wrapper live; otherwise wrapScript fills
                        // only Backup.
                        wrapScript(scriptBase + extension, Form1.modeAdvanced);
                    }
                }
            }

            string leverFolder = Form1.leverFolder + provider + @"\" + product + @"\";
            string leverMap = leverFolder + engineName + ".xml";
            // Skipping here comes after the mapper and scripts, so only the lever map file itself
            // is kept.
            if (File.Exists(leverMap) && !deleteExisting) return;
            Directory.CreateDirectory(leverFolder);

            // A fixed skeleton with default button map and overlay settings; one TrainControls
            // entry per lever is appended below.
            XElement map = new XElement("LeverMapper",
                new XElement("ButtonMap", new XElement("MapName", "Default_ButtonMapper.xml")),
                new XElement("InputMapperFileName", new XElement("Name", inputMapperName)),
                new XElement("EditedFiles", new XElement("EngineBinFile", assetPath(bin)), new XElement("EngineScript", scriptName)),
                new XElement("OverlayData",
                    new XElement("AddLineNumbers", 0), new XElement("SideMargin", 0), new XElement("FontSize", 3),
                    new XElement("FontColour", 3), new XElement("DrawFontBorder", "True")));
            // Keeps a control name that appears more than once in the blueprint to a single entry.
            HashSet<string> names = new HashSet<string>();
            foreach (XElement control in engine.Descendants("cControlValue"))
            {
                string name = ((string)control.Element("ControlName") ?? string.Empty).Trim();
                // Only names listed in Form1.controlNames as type Lever get an entry; any other
                // name is skipped.
                Form1.ControlValues lever = Form1.controlNames.FirstOrDefault(c => c.ControlType == "Lever" && c.ControlName == name);
                if (lever.ControlGroup == null || !names.Add(name)) continue;

                // number gives 0 for a missing or unparsable value, so a control without limits
                // gets the range 0,0.
                float min = number(control.Element("MinimumValue"));
                float max = number(control.Element("MaximumValue"));
                List<XElement> notches = control.Descendants("cControlNotch").ToList();
                List<float> values = notches.Select(n => number(n.Element("Value"))).ToList();
                int numberOfNotches = (int)number(control.Element("NumberOfNotches"));
                // Explicit notches win. Without them, e.g. min -1, max 1 and 5 notches give -1,
                // -0.5, 0, 0.5, 1. Fewer than 2 notches leaves the list empty and UseNotches No.
                if (values.Count == 0 && numberOfNotches > 1)
                {
                    values = Enumerable.Range(0, numberOfNotches).Select(i => min + (max - min) * i / (numberOfNotches - 1)).ToList();
                }
                // text writes floats in invariant culture, so the comma-separated lists always use
                // '.' decimals. NotchNames stays empty for interpolated notches.
                map.Add(new XElement("TrainControls",
                    new XElement("ControlGroup", lever.ControlGroup),
                    new XElement("AssignedTo", lever.ControlGroup),
                    new XElement("Direction", "Normal"),
                    new XElement("ControlName", name),
                    new XElement("Enabled", "Yes"),
                    new XElement("RangeValues", text(min) + "," + text(max)),
                    new XElement("NotchValues", string.Join(",", values.Select(text))),
                    new XElement("NotchNames", string.Join(", ", notches.Select(n => ((string)n.Element("Identifier") ?? string.Empty).Trim()))),
                    new XElement("UseNotches", values.Count > 0 ? "Yes" : "No")));
            }
            // Save overwrites an existing map, which only happens when deleteExisting is set.
            new XDocument(map).Save(leverMap);
        }

        /// <summary>
        /// The keyboard entries of a converted input mapper as "Control,KEY,SHIFT,Name,ButtonState".
        /// </summary>
        private void writeInputMapper(XDocument mapper, string fileName)
        {
            // A mapper serz could not convert writes no file.
            if (mapper == null) return;
            StringBuilder lines = new StringBuilder();
            foreach (XElement entry in mapper.Descendants("iInputMapper-cInputMapEntry"))
            {
                if (((string)entry.Element("Device") ?? string.Empty).Trim() != "Keyboard") continue;
                string shift = ((string)entry.Element("ShiftButton") ?? string.Empty).Trim();
                // Matching ignores case, e.g. "CtrlShift" becomes SHIFT_CONTROL; any other value
                // is only upper-cased.
                switch (shift.ToLowerInvariant())
                {
                    case "noshift": shift = "NOSHIFT"; break;
                    case "shift": shift = "SHIFT"; break;
                    case "ctrl":
                    case "control": shift = "CONTROL"; break;
                    case "shiftctrl":
                    case "shiftcontrol":
                    case "ctrlshift": shift = "SHIFT_CONTROL"; break;
                    default: shift = shift.ToUpperInvariant(); break;
                }
                // A missing element leaves its field empty rather than dropping the line, so every
                // line has five fields.
                lines.Append(((string)entry.Element("Parameter") ?? string.Empty).Trim()).Append(',')
                    .Append(((string)entry.Element("Button") ?? string.Empty).Trim().ToUpperInvariant()).Append(',')
                    .Append(shift).Append(',')
                    .Append(((string)entry.Element("Name") ?? string.Empty).Trim()).Append(',')
                    .Append(((string)entry.Element("ButtonState") ?? string.Empty).Trim()).Append("\r\n");
            }
            // Written even with no keyboard entries, which gives an empty file.
            File.WriteAllText(fileName, lines.ToString());
        }

        /// <summary>
        /// Replaces an engine script by the template, which loads the original from its .rdbak copy
        /// and Railworks_GetData_Script. The live file is changed only when live is true; Backup
        /// always gets the wrapper and the original, for the switch to Advanced mode.
        /// </summary>
        private bool wrapScript(string script, bool live)
        {
            string backup = script + ".rdbak";
            // Cleared so the script can be overwritten with the wrapper or the original.
            new FileInfo(script).IsReadOnly = false;
            // An unwrapped script is copied to .rdbak, replacing any older copy. A wrapped one
            // reuses its existing .rdbak, which holds the original.
            if (!isEdited(script))
            {
                File.Copy(script, backup, true);
            }
            else if (!File.Exists(backup))
            {
                // An edited script without its original can not be wrapped again.
                return false;
            }

            string relative = assetPath(script);
            // E.g. script ...\Assets\P\Q\Scripts\Engine.lua puts
            // assets/P/Q/Scripts/Engine.lua.rdbak into the template.
            string wrapper = File.ReadAllText(Form1.appPath + @"Settings\" + template).Replace("%ORIGINAL_SCRIPT%", "assets/" + relative.Replace('\\', '/') + ".rdbak");
            // Mirrors the script's folder under Backup\Assets, e.g. Backup\Assets\P\Q\Scripts\.
            string backupFolder = Form1.appPath + @"Backup\Assets\" + Path.GetDirectoryName(relative.Replace('\\', '/')).Replace('/', '\\') + @"\";
            Directory.CreateDirectory(backupFolder);
            // Backup gets the wrapper under the script's own name and the original as .rdbak,
            // whatever the mode.
            File.WriteAllText(backupFolder + Path.GetFileName(script.Replace('\\', '/')), wrapper);
            File.Copy(backup, backupFolder + Path.GetFileName(backup.Replace('\\', '/')), true);
            if (live)
            {
                // The .rdbak stays beside the live wrapper, which loads it, and undoFiles later
                // restores from it.
                File.WriteAllText(script, wrapper);
            }
            else if (isEdited(script))
            {
                // The Standard mode keeps the original live.
                File.Copy(backup, script, true);
                File.Delete(backup);
            }
            else
            {
                // The live file is still the original, so the copy made above is not kept.
                File.Delete(backup);
            }
            return true;
        }

        private static bool isEdited(string script)
        {
            // Both markers are matched case-sensitively; the helper one has no space before the
            // bracket.
            string text = File.ReadAllText(script);
            return text.Contains(marker) || text.Contains("require(\"plugins/trainsim-helper.lua\")");
        }

        /// <summary>
        /// Converts a blueprint with serz.exe into the temporary folder and loads the XML; null when
        /// it is not a blueprint serz can read.
        /// </summary>
        private XDocument convert(string serz, string bin)
        {
            // A GUID name keeps each conversion's output apart in the shared temporary folder.
            string xml = Path.Combine(tempFolder, Guid.NewGuid().ToString("N") + ".xml");
            // Both paths are quoted so folders with spaces reach serz as single arguments.
            ProcessStartInfo start = new ProcessStartInfo(serz, "\"" + local(bin) + "\" \"/xml:" + xml + "\"");
            start.UseShellExecute = false;
            start.CreateNoWindow = true;
            start.WorkingDirectory = local(railWorks);
            using (Process process = Process.Start(start))
            {
                // Waits in 100 ms steps while pumping messages so the window stays painted. A
                // Cancel click does not stop serz; extractFiles sees it after this file.
                while (!process.WaitForExit(100))
                {
                    Application.DoEvents();
                }
            }
            // No output file means serz could not convert the blueprint.
            if (!File.Exists(xml)) return null;
            try
            {
                return XDocument.Load(xml);
            }
            catch (System.Xml.XmlException)
            {
                // Only malformed XML gives null; other load errors reach the catch in extractFiles
                // after the finally deletes the file.
                return null;
            }
            finally
            {
                File.Delete(xml);
            }
        }

        /// <summary>
        /// The path relative to the game's Assets folder, '\' separated, e.g.
        /// Provider\Product\RailVehicles\Engine.bin.
        /// </summary>
        private string assetPath(string file)
        {
            // Assets prefix with exactly one trailing separator. E.g. railWorks C:\Game\ and file
            // C:\Game\Assets\P\Q\x.bin give P\Q\x.bin; a file outside Assets comes back as its
            // full path.
            string assets = Path.GetFullPath(local(railWorks + "Assets")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(local(file));
            return (full.StartsWith(assets, StringComparison.OrdinalIgnoreCase) ? full.Substring(assets.Length) : full).Replace(Path.DirectorySeparatorChar, '\\');
        }

        /// <summary>
        /// A path the operating system takes: the program builds its paths with '\'.
        /// </summary>
        private static string local(string path)
        {
            // On Windows the separator already is '\', so the path comes back unchanged.
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static float number(XElement element)
        {
            float value;
            // Invariant culture parses "0.5" in any locale, and NumberStyles.Float also takes
            // exponents.
            return element != null && float.TryParse(((string)element).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string text(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private void showProgress(string text)
        {
            // Refresh paints the label at once, since the UI thread is busy with the walk.
            lblProgress.Text = text;
            lblProgress.Refresh();
            // Handles pending clicks, so a Cancel press sets cancelled during the loop.
            Application.DoEvents();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            cancelled = true;
        }
    }
}
