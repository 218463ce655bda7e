using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// First start: welcomes the user and offers the Standard or Advanced mode. Cancel (or closing
    /// the window) returns DialogResult.Cancel, which closes the program.
    /// </summary>
    internal partial class frmStartup : Form
    {
        internal frmStartup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True when the user chose the Advanced mode.
        /// </summary>
        internal bool mnuModeAdvanced
        {
            get { return rdoAdvanced.Checked; }
        }
    }
}
