using System;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Asks how a moved axis is used as a button: Mode 1 the whole axis, 2 its negative half, 3 its
    /// positive half. Cancel returns DialogResult.Cancel.
    /// </summary>
    internal partial class SplitAxis : Form
    {
        internal SplitAxis()
        {
            InitializeComponent();
        }

        internal string AxisName { get; set; }
        internal int Mode { get; set; } = 1;

        private void SplitAxis_Load(object sender, EventArgs e)
        {
            lblAxis.Text = "Axis " + AxisName + " was moved. Use it as:";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Mode = rdoNegative.Checked ? 2 : rdoPositive.Checked ? 3 : 1;
        }
    }
}
