/*
 * Holds the main form's shared state and runs its startup. On load it detects Raildriver and
 * joystick devices and seeds any missing button and lever map files from templates under Settings.
 * It then loads saved settings and checks the game install path before anything depends on it. A
 * first run detours through a startup dialog and a full asset data extraction, and closes the form
 * if either is declined or left unfinished. Afterwards the device list is filled with Raildrivers
 * first and joysticks after, each Raildriver gets a calibration, and the title, minimized start,
 * serial output and update check are set from the loaded settings.
 */
using SharpDX.DirectInput;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Media;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class Form1 : Form
    {
        #region Variable Declarations / Strings / Classes etc
        /// <summary>
        /// Win32 user32 import that reads a scroll bar's thumb position; nBar selects which bar,
        /// for example SB_VERT below.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int GetScrollPos(IntPtr hWnd, int nBar);

        /// <summary>
        /// Win32 import that moves a scroll bar's thumb; bRedraw decides whether the bar is
        /// repainted at once.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        /// <summary>
        /// Win32 import that posts a message to a window's queue and returns without waiting; the
        /// second argument carries the message number, such as WM_VSCROLL.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool PostMessageA(IntPtr hWnd, int nBar, int wParam, int lParam);

        /// <summary>
        /// Standard Win32 values: SB_VERT picks the vertical bar, WM_VSCROLL is the vertical scroll
        /// message, and SB_THUMBPOSITION and SB_BOTTOM are its scroll request codes.
        /// </summary>
        private const int SB_VERT = 0x1;
        private const int WM_VSCROLL = 0x0115;
        private const int SB_THUMBPOSITION = 4;
        private const int SB_BOTTOM = 7;

        internal List<EngineControls> engineControls = new List<EngineControls>();
        
        private List<string> leverNames = new List<string>();
        /// <summary>
        /// Built from the executable's folder, so the Sound folder must sit next to the program
        /// rather than in the working directory.
        /// </summary>
        internal string awsSound = Application.StartupPath + @"\Sound\" + "AWS.wav";
        private string dsdSound = Application.StartupPath + @"\Sound\" + "DSD.wav";
        
        /// <summary>
        /// One player is shared, so starting another sound replaces whatever it is already playing.
        /// </summary>
        private SoundPlayer soundPlayer = new SoundPlayer();

        /// <summary>
        /// IntPtr.Zero here means no window handle is held yet.
        /// </summary>
        private IntPtr TSHandle = IntPtr.Zero;
        private IntPtr currentWindow = IntPtr.Zero;
        
        private bool firstRun = true;

        /// <summary>
        /// Static, so every Form1 instance sees the same dictionary; it is not created here and
        /// stays null until something assigns it.
        /// </summary>
        internal static Dictionary<string, userdedinedNotches> leverNotches;

        private frmOverlay overlay;
        internal int overlaySideMargin;

        private TS_Methods ts_methods = new TS_Methods();

        private Stopwatch speedDisplayWatch = new Stopwatch();
        
        private int gear = -1;

        internal const string tsVersion = "TS2022";
        /// <summary>
        /// Metres per second to miles per hour: 10 m/s × 2.2369363 ≈ 22.37 mph.
        /// </summary>
        private const float mpstomph = 2.2369363f;
        /// <summary>
        /// Metres per second to km/h: 10 m/s × 3.6 = 36 km/h.
        /// </summary>
        private const float mpstokph = 3.6f;
        /// <summary>
        /// One mile is about 1609.34 m, so 1609.34 × 0.00062137 ≈ 1.0 mile.
        /// </summary>
        private const float MetresToMiles = 0.00062137f;
        private const float MetresToKilometres = 0.001f;
        /// <summary>
        /// 60 mph × 1.609344 ≈ 96.56 km/h, and 100 km/h × 0.6213712 ≈ 62.14 mph, so the two factors
        /// undo each other.
        /// </summary>
        private const float MPHTOKPH = 1.609344f;
        private const float KPHTOMPH = 0.6213712f;

        /// <summary>
        /// The product version comes from the assembly, and Form1_Load appends the mode and
        /// programMode to this string for the title bar.
        /// </summary>
        private string programName = "TS2022 Raildriver And Joystick Interface V" + Application.ProductVersion;

        private int speedoType;
        private float currentSpeed;
        private float currentSpeedLimit;
        private float nextSpeedLimit;
        private float currentDistance;
        private float AFBSpeed = -1;
        private float oldDisplay = -1;
        private string oldControl = string.Empty;
        private string currentLoco = string.Empty;
        private string oldLoco = string.Empty;

        private bool running;
        private bool tsHasFocus;
        private bool changeMphKph;
        internal bool playingAlertSound;
        
        private float currentTime;
        private float oldTime;
        private int delay = 25;
        private int raildriverSensitivity;
        
        private frmStartup startup;
        private bool dataExtracted;
        private bool pathFound;

        private long speedDisplayDelayTime;
        private float speedSetTo;
        private float warningDistance = 1;

        internal clsOverlayData overlayData;

        private Input clsInput = new Input();

        private Dictionary<string, Dictionary<string, InputMapperValues>> wiperControls;
        private XDocument docLevers = new XDocument();
        private XDocument docButtons = new XDocument();
        
        private List<JoystickLever> AssignedLevers;

        private frmStatus status ;

        private bool playAWS;
        private bool playSifa;
        private bool playDSD;
        private bool playVigil;
        private bool overlayShow;
        private bool playSound;

        private bool bailOff;
        private bool AutoCheckForUpdates = true;

        Dictionary<string, float> notchSendContinuously = new Dictionary<string, float>();
        private int monitorNumber;
        private bool simpleThrottleAndBrake;

        /// <summary>
        /// Empty until Form1_Load sets it, so the title gets its suffix only after load.
        /// </summary>
        string programMode = "";
        private ClsOutput Output;
        private bool outputData;

        private MergeSettings ClsMergeSettings;

        private string[] args;

        private int[] toDigits = { 0x3F,0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x07, 0x7F, 0x6F };

        #endregion

        #region Controls
        private IContainer components;
        private ComboBox cboDevices;
        private Button btnStartCallback;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Button btnStopCallback;
        private Label label1;
        private Label label3;
        private Label lblLoadedLeverMapName;
        private TextBox txtDataReceived;
        private Label label2;
        private Label label4;
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem mnuSettings;
        private ToolStripMenuItem mnuCalibrateRaildriver;
        private ToolStripMenuItem mnuUpdateRailworksLocation;
        private ToolStripMenuItem mnuPlayAlerter;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuKeyMaps;
        private ToolStripMenuItem mnuEditControlNames;
        private ToolStripMenuItem mnuRailworksDataExtractor;
        private ToolStripMenuItem mnuExtractAll;
        private ToolStripMenuItem mnuExtractSingleFolder;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuUndoAllFiles;
        private ToolStripMenuItem mnuUndoSingleFolder;
        private ToolStripSeparator toolStripSeparator3;
        private Label label9;
        private Label label6;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuEditFolderNames;
        private Label label11;
        private TextBox lblCurrentLoco;
        private ToolStripSeparator toolStripSeparator5;
        private Label label16;
        private Label lblLoadedButtonMapName;
        private ToolStripMenuItem mnuLeverMap;
        private ToolStripMenuItem mnuLoadLeverMap;
        private ToolStripMenuItem mnuEditLeverMap;
        private ToolStripMenuItem mnuButtonMap;
        private ToolStripMenuItem mnuLoadButtonMap;
        private ToolStripMenuItem mnuNewButtonMap;
        private ToolStripMenuItem mnuEditButtonMap;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem mnuAssignToLocos;
        private ToolStripSeparator toolStripSeparator7;
        private MenuStrip mnuMainMenu;
        private ToolTip toolTip1;
        internal TextBox txtDataSent;
        private System.Windows.Forms.Timer overlayTimer;
        private Label label13;
        private NumericUpDown numRaildriverSensitivity;
        private ToolStripMenuItem mnuRunOnStartup;
        private ToolStripSeparator toolStripSeparator4;
        private ContextMenuStrip contextMenuStripMinimized;
        private ToolStripMenuItem mnuMinimizeStartCallback;
        private ToolStripMenuItem mnuMinimizeStopCallback;
        private ToolStripMenuItem mnuMinimizeRestore;
        private ToolStripMenuItem mnuMinimizeExit;
        internal ToolStripMenuItem mnuOverlay;
        internal ToolStripMenuItem mnuOverlayShowMain;
        internal ToolStripMenuItem mnuOverlayShowSteam;
        internal ToolStripMenuItem mnuOverlayShowMainSpeed;
        internal ToolStripMenuItem mnuOverlayShowMainBoiler;
        internal ToolStripMenuItem mnuOverlayShowMainAcceleration;
        internal ToolStripMenuItem mnuOverlayShowMainBrakes;
        internal ToolStripMenuItem mnuOverlayShowMainClock;
        internal ToolStripMenuItem mnuOverlayShowMainControls;
        internal ToolStripMenuItem mnuOverlayShowMainDistance;
        internal ToolStripMenuItem mnuOverlayShowMainGradient;
        internal ToolStripMenuItem mnuOverlayShowMainIndicators;
        internal ToolStripMenuItem mnuOverlayShowMainNextSpeedLimit;
        internal ToolStripMenuItem mnuOverlayShowMainWarnings;
        internal ToolStripMenuItem mnuOverlayShowSteamDriverPrimary;
        internal ToolStripMenuItem mnuOverlayShowSteamDriverSecondary;
        internal ToolStripMenuItem mnuOverlayShowSteamFiremanPrimary;
        internal ToolStripMenuItem mnuOverlayShowSteamFire;
        internal ToolStripMenuItem mnuOverlayShowSteamFireIndicators;
        internal ToolStripMenuItem mnuOverlayShowSteamFireControls;
        internal ToolStripMenuItem mnuOverlayShowSteamWater;
        internal ToolStripMenuItem mnuOverlayShowSteamWaterIndicators;
        internal ToolStripMenuItem mnuOverlayShowSteamWaterControls;
        internal ToolStripMenuItem mnuOverlayShowSteamSteamSafety;
        internal ToolStripMenuItem mnuMode;
        internal ToolStripMenuItem mnuModeStandard;
        internal ToolStripMenuItem mnuModeAdvanced;
        internal ToolStripMenuItem mnuOverlayShowMainWarningAlarms;
        internal ToolStripMenuItem mnuOverlayShowMainWarningDoors;
        internal ToolStripMenuItem mnuOverlayShowMainWarningEmergencyBrake;
        internal ToolStripMenuItem mnuShowGradientUKStyle;
        private CheckBox chkShowHideLevers;
        private ToolStripMenuItem mnuAssignLevers;
        private ContextMenuStrip mnuLeverRightClick;
        private ToolStripMenuItem mnuAssignLever;
        private Panel panel1;
        internal ToolStripMenuItem mnuOverlayShowMainWarningHandbrake;
        private ContextMenuStrip cmsLeverMap;
        private ToolStripMenuItem cmsEditLeverMap;
        private ToolStripMenuItem cmsLoadLeverMap;
        private ContextMenuStrip cmsButtonMap;
        private ToolStripMenuItem cmsEditButtonMap;
        private ToolStripMenuItem cmsNewButtonMap;
        private ToolStripMenuItem cmsLoadButtonMap;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem cmsAssignToLocos;
        private NotifyIcon myNotifyIcon;
        private ToolStripMenuItem mnuCopyButtonMap;
        private System.Windows.Forms.Timer TSHasFocusTimer;
        private DataGridView dgvLeverAssignment;
        private DataGridViewTextBoxColumn CabLever;
        private DataGridViewTextBoxColumn AssignedTo;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem mnuCancel;
        private ToolStripMenuItem mnuEditLeverNames;
        private ToolStripMenuItem mnuSelectOverlayMonitor;
        private ToolStripComboBox cboSelectedMonitor;
        private ToolStripMenuItem mnuOutputData;
        private ToolStripMenuItem MnuEnabled;
        private ToolStripMenuItem MnuUpdateSerialData;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem mnuDefaultKeyboardDelay;
        private ToolStripComboBox mnuDelay_ms;
        internal ToolStripMenuItem mnuOverlayShowMainWarningSpeedLimitAhead;
        private ToolStripMenuItem mnuCheckOnlineForUpdates;
        private ToolStripMenuItem mnuAutomatcallyCheckOnlineForUpdates;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem mnuResetControls;
        #endregion

        /// <summary>
        /// Only builds the designer controls; all device, file and settings work waits for
        /// Form1_Load, once the window handle exists.
        /// </summary>
        internal Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the startup in a fixed order: device detection, file seeding, settings, path check,
        /// first-run extraction, joystick enumeration, device list, title and options. Each early
        /// exit calls Close and then returns, because Close does not stop the rest of this method
        /// from running.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Appended to both title variants further down.
            programMode = " (x86)";

            //Alter Culture to force parsing etc., to use decimals as "."
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            
            //Set the referenced paren of the Methods Class
            ts_methods.ParentForm = this;
            
            // Fixed label text; the lever names it heads come from clsInput once a Raildriver is
            // found.
            label6.Text = "TS2022 Cab Lever";

            // Nothing is running yet at load, so only the start button is usable until a callback
            // is started.
            btnStopCallback.Enabled = false;

            this.NumberOfMonitorsAttached();
            
            // Do this early on so that we can ensure that the Raildriver is there 
            // and the button list can also be made if there is one attached
            raildriverFound = clsInput.enumerateRaildriver();
            
            //Make sure the required folders are in place
            if (!Directory.Exists(buttonFolder))
            {
                // A folder created just now cannot hold the default map, so it is copied without
                // checking. The else branch copies only when the file is missing, so an existing
                // default map is never overwritten, and File.Copy is never asked to replace a
                // file, which it refuses by throwing.
                Directory.CreateDirectory(buttonFolder);
                //Make sure the required files are in place
                if (raildriverFound)
                {
                    // The template depends on whether a Raildriver was detected, so the first
                    // default map matches the hardware present at that moment.
                    File.Copy(@appPath + @"Settings\RaildriverButtonMapper.xml", buttonFolder + @"Default_ButtonMapper.xml");
                }
                else
                {
                    File.Copy(@appPath + @"Settings\BlankButtonMapper.xml", buttonFolder + @"Default_ButtonMapper.xml");
                }
            }
            else
            {
                //Make sure the required files are in place
                if (!File.Exists(buttonFolder + @"Default_ButtonMapper.xml"))
                {
                    // Same template choice as above, reached when the folder survived but the
                    // default map was deleted.
                    if (raildriverFound)
                    {
                        // Raildriver template, used only when one was detected a few lines up.
                        File.Copy(@appPath + @"Settings\RaildriverButtonMapper.xml", buttonFolder + @"Default_ButtonMapper.xml");
                    }
                    else
                    {
                        // Blank template, used when no Raildriver was found.
                        File.Copy(@appPath + @"Settings\BlankButtonMapper.xml", buttonFolder + @"Default_ButtonMapper.xml");
                    }
                }
            }
            
            //If there isn't a lever folder then there wasn't a lever file either (Or it was moved..how dare you..)
            if (!Directory.Exists(leverFolder))
            {
                // ResetMenuSettings runs only when the lever folder had to be created, not on
                // every start.
                Directory.CreateDirectory(leverFolder);
                ResetMenuSettings();
            }
            
            //Are we using the Raildriver and is the XML file there
            if (raildriverFound )
            {
                // LeverSettings.xml is seeded only when absent, and only if the Raildriver
                // template exists; if the template is missing nothing is copied and no error is
                // raised. The unbraced inner if governs only the Copy line.
                if (!File.Exists(appPath + @"Settings\LeverSettings.xml"))
                { 
                if(File.Exists(appPath + @"Settings\RaildriverLeverSettings.xml"))
                File.Copy(@appPath+@"Settings\RaildriverLeverSettings.xml",appPath +@"Settings\LeverSettings.xml");                    
                }
            }
            else
            {
                // Same seeding rule with the blank template when no Raildriver is present.
                if (!File.Exists(appPath + @"Settings\LeverSettings.xml"))
                    if (File.Exists(appPath + @"Settings\BlankLeverSettings.xml"))
                        File.Copy(@appPath + @"Settings\BlankLeverSettings.xml", appPath + @"Settings\LeverSettings.xml");
            }

            //Enumerate any Raildrivers first (they should be first in the list)
            if (raildriverFound)
            {
                //Create a List of the Lever names 
                clsInput.createLeverList();

                //Create a List of the Buttons
                clsInput.createButtonsList();   
            }
 
            //Saved settings here include the name of the last loaded Button map
            loadSettings();
            
            // Read after loadSettings so it reflects the menu item's state at that point; a first
            // run clears it again before the update check at the end.
            AutoCheckForUpdates = mnuAutomatcallyCheckOnlineForUpdates.Checked;

            //Got these now so let's make sure TS2019 is where we think it is
            if (!File.Exists(railWorksPath + "railworks.exe"))
            {
                // The install is accepted if railworks.exe exists under railWorksPath or pathFound
                // is set; failing both, the form closes before assetsPath or the plugin directory
                // are set from a bad path.
                if (!pathFound)
                {
                    Close();
                    return;
                }
            }

            //Assets are in Railworks but the Russion version have moved the railworks.exe to the root and
            //put all the folders inside railworks\
            assetsPath = railWorksPath + @"Assets\";
            
            // Must follow the path check above, because the plugins folder is taken from
            // railWorksPath.
            Input.SetDllDirectory(railWorksPath + @"plugins\");   //default is where TS2022 stuff is
            Input.SetRailDriverConnected(true);

            // The first-run branch hides the main form and requires both the startup dialog and a
            // completed extraction. Every way out except success disposes the startup form and
            // closes; only success clears firstRun and saves it.
            if (firstRun)
            {
                //Hide the main form
                Hide();
                
                startup = new frmStartup();
                // Cancelling the startup dialog ends the program before any extraction starts.
                if (startup.ShowDialog() == DialogResult.Cancel)
                {
                    Close();
                    return;
                }

                //The startup screen allows selection of Advanced or Standard Mode
                //Change the state of the menues on the main form to show this
                modeAdvanced = startup.mnuModeAdvanced;

                //Here is where we ask do you want to do the original data extraction
                if (MessageBox.Show("In order for the program to communicate with TS2022, we will now " +
                                            "extract the data from your assets in order to create the scripts for" +
                                            " the levers." +
                                            Environment.NewLine +
                                            "If you have a large number of assets then this could take up to 20 minutes per 100GB, but only has to be done once." +
                                            Environment.NewLine +
                                            "If you don't run it now then the program won't control the trains properly.",
                                            "Extract Data", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) == DialogResult.OK)
                {
                    // The startup window is hidden while extraction runs, but it is kept alive
                    // because its mode choice is read again afterwards.
                    startup.Hide();
                    
                    // PerformClick raises the menu's Click handler in place, so dataExtracted is
                    // tested only after that handler returns.
                    mnuExtractAll.PerformClick();
                    
                    //Still not done??
                    if (!dataExtracted)
                    {
                        // Extraction did not complete, so the program exits, and the next start
                        // goes through this first-run branch again.
                        startup.Dispose();
                        Close();

                        return;
                    }

                    //If selected in the first form select Advanced mode
                    if (startup.mnuModeAdvanced)
                    {
                        // Advanced mode checks its menu item and makes every overlay submenu
                        // visible.
                        mnuModeAdvanced.Checked = true;
                        mnuModeStandard.Checked = false;

                        //can't find another way to do this
                        foreach (ToolStripMenuItem item in mnuOverlay.DropDownItems)
                            item.Visible = true;
                    }
                    else
                    {
                        // Standard mode hides every item under the main overlay menu and the steam
                        // menu, then shows the warnings group again. The show lines must come
                        // after the hide loop or the loop would undo them.
                        mnuModeAdvanced.Checked = false;
                        mnuModeStandard.Checked = true;

                        //can't find another way to do this
                        //if we set the Parent then it is too many steps
                        foreach (ToolStripMenuItem item in mnuOverlayShowMain.DropDownItems)
                            item.Visible = false;
                        
                        // The steam overlay is hidden entirely in Standard mode, with no warnings
                        // re-shown under it.
                        mnuOverlayShowSteam.Visible = false;

                        // These four are the only main overlay items left visible in Standard
                        // mode.
                        mnuOverlayShowMainWarnings.Visible = true;
                        mnuOverlayShowMainWarningAlarms.Visible = true;
                        mnuOverlayShowMainWarningDoors.Visible = true;
                        mnuOverlayShowMainWarningEmergencyBrake.Visible = true;
                    }
                    
                    //first run only happens once
                    firstRun = false;
                    
                    //Save the state of the Overlay data - mostly for first run
                    //but some also for Standard/Advanced
                    saveSettings();
                    
                    // The startup form is no longer needed once its mode has been copied and
                    // settings are saved, so it is released before the main form is shown again.
                    startup.Dispose();
                    Show();
                }
                else
                {
                    // Declining the extraction prompt closes the program, as the prompt warns that
                    // levers won't work without it.
                    startup.Dispose();
                    Close();
                    return;
                }
                // Reached only after a successful first run, so that launch skips the online
                // update check at the end of load.
                AutoCheckForUpdates = false;
            }
            
            //JoyStick Enumeration
            joystickFound = clsInput.EnumerateJoysticks(this.Handle);
            //No joystick or raildriver found
            if (!raildriverFound && !joystickFound && !mnuModeAdvanced.Checked)
            {
                // The prompt only appears in Standard mode. In Advanced mode with no devices it is
                // skipped, and "None" is added later by the Count == 0 test, but that combo stays
                // enabled.
                if (MessageBox.Show("No Joysticks or Raildriver were found" + Environment.NewLine +
                                        "If you want to use this program in \"Overlay Mode\"" + Environment.NewLine +
                                        "then select \"OK\"" +
                                        "and make sure you are running in" + Environment.NewLine +
                                        "\"Advanced Mode\"" + Environment.NewLine +
                                        "otherwise select \"Cancel\" to exit the program, " +
                                        "then plug in your controller and start again.",
                        "Input Device Not Found", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Cancel)
                {
                    // Cancel exits so the user can plug in a controller and restart.
                    Close();
                    return;
                }
                // OK keeps the program running without an input device; the disabled combo shows
                // "None".
                cboDevices.Items.Add("None");
                cboDevices.Enabled = false;
            }

            //Are we using the Raildriver?
            if (raildriverFound)
            {
                // Calibration is offered only when a Raildriver is present.
                mnuCalibrateRaildriver.Visible = true;

                //Set the speed output format to either Kph or Mph
                setSpeaker();

                //Now we have the (Raildrivers) names we can add them to the cboDevices control
                foreach (KeyValuePair<string, RaildriverDevice> rdd in clsInput.attachedRaildrivers)
                {
                    // Raildrivers are added before joysticks, so with one Raildriver and two
                    // joysticks the indexes are 0 for the Raildriver and 1 and 2 for the
                    // joysticks.
                    cboDevices.Items.Add(rdd.Key);

                    //Is there a calibration for this raildriver?
                    if (File.Exists(appPath + @"Settings\" + rdd.Key + "_Calibration.txt"))
                    {
                        //Load it
                        clsInput.loadCalibration(rdd.Key, appPath + @"Settings\" + rdd.Key + "_Calibration.txt");
                    }
                    else
                    {
                        // Without a calibration file for this device name the user is warned, and
                        // the shared default calibration is loaded so the device still works.
                        MessageBox.Show("A Raildriver calibration file was not found for " + rdd.Key +
                                                    Environment.NewLine +
                                                    "Please run a calibration by selecting the" + Environment.NewLine +
                                                    "\"Calibrate Raildriver\"" + Environment.NewLine +
                                                    "option on the Settings menu at the top of the main form." +
                                                    Environment.NewLine + " A default calibration will now be loaded.",
                                        "Calibration Advised", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

                        //Load the default
                        clsInput.loadCalibration(rdd.Key, appPath + @"Settings\RD_Default_Calibration.txt");
                    }
                }
            }

            //Enumerate any Joysticks (they will be after the raildrivers)
            if (joystickFound)
            {
                // Joysticks are listed by their device instance name, after every Raildriver.
                foreach (KeyValuePair<string, JoystickDevices> kvp in clsInput.attachedJoysticks)
                    cboDevices.Items.Add(kvp.Value.joystick.Information.InstanceName);
            }

            //Nothing there - we don't need a second option to say "None" as the may already be one from the test above
            if (cboDevices.Items.Count == 0)
                cboDevices.Items.Add("None");

            //First one selected by default and the index always equals the device number
            cboDevices.SelectedIndex = 0;

            //Used in the Reading of the button file so we can check Keyboard input is real
            Input.DX_Keys = clsInput.fillDX_Keys();

            //Set the text box name to the last loaded value and add it to the title bar as well
            lblLoadedButtonMapName.Text = shortButtonMapName;
            // The menu's checked state, from the first-run choice or from loaded settings, sets
            // both the title suffix and modeAdvanced.
            if (mnuModeAdvanced.Checked)
            {
                // For example the title becomes programName + " Mode = Advanced (x86)".
                Text = programName + " Mode = Advanced" + programMode;
                modeAdvanced = true;
            }
            else
            {
                Text = programName + " Mode = Standard" + programMode;
                modeAdvanced = false;
            }

            // Element 0 of GetCommandLineArgs is the program itself, so a real argument starts at
            // index 1.
            args = Environment.GetCommandLineArgs();
            if (args.Length > 1) //If there is a command-line argument, it will always be the first one.
            {
                // Only an exact, case-sensitive "-Minimized" starts the window minimized; any
                // other argument is ignored.
                if (args[1] == "-Minimized")
                    WindowState = FormWindowState.Minimized;
            }

            // The serial output menu appears only when the system reports at least one port name,
            // and the output object is created only if its Enabled item is already checked.
            if (SerialPort.GetPortNames().Length != 0)
            {
                mnuOutputData.Visible = true;
                if (MnuEnabled.Checked)
                {
                    Output = new ClsOutput();
                    outputData = true;
                }
            }

            // Skipped on the first run, because that branch cleared the flag.
            if (AutoCheckForUpdates)
                CheckForUpdates(false);
        }
    }
}
