/*
 * Runs the engine extractor over a game folder of sample assets, then checks the lever maps, input
 * mapper files and script backups it writes, and the Advanced and Standard mode switches that swap
 * the engines' scripts. Each test queues its answers to the extractor's questions before the menu
 * click. Results are read from paths built by LeverMap and Script, which follow the asset layout
 * under the application's KeyMaps folder and under the game's Assets folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace TS2017_Raildriver_And_Joystick_Interface.Tests
{
    [Collection("Program")]
    public class ExtractorTests
    {
        static string LeverMap(string product, string engine)
        {
            // An engine's lever map lives at KeyMaps\Levers\StandInRail\<product>\<engine>.xml.
            return Path.Combine(TestApp.AppFolder, "KeyMaps", "Levers", "StandInRail", product, engine + ".xml");
        }

        static string Script(string folder, string engine)
        {
            // An engine script's path under the game's Assets, given its folder below StandInRail.
            // The file is named after the engine, with EngineScript.lua appended.
            return Path.Combine(TestApp.Game, "Assets", "StandInRail", folder, engine + "EngineScript.lua");
        }

        static void Click(Form1 form, string menuItem)
        {
            TestApp.Field<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        [Fact]
        public void ExtractAllWritesALeverMapPerEngineAndKeepsAnEditedOne()
        {
            TestApp.Fresh();
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                // Both answers are queued before the click, in the order the questions come.
                dialogs.Press("Yes");
                dialogs.Press("No");
                Click(form, "mnuExtractAll");

                // The map names the default button map and the input mapper file written for the
                // DieselPack engines, and gives each lever control its group, notch values and
                // notch names.
                var map = XDocument.Load(LeverMap("DieselPack", "Class01"));
                Assert.Equal("Default_ButtonMapper.xml", map.Root.Element("ButtonMap").Element("MapName").Value);
                Assert.Equal("StandInRail_DieselPack_InputMapper.txt", map.Root.Element("InputMapperFileName").Element("Name").Value);
                var regulator = map.Descendants("TrainControls").Single(c => c.Element("ControlName").Value == "Regulator");
                Assert.Equal("Throttle", regulator.Element("ControlGroup").Value);
                Assert.Equal("0,0.25,0.5,0.75,1", regulator.Element("NotchValues").Value);
                Assert.Equal("Off, Notch 1, Notch 2, Notch 3, Notch 4", regulator.Element("NotchNames").Value);
                Assert.Equal("0,0.5,1", map.Descendants("TrainControls").Single(c => c.Element("ControlName").Value == "Wipers").Element("NotchValues").Value);
                // only lever controls, and the Elloks folder is not in FolderNames.txt
                Assert.DoesNotContain(map.Descendants("ControlName"), c => c.Value == "SpeedometerMPH");
                // Class02 Tank, with a space in its name, gets its own map under SteamPack.
                Assert.True(File.Exists(LeverMap("SteamPack", "Class02 Tank")));
                Assert.False(File.Exists(LeverMap("ElectricPack", "Class03")));
                // The input mapper file holds one comma-separated line per control, as this
                // Regulator line shows.
                Assert.Contains("Regulator,KEY_A,NOSHIFT,IncreaseControlStart,ButtonDown", File.ReadAllLines(Path.Combine(TestApp.AppFolder, "InputMapper", "StandInRail_DieselPack_InputMapper.txt")));
                // Standard mode leaves the scripts alone and keeps the wrapped ones in Backup
                Assert.DoesNotContain("Railworks_GetData_Script", File.ReadAllText(Script(@"DieselPack/RailVehicles/Diesel/Class01", "Class01")));
                // The Backup folder follows the Assets layout and holds the wrapped script, which
                // requires the data script.
                Assert.Contains("require (\"plugins/Railworks_GetData_Script\")", File.ReadAllText(Path.Combine(TestApp.AppFolder, "Backup", "Assets", "StandInRail", "DieselPack", "RailVehicles", "Diesel", "Class01", "Class01EngineScript.lua")));

                // Renaming Notch 4 marks the map as edited, so finding the new name after a second
                // run shows that extraction keeps an existing map.
                File.WriteAllText(LeverMap("DieselPack", "Class01"), map.ToString().Replace("Notch 4", "Full Power"));
                dialogs.Press("Yes");
                dialogs.Press("No");
                Click(form, "mnuExtractAll");
                form.Close();

                Assert.Contains("Full Power", File.ReadAllText(LeverMap("DieselPack", "Class01")));
                // The count covers the engines found in the listed folders.
                Assert.Contains(dialogs.Seen, s => s.Contains("2 engines extracted."));
            });
        }

        [Fact]
        public void ExtractSingleFolderOnlyReadsTheChosenFolder()
        {
            TestApp.Fresh();
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                dialogs.Handle(f =>
                {
                    // Expands the tree's first root and its StandInRail node, then selects the
                    // SteamPack folder before OK.
                    var tree = Dialogs.All(f).OfType<TreeView>().Single();
                    tree.Nodes[0].Expand();
                    var provider = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "StandInRail");
                    provider.Expand();
                    tree.SelectedNode = provider.Nodes.Cast<TreeNode>().Single(n => n.Text == "SteamPack");
                    return Dialogs.Click(f, "OK");
                });
                // No answers the question that follows the folder choice.
                dialogs.Press("No");
                Click(form, "mnuExtractSingleFolder");
                // a cancelled folder choice does nothing
                dialogs.Press("Cancel");
                Click(form, "mnuExtractSingleFolder");
                form.Close();

                Assert.True(File.Exists(LeverMap("SteamPack", "Class02 Tank")));
                // DieselPack was never read, so it has no Class01 map.
                Assert.False(File.Exists(LeverMap("DieselPack", "Class01")));
                // Four dialogs across both runs. The cancelled folder choice adds only its own
                // dialog.
                Assert.Equal(4, dialogs.Seen.Count);
            });
        }

        [Fact]
        public void AdvancedModeWrapsTheScriptsAndStandardModeOrUndoPutsTheOriginalsBack()
        {
            TestApp.Fresh();
            // The script's text before any mode change, compared later with what Standard mode and
            // Undo put back.
            var original = File.ReadAllText(Script(@"DieselPack/RailVehicles/Diesel/Class01", "Class01"));
            TestApp.Ui(dialogs =>
            {
                var form = TestApp.Start();
                dialogs.Press("Yes");
                dialogs.Press("No");
                Click(form, "mnuExtractAll");

                // Settings > Mode > Advanced copies the wrapped scripts back from Backup
                Click(form, "mnuModeAdvanced");
                // The wrapped script requires the data script and then the original, which is kept
                // beside it with .rdbak appended.
                var wrapped = File.ReadAllText(Script(@"DieselPack/RailVehicles/Diesel/Class01", "Class01"));
                Assert.Contains("require (\"plugins/Railworks_GetData_Script\")", wrapped);
                Assert.Contains("require (\"assets/StandInRail/DieselPack/RailVehicles/Diesel/Class01/Class01EngineScript.lua.rdbak\")", wrapped);
                Assert.Equal(original, File.ReadAllText(Script(@"DieselPack/RailVehicles/Diesel/Class01", "Class01") + ".rdbak"));
                // Advanced mode also copies the data script into the game's plugins folder.
                Assert.True(File.Exists(Path.Combine(TestApp.Game, "plugins", "Railworks_GetData_Script.lua")));

                // Standard mode copies the original back and deletes its .rdbak copy.
                Click(form, "mnuModeStandard");
                Assert.Equal(original, File.ReadAllText(Script(@"DieselPack/RailVehicles/Diesel/Class01", "Class01")));
                Assert.False(File.Exists(Script(@"DieselPack/RailVehicles/Diesel/Class01", "Class01") + ".rdbak"));

                Click(form, "mnuModeAdvanced");
                // Undo after Advanced restores the originals and leaves no .rdbak file under
                // Assets, as the checks after the UI closes show.
                Click(form, "mnuUndoAllFiles");
                form.Close();
            });

            Assert.Equal(original, File.ReadAllText(Script(@"DieselPack/RailVehicles/Diesel/Class01", "Class01")));
            Assert.Empty(Directory.GetFiles(Path.Combine(TestApp.Game, "Assets"), "*.rdbak", SearchOption.AllDirectories));
        }
    }
}
