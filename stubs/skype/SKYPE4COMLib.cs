// Stand-in for the Skype client's COM library (SKYPE4COMLib): only the members that the program
// calls. The client's state is a plain text file, see AxSkype.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SKYPE4COMLib
{
    public enum TOnlineStatus { olsUnknown, olsOffline, olsOnline, olsAway, olsNotAvailable, olsDoNotDisturb, olsSkypeOut, olsSkypeMe }

    public enum TUserStatus { cusUnknown, cusOffline, cusOnline, cusAway, cusNotAvailable, cusDoNotDisturb, cusInvisible, cusLoggedOut, cusSkypeMe }

    public enum TChatMessageStatus { cmsUnknown, cmsSending, cmsSent, cmsReceived, cmsRead }

    public enum TAttachmentStatus { apiAttachUnknown, apiAttachSuccess, apiAttachPendingAuthorization, apiAttachRefused, apiAttachNotAvailable, apiAttachAvailable }

    public enum TConnectionStatus { conOffline, conConnecting, conOnline }

    public class User
    {
        public string Handle { get; set; }

        public TOnlineStatus OnlineStatus { get; set; }

        public DateTime LastOnline { get; set; }

        public string City { get; set; }

        public string Country { get; set; }
    }

    public class UserCollection : IEnumerable
    {
        private readonly List<User> users;

        public UserCollection(List<User> users)
        {
            this.users = users;
        }

        public IEnumerator GetEnumerator()
        {
            return users.GetEnumerator();
        }
    }

    public class ChatMessage
    {
        public int Id { get; set; }

        public string Body { get; set; }

        public User Sender { get; set; }

        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// The client runs while its state file, named by SKYPE_STANDIN, exists.
    /// </summary>
    public class Client
    {
        public static string StatePath
        {
            get { return Environment.GetEnvironmentVariable("SKYPE_STANDIN") ?? "client.txt"; }
        }

        public bool IsRunning
        {
            get { return File.Exists(StatePath); }
        }

        /// <summary>
        /// Starts a client where nobody is signed in.
        /// </summary>
        public void Start(bool minimized, bool nosplash)
        {
            if (!IsRunning)
            {
                File.WriteAllText(StatePath, "");
            }
        }

        public void OpenSearchDialog()
        {
            Console.WriteLine("OpenSearchDialog");
        }
    }
}
