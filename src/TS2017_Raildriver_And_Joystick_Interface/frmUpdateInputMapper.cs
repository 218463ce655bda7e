using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Placeholder holding only the members its callers use, until the form is written.
    /// </summary>
    internal partial class frmUpdateInputMapper : Form
    {
        internal string mode { get; set; } internal bool newMap { get; set; } internal Input clsInput { get; set; } internal bool buttonMapChanged { get; set; }
    }
}
