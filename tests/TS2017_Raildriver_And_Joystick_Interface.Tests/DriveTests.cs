/*
 * Drives the program's callback loop end to end against a scripted game folder, a desk state file
 * and a joystick, and also calls the lever arithmetic directly. Most tests write a lever map with
 * TestApp.LeverMap, start the form, and use Drive to schedule steps one second apart while Start
 * Callback runs. The steps change the desk or joystick readings or the game's files, and read back
 * what the program sent. Values read inside steps are kept in locals and asserted after TestApp.Ui
 * returns. The notch and split tests skip the loop and call Form1's methods, private ones through
 * TestApp.Call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TS2017_Raildriver_And_Joystick_Interface.Tests
{
    [Collection("Program")]
    public class DriveTests
    {
        /// <summary>
        /// Each row gives a control's group, its control name, its range values, its notch values
        /// and its notch names. An empty notch field means the control has no notches, and the N in
        /// 0N marks the reverser's neutral notch.
        /// </summary>
        static readonly string[] Regulator = { "Throttle", "Regulator", "0,1", "0,0.25,0.5,0.75,1", "Off, 1, 2, 3, 4" };
        static readonly string[] TrainBrake = { "TrainBrake", "TrainBrakeControl", "0,1", "", "" };
        static readonly string[] Reverser = { "Reverser", "Reverser", "-1,1", "-1,0N,1", "Reverse, Neutral, Forward" };
        static readonly string[] LocoBrake = { "LocoBrake", "EngineBrakeControl", "0,1", "", "" };

        /// <summary>Runs Start Callback, doing each step a second after the one before, then Stop.</summary>
        static void Drive(Form1 form, params System.Action[] steps)
        {
            // With two steps, the steps run at 1000 ms and 2000 ms and Stop runs at 3000 ms.
            int at = 1000;
            foreach (var step in steps)
            {
                TestApp.After(at, step);
                at += 1000;
            }
            TestApp.After(at, () => TestApp.Field<Button>(form, "btnStopCallback").PerformClick());
            // Everything is scheduled before Start is clicked, because the click runs the callback
            // loop and returns only after the scheduled Stop.
            TestApp.Field<Button>(form, "btnStartCallback").PerformClick();
        }

        static string[] Keys()
        {
            // Lines that the game side logged for each key going down or up. A missing file means
            // no key has been logged yet.
            var path = Path.Combine(TestApp.Game, "plugins", "StandInKeys.txt");
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        [Fact]
        public void DeskLeverAndButtonsDriveTheGame()
        {
            TestApp.Fresh();
            TestApp.LeverMap("StandInRail", "DieselPack", "Class01", Regulator, TrainBrake, Reverser, LocoBrake);
            TestApp.Joystick("50,50,50,50,50,50", "");
            // the loco brake on the stand-in joystick's RX axis, reversed, the rest on the desk
            var settings = Path.Combine(TestApp.AppFolder, "Settings");
            // The search text must match the file's layout exactly, newlines and four-space
            // indents included. If it does not, Replace changes nothing and the loco brake stays
            // on the desk.
            File.WriteAllText(Path.Combine(settings, "LeverSettings.xml"), File.ReadAllText(Path.Combine(settings, "RaildriverLeverSettings.xml")).Replace(
                "<Lever>LocoBrake</Lever>\n    <JoystickGuid>Raildriver (210) ID (0)</JoystickGuid>\n    <JoystickName>Raildriver (210) ID (0)</JoystickName>\n    <JoystickAxis>LocoBrake</JoystickAxis>\n    <ReverseDirection>false",
                "<Lever>LocoBrake</Lever>\n    <JoystickGuid>" + TestApp.JoystickGuid + "</JoystickGuid>\n    <JoystickName>Stand-in Joystick</JoystickName>\n    <JoystickAxis>RX</JoystickAxis>\n    <ReverseDirection>true"));
            var keysWhilePressed = new string[0];
            // Each value starts at -1, which no assertion accepts, so a step that never ran fails
            // the test.
            float regulator = -1, brake = -1, reverser = -1, locoBrake = -1;
            string stoppedWaiting = null;
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                // Stop while Start waits for the game leaves the interface stopped
                var loco = Path.Combine(TestApp.Game, "plugins", "StandInLoco.txt");
                File.Move(loco, loco + ".off");
                // With no steps, Drive schedules only Stop, one second in, while Start is still
                // waiting for the loco.
                Drive(form);
                // The file is put back before the next Drive so that the second run finds the
                // loco.
                File.Move(loco + ".off", loco);
                // The status text, the overlay timer's state and setupInterface are joined into
                // one string, checked below as "Stopped False True".
                stoppedWaiting = TestApp.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text + " " + TestApp.Field<Timer>(form, "overlayTimer").Enabled + " " + TestApp.Field<Input>(form, "clsInput").setupInterface;
                var buttonMap = Path.Combine(TestApp.AppFolder, "KeyMaps", "Buttons", "Default_ButtonMapper.xml");
                // Maps the joystick's button 0 to KEY_H with KEY_LEFTSHIFT as its extra key and no
                // State. The asserted key log shows this as Shift and H held for as long as the
                // button is down.
                File.WriteAllText(buttonMap, File.ReadAllText(buttonMap).Replace("</ButtonMapper>",
                    "<InputMapper><ControllerGuid>" + TestApp.JoystickGuid + "</ControllerGuid><Button>0</Button><Control>Horn</Control><Key>KEY_H</Key><Extended_Key_1>KEY_LEFTSHIFT</Extended_Key_1><Extended_Key_2></Extended_Key_2><State></State><Delay_ms></Delay_ms></InputMapper></ButtonMapper>"));
                // The three steps press the controls; then log the keys before dropping the desk's
                // eighth value and the joystick button; then read what the game holds. Of the
                // joystick's axes, only the fourth moves, from 50 to 25.
                Drive(form,
                    // throttle to full, train brake to emergency, reverser forward, Alerter and joystick button 0 held
                    () => { TestApp.Desk(220, 30, 225, 40, 90, 40, 40, 39); TestApp.Joystick("50,50,50,25,50,50", "0"); },
                    () => { keysWhilePressed = Keys(); TestApp.Desk(220, 30, 225, 40, 90, 40, 40); TestApp.Joystick("50,50,50,25,50,50", ""); },
                    () => { regulator = TestApp.GameValue("Regulator"); brake = TestApp.GameValue("TrainBrakeControl"); reverser = TestApp.GameValue("Reverser"); locoBrake = TestApp.GameValue("EngineBrakeControl"); });
                form.Close();
            });

            Assert.Equal("Stopped False True", stoppedWaiting);
            Assert.Equal(1f, regulator);
            Assert.Equal(1f, brake);
            Assert.Equal(1f, reverser);
            // The joystick's fourth axis moved to 25 and, read reversed, is expected to give 0.75.
            Assert.Equal(0.75f, locoBrake);
            // The Alerter taps Q (scan code 10); joystick button 0 holds Shift+H (2A, 23) until released.
            Assert.Equal(new[] { "down 10", "up 10", "down 2A", "down 23" }, keysWhilePressed);
            // After release, the two held keys come up in reverse order, H before Shift.
            Assert.Equal(new[] { "up 23", "up 2A" }, Keys().Skip(4));
        }
        /// <summary>
        /// Builds a one-control lever map for control C and marks it as using notches only when a
        /// notch table is given. The form's own extractLeverNotches then turns the map into
        /// Form1.leverNotches, and sendNotchValue maps position v within the control limits -5 to
        /// 5.
        /// </summary>
        static float Notch(Form1 form, string notchValues, string range, float v, string direction)
        {
            Form1.leverNotches = new Dictionary<string, userdedinedNotches>();
            TestApp.SetField(form, "docLevers", System.Xml.Linq.XDocument.Parse("<LeverMapper><TrainControls><ControlName>C</ControlName><RangeValues>" + range + "</RangeValues><NotchValues>" + notchValues + "</NotchValues><UseNotches>" + (notchValues == "" ? "" : "Yes") + "</UseNotches></TrainControls></LeverMapper>"));
            Form1.leverNotches = (Dictionary<string, userdedinedNotches>)TestApp.Call(form, "extractLeverNotches");
            return (float)TestApp.Call(form, "sendNotchValue", "C", v, -5f, 5f, direction);
        }

        [Fact]
        public void LeverPositionsMapOntoNotchesRangesAndNeutral()
        {
            TestApp.Fresh();
            TestApp.Ui(dialogs =>
            {
                // 0.45 lies 0.05 from 0.5 and 0.2 from 0.25, so 0.5 wins. Reversed, 0.2 acts as
                // 0.8, whose nearest notch is 0.75. With the neutral notch in the middle of -1 to
                // 1, the midpoint 0.5 gives 0.
                var form = new Form1();
                // snaps to the nearest notch
                Assert.Equal(0.5f, Notch(form, "0,0.25,0.5,0.75,1", "", 0.45f, "Normal"));
                // a reversed lever runs from the other end
                Assert.Equal(0.75f, Notch(form, "0,0.25,0.5,0.75,1", "", 0.2f, "Reversed"));
                // with a neutral notch each half of the travel maps to one side of it; a range alone is linear
                Assert.Equal(0f, Notch(form, "-1,0N,1", "-1,1", 0.5f, "Normal"));
                // Linear over -1 to 1: -1 + 0.25 × 2 = -0.5.
                Assert.Equal(-0.5f, Notch(form, "", "-1,1", 0.25f, "Normal"));
                // a table that runs downward snaps to the nearer notch, by value or, when it turns back, by position
                Assert.Equal(0.25f, Notch(form, "1,0.75,0.5,0.25,0", "1,0", 0.3f, "Normal"));
                // In the steadily falling table above, 0.3 is compared with the notch values
                // themselves, and 0.25 is nearest. This table falls, rises and falls again, and
                // position 0.6 is expected to land on 0.25.
                Assert.Equal(0.25f, Notch(form, "1,0.25,0.75,0", "1,0", 0.6f, "Normal"));
                // no notches and no range: the control's own limits
                Form1.leverNotches = new Dictionary<string, userdedinedNotches> { { "C", new userdedinedNotches { useNotches = "No" } } };
                // With useNotches set to No, the value spans the limits passed in: -5 + 0.75 × 10
                // = 2.5. Reversed, 0.75 acts as 0.25, which gives -2.5.
                Assert.Equal(2.5f, (float)TestApp.Call(form, "sendNotchValue", "C", 0.75f, -5f, 5f, "Normal"));
                Assert.Equal(-2.5f, (float)TestApp.Call(form, "sendNotchValue", "C", 0.75f, -5f, 5f, "Reversed"));
                form.Dispose();
            });
        }

        [Fact]
        public void OneDeskLeverIsSplitIntoThrottleAndDynamicBrake()
        {
            // A desk built without the UI: 14-byte current and previous reports and two levers'
            // calibration values. Each read below puts its raw byte at rData[2].
            var rd = new RaildriverDevice { rData = new byte[14], olddata = new byte[14], raildriverLever = new List<RaildriverLever>() };
            // The second row's values 230, 175, 150 and 30 are the readings used below for full
            // brake, the two ends of the dead zone, and full throttle.
            var positions = new[] { new[] { 220, 130, 40, 0 }, new[] { 230, 175, 150, 30 } };
            foreach (var p in positions)
            {
                rd.raildriverLever.Add(new RaildriverLever { position = p.Select(c => new Position { calibrationvalue = c }).ToList() });
            }
            // Reads the axis with a sensitivity of 0, so every change counts, and checks that the
            // read succeeded.
            System.Func<byte, string, float> whole = (raw, axis) =>
            {
                rd.rData[2] = raw;
                float v; int switchPosition;
                Assert.True(Form1.raildriverLeverPosition(rd, axis, 0, out v, out switchPosition));
                return v;
            };

            // full dynamic brake, the dead zone between set-up and idle, full throttle
            Assert.Equal(0f, whole(230, "ThrottleAndBrake"));
            // 160 lies between 175 and 150, inside the dead zone, which reads as the middle value
            // 0.5.
            Assert.Equal(0.5f, whole(160, "ThrottleAndBrake"));
            Assert.Equal(1f, whole(30, "ThrottleAndBrake"));
            // The second argument picks the throttle half when true and the brake half when false.
            // Full throttle gives 1 to the throttle and 0 to the brake, full brake gives 1 to the
            // brake, and the dead zone gives 0 to the throttle.
            Assert.Equal(1f, Form1.splitThrottleAndBrake(whole(30, "ThrottleAndBrake"), true, true));
            Assert.Equal(0f, Form1.splitThrottleAndBrake(whole(30, "ThrottleAndBrake"), false, true));
            Assert.Equal(1f, Form1.splitThrottleAndBrake(whole(230, "ThrottleAndBrake"), false, true));
            Assert.Equal(0f, Form1.splitThrottleAndBrake(whole(160, "ThrottleAndBrake"), true, true));
            // a joystick splits at its middle, with a small dead zone
            Assert.Equal(0f, Form1.splitThrottleAndBrake(0.51f, true, false));
            Assert.Equal(1f, Form1.splitThrottleAndBrake(0f, false, false));
            // the throttle half alone, and a jitter smaller than the sensitivity is ignored
            Assert.Equal(0.5f, whole(90, "Throttle"));
            // A move from 90 to 93 is smaller than the sensitivity of 5 passed below, so the value
            // stays 0.5.
            rd.rData[2] = 93;
            float same; int none;
            Form1.raildriverLeverPosition(rd, "Throttle", 5, out same, out none);
            Assert.Equal(0.5f, same);
        }

        [Fact]
        public void TheDeskDisplayShowsTheSpeedInSevenSegmentDigits()
        {
            TestApp.Fresh();
            TestApp.LeverMap("StandInRail", "DieselPack", "Class01", Regulator);
            // 47.4 is shown as 47, with its fraction dropped. The step later raises the speed to
            // 123, which uses all three digits.
            TestApp.SetGameValue("SpeedometerMPH", 47.4f);
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                Drive(form, () => TestApp.SetGameValue("SpeedometerMPH", 123f));
                form.Close();
            });

            // One line per report written to the desk, with its bytes in decimal.
            var written = File.ReadAllLines(TestApp.RaildriverState + ".written");
            // report 134: units, tens, hundreds; 4 -> 0x66, 7 -> 0x07; 3 -> 0x4F, 2 -> 0x5B, 1 -> 0x06
            Assert.Contains("0 134 7 102 0 0 0 0 0", written);
            Assert.Contains("0 134 79 91 6 0 0 0 0", written);
            // The last report, written after Stop, has only the units byte set.
            Assert.Equal("0 134 63 0 0 0 0 0 0", written.Last());
        }

        [Fact]
        public void ALocoChangeLoadsTheNewLocosLeverMap()
        {
            TestApp.Fresh();
            TestApp.LeverMap("StandInRail", "DieselPack", "Class01", Regulator);
            TestApp.LeverMap("StandInRail", "DieselPack", "Class02", TrainBrake);
            var seen = new List<string>();
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                var loco = Path.Combine(TestApp.Game, "plugins", "StandInLoco.txt");
                // Records the loco name shown, the loaded lever map file and the controls in the
                // notch table, once before the change and once after it.
                System.Action look = () => seen.Add(TestApp.Field<TextBox>(form, "lblCurrentLoco").Text + " " + TestApp.Field<Label>(form, "lblLoadedLeverMapName").Text + " " + string.Join(",", Form1.leverNotches.Keys));
                // The middle step rewrites only the loco file's first line, which names the loco
                // with .:. separators. The form shows that name with the colons removed.
                Drive(form, look,
                    () => File.WriteAllLines(loco, File.ReadAllLines(loco).Select((l, i) => i == 0 ? "StandInRail.:.DieselPack.:.Class02" : l)),
                    look);
                form.Close();
            });

            // Class02's map holds only the train brake, so the notch table switching to
            // TrainBrakeControl shows that the new map replaced the old one rather than adding to
            // it.
            Assert.Equal(new[] { "StandInRail..DieselPack..Class01 Class01.xml Regulator", "StandInRail..DieselPack..Class02 Class02.xml TrainBrakeControl" }, seen);
        }
        [Fact]
        public void AdvancedModeShowsTheOverlayWithTheGamesDataUntilStop()
        {
            TestApp.Fresh();
            // WiperSpeed and VirtualBrake are known only through the game's script, so they are sent as commands
            TestApp.LeverMap("StandInRail", "DieselPack", "Class01", Regulator, new[] { "Wiper", "WiperSpeed", "0,1", "0,0.5,1", "Off, Slow, Fast" }, new[] { "TrainBrake", "VirtualBrake", "0,1", "", "" });
            TestApp.Desk(128, 150, 35, 40, 90, 220, 40);
            File.Copy(Path.Combine(TestApp.AppFolder, "Settings", "Railworks_GetData_Script.lua"), Path.Combine(TestApp.Game, "plugins", "Railworks_GetData_Script.lua"));
            var getdata = Path.Combine(TestApp.Game, "plugins", "getdata.txt");
            // a limit lies ahead and none behind
            System.Action<int, int> script = (time, speed) => File.WriteAllText(getdata,
                "ControlType:Speed\nControlName:CurrentSpeed\nMin:0\nMax:0\nValue:" + speed + "\nControlType:SimulationTime\nControlName:SimulationTime\nMin:0\nMax:0\nValue:" + time + "\n" +
                "ControlType:CurrentSpeedLimit\nControlName:CurrentSpeedLimit\nMin:0\nMax:0\nValue:22.352\nControlType:Wiper\nControlName:WiperSpeed\nMin:0\nMax:1\nValue:0\n" +
                "ControlType:NextSpeedLimitSpeed\nControlName:NextSpeedLimitSpeed\nMin:0\nMax:0\nValue:13.4112\nControlType:NextSpeedLimitDistance\nControlName:NextSpeedLimitDistance\nMin:0\nMax:0\nValue:500\n" +
                "ControlType:TrainBrake\nControlName:VirtualBrake\nMin:0\nMax:1\nValue:0.5\n");
            // The loco file loses its SpeedometerMPH line, so the speed the overlay shows is the
            // script's CurrentSpeed.
            File.WriteAllLines(Path.Combine(TestApp.Game, "plugins", "StandInLoco.txt"), File.ReadAllLines(Path.Combine(TestApp.Game, "plugins", "StandInLoco.txt")).Where(l => !l.StartsWith("SpeedometerMPH")));
            var sendcommand = Path.Combine(TestApp.Game, "plugins", "sendcommand.txt");
            string sent = null, shown = null;
            float limitBehindUser = 0;
            bool visible = false;
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                // The menu items are set directly, without clicks, so Start Callback begins in
                // Advanced mode with the overlay shown.
                form.mnuModeStandard.Checked = false;
                form.mnuModeAdvanced.Checked = true;
                form.mnuOverlay.Checked = true;
                form.mnuOverlayShowMain.Checked = true;
                // The first data is written before Start, and each step then writes a later
                // SimulationTime. The script's current limit of 22.352 is expected to appear as
                // 50mph.
                script(100, -20);
                // the resting levers' values are sent once, though the script keeps reading back others
                Drive(form, () => script(101, -20), () => { script(102, -20); sent = File.ReadAllText(sendcommand); File.Delete(sendcommand); }, () => script(103, -20),
                    () => { var overlay = Application.OpenForms.OfType<frmOverlay>().Single(); visible = overlay.Visible; shown = overlay.data.CurrentSpeed + " " + overlay.data.ReverseDirectionByCode + " " + overlay.data.CurrentSpeedLimit + overlay.data.SpeedUnits; },
                    // driving forward with the view turned back by the user, the limit behind is none, so the current one shows
                    () => { script(104, 20); TestApp.Field<clsOverlayData>(form, "overlayData").ReversedDirectionByUser = true; },
                    () => limitBehindUser = TestApp.Field<float>(Application.OpenForms.OfType<frmOverlay>().Single(), "nextSpeedLimit"));
                form.Close();
            });

            Assert.True(visible);
            // -20 is the script's speed as given, and with that negative speed
            // ReverseDirectionByCode is True.
            Assert.Equal("-20 True 50mph", shown);
            Assert.Equal(50, limitBehindUser);
            // No overlay form remains once the loop has stopped and the form has closed.
            Assert.Empty(Application.OpenForms.OfType<frmOverlay>());
            // The commands are Name:Value lines in no set order, so they are sorted before
            // comparing. VirtualBrake is sent as 0 even though the script reports 0.5.
            Assert.Equal(new[] { "VirtualBrake:0", "WiperSpeed:1" }, sent.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries).OrderBy(l => l));
            // The file deleted after the second step was never written again.
            Assert.False(File.Exists(sendcommand));
        }

        [Fact]
        public void TheTrayMenuStopsAndStartsTheCallbackAndItsExitEndsTheProgram()
        {
            TestApp.Fresh();
            TestApp.LeverMap("StandInRail", "DieselPack", "Class01", Regulator);
            var running = new List<bool>();
            Form1 form = null;
            TestApp.Ui(dialogs =>
            {
                // The form is built and run directly, without TestApp.Start, so the tray menu's
                // start item is what first starts the callback.
                form = new Form1();
                System.Action<string> tray = item => TestApp.Field<NotifyIcon>(form, "myNotifyIcon").ContextMenuStrip.Items[item].PerformClick();
                // The Stop button is enabled only while the callback runs, so it gives the state
                // at each check.
                System.Func<bool> started = () => TestApp.Field<Button>(form, "btnStopCallback").Enabled;
                // At 500, 1500, 2500 and 3500 ms the tray starts the callback, the tray stops it,
                // the form's button starts it again, and the tray exits. The state is recorded
                // before each of the last three actions.
                TestApp.After(500, () => tray("mnuMinimizeStartCallback"));
                TestApp.After(1500, () => { running.Add(started()); tray("mnuMinimizeStopCallback"); });
                TestApp.After(2500, () => { running.Add(started()); TestApp.Field<Button>(form, "btnStartCallback").PerformClick(); });
                // the loop's DoEvents goes on handling what the close leaves queued, as it does in the program
                TestApp.After(3500, () => { running.Add(started()); tray("mnuMinimizeExit"); System.Threading.Thread.Sleep(200); Application.DoEvents(); });
                // returns once the program's message loop has ended
                Application.Run(form);
            });

            Assert.Equal(new[] { true, false, true }, running);
            // Exit disposed of the form, which ended Application.Run.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ResetControlsOnStartSetsTheLocosControlsToTheJoysticksSwitches()
        {
            TestApp.Fresh();
            TestApp.LeverMap("StandInRail", "DieselPack", "Class01", Regulator);
            var map = Path.Combine(TestApp.AppFolder, "KeyMaps", "Levers", "StandInRail", "DieselPack", "Class01.xml");
            // Points the lever map at the engine's input mapper file by filling its empty Name
            // element.
            File.WriteAllText(map, File.ReadAllText(map).Replace("<Name></Name>", "<Name>StandInRail_DieselPack_InputMapper.txt</Name>"));
            Directory.CreateDirectory(Path.Combine(TestApp.AppFolder, "InputMapper"));
            // the stand-in engine's input mapper, as the extractor writes it
            File.WriteAllLines(Path.Combine(TestApp.AppFolder, "InputMapper", "StandInRail_DieselPack_InputMapper.txt"), new[] { "Regulator,KEY_A,NOSHIFT,IncreaseControlStart,ButtonDown", "AWSReset,KEY_Q,NOSHIFT,ButtonDown,ButtonDown" });
            // Button 0 is held from the start, so the reset at Start has a pressed switch to copy
            // into the game.
            TestApp.Joystick("50,50,50,50,50,50", "0");
            float awsReset = -1;
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                var buttonMap = Path.Combine(TestApp.AppFolder, "KeyMaps", "Buttons", "Default_ButtonMapper.xml");
                // Maps button 0 to the control named "AWS Reset", with a space, and State Pressed.
                // The input mapper and the game call it AWSReset, and the test expects the two
                // names to match.
                File.WriteAllText(buttonMap, File.ReadAllText(buttonMap).Replace("</ButtonMapper>",
                    "<InputMapper><ControllerGuid>" + TestApp.JoystickGuid + "</ControllerGuid><Button>0</Button><Control>AWS Reset</Control><Key>KEY_Q</Key><Extended_Key_1></Extended_Key_1><Extended_Key_2></Extended_Key_2><State>Pressed</State><Delay_ms></Delay_ms></InputMapper></ButtonMapper>"));
                // Ticking this item turns on the reset at Start before the loop begins.
                TestApp.Field<ToolStripMenuItem>(form, "mnuResetControls").Checked = true;
                Drive(form, () => awsReset = TestApp.GameValue("AWSReset"));
                form.Close();
                Assert.Empty(dialogs.Seen);
            });

            // 1 is the held button's Pressed state, now set in the game.
            Assert.Equal(1f, awsReset);
        }
    }
}
