namespace IWshRuntimeLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM import of the Windows Script Host shell (IWshShell3); only CreateShortcut is used, and the
    /// object is created late-bound from its CLSID.
    /// </summary>
    [Guid("41904400-BE18-11D3-A28B-00104BD35090"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface WshShell
    {
        [DispId(0x3ea)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateShortcut([In, MarshalAs(UnmanagedType.BStr)] string PathLink);
    }
}
