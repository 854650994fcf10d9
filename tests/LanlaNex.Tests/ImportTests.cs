/*
 * Imports a loaded store into an Exchange mailbox and into an IMAP server, then checks what each
 * target ends up holding. The Office 365 test logs in through LoginForm, runs the toolbar handler,
 * and reads the files that the EWS item classes write under a directory named by an environment
 * variable. The Gmail test needs an IMAP server on the local address. It answers the
 * MigrateToGmail window with a cancel and a restart, then counts the mail in each created folder
 * with MailKit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailKit;
using Xunit;

namespace LanlaNex.Tests
{
    public class ImportTests : WindowTests
    {
        /// <summary>
        /// Holds one folder of each kind. Archive's 35 mails exceed the trial cap of thirty, and
        /// both tests uncheck Junk.
        /// </summary>
        static readonly string Tree = "<folder name=\"Inbox\" class=\"IPF.Note\">" + Harness.Mail("First") + Harness.Mail("Second")
            + "<folder name=\"Projects\" class=\"IPF.Note\">" + Harness.Mail("Plan") + "</folder></folder>"
            + "<folder name=\"Archive\" class=\"IPF.Note\">" + Harness.Mails(35) + "</folder>"
            + "<folder name=\"Junk\" class=\"IPF.Note\">" + Harness.Mail("Spam") + "</folder>"
            + "<folder name=\"Contacts\" class=\"IPF.Contact\">" + Harness.Contact + "</folder>"
            + "<folder name=\"Calendar\" class=\"IPF.Appointment\">" + Harness.Appointment + "</folder>"
            + "<folder name=\"Tasks\" class=\"IPF.Task\"><item class=\"IPM.Task\"><Subject>File report</Subject><Body>Q2</Body>"
            + "<StartDate>2024-06-03T00:00:00Z</StartDate><DueDate>2024-06-07T00:00:00Z</DueDate><Status>InProgress</Status></item></folder>"
            + "<folder name=\"Notes\" class=\"IPF.StickyNote\"><item class=\"IPM.StickyNote\"><Subject>Call Bob</Subject><Body>Call Bob at noon</Body></item></folder>";

        /// <summary>
        /// A null server or a zero port leaves that field as the form shows it.
        /// </summary>
        static void LogIn(string server, int port, string user, string password)
        {
            Harness.WhenShown<LoginForm>(login =>
            {
                if (server != null) Harness.Child(login, "textBoxServer").Text = server;
                if (port > 0) ((NumericUpDown)Harness.Child(login, "numericPort")).Value = port;
                Harness.Child(login, "textBoxUser").Text = user;
                Harness.Child(login, "textBoxPassword").Text = password;
                Harness.Call(login, "buttonLogin_Click", login, EventArgs.Empty);
            });
        }

        static string Item(string folder, string extension)
        {
            // Single throws unless the folder holds exactly one file with that extension, so each
            // use also checks the item count.
            return File.ReadAllText(Directory.GetFiles(folder, "*." + extension).Single());
        }

        [Fact]
        public void Office365ImportRecreatesTheCheckedFoldersWithTheirItemsUpToTheTrialCap()
        {
            string mailboxes = Harness.NewDir();
            // Mail is written under this directory, in a folder named after the login, as root
            // below shows.
            Environment.SetEnvironmentVariable("LANLANEX_EWS_MAILBOXES", mailboxes);
            Form1 form = Harness.Load(Harness.Store(Harness.NewDir(), "mail.pst", Tree));
            Harness.Uncheck(form, "Junk");

            LogIn(null, 0, "ann@example.com", "secret");
            Harness.Call(form, "toolStripOffice365_Click", form, EventArgs.Empty);

            string root = Path.Combine(mailboxes, "ann@example.com");
            // Junk is missing because it was unchecked, and Projects sits inside Inbox rather than
            // at the top.
            Assert.Equal(new[] { "Archive", "Calendar", "Contacts", "Inbox", "Notes", "Tasks" }, Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(n => n));
            // Mail is saved with MIME content, so EmailMessage.Write turns each mail into a .eml
            // file.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(root, "Inbox"), "*.eml").Length);
            Assert.Contains("Subject: Plan", Item(Path.Combine(root, "Inbox", "Projects"), "eml"));
            // Only thirty of Archive's 35 mails are written, because the trial stops at thirty
            // items a folder.
            Assert.Equal(30, Directory.GetFiles(Path.Combine(root, "Archive"), "*.eml").Length);
            // Contacts have no MIME content, so Item.Write lists their properties in a file whose
            // extension is the lowercased type name.
            string contact = Item(Path.Combine(root, "Contacts"), "contact");
            Assert.Contains("GivenName: Ann", contact);
            Assert.Contains("EmailAddresses[EmailAddress1]: ann@example.com", contact);
            Assert.Contains("PhoneNumbers[MobilePhone]: +1 555 0100", contact);
            // PhysicalAddressEntry.ToString joins street, city, state, postal code and country
            // with "; ", and null parts become empty. An address with only a city therefore starts
            // with "; " before the city.
            Assert.Contains("PhysicalAddresses[Home]: ; Springfield", contact);
            string appointment = Item(Path.Combine(root, "Calendar"), "appointment");
            Assert.Contains("Subject: Review", appointment);
            // Dates are written in the round-trip "o" format; the assert leaves off the fraction
            // and zone that follow the seconds.
            Assert.Contains("Start: 2024-06-03T09:00:00", appointment);
            Assert.Contains("End: 2024-06-03T10:30:00", appointment);
            string task = Item(Path.Combine(root, "Tasks"), "task");
            Assert.Contains("Subject: File report", task);
            // DueDate is nullable, but GetValue boxes a set value as a plain DateTime, so it also
            // gets the "o" format.
            Assert.Contains("DueDate: 2024-06-07", task);
            Assert.Contains("Status: InProgress", task);
            // The note becomes an EmailMessage without MIME content, so it falls back to
            // Item.Write and its file ends in .emailmessage.
            string note = Item(Path.Combine(root, "Notes"), "emailmessage");
            Assert.Contains("ItemClass: IPM.StickyNote", note);
            Assert.Contains("Body: Call Bob at noon", note);
            // Each folder listed here holds a .folderclass file with its container class.
            Assert.Equal(new[] { "IPF.Appointment", "IPF.Contact", "IPF.StickyNote", "IPF.Task" },
                new[] { "Calendar", "Contacts", "Notes", "Tasks" }.Select(f => File.ReadAllText(Path.Combine(root, f, ".folderclass"))));

            // A store file that can no longer be opened is told of.
            File.Delete(Harness.Get<List<sourceFileList>>(form, "sourceFileListData")[0].FilePath);
            string shown = null;
            // The message box is matched by its type name and read through its private msgbox_text
            // field.
            Harness.WhenShown<Form>(box =>
            {
                shown = Harness.Get<string>(box, "msgbox_text");
                box.Close();
            }, box => box.GetType().Name == "MessageBoxForm");
            // Running the loader again after the store file is deleted must name that file in the
            // message.
            Harness.Call(form, "ImportIntoOffice365orLiveExchangeServerLoadData", null, null);
            Assert.Contains("mail.pst", shown);
        }

        [Fact]
        public void GmailMigrationAppendsTheCheckedFoldersUnderEachFileName()
        {
            // Needs an IMAP server on the local address that accepts the login used below, at
            // IMAP_PORT or else at 10143.
            int port = int.Parse(Environment.GetEnvironmentVariable("IMAP_PORT") ?? "10143");
            string dir = Harness.NewDir();
            // Random suffixes keep this run's top folders apart from mail that an earlier run left
            // on the server.
            string first = "first" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string second = "second" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The second file's large mail is over the server's size limit (34 MB, as Gmail's).
            string large = "<item class=\"IPM.Note\"><Subject>Large</Subject><Body>" + new string('x', 35 << 20) + "</Body></item>";
            string gone = Harness.Store(dir, "gone.pst", "<folder name=\"Inbox\" class=\"IPF.Note\">" + Harness.Mail("Lost") + "</folder>");
            Form1 form = Harness.Load(Harness.Store(dir, first + ".ost", Tree), Harness.Store(dir, second + ".pst", "<folder name=\"Inbox\" class=\"IPF.Note\">" + Harness.Mail("Hello") + large + "</folder>"), gone);
            Harness.Uncheck(form, "Junk");
            // The third file is loaded and then deleted, so its migration fails while the other
            // two complete.
            File.Delete(gone);

            LogIn("127.0.0.1", port, "tester", "secret");
            Harness.Set(form, "tempPath", dir);
            List<savingLogProgress> log = null;
            Harness.WhenShown<MigrateToGmail>(migrate =>
            {
                Control cancel = Harness.Child(migrate, "buttonCancel");
                bool again = false;
                // The button reads "Cancel" while the work runs and "Exit" when it is done. The
                // user cancels the first run at once, then starts it again.
                cancel.TextChanged += (sender, e) =>
                {
                    if (cancel.Text == "Cancel" && !again)
                    {
                        Harness.Call(migrate, "buttonCancel_Click", migrate, EventArgs.Empty);
                    }
                    else if (cancel.Text == "Exit" && !again)
                    {
                        again = true;
                        Harness.Call(migrate, "buttonMigration_Click", migrate, EventArgs.Empty);
                    }
                    else if (cancel.Text == "Exit")
                    {
                        // Each row's Tag is its savingLogProgress model, since ObjectListView
                        // keeps the model there.
                        log = Harness.Get<ListView>(migrate, "fastObjectListView1").Items.Cast<ListViewItem>().Select(i => (savingLogProgress)i.Tag).ToList();
                        migrate.Close();
                    }
                };
                Harness.Call(migrate, "buttonMigration_Click", migrate, EventArgs.Empty);
            });
            // The handler opens MigrateToGmail, and the timer above drives it to the end before
            // the asserts run.
            Harness.Call(form, "toolStripGmail_Click", form, EventArgs.Empty);

            List<sourceFileList> files = Harness.Get<List<sourceFileList>>(form, "sourceFileListData");
            Assert.Equal(new[] { "Completed", "Completed", "Failed" }, files.Select(f => f.Status));
            savingLogProgress secondInbox = log.Single(row => row.mailbox_name == second);
            // The second file's Inbox read both Hello and the large mail but saved only one, since
            // the large mail is over the limit.
            Assert.Equal(new[] { 2, 1 }, new[] { secondInbox.loaded_message_count, secondInbox.saved_message_count });
            using (MailKit.Net.Imap.ImapClient imap = new MailKit.Net.Imap.ImapClient())
            {
                imap.Connect("127.0.0.1", port, MailKit.Security.SecureSocketOptions.None);
                imap.Authenticate("tester", "secret");
                Func<string, int> count = name =>
                {
                    IMailFolder folder = imap.GetFolder(name);
                    folder.Open(FolderAccess.ReadOnly);
                    return folder.Count;
                };
                // Folders are named by the file name, then the folder path, joined by slashes.
                // After the cancel and restart, Inbox holds its two mails exactly once.
                Assert.Equal(2, count(first + "/Inbox"));
                Assert.Equal(1, count(first + "/Inbox/Projects"));
                Assert.Equal(1, count(second + "/Inbox"));
                // Junk was unchecked, so no folder exists for it.
                Assert.Throws<FolderNotFoundException>(() => imap.GetFolder(first + "/Junk"));
            }
        }
    }
}
