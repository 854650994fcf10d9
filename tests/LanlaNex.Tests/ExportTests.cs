/*
 * Exports a store loaded into the main window to each output format and checks the files against
 * the store's content. LoadTree writes an XML store named mail.ost and loads it through Harness,
 * so the store's tree node and its export folder are both called mail. Export sets the private
 * export_mode and destinationPath fields and runs the worker body on the test thread. Folder
 * builds the path each exported folder is expected under. Only the PST test goes through the
 * toolbar and the export dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using MsgReader.Outlook;
using Message = MsgReader.Outlook.Storage.Message;
using Xunit;

namespace LanlaNex.Tests
{
    public class ExportTests : WindowTests
    {
        /// <summary>
        /// Inbox holds First and a subject with a colon and a question mark, which file names can't
        /// carry. Old is nested in Inbox, and Contacts and Calendar hold one item each.
        /// </summary>
        static readonly string Tree = "<folder name=\"Inbox\" class=\"IPF.Note\">" + Harness.Mail("First") + Harness.Mail("Second: re?")
            + "<folder name=\"Old\" class=\"IPF.Note\">" + Harness.Mail("Third") + "</folder></folder>"
            + "<folder name=\"Contacts\" class=\"IPF.Contact\">" + Harness.Contact + "</folder>"
            + "<folder name=\"Calendar\" class=\"IPF.Appointment\">" + Harness.Appointment + "</folder>";

        static Form1 LoadTree(string content)
        {
            return Harness.Load(Harness.Store(Harness.NewDir(), "mail.ost", content));
        }

        /// <summary>Runs the export body directly, as the worker would, and gives the destination.</summary>
        static string Export(Form1 form, string mode)
        {
            string destination = Harness.NewDir();
            Harness.Set(form, "export_mode", mode);
            Harness.Set(form, "destinationPath", destination);
            // Passing null for the sender and the DoWorkEventArgs runs the body on the test
            // thread, so its files are in place once the call returns.
            Harness.Call(form, "bw_DoWorkOSTANDPSTSaveMailbox", null, null);
            return destination;
        }

        static string Folder(string destination, params string[] path)
        {
            // For example, Folder(d, "Inbox", "Old") gives d\mail\Top of Personal
            // Folders\Inbox\Old.
            return Path.Combine(new[] { destination, "mail", "Top of Personal Folders" }.Concat(path).ToArray());
        }

        [Fact]
        public void ExportToPstFromTheToolStripWritesTheCheckedTreeThatLoadsBack()
        {
            Form1 form = LoadTree(Tree);
            // Calendar is unchecked, so the reloaded PST below must hold only the other three
            // folders.
            Harness.Uncheck(form, "Calendar");
            string destination = Harness.NewDir();
            // The toolbar handler opens ExportData. This timer picks PST, fills in the destination
            // and presses Export once the dialog is visible, and the asserts run after the handler
            // returns.
            Harness.WhenShown<ExportData>(dialog =>
            {
                ((ComboBox)Harness.Child(dialog, "comboBoxFormat")).SelectedItem = "PST";
                Harness.Child(dialog, "textBoxDestination").Text = destination;
                Harness.Call(dialog, "buttonExport_Click", dialog, EventArgs.Empty);
            });
            Harness.Call(form, "toolStripExport_Click", form, EventArgs.Empty);

            Form1 reloaded = Harness.Load(Path.Combine(destination, "mail.pst"));
            Assert.Equal(new[] { @"Top of Personal Folders\Inbox", @"Top of Personal Folders\Inbox\Old", @"Top of Personal Folders\Contacts" },
                Harness.Folders(reloaded).Select(f => f.folderInfo.RetrieveFullPath()));
            // The counts follow the tree: Inbox has First and Second, Old has Third, and Contacts
            // has the contact. The nested folder adds nothing to Inbox's count.
            Assert.Equal(new[] { 2, 1, 1 }, Harness.Folders(reloaded).Select(f => f.folderInfo.ContentCount));
            Assert.Equal("IPF.Contact", Harness.Folders(reloaded)[2].folderInfo.ContainerClass);
            using (PersonalStorage store = PersonalStorage.FromFile(Path.Combine(destination, "mail.pst")))
            {
                FolderInfo inbox = store.RootFolder.GetSubFolders()[0];
                // Inside the PST the subject keeps its colon and question mark; only file names
                // replace them.
                Assert.Equal("Second: re?", store.ExtractMessage(inbox.GetContents()[1]).Subject);
            }
            // When the job ends, its completion page must be in tempPath and the tree must be
            // enabled again.
            Assert.True(File.Exists(Harness.Get<string>(form, "tempPath") + "body.html"));
            Assert.True(Harness.Get<TreeView>(form, "treeView1").Enabled);
        }

        [Fact]
        public void MsgVcfAndIcsSaveEachItemOfItsKind()
        {
            Form1 form = LoadTree(Tree);
            string msg = Export(form, "msg");
            // Each of ':' and '?' in "Second: re?" becomes a space, giving two spaces before "re"
            // and one before the extension.
            byte[] compound = File.ReadAllBytes(Path.Combine(Folder(msg, "Inbox"), "Second  re .msg"));
            // The .msg must begin with the compound file header bytes rather than plain text.
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, compound.Take(4));
            Assert.True(File.Exists(Path.Combine(Folder(msg, "Inbox", "Old"), "Third.msg")));
            // Contacts and appointments take their subject as the file name, as mail does.
            using (Message contact = new Message(Path.Combine(Folder(msg, "Contacts"), "Ann Smith.msg")))
            {
                Assert.Equal(MessageType.Contact, contact.Type);
                Assert.Equal("ann@example.com", contact.Contact.Email1EmailAddress);
            }
            using (Message appointment = new Message(Path.Combine(Folder(msg, "Calendar"), "Review.msg")))
            {
                Assert.Equal(MessageType.Appointment, appointment.Type);
                // The start read back from the .msg must equal the store's StartDate when both are
                // taken in UTC.
                Assert.Equal(new DateTime(2024, 6, 3, 9, 0, 0, DateTimeKind.Utc), appointment.Appointment.Start.Value.UtcDateTime);
            }

            string vcf = Export(form, "vcf");
            // Directory.GetFiles throws if the folder is missing, so this also requires the vcf
            // export to create mail folders while leaving them empty.
            Assert.Empty(Directory.GetFiles(Folder(vcf, "Inbox")));
            string card = File.ReadAllText(Path.Combine(Folder(vcf, "Contacts"), "Ann Smith.vcf"));
            // The vCard N value lists the surname, then the given name, from Surname and
            // GivenName. HomeCity lands in the fourth ADR component, the locality.
            Assert.Contains("N:Smith;Ann;;;", card);
            Assert.Contains("EMAIL;TYPE=INTERNET:ann@example.com", card);
            Assert.Contains("TEL;TYPE=CELL:+1 555 0100", card);
            Assert.Contains("ADR;TYPE=HOME:;;;Springfield;;;", card);

            string ics = Export(form, "ics");
            // As with vcf, the contact folder is created but gets no file.
            Assert.Empty(Directory.GetFiles(Folder(ics, "Contacts")));
            string calendar = File.ReadAllText(Path.Combine(Folder(ics, "Calendar"), "Review.ics"));
            // Start and end are written in UTC basic form with a trailing Z, matching the store's
            // times.
            Assert.Contains("DTSTART:20240603T090000Z", calendar);
            Assert.Contains("DTEND:20240603T103000Z", calendar);
            Assert.Contains("SUMMARY:Review", calendar);
            Assert.Contains("LOCATION:Room 4", calendar);
        }

        [Fact]
        public void EmlSavesMailOnlyAndTheTrialStopsAtThirtyItemsAFolder()
        {
            // Inbox holds 35 mails and a contact. Sent holds two mails of one subject, one with
            // only a body, and one whose attachment is not valid base64.
            Form1 form = LoadTree("<folder name=\"Inbox\" class=\"IPF.Note\">" + Harness.Mails(35) + Harness.Contact + "</folder>"
                + "<folder name=\"Sent\" class=\"IPF.Note\">" + Harness.Mail("Same") + Harness.Mail("Same") + "<item class=\"IPM.Note\"><Body>Untitled</Body></item>"
                + "<item class=\"IPM.Note\"><Subject>Damaged</Subject><attachment name=\"a.txt\">not base64</attachment></item></folder>");
            string destination = Export(form, "eml");
            string[] files = Directory.GetFiles(Folder(destination, "Inbox"));
            // The contact makes no .eml and the trial stops at thirty items, so thirty of the 35
            // mails are written, Mail 7 among them.
            Assert.Equal(30, files.Length);
            string eml = File.ReadAllText(Path.Combine(Folder(destination, "Inbox"), "Mail 7.eml"));
            Assert.Contains("Subject: Mail 7", eml);
            Assert.Contains("Body of Mail 7", eml);
            // Mails of one subject keep a file each, one with no subject has a name, and the item
            // that can't be read is told of on the completion page.
            Assert.Equal(new[] { "No Subject.eml", "Same (2).eml", "Same.eml" }, Directory.GetFiles(Folder(destination, "Sent")).Select(Path.GetFileName).OrderBy(n => n));
            // The damaged item is counted on the completion page, and the export goes on to write
            // the other Sent files.
            Assert.Contains("could not be saved: 1", File.ReadAllText(Harness.Get<string>(form, "tempPath") + "body.html"));
        }

        [Fact]
        public void MboxHoldsOneEntryAMailAndSkipsContactFolders()
        {
            // A body line that starts with "From " is added to First so that the quoting can be
            // checked.
            Form1 form = LoadTree(Tree.Replace("Body of First", "Body of First\nFrom Ann, with love"));
            string destination = Export(form, "mbox");
            string[] inbox = Directory.GetFiles(Folder(destination, "Inbox"));
            Assert.Equal(new[] { "Inbox.mbox" }, inbox.Select(Path.GetFileName));
            string mbox = File.ReadAllText(inbox[0]);
            // Entries are separated by "From - " and CRLF. Splitting gives one more piece than
            // there are separators, so the count minus one is Inbox's two mails, and Old's mail is
            // not in this file.
            Assert.Equal(2, mbox.Split(new[] { "From - \r\n" }, StringSplitOptions.None).Length - 1);
            // A body line that begins with "From " is quoted, so that it starts no entry.
            Assert.Equal(2, Regex.Matches(mbox, "^From ", RegexOptions.Multiline).Count);
            Assert.Contains("\n>From Ann, with love", mbox);
            Assert.Contains("Subject: First", mbox);
            // Contacts still gets a folder, but no mbox file.
            Assert.Empty(Directory.GetFiles(Folder(destination, "Contacts")));
        }

        [Fact]
        public void HtmlAndEmlxWriteThePageAndTheCountedMessage()
        {
            Form1 form = LoadTree(Tree);
            // The page takes its title from the subject and escapes the angle brackets around the
            // sender's address.
            string html = File.ReadAllText(Path.Combine(Folder(Export(form, "html"), "Inbox"), "First.html"));
            Assert.Contains("<title>First</title>", html);
            Assert.Contains("Ann &lt;ann@example.com&gt;", html);
            Assert.Contains("Body of First", html);

            byte[] emlx = File.ReadAllBytes(Path.Combine(Folder(Export(form, "emlx"), "Inbox"), "First.emlx"));
            string text = System.Text.Encoding.UTF8.GetString(emlx);
            // An emlx file starts with the message length in decimal on its own line, then the
            // message, then an XML property list. The length is used here as a character count,
            // which equals its byte count only because this text is ASCII.
            int newline = text.IndexOf('\n');
            int length = int.Parse(text.Substring(0, newline));
            string message = text.Substring(newline + 1, length);
            Assert.Contains("Subject: First", message);
            Assert.StartsWith("<?xml", text.Substring(newline + 1 + length));
            Assert.EndsWith("</plist>\n", text);
        }
    }
}
