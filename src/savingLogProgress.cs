namespace LanlaNex
{
    /// <summary>
    /// One log row of the Gmail / IMAP migration: a folder and how many of its items were saved.
    /// </summary>
    public class savingLogProgress
    {
        public string mailbox_name { get; set; }
        public string folder_path { get; set; }
        public int loaded_message_count { get; set; }
        public int saved_message_count { get; set; }
    }
}
