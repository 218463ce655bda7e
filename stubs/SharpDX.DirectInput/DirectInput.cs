// Stand-in for SharpDX.DirectInput: the joysticks. It holds only the types and members the program
// calls. The attached joysticks are read from the text file named by the environment variable
// JOYSTICK_STATE, one line per joystick, fields separated by '|':
//   guid|name|X,Y,Z,Rx,Ry,Rz|slider0,slider1|pressed button indexes|hat0,hat1,...
// Axes and sliders are 0..100, buttons are the zero-based indexes of the held buttons (comma
// separated, may be empty) and a hat is -1 when centred or hundredths of a degree (0 = up). The file
// is read again on every GetCurrentState, so a running program sees edits. No file: no joystick.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SharpDX.DirectInput
{
    public enum DeviceClass { GameControl = 4 }

    [Flags]
    public enum DeviceEnumerationFlags { AttachedOnly = 1 }

    [Flags]
    public enum CooperativeLevel { NonExclusive = 2, Background = 8 }

    public enum DeviceObjectTypeFlags { Axis = 3 }

    public class DeviceInstance
    {
        public Guid InstanceGuid;
        public string InstanceName;
    }

    public struct DeviceObjectId
    {
        public int Index;
    }

    public class DeviceObjectInstance
    {
        public DeviceObjectId ObjectId;
    }

    public struct InputRange
    {
        public int Minimum;
        public int Maximum;

        public InputRange(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
    }

    public class ObjectProperties
    {
        public InputRange Range { get; set; }
    }

    public class Capabilities
    {
        public int PovCount;
    }

    public class JoystickState
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
        public int RotationX { get; set; }
        public int RotationY { get; set; }
        public int RotationZ { get; set; }
        public int[] Sliders { get; private set; }
        public int[] PointOfViewControllers { get; private set; }
        public bool[] Buttons { get; private set; }

        public JoystickState()
        {
            Sliders = new int[2];
            PointOfViewControllers = new int[] { -1, -1, -1, -1 };
            Buttons = new bool[128];
        }
    }

    public class DirectInput
    {
        /// <summary>
        /// One entry per line of the state file; a line that does not parse is skipped.
        /// </summary>
        internal static List<string[]> ReadState()
        {
            var joysticks = new List<string[]>();
            var path = Environment.GetEnvironmentVariable("JOYSTICK_STATE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return joysticks;
            string text;
            // Shared for writing, so a tester's program may rewrite the file at any moment.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
            {
                text = reader.ReadToEnd();
            }
            foreach (var line in text.Split('\n'))
            {
                var fields = line.Split('|');
                Guid guid;
                if (fields.Length >= 6 && Guid.TryParse(fields[0].Trim(), out guid)) joysticks.Add(fields);
            }
            return joysticks;
        }

        public IList<DeviceInstance> GetDevices(DeviceClass deviceClass, DeviceEnumerationFlags flags)
        {
            return ReadState().Select(f => new DeviceInstance { InstanceGuid = Guid.Parse(f[0].Trim()), InstanceName = f[1] }).ToList();
        }
    }

    public class Joystick
    {
        readonly Guid guid;
        readonly ObjectProperties properties = new ObjectProperties();

        public Joystick(DirectInput directInput, Guid instanceGuid)
        {
            guid = instanceGuid;
            var fields = Fields();
            Information = new DeviceInstance { InstanceGuid = guid, InstanceName = fields == null ? string.Empty : fields[1] };
            Capabilities = new Capabilities { PovCount = fields == null ? 0 : Numbers(fields[5]).Length };
        }

        public DeviceInstance Information { get; private set; }
        public Capabilities Capabilities { get; private set; }

        public void SetCooperativeLevel(IntPtr handle, CooperativeLevel level) { }
        public void Acquire() { }
        public void Unacquire() { }

        public IList<DeviceObjectInstance> GetObjects(DeviceObjectTypeFlags flags)
        {
            return Enumerable.Range(0, 8).Select(i => new DeviceObjectInstance { ObjectId = new DeviceObjectId { Index = i } }).ToList();
        }

        public ObjectProperties GetObjectPropertiesById(DeviceObjectId id)
        {
            return properties;
        }

        /// <summary>
        /// A new state with new arrays on every call, as the real library gives. A joystick whose
        /// line has gone reads as centred with nothing pressed.
        /// </summary>
        public JoystickState GetCurrentState()
        {
            var state = new JoystickState();
            var fields = Fields();
            if (fields == null) return state;
            var axes = Numbers(fields[2]);
            Func<int, int> axis = i => i < axes.Length ? axes[i] : 50;
            state.X = axis(0); state.Y = axis(1); state.Z = axis(2);
            state.RotationX = axis(3); state.RotationY = axis(4); state.RotationZ = axis(5);
            var sliders = Numbers(fields[3]);
            for (int i = 0; i < state.Sliders.Length && i < sliders.Length; i++) state.Sliders[i] = sliders[i];
            foreach (var b in Numbers(fields[4]))
            {
                if (b >= 0 && b < state.Buttons.Length) state.Buttons[b] = true;
            }
            var hats = Numbers(fields[5]);
            for (int i = 0; i < state.PointOfViewControllers.Length && i < hats.Length; i++) state.PointOfViewControllers[i] = hats[i];
            return state;
        }

        string[] Fields()
        {
            return DirectInput.ReadState().FirstOrDefault(f => Guid.Parse(f[0].Trim()) == guid);
        }

        static int[] Numbers(string field)
        {
            return field.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim())).ToArray();
        }
    }
}
