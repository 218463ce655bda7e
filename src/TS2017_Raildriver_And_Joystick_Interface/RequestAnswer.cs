using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Placeholder holding only the members its callers use, until the form is written.
    /// </summary>
    internal partial class RequestAnswer : Form
    {
        internal string _Message { get; set; } internal string _Changes { get; set; }
    }
}
