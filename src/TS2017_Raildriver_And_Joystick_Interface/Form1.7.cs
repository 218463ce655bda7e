using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class Form1 : Form
    {
        /// <summary>
        /// The main loop behind Start Callback; placeholder until it is written.
        /// </summary>
        void poll()
        {
        }
    }
}
