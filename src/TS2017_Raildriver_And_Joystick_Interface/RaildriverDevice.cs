/*
 * Plain data holders for a PIEHid Raildriver: raw report buffers for the current and prior reads,
 * named levers whose positions carry calibration values, buttons with toggle and press flags, and
 * per-control user-defined notch settings.
 */
using System.Collections.Generic;
using PIEHidDotNet;

namespace TS2017_Raildriver_And_Joystick_Interface
	{
	class RaildriverDevice
		{
		internal PIEDevice device;
		internal byte[] rData;
		internal byte[] olddata;
		internal List<RaildriverLever> raildriverLever;
		internal List<RaildriverButtons> raildriverButtons;
		}
	class RaildriverLever
		{
		internal string leverName = "leverName";
		internal List<Position> position = new List<Position>();
		}
	class Position
		{
		internal string name = "name";
		internal int calibrationvalue;
		}
	class RaildriverButtons
		{
		internal bool isToggleButton;
		internal bool isToggled;
		internal bool isPressed;
		internal string buttonName = string.Empty;
		internal int buttonNumber;
		}
	class userdedinedNotches
		{
		/// <summary>
		/// controlType and the notch arrays start null, so a reader must check them before use.
		/// </summary>
		internal string controlType = null;
		internal string direction = "Normal";
		internal string useNotches = string.Empty;
		internal float notchNeutral = -100f;
		internal float[] notchRange = null;
		internal float[] notchValues = null;
		internal string[] notchNames = null;
		}
	}
