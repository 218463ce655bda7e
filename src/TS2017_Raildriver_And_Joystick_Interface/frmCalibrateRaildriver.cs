/*
 * Shows one Raildriver's levers in a grid, each row with the lever's live reading and a button per
 * position, and lets the user store the current reading as that position's calibration value. Load
 * builds the rows from the device in clsInput.attachedRaildrivers, so clsInput and raildriverGUID
 * must be set before the form is shown. A 200 ms timer and each button click both call readDesk,
 * which refreshes rData and the live labels. Clicks change the calibration in memory and set
 * saveRequired; Save or the closing prompt writes it, and declining the prompt reloads it from
 * file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Calibrates one Raildriver: for each lever a button per marked position stores the desk's
    /// current reading for that position; Save Calibration writes them for the next start.
    /// </summary>
    internal partial class frmCalibrateRaildriver : Form
    {
        internal frmCalibrateRaildriver()
        {
            InitializeComponent();
        }

        internal Input clsInput { get; set; }
        internal string raildriverGUID { get; set; }

        private RaildriverDevice raildriver;
        /// <summary>
        /// One live label per lever, so a device with more than seven levers would index past this
        /// array.
        /// </summary>
        private Label[] liveValues = new Label[7];
        private bool saveRequired;

        private void frmCalibrateRaildriver_Load(object sender, EventArgs e)
        {
            Text = "Calibrate " + raildriverGUID;
            raildriver = clsInput.attachedRaildrivers[raildriverGUID];
            // Row r of the grid holds lever r: its name in column 0, its live reading in column 1,
            // and position p's button in column p + 2.
            for (int lever = 0; lever < raildriver.raildriverLever.Count; lever++)
            {
                RaildriverLever raildriverLever = raildriver.raildriverLever[lever];
                tlpLevers.Controls.Add(new Label { Text = raildriverLever.leverName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, lever);
                liveValues[lever] = new Label { AutoSize = true, Anchor = AnchorStyles.Left, ForeColor = Color.DarkBlue };
                tlpLevers.Controls.Add(liveValues[lever], 1, lever);
                for (int position = 0; position < raildriverLever.position.Count; position++)
                {
                    // A position named "name" gets no button, leaving its column empty.
                    if (raildriverLever.position[position].name == "name") continue;
                    // The tag carries the lever and position indexes for the shared click handler
                    // and showPosition.
                    Button button = new Button { AutoSize = true, Anchor = AnchorStyles.Left, Tag = new[] { lever, position } };
                    showPosition(button);
                    button.Click += position_Click;
                    tlpLevers.Controls.Add(button, position + 2, lever);
                }
            }
            readDesk();
            tmrLive.Start();
        }

        private void showPosition(Button button)
        {
            int[] tag = (int[])button.Tag;
            Position position = raildriver.raildriverLever[tag[0]].position[tag[1]];
            button.Text = position.name + " (" + position.calibrationvalue + ")";
        }

        /// <summary>
        /// Stores the lever's current byte as the calibration value of the clicked position.
        /// </summary>
        private void position_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            int[] tag = (int[])button.Tag;
            // Read again first so the stored value is current rather than up to one timer tick
            // old.
            readDesk();
            // rData is offset by one from the lever index: lever 0 reads rData[1], lever 2 reads
            // rData[3].
            raildriver.raildriverLever[tag[0]].position[tag[1]].calibrationvalue = raildriver.rData[tag[0] + 1];
            showPosition(button);
            saveRequired = true;
        }

        private void readDesk()
        {
            raildriver.device.ReadLast(ref raildriver.rData);
            // Stops at the first null label, so with fewer than seven levers the unused slots are
            // skipped.
            for (int lever = 0; lever < liveValues.Length && liveValues[lever] != null; lever++)
            {
                liveValues[lever].Text = raildriver.rData[lever + 1].ToString();
            }
        }

        private void tmrLive_Tick(object sender, EventArgs e)
        {
            readDesk();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            clsInput.saveCalibrationData(raildriverGUID);
            saveRequired = false;
            MessageBox.Show("The calibration for " + raildriverGUID + " has been saved.", "Calibration Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmCalibrateRaildriver_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopped first so no tick reads the desk while the form closes or the prompt is open.
            tmrLive.Stop();
            // Only a position click sets saveRequired and a save clears it, so closing after Save
            // or without changes skips the prompt.
            if (!saveRequired) return;
            if (MessageBox.Show("Do you wish to save the calibration?", "Save Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                clsInput.saveCalibrationData(raildriverGUID);
            }
            else
            {
                // The positions clicked drive the live desk, so the saved calibration (or the
                // default one, as at start) is put back.
                string saved = Form1.appPath + @"Settings\" + raildriverGUID + "_Calibration.txt";
                clsInput.loadCalibration(raildriverGUID, File.Exists(saved) ? saved : Form1.appPath + @"Settings\RD_Default_Calibration.txt");
            }
        }
    }
}
