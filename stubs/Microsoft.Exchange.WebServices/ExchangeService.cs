// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices, not served here). Exchange
// itself can't be had, so the mailbox is kept on this machine and no address is contacted: the
// directory that the environment variable LANLANEX_EWS_MAILBOXES names (default: LanlaNex-EWS in
// the temp folder) holds one subfolder per user name; in it, a directory is a folder (its folder
// class in the file .folderclass) and a file is an item: mail as its .eml MIME content, other
// items as the fields that were set, one "Name: value" line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName { MsgFolderRoot, Inbox }

    public enum MapiPropertyType { Integer }

    public enum FileAsMapping { None, SurnameCommaGivenName }

    public enum PhysicalAddressKey { Business, Home, Other }

    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }

    public enum PhoneNumberKey
    {
        AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone, HomeFax,
        HomePhone, HomePhone2, Isdn, MobilePhone, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone
    }

    public enum TaskStatus { NotStarted, InProgress, Completed, WaitingOnOthers, Deferred }

    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string message) : base(message) { }
    }

    public class WebCredentials
    {
        public WebCredentials(string username, string password)
        {
            UserName = username;
            Password = password;
        }

        public string UserName { get; }
        public string Password { get; }
    }

    public class ExchangeService
    {
        public WebCredentials Credentials { get; set; }
        public Uri Url { get; set; }

        /// <summary>The user's mailbox directory; without credentials and an address there is none.</summary>
        internal string MailboxPath
        {
            get
            {
                if (Credentials == null || string.IsNullOrEmpty(Credentials.UserName) || Url == null)
                {
                    throw new ServiceResponseException("The request failed: the service has no credentials or no URL.");
                }
                string root = Environment.GetEnvironmentVariable("LANLANEX_EWS_MAILBOXES");
                return Path.Combine(string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "LanlaNex-EWS") : root, Credentials.UserName);
            }
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            FindFoldersResults results = new FindFoldersResults();
            results.AddRange(Directory.GetDirectories(parentFolderId.Path).OrderBy(d => d).Take(view.PageSize).Select(d => new Folder(this, d)));
            return results;
        }
    }

    public class FolderId
    {
        internal FolderId(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; }
    }

    public class FindFoldersResults : List<Folder>
    {
    }

    public class Folder
    {
        /// <summary>A new folder; Save makes it in the service's mailbox.</summary>
        public Folder(ExchangeService service)
        {
        }

        internal Folder(ExchangeService service, string path) : this(service)
        {
            Id = new FolderId(path);
            DisplayName = System.IO.Path.GetFileName(path);
            string classFile = System.IO.Path.Combine(path, ".folderclass");
            FolderClass = File.Exists(classFile) ? File.ReadAllText(classFile) : "IPF.Note";
        }

        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            string path = service.MailboxPath;
            if (name == WellKnownFolderName.Inbox)
            {
                path = System.IO.Path.Combine(path, "Inbox");
            }
            Directory.CreateDirectory(path);
            return new Folder(service, path);
        }

        public void Save(FolderId parentFolderId)
        {
            string path = System.IO.Path.Combine(parentFolderId.Path, DisplayName);
            if (Directory.Exists(path))
            {
                throw new ServiceResponseException("A folder with the specified name already exists.");
            }
            Directory.CreateDirectory(path);
            File.WriteAllText(System.IO.Path.Combine(path, ".folderclass"), FolderClass ?? "IPF.Note");
            Id = new FolderId(path);
        }
    }
}
