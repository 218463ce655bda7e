/*
 * Checks settings that the main form writes to its Settings files and lever maps: a joystick axis
 * assigned to a lever, menu ticks and values kept across a restart, the Railworks folder choice,
 * and the chosen button map written into a lever map. Each test resets the files with
 * TestApp.Fresh and runs its body in TestApp.Ui. Answers are queued on Dialogs before the menu
 * click, and its modal windows use them up in order.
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
    /// These tests share the Program collection, so they run one at a time with the other classes
    /// that change Form1's statics and the app folder.
    /// </summary>
    [Collection("Program")]
    public class SettingsTests
    {
        /// <summary>Answers Mono's file dialog with a path typed into its file name box.</summary>
        static bool ChooseFile(Form f, string path, string button)
        {
            // The file name box is taken to be the first combo box with the DropDown style. If no
            // button has the given text, Click returns false and Dialogs falls back to OK, No,
            // Cancel or closing the form.
            Dialogs.All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            return Dialogs.Click(f, button);
        }

        [Fact]
        public void AssignLeversSavesAJoystickAxisAndTheMainGridShowsIt()
        {
            TestApp.Fresh();
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                dialogs.Handle(f =>
                {
                    var grid = Dialogs.All(f).OfType<DataGridView>().Single();
                    int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Lever"].Value == "LocoBrake").Index;
                    // Setting rowNumber directly makes the assign dialog work on the LocoBrake
                    // row.
                    TestApp.SetField(f, "rowNumber", row);
                    // the first movement only sets where the axes rest, the next is offered; an
                    // axis or slider answered No is not offered again until it moves
                    new Thread(() =>
                    {
                        // X moves from 50 to 80, which only sets the rest positions, then to 20,
                        // which is offered and answered No. Next, slider 0 moves from 0 to 50
                        // while X stays at 20. Last, the fourth axis value, Rx, drops from 50 to
                        // 20.
                        Thread.Sleep(400); TestApp.Joystick("80,50,50,50,50,50", ""); Thread.Sleep(600); TestApp.Joystick("20,50,50,50,50,50", "");
                        Thread.Sleep(800); TestApp.Joystick("20,50,50,50,50,50", "", "-1", "50,0"); Thread.Sleep(800); TestApp.Joystick("20,50,50,20,50,50", "", "-1", "50,0");
                    }).Start();
                    ((ContextMenuStrip)TestApp.Field<ContextMenuStrip>(f, "mnuRightClick")).Items["mnuAssignControllerAxis"].PerformClick();
                    // Calls the grid's mouse-up handler directly with a left click on column 4 of
                    // the LocoBrake row.
                    TestApp.Call(f, "dgvLevers_CellMouseUp", grid, new DataGridViewCellMouseEventArgs(4, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    return Dialogs.Click(f, "OK");
                });
                // The answers go in order: No to X, No to Slider[0], then two Yes answers, and the
                // asserts expect Rx saved with ReverseDirection true.
                dialogs.Press("No");
                dialogs.Press("No");
                dialogs.Press("Yes");
                dialogs.Press("Yes");
                TestApp.Field<ToolStripMenuItem>(form, "mnuAssignLevers").PerformClick();
                var shown = TestApp.Field<DataGridView>(form, "dgvLeverAssignment").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "LocoBrake").Cells[1].Value;
                var saved = XDocument.Load(Path.Combine(TestApp.AppFolder, "Settings", "LeverSettings.xml")).Descendants("Levers").Single(l => l.Element("Lever").Value == "LocoBrake");

                // with no settings file the grid still holds each lever once
                File.Delete(Path.Combine(TestApp.AppFolder, "Settings", "LeverSettings.xml"));
                // The dialog opens again with no LeverSettings.xml, rows counts its grid, and
                // Cancel closes it.
                int rows = 0;
                dialogs.Handle(f => { rows = Dialogs.All(f).OfType<DataGridView>().Single().Rows.Count; return Dialogs.Click(f, "Cancel"); });
                TestApp.Field<ToolStripMenuItem>(form, "mnuAssignLevers").PerformClick();
                form.Close();

                // Seen[0] is the assign dialog, and each of the next three message texts ends,
                // after its last space, with the name of the axis offered.
                Assert.Equal(new[] { "X", "Slider[0]", "Rx" }, dialogs.Seen.Skip(1).Take(3).Select(d => d.Substring(d.LastIndexOf(' ') + 1)));
                Assert.Equal(TestApp.Field<List<string>>(form, "leverNames").Count, rows);
                Assert.Equal("Stand-in Joystick.RX.Reversed", shown);
                Assert.Equal(TestApp.JoystickGuid, saved.Element("JoystickGuid").Value);
                Assert.Equal("true", saved.Element("ReverseDirection").Value);
            });
        }

        [Fact]
        public void MenuTicksSurviveARestart()
        {
            TestApp.Fresh();
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                form.mnuOverlayShowMainClock.Checked = false;
                // The item is clicked rather than having Checked set, and after the restart it is
                // expected to be unchecked.
                TestApp.Field<ToolStripMenuItem>(form, "mnuPlayAlerter").PerformClick();
                TestApp.Field<ToolStripMenuItem>(form, "mnuResetControls").Checked = true;
                TestApp.Field<NumericUpDown>(form, "numRaildriverSensitivity").Value = 7;
                // The combo box holds strings, and the restarted form is expected to hold the
                // choice as the int 40 in its delay field.
                TestApp.Field<ToolStripComboBox>(form, "mnuDelay_ms").SelectedItem = "40";
                form.Close();

                form = TestApp.Start();
                Assert.False(form.mnuOverlayShowMainClock.Checked);
                Assert.False(TestApp.Field<ToolStripMenuItem>(form, "mnuPlayAlerter").Checked);
                Assert.True(TestApp.Field<ToolStripMenuItem>(form, "mnuResetControls").Checked);
                Assert.Equal(7, TestApp.Field<NumericUpDown>(form, "numRaildriverSensitivity").Value);
                Assert.Equal(40, TestApp.Field<int>(form, "delay"));
                form.Close();
            });
        }

        [Fact]
        public void ANewRailworksLocationIsKeptAndAFolderWithoutTheGameIsRefused()
        {
            TestApp.Fresh();
            var other = Path.Combine(Path.GetDirectoryName(TestApp.RaildriverState), "Other");
            TestApp.Copy(TestApp.Game, other);
            var empty = Path.Combine(Path.GetDirectoryName(TestApp.RaildriverState), "Empty");
            Directory.CreateDirectory(empty);
            // This folder holds an executable but no Railworks.exe, so choosing it must be
            // refused.
            File.WriteAllText(Path.Combine(empty, "game.exe"), "");
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                // The queued answers are used in this order: No to the first question, the refused
                // folder, OK on its error box (Seen[2]), then the folder with the copied game.
                dialogs.Press("No");
                dialogs.Handle(f => ChooseFile(f, Path.Combine(empty, "game.exe"), "Open"));
                dialogs.Press("OK");
                dialogs.Handle(f => ChooseFile(f, Path.Combine(other, "railworks.exe"), "Open"));
                TestApp.Field<ToolStripMenuItem>(form, "mnuUpdateRailworksLocation").PerformClick();
                // Extract All reads the new location's assets without a restart
                dialogs.Press("Yes");
                dialogs.Press("No");
                TestApp.Field<ToolStripMenuItem>(form, "mnuExtractAll").PerformClick();
                form.Close();

                Assert.Contains("Railworks.exe was not found in", dialogs.Seen[2]);
                // The stored path is the chosen file's folder with a trailing backslash.
                Assert.Equal("RailworksPath=" + other + "\\", File.ReadAllLines(Path.Combine(TestApp.AppFolder, "Settings", "settings.txt"))[0]);
                Assert.True(File.Exists(Path.Combine(TestApp.AppFolder, "KeyMaps", "Levers", "StandInRail", "DieselPack", "Class01.xml")));
            });
        }

        [Fact]
        public void AssignToLocosWritesTheButtonMapIntoTheLeverMap()
        {
            TestApp.Fresh();
            TestApp.LeverMap("StandInRail", "DieselPack", "Class01", new[] { "Throttle", "Regulator", "0,1", "", "" });
            var map = Path.Combine(TestApp.AppFolder, "KeyMaps", "Levers", "StandInRail", "DieselPack", "Class01.xml");
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                // This is set before the menu click, so the name written into the chosen lever map
                // is MyButtons.xml instead of Default_ButtonMapper.xml.
                Form1.shortButtonMapName = "MyButtons.xml";
                dialogs.Handle(f => ChooseFile(f, map, "Open"));
                TestApp.Field<ToolStripMenuItem>(form, "mnuAssignToLocos").PerformClick();
                form.Close();
            });

            Assert.Equal("MyButtons.xml", XDocument.Load(map).Root.Element("ButtonMap").Element("MapName").Value);
        }
    }
}
