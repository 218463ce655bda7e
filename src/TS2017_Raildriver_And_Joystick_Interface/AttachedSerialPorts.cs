/*
 * Pairs a serial port with a name, which starts empty rather than null, and a used flag.
 */
using System.IO.Ports;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    public class AttachedSerialPorts
    {
        public SerialPort SerialPort;
		public bool Used;
		public string Name = string.Empty;

        public AttachedSerialPorts()
        {
        }

    }

}
