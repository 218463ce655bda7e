/*
 * Links game controls to serial ports and holds the latest values read from the game. ClsOutput
 * makes one SerialData row for each control in Form1.controlNames. It then reads
 * KeyMaps\Ports\AssignedPorts.txt to set the baud rate, attach port strings to matching rows and
 * list the named ports; SaveSetting writes the same format back. The constructor's order matters:
 * port names are read first, rows are built next, and only then can LoadSettings match saved lines
 * to rows. clsOverlayData is a plain holder for readings, units, alarm flags and display texts,
 * with most numbers starting at -1000 and most strings empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PIEHidDotNet;
using System.IO.Ports;

namespace TS2017_Raildriver_And_Joystick_Interface
{
	/// <summary>
	/// Port names are captured once at construction, so a port plugged in later is not seen by
	/// GetSerialPorts or LoadSettings until a new instance is made.
	/// </summary>
	internal class ClsOutput
	{
		/// <summary>
		/// Both GetSerialPorts and LoadSettings only consider names that appear in this array.
		/// </summary>
		internal string[] portNames;
		/// <summary>
		/// LoadSettings adds each port name at most once, because it searches this list before
		/// adding.
		/// </summary>
		internal List<AttachedSerialPorts> attachedSerialPorts = new List<AttachedSerialPorts>();
		/// <summary>
		/// UpdateSerialData rebuilds these rows, and SortList replaces the list object.
		/// </summary>
		internal List<SerialData> serialData = new List<SerialData>();
		/// <summary>
		/// Every SerialPort takes the value current when it is constructed, so a later change does
		/// not reach ports already built.
		/// </summary>
		internal int baudrate = 9600;

		internal ClsOutput()
		{
			this.portNames = System.IO.Ports.SerialPort.GetPortNames();
			// Rows must exist before LoadSettings runs, because saved lines are matched against
			// them.
			this.UpdateSerialData();
			this.LoadSettings();
		}

		/// <summary>
		/// Get the serial ports with something plugged into them
		/// </summary>
		internal void GetSerialPorts()
		{
			// A fresh list is built on every call, so the result holds only ports opened in this
			// pass.
			this.attachedSerialPorts = new List<AttachedSerialPorts>();
			for (int i = 0; i < this.portNames.Length; i++)
			{
				var port = new AttachedSerialPorts();
				port.Name = this.portNames[i];
				// The port is built as 8 data bits, no parity and one stop bit, at the current
				// baudrate.
				port.SerialPort = new SerialPort(this.portNames[i], this.baudrate, Parity.None, 8, StopBits.One);
				try
				{
					if (!port.SerialPort.IsOpen)
					{
						// The port is added only after Open returns; a port that throws is left
						// out of the list.
						port.SerialPort.Open();
						this.attachedSerialPorts.Add(port);
					}
				}
				catch (Exception)
				{
					// One message box is shown for each failing port, and the loop carries on with
					// the next name.
					MessageBox.Show("Unable to open port \"" + this.portNames[i] + "\".", "Port Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

			}
		}

		/// <summary>
		/// Update the Serial data list so it contains the current info and is ready for any changes they make
		/// Called after we have found all the things we can have data for from the game
		/// </summary>
		internal void UpdateSerialData()
		{
			// Clearing drops any port assignments on the rows, so LoadSettings must run afterwards
			// to restore them, as the constructor does.
			this.serialData.Clear();

			for (int i = 0; i < Form1.controlNames.Count; i++)
			{
				// Controls of type "Lua" get a row only in advanced mode.
				if (Form1.modeAdvanced || Form1.controlNames[i].ControlType != "Lua")
				{
					// An empty SerialPort means no port is assigned, and SaveSetting skips such
					// rows.
					var add = new SerialData
					{
						ControlType = Form1.controlNames[i].ControlType,
						ControlGroup = Form1.controlNames[i].ControlGroup,
						ControlName = Form1.controlNames[i].ControlName,
						DisplayName = Form1.controlNames[i].DisplayName,
						DisplayUnit = Form1.controlNames[i].DisplayUnit,
						SerialPort = "",
						Value = -1000,
					};
					this.serialData.Add(add); 
				}
			}

			// Rows are sorted by type and group.
			this.SortList();
		}

		/// <summary>
		/// Load any settings that have been saved, and connect to any ports that have been defined
		/// </summary>
		internal void LoadSettings()
		{
			//Close any serial ports we have open now so we can open them fresh
			for (int i = 0; i < this.attachedSerialPorts.Count; i++)
			{
				// Open ports are closed before the list is cleared so their handles are released
				// and the same names can be opened again.
				if (this.attachedSerialPorts[i].SerialPort.IsOpen)
				{
					this.attachedSerialPorts[i].SerialPort.Close();
				}
			}

			this.attachedSerialPorts.Clear();
			
			//Make sure the folder exists
			if (!System.IO.Directory.Exists(Application.StartupPath + @"\KeyMaps\Ports"))
			{
				// The folder is created here, and SaveSetting depends on it existing.
				System.IO.Directory.CreateDirectory(Application.StartupPath + @"\KeyMaps\Ports");
			}

			//load the ports file it it exists
			if (System.IO.File.Exists(Application.StartupPath + @"\KeyMaps\Ports\AssignedPorts.txt"))
			{
				using (StreamReader sr = new StreamReader(Application.StartupPath + @"\KeyMaps\Ports\AssignedPorts.txt"))
				{
					while (!sr.EndOfStream)
					{
						var readLine = sr.ReadLine();
						// Each line is split on '='; the first part is either the key "baudrate"
						// or a control type.
						var splitter = readLine.Split(new char[] { '=' });
						// The key is lower-cased, so the "BaudRate" that SaveSetting writes
						// matches.
						if (splitter[0].ToLower() == "baudrate")
						{
							// TryParse writes 0 when it fails, so the default is put back. This
							// line must come before the port lines for their SerialPorts to use
							// it, which is why SaveSetting writes it first.
							if(!int.TryParse(splitter[1], out this.baudrate))
							{
								this.baudrate = 9600;
							}
						}
						else if (splitter.Length > 3)
						{
							//Find the entry
							var index = this.serialData.FindIndex(x => x.ControlType == splitter[0] && x.ControlGroup == splitter[1] && x.ControlName == splitter[2]);
							// Lines with fewer than four parts, or whose first three parts match
							// no row (for instance a Lua control outside advanced mode), change
							// nothing. Example: "Lever=Main=Throttle=COM3, COM4" gives four parts,
							// so the Lever/Main/Throttle row gets SerialPort "COM3, COM4".
							if (index != -1)
							{
								//If we did find an entry, then add the serial ports to it
								this.serialData[index].SerialPort = splitter[3];
								// RemoveEmptyEntries drops empty pieces such as the one after a
								// trailing comma. Leading spaces survive the split, so each name
								// is trimmed before use.
								var splitPorts = splitter[3].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
								var numPorts = splitPorts.Length;
								string allPorts = "";
								// Reusing index below for the port search does not alter the row
								// update, which has already been done.
								for (int i = 0; i < numPorts; i++)
								{
									allPorts += splitPorts[i] + ", ";
									//Check the port exists we have loaded in
									if (this.portNames.Contains(splitPorts[i].Trim()))
									{
										//if it does, then add it to the attachedports list
										index = this.attachedSerialPorts.FindIndex(x => x.Name == splitPorts[i].Trim());
										//Also check it hasn't already been added.
										if (index == -1)
										{
											// One entry is made per port name, however many
											// controls share it. The port is only built here, not
											// opened, and Used marks it as named by a saved
											// setting.
											var sp = new AttachedSerialPorts();
											sp.Name = splitPorts[i].Trim();
											sp.Used = true;
											// The port uses the baudrate as loaded so far from the
											// file.
											sp.SerialPort = new SerialPort(splitPorts[i].Trim(), this.baudrate, Parity.None, 8, StopBits.One);
											this.attachedSerialPorts.Add(sp);
										} 
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Save the settings out to the text file
		/// </summary>
		internal void SaveSetting()
		{

			// The whole file is overwritten. StreamWriter throws DirectoryNotFoundException if the
			// Ports folder is missing; LoadSettings creates that folder.
			using (StreamWriter sw = new StreamWriter(Application.StartupPath + @"\KeyMaps\Ports\AssignedPorts.txt"))
			{
				// The baud rate is written first so that LoadSettings sets it before it builds any
				// ports.
				var write = "BaudRate=" + this.baudrate.ToString() +  System.Environment.NewLine;
				for (int i = 0; i < this.serialData.Count; i++)
				{
					// Rows without a port are left out, so they reload with an empty SerialPort.
					if (!string.IsNullOrEmpty(this.serialData[i].SerialPort))
					{
						// This uses the Type=Group=Name=Ports layout that LoadSettings parses. No
						// part may contain '=', or the fields shift on reload.
						write += this.serialData[i].ControlType + "=" + this.serialData[i].ControlGroup + "=" + this.serialData[i].ControlName + "=" + this.serialData[i].SerialPort + System.Environment.NewLine;
					}
				}
				// All the text is built in memory first and then written in a single call.
				sw.Write(write);
			}
		}

		/// <summary>
		/// Sort the list of controls
		/// </summary>
		internal void SortList()
		{
			// LINQ OrderBy is stable and ControlName is not a key, so within a group rows keep
			// their order from controlNames. A new list is assigned, so code holding the old list
			// does not see the sort.
			this.serialData = (from i in this.serialData
							   orderby i.ControlType, i.ControlGroup
							   select i).ToList();
		}
	}

    /// <summary>
    /// One row per game control, pairing its identity and display text with a last value and the
    /// ports assigned to it.
    /// </summary>
    public class SerialData
    {
        public string ControlType { get; set; }
        public string ControlGroup { get; set; }
        public string ControlName { get; set; }
        public string DisplayName { get; set; }
        public string DisplayUnit { get; set; }
        /// <summary>
        /// UpdateSerialData starts this at -1000, the same starting value clsOverlayData gives most
        /// readings.
        /// </summary>
        public float Value { get; set; }
        /// <summary>
        /// This holds the comma-separated port names exactly as saved, spaces included;
        /// LoadSettings trims them only when it looks up ports.
        /// </summary>
        public string SerialPort { get; set; }
    }

	/// <summary>
	/// Holds the latest game readings, unit strings, alarm states and display texts, all set
	/// through plain properties.
	/// </summary>
	internal class clsOverlayData
	{
        internal clsOverlayData()
        {
            // Times and distances start at 0 and most numeric readings at -1000. The four Enabled
            // flags and Startup start at 1, while Doors, the alarm states and EmergencyBrake start
            // at 0.
            this.CurrentTimeOfDay = 0;
            this.LastTimeOfDay = 0;
            // CurrentSpeed and OldSpeed are doubles, but CurrentSpeedLimit is a float, so both
            // widths meet wherever they are compared.
            this.CurrentSpeed = -1000;
            this.CurrentSpeedLimit = -1000;
            this.OldSpeed = -1000;
            this.BoilerPressure = -1000;
            this.NextSpeedLimitType = -1000;
            this.NextSpeedLimitSpeed = -1000;
            this.NextSpeedLimitDistance = -1000;
            this.NextSpeedLimitBackType = -1000;
            this.NextSpeedLimitBackSpeed = -1000;
            this.NextSpeedLimitBackDistance = -1000;
            this.Acceleration = -1000;
            this.Gradient = -1000;
            this.TotalDistance = 0;
            this.TripDistance = 0;
            this.SpeedUnits = string.Empty;
            this.DistanceUnits = string.Empty;
            this.VacuumBrakePipeUnits = string.Empty;
            this.VacuumBrakeChamberUnits = string.Empty;
            this.TrainBrakeCylinderUnits = string.Empty;
            this.LocoBrakeCylinderUnits = string.Empty;
            this.AirBrakePipeUnits = string.Empty;
            this.MainReservoirUnits = string.Empty;
            this.EqReservoirUnits = string.Empty;
            this.AccelerationUnits = string.Empty;
            this.TargetSpeed = -1000;
            this.Reverser = -1000;
            this.Gear = -1000;
            this.Power = -1000;
            this.ThrottleAndBrake = -1000;
            this.Throttle = -1000;
            this.TrainBrake = -1000;
            this.LocoBrake = -1000;
            this.DynamicBrake = -1000;
            this.HandBrake = -1000;
            this.BackPressure = -1000;
            this.SteamChestPressure = -1000;
            this.SteamHeatingPressure = -1000;
            this.Sandbox = -1000;
            this.SandboxRear = -1000;
            this.Voltage = -1000;
            // RPM is an int, so -1000 here is an integer, unlike the float readings around it.
            this.RPM = -1000;
            this.Ammeter = -1000;
            this.VacuumBrakePipePressure = -1000;
            this.VacuumBrakeChamberPressure = -1000;
            this.TrainBrakeCylinderPressure = -1000;
            this.LocoBrakeCylinderPressure = -1000;
            this.AirBrakePipePressure = -1000;
            this.MainReservoirPressure = -1000;
            this.EqReservoirPressure = -1000;
            this.SmallEjector = -1000;
            this.LargeEjector = -1000;
            this.BrakeHook = -1000;
            this.Sander = -1000;
            this.SanderRear = -1000;
            this.CylinderCock = -1000;
            this.CylinderCockMaster = -1000;
            this.WaterScoop = -1000;
            this.BlowOffCockShutOffRight = -1000;
            this.Dynamo = -1000;
            this.AirPump = -1000;
            this.SteamHeatingShutOff = -1000;
            this.SteamHeating = -1000;
            this.MasonsValve = -1000;
            this.SteamManifold = -1000;
            this.LubricatorSteam = -1000;
            this.LubricatorValve = -1000;
            this.Lubricator = -1000;
            this.LubricatorWarming = -1000;
            this.SanderSteam = -1000;
            this.SanderCaps = -1000;
            this.SanderFill = -1000;
            this.AshpanSprinkler = -1000;
            this.BlowOffCockShutOffLeft = -1000;
            this.FeedWaterPumpShutOff = -1000;
            this.ControlValve = -1000;
            this.BlowerSteam = -1000;
            this.ExhaustInjectorShutOff = -1000;
            this.LiveInjectorShutOff = -1000;
            this.TenderWaterShutOff = -1000;
            this.FireboxMass = -1000;
            this.AtomizerPressure = -1000;
            this.TankTemperature = -1000;
            this.FireboxDoor = -1000;
            this.Stoking = -1000;
            this.OilRegulator = -1000;
            this.Atomizer = -1000;
            this.TankHeater = -1000;
            this.Blower = -1000;
            this.Damper = -1000;
            this.DamperLeft = -1000;
            this.DamperRight = -1000;
            this.DamperFront = -1000;
            this.DamperRear = -1000;
            this.WaterGauge = -1000;
            this.TenderWaterGauge = -1000;
            this.TenderWaterLevel = -1000;
            this.TenderWaterCapacity = -1000;
            this.FeedWaterPressure = -1000;
            this.FeedWaterPump = -1000;
            this.ExhaustInjectorSteam = -1000;
            this.ExhaustInjectorWater = -1000;
            this.LiveInjectorSteam = -1000;
            this.LiveInjectorWater = -1000;
            this.SafetyValve1 = -1000;
            this.SafetyValve2 = -1000;
            this.Doors = 0;
            // Enabled flags start at 1, while the matching AWS, Sifa, DSD and Vigil states start
            // at 0.
            this.AWSEnabled = 1;
            this.SifaEnabled = 1;
            this.DSDEnabled = 1;
            this.VigilEnabled = 1;
            this.AWS = 0;
            this.Sifa = 0;
            this.DSD = 0;
            this.Vigil = 0;
            this.EmergencyBrake = 0;
            this.Startup = 1;
            this.TextDoors = string.Empty;
            this.TextAWS = string.Empty;
            this.TextSifa = string.Empty;
            this.TextDSD = string.Empty;
            this.TextVigil = string.Empty;
            this.TextEmergency = string.Empty;
            this.TextStartup = string.Empty;
            this.TextReverser = string.Empty;
            this.TextThrottleAndBrake = string.Empty;
            this.TextThrottle = string.Empty;
            this.TextDynamicBrake = string.Empty;
            this.TextTrainBrake = string.Empty;
            this.TextLocoBrake = string.Empty;
            this.GradientUK = -1000;
            this.SpeedoType = -1000;
            // ChangeMphKph starts false, and the play flags are never set here, so they keep the
            // default false.
            this.ChangeMphKph = false;
            this.FuelLevel = -1000;
            // Field initialisers run before this body, so the array already exists here.
            for (int i = 0; i < this.DistancesTravelled.Length; i++)
            {
                this.DistancesTravelled[i] = 0.0;
            }
            this.SimulationTime = 0;
            this.OldSimulationTime = 0;
            this.ReverseDirectionByCode = false;
            this.ReversedDirectionByUser = false;

        }

		/// <summary>
		/// Time-of-day values are doubles, and both current and last start at 0.
		/// </summary>
		internal double CurrentTimeOfDay {get; set;}
		internal double LastTimeOfDay {get; set;}
		internal double CurrentSpeed {get; set;}
		internal double OldSpeed {get; set;}
		internal float CurrentSpeedLimit {get; set;}
		internal float BoilerPressure {get; set;}
		/// <summary>
		/// NextSpeedLimitType and NextSpeedLimitBackType are ints, while the matching speed and
		/// distance values are floats.
		/// </summary>
		internal int NextSpeedLimitType {get; set;}
		internal float NextSpeedLimitSpeed {get; set;}
		internal float NextSpeedLimitDistance {get; set;}
		internal int NextSpeedLimitBackType {get; set;}
		internal float NextSpeedLimitBackSpeed {get; set;}
		internal float NextSpeedLimitBackDistance {get; set;}
		internal float Acceleration {get; set;}
		internal float Gradient {get; set;}
		internal double TotalDistance {get; set;}
		internal double TripDistance {get; set;}
		internal string SpeedUnits {get; set;}
		internal string DistanceUnits {get; set;}
		internal string VacuumBrakePipeUnits {get; set;}
		internal string VacuumBrakeChamberUnits {get; set;}
		internal string TrainBrakeCylinderUnits {get; set;}
		internal string LocoBrakeCylinderUnits {get; set;}
		internal string AirBrakePipeUnits {get; set;}
		internal string MainReservoirUnits {get; set;}
		internal string EqReservoirUnits {get; set;}
		internal string AccelerationUnits {get; set;}
		/// <summary>
		/// Unlike the other unit strings, WaterUnits is not set in the constructor, so it starts as
		/// null rather than empty.
		/// </summary>
		internal string WaterUnits {get; set;}
        internal float TargetSpeed { get; set; }
        internal float Reverser { get; set; }
        internal float Gear { get; set; }
        internal float Power { get; set; }
        internal float ThrottleAndBrake { get; set; }
        internal float Throttle { get; set; }
        internal float TrainBrake { get; set; }
        internal float LocoBrake { get; set; }
        internal float DynamicBrake { get; set; }
        internal float HandBrake { get; set; }
        internal float BackPressure { get; set; }
        internal float SteamChestPressure { get; set; }
        internal float SteamHeatingPressure { get; set; }
        internal float Sandbox { get; set; }
        internal float SandboxRear { get; set; }
        internal float Voltage { get; set; }
        internal int RPM { get; set; }
        internal float Ammeter { get; set; }
        internal float VacuumBrakePipePressure { get; set; }
        internal float VacuumBrakeChamberPressure { get; set; }
        internal float TrainBrakeCylinderPressure { get; set; }
        internal float LocoBrakeCylinderPressure { get; set; }
        internal float AirBrakePipePressure { get; set; }
        internal float MainReservoirPressure { get; set; }
        internal float EqReservoirPressure { get; set; }
        internal float SmallEjector { get; set; }
        internal float LargeEjector { get; set; }
        internal float BrakeHook { get; set; }
        internal float Sander { get; set; }
        internal float SanderRear { get; set; }
        internal float CylinderCock { get; set; }
        internal float CylinderCockMaster { get; set; }
        internal float WaterScoop { get; set; }
        internal float BlowOffCockShutOffRight { get; set; }
        internal float Dynamo { get; set; }
        internal float AirPump { get; set; }
        internal float SteamHeatingShutOff { get; set; }
        internal float SteamHeating { get; set; }
        internal float MasonsValve { get; set; }
        internal float SteamManifold { get; set; }
        internal float LubricatorSteam { get; set; }
        internal float LubricatorValve { get; set; }
        internal float Lubricator { get; set; }
        internal float LubricatorWarming { get; set; }
        internal float SanderSteam { get; set; }
        internal float SanderCaps { get; set; }
        internal float SanderFill { get; set; }
        internal float AshpanSprinkler { get; set; }
        internal float BlowOffCockShutOffLeft { get; set; }
        internal float FeedWaterPumpShutOff { get; set; }
        internal float ControlValve { get; set; }
        internal float BlowerSteam { get; set; }
        internal float ExhaustInjectorShutOff { get; set; }
        internal float LiveInjectorShutOff { get; set; }
        internal float TenderWaterShutOff { get; set; }
        internal float FireboxMass { get; set; }
        internal float AtomizerPressure { get; set; }
        internal float TankTemperature { get; set; }
        internal float FireboxDoor { get; set; }
        internal float Stoking { get; set; }
        internal float OilRegulator { get; set; }
        internal float Atomizer { get; set; }
        internal float TankHeater { get; set; }
        internal float Blower { get; set; }
        internal float Damper { get; set; }
        internal float DamperLeft { get; set; }
        internal float DamperRight { get; set; }
        internal float DamperFront { get; set; }
        internal float DamperRear { get; set; }
        internal float WaterGauge { get; set; }
        internal float TenderWaterGauge { get; set; }
        internal float TenderWaterLevel { get; set; }
        internal float TenderWaterCapacity { get; set; }
        internal float FeedWaterPressure { get; set; }
        internal float FeedWaterPump { get; set; }
        internal float ExhaustInjectorSteam { get; set; }
        internal float ExhaustInjectorWater { get; set; }
        internal float LiveInjectorSteam { get; set; }
        internal float LiveInjectorWater { get; set; }
        internal float SafetyValve1 { get; set; }
        internal float SafetyValve2 { get; set; }
        internal int Doors { get; set; }
        internal int AWS { get; set; }
        internal int Sifa { get; set; }
        internal int DSD { get; set; }
        internal int Vigil { get; set; }
        /// <summary>
        /// These four control names are not set in the constructor and start as null.
        /// </summary>
        internal string AWSControlName { get; set; }
        internal string SifaControlName { get; set; }
        internal string DSDControlName { get; set; }
        internal string VigilControlName { get; set; }
        internal int AWSEnabled { get; set; }
        internal int SifaEnabled { get; set; }
        internal int DSDEnabled { get; set; }
        internal int VigilEnabled { get; set; }
        internal int EmergencyBrake { get; set; }
        internal int Startup { get; set; }
        internal string TextDoors { get; set; }
        internal string TextAWS { get; set; }
        internal string TextSifa { get; set; }
        internal string TextDSD { get; set; }
        internal string TextVigil { get; set; }
        internal string TextEmergency { get; set; }
        internal string TextStartup { get; set; }
        internal int GradientUK { get; set; }
        internal string TextReverser { get; set; }
        internal string TextThrottleAndBrake { get; set; }
        internal string TextThrottle { get; set; }
        internal string TextDynamicBrake { get; set; }
        internal string TextTrainBrake { get; set; }
        internal string TextLocoBrake { get; set; }
        /// <summary>
        /// These flags are not set in the constructor and start as false.
        /// </summary>
        internal bool playAWS { get; set; }
        internal bool playDSD { get; set; }
        internal bool playSifa { get; set; }
        internal bool playVigil { get; set; }
        internal int SpeedoType { get; set; }
        internal bool ChangeMphKph { get; set; }
        internal float FuelLevel { get; set; }
        /// <summary>
        /// SimulationTime and OldSimulationTime both start at 0.
        /// </summary>
        internal double SimulationTime
        { get; set; }

        internal double OldSimulationTime
        { get; set; }

        internal bool ReverseDirectionByCode { get; set; }
        internal bool ReversedDirectionByUser { get; set; }

        /// <summary>
        /// The array has four entries and is created with the object, before the constructor body
        /// runs.
        /// </summary>
        internal double[] DistancesTravelled = new double[4];
        /// <summary>
        /// Alarms and WarningLights start empty; entries are keyed by string and hold a float
        /// value.
        /// </summary>
        internal Dictionary<string, float> Alarms = new Dictionary<string, float>();
        internal Dictionary<string, float> WarningLights = new Dictionary<string, float>();
	}
}
