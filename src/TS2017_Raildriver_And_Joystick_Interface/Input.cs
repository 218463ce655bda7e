/*
 * Finds DirectInput game controllers and PIE HID Raildriver consoles, and keeps each one's live
 * state in a per-device record. It also runs capture loops that let a user bind an axis, lever or
 * button by moving it and then confirming in a message box. EnumerateJoysticks and
 * enumerateRaildriver fill the two device dictionaries and counters that every later method reads,
 * so they must run first. createLeverList, createButtonsList and loadCalibration then build the
 * per-Raildriver tables that AssignButtons indexes. The capture methods poll for about ten seconds
 * and return device id, device name and control name, and calibration is stored as one integer per
 * text line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using PIEHidDotNet;
using SharpDX.DirectInput;


namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// The instance owns the DirectInput object it creates. Joysticks acquired during enumeration
    /// are released through CloseJoysticks, and Raildriver interfaces opened during enumeration are
    /// closed through CloseRaildrivers.
    /// </summary>
    internal class Input
    {
        /// <summary>
        /// EnumerateJoysticks increments this once per joystick it adds, and nothing in this class
        /// resets it. AssignControllerAxis sizes its per-joystick movement counters from it and
        /// skips joystick polling when it is zero.
        /// </summary>
        private int joystickCount;
        /// <summary>
        /// enumerateRaildriver increments this once per matched Raildriver, and nothing here resets
        /// it. A value above zero gates the Raildriver sections of AssignControllerAxis,
        /// AssignButtons and loadCalibration, because attachedRaildrivers is only created when PIE
        /// enumeration finds something.
        /// </summary>
        private int raildriverCount;
        /// <summary>
        /// Keyed by the DirectInput instance GUID as a string, so the key equals the id that
        /// AssignControllerAxis and AssignButtons return in element 0. PollJoysticks and
        /// CloseJoysticks dereference it without a null check, so EnumerateJoysticks must have run
        /// first.
        /// </summary>
        internal Dictionary<string, JoystickDevices> attachedJoysticks;

        /// <summary>
        /// Keyed "Raildriver (210) ID (n)", with n counting from 0 in PIE enumeration order. This
        /// key is returned as both id and name by the capture methods, and it is the guid string
        /// that loadCalibration and saveCalibrationData match against.
        /// </summary>
        internal Dictionary<string, RaildriverDevice> attachedRaildrivers;
        /// <summary>
        /// AssignControllerAxis keeps polling only while this is true and never changes it.
        /// AssignButtons ignores it in its loop but sets it false on every exit. If the caller
        /// leaves it false, AssignControllerAxis skips its loop and returns three null strings.
        /// </summary>
        internal bool running;
        /// <summary>
        /// The single DirectInput object that enumerates attached game controllers and creates
        /// every Joystick handle.
        /// </summary>
        private DirectInput directInput = new DirectInput();
        /// <summary>
        /// Holds the joystick most recently created during enumeration. Each device's own handle
        /// lives in its JoystickDevices record, which is what every other method uses.
        /// </summary>
        private SharpDX.DirectInput.Joystick joystick;
        /// <summary>
        /// Scratch state that AssignControllerAxis overwrites on each poll of each joystick before
        /// comparing it with that joystick's stored baseline.
        /// </summary>
        private JoystickState currentState = new JoystickState();
        internal const int PRESS = 1;
        internal const int RELEASE = 0;

        /// <summary>
        /// Static name-to-key-code table. fillDX_Keys builds a table of the same shape but returns
        /// it and does not assign it here.
        /// </summary>
        internal static Dictionary<string, uint> DX_Keys = new Dictionary<string, uint>();
        private int[] cbotodevice;

        /// <summary>
        /// Every PIE device returned by the last enumerateRaildriver call, including devices that
        /// failed the Raildriver filter.
        /// </summary>
        internal PIEDevice[] pieDevices;
        /// <summary>
        /// True after enumerateRaildriver found at least one Raildriver or after OpenRaildrivers,
        /// and false after CloseRaildrivers or when none were found. It tracks whether the
        /// Raildriver interfaces are currently set up.
        /// </summary>
        internal bool setupInterface;

        /// <summary>
        /// Win32 call that adds a folder to the process DLL search path. P/Invoke loads
        /// RailDriver.dll at the first call to any import below, so a folder set before that call
        /// decides where the library is looked for. SetLastError lets a false result be explained
        /// through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetDllDirectory(string dllPath);

        /// <summary>
        /// Returns a pointer to native text rather than a string, so the caller must marshal it
        /// itself. This import gives no CallingConvention, so the platform default applies instead
        /// of the Cdecl used by the other RailDriver.dll imports.
        /// </summary>
        [DllImport("RailDriver.dll")]
        internal static extern IntPtr GetLocoName();

        /// <summary>
        /// The managed bool is marshalled with the default rules, as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("RailDriver.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetRailDriverConnected(bool Value);

        [DllImport("RailDriver.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool GetRailSimLocoChanged();

        /// <summary>
        /// Returns native text by pointer, like GetLocoName. Nothing in this class frees that
        /// memory, so the native side keeps ownership of it.
        /// </summary>
        [DllImport("RailDriver.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr GetControllerList();

        /// <summary>
        /// Control and Mode are passed to the native library as raw integers, and this class
        /// attaches no meaning to either of them.
        /// </summary>
        [DllImport("RailDriver.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern float GetControllerValue(int Control, int Mode);

        [DllImport("RailDriver.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern float GetCurrentControllerValue(int Control);

        /// <summary>
        /// Writes a float for the given control index through the native library. Like the getters
        /// above, the index is forwarded unchanged.
        /// </summary>
        [DllImport("RailDriver.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetControllerValue(int Control, float Value);

        /// <summary>
        /// The string is marshalled with the default ANSI rules as a NUL-terminated buffer that
        /// lives only for the duration of the call.
        /// </summary>
        [DllImport("RailDriver.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetLocoName(string Name);


        /// <summary>
        /// Rebuilds attachedJoysticks from every currently attached game controller and returns
        /// true when joystickCount is above zero. Each device is acquired, its axes are rescaled,
        /// and one state snapshot seeds both the current and previous fields, so later comparisons
        /// start from "no change". hWnd must be a valid window handle for SetCooperativeLevel.
        /// </summary>
        internal bool EnumerateJoysticks(IntPtr hWnd)
        {
            // A fresh dictionary means devices unplugged since the last call drop out.
            // joystickCount is not cleared, so the return value reflects everything counted on
            // this instance.
            attachedJoysticks = new Dictionary<string, JoystickDevices>();
            foreach (var device in directInput.GetDevices(DeviceClass.GameControl, DeviceEnumerationFlags.AttachedOnly))
            {
                var jd = new JoystickDevices();
                joystick = new SharpDX.DirectInput.Joystick(directInput, device.InstanceGuid);
                // NonExclusive lets other programs read the same device, and Background keeps
                // input flowing while this application's window is not focused. This matters
                // because the simulator window usually has focus.
                joystick.SetCooperativeLevel(hWnd,
                    CooperativeLevel.NonExclusive | CooperativeLevel.Background);
                joystick.Acquire();

                // Every axis object is rescaled to the range 0 to 100. The ±5 thresholds in
                // AssignControllerAxis therefore mean five percent of travel on any device,
                // whatever its native resolution.
                DeviceObjectInstance[] deviceObjectInstanceArray = joystick.GetObjects(DeviceObjectTypeFlags.Axis).ToArray();
                foreach (DeviceObjectInstance deviceInstance in deviceObjectInstanceArray)
                {
                    joystick.GetObjectPropertiesById(deviceInstance.ObjectId).Range = new InputRange(0, 100);
                }

                // One snapshot is taken and assigned to both current and previous state, so the
                // first comparison made in a capture loop sees no movement.
                var joystickState = joystick.GetCurrentState();
                var cap = joystick.Capabilities;

                jd.joystick = joystick;
                jd.currentState = joystickState;
                jd.previousState = joystickState;
                jd.currentButtonState = joystickState.Buttons;
                // Previous and current button fields start as the same array. AssignButtons
                // replaces the previous field with a fresh read before it compares anything.
                jd.previousButtonState = jd.currentButtonState;

                // One flag per button reported by the device, all starting unpressed.
                jd.isPressed = new bool[jd.currentButtonState.Length];
                for (int i = 0; i < jd.isPressed.Length; i++)
                {
                    jd.isPressed[i] = false;
                }

                jd.currentSliders = joystickState.Sliders;
                // ToArray makes previousSliders a separate copy, so a later change to
                // currentSliders cannot also change the baseline.
                jd.previousSliders = jd.currentSliders.ToArray();
                // Hat fields are filled only when the device reports at least one POV. On devices
                // without one they stay unset, and PollJoysticks applies the same check.
                if (cap.PovCount > 0)
                {
                    jd.currentHats = joystickState.PointOfViewControllers;
                    jd.previousHats = joystickState.PointOfViewControllers;
                }
                // Dictionary.Add throws ArgumentException on a key that already exists.
                // Enumeration yields each attached instance GUID once per call, and the dictionary
                // is new for each call.
                attachedJoysticks.Add(device.InstanceGuid.ToString(), jd);
                joystickCount++;
            }

            if (joystickCount > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enumerates PIE HID devices, opens every one that passes the Raildriver filter, and
        /// stores it with report buffers under a generated key. It returns true and sets
        /// setupInterface when raildriverCount is above zero. The lever and button tables are not
        /// created here; createLeverList and createButtonsList must run afterwards.
        /// </summary>
        internal bool enumerateRaildriver()
        {
            cbotodevice = new int[128];

            // EnumeratePIE lists every PIE device. With zero devices, attachedRaildrivers is not
            // created at all, which is why later methods check raildriverCount before touching it.
            pieDevices = PIEDevice.EnumeratePIE();
            if (pieDevices.Length > 0)
            {
                var cnt = -1;
                attachedRaildrivers = new Dictionary<string, RaildriverDevice>();
                for (int i = 0; i < pieDevices.Length; i++)
                {
                    // Only devices with HidUsagePage 12 and Pid 210 are treated as Raildrivers. A
                    // unit enumerated on any other usage page is skipped, so each console is added
                    // once.
                    if (pieDevices[i].HidUsagePage == 12 && pieDevices[i].Pid == 210)
                    {
                        var ld = new RaildriverDevice();
                        ld.device = pieDevices[i];
                        // The interface is set up before ReadLength is read, because the buffer
                        // sizes below come from it.
                        ld.device.SetupInterface(true);

                        // rData receives each report and olddata holds the baseline. Both have the
                        // device's report length, so byte indices agree. Elsewhere in this class,
                        // bytes 1 to 7 are read as levers and bytes 8 to 13 as button bits.
                        ld.rData = new byte[ld.device.ReadLength];
                        ld.olddata = new byte[ld.device.ReadLength];

                        // cnt starts at -1 so the first Raildriver gets "ID (0)", the second "ID
                        // (1)", and so on.
                        cnt++;
                        attachedRaildrivers.Add("Raildriver (210) ID (" + cnt + ")", ld);
                        raildriverCount++;
                    }
                }
            }
            // raildriverCount accumulates across calls, so a second call with no devices found
            // still returns true if an earlier call counted any.
            if (raildriverCount > 0)
            {
                setupInterface = true;
                return true;
            }
            setupInterface = false;
            return false;
        }

        /// <summary>
        /// Waits up to ten seconds for the user to move one joystick axis, slider or Raildriver
        /// lever, confirms it with a Yes/No box, and returns {GUID, name, axis} for a joystick or
        /// {key, key, lever} for a Raildriver. When AssigningButton is true, the SplitAxis dialog
        /// also picks the whole axis or one half, adding "-" or "+" to the name. Cancel returns
        /// three empty strings, and a timeout returns the untouched array of nulls.
        /// </summary>
        internal string[] AssignControllerAxis(bool AssigningButton)
        {
            var sw = new Stopwatch();
            var str = new string[3];

            bool found = false;
            // One counter per joystick, indexed by jIndex in dictionary order. A joystick must
            // exceed the threshold twice before the user is asked to confirm, so a single twitch
            // never triggers the dialog.
            var movementCount = new int[joystickCount];

           
            // Baselines are read fresh at entry, so movement that happened before the call is
            // ignored.
            foreach (var list in attachedJoysticks)
            {
                list.Value.previousState = list.Value.joystick.GetCurrentState();
                // The slider baseline is taken only for devices that reported sliders at
                // enumeration. The slider branch indexes previousSliders by the current slider
                // count.
                if (list.Value.currentSliders != null && list.Value.currentSliders.Length > 0)
                {
                    var js = list.Value.joystick.GetCurrentState();
                    list.Value.previousSliders = js.Sliders.ToArray();
                }
            }
            // Each Raildriver's olddata becomes a copy of its latest report and serves as the
            // lever baseline for the whole capture. It changes only when the user rejects a
            // detected lever.
            if (raildriverCount > 0)
            {
                foreach (var list in attachedRaildrivers)
                {
                    list.Value.device.ReadLast(ref list.Value.rData);
                    list.Value.olddata = list.Value.rData.ToArray();
                }
            }

            // A short pause before the timer starts.
            Thread.Sleep(100);
            sw.Start();
            // The loop ends on a confirmed or cancelled choice, or after ten elapsed seconds.
            // Elapsed.Seconds is only the seconds component, which is enough here because it
            // reaches 10 long before it could wrap at 60. running must be true, because this loop
            // never sets it.
            while (!found && sw.Elapsed.Seconds < 10 && running)
            {
                if (joystickCount > 0)
                {
                    var jIndex = 0;
                    foreach (var list in attachedJoysticks)
                    {
                        // A fresh state is read for every joystick on every pass and stored in the
                        // record, so PollJoysticks-style consumers see the same values.
                        currentState = list.Value.joystick.GetCurrentState();
                        list.Value.currentState = currentState;
                        var s = currentState.Sliders;
                        list.Value.currentSliders = s;

                        bool res = false;

                        // Axes are tested in the order X, Y, Z, Rx, Ry, Rz, sliders, and only the
                        // first axis that moved is handled per joystick per pass. For example,
                        // with a baseline X of 50, a reading of 58 is more than 55, so it counts
                        // as movement, while 53 does not.
                        if ((currentState.X > list.Value.previousState.X + 5) ||
                            (currentState.X < list.Value.previousState.X - 5))
                        {
                            // This is the second threshold crossing. Continuing the example, the
                            // first crossing set the baseline to 58 and the count to 1, so a
                            // reading of 65, which is above 63, reaches this confirmation.
                            if (movementCount[jIndex] > 0)
                            {
                                // Trailing NUL characters are trimmed from the DirectInput
                                // instance name before it is shown in the confirmation box or
                                // returned.
                                res = checkResult(list.Value.joystick.Information.InstanceName.TrimEnd('\0'), "X");
                                // On No, the baseline moves to the current position, so the same
                                // deflection does not prompt again. The user has to move an axis
                                // past the threshold once more from there.
                                if (res == false)
                                {
                                    currentState = list.Value.joystick.GetCurrentState();
                                    list.Value.currentState = currentState;
                                    list.Value.previousState = currentState;
                                }
                                else
                                {
                                    // SplitAxis must expose AxisName and Mode. Mode 1 maps the
                                    // full axis, 2 the minus half and 3 the plus half. Any other
                                    // Mode after OK leaves found false, so polling continues.
                                    if (AssigningButton)
                                    {
                                        var axisDialog = new SplitAxis();
                                        axisDialog.AxisName = "X";
                                        var dialogResult = axisDialog.ShowDialog();
                                        // Only OK and Cancel end the capture. Any other dialog
                                        // result leaves the baseline unchanged, so the next pass
                                        // will likely prompt for the same axis again.
                                        if (dialogResult == DialogResult.OK)
                                        {
                                            if (axisDialog.Mode == 1)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "X";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 2)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "X-";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 3)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "X+";
                                                found = true;
                                            }
                                        }
                                        else if (dialogResult == DialogResult.Cancel)
                                        {
                                            // Cancel ends the loop with three empty strings.
                                            // Callers can tell this apart from a timeout, which
                                            // returns nulls.
                                            str[0] = "";
                                            str[1] = "";
                                            str[2] = "";
                                            found = true;
                                        }
                                    }
                                    else
                                    {
                                        // For a plain axis capture no dialog is shown, and the
                                        // axis name is returned bare.
                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                        str[2] = "X";
                                        found = true;
                                    }
                                }
                            }
                            else
                            {
                                // First crossing: the counter is set and the baseline moves to
                                // this reading. The next crossing must then be measured from where
                                // the axis now sits.
                                movementCount[jIndex] += 1;
                                list.Value.previousState = currentState;
                            }
                        }
                        else if ((currentState.Y > list.Value.previousState.Y + 5) ||
                                 (currentState.Y < list.Value.previousState.Y - 5))
                        {
                            // Y is reached only when X stayed within ±5 of its baseline. The
                            // handling is the same as for X: a two-step crossing, a Yes/No
                            // confirmation, an optional split dialog, and a rebase on No.
                            if (movementCount[jIndex] > 0)
                            {
                                res = checkResult(list.Value.joystick.Information.InstanceName.TrimEnd('\0'), "Y");
                                if (res == false)
                                {
                                    currentState = list.Value.joystick.GetCurrentState();
                                    list.Value.previousState = currentState;
                                }
                                else
                                {
                                    if (AssigningButton)
                                    {
                                        var axisDialog = new SplitAxis();
                                        axisDialog.AxisName = "Y";
                                        var dialogResult = axisDialog.ShowDialog();
                                        if (dialogResult == DialogResult.OK)
                                        {
                                            if (axisDialog.Mode == 1)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "Y";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 2)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "Y-";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 3)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "Y+";
                                                found = true;
                                            }
                                        }
                                        else if (dialogResult == DialogResult.Cancel)
                                        {
                                            str[0] = "";
                                            str[1] = "";
                                            str[2] = "";
                                            found = true;
                                        }
                                    }
                                    else
                                    {
                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                        str[2] = "Y";
                                        found = true;
                                    }
                                }
                            }
                            else
                            {
                                movementCount[jIndex] += 1;
                                list.Value.previousState = currentState;
                            }
                        }
                        else if ((currentState.Z > list.Value.previousState.Z + 5) ||
                                 (currentState.Z < list.Value.previousState.Z - 5))
                        {
                            // Z follows the same two-step confirmation pattern and is checked only
                            // after X and Y stayed inside their thresholds.
                            if (movementCount[jIndex] > 0)
                            {
                                res = checkResult(list.Value.joystick.Information.InstanceName.TrimEnd('\0'), "Z");
                                if (res == false)
                                {
                                    currentState = list.Value.joystick.GetCurrentState();
                                    list.Value.previousState = currentState;
                                }
                                else
                                {
                                    if (AssigningButton)
                                    {
                                        var axisDialog = new SplitAxis();
                                        axisDialog.AxisName = "Z";
                                        var dialogResult = axisDialog.ShowDialog();
                                        if (dialogResult == DialogResult.OK)
                                        {
                                            if (axisDialog.Mode == 1)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "Z";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 2)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "Z-";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 3)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "Z+";
                                                found = true;
                                            }
                                        }
                                        else if (dialogResult == DialogResult.Cancel)
                                        {
                                            str[0] = "";
                                            str[1] = "";
                                            str[2] = "";
                                            found = true;
                                        }
                                    }
                                    else
                                    {
                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                        str[2] = "Z";
                                        found = true;
                                    }
                                }
                            }
                            else
                            {
                                movementCount[jIndex] += 1;
                                list.Value.previousState = currentState;
                            }
                        }
                        else if ((currentState.RotationX > list.Value.previousState.RotationX + 5) ||
                                 (currentState.RotationX < list.Value.previousState.RotationX - 5))
                        {
                            // The confirmation box and split dialog show "Rx", but the returned
                            // axis name is upper case: "RX", "RX-" or "RX+". Callers must match
                            // that spelling.
                            if (movementCount[jIndex] > 0)
                            {
                                res = checkResult(list.Value.joystick.Information.InstanceName.TrimEnd('\0'), "Rx");
                                if (res == false)
                                {
                                    currentState = list.Value.joystick.GetCurrentState();
                                    list.Value.previousState = currentState;
                                }
                                else
                                {
                                    if (AssigningButton)
                                    {
                                        var axisDialog = new SplitAxis();
                                        axisDialog.AxisName = "Rx";
                                        var dialogResult = axisDialog.ShowDialog();
                                        if (dialogResult == DialogResult.OK)
                                        {
                                            if (axisDialog.Mode == 1)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RX";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 2)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RX-";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 3)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RX+";
                                                found = true;
                                            }
                                        }
                                        else if (dialogResult == DialogResult.Cancel)
                                        {
                                            str[0] = "";
                                            str[1] = "";
                                            str[2] = "";
                                            found = true;
                                        }
                                    }
                                    else
                                    {
                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                        str[2] = "RX";
                                        found = true;
                                    }
                                }
                            }
                            else
                            {
                                movementCount[jIndex] += 1;
                                list.Value.previousState = currentState;
                            }
                        }
                        else if ((currentState.RotationY > list.Value.previousState.RotationY + 5) ||
                                 (currentState.RotationY < list.Value.previousState.RotationY - 5))
                        {
                            // Shown as "Ry" and returned as "RY", "RY-" or "RY+", with the same
                            // two-step and rebase rules as the linear axes.
                            if (movementCount[jIndex] > 0)
                            {
                                res = checkResult(list.Value.joystick.Information.InstanceName.TrimEnd('\0'), "Ry");
                                if (res == false)
                                {
                                    currentState = list.Value.joystick.GetCurrentState();
                                    list.Value.previousState = currentState;
                                }
                                else
                                {
                                    if (AssigningButton)
                                    {
                                        var axisDialog = new SplitAxis();
                                        axisDialog.AxisName = "Ry";
                                        var dialogResult = axisDialog.ShowDialog();
                                        if (dialogResult == DialogResult.OK)
                                        {
                                            if (axisDialog.Mode == 1)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RY";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 2)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RY-";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 3)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RY+";
                                                found = true;
                                            }
                                        }
                                        else if (dialogResult == DialogResult.Cancel)
                                        {
                                            str[0] = "";
                                            str[1] = "";
                                            str[2] = "";
                                            found = true;
                                        }
                                    }
                                    else
                                    {
                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                        str[2] = "RY";
                                        found = true;
                                    }
                                }
                            }
                            else
                            {
                                movementCount[jIndex] += 1;
                                list.Value.previousState = currentState;
                            }
                        }
                        else if ((currentState.RotationZ > list.Value.previousState.RotationZ + 5) ||
                                 (currentState.RotationZ < list.Value.previousState.RotationZ - 5))
                        {
                            // Shown as "Rz" and returned as "RZ", "RZ-" or "RZ+". This is the last
                            // fixed axis checked before sliders.
                            if (movementCount[jIndex] > 0)
                            {
                                res = checkResult(list.Value.joystick.Information.InstanceName.TrimEnd('\0'), "Rz");
                                if (res == false)
                                {
                                    currentState = list.Value.joystick.GetCurrentState();
                                    list.Value.previousState = currentState;
                                }
                                else
                                {
                                    if (AssigningButton)
                                    {
                                        var axisDialog = new SplitAxis();
                                        axisDialog.AxisName = "Rz";
                                        var dialogResult = axisDialog.ShowDialog();
                                        if (dialogResult == DialogResult.OK)
                                        {
                                            if (axisDialog.Mode == 1)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RZ";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 2)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RZ-";
                                                found = true;
                                            }
                                            else if (axisDialog.Mode == 3)
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "RZ+";
                                                found = true;
                                            }
                                        }
                                        else if (dialogResult == DialogResult.Cancel)
                                        {
                                            str[0] = "";
                                            str[1] = "";
                                            str[2] = "";
                                            found = true;
                                        }
                                    }
                                    else
                                    {
                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                        str[2] = "RZ";
                                        found = true;
                                    }
                                }
                            }
                            else
                            {
                                movementCount[jIndex] += 1;
                                list.Value.previousState = currentState;
                            }
                        }
                        else if (s != null && s.Length > 0)
                        {
                            // Each slider is checked separately against its own baseline entry.
                            // The confirmation shows "Slider[i]", while the dialog and the result
                            // use "Slider" followed by i. For example, the second slider's minus
                            // half returns "Slider1-".
                            for (int i = 0; i < s.Length; i++)
                            {
                                // previousSliders must be at least as long as s for this index to
                                // be valid. It was copied from the same device's slider array at
                                // entry.
                                if (s[i] > list.Value.previousSliders[i] + 5 ||
                                    s[i] < list.Value.previousSliders[i] - 5)
                                {
                                    if (movementCount[jIndex] > 0)
                                    {
                                        res = checkResult(list.Value.joystick.Information.InstanceName.TrimEnd('\0'),
                                            "Slider[" + i + "]");
                                        if (res == false)
                                        {
                                            currentState = list.Value.joystick.GetCurrentState();
                                            list.Value.previousState = currentState;
                                            // A rejected slider rebases both the full state and
                                            // the slider copy. Otherwise the slider branch would
                                            // compare against the old slider values.
                                            list.Value.previousSliders = currentState.Sliders.ToArray();
                                        }
                                        else
                                        {
                                            if (AssigningButton)
                                            {
                                                var axisDialog = new SplitAxis();
                                                axisDialog.AxisName = "Slider" + i;
                                                var dialogResult = axisDialog.ShowDialog();
                                                if (dialogResult == DialogResult.OK)
                                                {
                                                    if (axisDialog.Mode == 1)
                                                    {
                                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                        str[2] = "Slider" + i;
                                                        found = true;
                                                    }
                                                    else if(axisDialog.Mode == 2)
                                                    {
                                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                        str[2] = "Slider" + i + "-";
                                                        found = true;
                                                    }
                                                    else if (axisDialog.Mode == 3)
                                                    {
                                                        str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                        str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                        str[2] = "Slider" + i + "+";
                                                        found = true;
                                                    }
                                                }
                                                else if (dialogResult == DialogResult.Cancel)
                                                {
                                                    str[0] = "";
                                                    str[1] = "";
                                                    str[2] = "";
                                                    found = true;
                                                }
                                            }
                                            else
                                            {
                                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                                str[1] = list.Value.joystick.Information.InstanceName.TrimEnd('\0');
                                                str[2] = "Slider" + i;
                                                found = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        movementCount[jIndex] += 1;
                                        list.Value.previousState = currentState;
                                        // ToArray stores a separate snapshot, so the next
                                        // comparison is against this reading and not against a
                                        // live shared array.
                                        list.Value.previousSliders = s.ToArray();
                                    }
                                }
                            }
                        }
                        else if (s.Length > 1)
                        {
                            //joystick has not moved
                            jIndex++;
                        }
                        // jIndex advances once per joystick so that movementCount stays aligned
                        // with dictionary order.
                        jIndex++;
                    }
                }

                if (raildriverCount > 0)
                {
                    // Raildriver levers use raw report bytes with a ±5 jitter band. There is no
                    // two-step counter, so one crossing is enough to prompt.
                    byte leverValue = 0;
                    var jitter = 5;
                    foreach (var rl in attachedRaildrivers)
                    {
                        //read
                        var baseline = rl.Value.olddata.ToArray();
                        // The baseline is copied from olddata before the new report overwrites
                        // rData, so the comparison is between the capture-start report and the
                        // latest one.
                        rl.Value.device.ReadLast(ref rl.Value.rData);
                        //reverser
                        leverValue = rl.Value.rData[1];
                        // The comparison is done in int, so a baseline of 2 gives a lower bound of
                        // -3 with no byte wraparound. For example, a baseline of 120 with a
                        // reading of 127 exceeds 125 and prompts for the reverser.
                        if (leverValue > (baseline[1] + jitter) || leverValue < (baseline[1] - jitter))
                        {
                            var res = checkResult("Raildriver", "Reverser");
                            if (res == false)
                            {
                                // On No, a fresh report becomes the new baseline, so the lever's
                                // new resting position stops triggering.
                                rl.Value.device.ReadLast(ref rl.Value.rData);
                                rl.Value.olddata = rl.Value.rData.ToArray();
                            }
                            else
                            {
                                // Raildriver results use the dictionary key for both id and name,
                                // because the device has no separate GUID or display name here.
                                str[0] = rl.Key;
                                str[1] = rl.Key;
                                str[2] = "Reverser";
                                found = true;
                            }
                        }
                        else
                        {
                            //tandb
                            leverValue = rl.Value.rData[2];
                            // Each lever byte is examined only when every earlier one stayed
                            // inside the band. The order is byte 1 reverser, 2 throttle and brake,
                            // 3 train brake, 4 loco brake, 6 wiper, 7 lights. Byte 5 is never
                            // tested here; AssignButtons reads it as bail off.
                            if (leverValue > (baseline[2] + jitter) || leverValue < (baseline[2] - jitter))
                            {
                                var res = checkResult("Raildriver", "ThrottleAndBrake");
                                if (res == false)
                                {
                                    rl.Value.device.ReadLast(ref rl.Value.rData);
                                    rl.Value.olddata = rl.Value.rData.ToArray();
                                }
                                else
                                {
                                    str[0] = rl.Key;
                                    str[1] = rl.Key;
                                    str[2] = "ThrottleAndBrake";
                                    found = true;
                                }
                            }
                            else
                            {
                                //td
                                leverValue = rl.Value.rData[3];
                                if (leverValue > (baseline[3] + jitter) || leverValue < (baseline[3] - jitter))
                                {
                                    var res = checkResult("Raildriver", "TrainBrake");
                                    if (res == false)
                                    {
                                        rl.Value.device.ReadLast(ref rl.Value.rData);
                                        rl.Value.olddata = rl.Value.rData.ToArray();
                                    }
                                    else
                                    {
                                        str[0] = rl.Key;
                                        str[1] = rl.Key;
                                        str[2] = "TrainBrake";
                                        found = true;
                                    }
                                }
                                else
                                {
                                    //lb
                                    leverValue = rl.Value.rData[4];
                                    if (leverValue > (baseline[4] + jitter) || leverValue < (baseline[4] - jitter))
                                    {
                                        var res = checkResult("Raildriver", "LocoBrake");
                                        if (res == false)
                                        {
                                            rl.Value.device.ReadLast(ref rl.Value.rData);
                                            rl.Value.olddata = rl.Value.rData.ToArray();
                                        }
                                        else
                                        {
                                            str[0] = rl.Key;
                                            str[1] = rl.Key;
                                            str[2] = "LocoBrake";
                                            found = true;
                                        }
                                    }
                                    else
                                    {
                                        //wiper 
                                        leverValue = rl.Value.rData[6];
                                        // Byte 6 is reported as "Wiper", which matches index 5 in
                                        // createLeverList, where each lever index is the report
                                        // byte minus one.
                                        if (leverValue > (baseline[6] + jitter) || leverValue < (baseline[6] - jitter))
                                        {
                                            var res = checkResult("Raildriver", "Wiper");
                                            if (res == false)
                                            {
                                                rl.Value.device.ReadLast(ref rl.Value.rData);
                                                rl.Value.olddata = rl.Value.rData.ToArray();
                                            }
                                            else
                                            {
                                                str[0] = rl.Key;
                                                str[1] = rl.Key;
                                                str[2] = "Wiper";
                                                found = true;
                                            }
                                        }
                                        else
                                        {
                                            //lights
                                            leverValue = rl.Value.rData[7];
                                            // Byte 7 is reported as "Lights", the last lever in
                                            // the chain and the lever with index 6 in
                                            // createLeverList.
                                            if (leverValue > (baseline[7] + jitter) || leverValue < (baseline[7] - jitter))
                                            {
                                                var res = checkResult("Raildriver", "Lights");
                                                if (res == false)
                                                {
                                                    rl.Value.device.ReadLast(ref rl.Value.rData);
                                                    rl.Value.olddata = rl.Value.rData.ToArray();
                                                }
                                                else
                                                {
                                                    str[0] = rl.Key;
                                                    str[1] = rl.Key;
                                                    str[2] = "Lights";
                                                    found = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Each pass pauses 100 ms and then pumps the window message queue. This keeps the
                // calling form responsive during a capture that can last ten seconds on the same
                // thread that shows the dialogs.
                Thread.Sleep(100);
                Application.DoEvents();
            }

            sw.Stop();
            // The array holds nulls after a timeout, empty strings after a Cancel, or a confirmed
            // device id, name and axis.
            return (str);
        }

        /// <summary>
        /// Waits up to ten seconds for a Raildriver button, the bail-off lever, a joystick button
        /// change or a hat direction, and returns {id, name, control}. Raildriver buttons and hats
        /// need a Yes confirmation, and joystick buttons are returned immediately. It needs
        /// createLeverList, loadCalibration data and createButtonsList on every Raildriver, because
        /// it indexes raildriverLever[4] and raildriverButtons.
        /// </summary>
        internal string[] AssignButtons()
        {
            var str = new string[3];
            // Empty strings are what the caller receives after a timeout or Cancel.
            str[0] = str[1] = str[2] = string.Empty;

            var b = -1;
            var sw = new Stopwatch();
            // Each joystick's button array is sampled at entry. Any later difference from it,
            // whether a press or a release, counts as the chosen button.
            if (attachedJoysticks.Count > 0)
            {
                foreach (var list in attachedJoysticks)
                {
                    var js = list.Value.joystick.GetCurrentState();
                    list.Value.previousButtonState = js.Buttons;
                }
            }

            sw.Start();
            // The loop stops when b leaves -1 or after ten seconds. Unlike AssignControllerAxis,
            // it does not check running.
            while (b.Equals(-1) && sw.Elapsed.Seconds < 10)
            {
                if (raildriverCount > 0)
                {
                    foreach (var a in attachedRaildrivers)
                    {
                        // OldData copies the freshly read report, and the button bits below are
                        // decoded from that copy.
                        a.Value.device.ReadLast(ref a.Value.rData);
                        var OldData = a.Value.rData.ToArray();
                        var k = attachedRaildrivers.First().Key;

                        // Report byte 5 is read as the bail-off lever. It is taken from the first
                        // dictionary entry, while the button bits come from the entry currently
                        // being iterated.
                        float leverValue = attachedRaildrivers[k].rData[5];
                        // Button 45 is marked as a toggle on every pass, so the flag is set by the
                        // time bail off can be chosen.
                        attachedRaildrivers[k].raildriverButtons[45].isToggleButton = true;
                        // bail off
                        if (leverValue > ((attachedRaildrivers[k].raildriverLever[4].position[3].calibrationvalue -
                                     attachedRaildrivers[k].raildriverLever[4].position[0].calibrationvalue)/2 +
                                    attachedRaildrivers[k].raildriverLever[4].position[0].calibrationvalue))
                        {
                            // The lever counts as pressed above the midpoint of its calibrated
                            // travel, from position 0 to position 3. For example, with calibration
                            // values 40 and 200, the threshold is (200 - 40) / 2 + 40 = 120, so a
                            // reading of 121 selects button 45.
                            b = 45;
                        }
                        else
                        {
                            // Bytes 8 to 13 carry one bit per button, numbered (byte - 8) * 8 +
                            // bit + 1. For example, byte 10 bit 2 gives 2 * 8 + 2 + 1 = 19. Every
                            // test assigns b, so when several bits are set, the highest-numbered
                            // button wins. Byte 13 stops at bit 3, giving button 44.
                            for (var i = 8; i < 14; i++)
                            {
                                if ((OldData[8] & (1 << 0)) != 0) b = 1;
                                if ((OldData[8] & (1 << 1)) != 0) b = 2;
                                if ((OldData[8] & (1 << 2)) != 0) b = 3;
                                if ((OldData[8] & (1 << 3)) != 0) b = 4;
                                if ((OldData[8] & (1 << 4)) != 0) b = 5;
                                if ((OldData[8] & (1 << 5)) != 0) b = 6;
                                if ((OldData[8] & (1 << 6)) != 0) b = 7;
                                if ((OldData[8] & (1 << 7)) != 0) b = 8;
                                if ((OldData[9] & (1 << 0)) != 0) b = 9;
                                if ((OldData[9] & (1 << 1)) != 0) b = 10;
                                if ((OldData[9] & (1 << 2)) != 0) b = 11;
                                if ((OldData[9] & (1 << 3)) != 0) b = 12;
                                if ((OldData[9] & (1 << 4)) != 0) b = 13;
                                if ((OldData[9] & (1 << 5)) != 0) b = 14;
                                if ((OldData[9] & (1 << 6)) != 0) b = 15;
                                if ((OldData[9] & (1 << 7)) != 0) b = 16;
                                if ((OldData[10] & (1 << 0)) != 0) b = 17;
                                if ((OldData[10] & (1 << 1)) != 0) b = 18;
                                if ((OldData[10] & (1 << 2)) != 0) b = 19;
                                if ((OldData[10] & (1 << 3)) != 0) b = 20;
                                if ((OldData[10] & (1 << 4)) != 0) b = 21;
                                if ((OldData[10] & (1 << 5)) != 0) b = 22;
                                if ((OldData[10] & (1 << 6)) != 0) b = 23;
                                if ((OldData[10] & (1 << 7)) != 0) b = 24;
                                if ((OldData[11] & (1 << 0)) != 0) b = 25;
                                if ((OldData[11] & (1 << 1)) != 0) b = 26;
                                if ((OldData[11] & (1 << 2)) != 0) b = 27;
                                if ((OldData[11] & (1 << 3)) != 0) b = 28;
                                if ((OldData[11] & (1 << 4)) != 0) b = 29;
                                if ((OldData[11] & (1 << 5)) != 0) b = 30;
                                if ((OldData[11] & (1 << 6)) != 0) b = 31;
                                if ((OldData[11] & (1 << 7)) != 0) b = 32;
                                if ((OldData[12] & (1 << 0)) != 0) b = 33;
                                if ((OldData[12] & (1 << 1)) != 0) b = 34;
                                if ((OldData[12] & (1 << 2)) != 0) b = 35;
                                if ((OldData[12] & (1 << 3)) != 0) b = 36;
                                if ((OldData[12] & (1 << 4)) != 0) b = 37;
                                if ((OldData[12] & (1 << 5)) != 0) b = 38;
                                if ((OldData[12] & (1 << 6)) != 0) b = 39;
                                if ((OldData[12] & (1 << 7)) != 0) b = 40;
                                if ((OldData[13] & (1 << 0)) != 0) b = 41;
                                if ((OldData[13] & (1 << 1)) != 0) b = 42;
                                if ((OldData[13] & (1 << 2)) != 0) b = 43;
                                if ((OldData[13] & (1 << 3)) != 0) b = 44;
                            }
                        }
                        // b is the index into raildriverButtons, whose buttonName is shown in the
                        // confirmation box and returned.
                        if (b != -1)
                        {
                            var dlg1 = MessageBox.Show("You pressed Raildriver[" + a.Key + " button " +
                                                       a.Value.raildriverButtons[b].buttonName + " Is this correct?",
                                "Confirm Selection", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            // On Yes, the result carries the Raildriver key twice and the button's
                            // name, not its number. For example, a confirmed button 41 returns
                            // "Pantograph".
                            if (dlg1 == DialogResult.Yes)
                            {
                                str[0] = a.Key;
                                str[1] = a.Key;
                                str[2] = a.Value.raildriverButtons[b].buttonName;
                                sw.Stop();
                                running = false;
                                return str;
                            }
                            if (dlg1 == DialogResult.No)
                            {
                                // On No, b goes back to -1 and the ten-second window restarts,
                                // giving the user a full new period to press another button.
                                b = -1;
                                sw.Reset();
                                sw.Start();
                            }
                            else
                            {
                                // Any other answer sets b to 0, which ends the outer loop. The
                                // method then returns the empty-string array.
                                b = 0;
                                sw.Stop();
                            }
                        }
                    }
                }
                // Joysticks are checked in the same pass after the Raildrivers.
                if (attachedJoysticks.Count > 0)
                {
                    foreach (var list in attachedJoysticks)
                    {
                        var joystickState = list.Value.joystick.GetCurrentState();
                        list.Value.currentButtonState = joystickState.Buttons;

                        for (var i = 0; i < list.Value.currentButtonState.Length; i++)
                        {
                            // Any button whose state differs from the entry snapshot is returned
                            // at once, with no confirmation. The result is the zero-based button
                            // index as text; for example, the fourth button returns "3".
                            if (!(list.Value.previousButtonState[i].Equals(list.Value.currentButtonState[i])))
                            {
                                b = i;
                                str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                // Unlike the axis capture, the instance name is returned without
                                // trimming trailing NUL characters.
                                str[1] = list.Value.joystick.Information.InstanceName;
                                str[2] = b.ToString();

                                sw.Stop();
                                running = false;
                                return str;
                            }
                        }
                        // Every hat is checked on every pass, and any non-centred hat prompts
                        // immediately, with no baseline comparison.
                        for (var i = 0; i < joystickState.PointOfViewControllers.Count(); i++)
                        {
                            var pv = joystickState.PointOfViewControllers[i];
                            // DirectInput reports a hat angle in hundredths of a degree clockwise
                            // from north, and -1 when the hat is centred.
                            if (pv > -1)
                            {
                                var direction = "";
                                // The angle is split into four 90-degree sectors centred on the
                                // compass points. For example, 9000 falls between 4500 and 13499
                                // and gives RIGHT, while 33000 and 2000 both give UP.
                                if (pv >= 31500 || pv < 4500)
                                {
                                    direction = "UP";
                                }
                                else if (pv >= 4500 && pv < 13500)
                                {
                                    direction = "RIGHT";
                                }
                                else if (pv >= 13500 && pv < 22500)
                                {
                                    direction = "DOWN";
                                }
                                else if (pv >= 22500 && pv < 31500)
                                {
                                    direction = "LEFT";
                                }
                                var dlg1 = MessageBox.Show("You pressed " +
                                                           list.Value.joystick.Information.InstanceName +
                                                           "\r\n" + "Hat " + i + " " + direction + ",\r\n" +
                                                           "Is this correct?", "Confirm Selection",
                                    MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Question);
                                // The confirmed hat is returned as "Hat i DIRECTION", for example
                                // "Hat 0 LEFT", with the untrimmed instance name.
                                if (dlg1 == DialogResult.Yes)
                                {
                                    str[0] = list.Value.joystick.Information.InstanceGuid.ToString();
                                    str[1] = list.Value.joystick.Information.InstanceName;
                                    str[2] = "Hat " + i + " " + direction;

                                    sw.Stop();
                                    running = false;

                                    return str;
                                }
                                if (dlg1 == DialogResult.No)
                                {
                                    // On No, the timer restarts. A hat that is still held will
                                    // prompt again on the next pass, because hats have no
                                    // baseline.
                                    b = -1;
                                    sw.Reset();
                                    sw.Start();
                                }
                                else
                                {
                                    // Any other answer stops the capture, because b no longer
                                    // equals -1.
                                    b = 0;
                                    sw.Stop();
                                }
                            }
                        }
                    }
                }
            }
            // Timeout path: the stopwatch reached ten seconds with b still at -1, and the
            // empty-string array is returned.
            sw.Stop();
            running = false;
            return str;
        }


        /// <summary>
        /// Shows the device and axis names in a Yes/No box and returns true only for Yes. Closing
        /// the box or answering No both give false, which the callers treat as a rejection and
        /// rebase.
        /// </summary>
        private bool checkResult(string deviceName, string axisName)
        {
            var dlg1 = MessageBox.Show("You selected " + deviceName + " " + axisName, "Confirm Selection", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (dlg1 == DialogResult.Yes)
                return true;
            return false;
        }

        /// <summary>
        /// Refreshes current state, sliders, buttons and hats for every joystick and leaves all
        /// previous-state fields untouched. Comparing current and previous values is left to the
        /// caller. It throws if EnumerateJoysticks has not created the dictionary.
        /// </summary>
        internal void PollJoysticks()
        {
            foreach (var l in attachedJoysticks)
            {
                var cap = l.Value.joystick.Capabilities;
                var joystickState = l.Value.joystick.GetCurrentState();
                l.Value.currentState = joystickState;
                // An empty slider array is not stored, so a device keeps the slider array it was
                // given at enumeration.
                if (joystickState.Sliders.Length > 0)
                {
                    l.Value.currentSliders = joystickState.Sliders;
                }
                l.Value.currentButtonState = joystickState.Buttons;

                // Hats are refreshed only on devices that report a POV, matching
                // EnumerateJoysticks, which left the hat fields unset otherwise.
                if (cap.PovCount > 0)
                {
                    l.Value.currentHats = joystickState.PointOfViewControllers;
                }
            }
        }

        /// <summary>
        /// Unacquires every joystick so DirectInput stops delivering its input to this process. The
        /// dictionary entries remain, and EnumerateJoysticks is what acquires devices again.
        /// </summary>
        internal void CloseJoysticks()
        {
            if (attachedJoysticks.Count > 0)
            {
                foreach (var list in attachedJoysticks)
                {
                    list.Value.joystick.Unacquire();
                }
            }
        }


        /// <summary>
        /// Closes every Raildriver interface and clears setupInterface. The device entries and
        /// their buffers stay in attachedRaildrivers, so OpenRaildrivers can reopen them.
        /// </summary>
        internal void CloseRaildrivers()
        {
            foreach (var a in attachedRaildrivers)
            {
                a.Value.device.CloseInterface();
            }
            setupInterface = false;
        }

        /// <summary>
        /// Reopens each stored Raildriver with SetupInterface() and no argument, unlike the
        /// SetupInterface(true) used during enumeration, then sets setupInterface.
        /// </summary>
        internal void OpenRaildrivers()
        {
            foreach (var a in attachedRaildrivers)
            {
                a.Value.device.SetupInterface();
            }
            setupInterface = true;
        }


        /// <summary>
        /// Gives every Raildriver seven levers of four positions each and names them. This 7 × 4
        /// layout of 28 values is what loadCalibration reads and saveCalibrationData writes, and
        /// AssignButtons reads lever 4's positions 0 and 3.
        /// </summary>
        internal void createLeverList()
        {
            foreach (var rd in attachedRaildrivers)
            {
                rd.Value.raildriverLever = new List<RaildriverLever>();

                // The lever index equals the report byte minus one, as read in the capture
                // methods. For example, lever 0 is the reverser at byte 1 and lever 4 is bail off
                // at byte 5. All four positions exist even when fewer are named.
                for (var i = 0; i < 7; i++)
                {
                    var lever = new RaildriverLever();
                    for (var x = 0; x < 4; x++)
                    {
                        var p = new Position();
                        lever.position.Add(p);
                    }
                    rd.Value.raildriverLever.Add(lever);
                }

                //reverser
                rd.Value.raildriverLever[0].leverName = "Reverser";
                // The reverser names three positions. Position 3 stays unnamed but still holds a
                // calibration value in the file.
                rd.Value.raildriverLever[0].position[0].name = "Forward";
                rd.Value.raildriverLever[0].position[1].name = "Neutral";
                rd.Value.raildriverLever[0].position[2].name = "Reverse";

                //tandb
                rd.Value.raildriverLever[1].leverName = "Throttle";
                // Byte 2 carries both dynamic brake and throttle, so this one lever names four
                // positions, running from dynamic brake through idle to full.
                rd.Value.raildriverLever[1].position[0].name = "Dynamic Brake";
                rd.Value.raildriverLever[1].position[1].name = "Dynamic Brake Setup";
                rd.Value.raildriverLever[1].position[2].name = "Idle";
                rd.Value.raildriverLever[1].position[3].name = "Full";

                //td
                rd.Value.raildriverLever[2].leverName = "Train Brake";
                // The train brake names three positions, and the fourth is still stored and read.
                rd.Value.raildriverLever[2].position[0].name = "Emergency (EMG)";
                rd.Value.raildriverLever[2].position[1].name = "Full (CS)";
                rd.Value.raildriverLever[2].position[2].name = "Released";

                //lb
                rd.Value.raildriverLever[3].leverName = "Loco Brake";
                // The loco brake names two positions, and the two unnamed entries still take part
                // in saving and loading.
                rd.Value.raildriverLever[3].position[0].name = "Full";
                rd.Value.raildriverLever[3].position[1].name = "Released";

                //bailoff
                rd.Value.raildriverLever[4].leverName = "Bail Off";
                // Bail off uses all four positions. AssignButtons takes the midpoint of positions
                // 0 and 3 as its press threshold.
                rd.Value.raildriverLever[4].position[0].name = "Full Off";
                rd.Value.raildriverLever[4].position[1].name = "Released Off";
                rd.Value.raildriverLever[4].position[2].name = "Full On";
                rd.Value.raildriverLever[4].position[3].name = "Released On";

                //wiper
                rd.Value.raildriverLever[5].leverName = "Wiper";
                // The wiper names three positions.
                rd.Value.raildriverLever[5].position[0].name = "Off";
                rd.Value.raildriverLever[5].position[1].name = "Slow";
                rd.Value.raildriverLever[5].position[2].name = "Full";

                //lights
                rd.Value.raildriverLever[6].leverName = "Lights";
                // The lights lever names three positions.
                rd.Value.raildriverLever[6].position[0].name = "Off";
                rd.Value.raildriverLever[6].position[1].name = "Dim";
                rd.Value.raildriverLever[6].position[2].name = "Full";
            }
        }

        /// <summary>
        /// Gives every Raildriver 46 button entries, numbered 0 to 45. By default each is named by
        /// its number, and entries 29 to 45 are renamed. AssignButtons indexes this list with the
        /// bit-decoded numbers 1 to 44 and with 45 for bail off, and returns the name.
        /// </summary>
        internal void createButtonsList()
        {
            foreach (var rd in attachedRaildrivers)
            {
                rd.Value.raildriverButtons = new List<RaildriverButtons>();

                // Each entry's default name is its own number as text. For example, button 12 is
                // returned as "12" unless it is renamed below.
                for (var i = 0; i < 46; i++)
                {
                    var b = new RaildriverButtons();
                    b.buttonNumber = i;
                    b.buttonName = i.ToString();
                    rd.Value.raildriverButtons.Add(b);
                }

                //axis mapping conflicts
                rd.Value.raildriverButtons[29].buttonName = "RockerUp";
                rd.Value.raildriverButtons[30].buttonName = "RockerDown";
                rd.Value.raildriverButtons[31].buttonName = "HatUp";
                rd.Value.raildriverButtons[32].buttonName = "HatRight";
                rd.Value.raildriverButtons[33].buttonName = "HatDown";
                rd.Value.raildriverButtons[34].buttonName = "HatLeft";
                rd.Value.raildriverButtons[35].buttonName = "RangeUp";
                rd.Value.raildriverButtons[36].buttonName = "RangeDown";
                rd.Value.raildriverButtons[37].buttonName = "E_StopUp";
                rd.Value.raildriverButtons[38].buttonName = "E_StopDown";

                //normal buttons

                rd.Value.raildriverButtons[39].buttonName = "Alerter";
                rd.Value.raildriverButtons[40].buttonName = "Sander";
                rd.Value.raildriverButtons[41].buttonName = "Pantograph";
                rd.Value.raildriverButtons[42].buttonName = "Bell";
                rd.Value.raildriverButtons[43].buttonName = "HornUp";
                rd.Value.raildriverButtons[44].buttonName = "HornDown";
                // Index 45 is not a report bit. It is the bail-off lever, which AssignButtons maps
                // to this entry when the lever passes its calibrated midpoint.
                rd.Value.raildriverButtons[45].buttonName = "BailOff";
            }
        }

        /// <summary>
        /// Loads 28 integers, one per line, into the Raildriver whose key equals guid, in
        /// lever-major order. Lines are read as lever 0 positions 0 to 3, then lever 1, and so on.
        /// A missing file, an empty file, no Raildrivers or no matching key leaves calibration
        /// unchanged. createLeverList must have run first.
        /// </summary>
        internal void loadCalibration(string guid, string fName)
        {
            if (File.Exists(fName))
            {
                if (raildriverCount > 0)
                {
                    using (var sr = new StreamReader(fName))
                    {
                        // An empty file is skipped entirely, so the calibration values keep their
                        // previous contents.
                        if (!sr.EndOfStream)
                        {
                            foreach (var rd in attachedRaildrivers)
                            {
                                if (rd.Key == guid)
                                {
                                    for (var i = 0; i < 7; i++)
                                    {
                                        for (var x = 0; x < 4; x++)
                                        {
                                            // int.Parse throws on a line that is not an integer.
                                            // It also throws when ReadLine returns null because
                                            // the file has fewer than 28 lines, which aborts the
                                            // load partway.
                                            rd.Value.raildriverLever[i].position[x].calibrationvalue =
                                                int.Parse(sr.ReadLine());
                                        }
                                    }
                                }
                            }
                        }
                        sr.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Writes every position's calibration value for the Raildriver whose key equals guid, one
        /// per line in the order loadCalibration reads. If no key matches, an empty file is still
        /// created. The Settings folder must already exist, or FileStream throws.
        /// </summary>
        internal void saveCalibrationData(string guid)
        {
            var s = string.Empty;
            // FileMode.Create replaces any existing file of the same name. The file is named from
            // the key, for example "Raildriver (210) ID (0)_Calibration.txt".
            var fs = new FileStream(Application.StartupPath + "\\Settings\\" + guid + "_Calibration.txt",
                FileMode.Create,
                FileAccess.ReadWrite);
            var sw = new StreamWriter(fs);
            foreach (var rd in attachedRaildrivers)
            {
                if (rd.Key == guid)
                {
                    foreach (var rrl in rd.Value.raildriverLever)
                    {
                        for (var i = 0; i < rrl.position.Count; i++)
                        {
                            // Every value is followed by a newline, including the last one. For
                            // example, 28 values give 28 lines, which loadCalibration reads back
                            // one per ReadLine.
                            s = s + rrl.position[i].calibrationvalue.ToString() + Environment.NewLine;
                        }
                    }
                }
            }
            // Closing the writer flushes the buffered text into the stream before the stream
            // itself is closed.
            sw.Write(s);
            sw.Close();
            fs.Close();
        }


        /// <summary>
        /// Returns a new name-to-key-code table each time it is called. The inline VK_ comments
        /// mark the codes as Windows virtual-key values. Several names are aliases for the same
        /// code, for example KEY_PRIOR and KEY_PAGEUP.
        /// </summary>
        internal Dictionary<string, uint> fillDX_Keys()
        {
            // Collection-initializer syntax calls Add for each pair, so a repeated name would
            // throw ArgumentException when the method runs. Repeated values are allowed: KEY_NONE
            // and both numpad-enter names share 0xFF.
            return new Dictionary<string, uint>
            {
                {"KEY_NONE", 0xFF},

                {"KEY_0", 0x30},
                {"KEY_1", 0x31},
                {"KEY_2", 0x32},
                {"KEY_3", 0x33},
                {"KEY_4", 0x34},
                {"KEY_5", 0x35},
                {"KEY_6", 0x36},
                {"KEY_7", 0x37},
                {"KEY_8", 0x38},
                {"KEY_9", 0x39},
                {"KEY_A", 0x41},
                {"KEY_B", 0x42},
                {"KEY_C", 0x43},
                {"KEY_D", 0x44},
                {"KEY_E", 0x45},
                {"KEY_F", 0x46},
                {"KEY_G", 0x47},
                {"KEY_H", 0x48},
                {"KEY_I", 0x49},
                {"KEY_J", 0x4A},
                {"KEY_K", 0x4B},
                {"KEY_L", 0x4C},
                {"KEY_M", 0x4D},
                {"KEY_N", 0x4E},
                {"KEY_O", 0x4F},
                {"KEY_P", 0x50},
                {"KEY_Q", 0x51},
                {"KEY_R", 0x52},
                {"KEY_S", 0x53},
                {"KEY_T", 0x54},
                {"KEY_U", 0x55},
                {"KEY_V", 0x56},
                {"KEY_W", 0x57},
                {"KEY_X", 0x58},
                {"KEY_Y", 0x59},
                {"KEY_Z", 0x5A},
                {"KEY_APOSTROPHE", 0xC0}, //KEY_APOSTOPHE
                {"KEY_APOSTOPHE", 0xC0},
                {"KEY_APPS", 0x5D},
                {"KEY_BACKSLASH_UK", 0xDC},
                {"KEY_BACKSPACE", 0x08},
                {"KEY_CAPITAL", 0x14}, //KEY_CAPSLOCK
                {"KEY_CAPSLOCK", 0x14},
                {"KEY_COMMA", 0xBC},
                {"KEY_DELETE", 0x2E},
                {"KEY_DOWN", 0x28},
                {"KEY_END", 0x23},
                {"KEY_ENTER", 0x0D},
                {"KEY_EQUALS", 0xBB},
                {"KEY_ESCAPE", 0x1B},
                {"KEY_F1", 0x70},
                {"KEY_F2", 0x71},
                {"KEY_F3", 0x72},
                {"KEY_F4", 0x73},
                {"KEY_F5", 0x74},
                {"KEY_F6", 0x75},
                {"KEY_F7", 0x76},
                {"KEY_F8", 0x77},
                {"KEY_F9", 0x78},
                {"KEY_F10", 0x79},
                {"KEY_F11", 0x7A},
                {"KEY_F12", 0x7B},
                {"KEY_F13", 0x7C}, // VK_F13
                {"KEY_F14", 0x7D}, // VK_F14
                {"KEY_F15", 0x7E}, // VK_F15
                {"KEY_GRAVE", 0xDF},
                {"KEY_HOME", 0x24},
                {"KEY_INSERT", 0x2D},
                {"KEY_LEFT", 0x25},
                {"KEY_LEFTBRACKET", 0xDB},
                {"KEY_LEFTCONTROL", 0xA2},
                {"KEY_LEFTMENU", 0xA4}, //KEY_LEFTALT
                {"KEY_LEFTALT", 0xA4},
                {"KEY_LEFTSHIFT", 0xA0},
                {"KEY_LEFTWINDOWS", 0x5B},
                {"KEY_MINUS", 0xBD},
                {"KEY_NEXT", 0x22},
                {"KEY_NUMLOCK", 0x90},

                {"KEY_NUMPAD_0", 0x60},
                {"KEY_NUMPAD_1", 0x61},
                {"KEY_NUMPAD_2", 0x62},
                {"KEY_NUMPAD_3", 0x63},
                {"KEY_NUMPAD_4", 0x64},
                {"KEY_NUMPAD_5", 0x65},
                {"KEY_NUMPAD_6", 0x66},
                {"KEY_NUMPAD_7", 0x67},
                {"KEY_NUMPAD_8", 0x68},
                {"KEY_NUMPAD_9", 0x69},
                {"KEY_NUMPAD_ADD", 0x6B},
                {"KEY_NUMPAD_ENTER", 0xFF},
                {"KEY_NUMPAD_MINUS", 0x6D},
                {"KEY_NUMPAD_PERIOD", 0x6E},
                {"KEY_NUMPAD_SLASH", 0x6F},
                {"KEY_NUMPAD_STAR", 0x6A},

                {"NUMPAD_0", 0x60},
                {"NUMPAD_1", 0x61},
                {"NUMPAD_2", 0x62},
                {"NUMPAD_3", 0x63},
                {"NUMPAD_4", 0x64},
                {"NUMPAD_5", 0x65},
                {"NUMPAD_6", 0x66},
                {"NUMPAD_7", 0x67},
                {"NUMPAD_8", 0x68},
                {"NUMPAD_9", 0x69},

                {"NUMPAD_ADD", 0x6B},
                {"NUMPAD_ENTER", 0xFF},
                {"NUMPAD_MINUS", 0x6D},
                {"NUMPAD_SUBTRACT", 0x6D},
                {"NUMPAD_PERIOD", 0x6E},
                {"NUMPAD_SLASH", 0x6F},
                {"NUMPAD_STAR", 0x6A},

                {"KEY_PAGEDOWN", 0x22},
                {"KEY_PAGEUP", 0x21}, //KEY_PRIOR
                {"KEY_PAUSE", 0x13},
                {"KEY_PERIOD", 0xBE},
                {"KEY_PRIOR", 0x21},
                {"KEY_RETURN", 0x0D},
                {"KEY_RIGHT", 0x27},
                {"KEY_RIGHTALT", 0xA5},
                {"KEY_RIGHTBRACKET", 0xDD},
                {"KEY_RIGHTCONTROL", 0xA3},
                {"KEY_RIGHTSHIFT", 0xA1},
                {"KEY_RIGHTWINDOWS", 0x5C},
                {"KEY_SCROLL", 0x91},
                {"KEY_SEMICOLON", 0xBA},
                {"KEY_SLASH", 0xBF},
                {"KEY_SPACE", 0x20},
                {"KEY_TAB", 0x09},
                {"KEY_UP", 0x26},
                {"MACRO_TOGGLE_SPEED", 0xF0}, //KEY_MACRO
                {"KEY_MACRO", 0xF0},
                {"MACRO_DISPLAY_GEARS", 0xF1},
                {"MACRO_DISPLAY_AFB", 0xF2}, //MACRO_DISPLAY_CRUISECONTROL
                {"MACRO_DISPLAY_CRUISECONTROL", 0xF2},
                {"MACRO_TOGGLE_SPEEDLIMIT", 0xF3}
            };
        }
    }
}
