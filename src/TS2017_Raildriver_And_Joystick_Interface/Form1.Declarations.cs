/*
 * Holds the form's shared static state: types for key mappings and control metadata, a list and
 * dictionary of controls, folder and default map paths built from the application's startup
 * folder, and flags for detected devices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
	internal partial class Form1 : Form
	{
		#region Class and Struct Declarations
		/// <summary>
		/// Pairs one keyboard key code with an array of extended key codes.
		/// </summary>
		internal class InputMapperValues
		{
			internal int KeyboardKey;
			internal int[] ExtendedKey;
		}

		internal struct ControlValues
		{
			internal String ControlType;
			internal String ControlGroup;
			internal String ControlName;
			internal String DisplayName;
			internal String DisplayUnit;
		}

		#endregion

		internal static List<ControlValues> controlNames = new List<ControlValues>();

		/// <summary>
		/// The trailing backslash lets the folder names below be appended directly, so a startup
		/// folder C:\App gives C:\App\KeyMaps\Levers\.
		/// </summary>
		internal static string appPath = Application.StartupPath + @"\";
		internal static string leverFolder = appPath + @"KeyMaps\Levers\";
		internal static string buttonFolder = appPath + @"KeyMaps\Buttons\";

		/// <summary>
		/// Long names are full paths under those folders; short names are the same bare file names.
		/// </summary>
		internal static string longLeverMapName = leverFolder + "New.xml";
		internal static string shortLeverMapName = "New.xml";
		internal static string longButtonMapName = buttonFolder + "Default_ButtonMapper.xml";
		internal static string shortButtonMapName = "Default_ButtonMapper.xml";


		/// <summary>
		/// Both paths start empty.
		/// </summary>
		internal static string railWorksPath = String.Empty;
		internal static string assetsPath = String.Empty;
		internal static bool modeAdvanced = false;

		/// <summary>
		/// Keyed by string, one TrainControls entry per key.
		/// </summary>
		internal static Dictionary<string, TrainControls> trainControls = new Dictionary<string, TrainControls>();
		
		internal static bool raildriverFound = false;
		internal static bool joystickFound = false;
	}
}
