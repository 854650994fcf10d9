// Stand-in for Aspose.Email's IMAP client (a paid library, not to be had here). It hands on to
// MailKit's ImapClient: the constructor connects and logs in (port 993 with TLS, others with
// STARTTLS where the server offers it), and folders are named by their full path in the
// server's delimiter.
using System;
using System.Collections.Generic;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        internal ImapFolderInfo(IMailFolder folder)
        {
            Name = folder.FullName;
        }

        public string Name { get; }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo>
    {
    }

    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        public ImapClient(string host, int port, string username, string password)
        {
            client.Connect(host, port, SecureSocketOptions.Auto);
            client.Authenticate(username, password);
        }

        public string Delimiter
        {
            get { return client.PersonalNamespaces[0].DirectorySeparator.ToString(); }
        }

        public ImapFolderInfo CurrentFolder { get; private set; }

        public bool ExistFolder(string folderName)
        {
            try
            {
                client.GetFolder(folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        public void CreateFolder(string folderName)
        {
            int last = folderName.LastIndexOf(Delimiter);
            IMailFolder parent = last < 0 ? client.GetFolder(client.PersonalNamespaces[0]) : client.GetFolder(folderName.Substring(0, last));
            parent.Create(folderName.Substring(last + 1), true);
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            return new ImapFolderInfo(client.GetFolder(folderName));
        }

        public void SelectFolder(string folderName)
        {
            IMailFolder folder = client.GetFolder(folderName);
            folder.Open(FolderAccess.ReadWrite);
            CurrentFolder = new ImapFolderInfo(folder);
        }

        public void SubscribeFolder(string folderName)
        {
            client.GetFolder(folderName).Subscribe();
        }

        /// <summary>Appends a saved .eml file to the folder.</summary>
        public void AppendMessage(string folderName, string fileName)
        {
            client.GetFolder(folderName).Append(MimeMessage.Load(fileName));
        }

        public ImapFolderInfoCollection ListFolders()
        {
            ImapFolderInfoCollection folders = new ImapFolderInfoCollection();
            foreach (IMailFolder folder in client.GetFolders(client.PersonalNamespaces[0]))
            {
                folders.Add(new ImapFolderInfo(folder));
            }
            return folders;
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
