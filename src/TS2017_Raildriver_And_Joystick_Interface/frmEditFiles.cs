/*
 * Shows the Settings file named by header with line endings turned to CRLF, and places the caret
 * on textToFind once the form is visible. OK saves the lines as UTF-8 without a byte order mark.
 * header must be set before the form loads.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Edits the text file Settings\header. OK saves it and returns DialogResult.OK; a ControlNames.txt
    /// line that its readers could not split into Type=Group=Name is refused and the form stays open.
    /// </summary>
    internal partial class frmEditFiles : Form
    {
        internal frmEditFiles()
        {
            InitializeComponent();
        }

        internal string header;
        internal string textToFind;

        private string FileName
        {
            get { return Application.StartupPath + @"\Settings\" + header; }
        }

        private void frmEditFiles_Load(object sender, EventArgs e)
        {
            Text = "Edit " + header;
            if (File.Exists(FileName))
            {
                // Converting to "\n" first and then back makes lone LF endings CRLF, which the
                // multiline TextBox needs to show line breaks.
                txtFile.Text = File.ReadAllText(FileName).Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
        }

        private void frmEditFiles_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textToFind))
            {
                // The first case-sensitive match gets the caret; no match leaves the text
                // unscrolled.
                int index = txtFile.Text.IndexOf(textToFind, StringComparison.Ordinal);
                if (index >= 0)
                {
                    txtFile.SelectionStart = index;
                    txtFile.SelectionLength = 0;
                    txtFile.ScrollToCaret();
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string[] lines = txtFile.Text.Replace("\r\n", "\n").Split('\n');
            if (header == "ControlNames.txt")
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    if (!lines[i].StartsWith("//") && !lines[i].StartsWith("/*") && !string.IsNullOrEmpty(lines[i]) && lines[i].Split('=').Length < 3)
                    {
                        MessageBox.Show("Line " + (i + 1) + " \"" + lines[i] + "\" needs at least Type=Group=ControlName,\r\nor // in front to make it a comment.", "Edit " + header, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            File.WriteAllText(FileName, string.Join("\r\n", lines), new UTF8Encoding(false));
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }
    }
}
