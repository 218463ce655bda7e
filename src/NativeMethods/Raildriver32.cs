using System;
using System.Runtime.InteropServices;

namespace NativeMethods
{
    /// <summary>
    /// These imports leave the calling convention at the platform default (StdCall on Windows).
    /// </summary>
    class Raildriver32
    {
        /// <summary>
        /// Call this before the first RailDriver.dll call, because the library is resolved then.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetDllDirectory(string dllPath);

        /// <summary>
        /// The text stays in the DLL's own buffer, so it comes back as a pointer for
        /// Marshal.PtrToStringAnsi and is never freed here.
        /// </summary>
        [DllImport("RailDriver.dll")]
        internal static extern IntPtr GetLocoName();

        [DllImport("RailDriver.dll")]
        internal static extern void SetRailDriverConnected(bool Value);

        [DllImport("RailDriver.dll")]
        internal static extern bool GetRailSimLocoChanged();

        [DllImport("RailDriver.dll")]
        internal static extern IntPtr GetControllerList();

        [DllImport("RailDriver.dll")]
        internal static extern float GetControllerValue(int Control, int Mode);

        [DllImport("RailDriver.dll")]
        internal static extern float GetCurrentControllerValue(int Control);

        [DllImport("RailDriver.dll")]
        internal static extern void SetControllerValue(int Control, float Value);

        [DllImport("RailDriver.dll")]
        internal static extern void SetLocoName(string Name);
    }
}
