// Stand-in for the EWS Managed API's items (not served here); see ExchangeService.cs for where
// they are kept. Saving an item writes every property that was set as a "Name: value" line, a
// dictionary entry as "Name[Key]: value", and each attachment as a file beside the item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType type)
        {
            Tag = tag;
            Type = type;
        }

        public int Tag { get; }
        public MapiPropertyType Type { get; }
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; }
        public byte[] Content { get; }
    }

    public class FileAttachment
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }

    public class AttachmentCollection : List<FileAttachment>
    {
        public FileAttachment AddFileAttachment(string name, byte[] content)
        {
            FileAttachment attachment = new FileAttachment { Name = name, Content = content };
            Add(attachment);
            return attachment;
        }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? Address : Name + " <" + Address + ">";
        }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }

        public override string ToString()
        {
            return string.Join("; ", Street, City, State, PostalCode, CountryOrRegion);
        }
    }

    public class PhysicalAddressDictionary : Dictionary<PhysicalAddressKey, PhysicalAddressEntry> { }

    public class EmailAddressDictionary : Dictionary<EmailAddressKey, EmailAddress> { }

    public class PhoneNumberDictionary : Dictionary<PhoneNumberKey, string> { }

    public abstract class Item
    {
        private readonly Dictionary<int, object> extendedProperties = new Dictionary<int, object>();

        /// <summary>A new item; Save writes it into a folder of the service's mailbox.</summary>
        protected Item(ExchangeService service)
        {
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
        {
            // Only the tag is kept, so this stub ignores the definition's MAPI type, which EWS
            // sends along with the value.
            extendedProperties[definition.Tag] = value;
        }

        /// <summary>Writes the item into the folder under a new name.</summary>
        public void Save(FolderId parentFolderId)
        {
            string path = Path.Combine(parentFolderId.Path, Guid.NewGuid().ToString("N"));
            foreach (FileAttachment attachment in Attachments)
            {
                File.WriteAllBytes(path + "." + attachment.Name, attachment.Content);
            }
            Write(path);
        }

        protected virtual void Write(string path)
        {
            StringBuilder fields = new StringBuilder();
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                object value = property.GetValue(this, null);
                if (value is IDictionary)
                {
                    foreach (DictionaryEntry entry in (IDictionary)value)
                    {
                        fields.Append(property.Name + "[" + entry.Key + "]: " + entry.Value + "\r\n");
                    }
                }
                else if (value != null && !(value is IList) && value.ToString() != "")
                {
                    fields.Append(property.Name + ": " + (value is DateTime ? ((DateTime)value).ToString("o") : value) + "\r\n");
                }
            }
            foreach (KeyValuePair<int, object> extended in extendedProperties)
            {
                fields.Append("ExtendedProperty[0x" + extended.Key.ToString("X4") + "]: " + extended.Value + "\r\n");
            }
            File.WriteAllText(path + "." + GetType().Name.ToLowerInvariant(), fields.ToString());
        }
    }

    public class EmailMessage : Item
    {
        /// <summary>
        /// The service is passed on but dropped by Item's constructor, so an item here is bound to
        /// no mailbox session. An EWS item keeps the service it was made with and saves through it.
        /// </summary>
        public EmailMessage(ExchangeService service) : base(service) { }

        public string ItemClass { get; set; }
        public MimeContent MimeContent { get; set; }

        /// <summary>Mail with MIME content is kept as that content, in an .eml file.</summary>
        protected override void Write(string path)
        {
            // Once MIME content is set, this stub writes only that content and drops Subject,
            // Body, ItemClass and any extended properties, whereas EWS sends the other set
            // properties along with the MIME content.
            if (MimeContent == null)
            {
                base.Write(path);
            }
            else
            {
                File.WriteAllBytes(path + ".eml", MimeContent.Content);
            }
        }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service) { }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public FileAsMapping FileAsMapping { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string Manager { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string JobTitle { get; set; }
        public string AssistantName { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
        public PhysicalAddressDictionary PhysicalAddresses { get; } = new PhysicalAddressDictionary();
        public EmailAddressDictionary EmailAddresses { get; } = new EmailAddressDictionary();
        public PhoneNumberDictionary PhoneNumbers { get; } = new PhoneNumberDictionary();
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service) { }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service) { }

        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
        public TaskStatus Status { get; set; }
    }
}
