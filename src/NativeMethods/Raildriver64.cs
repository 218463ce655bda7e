/*
 * Declares the functions of RailDriver64.dll with the cdecl calling convention, plus kernel32's
 * SetDllDirectory. The DLL is loaded at the first call to any of its functions, so a directory set
 * with SetDllDirectory before that call is searched when it loads.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeMethods
{
    class Raildriver64
    {
        /// <summary>
        /// Returns false on failure; SetLastError = true keeps the Win32 error code for
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetDllDirectory(string dllPath);

        /// <summary>
        /// The result is a raw pointer, so the marshaller neither copies nor frees the text.
        /// </summary>
        [DllImport("RailDriver64.dll", CallingConvention=CallingConvention.Cdecl)]
        internal static extern IntPtr GetLocoName();

        [DllImport("RailDriver64.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetRailDriverConnected(bool Value);

        [DllImport("RailDriver64.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool GetRailSimLocoChanged();

        /// <summary>
        /// Also returns a raw pointer, not a managed string.
        /// </summary>
        [DllImport("RailDriver64.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr GetControllerList();

        [DllImport("RailDriver64.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern float GetControllerValue(int Control, int Mode);

        [DllImport("RailDriver64.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern float GetCurrentControllerValue(int Control);

        [DllImport("RailDriver64.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetControllerValue(int Control, float Value);

        [DllImport("RailDriver64.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetLocoName(string Name);
    }
}
