using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class Form1 : Form
    {
        #region Poll

        /// <summary>
        /// The throttle kind GetControlData reported for the loco: "ThrottleAndBrake" when it has one
        /// combined lever, otherwise the throttle control's name or empty.
        /// </summary>
        private string throttleKind = string.Empty;

        /// <summary>
        /// Which axis-as-button codes are held, per joystick guid.
        /// </summary>
        private Dictionary<string, Dictionary<int, bool>> axisButtons = new Dictionary<string, Dictionary<int, bool>>();

        /// <summary>
        /// The Button names of the loaded button map, upper case, per device guid; read once per loco.
        /// </summary>
        private ILookup<string, string> mappedButtons = Enumerable.Empty<string>().ToLookup(b => b);

        private List<string> sentLines = new List<string>();

        /// <summary>
        /// The value last sent for each control without a lever map entry, by control name.
        /// </summary>
        private Dictionary<string, float> sentValues = new Dictionary<string, float>();
        private Stopwatch textBoxWatch = new Stopwatch();
        private Stopwatch gameClock = new Stopwatch();
        private string receivedText = string.Empty;
        private int displayedGear = -1;

        /// <summary>
        /// The main loop behind Start Callback. It runs on the UI thread, pumping events itself,
        /// until Stop, closing the form or Exit clear running; Stop has then already tidied up.
        /// </summary>
        void poll()
        {
            if (raildriverFound)
            {
                clsInput.OpenRaildrivers();
                foreach (RaildriverDevice rd in clsInput.attachedRaildrivers.Values)
                {
                    rd.device.ReadLast(ref rd.rData);
                    rd.olddata = rd.rData.ToArray();
                    foreach (RaildriverButtons button in rd.raildriverButtons)
                    {
                        button.isPressed = false;
                    }
                }
            }
            overlayData = new clsOverlayData();
            currentLoco = oldLoco = string.Empty;
            bailOff = false;
            sentLines.Clear();
            axisButtons.Clear();
            textBoxWatch.Restart();
            gameClock.Restart();
            toolStripStatusLabel1.Text = "Running";

            try
            {
                while (running)
                {
                    Application.DoEvents();
                    if (!running) break;

                    raildriverSensitivity = (int)numRaildriverSensitivity.Value;

                    string name = ts_methods.SanitizeFileName(Marshal.PtrToStringAnsi(Input.GetLocoName()) ?? string.Empty);
                    if (Input.GetRailSimLocoChanged() || name != currentLoco)
                    {
                        locoChanged(name);
                        if (!running) break;
                    }

                    if (currentLoco.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries).Length > 2)
                    {
                        readGameData();
                        updateOverlayData();

                        List<string> commands = new List<string>();
                        if (tsHasFocus)
                        {
                            readDevices();
                            driveLevers(commands);
                            pressButtons();
                            if (!running) break;
                        }
                        if (commands.Count > 0)
                        {
                            writeData(string.Join(Environment.NewLine, commands));
                        }

                        updateDisplay();
                        playAlerts();
                        writeSerialData();
                        updateTextBoxes();
                    }

                    showOverlay(overlayShow ? "Show" : "Hide");
                    Thread.Sleep(25);
                }
            }
            catch (Exception exc)
            {
                if (running)
                {
                    MessageBox.Show("The callback stopped because of an error\r\n" + exc.ToString(), "Callback Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                    Stop();
                }
            }
        }

        /// <summary>
        /// Loads everything that belongs to the loco now in the game: its controls, its lever map
        /// with the button map that map names (the default one when there is no lever map), the
        /// notches and the keys of the controls that can only be toggled by key.
        /// </summary>
        private void locoChanged(string name)
        {
            oldLoco = currentLoco;
            currentLoco = name;
            resetControls();
            showOverlay("Close");

            throttleKind = ts_methods.GetControlData(ref engineControls, appPath, railWorksPath);
            trainControls = new Dictionary<string, TrainControls>();
            sentValues.Clear();
            leverNotches = new Dictionary<string, userdedinedNotches>();
            wiperControls = new Dictionary<string, Dictionary<string, InputMapperValues>>();
            docLevers = new XDocument();
            gear = -1;
            displayedGear = -1;
            AFBSpeed = -1;
            speedSetTo = 0;
            gameClock.Restart();
            if (AssignedLevers != null)
            {
                foreach (JoystickLever lever in AssignedLevers)
                {
                    lever.lastValue = -1;
                }
            }
            lblCurrentLoco.Text = "None";
            lblLoadedLeverMapName.Text = "None";
            shortButtonMapName = "Default_ButtonMapper.xml";
            longButtonMapName = buttonFolder + shortButtonMapName;

            string[] locoSplit = name.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries);
            if (locoSplit.Length > 2)
            {
                string leverMap = leverFolder + locoSplit[0] + "\\" + locoSplit[1] + "\\" + locoSplit[2] + ".xml";
                if (File.Exists(leverMap))
                {
                    trainControls = ts_methods.TrainControlValues(name, appPath);
                    longLeverMapName = leverMap;
                    shortLeverMapName = locoSplit[2] + ".xml";
                    UpdateMapData("LeverMapper");
                    lblLoadedLeverMapName.Text = shortLeverMapName;
                    leverNotches = extractLeverNotches();
                    if (!running) return;
                    loadWiperControls();
                    lblCurrentLoco.Text = name;
                }
                if (!File.Exists(longButtonMapName))
                {
                    shortButtonMapName = "Default_ButtonMapper.xml";
                    longButtonMapName = buttonFolder + shortButtonMapName;
                }
                UpdateMapData("ButtonMapper");
                mappedButtons = docButtons.Descendants("InputMapper").ToLookup(m => (string)m.Element("ControllerGuid") ?? string.Empty, m => ((string)m.Element("Button") ?? string.Empty).ToUpperInvariant());

                if (mnuResetControls.Checked)
                {
                    ResetControls();
                }
                toolStripStatusLabel1.Text = "Running - " + locoSplit[2];
            }
            else
            {
                toolStripStatusLabel1.Text = "Running - waiting for a loco";
            }
        }

        /// <summary>
        /// Reads the keyboard keys of the loco's InputMapper file, for the controls sendWiperKey
        /// toggles. A control's first line gives its key.
        /// </summary>
        private void loadWiperControls()
        {
            XElement inputMapper = docLevers.Root.Element("InputMapperFileName");
            if (inputMapper == null) return;
            string inputMapFile = appPath + "InputMapper\\" + (string)inputMapper.Element("Name");
            if (!File.Exists(inputMapFile)) return;

            foreach (string line in File.ReadAllLines(inputMapFile))
            {
                string[] split = line.Split(',');
                if (split.Length > 2 && !wiperControls.ContainsKey(split[0]) && Input.DX_Keys.ContainsKey(split[1].Trim()))
                {
                    int[] extendedKey = { -1, -1 };
                    switch (split[2].Trim())
                    {
                        case "SHIFT":
                            extendedKey[0] = (int)Input.DX_Keys["KEY_LEFTSHIFT"];
                            break;
                        case "CONTROL":
                            extendedKey[0] = (int)Input.DX_Keys["KEY_LEFTCONTROL"];
                            break;
                        case "SHIFT_CONTROL":
                            extendedKey[0] = (int)Input.DX_Keys["KEY_LEFTSHIFT"];
                            extendedKey[1] = (int)Input.DX_Keys["KEY_LEFTCONTROL"];
                            break;
                    }
                    wiperControls.Add(split[0], new Dictionary<string, InputMapperValues>
                    {
                        { "togglecontrol", new InputMapperValues { KeyboardKey = (int)Input.DX_Keys[split[1].Trim()], ExtendedKey = extendedKey } }
                    });
                }
            }
        }

        /// <summary>
        /// Refreshes the current value of every control, from the game and in Advanced mode from
        /// the records the game's script writes to plugins\getdata.txt.
        /// </summary>
        private void readGameData()
        {
            foreach (EngineControls ec in engineControls)
            {
                if (ec.controlNumber >= 0)
                {
                    ec.CurrentValue = Input.GetCurrentControllerValue(ec.controlNumber);
                }
            }

            if (!mnuModeAdvanced.Checked || !File.Exists(railWorksPath + @"plugins\getdata.txt")) return;
            try
            {
                string[] lines;
                using (FileStream stream = new FileStream(railWorksPath + @"plugins\getdata.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader reader = new StreamReader(stream))
                {
                    lines = reader.ReadToEnd().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
                for (int i = 0; i + 4 < lines.Length; i++)
                {
                    string[] record = lines[i].Split(':');
                    if (record.Length != 2 || record[0] != "ControlType") continue;
                    string controlName = lines[i + 1].Split(':')[1];
                    EngineControls ec = engineControls.FirstOrDefault(c => c.Name == controlName);
                    if (ec == null)
                    {
                        ec = new EngineControls { Name = controlName, ControlGroup = record[1] };
                        engineControls.Add(ec);
                    }
                    if (ec.controlNumber == -1)
                    {
                        ec.Min = Convert.ToSingle(lines[i + 2].Split(':')[1]);
                        ec.Max = Convert.ToSingle(lines[i + 3].Split(':')[1]);
                        ec.CurrentValue = Convert.ToSingle(lines[i + 4].Split(':')[1]);
                    }
                    i += 4;
                }
            }
            catch (Exception)
            {
                // The script may be part way through writing the file; the next cycle reads it again.
            }
        }

        /// <summary>
        /// The current value of the first control in a ControlNames group, or null.
        /// </summary>
        private EngineControls controlInGroup(string group)
        {
            return engineControls.FirstOrDefault(c => c.ControlGroup == group);
        }

        private string displayName(EngineControls ec)
        {
            ControlValues cv = controlNames.FirstOrDefault(c => c.ControlName == ec.Name);
            return string.IsNullOrEmpty(cv.DisplayName) ? ec.Name : cv.DisplayName;
        }

        /// <summary>
        /// Works out speed, limits, time, gear and alarms from the control values and copies them
        /// with the lever positions into overlayData. Speeds are m/s and distances metres there,
        /// except the limits, which the overlay compares in the displayed unit.
        /// </summary>
        private void updateOverlayData()
        {
            EngineControls speed = controlInGroup("Speed");
            if (speed != null)
            {
                // The speedometer's unit comes from ControlNames.txt; the game's script reports m/s.
                string unit = controlNames.FirstOrDefault(c => c.ControlName == speed.Name).DisplayUnit ?? string.Empty;
                if (unit.Equals("kph", StringComparison.OrdinalIgnoreCase))
                {
                    speedoType = 2;
                    currentSpeed = speed.CurrentValue / mpstokph;
                }
                else if (unit.Equals("mph", StringComparison.OrdinalIgnoreCase))
                {
                    speedoType = 1;
                    currentSpeed = speed.CurrentValue / mpstomph;
                }
                else
                {
                    currentSpeed = speed.CurrentValue;
                }
            }
            bool showKph = (speedoType == 2) != changeMphKph;
            float toDisplaySpeed = showKph ? mpstokph : mpstomph;
            float toDisplayDistance = showKph ? MetresToKilometres : MetresToMiles;

            // Time comes from the game when its script reports it, otherwise from the time the
            // game has been in front since the loco was loaded.
            EngineControls simulationTime = controlInGroup("SimulationTime");
            currentTime = simulationTime != null ? simulationTime.CurrentValue : (float)gameClock.Elapsed.TotalSeconds;
            if (!tsHasFocus && simulationTime == null)
            {
                gameClock.Stop();
            }
            else
            {
                gameClock.Start();
            }
            EngineControls timeOfDay = controlInGroup("TimeOfDay");
            if (timeOfDay != null)
            {
                overlayData.CurrentTimeOfDay = timeOfDay.CurrentValue;
            }

            // Any control whose group names an overlay value sets it, e.g. Reverser or BoilerPressure.
            foreach (EngineControls ec in engineControls)
            {
                PropertyInfo property = typeof(clsOverlayData).GetProperty(ec.ControlGroup, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (property == null) continue;
                if (property.PropertyType == typeof(float))
                {
                    property.SetValue(overlayData, ec.CurrentValue);
                }
                else if (property.PropertyType == typeof(int))
                {
                    property.SetValue(overlayData, (int)Math.Round(ec.CurrentValue));
                }
            }

            EngineControls limit = controlInGroup("CurrentSpeedLimit");
            currentSpeedLimit = limit != null ? (float)Math.Round(limit.CurrentValue * toDisplaySpeed) : -1000;
            overlayData.CurrentSpeedLimit = currentSpeedLimit;
            EngineControls nextSpeed = controlInGroup("NextSpeedLimitSpeed");
            EngineControls nextDistance = controlInGroup("NextSpeedLimitDistance");
            nextSpeedLimit = nextSpeed != null ? (float)Math.Round(nextSpeed.CurrentValue * toDisplaySpeed) : -1000;
            currentDistance = nextDistance != null && nextDistance.CurrentValue >= 0 ? nextDistance.CurrentValue * toDisplayDistance : -1;
            overlayData.NextSpeedLimitSpeed = nextSpeedLimit;
            overlayData.NextSpeedLimitDistance = currentDistance;
            EngineControls backSpeed = controlInGroup("NextSpeedLimitBackSpeed");
            EngineControls backDistance = controlInGroup("NextSpeedLimitBackDistance");
            overlayData.NextSpeedLimitBackSpeed = backSpeed != null ? (float)Math.Round(backSpeed.CurrentValue * toDisplaySpeed) : -1000;
            overlayData.NextSpeedLimitBackDistance = backDistance != null && backDistance.CurrentValue >= 0 ? backDistance.CurrentValue * toDisplayDistance : -1;
            warningDistance = showKph ? 1 : 0.6f;

            overlayData.SpeedoType = speedoType;
            overlayData.ChangeMphKph = changeMphKph;
            overlayData.SpeedUnits = showKph ? "kph" : "mph";
            overlayData.DistanceUnits = showKph ? "km" : "miles";
            overlayData.AccelerationUnits = showKph ? "kph/min" : "mph/min";
            overlayData.ReverseDirectionByCode = currentSpeed < 0;

            // Acceleration needs the previous speed, which DistanceTravelled replaces.
            double interval = currentTime - overlayData.OldSimulationTime;
            if (speed != null && overlayData.OldSimulationTime != 0 && interval > 0 && overlayData.OldSpeed != -1000)
            {
                overlayData.Acceleration = (float)((currentSpeed - overlayData.OldSpeed) / interval * 60 * toDisplaySpeed);
            }
            overlayData.SimulationTime = currentTime;
            if (speed != null)
            {
                overlayData.CurrentSpeed = currentSpeed;
                DistanceTravelled();
            }

            EngineControls gearControl = controlInGroup("Gear");
            gear = gearControl != null ? (int)Math.Round(gearControl.CurrentValue) : -1;
            EngineControls targetSpeed = controlInGroup("TargetSpeed");
            AFBSpeed = targetSpeed != null ? targetSpeed.CurrentValue : -1;
            overlayData.Gear = gear != -1 ? gear : -1000;
            overlayData.TargetSpeed = AFBSpeed != -1 ? AFBSpeed : -1000;

            playAWS = alarm("AWS", t => overlayData.TextAWS = t);
            playSifa = alarm("Sifa", t => overlayData.TextSifa = t);
            playDSD = alarm("DSD", t => overlayData.TextDSD = t);
            playVigil = alarm("Vigil", t => overlayData.TextVigil = t);
            overlayData.playAWS = playAWS;
            overlayData.playSifa = playSifa;
            overlayData.playDSD = playDSD;
            overlayData.playVigil = playVigil;
            alarm("Doors", t => overlayData.TextDoors = t);
            alarm("EmergencyBrake", t => overlayData.TextEmergency = t);

            overlayData.TextReverser = notchName("Reverser");
            overlayData.TextThrottleAndBrake = notchName("ThrottleAndBrake");
            overlayData.TextThrottle = notchName("Throttle");
            overlayData.TextTrainBrake = notchName("TrainBrake");
            overlayData.TextLocoBrake = notchName("LocoBrake");
            overlayData.TextDynamicBrake = notchName("DynamicBrake");
        }

        /// <summary>
        /// True while the group's control is above 0; its text is the control's display name.
        /// </summary>
        private bool alarm(string group, Action<string> setText)
        {
            EngineControls ec = controlInGroup(group);
            bool on = ec != null && ec.CurrentValue > 0;
            setText(on ? displayName(ec) : string.Empty);
            return on;
        }

        /// <summary>
        /// The lever map's name for the notch the group's control is in, or empty.
        /// </summary>
        private string notchName(string group)
        {
            EngineControls ec = controlInGroup(group);
            userdedinedNotches notches;
            if (ec == null || leverNotches == null || !leverNotches.TryGetValue(ec.Name, out notches) || notches.notchValues == null || notches.notchNames == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < notches.notchValues.Length && i < notches.notchNames.Length; i++)
            {
                if (Math.Abs(notches.notchValues[i] - ec.CurrentValue) < 0.001f)
                {
                    return notches.notchNames[i];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Sends each assigned lever's position to the loco controls mapped to that lever in the
        /// lever map. Controls the game knows are set directly; Advanced-only controls are queued as
        /// commands for the game's script.
        /// </summary>
        private void driveLevers(List<string> commands)
        {
            if (AssignedLevers == null) return;

            foreach (JoystickLever lever in AssignedLevers)
            {
                if (string.IsNullOrEmpty(lever.JoystickGuid)) continue;

                int switchPosition = -1;
                float v;
                if (!leverPosition(lever, out v, out switchPosition)) continue;
                if (lever.ReverseDirection)
                {
                    v = 1f - v;
                }

                // One physical lever for both throttle and dynamic brake: the top half is throttle
                // and the bottom half dynamic brake, unless the loco has one combined lever.
                List<string> targets = new List<string> { lever.Lever };
                if (simpleThrottleAndBrake && (lever.Lever == "Throttle" || lever.Lever == "DynamicBrake"))
                {
                    if (throttleKind == "ThrottleAndBrake")
                    {
                        if (lever.Lever == "DynamicBrake") continue;
                        targets.Add("ThrottleAndBrake");
                    }
                    else
                    {
                        v = splitThrottleAndBrake(v, lever.Lever == "Throttle", lever.JoystickGuid.StartsWith("Raildriver"));
                    }
                }

                foreach (KeyValuePair<string, userdedinedNotches> notches in leverNotches)
                {
                    TrainControls tc;
                    trainControls.TryGetValue(notches.Key, out tc);
                    string assignedTo = !string.IsNullOrEmpty(notches.Value.controlType) ? notches.Value.controlType : tc != null ? tc.ControlGroup : string.Empty;
                    if (!targets.Contains(assignedTo) || (tc != null && tc.UseControl == "No")) continue;
                    EngineControls ec = engineControls.FirstOrDefault(c => c.Name == notches.Key);

                    if (switchPosition >= 0)
                    {
                        // Wiper and light switches: a notch per position, or a key press per step
                        // for controls the game only takes from the keyboard.
                        if (switchPosition == lever.lastValue) continue;
                        if (ec == null)
                        {
                            if (wiperControls.ContainsKey(notches.Key) && lever.lastValue != -1)
                            {
                                sendWiperKey(notches.Key);
                                logSent(notches.Key + " key");
                            }
                            continue;
                        }
                        sendControlValue(ec, tc, sendWiperHeadlightValue(notches.Key, switchPosition), commands);
                    }
                    else if (ec != null)
                    {
                        string direction = tc != null ? tc.Direction : "Normal";
                        sendControlValue(ec, tc, sendNotchValue(notches.Key, v, ec.Min, ec.Max, direction), commands);
                    }
                }
                if (switchPosition >= 0)
                {
                    lever.lastValue = switchPosition;
                }
            }
        }

        /// <summary>
        /// The half of a combined throttle and dynamic brake lever that drives one of them, 0..1;
        /// the other half gives 0. A joystick axis has no calibrated idle, so it gets a small dead
        /// zone around its middle.
        /// </summary>
        internal static float splitThrottleAndBrake(float v, bool throttle, bool raildriver)
        {
            float deadZone = raildriver ? 0f : 0.02f;
            float half = throttle ? (v - 0.5f - deadZone) / (0.5f - deadZone) : (0.5f - deadZone - v) / (0.5f - deadZone);
            return Math.Max(0f, Math.Min(1f, half));
        }

        /// <summary>
        /// Sends a value once it differs from the last one sent, or every cycle while it rests on a
        /// notch marked to be sent continuously.
        /// </summary>
        private void sendControlValue(EngineControls ec, TrainControls tc, float value, List<string> commands)
        {
            float continuous;
            bool sendAgain = notchSendContinuously.TryGetValue(ec.Name, out continuous) && value == continuous;
            float lastValue;
            if (tc != null)
            {
                lastValue = tc.LastValue;
            }
            else if (!sentValues.TryGetValue(ec.Name, out lastValue))
            {
                lastValue = ec.CurrentValue;
            }
            if (value == lastValue && !sendAgain) return;
            if (tc != null)
            {
                tc.LastValue = value;
            }
            else
            {
                sentValues[ec.Name] = value;
            }

            if (ec.controlNumber >= 0)
            {
                Input.SetControllerValue(ec.controlNumber, value);
            }
            else
            {
                commands.Add(ec.Name + ":" + value.ToString());
            }
            ec.CurrentValue = value;
            if (value != lastValue)
            {
                logSent(ec.Name + " = " + value.ToString("0.###"));
            }
        }

        /// <summary>
        /// The lever's position as 0..1, or for a Raildriver wiper or lights switch its position
        /// index. False when the device is gone.
        /// </summary>
        private bool leverPosition(JoystickLever lever, out float v, out int switchPosition)
        {
            v = 0;
            switchPosition = -1;
            if (lever.JoystickGuid.StartsWith("Raildriver"))
            {
                RaildriverDevice rd;
                if (clsInput.attachedRaildrivers == null || !clsInput.attachedRaildrivers.TryGetValue(lever.JoystickGuid, out rd)) return false;
                return raildriverLeverPosition(rd, lever.JoystickAxis, raildriverSensitivity, out v, out switchPosition);
            }

            JoystickDevices jd;
            if (clsInput.attachedJoysticks == null || !clsInput.attachedJoysticks.TryGetValue(lever.JoystickGuid, out jd)) return false;
            int raw;
            if (!axisValue(jd, lever.JoystickAxis, out raw)) return false;
            v = raw / 100f;
            return true;
        }

        /// <summary>
        /// A Raildriver lever through its calibration. Each lever byte only follows the desk once it
        /// moved more than the sensitivity, so higher settings ignore more jitter.
        /// </summary>
        internal static bool raildriverLeverPosition(RaildriverDevice rd, string axis, int sensitivity, out float v, out int switchPosition)
        {
            v = 0;
            switchPosition = -1;
            int lever;
            switch (axis)
            {
                case "Reverser": lever = 0; break;
                case "ThrottleAndBrake":
                case "Throttle":
                case "DynamicBrake": lever = 1; break;
                case "TrainBrake": lever = 2; break;
                case "LocoBrake": lever = 3; break;
                case "Wiper": lever = 5; break;
                case "Lights": lever = 6; break;
                default: return false;
            }
            int b = lever + 1;
            if (Math.Abs(rd.rData[b] - rd.olddata[b]) > sensitivity)
            {
                rd.olddata[b] = rd.rData[b];
            }
            float r = rd.olddata[b];
            List<Position> p = rd.raildriverLever[lever].position;
            Func<int, float> cal = i => p[i].calibrationvalue;

            switch (axis)
            {
                case "Reverser":
                    bool forwardSide = cal(0) > cal(1) ? r > cal(1) : r < cal(1);
                    v = forwardSide ? 0.5f + 0.5f * norm(r, cal(1), cal(0)) : 0.5f * norm(r, cal(2), cal(1));
                    break;
                case "ThrottleAndBrake":
                    float direction = Math.Sign(cal(3) - cal(0));
                    if ((r - cal(1)) * direction <= 0) v = 0.5f * norm(r, cal(0), cal(1));
                    else if ((r - cal(2)) * direction >= 0) v = 0.5f + 0.5f * norm(r, cal(2), cal(3));
                    else v = 0.5f;
                    break;
                case "Throttle":
                    v = norm(r, cal(2), cal(3));
                    break;
                case "DynamicBrake":
                    v = norm(r, cal(1), cal(0));
                    break;
                case "TrainBrake":
                    v = norm(r, cal(2), cal(0));
                    break;
                case "LocoBrake":
                    v = norm(r, cal(1), cal(0));
                    break;
                default:
                    switchPosition = Enumerable.Range(0, 3).OrderBy(i => Math.Abs(r - cal(i))).First();
                    break;
            }
            return true;
        }

        /// <summary>
        /// Where r lies from a (0) to b (1), clamped; works whichever way the calibration runs.
        /// </summary>
        private static float norm(float r, float a, float b)
        {
            if (a == b) return 0;
            return Math.Max(0f, Math.Min(1f, (r - a) / (b - a)));
        }

        /// <summary>
        /// A joystick axis 0..100 by the names AssignControllerAxis stores (X, Y, Z, RX, RY, RZ,
        /// Slider0, Slider1), in either case.
        /// </summary>
        private static bool axisValue(JoystickDevices jd, string axis, out int raw)
        {
            raw = 0;
            switch (axis.ToUpperInvariant())
            {
                case "X": raw = jd.currentState.X; return true;
                case "Y": raw = jd.currentState.Y; return true;
                case "Z": raw = jd.currentState.Z; return true;
                case "RX": raw = jd.currentState.RotationX; return true;
                case "RY": raw = jd.currentState.RotationY; return true;
                case "RZ": raw = jd.currentState.RotationZ; return true;
                case "SLIDER0":
                case "SLIDER1":
                    int slider = axis[6] - '0';
                    if (jd.currentSliders == null || slider >= jd.currentSliders.Length) return false;
                    raw = jd.currentSliders[slider];
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the desks and joysticks once for this cycle's levers and buttons.
        /// </summary>
        private void readDevices()
        {
            if (raildriverFound)
            {
                foreach (RaildriverDevice rd in clsInput.attachedRaildrivers.Values)
                {
                    rd.device.ReadLast(ref rd.rData);
                }
            }
            if (joystickFound)
            {
                clsInput.PollJoysticks();
            }
        }

        /// <summary>
        /// Turns button, hat and axis changes into key presses through sendkey and the button map:
        /// sendkey is told false on the press and true on the release.
        /// </summary>
        private void pressButtons()
        {
            if (raildriverFound)
            {
                foreach (KeyValuePair<string, RaildriverDevice> kvp in clsInput.attachedRaildrivers)
                {
                    RaildriverDevice rd = kvp.Value;
                    for (int n = 1; n <= 44 && running; n++)
                    {
                        bool pressed = (rd.rData[8 + (n - 1) / 8] & (1 << ((n - 1) % 8))) != 0;
                        if (pressed != rd.raildriverButtons[n].isPressed)
                        {
                            rd.raildriverButtons[n].isPressed = pressed;
                            sendkey(kvp.Key, n, !pressed);
                        }
                    }
                    List<Position> p = rd.raildriverLever[4].position;
                    bool bailOffNow = rd.rData[5] > (p[3].calibrationvalue - p[0].calibrationvalue) / 2 + p[0].calibrationvalue;
                    if (running && bailOffNow != rd.raildriverButtons[45].isPressed)
                    {
                        rd.raildriverButtons[45].isPressed = bailOffNow;
                        bailOff = bailOffNow;
                        sendkey(kvp.Key, 45, !bailOffNow);
                    }
                }
            }

            if (!joystickFound || !running) return;
            foreach (KeyValuePair<string, JoystickDevices> kvp in clsInput.attachedJoysticks)
            {
                JoystickDevices jd = kvp.Value;
                for (int i = 0; i < jd.currentButtonState.Length && running; i++)
                {
                    if (jd.currentButtonState[i] != jd.previousButtonState[i])
                    {
                        sendkey(kvp.Key, i, !jd.currentButtonState[i]);
                    }
                }
                if (jd.currentHats != null && jd.previousHats != null)
                {
                    for (int h = 0; h < jd.currentHats.Length && h < 4 && running; h++)
                    {
                        int oldDirection = hatDirection(jd.previousHats[h]);
                        int newDirection = hatDirection(jd.currentHats[h]);
                        if (oldDirection == newDirection) continue;
                        if (oldDirection != 0) sendkey(kvp.Key, 200 + 10 * h + oldDirection, true);
                        if (newDirection != 0 && running) sendkey(kvp.Key, 200 + 10 * h + newDirection, false);
                    }
                }
                if (running) pressAxisButtons(kvp.Key, jd);

                jd.previousState = jd.currentState;
                jd.previousButtonState = jd.currentButtonState;
                if (jd.currentSliders != null) jd.previousSliders = jd.currentSliders.ToArray();
                jd.previousHats = jd.currentHats;
            }
        }

        /// <summary>
        /// 1 up, 2 right, 3 down, 4 left, 0 centred, with the same ranges as AssignButtons.
        /// </summary>
        internal static int hatDirection(int pov)
        {
            if (pov < 0) return 0;
            if (pov >= 31500 || pov < 4500) return 1;
            if (pov > 4500 && pov < 13500) return 2;
            if (pov >= 13500 && pov < 22500) return 3;
            if (pov >= 22500 && pov < 31500) return 4;
            return 0;
        }

        /// <summary>
        /// Axes used as buttons in the button map: the negative half is pressed at 25 or less and
        /// released above 30, the positive half pressed at 75 or more and released below 70, and the
        /// whole axis pressed outside 25..75.
        /// </summary>
        private void pressAxisButtons(string guid, JoystickDevices jd)
        {
            string[] names = { "X", "Y", "Z", "Rx", "Ry", "Rz", "Slider0", "Slider1" };
            HashSet<string> mapped = new HashSet<string>(mappedButtons[guid]);
            Dictionary<int, bool> held;
            if (!axisButtons.TryGetValue(guid, out held))
            {
                held = new Dictionary<int, bool>();
                axisButtons.Add(guid, held);
            }

            for (int k = 0; k < names.Length && running; k++)
            {
                int raw;
                if (!axisValue(jd, names[k], out raw)) continue;
                int[] codes = { 101 + k, 111 + k, 121 + k };
                string[] suffixes = { "", "-", "+" };
                for (int s = 0; s < 3 && running; s++)
                {
                    if (!mapped.Contains((names[k] + suffixes[s]).ToUpperInvariant())) continue;
                    bool wasHeld;
                    held.TryGetValue(codes[s], out wasHeld);
                    bool nowHeld;
                    if (s == 1) nowHeld = wasHeld ? raw <= 30 : raw <= 25;
                    else if (s == 2) nowHeld = wasHeld ? raw >= 70 : raw >= 75;
                    else nowHeld = wasHeld ? raw < 30 || raw > 70 : raw <= 25 || raw >= 75;
                    if (nowHeld == wasHeld) continue;
                    held[codes[s]] = nowHeld;
                    sendkey(guid, codes[s], !nowHeld);
                }
            }
        }

        /// <summary>
        /// The speed on the Raildriver's display, and the gear or cruise speed for two seconds when
        /// they change. With two desks the second one shows it, as in sendkey.
        /// </summary>
        private void updateDisplay()
        {
            if (!raildriverFound || !clsInput.setupInterface) return;
            PIEHidDotNet.PIEDevice dev = clsInput.attachedRaildrivers[clsInput.attachedRaildrivers.Count > 1 ? "Raildriver (210) ID (1)" : "Raildriver (210) ID (0)"].device;

            if (gear != -1 && gear != displayedGear)
            {
                writeToDisplay("Gear", gear, dev, 2000);
            }
            displayedGear = gear;
            if (AFBSpeed != -1 && AFBSpeed != speedSetTo)
            {
                speedSetTo = AFBSpeed;
                writeToDisplay("CruiseControl", speedSetTo, dev, 2000);
            }

            float displaySpeed = Math.Abs(currentSpeed) * (speedoType == 2 ? mpstokph : mpstomph);
            if (changeMphKph)
            {
                displaySpeed *= speedoType == 2 ? KPHTOMPH : MPHTOKPH;
            }
            writeToDisplay("Speed", Math.Min(999f, displaySpeed), dev, 0);
        }

        /// <summary>
        /// Loops the AWS sound for an AWS or Sifa alarm and the DSD sound for a DSD or vigilance
        /// alarm while the game runs in front and Play Alerter is ticked.
        /// </summary>
        private void playAlerts()
        {
            bool alarmOn = playAWS || playSifa || playDSD || playVigil;
            if (alarmOn && mnuPlayAlerter.Checked && playSound && tsHasFocus)
            {
                if (!playingAlertSound)
                {
                    soundPlayer.SoundLocation = playAWS || playSifa ? awsSound : dsdSound;
                    soundPlayer.PlayLooping();
                    playingAlertSound = true;
                }
            }
            else if (playingAlertSound)
            {
                soundPlayer.Stop();
                playingAlertSound = false;
            }
        }

        /// <summary>
        /// Writes "ControlName=value" to each serial port assigned to a control whose value changed.
        /// </summary>
        private void writeSerialData()
        {
            if (!outputData || Output == null) return;
            foreach (SerialData sd in Output.serialData)
            {
                if (string.IsNullOrEmpty(sd.SerialPort)) continue;
                EngineControls ec = engineControls.FirstOrDefault(c => c.Name == sd.ControlName);
                if (ec == null || ec.CurrentValue == sd.Value) continue;
                sd.Value = ec.CurrentValue;
                foreach (string portName in sd.SerialPort.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    AttachedSerialPorts port = Output.attachedSerialPorts.FirstOrDefault(p => p.Name == portName.Trim());
                    if (port == null || !port.SerialPort.IsOpen) continue;
                    try
                    {
                        port.SerialPort.Write(sd.ControlName + "=" + sd.Value.ToString() + "\n");
                    }
                    catch (Exception)
                    {
                        // A device that stops reading does not stop the callback.
                    }
                }
            }
        }

        private void logSent(string line)
        {
            sentLines.Add(line);
            if (sentLines.Count > 100)
            {
                sentLines.RemoveAt(0);
            }
        }

        /// <summary>
        /// Shows what was sent and the control values received, twice a second at most.
        /// </summary>
        private void updateTextBoxes()
        {
            if (textBoxWatch.ElapsedMilliseconds < 500) return;
            textBoxWatch.Restart();

            string sent = string.Join(Environment.NewLine, sentLines);
            if (txtDataSent.Text != sent)
            {
                AppendTextToTextBox(txtDataSent, sent, true);
            }
            string received = string.Join(Environment.NewLine, engineControls.Select(ec => "[ " + ec.controlNumber + " ] " + ec.Name + " = " + ec.CurrentValue.ToString("0.###")));
            if (received != receivedText)
            {
                receivedText = received;
                AppendTextToTextBox(txtDataReceived, received, false);
            }
        }

        #endregion
    }
}
