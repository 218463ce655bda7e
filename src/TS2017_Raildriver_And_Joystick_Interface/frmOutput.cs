using System;
using System.Linq;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Assigns serial ports to the game values: the Serial Port column takes port names separated
    /// by commas. OK puts the edits into Output and sets saveRequired for the caller to save them;
    /// Cancel leaves Output as it was.
    /// </summary>
    internal partial class frmOutput : Form
    {
        internal frmOutput()
        {
            InitializeComponent();
        }

        internal ClsOutput Output { get; set; }
        internal bool saveRequired { get; set; }

        private void frmOutput_Load(object sender, EventArgs e)
        {
            lblPorts.Text = "Ports found: " + string.Join(", ", Output.portNames);
            numBaudRate.Value = Output.baudrate;
            foreach (SerialData sd in Output.serialData)
            {
                dgvSerialData.Rows.Add(sd.ControlType, sd.ControlGroup, sd.ControlName, sd.DisplayName, sd.DisplayUnit, sd.SerialPort);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            dgvSerialData.EndEdit();
            // Every row is checked before any is taken, so a refused row leaves Output as it was.
            string[] cells = new string[Output.serialData.Count];
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = (dgvSerialData.Rows[i].Cells["SerialPort"].Value ?? string.Empty).ToString();
                if (cells[i].Contains("="))
                {
                    MessageBox.Show("Row " + (i + 1) + ": a port name can not contain '='.", "Serial Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            for (int i = 0; i < cells.Length; i++)
            {
                string ports = string.Join(",", cells[i].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).Where(p => p.Length > 0));
                if (ports != (Output.serialData[i].SerialPort ?? string.Empty))
                {
                    Output.serialData[i].SerialPort = ports;
                    saveRequired = true;
                }
            }
            if ((int)numBaudRate.Value != Output.baudrate)
            {
                Output.baudrate = (int)numBaudRate.Value;
                saveRequired = true;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
