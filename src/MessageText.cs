namespace SkypeForWindows
{
    /// <summary>
    /// Where a logged message's body starts in the log, and the text that was written.
    /// </summary>
    public class MessageText
    {
        public int StartIndex { get; set; }

        public string Msg { get; set; }

        public MessageText(int startIndex, string msg)
        {
            this.StartIndex = startIndex;
            this.Msg = msg;
        }
    }
}
