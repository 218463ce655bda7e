using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Picks one of several attached Raildrivers; the caller fills cboAttachedRaildrivers and reads
    /// the selection after OK.
    /// </summary>
    internal partial class frmSelectRaildriver : Form
    {
        internal frmSelectRaildriver()
        {
            InitializeComponent();
        }
    }
}
