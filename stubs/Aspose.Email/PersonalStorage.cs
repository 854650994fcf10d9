// Stand-in for the PST part of Aspose.Email (a paid library, not to be had here). No served
// package reads or writes real PST/OST files, so a store is a plain XML file of its own:
//   <store>
//     <folder name="Inbox" class="IPF.Note">
//       <item class="IPM.Note"><Subject>Hi</Subject><From>ann@example.com</From>...</item>
//       <folder name="Sub" class="IPF.Note"/>
//     </folder>
//   </store>
// The <store> element is the root folder, "Top of Personal Folders". A folder's EntryId is its
// position below the root, so it is the same each time the file is opened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public class PersonalStorage : IDisposable
    {
        private readonly string path;
        private readonly XDocument document;
        internal bool changed;

        private PersonalStorage(string path, XDocument document)
        {
            this.path = path;
            this.document = document;
            RootFolder = new FolderInfo(this, null, document.Root, "0");
        }

        public FolderInfo RootFolder { get; }

        /// <summary>Opens a store file; a file that is not a store throws.</summary>
        public static PersonalStorage FromFile(string path)
        {
            XDocument document = XDocument.Load(path);
            if (document.Root.Name != "store")
            {
                throw new InvalidDataException("Not a personal storage file: " + path);
            }
            return new PersonalStorage(path, document);
        }

        /// <summary>Makes a new, empty store; it is written when disposed.</summary>
        public static PersonalStorage Create(string path)
        {
            return new PersonalStorage(path, new XDocument(new XElement("store"))) { changed = true };
        }

        public FolderInfo GetFolderById(string entryId)
        {
            FolderInfo folder = RootFolder;
            foreach (string position in entryId.Split('.').Skip(1))
            {
                folder = folder.GetSubFolders()[int.Parse(position)];
            }
            return folder;
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            return MapiMessage.FromXml(messageInfo.element);
        }

        public void Dispose()
        {
            if (changed)
            {
                document.Save(path);
                changed = false;
            }
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage store;
        private readonly FolderInfo parent;
        private readonly XElement element;

        internal FolderInfo(PersonalStorage store, FolderInfo parent, XElement element, string entryId)
        {
            this.store = store;
            this.parent = parent;
            this.element = element;
            EntryId = entryId;
        }

        public string EntryId { get; }

        public string DisplayName
        {
            get { return parent == null ? "Top of Personal Folders" : (string)element.Attribute("name") ?? ""; }
        }

        public string ContainerClass
        {
            get { return (string)element.Attribute("class") ?? ""; }
        }

        public int ContentCount
        {
            get { return element.Elements("item").Count(); }
        }

        public string RetrieveFullPath()
        {
            return parent == null ? DisplayName : parent.RetrieveFullPath() + "\\" + DisplayName;
        }

        public List<FolderInfo> GetSubFolders()
        {
            return element.Elements("folder").Select((e, i) => new FolderInfo(store, this, e, EntryId + "." + i)).ToList();
        }

        /// <summary>The folder's items; the stand-in reads them all whether or not lazy is asked.</summary>
        public MessageInfoCollection GetContents(bool lazy = false)
        {
            MessageInfoCollection contents = new MessageInfoCollection();
            contents.AddRange(element.Elements("item").Select(e => new MessageInfo(e)));
            return contents;
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            XElement folder = new XElement("folder", new XAttribute("name", name), new XAttribute("class", containerClass ?? ""));
            element.Add(folder);
            store.changed = true;
            return new FolderInfo(store, this, folder, EntryId + "." + (element.Elements("folder").Count() - 1));
        }

        public void AddMessage(MapiMessage message)
        {
            element.Add(message.ToXml());
            store.changed = true;
        }
    }

    public class MessageInfo
    {
        internal readonly XElement element;

        internal MessageInfo(XElement element)
        {
            this.element = element;
        }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }
}
