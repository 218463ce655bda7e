/*
 * Drives the button mapper and lever map editor through the main form's menu items and checks what
 * they save. Each test resets the program's files with TestApp.Fresh and runs inside TestApp.Ui.
 * There, Dialogs hands each modal window, in the order it appears, the next queued handler or
 * button press. After the menu item's modal dialog closes, the test reads the form's private
 * fields and methods through reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace TS2017_Raildriver_And_Joystick_Interface.Tests
{
    /// <summary>
    /// Tests in the Program collection run one at a time, because they all share Form1's static
    /// fields and the files beside the test host.
    /// </summary>
    [Collection("Program")]
    public class MapperTests
    {
        static DataGridView Grid(Form f)
        {
            return Dialogs.All(f).OfType<DataGridView>().Single();
        }

        [Fact]
        public void NewButtonMapWithACapturedJoystickButtonIsSavedAndLoaded()
        {
            TestApp.Fresh();
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                dialogs.Handle(f =>
                {
                    // press joystick button 3 while the mapper waits for a button
                    new Thread(() => { Thread.Sleep(500); TestApp.Joystick("50,50,50,50,50,50", "3"); }).Start();
                    // About half a second after the thread above starts, it writes button 3 into
                    // the joystick state file, which is the press the mapper waits for after this
                    // click.
                    Dialogs.Click(f, "Add Button");
                    Grid(f).Rows[0].Cells["Key"].Value = "KEY_B";
                    Grid(f).Rows[0].Cells["State"].Value = "Pressed";
                    // Save opens a second modal dialog while this handler is still running, and
                    // later timer ticks answer it with the next queued handler.
                    Dialogs.Click(f, "Save");
                    Dialogs.Click(f, "Close");
                    return true;
                });
                dialogs.Handle(f =>
                {
                    Dialogs.All(f).OfType<ComboBox>().First(c => c.Text == "New.xml").Text = "MyButtons.xml";
                    return Dialogs.Click(f, "Save");
                });
                TestApp.Field<ToolStripMenuItem>(form, "mnuNewButtonMap").PerformClick();
                var loaded = TestApp.Field<XDocument>(form, "docButtons");
                form.Close();

                Assert.Equal("MyButtons.xml", Form1.shortButtonMapName);
                var mapping = loaded.Descendants("InputMapper").Single();
                // The mapping carries the GUID that TestApp.Joystick writes into the state file,
                // so it is tied to that device.
                Assert.Equal(TestApp.JoystickGuid, mapping.Element("ControllerGuid").Value);
                Assert.Equal("3", mapping.Element("Button").Value);
                Assert.Equal("KEY_B", mapping.Element("Key").Value);
                Assert.Equal("Pressed", mapping.Element("State").Value);
                Assert.Equal("", mapping.Element("Extended_Key_1").Value);
            });
        }

        [Fact]
        public void EditedLeverMapIsReadBackAndABadNotchValueIsRefused()
        {
            TestApp.Fresh();
            TestApp.LeverMap("StandInRail", "DieselPack", "Class01",
                new[] { "Throttle", "Regulator", "0,1", "0,0.25,0.5,0.75,1", "Off, 1, 2, 3, 4" },
                new[] { "TrainBrake", "TrainBrakeControl", "0,1", "", "" });
            // Pointing both lever map names at Class01.xml makes Edit Lever Map open that file
            // instead of New.xml.
            Form1.longLeverMapName = Path.Combine(TestApp.AppFolder, "KeyMaps", "Levers", "StandInRail", "DieselPack", "Class01.xml");
            Form1.shortLeverMapName = "Class01.xml";
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                dialogs.Handle(f =>
                {
                    var grid = Grid(f);
                    // x5 is not a number, so Save is expected to refuse and show a message box,
                    // recorded as Seen[1] after the editor itself at Seen[0].
                    grid.Rows[0].Cells["NotchValues"].Value = "0,x5,1";
                    Dialogs.Click(f, "Save");
                    return true;
                });
                // This answers the error box. When the first handler returns, the editor is still
                // open and no longer busy, so the next tick records it again and hands it the
                // following handler.
                dialogs.Press("OK");
                dialogs.Handle(f =>
                {
                    // The letters after the numbers are expected to be dropped, giving 0, 0.5 and
                    // 1, and the N on 0.5 marks it as the neutral notch.
                    Grid(f).Rows[0].Cells["NotchValues"].Value = "0,0.5N,1C";
                    Dialogs.Click(f, "Save");
                    Dialogs.Click(f, "Close");
                    return true;
                });
                TestApp.Field<ToolStripMenuItem>(form, "mnuEditLeverMap").PerformClick();
                var notches = (Dictionary<string, userdedinedNotches>)TestApp.Call(form, "extractLeverNotches");
                form.Close();

                Assert.Contains("the notch value \"x5\" is not a number", dialogs.Seen[1]);
                Assert.Equal(new[] { 0f, 0.5f, 1f }, notches["Regulator"].notchValues);
                Assert.Equal(0.5f, notches["Regulator"].notchNeutral);
                Assert.Contains("TrainBrakeControl", notches.Keys);
                Assert.Equal("Default_ButtonMapper.xml", XDocument.Load(Form1.longLeverMapName).Root.Element("ButtonMap").Element("MapName").Value);
            });
        }
    }
}
