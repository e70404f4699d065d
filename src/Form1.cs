using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using SKYPE4COMLib;
using MessageStruct;
using TestProject;
using Microsoft.Win32;



namespace SkypeForWindows
{
    public class Form1 : Form
    {
        //程序记录
        private const string PROGRAM_User_INSTALL_KEY = @"SOFTWARE\Microsoft\Installer\Products";
        //程序记录－所有用户
        private const string PROGRAM_EveryOne_INSTALL_KEY = @"SOFTWARE\Classes\Installer\Products";

        //好友状态集合
        public List<UserInfo> UserInfoList = new List<UserInfo>();

        //手动事件
        private ManualResetEvent manualResetEvent = new ManualResetEvent(false);

        //消息集合
        private Dictionary<int, ChatMessage> ChatListMsg = new Dictionary<int,ChatMessage>();

        //记录发送消息
        private Dictionary<int, MessageText> TextMsgList = new Dictionary<int, MessageText>();

        //已发送消息集合
        private List<ChatMessage> SentChat = new List<ChatMessage>();

        //发送统计数据的集合
        private List<string> StatisticsList = new List<string>();

        //发送实时数据的集合
        private List<string> RealTimeList = new List<string>();

        //语言
        public string Langauge = "English";

        //是否发送
        public bool IsSend = false;

        //检查是否是安装版的skype线程
        private Thread InstallerThread = null;

        //验证是否与SKYPE做了连接
        private Thread ConnectionThread = null;

        public bool bl=false;

        private bool ischang = false;

        private bool IsTextChang = true;

        #region 构函数

        public Form1()
        {
            InitializeComponent();
        }


  
        /// <summary>
        /// The host passes its window handle and the language. The form sends its own handle back
        /// as "id:&lt;handle&gt;" so the host can post WM_COPYDATA to it.
        /// </summary>
        public Form1(string handle, string langauge)
        {
            this.MianHandle = Convert.ToInt32(handle);
            this.Langauge = langauge;
            InitializeComponent();
            ProcessMessage.SendMsg(MianHandle, "id:" + this.Handle);
        }

     

        #endregion

        /// <summary>
        /// Status texts are stored already translated, so a language change recomputes them for
        /// every contact, relabels every tree node and redraws the title. An index error from an
        /// empty tree is swallowed.
        /// </summary>
        public void ChangLangauge(string langauge)
        {
            try
            {
              if(langauge.Equals("English"))
              {
                  gbUserList.Text = "User List";
                  tvUserList.Nodes[0].Text = "Contact";
                  btnSendMsg.Text = "Send";
                  toolTip1.SetToolTip(this.textBox1, "Send digital 1 access to real-time data\nSend digital 2 access to statistical data");
              }
              else  if(langauge.Equals("Chinese"))
              {
                  gbUserList.Text = "用户列表";
                  tvUserList.Nodes[0].Text = "联系人";
                  btnSendMsg.Text = "发送";
                  toolTip1.SetToolTip(this.textBox1,"发送数字1获取实时数据\n发送数字2获取统计数据");
              }
              toolTip1.UseAnimation = true;
              toolTip1.AutoPopDelay = 25000;
              toolTip1.InitialDelay = 1000; 
              toolTip1.ReshowDelay = 0;   
              toolTip1.ShowAlways = true;
              toolTip1.IsBalloon = false;
              this.Langauge = langauge;
              if (UserInfoList.Count > 0)
              {
                  for (int i = 0; i < UserInfoList.Count; i++)
                  {
                      UserInfo userInfo = UserInfoList[i];
                      userInfo.UserState = GetUserState(userInfo.UserData.OnlineStatus);
                  }

                  for (int i = 0; i < tvUserList.Nodes[0].Nodes.Count; i++)
                  {
                      TreeNode treeNode = tvUserList.Nodes[0].Nodes[i];
                      UserInfo userInfo = treeNode.Tag as UserInfo;
                      treeNode.Text = userInfo.UserName + "(" + userInfo.UserState + ")";
                  }
                  // The event is built from the current status so that the title is re-rendered in
                  // the new language.
                  AxSKYPE4COMLib._ISkypeEvents_UserStatusEvent theEvent = new AxSKYPE4COMLib._ISkypeEvents_UserStatusEvent(this.SkypeClient.CurrentUserStatus);
                  ShowUserStatus(theEvent);
              }
            }
            catch (IndexOutOfRangeException ex)
            {

            }
          
           
            
        
        }

        /// <summary>
        /// Returns the first contact whose handle matches exactly, or null.
        /// </summary>
        public UserInfo GetUserInfoByHandel(string handel)
        {
            UserInfo userInfoTemp = null;
            foreach (UserInfo userInfo in this.UserInfoList)
            {
                if (userInfo.UserName.Equals(handel))
                {
                    userInfoTemp = userInfo;
                    break;
                }
            }

            return userInfoTemp;
        }
        /// <summary>
        /// Adds one UserInfo and one tree node per friend. It does not clear first, so calling it
        /// twice lists each friend twice.
        /// </summary>
        public void UserListDataBind()
        {
      
            UserCollection users = this.SkypeClient.Friends;
            foreach (User user in users)
            {
                string userName = user.Handle;
                string userState = GetUserState(user.OnlineStatus);
                UserInfo userInfo = new UserInfo(userName, userState, user);

                this.UserInfoList.Add(userInfo);
                TreeNode treeNode = new TreeNode();
                treeNode.Name = userName;
                treeNode.Tag = userInfo;
                treeNode.Text = userName + "(" + userState + ")";
                this.tvUserList.Nodes[0].Nodes.Add(treeNode);
                
                
      
             
            }

            this.tvUserList.ExpandAll();
        }

