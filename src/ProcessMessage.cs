using System;
using System.Runtime.InteropServices;
using System.Text;
using MessageStruct;

namespace TestProject
{
    /// <summary>
    /// Sends a text to another window as WM_COPYDATA.
    /// </summary>
    public class ProcessMessage
    {
        public const int WM_COPYDATA = 0x004A;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        public static void SendMsg(int hWnd, string msg)
        {
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            cds.dwData = IntPtr.Zero;
            // Byte length in the system ANSI code page plus one for the terminator, so "ab" gives
            // 3.
            cds.cbData = Encoding.Default.GetBytes(msg).Length + 1;
            cds.lpData = msg;
            SendMessage(hWnd, WM_COPYDATA, 0, ref cds);
        }
    }
}
