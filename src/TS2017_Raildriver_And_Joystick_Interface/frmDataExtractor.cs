using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Placeholder holding only the members its callers use, until the form is written.
    /// </summary>
    internal partial class frmDataExtractor : Form
    {
        internal bool deleteExisting; internal bool firstRun; internal string template; internal bool extractFiles(string railWorksPath, string assetsPath) { return false; } internal void editSingleFile(string railWorksPath, string assetsPath) { Close(); } internal void undoFiles(string assetsPath) { Close(); }
    }
}
