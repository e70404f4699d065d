// Stand-in for the host program. It starts SkypeForWindows.exe as the host does, as a child given
// the host's window handle and a language (English unless told otherwise); prints each string it
// receives by WM_COPYDATA; takes the form's handle from "id:<handle>"; and sends WM_COPYDATA to
// the form from the lines typed on its standard input:
//   101 <text>   real-time data          102 <text>   statistics
//   103 English  or 103 Chinese          Show, Hide   (dwData 0)
// It ends when the program ends.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MessageStruct;

namespace HostStandIn
{
    public class HostForm : Form
    {
        private const int WM_COPYDATA = 0x004A;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        private readonly string language;
        private int formHandle;

        public HostForm(string language)
        {
            this.language = language;
            this.Text = "Host stand-in";
            this.ClientSize = new System.Drawing.Size(240, 60);
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new HostForm(args.Length > 0 ? args[0] : "English"));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Loads the user32 stand-in, which maps its message arena, before the form can write.
            Send(0, "");

            Process program = new Process();
            program.StartInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SkypeForWindows.exe"), this.Handle + " " + language);
            program.StartInfo.UseShellExecute = false;
            program.EnableRaisingEvents = true;
            program.Exited += delegate { Environment.Exit(0); };
            program.Start();

            Thread commands = new Thread(ReadCommands);
            commands.IsBackground = true;
            commands.Start();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                COPYDATASTRUCT data = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                Console.WriteLine(data.lpData);
                if (data.lpData.StartsWith("id:"))
                {
                    formHandle = Convert.ToInt32(data.lpData.Substring(3));
                }
                return;
            }
            base.WndProc(ref m);
        }

        private void ReadCommands()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                string[] words = line.Split(new char[] { ' ' }, 2);
                int code;
                if (line == "Show" || line == "Hide")
                {
                    Send(0, line);
                }
                else if (words.Length == 2 && int.TryParse(words[0], out code))
                {
                    Send(code, words[1]);
                }
                else if (line != "")
                {
                    Console.Error.WriteLine("Host stand-in: type 101 <text>, 102 <text>, 103 English, 103 Chinese, Show or Hide");
                }
            }
        }

        private void Send(int code, string text)
        {
            COPYDATASTRUCT data = new COPYDATASTRUCT();
            data.dwData = (IntPtr)code;
            data.cbData = Encoding.Default.GetBytes(text).Length + 1;
            data.lpData = text;
            SendMessage(formHandle, WM_COPYDATA, 0, ref data);
        }
    }
}
