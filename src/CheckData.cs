namespace SkypeForWindows
{
    /// <summary>
    /// What the install check looks for: the all-users or the per-user installer key, and a
    /// text that the product name must contain.
    /// </summary>
    public class CheckData
    {
        public bool IsEveryOne { get; set; }

        public string Exename { get; set; }

        public CheckData(bool isEveryOne, string exename)
        {
            this.IsEveryOne = isEveryOne;
            this.Exename = exename;
        }
    }
}
