/*
 * Starts the application as a single instance, using a named event as the guard. The first launch
 * creates the event and runs Form1. A later launch finds the existing window by its title, shows a
 * warning, brings that window to the front and exits without opening a form.
 */
namespace TS2017_Raildriver_And_Joystick_Interface
{
    using System;
    using System.Windows.Forms;

    static class Program
    {

        /// <summary>
        /// Static so the handle stays reachable for the whole run, which keeps the named event
        /// alive; a second launch then gets createdNew false.
        /// </summary>
        static System.Threading.EventWaitHandle s_event;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;

            s_event = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, "TS2017 Raildriver And Joystick Interface", out createdNew);

            if (!createdNew)
            {
                IntPtr prog = NativeMethods.User32.FindWindow(null, "TS2017 Raildriver And Joystick Interface");
                // If FindWindow finds no window it returns zero, IsIconic then reports false, and
                // the process-name lookup below is used instead.
                bool minimized = NativeMethods.User32.IsIconic(prog);

                MessageBox.Show("The program is already running", "TS2017 Raildriver And Joystick Interface", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                if (minimized)
                {
                    NativeMethods.User32.ShowWindow(prog, 9);
                    NativeMethods.User32.SetForegroundWindow(prog);
                }
                else
                {
                    System.Diagnostics.Process[] p = System.Diagnostics.Process.GetProcessesByName("TS2017 Raildriver And Joystick Interface");
                    if (p.Length > 0)
                    {
                        prog = p[0].MainWindowHandle;
                        NativeMethods.User32.ShowWindow(prog, 5);
                        NativeMethods.User32.SetForegroundWindow(prog);
                    }
                }
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
