/*
 * Builds the list of locomotive controls for the current train and loads the lever keymap for a
 * locomotive. GetControlData reads the "::"-separated name list from Input and tags each name with
 * its group from Form1.controlNames. It then writes a dump to debug.txt, optionally merges records
 * from plugins\getdata.txt under railWorksPath, and returns the name picked as the throttle
 * control. TrainControlValues loads the XML keymap chosen from the locomotive name, sets Form1's
 * button-map names, and keeps only levers whose names appear in that same controller list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;


namespace TS2017_Raildriver_And_Joystick_Interface
{
    class TS_Methods
    {
        /// <summary>
        /// Must be set before GetControlData runs, since that method reads the form's advanced-mode
        /// menu item.
        /// </summary>
        internal Form1 ParentForm { get; set; }

        /// <summary>
        /// Clears and refills the caller's list. A name's position in the controller list is the
        /// index passed to Input for its min (1), max (2) and current value.
        /// </summary>
        internal string GetControlData(ref List<EngineControls> enginecontrols, string appPath, string railWorksPath)
        {
            string output = string.Empty;
            string throttleKind = string.Empty;
            enginecontrols.Clear();

            IntPtr pntr = Input.GetControllerList();

            output = Marshal.PtrToStringAnsi(pntr);


            string[] ss = output.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
            output = "";
            EngineControls ec;
            for (int i = 0; i < ss.Length; i++)
            {
                bool found = false;
                // Every entry in Form1.controlNames whose ControlName matches adds its own
                // EngineControls, so a name listed twice there gives two list entries.
                for (int j = 0; j < Form1.controlNames.Count; j++)
                {
                    if (Form1.controlNames[j].ControlName == ss[i])
                    {
                        found = true;
                        ec = new EngineControls();
                        ec.controlNumber = i;
                        ec.Name = ss[i];
                        ec.Min = Input.GetControllerValue(i, 1);
                        ec.Max = Input.GetControllerValue(i, 2);
                        ec.CurrentValue = Input.GetCurrentControllerValue(i);

                        output += "[ " + i.ToString() + " ]" + ec.Name + Environment.NewLine;
                        ec.ControlGroup = Form1.controlNames[j].ControlGroup;
                        enginecontrols.Add(ec);

                        // ThrottleAndBrake takes priority. Once throttleKind is "Regulator", any
                        // later throttle-group control replaces it; Regulator is only taken when
                        // nothing was chosen yet.
                        if (ec.ControlGroup == "ThrottleAndBrake" || ec.ControlGroup == "Throttle")
                        {
                            // Trace with throttle-group names in the order VirtualThrottle,
                            // Regulator: the first is skipped, because nothing is chosen yet and
                            // it is not Regulator, then Regulator is taken. In the order
                            // Regulator, VirtualThrottle the result is VirtualThrottle.
                            if (ec.Name == "ThrottleAndBrake")
                            {
                                throttleKind = ec.Name;
                            }
                            else if (throttleKind == "Regulator")
                            {
                                throttleKind = ec.Name;
                            }
                            else if (throttleKind == string.Empty && ec.Name == "Regulator")
                            {
                                throttleKind = ec.Name;
                            }
                        }
                    }
                }
                // Names not found in Form1.controlNames are still added, with an empty
                // ControlGroup, so every controller index is in the list.
                if (!found)
                {
                    ec = new EngineControls();
                    ec.controlNumber = i;
                    ec.Name = ss[i];
                    ec.Min = Input.GetControllerValue(i, 1);
                    ec.Max = Input.GetControllerValue(i, 2);
                    ec.CurrentValue = Input.GetCurrentControllerValue(i);

                    output += "[ " + i.ToString() + " ]" + ec.Name + Environment.NewLine;
                    enginecontrols.Add(ec);
                    found = false;
                }
            }

            // The index list built above is discarded. debug.txt gets one line per entry with its
            // list position and controller number, and it is overwritten in the process's current
            // directory on each call.
            output = "";
            for (int i = 0; i < enginecontrols.Count; i++)
            {
                output += "I = " + i.ToString() + ", enginecontrols[i].controlNumber = " + enginecontrols[i].controlNumber.ToString() + ", Name = " + enginecontrols[i].Name + ", Min = " + enginecontrols[i].Min.ToString() + ", Max = " + enginecontrols[i].Max.ToString() + " value = " + enginecontrols[i].CurrentValue.ToString() + Environment.NewLine;
            }

            using (StreamWriter stream = new StreamWriter("debug.txt"))
            {
                stream.Write(output);
            }

            // railWorksPath is joined without a separator, so it must already end in a backslash.
            // FileShare.ReadWrite lets the file be read while another process keeps it open for
            // writing.
            if (ParentForm.mnuModeAdvanced.Checked && File.Exists(railWorksPath + "plugins\\getdata.txt"))
            {
                try
                {
                    FileStream fStream = new FileStream(railWorksPath + "plugins\\getdata.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader iStreamReader = new StreamReader(fStream);

                    while (!iStreamReader.EndOfStream)
                    {
                        output = iStreamReader.ReadLine();
                        if (!string.IsNullOrEmpty(output))
                        {
                            ss = output.Split(new char[] { ':' });
                            // A record is five consecutive "Key:Value" lines starting with
                            // ControlType, then name, min, max and current value. A short or
                            // malformed record throws, and the catch clears throttleKind.
                            if (ss.Length == 2 && ss[0] == "ControlType")
                            {
                                ec = new EngineControls();
                                ec.ControlGroup = ss[1];
                                //ControlType 
                                output = iStreamReader.ReadLine();
                                ss = output.Split(new char[] { ':' });
                                ec.Name = ss[1];
                                //read name
                                output = iStreamReader.ReadLine();
                                ss = output.Split(new char[] { ':' });
                                // Convert.ToSingle parses with the current culture, so the decimal
                                // separator in the file must match it.
                                ec.Min =  Convert.ToSingle(ss[1]);
                                //readMin
                                output = iStreamReader.ReadLine();
                                ss = output.Split(new char[] { ':' });
                                ec.Max = Convert.ToSingle(ss[1]);
                                //readMax
                                output = iStreamReader.ReadLine();
                                ss = output.Split(new char[] { ':' });
                                ec.CurrentValue = Convert.ToSingle(ss[1]);



                                // Records whose name is already in the list are dropped, so
                                // controller-list entries take precedence over getdata.txt. Added
                                // records keep controlNumber -1.
                                if (!enginecontrols.Any(c => c.Name == ec.Name))
                                {
                                    enginecontrols.Add(ec);
                                }
                            }
                        }
                    }
                    fStream.Close();
                    iStreamReader.Close();
                }
                catch (Exception)
                {
                    // Records added before the failure stay in enginecontrols; only the throttle
                    // choice is reset.
                    throttleKind = string.Empty;
                }
            }
            // Empty when no throttle-group control was chosen or when reading getdata.txt threw.
            return throttleKind;

        }

        /// <summary>
        /// Returns the keymap's lever settings keyed by ControlName, limited to controls present in
        /// the current controller list.
        /// </summary>
        internal Dictionary<string, TrainControls> TrainControlValues(string loconame, string appPath)
        {
            string provider = string.Empty;
            string product = string.Empty;
            string engineFile = string.Empty;
            string profile = string.Empty;
            XDocument xdoc = new XDocument();
            Dictionary<string, TrainControls> tc = new Dictionary<string, TrainControls>();

            TrainControls trainControl;

            string[] locoSplit = loconame.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries);

            string[] names = Marshal.PtrToStringAnsi(Input.GetControllerList()).Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);

            // The name needs at least three ".."-separated parts: "Prov..Pack..Loco1" loads
            // appPath + KeyMaps\Levers\Prov\Pack\Loco1.xml. A shorter name or a load failure shows
            // a message box and yields an empty dictionary.
            if (locoSplit.Length > 2 && !string.IsNullOrEmpty(locoSplit[2]))
            {
                provider = locoSplit[0];
                product = locoSplit[1];
                engineFile = locoSplit[2] + ".xml";

                try
                {
                    xdoc = XDocument.Load(appPath + "KeyMaps\\Levers\\" + provider + "\\" + product + "\\" + engineFile);
                }
                catch (Exception)
                {
                    MessageBox.Show("Error reading lever keymap. \r\nLoconame = " + provider + " - " + product + " - " + engineFile);
                    return tc;
                }
                // The keymap must contain Root/ButtonMap/MapName, because this read is outside the
                // try. It also sets Form1's static button-map names as a side effect.
                profile = xdoc.Root.Element("ButtonMap").Element("MapName").Value;
                Form1.longButtonMapName = Form1.buttonFolder + profile;
                Form1.shortButtonMapName = profile;

                // Casting a missing child element to string gives null, so absent settings become
                // null rather than the TrainControls defaults such as Direction "Normal".
                var controls =
                     from controlsElement in xdoc.Descendants("TrainControls")
                     select new
                     {
                         controltype = (string)controlsElement.Element("ControlGroup"),
                         assignedto = (string)controlsElement.Element("AssignedTo"),
                         direction = (string)controlsElement.Element("Direction"),
                         controlname = (string)controlsElement.Element("ControlName"),
                         enabled = (string)controlsElement.Element("Enabled"),
                         rangevalues = (string)controlsElement.Element("RangeValues"),
                         notchvalues = (string)controlsElement.Element("NotchValues"),
                         notchnames = (string)controlsElement.Element("NotchNames"),
                         useNotches = (string)controlsElement.Element("UseNotches")
                     };

                foreach (var control in controls)
                {
                    if (names.Contains(control.controlname))
                    {
                        trainControl = new TrainControls();
                        trainControl.ControlGroup = control.controltype;
                        trainControl.AssignedTo = control.assignedto;
                        trainControl.Direction = control.direction;
                        trainControl.ControlName = control.controlname;
                        trainControl.RangeValues = control.rangevalues;
                        trainControl.NotchValues = control.notchvalues;
                        trainControl.NotchNames = control.notchnames;
                        trainControl.UseNotches = control.useNotches;
                        trainControl.UseControl = control.enabled;
                        trainControl.CommandToSend = string.Empty;
                        // Dictionary.Add throws if two TrainControls elements in the keymap share
                        // a ControlName.
                        tc.Add(control.controlname, trainControl);
                    }


                }
            }
            else
            {
                MessageBox.Show("Failed to read lever keymap");
            }
            return tc;
        }

        /// <summary>
        /// Replacing "/" with a space before the removal loop keeps a word break: "Class 37/4"
        /// becomes "Class 37 4", while other invalid characters such as ':' or '?' are deleted
        /// outright.
        /// </summary>
        internal string SanitizeFileName(string fileName)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars()) + "\"<>:|?*\\";
            fileName = fileName.Replace("/", " ");
            foreach (var item in invalidChars)
            {
                fileName = fileName.Replace(item.ToString(), string.Empty);
            }
            return fileName;
        }
    }

    /// <summary>
    /// One control as reported by Input or read from getdata.txt. controlNumber stays -1 for
    /// getdata.txt records, which have no controller index.
    /// </summary>
    class EngineControls
    {
        internal int controlNumber = -1;
        internal string ControlGroup = string.Empty;
        internal string Name = string.Empty;
        internal float Min;
        internal float Max;
        internal float CurrentValue = -1;
    }

    /// <summary>
    /// Lever settings from one TrainControls element of a keymap. Values stay strings as read from
    /// the XML, and LastValue starts at -1.
    /// </summary>
    class TrainControls
    {
        internal string ControlGroup = string.Empty;
        internal string AssignedTo = string.Empty;
        internal string Direction = "Normal";
        internal string ControlName = string.Empty;
        internal string RangeValues = string.Empty;
        internal string NotchValues = string.Empty;
        internal float LastValue = -1;
        internal string UseControl = "Yes";
        internal string UseNotches = string.Empty;
        internal string CommandToSend = string.Empty;
        internal string NotchNames = string.Empty;
    }
}
