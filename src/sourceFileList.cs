using System.Collections.Generic;

namespace LanlaNex
{
    /// <summary>
    /// One chosen store file. FolderList stays null when the file could not be opened.
    /// Mailbox and Status are shown by the Gmail / IMAP migration.
    /// </summary>
    public class sourceFileList
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public List<clsFolderList> FolderList { get; set; }
        public string Mailbox { get; set; }
        public string Status { get; set; }
    }
}
