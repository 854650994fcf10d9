// Stand-in for Aspose.Email's contact, appointment, task and note items (a paid library, not to
// be had here). Each reads its fields from the message's named properties: a contact's group
// member reads the property named by the group's prefix and the member, such as "GivenName",
// "HomeCity", "Email1EmailAddress" or "MobileTelephoneNumber"; a fax number reads "HomeFax" or
// "BusinessFax". vCard and iCalendar text is written here directly; a contact, appointment or task
// is handed to MsgKit's own class for the .msg save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Aspose.Email.Calendar;

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat { Ics }
}

namespace Aspose.Email.Mapi
{
    public enum ContactSaveFormat { VCard }

    public enum MapiTaskStatus { NotStarted, InProgress, Complete, Waiting, Deferred }

    public class MapiPropertySet
    {
        private readonly MapiMessage message;
        private readonly string prefix;

        internal MapiPropertySet(MapiMessage message, string prefix)
        {
            this.message = message;
            this.prefix = prefix;
        }

        protected string Get([CallerMemberName] string name = null)
        {
            return message.Get(prefix + name);
        }
    }

    public class MapiContactNamePropertySet : MapiPropertySet
    {
        internal MapiContactNamePropertySet(MapiMessage message) : base(message, "") { }
        public string DisplayName { get { return Get(); } }
        public string GivenName { get { return Get(); } }
        public string MiddleName { get { return Get(); } }
        public string Surname { get { return Get(); } }
        public string Initials { get { return Get(); } }
        public string Nickname { get { return Get(); } }
    }

    public class MapiContactProfessionalPropertySet : MapiPropertySet
    {
        internal MapiContactProfessionalPropertySet(MapiMessage message) : base(message, "") { }
        public string CompanyName { get { return Get(); } }
        public string DepartmentName { get { return Get(); } }
        public string ManagerName { get { return Get(); } }
        public string OfficeLocation { get { return Get(); } }
        public string Profession { get { return Get(); } }
        public string Title { get { return Get(); } }
        public string Assistant { get { return Get(); } }
    }

    public class MapiContactPersonalInfoPropertySet : MapiPropertySet
    {
        internal MapiContactPersonalInfoPropertySet(MapiMessage message) : base(message, "") { }
        public string PersonalHomePage { get { return Get(); } }
        public string BusinessHomePage { get { return Get(); } }
        public string SpouseName { get { return Get(); } }
    }

    public class MapiContactPhysicalAddress : MapiPropertySet
    {
        internal MapiContactPhysicalAddress(MapiMessage message, string prefix) : base(message, prefix) { }
        public string Address { get { return Get(); } }
        public string City { get { return Get(); } }
        public string Country { get { return Get(); } }
        public string CountryCode { get { return Get(); } }
        public string PostalCode { get { return Get(); } }
        public string PostOfficeBox { get { return Get(); } }
        public string StateOrProvince { get { return Get(); } }
        public string Street { get { return Get(); } }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        internal MapiContactPhysicalAddressPropertySet(MapiMessage message)
        {
            HomeAddress = new MapiContactPhysicalAddress(message, "Home");
            WorkAddress = new MapiContactPhysicalAddress(message, "Work");
            OtherAddress = new MapiContactPhysicalAddress(message, "Other");
        }
        public MapiContactPhysicalAddress HomeAddress { get; }
        public MapiContactPhysicalAddress WorkAddress { get; }
        public MapiContactPhysicalAddress OtherAddress { get; }
    }

    public class MapiContactElectronicAddress : MapiPropertySet
    {
        internal MapiContactElectronicAddress(MapiMessage message, string prefix) : base(message, prefix) { }
        public string DisplayName { get { return Get(); } }
        public string EmailAddress { get { return Get(); } }
        public string FaxNumber { get { return Get(""); } }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        internal MapiContactElectronicAddressPropertySet(MapiMessage message)
        {
            Email1 = new MapiContactElectronicAddress(message, "Email1");
            Email2 = new MapiContactElectronicAddress(message, "Email2");
            Email3 = new MapiContactElectronicAddress(message, "Email3");
            HomeFax = new MapiContactElectronicAddress(message, "HomeFax");
            BusinessFax = new MapiContactElectronicAddress(message, "BusinessFax");
        }
        public MapiContactElectronicAddress Email1 { get; }
        public MapiContactElectronicAddress Email2 { get; }
        public MapiContactElectronicAddress Email3 { get; }
        public MapiContactElectronicAddress HomeFax { get; }
        public MapiContactElectronicAddress BusinessFax { get; }
    }

