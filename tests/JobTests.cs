using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SkypeForWindows.Tests
{
    /// <summary>
    /// One test for each job a user does, through Form1 with the stand-ins around it.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartFromHost()
        {
            // Form1 takes its icon from start.ico next to the executable. A red 16×16 icon lets
            // the pixel at (8, 8) prove it.
            string icon = Path.Combine(Application.StartupPath, "start.ico");
            using (Bitmap red = new Bitmap(16, 16))
            using (FileStream file = File.Create(icon))
            {
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                Icon.FromHandle(red.GetHicon()).Save(file);
            }
            try
            {
                using (Session s = new Session())
                {
                    // Form1 first tells the host its own window handle, as "id:" plus the handle.
                    Ui.WaitFor(() => s.Host.Received.Contains("id:" + s.Form.Handle), "id:<handle>");
                    Ui.Do(() =>
                    {
                        Assert.Equal(new Size(16, 16), s.Get<RichTextBox>("richTextBox2").Controls.OfType<PictureBox>().Single().Image.Size);
                        Assert.Equal("Search", s.Get<RichTextBox>("richTextBox3").Text);
                        Assert.Equal("User List", s.Get<GroupBox>("gbUserList").Text);
                        Assert.Equal("Contact", s.Tree.Nodes[0].Text);
                        Assert.Equal("Send", s.Get<Button>("btnSendMsg").Text);
                        ToolTip tip = (ToolTip)typeof(Form1).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s.Form);
                        Assert.StartsWith("Send digital 1", tip.GetToolTip(s.Get<TextBox>("textBox1")));
                        Assert.Equal(Color.Red.ToArgb(), s.Form.Icon.ToBitmap().GetPixel(8, 8).ToArgb());
                    });
                    s.WaitConnected();
                }
            }
            finally
            {
                File.Delete(icon);
            }
        }

        [Fact]
        public void InstallCheckAndConnection()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                Assert.True(s.Form.IsInstaller);
                // Contacts keep the order of the friend lines in Session.Client, not alphabetical
                // order.
                Assert.Equal(new[] { "carol(Offline)", "alice(Online)", "bob(Away)" }, s.Contacts());
                Ui.WaitFor(() => s.Host.Received.Contains("Show"), "Show during authorisation");
            }
        }

        [Fact]
        public void StatusChangesFromTheClient()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                s.Append("friend alice olsAway");
                Ui.WaitFor(() => s.Contact("alice").Text == "alice(Away)", "alice relabelled");
                s.Append("me echo123 cusDoNotDisturb");
                Ui.WaitFor(() => s.Form.Text == "echo123(Do Not Disturb)", "the account retitled");
                s.Append("attach apiAttachRefused");
                Ui.WaitFor(() => s.Form.Text == "Connection refused with Skype", "refused");
                s.Append("attach apiAttachAvailable");
                Ui.WaitFor(() => s.Form.Text == "Skype API connection is available", "available");
            }
        }

        [Fact]
        public void FindAContact()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                RichTextBox search = s.Get<RichTextBox>("richTextBox3");
                Ui.Do(() => Session.Raise(search, "OnClick", EventArgs.Empty));
                Assert.Equal("", Ui.Run(() => search.Text));
                Ui.Do(() => search.Text = "o");
                // The filter is case-sensitive: "o" keeps carol and bob, while "B" below matches
                // nobody.
                Assert.Equal(new[] { "carol(Offline)", "bob(Away)" }, s.Contacts());
                Ui.Do(() => Session.Raise(search, "OnLeave", EventArgs.Empty));
                // After leaving with text in the box, a click keeps that text; only the
                // placeholder is cleared.
                Ui.Do(() => Session.Raise(search, "OnClick", EventArgs.Empty));
                Assert.Equal("o", Ui.Run(() => search.Text));
                Ui.Do(() => search.Text = "B");
                Assert.Empty(s.Contacts());
                Ui.Do(() => search.Text = "");
                Assert.Equal(3, s.Contacts().Length);
                Ui.Do(() => Session.Raise(search, "OnLeave", EventArgs.Empty));
                // Leaving an empty box puts the placeholder back without filtering by it.
                Assert.Equal("Search", Ui.Run(() => search.Text));
                Assert.Equal(3, s.Contacts().Length);
            }
        }

        [Fact]
        public void ContactDetails()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                Ui.Do(() =>
                {
                    // Clicking the root node leaves the details box without a title.
                    Session.Raise(s.Tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(s.Tree.Nodes[0], MouseButtons.Left, 1, 0, 0));
                    Assert.Equal("", s.Get<GroupBox>("groupBox2").Text);
                    Session.Raise(s.Tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(s.Contact("bob"), MouseButtons.Left, 1, 0, 0));
                    Assert.EndsWith("  Berlin  Germany", s.Get<Label>("label1").Text);
                    Assert.Equal("Away", s.Get<Label>("label2").Text);
                    Assert.Equal("bob", s.Get<GroupBox>("groupBox2").Text);
                });
            }
        }

        [Fact]
        public void SelectContacts()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                // Checking the root checks every contact, and unchecking it clears them all.
                Ui.Do(() => s.Tree.Nodes[0].Checked = true);
                Assert.Equal(3, Ui.Run(() => s.Form.GetUserInfoList().Count));
                Ui.Do(() => s.Tree.Nodes[0].Checked = false);
                Assert.Empty(Ui.Run(() => s.Form.GetUserInfoList()));
            }
        }

        [Fact]
        public void SendAMessage()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                TextBox text = s.Get<TextBox>("textBox1");
                Button send = s.Get<Button>("btnSendMsg");
                Ui.Do(() => text.Text = "  ");
                // Posted, as the click opens a modal message box that Invoke would wait on.
                Ui.Post(send.PerformClick);
                Assert.Equal("The content of the message can not be empty!", Ui.CloseMessageBox());
                Ui.Do(() => text.Text = "hi");
                Ui.Post(send.PerformClick);
                Assert.Equal("Please select a contact!", Ui.CloseMessageBox());

                Ui.Do(() =>
                {
                    s.Contact("carol").Checked = true;
                    s.Contact("alice").Checked = true;
                    send.PerformClick();
                    Assert.Equal("", text.Text);
                    string log = s.Log.Text;
                    // Two checked contacts give two log entries, and the sent text is green.
                    Assert.StartsWith("echo123-->alice\nhi\n\t\t\t\t\t\t\t", log);
                    Assert.Contains("echo123-->carol\nhi\n", log);
                    s.Log.Select(log.IndexOf("hi"), 2);
                    Assert.Equal(Color.Green.ToArgb(), s.Log.SelectionColor.ToArgb());
                });
            }
        }

        [Fact]
        public void ReceiveAMessage()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                // Two equal "1" lines from alice before any answer give a single GetRealData
                // request; bob's "2" asks for Getstatistics.
                s.Append("msg alice hello there");
                s.Append("msg alice 1");
                s.Append("msg alice 1");
                s.Append("msg bob 2");
                Ui.WaitFor(() => s.Log.Text.Contains("bob-->echo123\n2\n"), "the messages logged");
                Ui.Do(() =>
                {
                    Assert.StartsWith("alice-->echo123\nhello there\n", s.Log.Text);
                    s.Log.Select(s.Log.Text.IndexOf("hello"), 5);
                    Assert.Equal(Color.Green.ToArgb(), s.Log.SelectionColor.ToArgb());
                });
                Ui.WaitFor(() => s.Host.Received.Contains("Getstatistics"), "Getstatistics");
                Assert.Single(Ui.Run(() => s.Host.Received.Where(m => m == "GetRealData").ToList()));
            }
        }

        [Fact]
        public void AnswersAndOrdersFromTheHost()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                s.Append("msg alice 1");
                s.Append("msg bob 2");
                Ui.WaitFor(() => s.Host.Received.Contains("Getstatistics"), "the requests");
                // The answers must touch the log and the client on the UI thread only.
                Control.CheckForIllegalCrossThreadCalls = true;
                // The flag is process-wide, hence the reset in finally for the tests that follow.
                try
                {
                    // Code 101 answers alice's request: the text is logged as sent to her, in red.
                    s.Host.Send(s.Form, 101, "real 42");
                    Ui.WaitFor(() => s.Log.Text.Contains("echo123-->alice\nreal 42\n"), "the real-time answer");
                    s.Host.Send(s.Form, 102, "stats 7");
                    Ui.WaitFor(() => s.Log.Text.Contains("echo123-->bob\nstats 7\n"), "the statistics answer");
                }
                finally
                {
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
                Ui.Do(() =>
                {
                    s.Log.Select(s.Log.Text.IndexOf("real 42"), 7);
                    Assert.Equal(Color.Red.ToArgb(), s.Log.SelectionColor.ToArgb());
                });
                s.Append("msg alice 1");
                // Once the first request is answered, the same line asks again.
                Ui.WaitFor(() => s.Host.Received.Count(m => m == "GetRealData") == 2, "a second request once answered");

                // Code 103 switches the language, and the contact and status texts with it.
                s.Host.Send(s.Form, 103, "Chinese");
                Ui.WaitFor(() => s.Form.Text == "echo123(在线)", "the Chinese title");
                Assert.Equal(new[] { "carol(离线)", "alice(在线)", "bob(离开)" }, s.Contacts());
                Assert.Equal("发送", Ui.Run(() => s.Get<Button>("btnSendMsg").Text));
                // Code 0 carries the orders Hide and Show.
                s.Host.Send(s.Form, 0, "Hide");
                Ui.WaitFor(() => !s.Form.Visible, "hidden");
                s.Host.Send(s.Form, 0, "Show");
                Ui.WaitFor(() => s.Form.Visible, "shown");
            }
        }

        [Fact]
        public void SentConfirmation()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                Ui.Do(() =>
                {
                    s.Contact("alice").Checked = true;
                    s.Get<TextBox>("textBox1").Text = "hi";
                    s.Get<Button>("btnSendMsg").PerformClick();
                });
                Ui.WaitFor(() => Pending(s.Form, "ChatListMsg") == 0 && Pending(s.Form, "TextMsgList") == 0, "both tables emptied");
                Assert.Contains("echo123-->alice\nhi\n", Ui.Run(() => s.Log.Text));
            }
        }

        [Fact]
        public void ClosingTheWindow()
        {
            using (Session s = new Session())
            {
                s.WaitConnected();
                // Posted, because closing opens the modal LogOutForm.
                Ui.Post(s.Form.Close);
                LogOutForm dialog = WaitForDialog();
                Ui.Do(() =>
                {
                    Point centre = s.Form.PointToScreen(new Point(s.Form.Width / 2, s.Form.Height / 2));
                    // The dialog is centred on Form1.
                    Assert.Equal(centre, new Point(dialog.Left + dialog.Width / 2, dialog.Top + dialog.Height / 2));
                    dialog.Close();
                });
                // Form1 stays disabled until the modal dialog ends.
                Ui.WaitFor(() => s.Form.Enabled, "the dialog's end");
                Assert.True(Ui.Run(() => s.Form.Visible && !s.Form.IsDisposed));
            }

            using (Session s = new Session())
            {
                s.WaitConnected();
                Ui.Post(s.Form.Close);
                LogOutForm dialog = WaitForDialog();
                // Exit is never pressed, because it kills the process and the test host with it.
                Ui.Do(() => dialog.Controls.OfType<Button>().Single(b => b.Text == "Hide").PerformClick());
                Ui.WaitFor(() => !s.Form.Visible && !dialog.Visible, "the form hidden");
            }
        }

        private static LogOutForm WaitForDialog()
        {
            LogOutForm dialog = null;
            Ui.WaitFor(() => (dialog = Application.OpenForms.OfType<LogOutForm>().FirstOrDefault(f => f.Visible)) != null, "LogOutForm");
            return dialog;
        }

        private static int Pending(Form1 form, string table)
        {
            return ((System.Collections.ICollection)typeof(Form1).GetField(table, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Count;
        }
    }
}
