using System;
using System.Runtime.InteropServices;

namespace MessageStruct
{
    /// <summary>
    /// Win32's COPYDATASTRUCT, the payload of WM_COPYDATA.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;

        public int cbData;

        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }
}