    public class MapiContactTelephonePropertySet : MapiPropertySet
    {
        internal MapiContactTelephonePropertySet(MapiMessage message) : base(message, "") { }
        public string AssistantTelephoneNumber { get { return Get(); } }
        public string Business2TelephoneNumber { get { return Get(); } }
        public string BusinessTelephoneNumber { get { return Get(); } }
        public string CallbackTelephoneNumber { get { return Get(); } }
        public string CarTelephoneNumber { get { return Get(); } }
        public string CompanyMainTelephoneNumber { get { return Get(); } }
        public string Home2TelephoneNumber { get { return Get(); } }
        public string HomeTelephoneNumber { get { return Get(); } }
        public string IsdnNumber { get { return Get(); } }
        public string MobileTelephoneNumber { get { return Get(); } }
        public string OtherTelephoneNumber { get { return Get(); } }
        public string PagerTelephoneNumber { get { return Get(); } }
        public string PrimaryTelephoneNumber { get { return Get(); } }
        public string RadioTelephoneNumber { get { return Get(); } }
        public string TelexNumber { get { return Get(); } }
        public string TtyTddPhoneNumber { get { return Get(); } }
    }

    public class MapiContact : MapiMessage
    {
        internal MapiContact(MapiMessage message) : base(message) { }

