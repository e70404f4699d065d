using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AxSKYPE4COMLib;
using Microsoft.Win32;
using SKYPE4COMLib;
using Xunit;

namespace SkypeForWindows.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void StatusTexts_InBothLanguages()
        {
            Form1 form = Ui.Run(() => new Form1());
            TOnlineStatus[] all = (TOnlineStatus[])Enum.GetValues(typeof(TOnlineStatus));
            // The expected texts follow the declared order of TOnlineStatus, so adding or
            // reordering a member shifts every position after it.
            Assert.Equal(new[] { "Unknown error", "Offline", "Online", "Away", "Not empty", "Do Not Disturb", "", "Skype Me" }, Array.ConvertAll(all, form.GetUserState));
            form.Langauge = "Chinese";
            Assert.Equal(new[] { "未知错误", "离线", "在线", "离开", "没空", "请勿打扰", "", "使用SkypeMe" }, Array.ConvertAll(all, form.GetUserState));
            Ui.Do(form.Dispose);

            using (Session s = new Session())
            {
                s.WaitConnected();
                Ui.Do(() =>
                {
                    // The handler is called directly with a null sender, inside Ui.Do because it
                    // writes to controls.
                    s.Form.SkypeClient_UserStatus(null, new _ISkypeEvents_UserStatusEvent(TUserStatus.cusInvisible));
                    Assert.Equal("echo123(Invisible)", s.Form.Text);
                    s.Form.ChangLangauge("Chinese");
                    s.Form.SkypeClient_UserStatus(null, new _ISkypeEvents_UserStatusEvent(TUserStatus.cusLoggedOut));
                    Assert.Equal("echo123(退出)", s.Form.Text);
                    Assert.Equal("用户列表", s.Get<GroupBox>("gbUserList").Text);
                });
            }
        }

        [Fact]
        public void InstallCheck_WithAndWithoutMatchingProduct()
        {
            Form1 form = Ui.Run(() => new Form1());
            Ui.SetProduct("SkypeForWindowsTests", "Skype 7.0");
            // This subkey holds no values, and the check must pass over it without failing.
            Registry.LocalMachine.CreateSubKey(Ui.Installer + @"\NoName").Close();
            form.CheckAppSkype(new CheckData(true, "Skype"));
            Assert.True(form.IsInstaller);

            Registry.LocalMachine.DeleteSubKeyTree(Ui.Installer + @"\SkypeForWindowsTests");
            // Only the lower-case name remains, so the match on "Skype" has to be case-sensitive.
            Ui.SetProduct("Other", "skype lower case");
            form.CheckAppSkype(new CheckData(true, "Skype"));
            Assert.False(form.IsInstaller);
            Registry.LocalMachine.DeleteSubKeyTree(Ui.Installer + @"\Other");
            Ui.Do(form.Dispose);
        }

        [Fact]
        public void Connection_StartsTheClientAndReportsNoAccount()
        {
            using (Session s = new Session(null))
            {
                Ui.WaitFor(() => File.Exists(s.StatePath), "the client started");
                s.Append(Session.Client.TrimEnd());
                Assert.Equal("Login failed, unknown error!", Ui.CloseMessageBox());
                s.WaitConnected();
            }
        }

        [Fact]
        public void ApiNotAvailable_DisablesAndClearsTheContacts()
        {
            Form1 form = Ui.Run(() => new Form1());
            Ui.Do(() =>
            {
                form.UserInfoList.Add(new UserInfo("alice", "Online", null));
                form.ShowAttachmentStatus(new _ISkypeEvents_AttachmentStatusEvent(TAttachmentStatus.apiAttachNotAvailable));
                Assert.Equal("Skype API connection is not available", form.Text);
                Assert.Empty(form.UserInfoList);
                Assert.False(form.Controls.Find("btnSendMsg", true)[0].Enabled);
                form.Dispose();
            });
        }

        [Fact]
        public void Log_StartIndexColoursAndOncePerId()
        {
            Form1 form = Ui.Run(() => new Form1());
            RichTextBox log = (RichTextBox)form.Controls.Find("richTextBox1", true)[0];
            DateTime time = new DateTime(2026, 1, 2, 9, 5, 30);
            ChatMessage first = new ChatMessage { Id = 1, Body = "hi", Timestamp = time };
            Ui.Do(() =>
            {
                form.BindSendMsgByTextBox("me-->you", first, Color.Green);
                form.BindSendMsgByTextBox("me-->you", first, Color.Green);
                form.BindSendMsgByTextBox("you-->me", new ChatMessage { Id = 2, Body = "yo", Timestamp = time }, Color.Red);
                // The second call reuses Id 1 and must add nothing. Each entry is a header line,
                // the body, then seven tabs and the time as HH:mm:ss.
                Assert.Equal("me-->you\nhi\n\t\t\t\t\t\t\t09:05:30\nyou-->me\nyo\n\t\t\t\t\t\t\t09:05:30\n", log.Text);
                log.Select(0, 1);
                Assert.Equal(log.ForeColor.ToArgb(), log.SelectionColor.ToArgb());
                // Offset 9 is just past the 9-character header "me-->you\n", so the selection
                // starts at the coloured body "hi".
                log.Select(9, 20);
                Assert.Equal(Color.Green.ToArgb(), log.SelectionColor.ToArgb());
                // The first entry takes 28 characters, so offset 39 falls inside the second entry,
                // after its uncoloured header.
                log.Select(39, 20);
                Assert.Equal(Color.Red.ToArgb(), log.SelectionColor.ToArgb());
                form.Dispose();
            });
        }
    }
}
