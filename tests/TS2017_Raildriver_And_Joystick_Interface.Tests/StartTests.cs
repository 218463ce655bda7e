/*
 * Checks what the main window shows right after start, and how a control names update is merged
 * into the settings copy. The first test runs inside TestApp.Ui like the other test classes. The
 * second uses MergeSettings on its own, with no form.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TS2017_Raildriver_And_Joystick_Interface.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsTheStandInDevicesAndTheLeverRows()
        {
            TestApp.Fresh();
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                var devices = TestApp.Field<ComboBox>(form, "cboDevices").Items.Cast<object>().Select(o => o.ToString()).ToList();
                var rows = TestApp.Field<DataGridView>(form, "dgvLeverAssignment").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToList();
                form.Close();

                Assert.Equal(new[] { "Raildriver (210) ID (0)", "Stand-in Joystick" }, devices);
                Assert.Equal(new[] { "Reverser", "ThrottleAndBrake", "Throttle", "TrainBrake", "DynamicBrake", "LocoBrake", "Wiper", "Lights" }, rows);
                // No modal window is expected, since Fresh has already written the Railworks path
                // and the calibration file named after the Raildriver device.
                Assert.Empty(dialogs.Seen);
            });
        }

        [Fact]
        public void ControlNamesUpdateIsInsertedBesideItsGroup()
        {
            TestApp.Fresh();
            var settings = Path.Combine(TestApp.AppFolder, "Settings", "ControlNames.txt");
            File.WriteAllLines(settings, new[] { "Lever=Reverser=Reverser", "Lever=Throttle=Regulator", "Lever=Wiper=Wipers" });
            var updates = Path.Combine(TestApp.AppFolder, "Updates");
            Directory.CreateDirectory(updates);
            // The update adds Lever=Throttle=VirtualThrottle, which should land right after the
            // last Throttle line at index 2, not at the end after Wiper.
            File.WriteAllLines(Path.Combine(updates, "ControlNames.txt"), new[] { "Lever=Reverser=Reverser", "Lever=Throttle=Regulator", "Lever=Throttle=VirtualThrottle", "Lever=Wiper=Wipers" });
            try
            {
                var merge = new MergeSettings();
                Assert.True(merge.CheckControlNames());
                merge.UpdateControlNames();
            }
            finally
            {
                // Deleting Updates in finally keeps later tests from seeing a pending update, even
                // when an assertion fails.
                Directory.Delete(updates, true);
            }

            Assert.Equal(new[] { "Lever=Reverser=Reverser", "Lever=Throttle=Regulator", "Lever=Throttle=VirtualThrottle", "Lever=Wiper=Wipers" }, File.ReadAllLines(settings));
        }
    }
}
