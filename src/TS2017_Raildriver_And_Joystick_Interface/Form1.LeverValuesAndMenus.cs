/*
 * Turns a normalized lever position into a simulator control value and handles the main form's
 * menu commands. sendNotchValue maps a position through the control's leverNotches entry (neutral
 * point, value range and notch table) and then snaps the result to a notch.
 * sendWiperHeadlightValue looks up a stepped value by index instead. checkRailworksPath settles
 * the install folder through the registry and file dialogs, and saves settings once the folder is
 * confirmed. The menu handlers open the calibration, extraction, undo and map-editing forms;
 * several of them point assetsPath and the running flag at one operation and restore them
 * afterwards, and UpdateMapData reloads the lever or button XML after a map changes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Media;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using SharpDX.DirectInput;

namespace TS2017_Raildriver_And_Joystick_Interface
{
	internal partial class Form1 : Form
    {
		/// <summary>
		/// Maps position v onto a control value, with v taken as 0 to 1 by the formulas below.
		/// Controls whose leverNotches entry has useNotches "Yes" or empty take the notch path.
		/// Other controls get a plain linear map from ecMin to ecMax, flipped when direction is
		/// "Reversed".
		/// </summary>
		private float sendNotchValue(string control, float v, float ecMin, float ecMax, string direction)
		{
			var fNotches = 0;
			var fRange = 0;
			var idx = 0;
			// valMinFromNotch and valMaxFromNotch are the first and last table entries, not the
			// smallest and largest, so in a descending table the "min" is the larger value.
			float valMinFromNotch = 0f;
			float valMaxFromNotch = 0f;
			float valMinFromNotchRange = 0f;
			float valMaxFromNotchRange = 0f;
			float calcValue;
			// -100 is the sentinel for no neutral point, both here and in notchNeutral.
			float neutralVal = -100f;
			// The second test reads leverNotches[control] without ContainsKey, so control must
			// already be a key in the dictionary.
			if ((leverNotches.ContainsKey(control) && leverNotches[control].useNotches == "Yes") || string.IsNullOrEmpty(leverNotches[control].useNotches))
			{
				if (leverNotches[control].notchValues != null)
				{
					// Without a notchRange, the range ends default to the table ends and fRange
					// stays 0. A zero fRange later selects the ecMin/ecMax formulas instead of the
					// range formulas.
					fNotches = leverNotches[control].notchValues.Length;
					valMinFromNotch = leverNotches[control].notchValues[0];
					valMaxFromNotch = leverNotches[control].notchValues[fNotches - 1];
					fRange = 0;
					valMinFromNotchRange = valMinFromNotch;
					valMaxFromNotchRange = valMaxFromNotch;
				}
				if (leverNotches[control].notchRange != null)
				{
					// A notchRange replaces only the range ends; the table ends still decide the
					// direction and the snapping.
					fRange = leverNotches[control].notchRange.Length;
					valMinFromNotchRange = leverNotches[control].notchRange[0];
					valMaxFromNotchRange = leverNotches[control].notchRange[fRange - 1];
				}
				if (leverNotches[control].notchNeutral != -100f)
				{
					neutralVal = leverNotches[control].notchNeutral;
				}
				// The flip happens before both the mapping and the snapping, so both see the
				// reversed position.
				if (direction == "Reversed")
				{
					v = 1f - v;
				}
				// Tables that run high to low are mapped from the max end downwards.
				if (valMinFromNotch > valMaxFromNotch)
				{
					// With a neutral value, v=0.5 lands exactly on neutral and each half of the
					// travel is scaled separately.
					if (neutralVal != -100f)
					{
						if (fRange != 0)
						{
							if (v <= 0.5)
							{
								// The lower half runs from the range's last entry up to neutral,
								// and the upper half from neutral to its first entry. Example:
								// range [1, -1], neutral 0 and v=0.25 give 0.5*(0-(-1))+(-1) =
								// -0.5, while v=0.75 gives 0.5*(1-0)+0 = 0.5.
								calcValue = ((v - 0f) / 0.5f * (neutralVal - valMaxFromNotchRange)) + valMaxFromNotchRange;
							}
							else
							{
								calcValue = ((v - 0.5f) / 0.5f * (valMinFromNotchRange - neutralVal)) + neutralVal;
							}
						}
						else if (v <= 0.5)
						{
							// Without a range, the halves run from ecMax to neutral and from
							// neutral to ecMin, so v=0 gives ecMax and v=1 gives ecMin.
							calcValue = v / 0.5f * (neutralVal - ecMax) + ecMax;
						}
						else
						{
							calcValue = (v - 0.5f) / 0.5f * (ecMin - neutralVal) + neutralVal;
						}
					}
					else if (fRange != 0)
					{
						// v=0 gives the range's last entry and v=1 gives its first.
						calcValue = v * (valMinFromNotchRange - valMaxFromNotchRange) + valMaxFromNotchRange;
					}
					else if (ecMax >= valMinFromNotch)
					{
						// v=0 gives ecMax and v=1 gives ecMin; the else branch below uses the same
						// formula.
						calcValue = v * (ecMin - ecMax) + ecMax;
					}
					else
					{
						calcValue = v * (ecMin - ecMax) + ecMax;
					}
					// Snapping needs at least one table entry. With a single entry, neither loop
					// below matches anything, so the mapped value passes through.
					if (fNotches > 0)
					{
						// The flag is set when some neighbouring pair runs against the table's
						// overall direction. The value intervals below only match pairs that run
						// in that direction, so a flagged table is snapped by lever position
						// instead.
						var snapByPosition = false;
						// Inside this branch the first entry is larger than the last, so only the
						// else-if test below can set the flag.
						if (valMaxFromNotch > valMinFromNotch)
						{
							for (var j = 0; j < fNotches - 1; j++)
							{
								if (leverNotches[control].notchValues[j] > leverNotches[control].notchValues[j + 1])
								{
									snapByPosition = true;
								}
							}
						}
						else if (valMinFromNotch > valMaxFromNotch)
						{
							for (var j = 0; j < fNotches - 1; j++)
							{
								if (leverNotches[control].notchValues[j] < leverNotches[control].notchValues[j + 1])
								{
									snapByPosition = true;
								}
							}
						}
						if (snapByPosition)
						{
							// Each notch owns a slice of 1/(fNotches-1) of the travel. Example: 5
							// entries give notch = 0.25, and v=0.6 falls in idx 1, (0.5, 0.75],
							// whose midpoint is 0.625, so v takes notchValues[2]. With 5 entries,
							// v=0 matches no slice and keeps the mapped value.
							var notch = 1f / (fNotches - 1f);
							for (idx = 0; idx < fNotches - 1; idx++)
							{
								// Snaps by lever position. The table runs downward from v=1, so
								// notch idx sits at 1 - idx*notch.
								if (v <= 1 - idx * notch && v > 1 - (idx + 1) * notch)
								{
									if (v <= ((1 - idx * notch) + (1 - (idx + 1) * notch)) / 2f)
									{
										calcValue = leverNotches[control].notchValues[idx + 1];
									}
									else
									{
										calcValue = leverNotches[control].notchValues[idx];
									}
								}
							}
						}
						else
						{
							// A mapped value between two neighbours moves to the nearer one, and a
							// tie goes to entry idx+1. A value outside the table matches no pair
							// and is returned unchanged. Example: with [1, 0.5, 0], the value 0.7
							// lies in (0.5, 1] with midpoint 0.75, so it becomes 0.5.
							for (idx = 0; idx < fNotches - 1; idx++)
							{
								// After a value snaps to notchValues[idx+1], the next pass matches
								// it again but keeps it, because it sits above that pair's
								// midpoint.
								if (calcValue <= leverNotches[control].notchValues[idx] && calcValue > leverNotches[control].notchValues[idx + 1])
								{
									if (calcValue <= (leverNotches[control].notchValues[idx] + leverNotches[control].notchValues[idx + 1]) / 2f)
									{
										calcValue = leverNotches[control].notchValues[idx + 1];
									}
									else
									{
										calcValue = leverNotches[control].notchValues[idx];
									}
								}
							}
						}
					}
				}
				else
				{
					// Ascending tables, and controls with no table, run from the low end. v=0
					// gives the range's first entry, the table's first entry or ecMin, and v=1
					// gives the matching last entry or ecMax.
					if (neutralVal != -100f)
					{
						if (fRange != 0)
						{
							if (v <= 0.5)
							{
								// Example: range [0, 1] and neutral 0.2 give 0.5*(0.2-0)+0 = 0.1
								// for v=0.25, and 0.5*(1-0.2)+0.2 = 0.6 for v=0.75.
								calcValue = ((v - 0f) / 0.5f * (neutralVal - valMinFromNotchRange)) + valMinFromNotchRange;
							}
							else
							{
								calcValue = ((v - 0.5f) / 0.5f * (valMaxFromNotchRange - neutralVal)) + neutralVal;
							}
						}
						else if (v <= 0.5)
						{
							calcValue = (v - 0f) / 0.5f * (neutralVal - ecMin) + ecMin;
						}
						else
						{
							calcValue = (v - 0.5f) / 0.5f * (ecMax - neutralVal) + neutralVal;
						}
					}
					else if (fRange != 0)
					{
						calcValue = v * (valMaxFromNotchRange - valMinFromNotchRange) + valMinFromNotchRange;
					}
					else if (fNotches != 0)
					{
						// Example: table [0, 0.5, 1] and v=0.3 give 0.3 before snapping.
						calcValue = v * (valMaxFromNotch - valMinFromNotch) + valMinFromNotch;
					}
					else
					{
						// Reached when notchValues is null and there is no range or neutral;
						// fNotches is then 0 and no snapping follows.
						calcValue = v * (ecMax - ecMin) + ecMin;
					}
					if (fNotches > 0)
					{
						var snapByPosition = false;
						// Here the first entry is not larger than the last, so only the first test
						// can set the flag; when both ends are equal, neither test runs.
						if (valMaxFromNotch > valMinFromNotch)
						{
							for (var j = 0; j < fNotches - 1; j++)
							{
								if (leverNotches[control].notchValues[j] > leverNotches[control].notchValues[j + 1])
								{
									snapByPosition = true;
								}
							}
						}
						else if (valMinFromNotch > valMaxFromNotch)
						{
							for (var j = 0; j < fNotches - 1; j++)
							{
								if (leverNotches[control].notchValues[j] < leverNotches[control].notchValues[j + 1])
								{
									snapByPosition = true;
								}
							}
						}
						if (snapByPosition)
						{
							// Slices start at v=0 here. Example: 3 entries give notch = 0.5, and
							// v=0.3 lies in [0, 0.5) with midpoint 0.25, so it takes
							// notchValues[1]. With 3 entries, v=1 falls in no slice and keeps the
							// mapped value.
							var notch = 1f / (fNotches - 1f);
							for (idx = 0; idx < fNotches - 1; idx++)
							{
								if (v >= idx * notch && v < (idx + 1) * notch)
								{
									if (v >= ((idx * notch) + ((idx + 1) * notch)) / 2f)
									{
										calcValue = leverNotches[control].notchValues[idx + 1];
									}
									else
									{
										calcValue = leverNotches[control].notchValues[idx];
									}
								}
							}
						}
						else
						{
							// Ties go to the upper entry idx+1 here. Example: with [0, 0.25, 0.5,
							// 0.75, 1], the value 0.4 lies in [0.25, 0.5) with midpoint 0.375, so
							// it becomes 0.5. The top entry itself is outside every half-open pair
							// and is kept as is.
							for (idx = 0; idx < fNotches - 1; idx++)
							{
								if (calcValue >= leverNotches[control].notchValues[idx] && calcValue < leverNotches[control].notchValues[idx + 1])
								{
									if (calcValue >= (leverNotches[control].notchValues[idx] + leverNotches[control].notchValues[idx + 1]) / 2f)
									{
										calcValue = leverNotches[control].notchValues[idx + 1];
									}
									else
									{
										calcValue = leverNotches[control].notchValues[idx];
									}
								}
							}
						}
					}
				}
			}
			else if (direction == "Reversed")
			{
				// Controls with notches turned off still honour Reversed and are then mapped
				// linearly: v=0.25 with ecMin 0 and ecMax 1 gives 0.75.
				v = 1f - v;
				calcValue = v * (ecMax - ecMin) + ecMin;
			}
			else
			{
				// Example: v=0.25 with ecMin -1 and ecMax 1 gives 0.25*2-1 = -0.5.
				calcValue = v * (ecMax - ecMin) + ecMin;
			}
			return calcValue;
		}

		/// <summary>
		/// Treats v as an index into the control's notch table: v=2 with notchValues [0, 0.5, 1]
		/// returns 1. The cast truncates, so 1.7 reads entry 1. When there is no table, the
		/// dictionary is empty or v is past the last index, v is returned as it is.
		/// </summary>
		private float sendWiperHeadlightValue(string control, float v)
		{
			var result = v;
			// Only the dictionary count is checked, so once the dictionary is non-empty, control
			// must be a key in it.
			if (leverNotches.Count > 0 && leverNotches[control].notchValues != null && leverNotches[control].notchValues.Length - 1 >= v)
			{
                    result = leverNotches[control].notchValues[(int)v];
			}
			return result;
		}

		/// <summary>
		/// Settles railWorksPath on a folder that holds railworks.exe, and returns true once such a
		/// folder is confirmed or picked. The value held on entry is kept, so a Cancel can fall
		/// back to it. Several failure paths clear railWorksPath to empty.
		/// </summary>
		private bool checkRailworksPath()
		{
			var oldRailWorksPath = railWorksPath;
			// The registry is read only when no path is set yet. Registry.GetValue gives the "NOT
			// Present" default when the value is missing and null when the key is missing, and
			// both cases are handled below.
			if (railWorksPath == string.Empty)
			{
				railWorksPath = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\railsimulator.com\\railworks\\", "install_path", "NOT Present");
			}
			var success = false;
			if (railWorksPath == "NOT Present" || railWorksPath == null)
			{
				MessageBox.Show("The path to your railworks folder was not found,\r\nyou will need to enter it manually now", "Railworks Folder Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				var openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = "*exe files (*.exe)|*.exe";
				openFileDialog.InitialDirectory = "C:\\";
				openFileDialog.RestoreDirectory = true;
				// Every outcome of this first dialog returns, so the loop makes a single pass; a
				// folder without railworks.exe returns false after the message. This branch does
				// not call saveSettings, unlike the later pickers.
				while (!success)
				{
					var diaResult = openFileDialog.ShowDialog(this);
					if (diaResult == DialogResult.OK)
					{
						if (File.Exists(Path.GetDirectoryName(openFileDialog.FileName) + "\\railworks.exe"))
						{
							// The picked file only locates the folder; any .exe there is accepted
							// as long as railworks.exe sits beside it.
							railWorksPath = Path.GetDirectoryName(openFileDialog.FileName) + "\\";
							success = true;
							MessageBox.Show("Railworks set to " + railWorksPath, "Railworks Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
							return true;
						}
						MessageBox.Show("Railworks.exe was not found in\r\n " + Path.GetDirectoryName(openFileDialog.FileName) + "\\\r\nPlease try again", "Railworks not found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						return false;
					}
					else
					{
						railWorksPath = string.Empty;
						success = true;
						MessageBox.Show("Without a valid path to railworks.exe\r\nthis program will not run.\r\n\nExiting Program", "Railworks Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						return false;
					}
				}
				return false;
			}
			// The trailing backslash lets file names and subfolders be appended directly to the
			// path.
			if (!railWorksPath.Trim().EndsWith("\\"))
			{
				railWorksPath += "\\";
			}
			if (File.Exists(railWorksPath + "railworks.exe"))
			{
				// Yes keeps and saves the path, No starts a picker loop, and Cancel falls back to
				// the path held on entry.
				var diaResult = MessageBox.Show("Railworks was found in \r\n" + railWorksPath + "\r\n Is this correct", "RailWorks Location", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				if (diaResult == DialogResult.Yes)
				{
					saveSettings();
					return true;
				}
				if (diaResult == DialogResult.No)
				{
					railWorksPath = string.Empty;
					var openFileDialog = new OpenFileDialog();
					openFileDialog.InitialDirectory = "C:\\";
					openFileDialog.Filter = "*exe files (*.exe)|*.exe";
					openFileDialog.RestoreDirectory = true;
					// Unlike the first picker, a wrong folder here reopens the dialog; only a
					// confirmed folder or Cancel leaves the loop.
					while (!success)
					{
						diaResult = openFileDialog.ShowDialog();
						if (diaResult == DialogResult.OK)
						{
							if (File.Exists(Path.GetDirectoryName(openFileDialog.FileName) + "\\railworks.exe"))
							{
								railWorksPath = Path.GetDirectoryName(openFileDialog.FileName) + "\\";
								success = true;
								saveSettings();
								return true;
							}
							MessageBox.Show("Railworks.exe was not found in\r\n " + Path.GetDirectoryName(openFileDialog.FileName) + "\\\r\nPlease try again", "Railworks Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						}
						else if (diaResult == DialogResult.Cancel)
						{
							// Cancel restores the path held on entry and succeeds only if
							// railworks.exe is there.
							railWorksPath = oldRailWorksPath;
							if (!File.Exists(railWorksPath + "railworks.exe"))
							{
								MessageBox.Show("Without a valid path to railworks.exe this program will not run", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
								railWorksPath = string.Empty;
								success = true;
								return false;
							}
							success = true;
							return true;
						}
					}
					if (railWorksPath == string.Empty)
					{
						MessageBox.Show("Without a valid path to railworks.exe this program will not run", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						return false;
					}
				}
				else if (diaResult == DialogResult.Cancel)
				{
					// When the old path does hold railworks.exe, this branch reaches the final
					// return false with the old path restored.
					railWorksPath = oldRailWorksPath;
					if (!File.Exists(railWorksPath + "railworks.exe"))
					{
						MessageBox.Show("Without a valid path to railworks.exe this program will not run", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						railWorksPath = string.Empty;
						success = true;
						return false;
					}
				}
			}
			else
			{
				MessageBox.Show("Unable to locate the railworks.exe file\r\n Please select the correct location now", "Railworks Location Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				var openFileDialog = new OpenFileDialog();
				openFileDialog.InitialDirectory = "C:\\";
				openFileDialog.Filter = "*exe files (*.exe)|*.exe";
				openFileDialog.RestoreDirectory = true;
				// railWorksPath does not change inside this loop and lacks railworks.exe, so
				// Cancel always ends it with false, while a wrong folder reopens the dialog.
				while (!success)
				{
					var diaResult = openFileDialog.ShowDialog();
					if (diaResult == DialogResult.OK)
					{
						if (File.Exists(Path.GetDirectoryName(openFileDialog.FileName) + "\\railworks.exe"))
						{
							railWorksPath = Path.GetDirectoryName(openFileDialog.FileName) + "\\";
							success = true;
							saveSettings();
							return true;
						}
						MessageBox.Show("Railworks.exe was not found in\r\n " + Path.GetDirectoryName(openFileDialog.FileName) + "\\\r\nPlease try again", "Railworks Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
					}
					else if (diaResult == DialogResult.Cancel && !File.Exists(railWorksPath + "railworks.exe"))
					{
						MessageBox.Show("Without a valid path to railworks.exe this program will not run", "Exiting Program", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
						railWorksPath = string.Empty;
						success = true;
						return false;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Sends one output report to the Raildriver registered as "Raildriver (210) ID (0)", which
		/// must be attached. The buffer is sized to the device's WriteLength, which must be at
		/// least 8 for the two writes, and every byte except 1 and 7 is zero.
		/// </summary>
		private void setSpeaker()
		{
			var reportPackageLength = clsInput.attachedRaildrivers["Raildriver (210) ID (0)"].device.WriteLength;
			var dataArray = new byte[reportPackageLength];
			for (var i = 0; i < reportPackageLength; i++)
			{
				dataArray[i] = 0;
			}
			dataArray[1] = 133;
			dataArray[7] = 1;
			var result = 404;
			// WriteData is called again for as long as it returns 404; any other result ends the
			// loop and is not checked further.
			while (result == 404)
			{
				result = clsInput.attachedRaildrivers["Raildriver (210) ID (0)"].device.WriteData(dataArray);
			}
		}

		/// <summary>
		/// Calibrates one Raildriver. With one device attached, the default key is used; with
		/// several, the user picks one, and cancelling the picker keeps the default.
		/// </summary>
		private void mnuCalibrateRaildriver_Click(object sender, EventArgs e)
		{
			var completeFileName = "Raildriver (210) ID (0)";
			if (clsInput.attachedRaildrivers.Count > 1)
			{
				var frmSelectRaildriver = new frmSelectRaildriver();
				foreach (var kvp in clsInput.attachedRaildrivers)
				{
					frmSelectRaildriver.cboAttachedRaildrivers.Items.Add(kvp.Key);
				}
				frmSelectRaildriver.cboAttachedRaildrivers.SelectedIndex = 0;
				if (frmSelectRaildriver.ShowDialog() == DialogResult.OK)
				{
					completeFileName = frmSelectRaildriver.cboAttachedRaildrivers.SelectedItem.ToString();
				}
			}
			// The main form stays hidden while the modal calibration form runs and is shown again
			// when it closes.
			Hide();
			var frmCalibrateRaildriver = new frmCalibrateRaildriver
			{
				clsInput = clsInput,
				raildriverGUID = completeFileName
			};
			// The instructions appear only for a device that has no saved calibration file under
			// Settings.
			if (!File.Exists(appPath + "Settings\\" + completeFileName + "_Calibration.txt"))
			{
				MessageBox.Show("To calibrate the Raildriver all you need to do is move each lever in turn to the"
					+ " positions marked with a button on the form next to each lever and then click the button"
					+ Environment.NewLine + "If you make a mistake just move the lever to the correct position and click the button again"
					+ Environment.NewLine + Environment.NewLine + "Press the \"Save Calibration \" button when finished", "Calibration Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
			}
			frmCalibrateRaildriver.ShowDialog();
			Show();
			lblLoadedLeverMapName.Text = shortLeverMapName;
		}

		private void mnuUpdateRailworksLocation_Click(object sender, EventArgs e)
		{
			if (checkRailworksPath())
			{
				// The folders that Form1_Load takes from the location follow it.
				assetsPath = railWorksPath + @"Assets\";
				Input.SetDllDirectory(railWorksPath + @"plugins\");
			}
		}

		private void mnuPlayAlerter_Click(object sender, EventArgs e)
		{
			mnuPlayAlerter.Checked = !mnuPlayAlerter.Checked;
		}

		private void mnuSpeakerOn_Click(object sender, EventArgs e)
		{
		}

		private void mnuEditControlNames_Click(object sender, EventArgs e)
		{
			var frmEditFiles = new frmEditFiles();
			frmEditFiles.header = "ControlNames.txt";
			frmEditFiles.textToFind = "Additional Levers";
			if (frmEditFiles.ShowDialog() == DialogResult.OK)
			{
				if (File.Exists(Application.StartupPath + "\\Settings\\ControlNames.txt"))
				{
					controlNames.Clear();
					using (var reader = new StreamReader(Application.StartupPath + "\\Settings\\ControlNames.txt"))
					{
						var input = string.Empty;
						while (!reader.EndOfStream)
						{
							input = reader.ReadLine();
							if (!input.StartsWith("//") && !input.StartsWith("/*") && !string.IsNullOrEmpty(input))
							{
								// A line needs at least three '='-separated fields, or array[2]
								// throws. Example: "A=B=C" gives type A, group B and name C, with
								// no display name or unit.
								var array = input.Split(new char[]
								{
									'='
								});
								var item = new ControlValues();
								item.ControlType = array[0].Trim();
								item.ControlGroup = array[1].Trim();
								item.ControlName = array[2].Trim();
								if (array.Length > 3)
								{
									item.DisplayName = array[3].Trim();
								}
								if (array.Length > 4)
								{
									item.DisplayUnit = array[4].Trim();
								}
								controlNames.Add(item);
							}
						}
					}
				}
				// Output is rebuilt with the current serial port list after an edit; when no ports
				// exist, the existing Output object is kept.
				var portNames = SerialPort.GetPortNames();
				if (portNames.Length != 0)
				{
					Output = new ClsOutput
					{
						portNames = portNames
					};
				}
			}
		}

		/// <summary>
		/// The dialog result is ignored, and nothing is reloaded here after FolderNames.txt is
		/// edited.
		/// </summary>
		private void mnuEditFolderNames_Click_1(object sender, EventArgs e)
		{
			var frmEditFiles = new frmEditFiles();
			frmEditFiles.header = "FolderNames.txt";
			frmEditFiles.ShowDialog();
		}

		/// <summary>
		/// Runs the data extractor over the whole Assets folder. Depending on the mode, it first
		/// asks whether to go on, whether to restore from backup and whether to overwrite lever
		/// maps.
		/// </summary>
		private void mnuExtractAll_Click(object sender, EventArgs e)
		{
			var deleteExisting = false;

			frmDataExtractor frmDataExtractor;
			// In standard mode after the first run, the default answer is No, and either No or
			// Cancel stops the handler.
			if (mnuModeStandard.Checked && !firstRun)
			{
				var result = MessageBox.Show("You do not need to run the \"Extract All\" option\r\nunless you wish to regenerate the Lever Maps\r\nbecause you have deleted them.\r\n\nDo you wish to continue?", "Extract All", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly);
				if (result == DialogResult.No || result == DialogResult.Cancel)
				{
					return;
				}
			}
			else if (Directory.Exists(Application.StartupPath + "\\Backup\\Assets") && mnuModeAdvanced.Checked)
			{
				// Advanced mode with a backup offers a restore. A successful copy ends the
				// handler, a failed one shows the error and carries on to a full extraction, No
				// goes straight to extraction and Cancel stops.
				var result = MessageBox.Show("When you ran the program for the first time, all the required edited engine scripts were saved in a backup folder."
					+ "\r\nThis was done to allow the files to be copied back to your Assets folder without going through the whole extraction process again."
					+ "\r\n\nDo you want to copy the files back without running the Data Extractor?", "Data Already Extracted", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				if (result == DialogResult.Yes)
				{
					var restored = false;
					try
					{
						CopyScripts(Application.StartupPath + "\\Backup", railWorksPath, true);
						MessageBox.Show("All files restored", "Success", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

						status.Close();
						status = null;
						restored = true;
					}
					catch (Exception e2)
					{
						// The null-conditional close lets this handler run whether or not status
						// was set.
						status?.Close();
						status = null;
						MessageBox.Show("Error restoring files from backup" + "\r\n\r\n" + e2, "Restore Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
					}
					if (restored)
					{
						return;
					}
				}
				if (result == DialogResult.Cancel)
				{
					return;
				}
			}
			if (mnuModeAdvanced.Checked || mnuModeStandard.Checked)
			{
				// The overwrite question is asked only after the first run, and Yes sets
				// deleteExisting.
				if (!firstRun)
				{
					var deleteMaps = MessageBox.Show("Do you want to overwrite any existing lever maps?\r\n(You would normally answer 'No' \r\nas any changes you have made to the lever maps will be overwritten).", "Extract All", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly);
					if (deleteMaps == DialogResult.Cancel)
					{
						return;
					}
					if (deleteMaps == DialogResult.Yes)
					{
						deleteExisting = true;
					}
				}
			}
			// With neither mode ticked, the extraction is treated as a first run.
			if (!mnuModeStandard.Checked && !mnuModeAdvanced.Checked)
			{
				firstRun = true;
			}
			frmDataExtractor = new frmDataExtractor();
			frmDataExtractor.deleteExisting = deleteExisting;
			frmDataExtractor.firstRun = firstRun;
			frmDataExtractor.template = "New_Engine_Template.lua";
			// Show is not modal, but extractFiles runs on this thread, so the form closes only
			// after extraction finishes; its result becomes dataExtracted.
			frmDataExtractor.Show();
			dataExtracted = frmDataExtractor.extractFiles(railWorksPath, assetsPath);
			frmDataExtractor.Close();
		}

		/// <summary>
		/// Extracts one chosen folder by pointing assetsPath at it for the whole operation. The
		/// saved value is restored, and running is cleared, on each return.
		/// </summary>
		private void mnuExtractSingleFolder_Click(object sender, EventArgs e)
		{
			var deleteExisting = false;
			var startDir = assetsPath;
			var frmGetDirectory = new frmGetDirectory();
			frmGetDirectory.path = railWorksPath + "Assets";
			var template = "New_Engine_Template.lua";
			frmGetDirectory.ShowDialog();
			assetsPath = frmGetDirectory.selectedDirectory;
			frmGetDirectory.Dispose();
			// An empty selectedDirectory skips the extraction, and the finally-style reset below
			// still runs.
			if (assetsPath != string.Empty)
			{
				assetsPath += "\\";
				running = true;
				var deleteMaps = MessageBox.Show("Do you want to overwrite any existing lever maps?\r\n(You would normally answer 'No' \r\nunless you are having trouble driving the train).", "Extract Single Folder", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.DefaultDesktopOnly);
				if (deleteMaps == DialogResult.Cancel)
				{
					assetsPath = startDir;
					running = false;
					return;
				}
				if (deleteMaps == DialogResult.Yes)
				{
					deleteExisting = true;
				}
				// Advanced mode can switch to the alternative template; the default answer is No,
				// which keeps the normal one.
				if (mnuModeAdvanced.Checked)
				{
					var diaResult = MessageBox.Show("In 'Advanced Mode', some loco's do not work correctly unless you reverse the order of the function call in the edited .out/lua file.\r\n\nIf you have already run the DataExtractor and you find that not all the controls work then select \"Yes\" to the following question, otherwise select \"No\"" + "\r\nYou can always revert back to the normal template by running the Extract Single Folder option again and selecting \"No\"\r\n\nDo you wish to use the Alternative_New_Engine_Template.lua file", "Fix Engine Script", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (diaResult == DialogResult.Cancel)
					{
						assetsPath = startDir;
						running = false;
						return;
					}
					if (diaResult == DialogResult.Yes)
					{
						template = "Alternative_New_Engine_Template.lua";
					}
				}
				var frmDataExtractor = new frmDataExtractor();
				frmDataExtractor.deleteExisting = deleteExisting;
				frmDataExtractor.firstRun = false;
				frmDataExtractor.template = template;
				frmDataExtractor.Show();
				// Unlike Extract All, the return value of extractFiles is not stored here.
				frmDataExtractor.extractFiles(railWorksPath, assetsPath);
				frmDataExtractor.Close();
			}
			assetsPath = startDir;
			running = false;
		}

		private void mnuExtractSingleFile_Click(object sender, EventArgs e)
		{
			// The extractor form is shown and editSingleFile runs with the current paths; the form
			// is not closed in this handler.
			var template = "New_Engine_Template.lua";
			var frmDataExtractor = new frmDataExtractor();
			frmDataExtractor.template = template;
			frmDataExtractor.Show();
			frmDataExtractor.editSingleFile(railWorksPath, assetsPath);
		}

		private void mnuUndoAllFiles_Click(object sender, EventArgs e)
		{
			// Undoes edits under the whole assetsPath. running is set during the undo and cleared
			// afterwards, including when assetsPath is empty.
			var frmDataExtractor = new frmDataExtractor();
			if (assetsPath != string.Empty)
			{
				running = true;
				frmDataExtractor.Show();
				frmDataExtractor.undoFiles(assetsPath);
			}
			running = false;
		}

		private void mnuUndoSingleFolder_Click(object sender, EventArgs e)
		{
			// Uses the same swap as the single-folder extraction: assetsPath points at the chosen
			// folder during the undo and is put back afterwards. The picker here starts at
			// assetsPath rather than at railWorksPath.
			var frmDataExtractor = new frmDataExtractor();
			var startFolder = assetsPath;
			var frmGetDirectory = new frmGetDirectory();
			frmGetDirectory.path = assetsPath;
			frmGetDirectory.ShowDialog();
			assetsPath = frmGetDirectory.selectedDirectory;
			frmGetDirectory.Dispose();
			if (assetsPath != string.Empty)
			{
				assetsPath += "\\";
				running = true;
				frmDataExtractor.Show();
				frmDataExtractor.undoFiles(assetsPath);
			}
			assetsPath = startFolder;
			running = false;
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Silences the alert sound and clears every play flag. The overlay texts and levels are
		/// reset only while an overlay exists.
		/// </summary>
		private void resetControls()
		{
			soundPlayer.Stop();
			playingAlertSound = false;
			if (overlay != null)
			{
				overlayData.TextAWS = string.Empty;
				overlayData.TextSifa = string.Empty;
				overlayData.TextDSD = string.Empty;
				overlayData.TextVigil = string.Empty;
				overlayData.AWS = 0;
				overlayData.Sifa = 0;
				overlayData.DSD = 0;
				overlayData.Vigil = 0;
			}
			playAWS = false;
			playDSD = false;
			playSifa = false;
			playVigil = false;
			playSound = false;
		}

		/// <summary>
		/// "ButtonMapper" reloads only the button map document. Any other mode reloads the lever
		/// map and takes the button map name from its ButtonMap/MapName element, so the lever XML
		/// must have both elements; the button document itself is not reloaded on that path.
		/// </summary>
		private void UpdateMapData(string mode)
		{
			if (mode == "ButtonMapper")
			{
				docButtons = XDocument.Load(longButtonMapName);
				lblLoadedButtonMapName.Text = shortButtonMapName;
				return;
			}
			docLevers = XDocument.Load(longLeverMapName);
			shortButtonMapName = docLevers.Root.Element("ButtonMap").Element("MapName").Value;
			longButtonMapName = buttonFolder + shortButtonMapName;
			lblLoadedButtonMapName.Text = shortButtonMapName;
		}

		private void mnuLoadLeverMap_Click(object sender, EventArgs e)
		{
			// Picks a lever map from leverFolder and reloads it, which also switches the button
			// map name to the one that lever map names.
			var fileDialog = new OpenFileDialog();
			fileDialog.Filter = "*xml files (*.xml)|*.xml";
			fileDialog.InitialDirectory = leverFolder;
			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				shortLeverMapName = Path.GetFileName(fileDialog.FileName);
				longLeverMapName = fileDialog.FileName;
				lblLoadedLeverMapName.Text = shortLeverMapName;
				UpdateMapData("LeverMapper");
			}
		}

		private void mnuLoadButtonMap_Click(object sender, EventArgs e)
		{
			var fileDialog = new OpenFileDialog();
			fileDialog.Filter = "*xml files (*.xml)|*.xml";
			fileDialog.InitialDirectory = buttonFolder;
			if (fileDialog.ShowDialog() == DialogResult.OK)
			{
				shortButtonMapName = Path.GetFileName(fileDialog.FileName);
				longButtonMapName = fileDialog.FileName;
				lblLoadedButtonMapName.Text = shortButtonMapName;
				UpdateMapData("ButtonMapper");
			}
		}

		private void mnuNewButtonMap_Click(object sender, EventArgs e)
		{
			// Creates a button map under the temporary name New.xml in buttonFolder. If the mapper
			// reports no change, the names held before are restored.
			var longNameSave = longButtonMapName;
			var shortNameSave = shortButtonMapName;
			shortButtonMapName = "New.xml";
			longButtonMapName = buttonFolder + shortButtonMapName;
			var frmUpdateInput = new frmUpdateInputMapper();
			frmUpdateInput.Text = shortButtonMapName;
			frmUpdateInput.mode = "ButtonMapper";
			frmUpdateInput.newMap = true;
			frmUpdateInput.clsInput = clsInput;
			frmUpdateInput.ShowDialog();
			if (frmUpdateInput.buttonMapChanged)
			{
				// The short name is derived again from longButtonMapName before the reload.
				shortButtonMapName = Path.GetFileName(longButtonMapName);
				UpdateMapData("ButtonMapper");
			}
			else
			{
				longButtonMapName = longNameSave;
				shortButtonMapName = shortNameSave;
			}
			lblLoadedButtonMapName.Text = shortButtonMapName;
		}

		private void mnuEditLeverMap_Click(object sender, EventArgs e)
		{
			// With no lever map loaded, or only New.xml, the user picks a file before editing, and
			// cancelling that picker does nothing.
			if (string.IsNullOrEmpty(shortLeverMapName) || shortLeverMapName == "New.xml")
			{
				var fileDialog = new OpenFileDialog();
				fileDialog.Filter = "*xml files (*.xml)|*.xml";
				fileDialog.InitialDirectory = leverFolder;
				if (fileDialog.ShowDialog() == DialogResult.OK)
				{
					longLeverMapName = fileDialog.FileName;
					shortLeverMapName = Path.GetFileName(longLeverMapName);
					var frmUpdateInputMapper = new frmUpdateInputMapper();
					frmUpdateInputMapper.Text = longLeverMapName;
					frmUpdateInputMapper.mode = "LeverMapper";
					frmUpdateInputMapper.ShowDialog();
					lblLoadedLeverMapName.Text = shortLeverMapName;
					UpdateMapData("LeverMapper");
				}
			}
			else
			{
				// The mapper here gets no clsInput, unlike the new button map flow.
				var frmUpdateInputMapper = new frmUpdateInputMapper();
				frmUpdateInputMapper.Text = longLeverMapName;
				frmUpdateInputMapper.mode = "LeverMapper";
				frmUpdateInputMapper.ShowDialog();
				shortLeverMapName = Path.GetFileName(longLeverMapName);
				lblLoadedLeverMapName.Text = shortLeverMapName;
				// After editing, the lever map is reloaded, which also refreshes the button map
				// name from it.
				UpdateMapData("LeverMapper");
			}
		}
	}
}
