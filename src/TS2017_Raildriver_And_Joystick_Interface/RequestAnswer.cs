using System;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Tells the user a newer version is available, with its list of changes, and returns Yes, No
    /// or Cancel.
    /// </summary>
    internal partial class RequestAnswer : Form
    {
        internal RequestAnswer()
        {
            InitializeComponent();
        }

        internal string _Message { get; set; }
        internal string _Changes { get; set; }

        private void RequestAnswer_Load(object sender, EventArgs e)
        {
            lblMessage.Text = _Message;
            txtChanges.Text = _Changes;
        }
    }
}
