using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Modeless "please wait" window shown while scripts are copied or restored; the caller sets
    /// lblStatus and the caption and closes it.
    /// </summary>
    internal partial class frmStatus : Form
    {
        internal frmStatus()
        {
            InitializeComponent();
        }
    }
}
