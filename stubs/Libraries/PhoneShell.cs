// Stand-in for the phone's status and gesture calls (Microsoft.WindowsMobile.Status and the
// shell's SHRecognizeGesture), which no registry serves.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Status
{
    public static class SystemState
    {
        /// <summary>A desktop does not roam: false unless a test sets it.</summary>
        public static bool PhoneRoaming { get; set; }
    }
}

public enum GestureType : uint
{
    ReturnCommand = 1
}

[StructLayout(LayoutKind.Sequential)]
public struct NativeHandleInfo
{
    public uint Size;
    public IntPtr Handle;
    public int X;
    public int Y;
    public GestureType Owner;
}

public static class GestureNative
{
    private const uint ContextMenu = 1000;

    /// <summary>A press with the right mouse button stands for tap-and-hold, the context-menu gesture.</summary>
    public static uint SHRecognizeGesture(NativeHandleInfo info)
    {
        return Control.MouseButtons == MouseButtons.Right ? ContextMenu : 0;
    }
}
