/*
 * Exercises two dialogs outside the drive loop: the online update check, fed a local XML file in
 * place of its web address, and the control-names editor opened from the form's menu. Every
 * dialog's text is collected in dialogs.Seen, so each test checks which messages appeared and in
 * what order. The editor test also checks the names held in Form1.controlNames and in
 * ControlNames.txt.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TS2017_Raildriver_And_Joystick_Interface.Tests
{
    [Collection("Program")]
    public class DialogTests
    {
        [Fact]
        public void UpdateCheckOffersANewerVersionAndReportsTheSameOne()
        {
            TestApp.Fresh();
            // The version file sits beside the desk's state file, and UpdateURL is pointed at it
            // so the check reads it from disk.
            var latest = Path.Combine(Path.GetDirectoryName(TestApp.RaildriverState), "LatestVersion.xml");
            TestApp.Ui(dialogs =>
            {
                File.WriteAllText(latest, "<MyApp><Version>1.0.0.1</Version><DownloadURL>https://example.com/x.zip</DownloadURL><Details>New levers</Details></MyApp>");
                var check = new CheckOnlineForUpdate();
                TestApp.SetField(check, "UpdateURL", latest);
                dialogs.Handle(f => Dialogs.Click(f, "No"));
                check.CheckForUpdate(true);

                File.WriteAllText(latest, "<MyApp><Version>1.0.0.0</Version><DownloadURL>https://example.com/x.zip</DownloadURL><Details></Details></MyApp>");
                // A new checker has UpdateURL set again before the second check, which this time
                // meets the same version as the one running.
                check = new CheckOnlineForUpdate();
                TestApp.SetField(check, "UpdateURL", latest);
                check.CheckForUpdate(true);

                // Exactly two messages appear, so declining the offer opens nothing further.
                Assert.Equal(2, dialogs.Seen.Count);
                Assert.StartsWith("Update Available: There is an update available to Version 1.0.0.1", dialogs.Seen[0]);
                Assert.Contains("You are running the latest version: 1.0.0.0", dialogs.Seen[1]);
            });
        }

        [Fact]
        public void EditControlNamesSavesAndReloadsAndRefusesALineWithoutAName()
        {
            TestApp.Fresh();
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                dialogs.Handle(f =>
                {
                    var text = Dialogs.All(f).OfType<TextBox>().Single();
                    // A line giving only Type=Group is added first. OK refuses it with a message,
                    // which the queued OK press answers.
                    text.Text += "\r\nLever=Blower";
                    return Dialogs.Click(f, "OK");
                });
                dialogs.Press("OK");
                // The editor opens again with the refused text kept, since the Replace finds
                // Lever=Blower in it. Completing the line to Type=Group=ControlName then lets OK
                // save.
                dialogs.Handle(f =>
                {
                    var text = Dialogs.All(f).OfType<TextBox>().Single();
                    text.Text = text.Text.Replace("Lever=Blower", "Lever=Blower=BlowerControl");
                    return Dialogs.Click(f, "OK");
                });
                TestApp.Field<ToolStripMenuItem>(form, "mnuEditControlNames").PerformClick();
                form.Close();

                Assert.Contains("\"Lever=Blower\" needs at least Type=Group=ControlName", dialogs.Seen[1]);
                // The new name is in memory as well as in the file, with Blower as its group and
                // BlowerControl as its control name.
                Assert.Contains(Form1.controlNames, c => c.ControlGroup == "Blower" && c.ControlName == "BlowerControl");
                Assert.Contains("Lever=Blower=BlowerControl", File.ReadAllLines(Path.Combine(TestApp.AppFolder, "Settings", "ControlNames.txt")));
            });
        }
    }
}
