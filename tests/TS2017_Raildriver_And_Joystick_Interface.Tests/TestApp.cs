using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface.Tests
{
    /// <summary>
    /// The program keeps its files beside the running executable (Application.StartupPath), which
    /// under the test host is the host's folder. Fresh() lays the program's shipped files there
    /// and removes what an earlier test left, and makes a new copy of the stand-in game.
    /// </summary>
    static class TestApp
    {
        internal static readonly string Bin = Path.GetDirectoryName(typeof(TestApp).Assembly.Location);
        internal static readonly string AppFolder = Application.StartupPath;
        internal static string Game;
        internal static string RaildriverState;
        internal static string JoystickState;
        internal const string JoystickGuid = "6f1d2b60-d5a0-11cf-bfc7-444553540000";

        internal static void Fresh()
        {
            foreach (var dir in new[] { "Settings", "Sound", "Icon", "KeyMaps", "InputMapper", "Backup" })
            {
                var target = Path.Combine(AppFolder, dir);
                if (Directory.Exists(target)) Directory.Delete(target, true);
                if (Directory.Exists(Path.Combine(Bin, dir))) Copy(Path.Combine(Bin, dir), target);
            }
            var scratch = Path.Combine(Path.GetTempPath(), "ts2017-tests-" + Guid.NewGuid().ToString("N"));
            Game = Path.Combine(scratch, "Railworks") + "/";
            Copy(Path.Combine(Bin, "Railworks"), Game);
            RaildriverState = Path.Combine(scratch, "raildriver.txt");
            JoystickState = Path.Combine(scratch, "joystick.txt");
            Desk(128, 150, 35, 40, 90, 40, 40);
            Joystick("50,50,50,50,50,50", "");
            Environment.SetEnvironmentVariable("RAILDRIVER_STATE", RaildriverState);
            Environment.SetEnvironmentVariable("JOYSTICK_STATE", JoystickState);
            File.WriteAllText(Path.Combine(AppFolder, "Settings", "settings.txt"), "RailworksPath=" + Game + Environment.NewLine);
            File.Copy(Path.Combine(AppFolder, "Settings", "RD_Default_Calibration.txt"), Path.Combine(AppFolder, "Settings", "Raildriver (210) ID (0)_Calibration.txt"));
            Form1.appPath = AppFolder + @"\";
            Form1.leverFolder = Form1.appPath + @"KeyMaps\Levers\";
            Form1.buttonFolder = Form1.appPath + @"KeyMaps\Buttons\";
            Form1.longButtonMapName = Form1.buttonFolder + "Default_ButtonMapper.xml";
            Form1.shortButtonMapName = "Default_ButtonMapper.xml";
            Form1.longLeverMapName = Form1.leverFolder + "New.xml";
            Form1.shortLeverMapName = "New.xml";
            Form1.railWorksPath = string.Empty;
            Form1.modeAdvanced = false;
            Form1.raildriverFound = false;
            Form1.joystickFound = false;
            Form1.controlNames.Clear();
        }

        /// <summary>Desk levers in bytes 1-7, then the held buttons by number (1-44).</summary>
        internal static void Desk(int reverser, int throttle, int trainBrake, int locoBrake, int bailOff, int wiper, int lights, params int[] buttons)
        {
            var report = new byte[14];
            var levers = new[] { reverser, throttle, trainBrake, locoBrake, bailOff, wiper, lights };
            for (int i = 0; i < 7; i++) report[i + 1] = (byte)levers[i];
            foreach (var b in buttons) report[8 + (b - 1) / 8] |= (byte)(1 << ((b - 1) % 8));
            File.WriteAllText(RaildriverState, string.Join(" ", report));
        }

        /// <summary>Replaces the file in one step, so the stand-in never reads it half written.</summary>
        internal static void Joystick(string axes, string buttons, string hats = "-1", string sliders = "0,0")
        {
            File.WriteAllText(JoystickState + ".new", JoystickGuid + "|Stand-in Joystick|" + axes + "|" + sliders + "|" + buttons + "|" + hats + Environment.NewLine);
            if (File.Exists(JoystickState)) File.Replace(JoystickState + ".new", JoystickState, null);
            else File.Move(JoystickState + ".new", JoystickState);
        }

        internal static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (var dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        internal static void SetField(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        internal static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Runs a test body on its own STA thread, as the program's UI thread is, while Dialogs
        /// answers the message boxes it opens.
        /// </summary>
        internal static void Ui(Action<Dialogs> body)
        {
            Exception failure = null;
            Dialogs dialogs = null;
            var thread = new Thread(() =>
            {
                dialogs = new Dialogs();
                try { body(dialogs); }
                catch (Exception e) { failure = e; }
                finally { dialogs.Dispose(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("the test's UI thread did not finish; dialogs seen: " + string.Join(" | ", dialogs.Seen) + "; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.Text + (f.Modal ? " (modal)" : ""))));
            if (failure is TargetInvocationException) failure = failure.InnerException;
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        /// <summary>Runs an action once on the UI thread after the given time, also inside poll's loop.</summary>
        internal static void After(int milliseconds, Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = milliseconds };
            timer.Tick += (s, e) => { timer.Dispose(); action(); };
            timer.Start();
        }

        /// <summary>The stand-in game's value of a control, as its state file holds it.</summary>
        internal static float GameValue(string control)
        {
            var line = File.ReadAllLines(Path.Combine(Game, "plugins", "StandInLoco.txt")).First(l => l.StartsWith(control + " "));
            return float.Parse(line.Split(' ')[3], System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void SetGameValue(string control, float value)
        {
            var path = Path.Combine(Game, "plugins", "StandInLoco.txt");
            File.WriteAllLines(path, File.ReadAllLines(path).Select(l => l.StartsWith(control + " ") ? string.Join(" ", l.Split(' ').Take(3)) + " " + value.ToString(System.Globalization.CultureInfo.InvariantCulture) : l));
        }

        /// <summary>A lever map with the elements the program reads, for a loco of the stand-in game.</summary>
        internal static void LeverMap(string provider, string product, string engine, params string[][] controls)
        {
            var folder = Path.Combine(AppFolder, "KeyMaps", "Levers", provider, product);
            Directory.CreateDirectory(folder);
            var map = new System.Xml.Linq.XElement("LeverMapper",
                new System.Xml.Linq.XElement("ButtonMap", new System.Xml.Linq.XElement("MapName", "Default_ButtonMapper.xml")),
                new System.Xml.Linq.XElement("InputMapperFileName", new System.Xml.Linq.XElement("Name", "")),
                new System.Xml.Linq.XElement("EditedFiles", new System.Xml.Linq.XElement("EngineBinFile", engine + ".bin")),
                new System.Xml.Linq.XElement("OverlayData", new System.Xml.Linq.XElement("AddLineNumbers", 0), new System.Xml.Linq.XElement("SideMargin", 0),
                    new System.Xml.Linq.XElement("FontSize", 3), new System.Xml.Linq.XElement("FontColour", 3), new System.Xml.Linq.XElement("DrawFontBorder", "True")));
            foreach (var c in controls)
            {
                // group, control name, range, notch values, notch names
                map.Add(new System.Xml.Linq.XElement("TrainControls",
                    new System.Xml.Linq.XElement("ControlGroup", c[0]), new System.Xml.Linq.XElement("AssignedTo", c[0]), new System.Xml.Linq.XElement("Direction", "Normal"),
                    new System.Xml.Linq.XElement("ControlName", c[1]), new System.Xml.Linq.XElement("Enabled", "Yes"), new System.Xml.Linq.XElement("RangeValues", c[2]),
                    new System.Xml.Linq.XElement("NotchValues", c[3]), new System.Xml.Linq.XElement("NotchNames", c[4]), new System.Xml.Linq.XElement("UseNotches", c[3] == "" ? "No" : "Yes")));
            }
            map.Save(Path.Combine(folder, engine + ".xml"));
        }

        /// <summary>Shows the program's main window as Program.Main would, with Form1_Load run.</summary>
        internal static Form1 Start()
        {
            var form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }
    }

    /// <summary>
    /// Answers modal dialogs on the test's UI thread: each one is recorded and closed with the next
    /// queued answer (or its default button), so a test never waits on a person.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();
        internal readonly List<string> Seen = new List<string>();

        internal Dialogs()
        {
            timer.Tick += (s, e) => Answer();
            timer.Start();
        }

        /// <summary>Queue a button text to press on the next message box.</summary>
        internal void Press(string button)
        {
            answers.Enqueue(f => Click(f, button));
        }

        /// <summary>Queue an action for the next dialog.</summary>
        internal void Handle(Func<Form, bool> action)
        {
            answers.Enqueue(action);
        }

        readonly HashSet<Form> busy = new HashSet<Form>();

        /// <summary>
        /// The answer is posted rather than run here, so a dialog it opens is answered by later
        /// ticks; the form is left alone until its answer has returned.
        /// </summary>
        void Answer()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                if (!form.Modal || !form.Visible) continue;
                if (busy.Contains(form)) return;
                Seen.Add(form.Text + ": " + string.Join(" ", All(form).OfType<Label>().Select(l => l.Text)) + Texts(form));
                var answer = answers.Count > 0 ? answers.Dequeue() : null;
                busy.Add(form);
                form.BeginInvoke((Action)(() =>
                {
                    if (answer == null || !answer(form))
                    {
                        if (!Click(form, "OK") && !Click(form, "No") && !Click(form, "Cancel")) form.Close();
                    }
                    busy.Remove(form);
                }));
                return;
            }
        }

        static string Texts(Form form)
        {
            var field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? string.Empty : " " + field.GetValue(form);
        }

        internal static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var child in All(c)) yield return child;
            }
        }

        internal static bool Click(Form form, string text)
        {
            var button = All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
            if (button == null) return false;
            button.PerformClick();
            return true;
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
