using SKYPE4COMLib;

namespace SkypeForWindows
{
    /// <summary>
    /// A contact as the list shows it: its handle, its status text in the current language and
    /// the client's User behind it.
    /// </summary>
    public class UserInfo
    {
        public string UserName { get; set; }

        public string UserState { get; set; }

        public User UserData { get; set; }

        public UserInfo(string userName, string userState, User user)
        {
            this.UserName = userName;
            this.UserState = userState;
            this.UserData = user;
        }
    }
}
