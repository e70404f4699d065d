// Stand-in for the Skype4COM ActiveX control (AxSKYPE4COMLib.AxSkype): only the members that the
// program calls. The client's state is the text file named by SKYPE_STANDIN; each line is a
// command, applied once, in order:
//   me <handle> <TUserStatus>                        the signed-in account
//   friend <handle> <TOnlineStatus> [city] [country]  a contact, or a known contact's new status
//   msg <handle> <body...>                           that contact sends a chat message
//   attach <TAttachmentStatus>                       the API connection changes
// Attach reads the file, then watches it for appended lines and raises their events on the UI
// thread, as an ActiveX control does.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SKYPE4COMLib;

namespace AxSKYPE4COMLib
{
    public delegate void _ISkypeEvents_MessageStatusEventHandler(object sender, _ISkypeEvents_MessageStatusEvent e);
    public delegate void _ISkypeEvents_SmsTargetStatusChangedEventHandler(object sender, _ISkypeEvents_SmsTargetStatusChangedEvent e);
    public delegate void _ISkypeEvents_SmsMessageStatusChangedEventHandler(object sender, _ISkypeEvents_SmsMessageStatusChangedEvent e);
    public delegate void _ISkypeEvents_UserStatusEventHandler(object sender, _ISkypeEvents_UserStatusEvent e);
    public delegate void _ISkypeEvents_OnlineStatusEventHandler(object sender, _ISkypeEvents_OnlineStatusEvent e);
    public delegate void _ISkypeEvents_AttachmentStatusEventHandler(object sender, _ISkypeEvents_AttachmentStatusEvent e);

    public class _ISkypeEvents_MessageStatusEvent
    {
        public ChatMessage pMessage;
        public TChatMessageStatus status;

        public _ISkypeEvents_MessageStatusEvent(ChatMessage pMessage, TChatMessageStatus status)
        {
            this.pMessage = pMessage;
            this.status = status;
        }
    }

    public class _ISkypeEvents_SmsTargetStatusChangedEvent
    {
    }

    public class _ISkypeEvents_SmsMessageStatusChangedEvent
    {
    }

    public class _ISkypeEvents_UserStatusEvent
    {
        public TUserStatus status;

        public _ISkypeEvents_UserStatusEvent(TUserStatus status)
        {
            this.status = status;
        }
    }

    public class _ISkypeEvents_OnlineStatusEvent
    {
        public User pUser;
        public TOnlineStatus status;

        public _ISkypeEvents_OnlineStatusEvent(User pUser, TOnlineStatus status)
        {
            this.pUser = pUser;
            this.status = status;
        }
    }

    public class _ISkypeEvents_AttachmentStatusEvent
    {
        public TAttachmentStatus status;

        public _ISkypeEvents_AttachmentStatusEvent(TAttachmentStatus status)
        {
            this.status = status;
        }
    }

    public class AxSkype : Control, ISupportInitialize
    {
        private static int lastId;
        private readonly object sync = new object();
        private readonly List<User> friends = new List<User>();
        private readonly Client client = new Client();
        private System.Threading.Timer watcher;
        private long position;
        private bool attached;
        private string currentUserHandle = "";
        private TUserStatus currentUserStatus = TUserStatus.cusUnknown;

        public event _ISkypeEvents_MessageStatusEventHandler MessageStatus;
        public event _ISkypeEvents_SmsTargetStatusChangedEventHandler SmsTargetStatusChanged;
        public event _ISkypeEvents_SmsMessageStatusChangedEventHandler SmsMessageStatusChanged;
        public event _ISkypeEvents_UserStatusEventHandler UserStatus;
        public event _ISkypeEvents_OnlineStatusEventHandler OnlineStatus;
        public event _ISkypeEvents_AttachmentStatusEventHandler AttachmentStatusEvent;

        /// <summary>
        /// AxHost uses OcxState to save and restore the ActiveX control's state; here the value is
        /// only stored.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public Client Client
        {
            get { return client; }
        }

        public string CurrentUserHandle
        {
            get { lock (sync) { return currentUserHandle; } }
        }

        public TUserStatus CurrentUserStatus
        {
            get { lock (sync) { return currentUserStatus; } }
        }

        public TConnectionStatus ConnectionStatus
        {
            get
            {
                lock (sync)
                {
                    bool signedIn = currentUserStatus != TUserStatus.cusOffline && currentUserStatus != TUserStatus.cusLoggedOut && currentUserStatus != TUserStatus.cusUnknown;
                    return attached && signedIn ? TConnectionStatus.conOnline : TConnectionStatus.conOffline;
                }
            }
        }

