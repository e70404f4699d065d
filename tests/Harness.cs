using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MessageStruct;
using TestProject;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkypeForWindows.Tests
{
    /// <summary>
    /// One UI thread for the whole run, as the program has; every test's forms live on it. The
    /// registry is a temporary folder, and ee.jpg lies next to the executable, which here is the
    /// test host.
    /// </summary>
    static class Ui
    {
        public const string Installer = @"SOFTWARE\Classes\Installer\Products";
        private static Control marshal;

        static Ui()
        {
            string registry = Path.Combine(Path.GetTempPath(), "skypeforwindows-tests-" + Guid.NewGuid().ToString("N"));
            // Mono keeps its registry under this folder. It must be set before the first registry
            // access, so that SetProduct writes here and deleting the folder removes the keys.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            string image = Path.Combine(Application.StartupPath, "ee.jpg");
            // The image is copied only when missing and then deleted at unload, so a file that was
            // already there stays.
            if (!File.Exists(image))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ee.jpg"), image);
                AppDomain.CurrentDomain.DomainUnload += delegate { File.Delete(image); };
            }
            AppDomain.CurrentDomain.DomainUnload += delegate { Directory.Delete(registry, true); };

            // The UI thread touches no static member: this constructor is still running.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control created = null;
            Thread thread = new Thread(() =>
            {
                created = new Control();
                created.CreateControl();
                ready.Set();
                Application.Run();
            });
            // Windows Forms needs a single-threaded apartment. As a background thread, the endless
            // message loop does not keep the test process alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Invoke needs the control's handle, which exists once ready is set.
            ready.WaitOne();
            marshal = created;
        }

        public static T Run<T>(Func<T> work)
        {
            return (T)marshal.Invoke(work);
        }

        public static void Do(Action work)
        {
            marshal.Invoke(work);
        }

        /// <summary>
        /// Does not wait, for work that opens a modal box, since Invoke would block until the box
        /// closed.
        /// </summary>
        public static void Post(Action work)
        {
            marshal.BeginInvoke(work);
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            // The condition is tested on the UI thread every 50 ms, for at most 15 seconds.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for a message box, closes it and returns its text.
        /// </summary>
        public static string CloseMessageBox()
        {
            Form box = null;
            WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible)) != null, "a message box");
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            // A message box with one button is closed by pressing it, on the box's own thread.
            box.Invoke(new Action(() => box.Controls.OfType<Button>().First().PerformClick()));
            return text;
        }

        public static void SetProduct(string key, string name)
        {
            using (RegistryKey product = Registry.LocalMachine.CreateSubKey(Installer + @"\" + key))
            {
                product.SetValue("ProductName", name);
            }
        }
    }

    /// <summary>
    /// A window of the test's own standing for the host: it keeps what it receives by
    /// WM_COPYDATA and sends the host's answers and orders.
    /// </summary>
    class HostWindow : Form
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        public readonly List<string> Received = new List<string>();

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == ProcessMessage.WM_COPYDATA)
            {
                Received.Add(((COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT))).lpData);
                return;
            }
            base.WndProc(ref m);
        }

        public void Send(Form1 form, int code, string text)
        {
            COPYDATASTRUCT data = new COPYDATASTRUCT();
            // The code tells Form1 what the text is: the tests use 101 and 102 for answers, 103
            // for the language and 0 for Hide and Show.
            data.dwData = (IntPtr)code;
            data.cbData = Encoding.Default.GetBytes(text).Length + 1;
            data.lpData = text;
            SendMessage((int)Ui.Run(() => form.Handle), ProcessMessage.WM_COPYDATA, 0, ref data);
        }
    }

    /// <summary>
    /// The program as the host starts it: a Skype stand-in file that the test writes, the
    /// install record, the host's window and Form1 shown on the UI thread.
    /// </summary>
    class Session : IDisposable
    {
        public const string Client = "me echo123 cusOnline\nfriend carol olsOffline Tokyo Japan\nfriend alice olsOnline Paris France\nfriend bob olsAway Berlin Germany\n";

        public readonly string StatePath = Path.GetTempFileName();
        public readonly HostWindow Host;
        public readonly Form1 Form;

        public Session(string client = Client, string language = "English")
        {
            File.Delete(StatePath);
            if (client != null)
            {
                File.WriteAllText(StatePath, client);
            }
            // The variable is process-wide, like the registry, which is why the assembly turns
            // test parallelisation off.
            Environment.SetEnvironmentVariable("SKYPE_STANDIN", StatePath);
            Ui.SetProduct("SkypeForWindowsTests", "Skype 7.0");
            Host = Ui.Run(() => new HostWindow());
            Form = Ui.Run(() => { Form1 form = new Form1(Host.Handle.ToString(), language); form.Show(); return form; });
        }

        public void WaitConnected()
        {
            Ui.WaitFor(() => Form.Text == "echo123(Online)" && Tree.Nodes[0].Nodes.Count == 3, "the contacts");
        }

        public void Append(string line)
        {
            // The client may still be writing the file it has just created.
            Ui.WaitFor(() =>
            {
                try
                {
                    File.AppendAllText(StatePath, line + "\n");
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }, "the client's file");
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public TreeView Tree
        {
            get { return Get<TreeView>("tvUserList"); }
        }

        public RichTextBox Log
        {
            get { return Get<RichTextBox>("richTextBox1"); }
        }

        public string[] Contacts()
        {
            return Ui.Run(() => Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
        }

        public TreeNode Contact(string handle)
        {
            return Tree.Nodes[0].Nodes.Find(handle, false)[0];
        }

        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        public void Dispose()
        {
            // Disposed on the UI thread that created them.
            Ui.Do(() => { Form.Dispose(); Host.Dispose(); });
            File.Delete(StatePath);
        }
    }
}
