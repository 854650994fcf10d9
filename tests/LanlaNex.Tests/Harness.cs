using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanlaNex;

// The tests drive windows, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LanlaNex.Tests
{
    /// <summary>Closes the windows that a test leaves open, once it ends.</summary>
    public abstract class WindowTests : IDisposable
    {
        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
        }
    }

    /// <summary>
    /// Drives Form1 as the program does: its private fields and members are reached by
    /// reflection, and a dialog that a job opens is answered by a timer once it shows.
    /// </summary>
    static class Harness
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Members).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Members).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Members).Invoke(target, args);
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lanlanex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir + Path.DirectorySeparatorChar;
        }

        /// <summary>Writes a store file holding the given folders and items.</summary>
        public static string Store(string dir, string name, string content)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "<store>" + content + "</store>");
            return path;
        }

        public static string Mail(string subject)
        {
            return "<item class=\"IPM.Note\"><Subject>" + subject + "</Subject><From>Ann &lt;ann@example.com&gt;</From>"
                + "<To>bob@example.com</To><Date>2024-05-01T10:00:00Z</Date><Body>Body of " + subject + "</Body></item>";
        }

        public static string Mails(int count)
        {
            return string.Concat(Enumerable.Range(1, count).Select(i => Mail("Mail " + i)));
        }

        public const string Contact = "<item class=\"IPM.Contact\"><Subject>Ann Smith</Subject><DisplayName>Ann Smith</DisplayName>"
            + "<GivenName>Ann</GivenName><Surname>Smith</Surname><Email1EmailAddress>ann@example.com</Email1EmailAddress>"
            + "<MobileTelephoneNumber>+1 555 0100</MobileTelephoneNumber><HomeCity>Springfield</HomeCity></item>";

        public const string Appointment = "<item class=\"IPM.Appointment\"><Subject>Review</Subject><Location>Room 4</Location>"
            + "<StartDate>2024-06-03T09:00:00Z</StartDate><EndDate>2024-06-03T10:30:00Z</EndDate><Body>Agenda</Body></item>";

        /// <summary>
        /// A main window, shown as the program shows it before any job, so that a worker reaches
        /// its controls through Invoke, with these store files chosen and loaded into its tree.
        /// </summary>
        public static Form1 Load(params string[] paths)
        {
            Form1 form = new Form1();
            form.Show();
            Set(form, "sourceFileListData", paths.Select(p => new sourceFileList { FilePath = p, FileName = Path.GetFileNameWithoutExtension(p) }).ToList());
            Call(form, "LoadSourceFiles");
            return form;
        }

        public static List<clsFolderList> Folders(Form1 form, int file = 0)
        {
            return Get<List<sourceFileList>>(form, "sourceFileListData")[file].FolderList;
        }

        public static void Uncheck(Form1 form, string folderName)
        {
            Folders(form).First(f => f.folderInfo.DisplayName == folderName).TreeNode.Checked = false;
        }

        /// <summary>Runs act on the first form of type T (and, if given, that which picks) that shows, on the UI thread.</summary>
        public static void WhenShown<T>(Action<T> act, Func<T, bool> which = null) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form != null)
                {
                    timer.Stop();
                    act(form);
                }
            };
            timer.Start();
        }

        public static Control Child(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }
    }
}