        /// <summary>
        /// A null filter restores every contact. Otherwise only handles containing the text,
        /// matched case-sensitively, are shown. The filter rebuilds the nodes, so check marks are
        /// lost.
        /// </summary>
        public void DataBindUserInfoByName(string username)
        {
            if (username != null)
            {
                List<UserInfo> userInfoListTemp = new List<UserInfo>();

                foreach (UserInfo user in this.UserInfoList)
                {
                    if (user.UserName.Contains(username))
                    {
                        userInfoListTemp.Add(user);
                    }
                }

                tvUserList.Nodes[0].Nodes.Clear();

                foreach (UserInfo user in userInfoListTemp)
                {
                    TreeNode treeNode = new TreeNode();
                    treeNode.Name = user.UserName;
                    treeNode.Tag = user;
                    treeNode.Text = user.UserName + "(" + user.UserState + ")";
                    this.tvUserList.Nodes[0].Nodes.Add(treeNode);
                }

                this.tvUserList.ExpandAll();
            }
            else
            {
               tvUserList.Nodes[0].Nodes.Clear();

                foreach (UserInfo user in this.UserInfoList)
                {
                    TreeNode treeNode = new TreeNode();
                    treeNode.Name = user.UserName;
                    treeNode.Tag = user;
                    treeNode.Text = user.UserName + "(" + user.UserState + ")";
                    this.tvUserList.Nodes[0].Nodes.Add(treeNode);
                }

                this.tvUserList.ExpandAll();
            }
           
        }

