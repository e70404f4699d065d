using System.Collections.Generic;

namespace SkypeForWindows
{
    /// <summary>
    /// The host's answer and the handles waiting for it, handed to SendMsg(object).
    /// </summary>
    public class SendObj
    {
        public string msg;

        public List<string> strlist;
    }
}
