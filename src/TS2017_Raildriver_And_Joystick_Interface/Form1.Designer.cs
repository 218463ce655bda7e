namespace TS2017_Raildriver_And_Joystick_Interface
{
    partial class Form1
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.cboDevices = new System.Windows.Forms.ComboBox();
            this.btnStartCallback = new System.Windows.Forms.Button();
            this.txtDataSent = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnStopCallback = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblLoadedLeverMapName = new System.Windows.Forms.Label();
            this.txtDataReceived = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.mnuMainMenu = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCheckOnlineForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMode = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuModeStandard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuModeAdvanced = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAssignLevers = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalibrateRaildriver = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUpdateRailworksLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditControlNames = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditFolderNames = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuPlayAlerter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRunOnStartup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAutomatcallyCheckOnlineForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOverlay = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainAcceleration = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainBoiler = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainBrakes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainClock = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainControls = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainDistance = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainGradient = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowGradientUKStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainIndicators = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainNextSpeedLimit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainWarnings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainWarningAlarms = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainWarningDoors = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainWarningEmergencyBrake = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainWarningHandbrake = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowMainWarningSpeedLimitAhead = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteam = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamDriverPrimary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamDriverSecondary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamFiremanPrimary = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamFire = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamFireIndicators = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamFireControls = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamSteamSafety = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamWater = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamWaterControls = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOverlayShowSteamWaterIndicators = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectOverlayMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.cboSelectedMonitor = new System.Windows.Forms.ToolStripComboBox();
            this.mnuKeyMaps = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuButtonMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditButtonMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCopyButtonMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewButtonMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLoadButtonMap = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAssignToLocos = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDefaultKeyboardDelay = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDelay_ms = new System.Windows.Forms.ToolStripComboBox();
            this.mnuLeverMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditLeverMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLoadLeverMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRailworksDataExtractor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExtractAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExtractSingleFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUndoAllFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUndoSingleFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOutputData = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuUpdateSerialData = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvLeverAssignment = new System.Windows.Forms.DataGridView();
            this.CabLever = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AssignedTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblCurrentLoco = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.lblLoadedButtonMapName = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.overlayTimer = new System.Windows.Forms.Timer(this.components);
            this.label13 = new System.Windows.Forms.Label();
            this.numRaildriverSensitivity = new System.Windows.Forms.NumericUpDown();
            this.contextMenuStripMinimized = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuMinimizeStartCallback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMinimizeStopCallback = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMinimizeRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMinimizeExit = new System.Windows.Forms.ToolStripMenuItem();
            this.chkShowHideLevers = new System.Windows.Forms.CheckBox();
            this.mnuLeverRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAssignLever = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditLeverNames = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsLeverMap = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsEditLeverMap = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsLoadLeverMap = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsButtonMap = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsEditButtonMap = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsNewButtonMap = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsLoadButtonMap = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.cmsAssignToLocos = new System.Windows.Forms.ToolStripMenuItem();
            this.myNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.TSHasFocusTimer = new System.Windows.Forms.Timer(this.components);
            this.mnuResetControls = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1.SuspendLayout();
            this.mnuMainMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLeverAssignment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRaildriverSensitivity)).BeginInit();
            this.contextMenuStripMinimized.SuspendLayout();
            this.mnuLeverRightClick.SuspendLayout();
            this.cmsLeverMap.SuspendLayout();
            this.cmsButtonMap.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboDevices
            // 
            this.cboDevices.DropDownWidth = 250;
            this.cboDevices.FormattingEnabled = true;
            this.cboDevices.Location = new System.Drawing.Point(152, 54);
            this.cboDevices.Name = "cboDevices";
            this.cboDevices.Size = new System.Drawing.Size(146, 21);
            this.cboDevices.TabIndex = 0;
            // 
            // btnStartCallback
            // 
            this.btnStartCallback.Location = new System.Drawing.Point(7, 51);
            this.btnStartCallback.Name = "btnStartCallback";
            this.btnStartCallback.Size = new System.Drawing.Size(125, 23);
            this.btnStartCallback.TabIndex = 2;
            this.btnStartCallback.Text = "Start Callback";
            this.btnStartCallback.UseVisualStyleBackColor = true;
            this.btnStartCallback.Click += new System.EventHandler(this.btnStartCallback_Click);
            // 
            // txtDataSent
            // 
            this.txtDataSent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtDataSent.Location = new System.Drawing.Point(10, 251);
            this.txtDataSent.Multiline = true;
            this.txtDataSent.Name = "txtDataSent";
            this.txtDataSent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDataSent.Size = new System.Drawing.Size(192, 362);
            this.txtDataSent.TabIndex = 3;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 629);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1014, 22);
            this.statusStrip1.TabIndex = 4;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(51, 17);
            this.toolStripStatusLabel1.Text = "Stopped";
            // 
            // btnStopCallback
            // 
            this.btnStopCallback.Enabled = false;
            this.btnStopCallback.Location = new System.Drawing.Point(7, 87);
            this.btnStopCallback.Name = "btnStopCallback";
            this.btnStopCallback.Size = new System.Drawing.Size(125, 23);
            this.btnStopCallback.TabIndex = 5;
            this.btnStopCallback.Text = "Stop Callback";
            this.btnStopCallback.UseVisualStyleBackColor = true;
            this.btnStopCallback.Click += new System.EventHandler(this.btnStopCallback_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(152, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Devices Found";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 16);
            this.label3.TabIndex = 17;
            this.label3.Text = "Loaded Lever Map = ";
            // 
            // lblLoadedLeverMapName
            // 
            this.lblLoadedLeverMapName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadedLeverMapName.ForeColor = System.Drawing.Color.BlueViolet;
            this.lblLoadedLeverMapName.Location = new System.Drawing.Point(150, 136);
            this.lblLoadedLeverMapName.Name = "lblLoadedLeverMapName";
            this.lblLoadedLeverMapName.Size = new System.Drawing.Size(392, 24);
            this.lblLoadedLeverMapName.TabIndex = 18;
            this.lblLoadedLeverMapName.Text = "None";
            this.lblLoadedLeverMapName.Click += new System.EventHandler(this.lblLoadedLeverMapName_Click);
            // 
            // txtDataReceived
            // 
            this.txtDataReceived.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtDataReceived.Location = new System.Drawing.Point(208, 251);
            this.txtDataReceived.Multiline = true;
            this.txtDataReceived.Name = "txtDataReceived";
            this.txtDataReceived.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDataReceived.Size = new System.Drawing.Size(334, 362);
            this.txtDataReceived.TabIndex = 19;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 230);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Data sent to Railworks";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(205, 230);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(146, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Data received from Railworks";
            // 
            // mnuMainMenu
            // 
            this.mnuMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuSettings,
            this.mnuKeyMaps,
            this.mnuRailworksDataExtractor,
            this.mnuOutputData});
            this.mnuMainMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMainMenu.Name = "mnuMainMenu";
            this.mnuMainMenu.ShowItemToolTips = true;
            this.mnuMainMenu.Size = new System.Drawing.Size(1014, 24);
            this.mnuMainMenu.Stretch = false;
            this.mnuMainMenu.TabIndex = 35;
            this.mnuMainMenu.Text = "mnuMainMenu";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCheckOnlineForUpdates,
            this.toolStripSeparator12,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "File";
            // 
            // mnuCheckOnlineForUpdates
            // 
            this.mnuCheckOnlineForUpdates.Name = "mnuCheckOnlineForUpdates";
            this.mnuCheckOnlineForUpdates.Size = new System.Drawing.Size(170, 22);
            this.mnuCheckOnlineForUpdates.Text = "Check for updates";
            this.mnuCheckOnlineForUpdates.Click += new System.EventHandler(this.mnuCheckOnlineForUpdates_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(167, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(170, 22);
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuSettings
            // 
            this.mnuSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMode,
            this.toolStripSeparator7,
            this.mnuAssignLevers,
            this.mnuCalibrateRaildriver,
            this.mnuUpdateRailworksLocation,
            this.mnuEditControlNames,
            this.mnuEditFolderNames,
            this.toolStripSeparator1,
            this.mnuPlayAlerter,
            this.toolStripSeparator4,
            this.mnuRunOnStartup,
            this.toolStripSeparator5,
            this.mnuAutomatcallyCheckOnlineForUpdates,
            this.mnuResetControls,
            this.toolStripSeparator11,
            this.mnuOverlay});
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Size = new System.Drawing.Size(61, 20);
            this.mnuSettings.Text = "Settings";
            // 
            // mnuMode
            // 
            this.mnuMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuModeStandard,
            this.mnuModeAdvanced});
            this.mnuMode.Name = "mnuMode";
            this.mnuMode.Size = new System.Drawing.Size(285, 22);
            this.mnuMode.Text = "Mode";
            // 
            // mnuModeStandard
            // 
            this.mnuModeStandard.Name = "mnuModeStandard";
            this.mnuModeStandard.Size = new System.Drawing.Size(127, 22);
            this.mnuModeStandard.Text = "Standard";
            this.mnuModeStandard.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuModeAdvanced
            // 
            this.mnuModeAdvanced.Name = "mnuModeAdvanced";
            this.mnuModeAdvanced.Size = new System.Drawing.Size(127, 22);
            this.mnuModeAdvanced.Text = "Advanced";
            this.mnuModeAdvanced.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(282, 6);
            // 
            // mnuAssignLevers
            // 
            this.mnuAssignLevers.Name = "mnuAssignLevers";
            this.mnuAssignLevers.Size = new System.Drawing.Size(285, 22);
            this.mnuAssignLevers.Text = "Assign Levers";
            this.mnuAssignLevers.Click += new System.EventHandler(this.mnuAssignLevers_Click);
            // 
            // mnuCalibrateRaildriver
            // 
            this.mnuCalibrateRaildriver.Name = "mnuCalibrateRaildriver";
            this.mnuCalibrateRaildriver.Size = new System.Drawing.Size(285, 22);
            this.mnuCalibrateRaildriver.Text = "Calibrate Raildriver";
            this.mnuCalibrateRaildriver.Visible = false;
            this.mnuCalibrateRaildriver.Click += new System.EventHandler(this.mnuCalibrateRaildriver_Click);
            // 
            // mnuUpdateRailworksLocation
            // 
            this.mnuUpdateRailworksLocation.Name = "mnuUpdateRailworksLocation";
            this.mnuUpdateRailworksLocation.Size = new System.Drawing.Size(285, 22);
            this.mnuUpdateRailworksLocation.Text = "Update Railworks Location";
            this.mnuUpdateRailworksLocation.Click += new System.EventHandler(this.mnuUpdateRailworksLocation_Click);
            // 
            // mnuEditControlNames
            // 
            this.mnuEditControlNames.Name = "mnuEditControlNames";
            this.mnuEditControlNames.Size = new System.Drawing.Size(285, 22);
            this.mnuEditControlNames.Text = "Edit Control Names";
            this.mnuEditControlNames.Click += new System.EventHandler(this.mnuEditControlNames_Click);
            // 
            // mnuEditFolderNames
            // 
            this.mnuEditFolderNames.Name = "mnuEditFolderNames";
            this.mnuEditFolderNames.Size = new System.Drawing.Size(285, 22);
            this.mnuEditFolderNames.Text = "Edit Folder Names";
            this.mnuEditFolderNames.Click += new System.EventHandler(this.mnuEditFolderNames_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(282, 6);
            // 
            // mnuPlayAlerter
            // 
            this.mnuPlayAlerter.Checked = true;
            this.mnuPlayAlerter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuPlayAlerter.Name = "mnuPlayAlerter";
            this.mnuPlayAlerter.Size = new System.Drawing.Size(285, 22);
            this.mnuPlayAlerter.Text = "Play Alerter";
            this.mnuPlayAlerter.Click += new System.EventHandler(this.mnuPlayAlerter_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(282, 6);
            // 
            // mnuRunOnStartup
            // 
            this.mnuRunOnStartup.CheckOnClick = true;
            this.mnuRunOnStartup.Name = "mnuRunOnStartup";
            this.mnuRunOnStartup.Size = new System.Drawing.Size(285, 22);
            this.mnuRunOnStartup.Text = "Run automatically when Windows starts";
            this.mnuRunOnStartup.CheckedChanged += new System.EventHandler(this.mnuRunOnStartup_CheckedChanged);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(282, 6);
            // 
            // mnuAutomatcallyCheckOnlineForUpdates
            // 
            this.mnuAutomatcallyCheckOnlineForUpdates.CheckOnClick = true;
            this.mnuAutomatcallyCheckOnlineForUpdates.Name = "mnuAutomatcallyCheckOnlineForUpdates";
            this.mnuAutomatcallyCheckOnlineForUpdates.Size = new System.Drawing.Size(285, 22);
            this.mnuAutomatcallyCheckOnlineForUpdates.Text = "Automatically Check For Updates";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(282, 6);
            // 
            // mnuOverlay
            // 
            this.mnuOverlay.Checked = true;
            this.mnuOverlay.CheckOnClick = true;
            this.mnuOverlay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOverlayShowMain,
            this.mnuOverlayShowSteam,
            this.mnuSelectOverlayMonitor});
            this.mnuOverlay.Name = "mnuOverlay";
            this.mnuOverlay.Size = new System.Drawing.Size(285, 22);
            this.mnuOverlay.Text = "Overlay";
            // 
            // mnuOverlayShowMain
            // 
            this.mnuOverlayShowMain.Checked = true;
            this.mnuOverlayShowMain.CheckOnClick = true;
            this.mnuOverlayShowMain.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOverlayShowMainAcceleration,
            this.mnuOverlayShowMainBoiler,
            this.mnuOverlayShowMainBrakes,
            this.mnuOverlayShowMainClock,
            this.mnuOverlayShowMainControls,
            this.mnuOverlayShowMainDistance,
            this.mnuOverlayShowMainGradient,
            this.mnuOverlayShowMainIndicators,
            this.mnuOverlayShowMainSpeed,
            this.mnuOverlayShowMainNextSpeedLimit,
            this.mnuOverlayShowMainWarnings});
            this.mnuOverlayShowMain.Name = "mnuOverlayShowMain";
            this.mnuOverlayShowMain.Size = new System.Drawing.Size(194, 22);
            this.mnuOverlayShowMain.Text = "Main";
            this.mnuOverlayShowMain.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainAcceleration
            // 
            this.mnuOverlayShowMainAcceleration.Checked = true;
            this.mnuOverlayShowMainAcceleration.CheckOnClick = true;
            this.mnuOverlayShowMainAcceleration.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainAcceleration.Name = "mnuOverlayShowMainAcceleration";
            this.mnuOverlayShowMainAcceleration.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainAcceleration.Text = "Acceleration";
            this.mnuOverlayShowMainAcceleration.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainBoiler
            // 
            this.mnuOverlayShowMainBoiler.Checked = true;
            this.mnuOverlayShowMainBoiler.CheckOnClick = true;
            this.mnuOverlayShowMainBoiler.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainBoiler.Name = "mnuOverlayShowMainBoiler";
            this.mnuOverlayShowMainBoiler.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainBoiler.Text = "Boiler";
            this.mnuOverlayShowMainBoiler.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainBrakes
            // 
            this.mnuOverlayShowMainBrakes.Checked = true;
            this.mnuOverlayShowMainBrakes.CheckOnClick = true;
            this.mnuOverlayShowMainBrakes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainBrakes.Name = "mnuOverlayShowMainBrakes";
            this.mnuOverlayShowMainBrakes.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainBrakes.Text = "Brakes";
            this.mnuOverlayShowMainBrakes.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainClock
            // 
            this.mnuOverlayShowMainClock.Checked = true;
            this.mnuOverlayShowMainClock.CheckOnClick = true;
            this.mnuOverlayShowMainClock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainClock.Name = "mnuOverlayShowMainClock";
            this.mnuOverlayShowMainClock.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainClock.Text = "Clock";
            this.mnuOverlayShowMainClock.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainControls
            // 
            this.mnuOverlayShowMainControls.Checked = true;
            this.mnuOverlayShowMainControls.CheckOnClick = true;
            this.mnuOverlayShowMainControls.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainControls.Name = "mnuOverlayShowMainControls";
            this.mnuOverlayShowMainControls.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainControls.Text = "Controls";
            this.mnuOverlayShowMainControls.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainDistance
            // 
            this.mnuOverlayShowMainDistance.Checked = true;
            this.mnuOverlayShowMainDistance.CheckOnClick = true;
            this.mnuOverlayShowMainDistance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainDistance.Name = "mnuOverlayShowMainDistance";
            this.mnuOverlayShowMainDistance.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainDistance.Text = "Distance";
            this.mnuOverlayShowMainDistance.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainGradient
            // 
            this.mnuOverlayShowMainGradient.Checked = true;
            this.mnuOverlayShowMainGradient.CheckOnClick = true;
            this.mnuOverlayShowMainGradient.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainGradient.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuShowGradientUKStyle});
            this.mnuOverlayShowMainGradient.Name = "mnuOverlayShowMainGradient";
            this.mnuOverlayShowMainGradient.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainGradient.Text = "Gradient";
            this.mnuOverlayShowMainGradient.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuShowGradientUKStyle
            // 
            this.mnuShowGradientUKStyle.Name = "mnuShowGradientUKStyle";
            this.mnuShowGradientUKStyle.Size = new System.Drawing.Size(176, 22);
            this.mnuShowGradientUKStyle.Text = "Display UK Style 1:3";
            this.mnuShowGradientUKStyle.Click += new System.EventHandler(this.mnuShowGradientUKStyle_Click);
            // 
            // mnuOverlayShowMainIndicators
            // 
            this.mnuOverlayShowMainIndicators.Checked = true;
            this.mnuOverlayShowMainIndicators.CheckOnClick = true;
            this.mnuOverlayShowMainIndicators.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainIndicators.Name = "mnuOverlayShowMainIndicators";
            this.mnuOverlayShowMainIndicators.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainIndicators.Text = "Indicators";
            this.mnuOverlayShowMainIndicators.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainSpeed
            // 
            this.mnuOverlayShowMainSpeed.Checked = true;
            this.mnuOverlayShowMainSpeed.CheckOnClick = true;
            this.mnuOverlayShowMainSpeed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainSpeed.Name = "mnuOverlayShowMainSpeed";
            this.mnuOverlayShowMainSpeed.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainSpeed.Text = "Speed";
            this.mnuOverlayShowMainSpeed.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainNextSpeedLimit
            // 
            this.mnuOverlayShowMainNextSpeedLimit.Checked = true;
            this.mnuOverlayShowMainNextSpeedLimit.CheckOnClick = true;
            this.mnuOverlayShowMainNextSpeedLimit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainNextSpeedLimit.Name = "mnuOverlayShowMainNextSpeedLimit";
            this.mnuOverlayShowMainNextSpeedLimit.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainNextSpeedLimit.Text = "Speed Limit";
            this.mnuOverlayShowMainNextSpeedLimit.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainWarnings
            // 
            this.mnuOverlayShowMainWarnings.Checked = true;
            this.mnuOverlayShowMainWarnings.CheckOnClick = true;
            this.mnuOverlayShowMainWarnings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainWarnings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOverlayShowMainWarningAlarms,
            this.mnuOverlayShowMainWarningDoors,
            this.mnuOverlayShowMainWarningEmergencyBrake,
            this.mnuOverlayShowMainWarningHandbrake,
            this.mnuOverlayShowMainWarningSpeedLimitAhead});
            this.mnuOverlayShowMainWarnings.Name = "mnuOverlayShowMainWarnings";
            this.mnuOverlayShowMainWarnings.Size = new System.Drawing.Size(140, 22);
            this.mnuOverlayShowMainWarnings.Text = "Warnings";
            this.mnuOverlayShowMainWarnings.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainWarningAlarms
            // 
            this.mnuOverlayShowMainWarningAlarms.Checked = true;
            this.mnuOverlayShowMainWarningAlarms.CheckOnClick = true;
            this.mnuOverlayShowMainWarningAlarms.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainWarningAlarms.Name = "mnuOverlayShowMainWarningAlarms";
            this.mnuOverlayShowMainWarningAlarms.Size = new System.Drawing.Size(208, 22);
            this.mnuOverlayShowMainWarningAlarms.Text = "Alarms";
            this.mnuOverlayShowMainWarningAlarms.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainWarningDoors
            // 
            this.mnuOverlayShowMainWarningDoors.Checked = true;
            this.mnuOverlayShowMainWarningDoors.CheckOnClick = true;
            this.mnuOverlayShowMainWarningDoors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainWarningDoors.Name = "mnuOverlayShowMainWarningDoors";
            this.mnuOverlayShowMainWarningDoors.Size = new System.Drawing.Size(208, 22);
            this.mnuOverlayShowMainWarningDoors.Text = "Doors";
            this.mnuOverlayShowMainWarningDoors.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainWarningEmergencyBrake
            // 
            this.mnuOverlayShowMainWarningEmergencyBrake.Checked = true;
            this.mnuOverlayShowMainWarningEmergencyBrake.CheckOnClick = true;
            this.mnuOverlayShowMainWarningEmergencyBrake.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainWarningEmergencyBrake.Name = "mnuOverlayShowMainWarningEmergencyBrake";
            this.mnuOverlayShowMainWarningEmergencyBrake.Size = new System.Drawing.Size(208, 22);
            this.mnuOverlayShowMainWarningEmergencyBrake.Text = "Emergency Brake";
            this.mnuOverlayShowMainWarningEmergencyBrake.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainWarningHandbrake
            // 
            this.mnuOverlayShowMainWarningHandbrake.Checked = true;
            this.mnuOverlayShowMainWarningHandbrake.CheckOnClick = true;
            this.mnuOverlayShowMainWarningHandbrake.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowMainWarningHandbrake.Name = "mnuOverlayShowMainWarningHandbrake";
            this.mnuOverlayShowMainWarningHandbrake.Size = new System.Drawing.Size(208, 22);
            this.mnuOverlayShowMainWarningHandbrake.Text = "Handbrake";
            this.mnuOverlayShowMainWarningHandbrake.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowMainWarningSpeedLimitAhead
            // 
            this.mnuOverlayShowMainWarningSpeedLimitAhead.CheckOnClick = true;
            this.mnuOverlayShowMainWarningSpeedLimitAhead.Name = "mnuOverlayShowMainWarningSpeedLimitAhead";
            this.mnuOverlayShowMainWarningSpeedLimitAhead.Size = new System.Drawing.Size(208, 22);
            this.mnuOverlayShowMainWarningSpeedLimitAhead.Text = "Approaching Speed Limit";
            this.mnuOverlayShowMainWarningSpeedLimitAhead.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteam
            // 
            this.mnuOverlayShowSteam.Checked = true;
            this.mnuOverlayShowSteam.CheckOnClick = true;
            this.mnuOverlayShowSteam.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteam.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOverlayShowSteamDriverPrimary,
            this.mnuOverlayShowSteamDriverSecondary,
            this.mnuOverlayShowSteamFiremanPrimary,
            this.mnuOverlayShowSteamFire,
            this.mnuOverlayShowSteamFireIndicators,
            this.mnuOverlayShowSteamFireControls,
            this.mnuOverlayShowSteamSteamSafety,
            this.mnuOverlayShowSteamWater,
            this.mnuOverlayShowSteamWaterControls,
            this.mnuOverlayShowSteamWaterIndicators});
            this.mnuOverlayShowSteam.Name = "mnuOverlayShowSteam";
            this.mnuOverlayShowSteam.Size = new System.Drawing.Size(194, 22);
            this.mnuOverlayShowSteam.Text = "Steam";
            this.mnuOverlayShowSteam.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamDriverPrimary
            // 
            this.mnuOverlayShowSteamDriverPrimary.Checked = true;
            this.mnuOverlayShowSteamDriverPrimary.CheckOnClick = true;
            this.mnuOverlayShowSteamDriverPrimary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamDriverPrimary.Name = "mnuOverlayShowSteamDriverPrimary";
            this.mnuOverlayShowSteamDriverPrimary.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamDriverPrimary.Text = "Driver - Primary";
            this.mnuOverlayShowSteamDriverPrimary.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamDriverSecondary
            // 
            this.mnuOverlayShowSteamDriverSecondary.Checked = true;
            this.mnuOverlayShowSteamDriverSecondary.CheckOnClick = true;
            this.mnuOverlayShowSteamDriverSecondary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamDriverSecondary.Name = "mnuOverlayShowSteamDriverSecondary";
            this.mnuOverlayShowSteamDriverSecondary.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamDriverSecondary.Text = "Driver - Secondary";
            this.mnuOverlayShowSteamDriverSecondary.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamFiremanPrimary
            // 
            this.mnuOverlayShowSteamFiremanPrimary.Checked = true;
            this.mnuOverlayShowSteamFiremanPrimary.CheckOnClick = true;
            this.mnuOverlayShowSteamFiremanPrimary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamFiremanPrimary.Name = "mnuOverlayShowSteamFiremanPrimary";
            this.mnuOverlayShowSteamFiremanPrimary.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamFiremanPrimary.Text = "Fireman";
            this.mnuOverlayShowSteamFiremanPrimary.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamFire
            // 
            this.mnuOverlayShowSteamFire.Checked = true;
            this.mnuOverlayShowSteamFire.CheckOnClick = true;
            this.mnuOverlayShowSteamFire.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamFire.Name = "mnuOverlayShowSteamFire";
            this.mnuOverlayShowSteamFire.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamFire.Text = "Fire";
            this.mnuOverlayShowSteamFire.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamFireIndicators
            // 
            this.mnuOverlayShowSteamFireIndicators.Checked = true;
            this.mnuOverlayShowSteamFireIndicators.CheckOnClick = true;
            this.mnuOverlayShowSteamFireIndicators.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamFireIndicators.Name = "mnuOverlayShowSteamFireIndicators";
            this.mnuOverlayShowSteamFireIndicators.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamFireIndicators.Text = "Fire Indicators";
            this.mnuOverlayShowSteamFireIndicators.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamFireControls
            // 
            this.mnuOverlayShowSteamFireControls.Checked = true;
            this.mnuOverlayShowSteamFireControls.CheckOnClick = true;
            this.mnuOverlayShowSteamFireControls.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamFireControls.Name = "mnuOverlayShowSteamFireControls";
            this.mnuOverlayShowSteamFireControls.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamFireControls.Text = "Fire Controls";
            this.mnuOverlayShowSteamFireControls.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamSteamSafety
            // 
            this.mnuOverlayShowSteamSteamSafety.Checked = true;
            this.mnuOverlayShowSteamSteamSafety.CheckOnClick = true;
            this.mnuOverlayShowSteamSteamSafety.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamSteamSafety.Name = "mnuOverlayShowSteamSteamSafety";
            this.mnuOverlayShowSteamSteamSafety.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamSteamSafety.Text = "Steam Safety";
            this.mnuOverlayShowSteamSteamSafety.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamWater
            // 
            this.mnuOverlayShowSteamWater.Checked = true;
            this.mnuOverlayShowSteamWater.CheckOnClick = true;
            this.mnuOverlayShowSteamWater.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamWater.Name = "mnuOverlayShowSteamWater";
            this.mnuOverlayShowSteamWater.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamWater.Text = "Water";
            this.mnuOverlayShowSteamWater.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamWaterControls
            // 
            this.mnuOverlayShowSteamWaterControls.Checked = true;
            this.mnuOverlayShowSteamWaterControls.CheckOnClick = true;
            this.mnuOverlayShowSteamWaterControls.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamWaterControls.Name = "mnuOverlayShowSteamWaterControls";
            this.mnuOverlayShowSteamWaterControls.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamWaterControls.Text = "Water Controls";
            this.mnuOverlayShowSteamWaterControls.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuOverlayShowSteamWaterIndicators
            // 
            this.mnuOverlayShowSteamWaterIndicators.Checked = true;
            this.mnuOverlayShowSteamWaterIndicators.CheckOnClick = true;
            this.mnuOverlayShowSteamWaterIndicators.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuOverlayShowSteamWaterIndicators.Name = "mnuOverlayShowSteamWaterIndicators";
            this.mnuOverlayShowSteamWaterIndicators.Size = new System.Drawing.Size(171, 22);
            this.mnuOverlayShowSteamWaterIndicators.Text = "Water Indicators";
            this.mnuOverlayShowSteamWaterIndicators.Click += new System.EventHandler(this.handleOverlayMenuCheck);
            // 
            // mnuSelectOverlayMonitor
            // 
            this.mnuSelectOverlayMonitor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cboSelectedMonitor});
            this.mnuSelectOverlayMonitor.Name = "mnuSelectOverlayMonitor";
            this.mnuSelectOverlayMonitor.Size = new System.Drawing.Size(194, 22);
            this.mnuSelectOverlayMonitor.Text = "Select Overlay Monitor";
            this.mnuSelectOverlayMonitor.Visible = false;
            // 
            // cboSelectedMonitor
            // 
            this.cboSelectedMonitor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSelectedMonitor.Name = "cboSelectedMonitor";
            this.cboSelectedMonitor.Size = new System.Drawing.Size(121, 23);
            this.cboSelectedMonitor.SelectedIndexChanged += new System.EventHandler(this.cboSelectedMonitor_SelectedIndexChanged);
            // 
            // mnuKeyMaps
            // 
            this.mnuKeyMaps.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuButtonMap,
            this.mnuLeverMap});
            this.mnuKeyMaps.Name = "mnuKeyMaps";
            this.mnuKeyMaps.Size = new System.Drawing.Size(67, 20);
            this.mnuKeyMaps.Text = "KeyMaps";
            // 
            // mnuButtonMap
            // 
            this.mnuButtonMap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditButtonMap,
            this.mnuCopyButtonMap,
            this.mnuNewButtonMap,
            this.mnuLoadButtonMap,
            this.toolStripSeparator6,
            this.mnuAssignToLocos,
            this.toolStripSeparator10,
            this.mnuDefaultKeyboardDelay});
            this.mnuButtonMap.Name = "mnuButtonMap";
            this.mnuButtonMap.Size = new System.Drawing.Size(180, 22);
            this.mnuButtonMap.Text = "Button Map";
            this.mnuButtonMap.DropDownOpened += new System.EventHandler(this.mnuButtonMap_DropDownOpened);
            // 
            // mnuEditButtonMap
            // 
            this.mnuEditButtonMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuEditButtonMap.Name = "mnuEditButtonMap";
            this.mnuEditButtonMap.Size = new System.Drawing.Size(197, 22);
            this.mnuEditButtonMap.Text = "Edit Button Map";
            this.mnuEditButtonMap.Click += new System.EventHandler(this.mnuEditButtonMap_Click);
            // 
            // mnuCopyButtonMap
            // 
            this.mnuCopyButtonMap.Name = "mnuCopyButtonMap";
            this.mnuCopyButtonMap.Size = new System.Drawing.Size(197, 22);
            this.mnuCopyButtonMap.Text = "Copy Button Map";
            this.mnuCopyButtonMap.Click += new System.EventHandler(this.mnuCopyButtonMap_Click);
            // 
            // mnuNewButtonMap
            // 
            this.mnuNewButtonMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuNewButtonMap.Name = "mnuNewButtonMap";
            this.mnuNewButtonMap.Size = new System.Drawing.Size(197, 22);
            this.mnuNewButtonMap.Text = "New Button Map";
            this.mnuNewButtonMap.Click += new System.EventHandler(this.mnuNewButtonMap_Click);
            // 
            // mnuLoadButtonMap
            // 
            this.mnuLoadButtonMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuLoadButtonMap.Name = "mnuLoadButtonMap";
            this.mnuLoadButtonMap.Size = new System.Drawing.Size(197, 22);
            this.mnuLoadButtonMap.Text = "Load Button Map";
            this.mnuLoadButtonMap.Click += new System.EventHandler(this.mnuLoadButtonMap_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(194, 6);
            // 
            // mnuAssignToLocos
            // 
            this.mnuAssignToLocos.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuAssignToLocos.Name = "mnuAssignToLocos";
            this.mnuAssignToLocos.Size = new System.Drawing.Size(197, 22);
            this.mnuAssignToLocos.Text = "Assign to Loco\'s";
            this.mnuAssignToLocos.Click += new System.EventHandler(this.mnuAssignToLocos_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(194, 6);
            // 
            // mnuDefaultKeyboardDelay
            // 
            this.mnuDefaultKeyboardDelay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDelay_ms});
            this.mnuDefaultKeyboardDelay.Name = "mnuDefaultKeyboardDelay";
            this.mnuDefaultKeyboardDelay.Size = new System.Drawing.Size(197, 22);
            this.mnuDefaultKeyboardDelay.Text = "Default Keyboard Delay";
            this.mnuDefaultKeyboardDelay.MouseEnter += new System.EventHandler(this.MnuDefaultKeyboardDelay_MouseEnter);
            // 
            // mnuDelay_ms
            // 
            this.mnuDelay_ms.Items.AddRange(new object[] {
            "5",
            "10",
            "15",
            "20",
            "25",
            "30",
            "35",
            "40",
            "45",
            "50"});
            this.mnuDelay_ms.Name = "mnuDelay_ms";
            this.mnuDelay_ms.Size = new System.Drawing.Size(121, 23);
            this.mnuDelay_ms.SelectedIndexChanged += new System.EventHandler(this.MnuDelay_ms_SelectedIndexChanged);
            // 
            // mnuLeverMap
            // 
            this.mnuLeverMap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditLeverMap,
            this.mnuLoadLeverMap});
            this.mnuLeverMap.Name = "mnuLeverMap";
            this.mnuLeverMap.Size = new System.Drawing.Size(180, 22);
            this.mnuLeverMap.Text = "Lever Map";
            this.mnuLeverMap.DropDownOpened += new System.EventHandler(this.mnuLeverMap_DropDownOpened);
            // 
            // mnuEditLeverMap
            // 
            this.mnuEditLeverMap.Name = "mnuEditLeverMap";
            this.mnuEditLeverMap.Size = new System.Drawing.Size(158, 22);
            this.mnuEditLeverMap.Text = "Edit Lever Map";
            this.mnuEditLeverMap.Click += new System.EventHandler(this.mnuEditLeverMap_Click);
            // 
            // mnuLoadLeverMap
            // 
            this.mnuLoadLeverMap.Name = "mnuLoadLeverMap";
            this.mnuLoadLeverMap.Size = new System.Drawing.Size(158, 22);
            this.mnuLoadLeverMap.Text = "Load Lever Map";
            this.mnuLoadLeverMap.Click += new System.EventHandler(this.mnuLoadLeverMap_Click);
            // 
            // mnuRailworksDataExtractor
            // 
            this.mnuRailworksDataExtractor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExtractAll,
            this.mnuExtractSingleFolder,
            this.toolStripSeparator2,
            this.mnuUndoAllFiles,
            this.mnuUndoSingleFolder,
            this.toolStripSeparator3});
            this.mnuRailworksDataExtractor.Name = "mnuRailworksDataExtractor";
            this.mnuRailworksDataExtractor.Size = new System.Drawing.Size(146, 20);
            this.mnuRailworksDataExtractor.Text = "Railworks Data Extractor";
            // 
            // mnuExtractAll
            // 
            this.mnuExtractAll.Name = "mnuExtractAll";
            this.mnuExtractAll.Size = new System.Drawing.Size(181, 22);
            this.mnuExtractAll.Text = "Extract All Files";
            this.mnuExtractAll.Click += new System.EventHandler(this.mnuExtractAll_Click);
            // 
            // mnuExtractSingleFolder
            // 
            this.mnuExtractSingleFolder.Name = "mnuExtractSingleFolder";
            this.mnuExtractSingleFolder.Size = new System.Drawing.Size(181, 22);
            this.mnuExtractSingleFolder.Text = "Extract Single Folder";
            this.mnuExtractSingleFolder.Click += new System.EventHandler(this.mnuExtractSingleFolder_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // mnuUndoAllFiles
            // 
            this.mnuUndoAllFiles.Name = "mnuUndoAllFiles";
            this.mnuUndoAllFiles.Size = new System.Drawing.Size(181, 22);
            this.mnuUndoAllFiles.Text = "Undo All Files";
            this.mnuUndoAllFiles.Click += new System.EventHandler(this.mnuUndoAllFiles_Click);
            // 
            // mnuUndoSingleFolder
            // 
            this.mnuUndoSingleFolder.Name = "mnuUndoSingleFolder";
            this.mnuUndoSingleFolder.Size = new System.Drawing.Size(181, 22);
            this.mnuUndoSingleFolder.Text = "Undo Single Folder";
            this.mnuUndoSingleFolder.Click += new System.EventHandler(this.mnuUndoSingleFolder_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(178, 6);
            // 
            // mnuOutputData
            // 
            this.mnuOutputData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuEnabled,
            this.MnuUpdateSerialData});
            this.mnuOutputData.Name = "mnuOutputData";
            this.mnuOutputData.Size = new System.Drawing.Size(84, 20);
            this.mnuOutputData.Text = "Output Data";
            this.mnuOutputData.Visible = false;
            // 
            // MnuEnabled
            // 
            this.MnuEnabled.CheckOnClick = true;
            this.MnuEnabled.Name = "MnuEnabled";
            this.MnuEnabled.Size = new System.Drawing.Size(170, 22);
            this.MnuEnabled.Text = "Enabled";
            this.MnuEnabled.CheckedChanged += new System.EventHandler(this.MnuEnabled_CheckedChanged);
            // 
            // MnuUpdateSerialData
            // 
            this.MnuUpdateSerialData.Name = "MnuUpdateSerialData";
            this.MnuUpdateSerialData.Size = new System.Drawing.Size(170, 22);
            this.MnuUpdateSerialData.Text = "Update Serial Data";
            this.MnuUpdateSerialData.Visible = false;
            this.MnuUpdateSerialData.Click += new System.EventHandler(this.MnuUpdateSerialData_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.AutoScroll = true;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.dgvLeverAssignment);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Location = new System.Drawing.Point(555, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(447, 578);
            this.panel1.TabIndex = 36;
            // 
            // dgvLeverAssignment
            // 
            this.dgvLeverAssignment.AllowUserToAddRows = false;
            this.dgvLeverAssignment.AllowUserToDeleteRows = false;
            this.dgvLeverAssignment.AllowUserToResizeColumns = false;
            this.dgvLeverAssignment.AllowUserToResizeRows = false;
            this.dgvLeverAssignment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvLeverAssignment.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvLeverAssignment.CausesValidation = false;
            this.dgvLeverAssignment.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvLeverAssignment.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLeverAssignment.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CabLever,
            this.AssignedTo});
            this.dgvLeverAssignment.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvLeverAssignment.Location = new System.Drawing.Point(17, 24);
            this.dgvLeverAssignment.MultiSelect = false;
            this.dgvLeverAssignment.Name = "dgvLeverAssignment";
            this.dgvLeverAssignment.ReadOnly = true;
            this.dgvLeverAssignment.RowHeadersVisible = false;
            this.dgvLeverAssignment.ShowCellErrors = false;
            this.dgvLeverAssignment.ShowCellToolTips = false;
            this.dgvLeverAssignment.ShowEditingIcon = false;
            this.dgvLeverAssignment.ShowRowErrors = false;
            this.dgvLeverAssignment.Size = new System.Drawing.Size(415, 537);
            this.dgvLeverAssignment.TabIndex = 34;
            this.dgvLeverAssignment.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvLeverAssignment_MouseDown);
            // 
            // CabLever
            // 
            this.CabLever.HeaderText = "Cab Lever";
            this.CabLever.Name = "CabLever";
            this.CabLever.ReadOnly = true;
            this.CabLever.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.CabLever.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.CabLever.Width = 81;
            // 
            // AssignedTo
            // 
            this.AssignedTo.HeaderText = "Assigned To";
            this.AssignedTo.MinimumWidth = 275;
            this.AssignedTo.Name = "AssignedTo";
            this.AssignedTo.ReadOnly = true;
            this.AssignedTo.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.AssignedTo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.AssignedTo.Width = 275;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(168, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(223, 13);
            this.label9.TabIndex = 33;
            this.label9.Text = "Assigned To (Controller Name. Axis. Direction)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(25, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0, 13);
            this.label6.TabIndex = 32;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(12, 186);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(96, 16);
            this.label11.TabIndex = 37;
            this.label11.Text = "Current Loco = ";
            // 
            // lblCurrentLoco
            // 
            this.lblCurrentLoco.BackColor = System.Drawing.SystemColors.Control;
            this.lblCurrentLoco.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblCurrentLoco.ForeColor = System.Drawing.Color.BlueViolet;
            this.lblCurrentLoco.Location = new System.Drawing.Point(117, 186);
            this.lblCurrentLoco.MinimumSize = new System.Drawing.Size(430, 22);
            this.lblCurrentLoco.Multiline = true;
            this.lblCurrentLoco.Name = "lblCurrentLoco";
            this.lblCurrentLoco.Size = new System.Drawing.Size(430, 39);
            this.lblCurrentLoco.TabIndex = 38;
            this.lblCurrentLoco.Text = "None";
            this.lblCurrentLoco.MouseHover += new System.EventHandler(this.lblCurrentLoco_MouseHover);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(12, 162);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(138, 16);
            this.label16.TabIndex = 39;
            this.label16.Text = "Loaded Button Map = ";
            // 
            // lblLoadedButtonMapName
            // 
            this.lblLoadedButtonMapName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadedButtonMapName.ForeColor = System.Drawing.Color.BlueViolet;
            this.lblLoadedButtonMapName.Location = new System.Drawing.Point(155, 162);
            this.lblLoadedButtonMapName.Name = "lblLoadedButtonMapName";
            this.lblLoadedButtonMapName.Size = new System.Drawing.Size(392, 24);
            this.lblLoadedButtonMapName.TabIndex = 40;
            this.lblLoadedButtonMapName.Click += new System.EventHandler(this.lblLoadedButtonMapName_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 0;
            this.toolTip1.ReshowDelay = 0;
            // 
            // overlayTimer
            // 
            this.overlayTimer.Interval = 1100;
            this.overlayTimer.Tick += new System.EventHandler(this.overlayTimer_Tick);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(314, 44);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(145, 32);
            this.label13.TabIndex = 41;
            this.label13.Text = "Raildriver Sensitivity\r\nHigher = less sensitive.";
            // 
            // numRaildriverSensitivity
            // 
            this.numRaildriverSensitivity.Location = new System.Drawing.Point(502, 54);
            this.numRaildriverSensitivity.Name = "numRaildriverSensitivity";
            this.numRaildriverSensitivity.Size = new System.Drawing.Size(40, 20);
            this.numRaildriverSensitivity.TabIndex = 42;
            // 
            // contextMenuStripMinimized
            // 
            this.contextMenuStripMinimized.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMinimizeStartCallback,
            this.mnuMinimizeStopCallback,
            this.mnuMinimizeRestore,
            this.mnuMinimizeExit});
            this.contextMenuStripMinimized.Name = "contextMenuStripMinimized";
            this.contextMenuStripMinimized.Size = new System.Drawing.Size(114, 92);
            // 
            // mnuMinimizeStartCallback
            // 
            this.mnuMinimizeStartCallback.Name = "mnuMinimizeStartCallback";
            this.mnuMinimizeStartCallback.Size = new System.Drawing.Size(113, 22);
            this.mnuMinimizeStartCallback.Text = "Start Callback";
            this.mnuMinimizeStartCallback.Click += new System.EventHandler(this.mnuMinimizeStartCallback_Click);
            // 
            // mnuMinimizeStopCallback
            // 
            this.mnuMinimizeStopCallback.Name = "mnuMinimizeStopCallback";
            this.mnuMinimizeStopCallback.Size = new System.Drawing.Size(113, 22);
            this.mnuMinimizeStopCallback.Text = "Stop Callback";
            this.mnuMinimizeStopCallback.Click += new System.EventHandler(this.mnuMinimizeStopCallback_Click);
            // 
            // mnuMinimizeRestore
            // 
            this.mnuMinimizeRestore.Name = "mnuMinimizeRestore";
            this.mnuMinimizeRestore.Size = new System.Drawing.Size(113, 22);
            this.mnuMinimizeRestore.Text = "Restore";
            this.mnuMinimizeRestore.Click += new System.EventHandler(this.mnuMinimizeRestore_Click);
            // 
            // mnuMinimizeExit
            // 
            this.mnuMinimizeExit.Name = "mnuMinimizeExit";
            this.mnuMinimizeExit.Size = new System.Drawing.Size(113, 22);
            this.mnuMinimizeExit.Text = "Exit";
            this.mnuMinimizeExit.Click += new System.EventHandler(this.mnuMinimizeExit_Click);
            // 
            // chkShowHideLevers
            // 
            this.chkShowHideLevers.AutoSize = true;
            this.chkShowHideLevers.Checked = true;
            this.chkShowHideLevers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowHideLevers.Location = new System.Drawing.Point(317, 91);
            this.chkShowHideLevers.Name = "chkShowHideLevers";
            this.chkShowHideLevers.Size = new System.Drawing.Size(140, 17);
            this.chkShowHideLevers.TabIndex = 43;
            this.chkShowHideLevers.Text = "Show Lever Assignment";
            this.chkShowHideLevers.UseVisualStyleBackColor = true;
            this.chkShowHideLevers.CheckedChanged += new System.EventHandler(this.chkShowHideLevers_CheckedChanged);
            // 
            // mnuLeverRightClick
            // 
            this.mnuLeverRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAssignLever,
            this.mnuEditLeverNames,
            this.toolStripSeparator9,
            this.mnuCancel});
            this.mnuLeverRightClick.Name = "mnuLeverRightClick";
            this.mnuLeverRightClick.Size = new System.Drawing.Size(166, 76);
            // 
            // mnuAssignLever
            // 
            this.mnuAssignLever.Name = "mnuAssignLever";
            this.mnuAssignLever.Size = new System.Drawing.Size(165, 22);
            this.mnuAssignLever.Text = "Assign Levers";
            this.mnuAssignLever.Click += new System.EventHandler(this.mnuAssignLever_Click);
            // 
            // mnuEditLeverNames
            // 
            this.mnuEditLeverNames.Name = "mnuEditLeverNames";
            this.mnuEditLeverNames.Size = new System.Drawing.Size(165, 22);
            this.mnuEditLeverNames.Text = "Edit Lever Names";
            this.mnuEditLeverNames.Click += new System.EventHandler(this.mnuEditLeverNames_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(162, 6);
            // 
            // mnuCancel
            // 
            this.mnuCancel.Name = "mnuCancel";
            this.mnuCancel.Size = new System.Drawing.Size(165, 22);
            this.mnuCancel.Text = "Cancel";
            this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
            // 
            // cmsLeverMap
            // 
            this.cmsLeverMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsEditLeverMap,
            this.cmsLoadLeverMap});
            this.cmsLeverMap.Name = "cmsLeverMap";
            this.cmsLeverMap.Size = new System.Drawing.Size(159, 48);
            // 
            // cmsEditLeverMap
            // 
            this.cmsEditLeverMap.Name = "cmsEditLeverMap";
            this.cmsEditLeverMap.Size = new System.Drawing.Size(158, 22);
            this.cmsEditLeverMap.Text = "Edit Lever Map";
            this.cmsEditLeverMap.Click += new System.EventHandler(this.cmsEditLeverMap_Click);
            // 
            // cmsLoadLeverMap
            // 
            this.cmsLoadLeverMap.Name = "cmsLoadLeverMap";
            this.cmsLoadLeverMap.Size = new System.Drawing.Size(158, 22);
            this.cmsLoadLeverMap.Text = "Load Lever Map";
            this.cmsLoadLeverMap.Click += new System.EventHandler(this.cmsLoadLeverMap_Click);
            // 
            // cmsButtonMap
            // 
            this.cmsButtonMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsEditButtonMap,
            this.cmsNewButtonMap,
            this.cmsLoadButtonMap,
            this.toolStripSeparator8,
            this.cmsAssignToLocos});
            this.cmsButtonMap.Name = "cmsButtonMap";
            this.cmsButtonMap.Size = new System.Drawing.Size(167, 98);
            // 
            // cmsEditButtonMap
            // 
            this.cmsEditButtonMap.Name = "cmsEditButtonMap";
            this.cmsEditButtonMap.Size = new System.Drawing.Size(166, 22);
            this.cmsEditButtonMap.Text = "Edit Button Map";
            this.cmsEditButtonMap.Click += new System.EventHandler(this.cmsEditButtonMap_Click);
            // 
            // cmsNewButtonMap
            // 
            this.cmsNewButtonMap.Name = "cmsNewButtonMap";
            this.cmsNewButtonMap.Size = new System.Drawing.Size(166, 22);
            this.cmsNewButtonMap.Text = "New Button Map";
            this.cmsNewButtonMap.Click += new System.EventHandler(this.cmsNewButtonMap_Click);
            // 
            // cmsLoadButtonMap
            // 
            this.cmsLoadButtonMap.Name = "cmsLoadButtonMap";
            this.cmsLoadButtonMap.Size = new System.Drawing.Size(166, 22);
            this.cmsLoadButtonMap.Text = "Load Button Map";
            this.cmsLoadButtonMap.Click += new System.EventHandler(this.cmsLoadButtonMap_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(163, 6);
            // 
            // cmsAssignToLocos
            // 
            this.cmsAssignToLocos.Name = "cmsAssignToLocos";
            this.cmsAssignToLocos.Size = new System.Drawing.Size(166, 22);
            this.cmsAssignToLocos.Text = "Assign To Loco\'s";
            this.cmsAssignToLocos.Click += new System.EventHandler(this.cmsAssignToLocos_Click);
            // 
            // myNotifyIcon
            // 
            this.myNotifyIcon.ContextMenuStrip = this.contextMenuStripMinimized;
            this.myNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("myNotifyIcon.Icon")));
            this.myNotifyIcon.Text = "TS2017 Raildriver & Joystick Interface";
            this.myNotifyIcon.Visible = true;
            this.myNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.myNotifyIcon_Click);
            // 
            // TSHasFocusTimer
            // 
            this.TSHasFocusTimer.Interval = 25;
            this.TSHasFocusTimer.Tick += new System.EventHandler(this.TSHasFocusTimer_Tick);
            // 
            // mnuResetControls
            // 
            this.mnuResetControls.CheckOnClick = true;
            this.mnuResetControls.Name = "mnuResetControls";
            this.mnuResetControls.Size = new System.Drawing.Size(285, 22);
            this.mnuResetControls.Text = "Reset controls on scenario start";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 651);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkShowHideLevers);
            this.Controls.Add(this.numRaildriverSensitivity);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.lblLoadedButtonMapName);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtDataReceived);
            this.Controls.Add(this.lblLoadedLeverMapName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnStopCallback);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mnuMainMenu);
            this.Controls.Add(this.txtDataSent);
            this.Controls.Add(this.btnStartCallback);
            this.Controls.Add(this.cboDevices);
            this.Controls.Add(this.lblCurrentLoco);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1030, 5000);
            this.MinimumSize = new System.Drawing.Size(570, 325);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mnuMainMenu.ResumeLayout(false);
            this.mnuMainMenu.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLeverAssignment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRaildriverSensitivity)).EndInit();
            this.contextMenuStripMinimized.ResumeLayout(false);
            this.mnuLeverRightClick.ResumeLayout(false);
            this.cmsLeverMap.ResumeLayout(false);
            this.cmsButtonMap.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