        /// <summary>
        /// Maps a contact status to display text in the current language. olsSkypeOut and any value
        /// not listed give an empty string.
        /// </summary>
        public string GetUserState(TOnlineStatus userstate)
        {
            string state = "";

            switch (userstate)
            {
                case TOnlineStatus.olsUnknown:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            state = "未知错误";
                        }
                        else
                        {
                            state = "Unknown error";
                        }
                      
                        break;
                    }
                case TOnlineStatus.olsOffline:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            state = "离线";
                        }
                        else
                        {
                            state = "Offline";
                        }
                        break;
                    }
                case TOnlineStatus.olsOnline:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            state = "在线";
                        }
                        else
                        {
                            state = "Online";
                        }
                        break;
                    }
                case TOnlineStatus.olsAway:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            state = "离开";
                        }
                        else
                        {
                            state = "Away";
                        }
                        break;
                    }
                case TOnlineStatus.olsNotAvailable:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            state = "没空";
                        }
                        else
                        {
                            state = "Not empty";
                        }
                        break;
                    }
                case TOnlineStatus.olsDoNotDisturb:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            state = "请勿打扰";
                        }
                        else
                        {
                            state = "Do Not Disturb";
                        }
                        break;
                    }
                case TOnlineStatus.olsSkypeOut:
                    {
                        break;
                    }
                case TOnlineStatus.olsSkypeMe:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            state = "使用SkypeMe";
                        }
                        else
                        {
                            state = "Skype Me";
                        }
                        break;
                    }
            }

            return state;
        }

        #region 连接Skype
        /// <summary>
        /// 连接Skype
        /// </summary>
        public void ConnetionSkype()
        {
            // Runs on a background thread and loops until the client is online. While the install
            // check has not set IsInstaller it polls every 20 ms. Each round removes the event
            // handlers before adding them again, so each is attached once however many rounds fail.
            while (true)
            {
                //如果安装Skype 
                if (IsInstaller)
                {

                    //给挂上Skype的侦听程序
                    this.SkypeClient.MessageStatus -= new AxSKYPE4COMLib._ISkypeEvents_MessageStatusEventHandler(SkypeClient_MessageStatus);
                    this.SkypeClient.SmsTargetStatusChanged -= new AxSKYPE4COMLib._ISkypeEvents_SmsTargetStatusChangedEventHandler(SkypeClient_SmsTargetStatusChanged);
                    this.SkypeClient.SmsMessageStatusChanged -= new AxSKYPE4COMLib._ISkypeEvents_SmsMessageStatusChangedEventHandler(SkypeClient_SmsMessageStatusChanged);
                    this.SkypeClient.UserStatus -= new AxSKYPE4COMLib._ISkypeEvents_UserStatusEventHandler(SkypeClient_UserStatus);
                    this.SkypeClient.OnlineStatus -= new AxSKYPE4COMLib._ISkypeEvents_OnlineStatusEventHandler(SkypeClient_OnlineStatus);
                    this.SkypeClient.AttachmentStatusEvent -= new AxSKYPE4COMLib._ISkypeEvents_AttachmentStatusEventHandler(SkypeClient_AttachmentStatusEvent);
                    this.SkypeClient.MessageStatus += new AxSKYPE4COMLib._ISkypeEvents_MessageStatusEventHandler(SkypeClient_MessageStatus);
                    this.SkypeClient.SmsTargetStatusChanged += new AxSKYPE4COMLib._ISkypeEvents_SmsTargetStatusChangedEventHandler(SkypeClient_SmsTargetStatusChanged);
                    this.SkypeClient.SmsMessageStatusChanged += new AxSKYPE4COMLib._ISkypeEvents_SmsMessageStatusChangedEventHandler(SkypeClient_SmsMessageStatusChanged);
                    this.SkypeClient.UserStatus += new AxSKYPE4COMLib._ISkypeEvents_UserStatusEventHandler(SkypeClient_UserStatus);
                    this.SkypeClient.OnlineStatus += new AxSKYPE4COMLib._ISkypeEvents_OnlineStatusEventHandler(SkypeClient_OnlineStatus);
                    this.SkypeClient.AttachmentStatusEvent += new AxSKYPE4COMLib._ISkypeEvents_AttachmentStatusEventHandler(SkypeClient_AttachmentStatusEvent);
                    bool connected = false;
                    if (this.SkypeClient.Client.IsRunning)
                    {
                        //尝试与Skype建立联接
                        this.SkypeClient.Attach(5, false);
                        for (int i = 0; i < 30; i++)
                        {
                            Thread.Sleep(100);
                        }

                        for (int i = 0; i < 5; i++)
                        {
                            try
                            {
                                AxSKYPE4COMLib._ISkypeEvents_UserStatusEvent theEvent = new AxSKYPE4COMLib._ISkypeEvents_UserStatusEvent(this.SkypeClient.CurrentUserStatus);
                                this.Invoke(new delShowUserStatus(ShowUserStatus), new object[] { theEvent });
                                break;
                            }
                            catch (Exception ex)
                            {
                                Thread.Sleep(100);
                            }
                        }
                     
                    }
                    else
                    {
                        //同时启种Skype客户端，与Skype建立联接
                        this.SkypeClient.Client.Start(false, false);
                        for (int i = 0; i < 30; i++)
                        {
                            Thread.Sleep(100);
                        }
                    }


                    // Five quick checks. While connecting, each check waits only 50 ms. Online
                    // binds the contact list on the UI thread and ends the thread. An unknown user
                    // status shows a login error and starts a new outer round.
                    for (int i = 0; i < 5; i++)
                    {
                        try
                        {
                            if (this.SkypeClient.ConnectionStatus == TConnectionStatus.conConnecting)
                            {
                                Thread.Sleep(50);
                            }
                            else if (this.SkypeClient.ConnectionStatus == TConnectionStatus.conOnline)
                            {
                                //初化用户列表
                                this.BeginInvoke(new delUserListDataBind(UserListDataBind));
                                connected = true;
                                break;
                            }
                            else if (this.SkypeClient.CurrentUserStatus == TUserStatus.cusUnknown)
                            {
                                if (Langauge == "Chinese")
                                {
                                    MessageBox.Show("登录失败,未知错误!");
                                }
                                else if (Langauge == "English")
                                {
                                    MessageBox.Show("Login failed, unknown error!");
                                }
                                break;
                            }

                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    if (connected)
                    {
                        return;
                    }

                }
                else
                {
                    Thread.Sleep(20);
                }
            }
        }
        #endregion 

        #region "页面事件"

        /// <summary>
        /// Nodes are found by Name, which is the contact handle. Contacts not in UserInfoList are
        /// ignored.
        /// </summary>
        public void SkypeClient_OnlineStatus(object sender, AxSKYPE4COMLib._ISkypeEvents_OnlineStatusEvent e)
        {
            User user = e.pUser;

          TreeNode[] tempNode =  this.tvUserList.Nodes[0].Nodes.Find(user.Handle, false);
          UserInfo userinfo = GetUserInfoByHandel(user.Handle);
          if (userinfo == null)
          {
              return;
          }
          userinfo.UserState = GetUserState(e.status);
          if (tempNode.Length > 0)
          {
              tempNode[0].Text = user.Handle + "(" + userinfo.UserState + ")";
          }
        }

        /// <summary>
        /// Looks up the logged text for the chat's id and recolours it green on the UI thread. The
        /// lock serialises it with ChangTextColor.
        /// </summary>
        public void HanldeThread(object o)
        {
            lock (this)
            {
            ChatMessage chat = o as ChatMessage;
            MessageText msg = null;
            if (TextMsgList.ContainsKey(chat.Id))
            {
                msg = TextMsgList[chat.Id];
            }

            if (msg != null)
            {
                this.Invoke(new SendTrueColor(ChangRicText), new object[] { msg });
            }
            }
        }

        public void ChangRicText(MessageText msg)
        {
            if (msg != null)
            {
                this.richTextBox1.Select(msg.StartIndex, msg.Msg.Length);
                this.richTextBox1.SelectionColor = Color.Green;
            }
        }

        public void SkypeClient_MessageStatus(object sender, AxSKYPE4COMLib._ISkypeEvents_MessageStatusEvent e)
        {
            try
            {
                switch (e.status)
                {
                    case TChatMessageStatus.cmsUnknown:
                        {
                            break;
                        }
                    case TChatMessageStatus.cmsSending:
                        {
                            break;
                        }
                    case TChatMessageStatus.cmsSent:
                        {
                            // Once the client reports a message as sent, its id is no longer
                            // needed in either table. Ids that never reach this state stay in
                            // both.
                            if (this.ChatListMsg.ContainsKey(e.pMessage.Id))
                            {
                                this.ChatListMsg.Remove(e.pMessage.Id);
                            }

                            if (this.TextMsgList.ContainsKey(e.pMessage.Id))
                            {
                                this.TextMsgList.Remove(e.pMessage.Id);
                            }

                            break;
                        }
                    case TChatMessageStatus.cmsReceived:
                        {

                            ChatMessage chat = e.pMessage;
                            try
                            {
                                string name = chat.Sender.Handle + "-->" + SkypeClient.CurrentUserHandle;
                                BindSendMsgByTextBox(name, chat, Color.Green);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("cmsReceivedSource:" + ex.Source + "\nMessage:" + ex.Message + "\nMethed:" + ex.TargetSite);
                            }

                            try
                            {
                                // A body of exactly "1" asks for live data and "2" asks for
                                // summary data. A sender already in the list is waiting for a
                                // reply, so only the first request goes to the host until the
                                // reply is sent and the list is cleared.
                                if (chat.Body.Equals("1"))
                                {
                                    if (!this.RealTimeList.Contains(chat.Sender.Handle))
                                    {
                                        this.RealTimeList.Add(chat.Sender.Handle);
                                        ProcessMessage.SendMsg(MianHandle, "GetRealData");
                                    }
                                }

                                if (chat.Body.Equals("2"))
                                {
                                    if (!this.StatisticsList.Contains(chat.Sender.Handle))
                                    {
                                        this.StatisticsList.Add(chat.Sender.Handle);
                                        ProcessMessage.SendMsg(MianHandle, "Getstatistics");
                                    }
                                }


                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("GetData:" + ex.Message);
                            }
                            break;
                        }
                    case TChatMessageStatus.cmsRead:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("MessageStatus" + ex.Message);
            }
        }

        public void SkypeClient_SmsTargetStatusChanged(object sender, AxSKYPE4COMLib._ISkypeEvents_SmsTargetStatusChangedEvent e)
        {
            
        }

        public void SkypeClient_SmsMessageStatusChanged(object sender, AxSKYPE4COMLib._ISkypeEvents_SmsMessageStatusChangedEvent e)
        {
           
        }

        public void SkypeClient_UserStatus(object sender, AxSKYPE4COMLib._ISkypeEvents_UserStatusEvent e)
        {
            ShowUserStatus(e);
        }

        public void SkypeClient_AttachmentStatusEvent(object sender, AxSKYPE4COMLib._ISkypeEvents_AttachmentStatusEvent e)
        {
            ShowAttachmentStatus(e);
            
        }
        public bool IsInstaller = false;
        public int MianHandle;
        public string MyName;



        /// <summary>
        /// Runs on a background thread. It scans the installer product keys for a ProductName
        /// containing Exename and stops at the first match. IsInstaller ends true only when a match
        /// is found. Keys with no ProductName are skipped.
        /// </summary>
        public void CheckAppSkype(object o)
        {
            CheckData checkData = o as CheckData;
            RegistryKey productsKey = null;
            // IsEveryOne reads the all-users key under LocalMachine. Otherwise it reads the
            // per-user key under CurrentUser.
            if (checkData.IsEveryOne)
            {
                productsKey = Registry.LocalMachine.OpenSubKey(PROGRAM_EveryOne_INSTALL_KEY);
            }
            else
            {
                productsKey = Registry.CurrentUser.OpenSubKey(PROGRAM_User_INSTALL_KEY);
            }

            string[] subKeyNames = productsKey.GetSubKeyNames();

            foreach (string name in subKeyNames)
            {
                RegistryKey productKey = productsKey.OpenSubKey(name);
                Object productName = productKey.GetValue("ProductName");
                productKey.Close();
                if (productName == null)
                {
                    continue;
                }

                if (productName.ToString().Contains(checkData.Exename))
                {
                    IsInstaller = true;
                    break;
                }
                else
                {
                    IsInstaller = false;
                }
            }
            productsKey.Close();

        }

        //用于极换线程
        public delegate void SendTrueColor(MessageText msg);

          //用于极换线程
        public delegate void delUserListDataBind();

        public delegate void delShowUserStatus(AxSKYPE4COMLib._ISkypeEvents_UserStatusEvent e);
          //用于极换线程
        public delegate void delShowAttach(AxSKYPE4COMLib._ISkypeEvents_AttachmentStatusEvent e);

        /// <summary>
        /// 显示用户状态
        /// </summary>
        /// <param name="e"></param>
        private void ShowUserStatus(AxSKYPE4COMLib._ISkypeEvents_UserStatusEvent e)
        {
            string status = "";
            switch (e.status)
            {
                case TUserStatus.cusUnknown:
                    {
                         if (Langauge.Equals("Chinese"))
                        {
                        status = "未知状态";
                        }
                        else
                        {
                        status = "Unknown";}
                      
                        break;
                    }
                case TUserStatus.cusOffline:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            status = "离线";
                        }
                        else
                        {
                            status = "Offline";
                        }
                        break;
                    }
                case TUserStatus.cusOnline:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            status = "在线";
                        }
                        else
                        {
                            status = "Online";
                        }

                        break;
                    }
                case TUserStatus.cusAway:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            status = "离开";
                        }
                        else
                        {
                            status = "Away";
                        }

                        break;
                    }
                case TUserStatus.cusNotAvailable:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            status = "没空";
                        }
                        else
                        {
                            status = "Not Availabel";
                        }
                        break;
                    }
                case TUserStatus.cusDoNotDisturb:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            status = "请勿打扰";
                        }
                        else
                        {
                            status = "Do Not Disturb";
                        }
                        break;
                    }
                case TUserStatus.cusInvisible:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            status = "隐身";
                        }
                        else
                        {
                            status = "Invisible";
                        }
                        break;
                    }
                case TUserStatus.cusLoggedOut:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            status = "退出";
                        }
                        else
                        {
                            status = "Logged Out";
                        }
                        break;
                    }
                case TUserStatus.cusSkypeMe:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            status = "使用SkypeMe";
                        }
                        else
                        {
                            status = "Skype Me";
                        }

                        break;
                    }
            }

           this.MyName= this.SkypeClient.CurrentUserHandle;
            this.Text = MyName+ "(" + status + ")";
        }

        /// <summary>
        /// 显示附加状态
        /// </summary>
        /// <param name="e"></param>
        public void ShowAttachmentStatus(AxSKYPE4COMLib._ISkypeEvents_AttachmentStatusEvent e)
        {
            switch (e.status)
            {
                case TAttachmentStatus.apiAttachUnknown:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            this.Text = "发生未知错误";
                        }
                        else
                        {
                            this.Text = "An unknown error occurred";
                        }

                        break;
                    }
                case TAttachmentStatus.apiAttachSuccess:
                    {
                        tvUserList.Enabled = true;
                        btnSendMsg.Enabled = true;
                        
                        break;
                    }
                case TAttachmentStatus.apiAttachPendingAuthorization:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            this.Text = "正在与Skype进行连接";
                        }
                        else
                        {
                            this.Text = "Being connected with Skype";
                        }
                        // Asks the host to show this form while the client awaits authorisation.
                        ProcessMessage.SendMsg(MianHandle, "Show");
                        break;
                    }
                case TAttachmentStatus.apiAttachRefused:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            this.Text = "与Skype连接被拒绝";
                        }
                        else
                        {
                            this.Text = "Connection refused with Skype";
                        }
                        break;
                    }
                case TAttachmentStatus.apiAttachNotAvailable:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            this.Text = "Skype API连接不可用";
                        }
                        else
                        {
                            this.Text = "Skype API connection is not available";
                        }


                        // Losing the API clears all contacts. If the connection thread has already
                        // finished, the client has gone away, so the process is ended after a
                        // notice.
                        tvUserList.Enabled = false;
                        btnSendMsg.Enabled = false;
                        UserInfoList.Clear();
                        tvUserList.Nodes[0].Nodes.Clear();

                        if (ConnectionThread != null && ConnectionThread.ThreadState == ThreadState.Stopped)
                        {
                            if (Langauge.Equals("Chinese"))
                            {
                                MessageBox.Show("Skype客户端程序已退出!");
                            }
                            else
                            {
                                MessageBox.Show("Skype client program exits!");
                            }
                            System.Diagnostics.Process.GetCurrentProcess().Kill();
                        }
                        break;
                    }
                case TAttachmentStatus.apiAttachAvailable:
                    {
                        if (Langauge.Equals("Chinese"))
                        {
                            this.Text = "Skype API连接可用";
                        }
                        else
                        {
                            this.Text = "Skype API connection is available";
                        }
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// 获取用户信息集
        /// </summary>
        /// <returns></returns>
        public List<UserInfo> GetUserInfoList()
        {
            List<UserInfo> userInfoList = new List<UserInfo>();

            foreach (TreeNode node in tvUserList.Nodes[0].Nodes)
            {
                if (node.Checked)
                {
                    UserInfo userInfo = node.Tag as UserInfo;
                    userInfoList.Add(userInfo);
                }
            }

            return userInfoList;
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="userInfoList"></param>
        /// <param name="msg"></param>
        public void SendMsg(List<UserInfo> userInfoList, string msg)
        {

            // IsSend stays false while this method runs and becomes true only after both passes
            // are done.
            IsSend = false;

            foreach (UserInfo userInfo in userInfoList)
            {
                // First pass: contacts whose status is neither offline nor unknown get one send
                // each. A returned id that is already logged is skipped after a 200 ms pause.
                if (userInfo.UserData.OnlineStatus != TOnlineStatus.olsOffline && userInfo.UserData.OnlineStatus != TOnlineStatus.olsUnknown)
                {
                    ChatMessage chat = SkypeClient.SendMessage(userInfo.UserName, msg);

                    if (!ChatListMsg.ContainsKey(chat.Id))
                    {                        
                        string name = MyName + "-->" + userInfo.UserName;
                        BindSendMsgByTextBox(name, chat, Color.Green);
                        ChatListMsg.Add(chat.Id, chat);
                    }
                    else
                    {
                        Thread.Sleep(200);
                    }
                }
            }

            // Second pass: offline or unknown contacts get up to 10 tries, 200 ms apart (at most
            // about 2 s each), until the client returns an id not seen yet. An exception ends that
            // contact's tries and is shown in a message box.
            foreach (UserInfo userInfo in userInfoList)
            {
                if (userInfo.UserData.OnlineStatus == TOnlineStatus.olsOffline || userInfo.UserData.OnlineStatus == TOnlineStatus.olsUnknown)
                {
                    //如本终究在线十次后,发送消息失败,则发送下一条消息
                    try
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            ChatMessage chat = SkypeClient.SendMessage(userInfo.UserName, msg);

                            if (!ChatListMsg.ContainsKey(chat.Id))
                            {                                
                                string name = MyName + "-->" + userInfo.UserName;
                                BindSendMsgByTextBox(name, chat, Color.Green);
                                ChatListMsg.Add(chat.Id, chat);
                                break;
                            }
                            else
                            {
                                Thread.Sleep(200);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }

            IsSend = true;
        }

        /// <summary>
        /// Sends one message to every handle in the list and logs it in red, then empties the list.
        /// Adding an id that is already in ChatListMsg throws.
        /// </summary>
        public void SendMsg(List<string> sendlist, string msg)
        {
            foreach (string str in sendlist)
            {
                ChatMessage chat = SkypeClient.SendMessage(str, msg);              
                string name = MyName + "-->" + str;
                BindSendMsgByTextBox(name, chat, Color.Red);
                this.ChatListMsg.Add(chat.Id, chat);
            }

            sendlist.Clear();
        }

        /// <summary>
        /// Entry point for host replies, posted to the UI thread. It does the same as the list
        /// overload, but reports errors in a message box.
        /// </summary>
        public void SendMsg(object o)
        {
            try
            {
                SendObj sendObj = o as SendObj;

                foreach (string str in sendObj.strlist)
                {
                    ChatMessage chat = SkypeClient.SendMessage(str, sendObj.msg);
                    string name = MyName + "-->" + str;
                    BindSendMsgByTextBox(name, chat, Color.Red);
                    this.ChatListMsg.Add(chat.Id, chat);
                }

                sendObj.strlist.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 绑定发送消息到文本框
        /// </summary>
        /// <param name="name"></param>
        /// <param name="chat"></param>
        /// <param name="color"></param>
        public void BindSendMsgByTextBox(string name, ChatMessage chat, Color color)
        {
            // Each message id is written to the log once. A second call with the same id returns
            // without writing anything.
            if (this.TextMsgList.ContainsKey(chat.Id))
            {
                return;
            }

            richTextBox1.AppendText(name + "\n");

            // The body is followed by a new line, seven tabs and the time. For example, body "hi"
            // at 09:05:30 gives "hi\n\t\t\t\t\t\t\t09:05:30\n", which is 21 characters.
            string msg = chat.Body + "\n\t\t\t\t\t\t\t" + chat.Timestamp.ToString("HH:mm:ss") + "\n";
            // The length is read after the header line and before the body, so it is the start
            // index of the body. For example, a 30-character log plus an 11-character header gives
            // a start of 41. Only the body and time get the colour.
            int length = this.richTextBox1.Text.Length;
            this.richTextBox1.AppendText(msg);
            if (length > 0)
            {
                this.richTextBox1.Select(length, msg.Length);
            }
            else
            {
                this.richTextBox1.Select(0, msg.Length);
                length = 0;
            }

            this.richTextBox1.SelectionColor = color;
            // The stored start and text are what ChangRicText and ChangTextColor use later to
            // recolour this message.
            this.TextMsgList.Add(chat.Id, new MessageText(length, msg));

            // Moving the caret to the end with no selection keeps the next AppendText from
            // inheriting the colour set above.
            this.richTextBox1.Select(this.richTextBox1.TextLength, 0);
            this.richTextBox1.ScrollToCaret();
        }

        /// <summary>
        /// Messages from the host program arrive as WM_COPYDATA. dwData selects the action: 101
        /// answers the real-time requesters, 102 answers the statistics requesters, and 103 changes
        /// the language. The text "Show" or "Hide" in lpData shows or hides the form, whatever the
        /// value of dwData. Every other message goes to the base handler.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            // 通过m.Msg的值判断传过来的消息
            switch (m.Msg)
            {
                case ProcessMessage.WM_COPYDATA:
                    {
                        try
                        {
                            COPYDATASTRUCT structobj = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                            if (structobj.dwData.ToInt32() == 101)
                            {
                                SendObj sendObj = new SendObj();
                                sendObj.msg = structobj.lpData;
                                // The list itself is handed over, not a copy. SendMsg(object)
                                // empties it after sending, so a contact gets one reply for each
                                // request and can ask again afterwards.
                                sendObj.strlist = RealTimeList;
                                // The send is posted to the UI thread, which owns the log, the
                                // client and the lists, so that this window procedure returns at
                                // once. Any exception from it is shown in a message box there.
                                this.BeginInvoke(new WaitCallback(SendMsg), sendObj);
                            }

                            if (structobj.dwData.ToInt32() == 102)
                            {
                                SendObj sendObj = new SendObj();
                                sendObj.msg = structobj.lpData;
                                sendObj.strlist = StatisticsList;
                                this.BeginInvoke(new WaitCallback(SendMsg), sendObj);
                            }

                            if (structobj.dwData.ToInt32() == 103)
                            {
                                ChangLangauge(structobj.lpData);
                            }

                            if (structobj.lpData.Equals("Show"))
                            {
                                this.Select();
                                this.Show();
                            }
                            if (structobj.lpData.Equals("Hide"))
                            {
                                this.Hide();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        break;
                    }
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        #region "其他"


        /// <summary>
        /// Waits up to 10 × 200 ms = 2 s for the message to appear in the log, then colours it
        /// green. It touches the rich text box directly, so it must run on the UI thread.
        /// </summary>
        public void ChangTextColor(ChatMessage chat)
        {
            lock (this)
            {
            MessageText msg = null;

            int i = 0;
            while (i<10)
            {
                if (TextMsgList.ContainsKey(chat.Id))
                {
                    msg = TextMsgList[chat.Id];
                    break;
                }
                Thread.Sleep(200);
                i++;
            }

            if (msg != null)
            {
                this.richTextBox1.Select(msg.StartIndex, msg.Msg.Length);
                this.richTextBox1.SelectionColor = Color.Green;
            }
            }
        }

        /// <summary>
        /// 获取图标
        /// </summary>
        public void GetIcon()
        {
            // Uses the first .ico file found in the start-up folder, if there is one.
            string path = System.Windows.Forms.Application.StartupPath;
            DirectoryInfo dir = new DirectoryInfo(path);
            FileInfo[] fileinfo = dir.GetFiles();

            foreach (FileInfo file in fileinfo)
            {
                if (file.Extension.ToLower().Equals(".ico"))
                {
                    this.Icon = new Icon(file.FullName);
                    return;
                }
            }
        }

        public void ShowUserLogin()
        {
            if (Langauge.Equals("English"))
            {
                MessageBox.Show("Need to log in to Skype to use!");
            }
            else
            {
                MessageBox.Show("需要登录Skype才能使用!");
            }
        }


        /// <summary>
        /// 用户界面加载时，加载头和图标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // An image file named ee.jpg is expected next to the executable. Image.FromFile throws
            // if it is absent.
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "ee.jpg");
            RTB_InsertImg.InsertImage(this.richTextBox2, Image.FromFile(path));

            GetIcon();

            // The placeholder is set with IsTextChang false so that its TextChanged does not
            // filter the list.
            if (Langauge.Equals("English"))
            {
                IsTextChang = false;
                this.richTextBox3.Text = "Search";
            }
            else
            {
                IsTextChang = false;
                this.richTextBox3.Text = "搜索";
            }


            ChangLangauge(Langauge);            
       
            //启动一个线程验证是否安装了正确的Skype
            InstallerThread = new Thread(new ParameterizedThreadStart(CheckAppSkype));
            // Checks the all-users installer key for a product name containing "Skype".
            CheckData check = new CheckData(true, "Skype");
            InstallerThread.IsBackground = true;
            InstallerThread.Start(check);


            //与Skype连接或登录 
            ConnectionThread = new Thread(new ThreadStart(ConnetionSkype));
            ConnectionThread.IsBackground = true;
            ConnectionThread.Start();
        }

        /// <summary>
        /// 选中台度树，下的所有节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking the root node checks or unchecks all contacts.
            if (e.Node.Level == 0)
            {
                bool isChecked = e.Node.Checked;

                foreach (TreeNode node in e.Node.Nodes)
                {
                    node.Checked = isChecked;
                }
            }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // A message made only of whitespace is rejected. The button is disabled during the
            // send, which runs on the UI thread.
            if (this.textBox1.Text.Trim() != "")
            {
                List<UserInfo> tempList = GetUserInfoList();
                if (tempList.Count == 0)
                {
                    if (Langauge.Equals("Chinese"))
                         MessageBox.Show("请选择联系人!");
                    else
                        MessageBox.Show("Please select a contact!");
                }
                else
                {
                    btnSendMsg.Enabled = false;
                    SendMsg(tempList, this.textBox1.Text);
                    this.textBox1.Clear();
                    btnSendMsg.Enabled = true;
                }
            }
            else
            {
                if (Langauge.Equals("Chinese"))
                    MessageBox.Show("消息内容不能为空！");
                else
                    MessageBox.Show("The content of the message can not be empty!");
            }
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (e.Node.Level != 0)
                {
                    // Shows the last-online time, city, country and status of the clicked contact.
                    // The root node has no UserInfo, so it is skipped.
                    UserInfo tempUser = e.Node.Tag as UserInfo;
                    string str = tempUser.UserData.LastOnline + "  " + tempUser.UserData.City + "  " + tempUser.UserData.Country;
                    label1.Text = str;
                    label2.Text = tempUser.UserState;
                    groupBox2.Text = tempUser.UserName;
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Opens the client's search dialog and also asks the host for real-time data.
            this.SkypeClient.Client.OpenSearchDialog();
            ProcessMessage.SendMsg(MianHandle, "GetRealData");
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            this.bl = true;

        }


        /// <summary>
        /// Closing is always cancelled. A LogOutForm centred over this form decides what happens
        /// next, using its reference to this form.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            int x = this.Width / 2; int y = this.Height / 2;
            e.Cancel = true;
            LogOutForm f = new LogOutForm();
            f.form1 = this;
            x -= f.Width / 2; y -= f.Height / 2;
            f.StartPosition = FormStartPosition.Manual;
            f.Location = this.PointToScreen(new Point(x, y));
            f.ShowDialog();
        }



        private void richTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Back)
            {
                e.SuppressKeyPress = false;
            }
        }

        private void richTextBox2_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void richTextBox2_KeyUp(object sender, KeyEventArgs e)
        {
            
        }



        /// <summary>
        /// IsTextChang false marks a change made by code (placeholder set or cleared), which is
        /// skipped once without filtering. ischang records whether the user's text is filtering the
        /// list.
        /// </summary>
        private void richTextBox3_TextChanged(object sender, EventArgs e)
        {

            if (richTextBox3.Text.Trim() != "")
            {
                if (IsTextChang)
                {
                    DataBindUserInfoByName(richTextBox3.Text);
                    ischang = true;
                }
                else
                {
                     IsTextChang = true;
                }

            }
            else
            {
                if (IsTextChang)
                {
                    DataBindUserInfoByName(null);
                    ischang = false;
                }
                else
                {
                    IsTextChang = true;
             
                }
            }
         
           
        }

        /// <summary>
        /// The placeholder is cleared on click only while no filter is active and the box is not
        /// already empty, since clearing an empty box raises no TextChanged to reset the flag.
        /// </summary>
        private void richTextBox3_Click(object sender, EventArgs e)
        {
            if (!ischang && this.richTextBox3.Text != "")
            {
                IsTextChang = false;
                 this.richTextBox3.Text = "";
            }
        }

        /// <summary>
        /// Leaving the box restores the placeholder unless a filter is active.
        /// </summary>
        private void richTextBox3_Leave(object sender, EventArgs e)
        {
            if (!ischang)
            {
                IsTextChang = false;
                if (Langauge.Equals("English"))
                    this.richTextBox3.Text = "Search";
                else
                    this.richTextBox3.Text = "搜索";
            }
        }
        #endregion
        private void Form1_Activated(object sender, EventArgs e)
        {

        }

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("联系人");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.gbUserList = new System.Windows.Forms.GroupBox();
            this.richTextBox3 = new System.Windows.Forms.RichTextBox();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.tvUserList = new System.Windows.Forms.TreeView();
            this.SkypeClient = new AxSKYPE4COMLib.AxSkype();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSendMsg = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbUserList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SkypeClient)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbUserList
            // 
            this.gbUserList.Controls.Add(this.richTextBox3);
            this.gbUserList.Controls.Add(this.richTextBox2);
            this.gbUserList.Controls.Add(this.tvUserList);
            this.gbUserList.Location = new System.Drawing.Point(6, 6);
            this.gbUserList.Name = "gbUserList";
            this.gbUserList.Size = new System.Drawing.Size(225, 596);
            this.gbUserList.TabIndex = 0;
            this.gbUserList.TabStop = false;
            this.gbUserList.Text = "用户列表";
            // 
            // richTextBox3
            // 
            this.richTextBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox3.Location = new System.Drawing.Point(30, 22);
            this.richTextBox3.Name = "richTextBox3";
            this.richTextBox3.Size = new System.Drawing.Size(189, 18);
            this.richTextBox3.TabIndex = 2;
            this.richTextBox3.Text = "搜索";
            this.richTextBox3.Click += new System.EventHandler(this.richTextBox3_Click);
            this.richTextBox3.TextChanged += new System.EventHandler(this.richTextBox3_TextChanged);
            this.richTextBox3.Leave += new System.EventHandler(this.richTextBox3_Leave);
            // 
            // richTextBox2
            // 
            this.richTextBox2.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox2.Enabled = false;
            this.richTextBox2.Location = new System.Drawing.Point(3, 18);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            this.richTextBox2.Size = new System.Drawing.Size(218, 23);
            this.richTextBox2.TabIndex = 1;
            this.richTextBox2.Text = "";
            this.richTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox2_KeyDown);
            this.richTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.richTextBox2_KeyPress);
            this.richTextBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.richTextBox2_KeyUp);
            // 
            // tvUserList
            // 
            this.tvUserList.CheckBoxes = true;
            this.tvUserList.Location = new System.Drawing.Point(6, 47);
            this.tvUserList.Name = "tvUserList";
            treeNode1.Name = "节点0";
            treeNode1.Text = "联系人";
            this.tvUserList.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvUserList.Size = new System.Drawing.Size(213, 519);
            this.tvUserList.TabIndex = 0;
            this.tvUserList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.tvUserList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // SkypeClient
            // 
            this.SkypeClient.Enabled = true;
            this.SkypeClient.Location = new System.Drawing.Point(322, 163);
            this.SkypeClient.Name = "SkypeClient";
            this.SkypeClient.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("SkypeClient.OcxState")));
            this.SkypeClient.Size = new System.Drawing.Size(192, 192);
            this.SkypeClient.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.btnSendMsg);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Location = new System.Drawing.Point(235, 11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(458, 592);
            this.panel1.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(253, 564);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 21);
            this.button1.TabIndex = 7;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(139, 564);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 21);
            this.button2.TabIndex = 6;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(6, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(446, 97);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(434, 21);
            this.label3.TabIndex = 5;
            this.label3.Text = "label3";
            this.label3.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(130, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "                        ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(130, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "                  ";
            // 
            // btnSendMsg
            // 
            this.btnSendMsg.Location = new System.Drawing.Point(374, 563);
            this.btnSendMsg.Name = "btnSendMsg";
            this.btnSendMsg.Size = new System.Drawing.Size(75, 21);
            this.btnSendMsg.TabIndex = 2;
            this.btnSendMsg.Text = "发送";
            this.btnSendMsg.UseVisualStyleBackColor = true;
            this.btnSendMsg.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(3, 416);
            this.textBox1.MaxLength = 1000;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(452, 142);
            this.textBox1.TabIndex = 1;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.richTextBox1.Location = new System.Drawing.Point(3, 105);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBox1.Size = new System.Drawing.Size(452, 306);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "dd.jpg");
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(696, 614);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.SkypeClient);
            this.Controls.Add(this.gbUserList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.Text = "Skype For Windows";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.gbUserList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SkypeClient)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbUserList;
        private System.Windows.Forms.TreeView tvUserList;
        private AxSKYPE4COMLib.AxSkype SkypeClient;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSendMsg;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.RichTextBox richTextBox3;
        private System.Windows.Forms.ToolTip toolTip1;

        #endregion

    }
}
