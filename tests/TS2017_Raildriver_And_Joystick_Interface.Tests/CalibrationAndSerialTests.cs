/*
 * Drives the desk calibration dialog and the serial port dialog through the running form, then
 * checks what each writes to the Settings and KeyMaps folders and what it leaves in memory. Each
 * test starts from TestApp.Fresh, sets the desk's raw readings with TestApp.Desk, and queues a
 * handler for the dialog before clicking the menu that opens it, since the click does not return
 * until that dialog has closed. The calibration test then reloads the saved file into the Input
 * object to show that the values come back from disk.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TS2017_Raildriver_And_Joystick_Interface.Tests
{
    [Collection("Program")]
    public class CalibrationAndSerialTests
    {
        [Fact]
        public void CalibratedPositionsAreSavedAndLoadedBack()
        {
            TestApp.Fresh();
            TestApp.Desk(201, 150, 35, 40, 90, 40, 40);
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                dialogs.Handle(f =>
                {
                    // Each position button stores the desk's current raw reading for that lever,
                    // so the reading is set before each click: 201 becomes lever 0's first
                    // position and 27 becomes lever 1's fourth.
                    Dialogs.Click(f, "Forward (220)");
                    TestApp.Desk(201, 27, 35, 40, 90, 40, 40);
                    Dialogs.Click(f, "Full (30)");
                    Dialogs.Click(f, "Save Calibration");
                    // a position clicked after saving is dropped when the save question is answered No
                    TestApp.Desk(150, 27, 35, 40, 90, 40, 40);
                    Dialogs.Click(f, "Neutral (130)");
                    Dialogs.Click(f, "Close");
                    return true;
                });
                // The click opens the calibration dialog and returns only after the queued handler
                // has closed it and the save question has been put.
                TestApp.Field<ToolStripMenuItem>(form, "mnuCalibrateRaildriver").PerformClick();

                var input = TestApp.Field<Input>(form, "clsInput");
                var levers = input.attachedRaildrivers["Raildriver (210) ID (0)"].raildriverLever;
                // Lever 0's second position keeps 130, not the 150 that was read when Neutral was
                // clicked after the save.
                Assert.Equal(130, levers[0].position[1].calibrationvalue);
                Assert.Equal(201, levers[0].position[0].calibrationvalue);
                Assert.Contains(dialogs.Seen, d => d.Contains("Do you wish to save the calibration?"));
                // Zeroing a saved value first proves that the following load really rewrites it
                // from the file.
                levers[0].position[0].calibrationvalue = 0;
                input.loadCalibration("Raildriver (210) ID (0)", Path.Combine(TestApp.AppFolder, "Settings", "Raildriver (210) ID (0)_Calibration.txt"));
                // a key of no attached desk reads nothing and returns
                input.loadCalibration("Raildriver (210) ID (1)", Path.Combine(TestApp.AppFolder, "Settings", "Raildriver (210) ID (0)_Calibration.txt"));
                form.Close();

                // Read after Close, these show that the reload brought back 201 and that the 27
                // set before saving is still there.
                Assert.Equal(201, levers[0].position[0].calibrationvalue);
                Assert.Equal(27, levers[1].position[3].calibrationvalue);
                Assert.Equal(130, levers[0].position[1].calibrationvalue);
            });
        }

        [Fact]
        public void AssignedPortsAreSavedAndLoadedAndCancelKeepsThem()
        {
            TestApp.Fresh();
            // This saved file is read once after the first dialog's OK and again after the second
            // dialog's Cancel.
            var ports = Path.Combine(TestApp.AppFolder, "KeyMaps", "Ports", "AssignedPorts.txt");
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                // The form gets an output whose only port name is /dev/ttyStandIn0, with output
                // turned on, so the assignment can be checked afterwards against this object's
                // attachedSerialPorts and serialData.
                var output = new ClsOutput { portNames = new[] { "/dev/ttyStandIn0" } };
                TestApp.SetField(form, "Output", output);
                TestApp.SetField(form, "outputData", true);
                // Finds the grid's Regulator row by its ControlName cell. The dialog holds a
                // single DataGridView.
                System.Func<Form, DataGridViewRow> regulator = f => Dialogs.All(f).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["ControlName"].Value == "Regulator");
                dialogs.Handle(f =>
                {
                    // The spaces around the name are trimmed away before saving, as the saved line
                    // shows.
                    regulator(f).Cells["SerialPort"].Value = " /dev/ttyStandIn0 ";
                    return Dialogs.Click(f, "OK");
                });
                TestApp.Field<ToolStripMenuItem>(form, "MnuUpdateSerialData").PerformClick();
                // The file is read between the two dialogs, so the later comparison shows that the
                // refused edit changed nothing.
                var saved = File.ReadAllLines(ports);
                // a refused row stops OK, and Cancel then keeps the rows above it as they were
                dialogs.Handle(f =>
                {
                    regulator(f).Cells["SerialPort"].Value = "";
                    // "COM=3" contains '=', the separator within each saved line, and it is the
                    // value the test expects OK to refuse, which leaves the dialog open for
                    // Cancel.
                    Dialogs.All(f).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Last().Cells["SerialPort"].Value = "COM=3";
                    Dialogs.Click(f, "OK");
                    return Dialogs.Click(f, "Cancel");
                });
                TestApp.Field<ToolStripMenuItem>(form, "MnuUpdateSerialData").PerformClick();
                form.Close();

                Assert.Equal(new[] { "BaudRate=9600", "Lever=Throttle=Regulator=/dev/ttyStandIn0" }, saved);
                Assert.Equal(saved, File.ReadAllLines(ports));
                // Both the open port and the Regulator's assignment survive, even though the grid
                // cell was emptied before Cancel.
                Assert.Equal("/dev/ttyStandIn0", output.attachedSerialPorts.Single().Name);
                Assert.Equal("/dev/ttyStandIn0", output.serialData.Single(d => d.ControlName == "Regulator").SerialPort);
            });
        }
    }
}