        public UserCollection Friends
        {
            get { lock (sync) { return new UserCollection(new List<User>(friends)); } }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Both arguments are ignored and the attachment always succeeds at once, raising pending
        /// authorisation and then success. The Skype4COM control asks the client instead, and the
        /// user may refuse.
        /// </summary>
        public void Attach(int protocol, bool wait)
        {
            lock (sync)
            {
                if (watcher == null)
                {
                    foreach (string line in ReadNewLines())
                    {
                        Apply(line);
                    }
                    watcher = new System.Threading.Timer(Watch, null, 200, 200);
                }
                attached = true;
            }
            RaiseAttachmentStatus(TAttachmentStatus.apiAttachPendingAuthorization);
            RaiseAttachmentStatus(TAttachmentStatus.apiAttachSuccess);
        }

        /// <summary>
        /// Sends a chat message as the signed-in account; safe from any thread.
        /// </summary>
        public ChatMessage SendMessage(string handle, string body)
        {
            // Nothing reaches the contact: the text goes to the console and the sent status is
            // raised at once. Skype4COM delivers the message through the client.
            ChatMessage chat = NewChat(new User { Handle = CurrentUserHandle }, body);
            Console.WriteLine(handle + ": " + body);
            Raise(delegate { if (MessageStatus != null) MessageStatus(this, new _ISkypeEvents_MessageStatusEvent(chat, TChatMessageStatus.cmsSent)); });
            return chat;
        }

        protected override void Dispose(bool disposing)
        {
            lock (sync)
            {
                if (watcher != null)
                {
                    watcher.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void Watch(object state)
        {
            List<MethodInvoker> events = new List<MethodInvoker>();
            lock (sync)
            {
                foreach (string line in ReadNewLines())
                {
                    MethodInvoker raise = Apply(line);
                    if (raise != null)
                    {
                        events.Add(raise);
                    }
                }
            }
            foreach (MethodInvoker raise in events)
            {
                Raise(raise);
            }
        }

        private void RaiseAttachmentStatus(TAttachmentStatus status)
        {
            Raise(delegate { OnAttachmentStatus(status); });
        }

        private void OnAttachmentStatus(TAttachmentStatus status)
        {
            if (AttachmentStatusEvent != null) AttachmentStatusEvent(this, new _ISkypeEvents_AttachmentStatusEvent(status));
        }

        /// <summary>
        /// A chat message with a fresh id, stamped now.
        /// </summary>
        private static ChatMessage NewChat(User sender, string body)
        {
            ChatMessage chat = new ChatMessage();
            chat.Id = Interlocked.Increment(ref lastId);
            chat.Body = body;
            chat.Sender = sender;
            chat.Timestamp = DateTime.Now;
            return chat;
        }

        private void Raise(MethodInvoker raise)
        {
            try
            {
                BeginInvoke(raise);
            }
            catch (InvalidOperationException)
            {
                // The control has no window (yet or any more): nobody is listening.
            }
        }

        /// <summary>
        /// Applies one command to the client's state and returns what raises its event.
        /// </summary>
        private MethodInvoker Apply(string line)
        {
            string[] words = line.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words[0])
                {
                    case "me":
                        {
                            currentUserHandle = words[1];
                            TUserStatus status = (TUserStatus)Enum.Parse(typeof(TUserStatus), words[2].Trim());
                            currentUserStatus = status;
                            return delegate { if (UserStatus != null) UserStatus(this, new _ISkypeEvents_UserStatusEvent(status)); };
                        }
                    case "friend":
                        {
                            string[] rest = words[2].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            TOnlineStatus status = (TOnlineStatus)Enum.Parse(typeof(TOnlineStatus), rest[0]);
                            User user = friends.Find(u => u.Handle == words[1]);
                            if (user == null)
                            {
                                user = new User { Handle = words[1] };
                                friends.Add(user);
                            }
                            user.OnlineStatus = status;
                            user.LastOnline = DateTime.Now;
                            if (rest.Length > 1) user.City = rest[1];
                            if (rest.Length > 2) user.Country = rest[2];
                            return delegate { if (OnlineStatus != null) OnlineStatus(this, new _ISkypeEvents_OnlineStatusEvent(user, status)); };
                        }
                    case "msg":
                        {
                            ChatMessage chat = NewChat(friends.Find(u => u.Handle == words[1]) ?? new User { Handle = words[1] }, words[2]);
                            return delegate { if (MessageStatus != null) MessageStatus(this, new _ISkypeEvents_MessageStatusEvent(chat, TChatMessageStatus.cmsReceived)); };
                        }
                    case "attach":
                        {
                            TAttachmentStatus status = (TAttachmentStatus)Enum.Parse(typeof(TAttachmentStatus), words[1].Trim());
                            attached = status == TAttachmentStatus.apiAttachSuccess;
                            return delegate { OnAttachmentStatus(status); };
                        }
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException)
            {
            }
            Console.Error.WriteLine("Skype stand-in: cannot read the line \"" + line + "\"");
            return null;
        }

        /// <summary>
        /// The whole lines appended to the state file since the last read.
        /// </summary>
        private List<string> ReadNewLines()
        {
            List<string> lines = new List<string>();
            if (!File.Exists(Client.StatePath))
            {
                return lines;
            }
            using (FileStream stream = new FileStream(Client.StatePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (stream.Length < position)
                {
                    position = 0;
                }
                stream.Position = position;
                byte[] bytes = new byte[stream.Length - position];
                int count = stream.Read(bytes, 0, bytes.Length);
                int end = count == 0 ? 0 : Array.LastIndexOf(bytes, (byte)'\n', count - 1) + 1;
                position += end;
                foreach (string line in Encoding.UTF8.GetString(bytes, 0, end).Split('\n'))
                {
                    if (line.Trim() != "")
                    {
                        lines.Add(line.TrimEnd('\r'));
                    }
                }
            }
            return lines;
        }
    }
}