        public MapiContactNamePropertySet NameInfo { get { return new MapiContactNamePropertySet(this); } }
        public MapiContactProfessionalPropertySet ProfessionalInfo { get { return new MapiContactProfessionalPropertySet(this); } }
        public MapiContactPersonalInfoPropertySet PersonalInfo { get { return new MapiContactPersonalInfoPropertySet(this); } }
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get { return new MapiContactPhysicalAddressPropertySet(this); } }
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get { return new MapiContactElectronicAddressPropertySet(this); } }
        public MapiContactTelephonePropertySet Telephones { get { return new MapiContactTelephonePropertySet(this); } }

        /// <summary>Saves an Outlook contact message with the fields that the vCard holds.</summary>
        internal override void SaveMsg(string fileName, MsgKit.Sender sender)
        {
            MapiContactNamePropertySet name = NameInfo;
            MapiContactTelephonePropertySet phones = Telephones;
            using (MsgKit.Contact contact = new MsgKit.Contact(sender, Subject ?? "")
            {
                GivenName = name.GivenName,
                MiddleName = name.MiddleName,
                SurName = name.Surname,
                NickName = name.Nickname,
                DepartmentName = ProfessionalInfo.DepartmentName,
                Title = ProfessionalInfo.Title,
                PersonalHomePage = PersonalInfo.PersonalHomePage,
                Email1 = MsgAddress(ElectronicAddresses.Email1),
                Email2 = MsgAddress(ElectronicAddresses.Email2),
                Email3 = MsgAddress(ElectronicAddresses.Email3),
                MobileTelephoneNumber = phones.MobileTelephoneNumber,
                PagerTelephoneNumber = phones.PagerTelephoneNumber,
                Business = new MsgKit.ContactBusiness { TelephoneNumber = phones.BusinessTelephoneNumber, FaxNumber = ElectronicAddresses.BusinessFax.FaxNumber, HomePage = PersonalInfo.BusinessHomePage },
                Home = MsgAddress(new MsgKit.ContactHome { TelephoneNumber = phones.HomeTelephoneNumber, FaxNumber = ElectronicAddresses.HomeFax.FaxNumber }, PhysicalAddresses.HomeAddress),
                Work = MsgAddress(new MsgKit.ContactWork(), PhysicalAddresses.WorkAddress),
                Other = MsgAddress(new MsgKit.ContactOther(), PhysicalAddresses.OtherAddress)
            })
            {
                Fill(contact).Save(fileName);
            }
        }

        private static MsgKit.Address MsgAddress(MapiContactElectronicAddress email)
        {
            return email.EmailAddress == null ? null : new MsgKit.Address(email.EmailAddress, email.DisplayName ?? email.EmailAddress);
        }

        private static T MsgAddress<T>(T msg, MapiContactPhysicalAddress address) where T : MsgKit.ContactCommon
        {
            msg.Street = address.Street ?? address.Address;
            msg.City = address.City;
            msg.PostalCode = address.PostalCode;
            msg.Country = address.Country;
            return msg;
        }

        /// <summary>Writes the contact as vCard 3.0 text.</summary>
        public void Save(string fileName, ContactSaveFormat format)
        {
            // format is not read, so this stub always writes vCard 3.0 text, while Aspose.Email's
            // ContactSaveFormat also offers Msg.
            StringBuilder card = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            MapiContactNamePropertySet name = NameInfo;
            Line(card, "N", Escape(name.Surname) + ";" + Escape(name.GivenName) + ";" + Escape(name.MiddleName) + ";;");
            Line(card, "FN", Escape(name.DisplayName ?? (name.GivenName + " " + name.Surname).Trim()));
            Line(card, "NICKNAME", Escape(name.Nickname));
            Line(card, "ORG", ProfessionalInfo.CompanyName == null ? null : Escape(ProfessionalInfo.CompanyName) + ";" + Escape(ProfessionalInfo.DepartmentName));
            Line(card, "TITLE", Escape(ProfessionalInfo.Title));
            foreach (MapiContactElectronicAddress email in new[] { ElectronicAddresses.Email1, ElectronicAddresses.Email2, ElectronicAddresses.Email3 })
            {
                Line(card, "EMAIL;TYPE=INTERNET", Escape(email.EmailAddress));
            }
            MapiContactTelephonePropertySet phones = Telephones;
            Line(card, "TEL;TYPE=WORK,VOICE", Escape(phones.BusinessTelephoneNumber));
            Line(card, "TEL;TYPE=HOME,VOICE", Escape(phones.HomeTelephoneNumber));
            Line(card, "TEL;TYPE=CELL", Escape(phones.MobileTelephoneNumber));
            Line(card, "TEL;TYPE=PAGER", Escape(phones.PagerTelephoneNumber));
            Line(card, "TEL;TYPE=WORK,FAX", Escape(ElectronicAddresses.BusinessFax.FaxNumber));
            Line(card, "TEL;TYPE=HOME,FAX", Escape(ElectronicAddresses.HomeFax.FaxNumber));
            Address(card, "HOME", PhysicalAddresses.HomeAddress);
            Address(card, "WORK", PhysicalAddresses.WorkAddress);
            Address(card, "OTHER", PhysicalAddresses.OtherAddress);
            Line(card, "URL", Escape(PersonalInfo.BusinessHomePage ?? PersonalInfo.PersonalHomePage));
            Line(card, "NOTE", Escape(Body));
            card.Append("END:VCARD\r\n");
            File.WriteAllText(fileName, card.ToString());
        }

        private static void Address(StringBuilder card, string type, MapiContactPhysicalAddress address)
        {
            if (address.Street != null || address.City != null || address.PostalCode != null || address.Country != null)
            {
                Line(card, "ADR;TYPE=" + type, Escape(address.PostOfficeBox) + ";;" + Escape(address.Street ?? address.Address) + ";" + Escape(address.City) + ";" + Escape(address.StateOrProvince) + ";" + Escape(address.PostalCode) + ";" + Escape(address.Country));
            }
        }

        /// <summary>Adds "NAME:value" to vCard or iCalendar text, unless the value is empty.</summary>
        internal static void Line(StringBuilder text, string name, string value)
        {
            if (!string.IsNullOrEmpty(value) && value != ";") text.Append(name + ":" + value + "\r\n");
        }

        internal static string Escape(string value)
        {
            return value == null ? "" : value.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }

    public class MapiCalendar : MapiMessage
    {
        internal MapiCalendar(MapiMessage message) : base(message) { }

        public string Location { get { return Get("Location"); } }
        public DateTime StartDate { get { return GetDate("StartDate") ?? DateTime.MinValue; } }
        public DateTime EndDate { get { return GetDate("EndDate") ?? StartDate; } }

        /// <summary>Saves an Outlook appointment message with its location, start and end.</summary>
        internal override void SaveMsg(string fileName, MsgKit.Sender sender)
        {
            using (MsgKit.Appointment appointment = new MsgKit.Appointment(sender, Subject ?? "") { Location = Location, MeetingStart = StartDate, MeetingEnd = EndDate })
            {
                Fill(appointment).Save(fileName);
            }
        }

        /// <summary>Writes the appointment as an iCalendar event.</summary>
        public void Save(string fileName, AppointmentSaveFormat format)
        {
            // format is not read, so this stub always writes an iCalendar event, while
            // Aspose.Email's AppointmentSaveFormat also offers Msg.
            StringBuilder ics = new StringBuilder("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//LanlaNex//Mail stand-in//EN\r\nBEGIN:VEVENT\r\n");
            MapiContact.Line(ics, "UID", Guid.NewGuid().ToString());
            MapiContact.Line(ics, "DTSTAMP", DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'"));
            MapiContact.Line(ics, "DTSTART", StartDate.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'"));
            MapiContact.Line(ics, "DTEND", EndDate.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'"));
            MapiContact.Line(ics, "SUMMARY", MapiContact.Escape(Subject));
            MapiContact.Line(ics, "LOCATION", MapiContact.Escape(Location));
            MapiContact.Line(ics, "DESCRIPTION", MapiContact.Escape(Body));
            ics.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            File.WriteAllText(fileName, ics.ToString());
        }
    }

    public class MapiTask : MapiMessage
    {
        internal MapiTask(MapiMessage message) : base(message) { }

        public DateTime? StartDate { get { return GetDate("StartDate"); } }
        public DateTime? DueDate { get { return GetDate("DueDate"); } }

        public MapiTaskStatus Status
        {
            get
            {
                MapiTaskStatus status;
                return Enum.TryParse(Get("Status"), out status) ? status : MapiTaskStatus.NotStarted;
            }
        }

        /// <summary>Saves an Outlook task message; both status lists follow MAPI's values, in the same order.</summary>
        internal override void SaveMsg(string fileName, MsgKit.Sender sender)
        {
            using (MsgKit.Task task = new MsgKit.Task(sender, Subject ?? "") { StartDate = StartDate, DueDate = DueDate, Status = (MsgKit.Enums.TaskStatus)Status })
            {
                Fill(task).Save(fileName);
            }
        }
    }

    public class MapiNote : MapiMessage
    {
        internal MapiNote(MapiMessage message) : base(message) { }
    }
}
