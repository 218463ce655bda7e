/*
 * Plain data holders with no logic of their own. One pairs a DirectInput joystick with its current
 * and previous polled state and with current and previous arrays for buttons, sliders and hats.
 * The other links a named lever to a joystick name, GUID and axis, with a reverse flag.
 */
using SharpDX.DirectInput;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
	{
	class JoystickDevices
		{
		internal Joystick joystick;
		internal JoystickState currentState;
		internal JoystickState previousState;
		internal bool[] currentButtonState;
		internal bool[] previousButtonState;
		internal bool[] isPressed;
		internal int[] currentSliders;
		internal int[] previousSliders;
		internal int[] currentHats;
		internal int[] previousHats;
		}
    class JoystickLever
        {
        internal string Lever = string.Empty;
        internal string JoystickName = string.Empty;
        internal string JoystickGuid = string.Empty;
        internal string JoystickAxis = string.Empty;
        internal int lastValue = -1;
        internal bool ReverseDirection = false;
        }
	}
