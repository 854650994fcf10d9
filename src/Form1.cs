/*
 * Exports the checked folders of one or more PST or OST store files, read through Aspose.Email,
 * into a new PST per source file, into one file per item (MSG, vCard, iCalendar, EML, EMLX or
 * HTML), or into one mbox file per folder. RunWithProgress starts a BackgroundWorker with a DoWork
 * handler such as the export body and shows the modal progress form; closing that form sets
 * abortProcess, which the file, folder and message loops poll. Each run resets notSavedCount and
 * savedFiles, then walks sourceFileListData; for PST output it builds folders in personalStorage
 * through AddFolderOSTPST and initFolder before adding messages to currentFolder. Progress reaches
 * the form through treeView1.Invoke, and at the end an HTML summary page is written to the temp
 * folder and shown in webBrowser1. Unless the edition field is "Full", at most 30 items a folder
 * are tried.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using System.Diagnostics;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace LanlaNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The worker of the run under way. RunWithProgress makes a new one for each run, and the
        /// form's closing handler reads IsBusy on it to decide whether a close means abort.
        /// </summary>
        private BackgroundWorker processingworker;
        // The edition: the trial exports, imports and migrates at most 30 items a folder.
        private readonly string SoftwareAs = "Demo";
        private readonly string lc = "Unlicensed trial";
        private Product pd = new Product { pd_title = "LanlaNex Mail Converter" };
        /// <summary>
        /// One progress form reused for every run. A form shown with ShowDialog is hidden rather
        /// than disposed when it closes, so RunWithProgress can show it again. Off the UI thread,
        /// the worker sets its prStatus, ProgressValue, ProgressMaximumValue and trailMessage1
        /// through treeView1.Invoke.
        /// </summary>
        private AlertForm alert = new AlertForm();
        /// <summary>
        /// The source files to export. Each entry gives FilePath to open, FolderList with the
        /// folders and their tree nodes, and FileName, which names the output PST or the output
        /// subfolder. Entries whose FolderList is null are skipped.
        /// </summary>
        private List<sourceFileList> sourceFileListData = new List<sourceFileList>();
        /// <summary>
        /// Path.GetTempPath returns the folder ending in a separator, so tempPath + "body.html"
        /// names a file inside it.
        /// </summary>
        private string tempPath = Path.GetTempPath();
        /// <summary>
        /// These three hold the current source file's path, folder list and name. They are copied
        /// from its sourceFileListData entry at the start of each pass of the file loop and read
        /// through the rest of that pass.
        /// </summary>
        private string OSTFilePath;
        private List<clsFolderList> FolderList;
        private string DestinationStoreName;
        /// <summary>
        /// The PST export's destination store for the current source file. CreatePST opens it,
        /// AddFolderOSTPST and initFolder walk it, and ReleaseStore disposes it and clears it, so
        /// it is non-null only between those calls.
        /// </summary>
        private PersonalStorage personalStorage;
        /// <summary>
        /// Refers to the source store opened for the current file. The using block disposes that
        /// same object when the file is done, so the field then holds a closed store.
        /// </summary>
        private PersonalStorage personalStorage1;
        /// <summary>
        /// The output format: "pst", "msg", "vcf", "ics", "eml", "mbox", "emlx" or "html", compared
        /// exactly. With any other value, each source file is opened and closed and nothing is
        /// written.
        /// </summary>
        private string export_mode;
        /// <summary>
        /// The root output folder. The PST export writes &lt;FileName&gt;.pst directly in it; every
        /// other mode writes below destinationPath\&lt;FileName&gt;\ followed by the source
        /// folder's full path.
        /// </summary>
        private string destinationPath;
        /// <summary>
        /// Cleared by RunWithProgress and set when the progress form closes while the worker is
        /// busy. The worker polls it and ends after the message, folder or file in hand; it also
        /// picks the "stopped" heading of the completion page.
        /// </summary>
        private bool abortProcess;
        /// <summary>
        /// The destination folder that the PST export adds messages to. initFolder sets it once for
        /// each checked source folder.
        /// </summary>
        private FolderInfo currentFolder;
        // What the export or import could not save, and the file paths that the export has
        // written, both for the run under way.
        private int notSavedCount;
        /// <summary>
        /// Paths are compared ignoring case, as Windows file names are, so "Hello.eml" and
        /// "hello.eml" count as the same name.
        /// </summary>
        private HashSet<string> savedFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public Form1()
        {
            InitializeComponent();
            // Closing the progress form while a worker runs asks the worker to stop.
            alert.FormClosing += (_, arg) =>
            {
                // When RunWorkerCompleted closes the form, the worker is already no longer busy,
                // because BackgroundWorker clears its running state before it raises that event.
                // So only an early close by the user sets the flag.
                if (processingworker != null && processingworker.IsBusy)
                {
                    // The worker is not cancelled through CancelAsync. It stops only where its
                    // loops test this flag, so the item in hand is finished first.
                    abortProcess = true;
                }
            };
        }

        /// <summary>
        /// Runs a worker body on a BackgroundWorker while the progress form shows, and closes the
        /// form when the worker completes.
        /// </summary>
        private void RunWithProgress(DoWorkEventHandler work)
        {
            // Reset before the new worker starts, so an abort from an earlier run does not stop
            // this one at its first check.
            abortProcess = false;
            // A fresh worker each run. RunWorkerCompleted is raised through the synchronization
            // context of the thread that calls RunWorkerAsync, here the UI thread that goes on to
            // show the form, so alert.Close runs on that thread.
            processingworker = new BackgroundWorker();
            processingworker.DoWork += work;
            processingworker.RunWorkerCompleted += (_, arg) => alert.Close();
            // Started before ShowDialog, because ShowDialog does not return until the form closes.
            // Its modal loop keeps handling messages, which lets the worker's Invoke calls run
            // while it waits.
            processingworker.RunWorkerAsync();
            // Returns when the form closes, either after the worker completes or when the user
            // closes it early. In the second case the worker may still be running after this
            // method returns.
            alert.ShowDialog(this);
        }

        /// <summary>
        /// The folder that the export's PST files are written into, made if it is missing.
        /// </summary>
        private string getPSTPath(string path)
        {
            // CreateDirectory makes every missing level of the path and does nothing if the folder
            // exists, so an existing destination folder is reused.
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Makes the export's destination store, named after the source file, in personalStorage.
        /// </summary>
        private void CreatePST(string folderPath, string storeName)
        {
            // For example, folderPath "D:\Out" and storeName "Archive" give "D:\Out\Archive.pst".
            // The store stays open in personalStorage until ReleaseStore.
            personalStorage = PersonalStorage.Create(Path.Combine(folderPath, storeName + ".pst"));
        }

        /// <summary>
        /// Makes the folders of a source folder's full path ("Top of Personal Folders\Inbox\Sub")
        /// below the destination store's root, which stands for the path's first part; the folders
        /// that are made take the given container class.
        /// </summary>
        private void AddFolderOSTPST(string folderPath, string containerClass)
        {
            FolderInfo folder = personalStorage.RootFolder;
            // For "Top of Personal Folders\Inbox\Sub", the first part is dropped, Inbox is looked
            // up or made under the root, and then Sub under Inbox. A path with a single part makes
            // nothing, and the root stands for it.
            foreach (string name in folderPath.Split('\\').Skip(1))
            {
                // Names are matched exactly and case-sensitively, and an existing folder is
                // reused, so exporting a parent and its child gives one chain. A parent made here
                // on a child's behalf takes the child's container class.
                folder = folder.GetSubFolders().FirstOrDefault(f => f.DisplayName == name) ?? folder.AddSubFolder(name, containerClass);
            }
        }

        /// <summary>
        /// Sets currentFolder to the destination store's folder of that full path.
        /// </summary>
        private void initFolder(string folderPath)
        {
            currentFolder = personalStorage.RootFolder;
            foreach (string name in folderPath.Split('\\').Skip(1))
            {
                // This must follow AddFolderOSTPST with the same path: First throws
                // InvalidOperationException when a name has no match, and the folder-level catch
                // then counts it. Both methods take the first subfolder whose display name
                // matches, so they reach the same folder even when siblings share a name.
                currentFolder = currentFolder.GetSubFolders().First(f => f.DisplayName == name);
            }
        }

        /// <summary>
        /// Saves and closes the destination store.
        /// </summary>
        private void ReleaseStore()
        {
            personalStorage.Dispose();
            // Cleared so that the next source file's CreatePST starts a new store and no later
            // call reaches the closed one.
            personalStorage = null;
        }

        /// <summary>
        /// A folder's full path made safe for a file path: characters that a file name can't hold
        /// become spaces, and the backslashes stay as separators.
        /// </summary>
        private string GetValidFileName(string folderPath)
        {
            // For example, "Top of Personal Folders\Inbox: old\Re?" becomes "Top of Personal
            // Folders\Inbox  old\Re ": the colon and question mark turn into spaces and the
            // backslashes stay. On Windows the invalid set includes '/', ':', '*', '?', '"', '<',
            // '>', '|' and control characters.
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                // Backslash is itself in the invalid set. Without this test the separators would
                // also become spaces, and the folder levels would collapse into a single name.
                if (c != '\\')
                {
                    folderPath = folderPath.Replace(c, ' ');
                }
            }
            return folderPath;
        }

        /// <summary>
        /// The path in folderPath of a file for a message of that subject and extension: characters
        /// that a file name can't hold become spaces, a message with no subject is named
        /// "No Subject", and a name that this export has written already takes a number, as in
        /// "Hello (2).eml".
        /// </summary>
        private string GetMessageFilePath(string folderPath, string subject, string extension)
        {
            // The backslash is replaced here because GetValidFileName keeps backslashes. Without
            // this step, a subject such as "A\B" would add a directory level under folderPath.
            string messageName = GetValidFileName((subject ?? "No Subject").Replace(":", " ").Replace(@"\", " ").Replace("?", " ").Replace(@"/", " "));
            string filePath = folderPath + "\\" + messageName + extension;
            // HashSet.Add returns false when the path was already handed out in this run, so the
            // loop tries " (2)", " (3)" and so on until Add succeeds. The returned name is
            // therefore already in the set. For example, three messages titled "Hello" give
            // "Hello.eml", "Hello (2).eml" and "Hello (3).eml", and a later message titled "Hello
            // (2)" then gets "Hello (2) (2).eml".
            for (int n = 2; !savedFiles.Add(filePath); n++)
            {
                filePath = folderPath + "\\" + messageName + " (" + n + ")" + extension;
            }
            // Only names from this run are tracked; files left on disk by an earlier run are not.
            // A rerun into the same folder therefore produces the same names again.
            return filePath;
        }

        /// <summary>
        /// Adds to a completion page how many items or folders the run could not save, if any.
        /// </summary>
        private void WriteNotSaved(StreamWriter writer)
        {
            // With nothing unsaved, no line is added and the page has only its heading. The count
            // mixes items and folders: a folder that fails to open adds one, however many items it
            // holds.
            if (notSavedCount > 0)
            {
                writer.Write("<p><center>Items or folders that could not be saved: " + notSavedCount + "</center></p>");
            }
        }

        /// <summary>
        /// Runs the whole export on the worker thread. For each source entry it opens the store and
        /// exports the checked folders in export_mode, then it writes and shows the completion
        /// page. Failures are caught at the item, folder-contents and folder levels, each adding
        /// one to notSavedCount, so one bad item or folder does not end the run. export_mode,
        /// destinationPath and sourceFileListData are read without locking, so they must be set
        /// before the worker starts and left unchanged while it runs.
        /// </summary>
        private void bw_DoWorkOSTANDPSTSaveMailbox(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Takes the worker from sender, which gives null if sender is not a BackgroundWorker.
            // This way the form's closing handler tests IsBusy on the worker that is running this
            // body.
            processingworker = sender as BackgroundWorker;
            // The per-run state is reset here rather than in RunWithProgress, so each run of this
            // body starts with a zero count and an empty name set.
            notSavedCount = 0;
            savedFiles.Clear();
            // A half-second pause before the tree is disabled and before any file is opened.
            System.Threading.Thread.Sleep(500);

            // Off the UI thread, InvokeRequired is true and the block runs through Invoke, which
            // waits until the UI thread has run it. The else branch does the same work directly
            // when the code is already on that thread. Every UI update below follows this pattern.
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)(() =>
                {
                    if (SoftwareAs == "Demo")
                    {
                        // Set when the edition is exactly "Demo" and cleared otherwise, so the
                        // reused progress form does not keep a notice from an earlier run.
                        alert.trailMessage1 = "This is trial version of software, trail version export the only 30 emails from each folders";
                    }
                    else
                    {
                        alert.trailMessage1 = "";
                    }

                    // Disabled so that the check marks the folder loops read through
                    // folder.TreeNode.Checked cannot change partway through. The tree is enabled
                    // again after the completion page is written.
                    treeView1.Enabled = false;
                }));
            }
            else
            {
                if (SoftwareAs == "Demo")
                {
                    alert.trailMessage1 = "This is trial version of software, trail version export the only 30 emails from each folders";
                }
                else
                {
                    alert.trailMessage1 = "";
                }

                treeView1.Enabled = false;
            }

            // Only exceptions that escape the per-folder and per-message catches reach the outer
            // handler. An example is a failure in PersonalStorage.FromFile. Such an exception ends
            // the loop over the remaining source files, and the completion page that is still
            // written afterwards says that saving has stopped.
            bool completed = true;
            try
            {
                // Files are handled one after another; the source store of one file is closed
                // before the next file is opened.
                foreach (var file in sourceFileListData)
                {
                    // Checked before a file is opened, so an abort leaves the remaining files
                    // untouched.
                    if (abortProcess) break;
                    OSTFilePath = file.FilePath;
                    FolderList = file.FolderList;
                    DestinationStoreName = file.FileName;

                    // An entry without a folder list is skipped silently: nothing is opened,
                    // written or counted for it.
                    if (FolderList != null)
                    {
                        // The using block disposes the source store when the file is done, and
                        // also when an exception leaves the block toward the outer catch.
                        using (Aspose.Email.Storage.Pst.PersonalStorage sourceOstPstFile = personalStorage1 = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(OSTFilePath))
                        {
                            if (export_mode == "pst")
                            {
                                // One new store per source file, named after FileName and placed
                                // straight in destinationPath rather than in a per-file subfolder.
                                CreatePST(getPSTPath(destinationPath), DestinationStoreName);

                                foreach (var folder in FolderList)
                                {
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke((MethodInvoker)(() =>
                                        {
                                            alert.prStatus = "Loading Message";
                                        }));
                                    }
                                    else
                                    {
                                        alert.prStatus = "Loading Message";
                                    }

                                    // abortProcess is checked in every file, folder and message
                                    // loop, so an abort stops the export where it is.
                                    if (abortProcess) break;
                                    // Each FolderList entry is judged only by its own tree node,
                                    // so an unchecked entry does not affect any other checked
                                    // entry.
                                    if (folder.TreeNode.Checked)
                                    {
                                        try
                                        {
                                            // The folder is fetched again by EntryId from the
                                            // store opened in this pass, so reading goes through
                                            // sourceOstPstFile rather than through the folderInfo
                                            // object held in the list.
                                            FolderInfo folderInfo = sourceOstPstFile.GetFolderById(folder.folderInfo.EntryId);
                                            // The destination path is built first so that
                                            // initFolder below finds every level. Both calls take
                                            // the same RetrieveFullPath value.
                                            AddFolderOSTPST(folderInfo.RetrieveFullPath(), folderInfo.ContainerClass);
                                            initFolder(folderInfo.RetrieveFullPath());
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.prStatus = "Loading Message";
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.prStatus = "Loading Message";
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }

                                                // GetContents gives a MessageInfo for each item; the
                                                // full MapiMessage of each one comes from
                                                // ExtractMessage in the loop below.
                                                MessageInfoCollection messageInfoCollection = folderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        // The maximum is the count plus one, while
                                                        // ProgressValue is set to i, which ends at most at
                                                        // the count. For example, 45 items give a maximum of
                                                        // 46; a full run ends at 45 and a trial run at 30.
                                                        alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }

                                                // An empty folder still gets its destination folder,
                                                // and its progress maximum stays at 1.
                                                if (messageInfoCollection.Count > 0)
                                                {
                                                    int i = 0;
                                                    // counter is the folder's full count, so the status
                                                    // shows the total even when the trial stops early,
                                                    // as in "Saving Message 30/45".
                                                    int counter = messageInfoCollection.Count;
                                                    foreach (MessageInfo info in messageInfoCollection)
                                                    {
                                                        // Checked before i is incremented, so an abort does
                                                        // not count toward the cap.
                                                        if (abortProcess) break;
                                                        i++;
                                                        // i grows before the test, so the loop breaks when i
                                                        // reaches 31, after items 1 to 30 have been tried.
                                                        // Items that fail, or that a file mode skips by
                                                        // class, still count, so a trial folder can yield
                                                        // fewer than 30 outputs. For example, a folder of 45
                                                        // items gets items 1 to 30 tried.
                                                        if (SoftwareAs != "Full")
                                                        {
                                                            if (i > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        // A message that fails to extract or add is counted in
                                                        // notSavedCount and the loop goes on with the next one.
                                                        // i has already been incremented, so the skipped
                                                        // message still counts toward the trial cap of 30.
                                                        try
                                                        {
                                                            // In PST mode every item is copied whatever its
                                                            // message class, contacts and calendar items
                                                            // included. Only the eml, mbox, emlx and html modes
                                                            // filter by class.
                                                            MapiMessage message = sourceOstPstFile.ExtractMessage(info);
                                                            currentFolder.AddMessage(message);
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke((MethodInvoker)(() =>
                                                                {
                                                                    // Invoke waits for the UI thread, so the lambda
                                                                    // reads i and message before the loop moves on. An
                                                                    // asynchronous call such as BeginInvoke could show a
                                                                    // later value.
                                                                    alert.ProgressValue = i;
                                                                    // The progress bar moves for every item, but the
                                                                    // status text changes only when the subject is not
                                                                    // null. An item without a subject leaves the
                                                                    // previous text on screen.
                                                                    if (message.Subject != null)
                                                                    {
                                                                        alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                    }

                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = i;
                                                                if (message.Subject != null)
                                                                {
                                                                    alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            // Adds one for each failed item; the cause is not
                                                            // kept.
                                                            notSavedCount++;
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // Reached when listing the folder or setting its
                                                // progress fails. Its items are not counted one by
                                                // one, so the folder adds one however many items it
                                                // holds.
                                                notSavedCount++;
                                            }
                                        }
                                        catch
                                        {
                                            // Reached when the folder cannot be fetched or its
                                            // destination cannot be built or found, for example
                                            // when initFolder finds no match.
                                            notSavedCount++;
                                        }
                                    }
                                }
                                if (export_mode == "pst")
                                {
                                    // Released after all folders of this file while the source is
                                    // still open; the next file then creates its own store.
                                    ReleaseStore();
                                }
                            }
                            else if (export_mode == "msg" || export_mode == "vcf" || export_mode == "ics")
                            {
                                // The msg, vcf and ics modes share this loop, and export_mode
                                // decides for each item which save runs.
                                foreach (var folder in FolderList)
                                {
                                    if (abortProcess) break;
                                    if (folder.TreeNode.Checked)
                                    {
                                        try
                                        {
                                            Aspose.Email.Storage.Pst.FolderInfo folderInfo = sourceOstPstFile.GetFolderById(folder.folderInfo.EntryId);
                                            // For example, destinationPath "D:\Out", FileName
                                            // "Archive" and full path "Top of Personal
                                            // Folders\Inbox" give "D:\Out\Archive\Top of Personal
                                            // Folders\Inbox". Unlike the PST mode, the first part
                                            // of the path is kept as a directory.
                                            var folderPath = destinationPath + "\\" + DestinationStoreName + "\\" + GetValidFileName(folderInfo.RetrieveFullPath());

                                            // Made before any item is read, so a checked folder
                                            // leaves a directory even when it has no items, or
                                            // none of the chosen kind.
                                            Directory.CreateDirectory(folderPath);
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }

                                                MessageInfoCollection messageInfoCollection = folderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }

                                                if (messageInfoCollection.Count > 0)
                                                {
                                                    int i = 0;
                                                    int counter = messageInfoCollection.Count;
                                                    foreach (MessageInfo info in messageInfoCollection)
                                                    {
                                                        if (abortProcess) break;
                                                        i++;
                                                        if (SoftwareAs != "Full")
                                                        {
                                                            if (i > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        try
                                                        {
                                                            MapiMessage message = sourceOstPstFile.ExtractMessage(info);
                                                            if (export_mode == "vcf")
                                                            {
                                                                // ToMapiMessageItem gives the typed item, and the
                                                                // cast succeeds only for a contact. The cast is
                                                                // evaluated before the arguments of Save, so a
                                                                // non-contact throws before GetMessageFilePath runs
                                                                // and reserves no name. That InvalidCastException is
                                                                // swallowed without a count, so in vcf mode every
                                                                // non-contact item is skipped silently; any other
                                                                // failure is counted.
                                                                try
                                                                {
                                                                    ((MapiContact)(message.ToMapiMessageItem())).Save(GetMessageFilePath(folderPath, message.Subject, ".vcf"), Aspose.Email.Mapi.ContactSaveFormat.VCard);
                                                                }
                                                                catch (InvalidCastException) { }
                                                                catch { notSavedCount++; }
                                                            }
                                                            else if (export_mode == "ics")
                                                            {
                                                                // Same pattern for calendar items: only an item that
                                                                // casts to MapiCalendar is saved as .ics, and other
                                                                // items are skipped without a count.
                                                                try
                                                                {
                                                                    ((MapiCalendar)(message.ToMapiMessageItem())).Save(GetMessageFilePath(folderPath, message.Subject, ".ics"), Aspose.Email.Calendar.AppointmentSaveFormat.Ics);
                                                                }
                                                                catch (InvalidCastException) { }
                                                                catch { notSavedCount++; }
                                                            }
                                                            else
                                                            {
                                                                try
                                                                {
                                                                    // The save has its own catch, so a failed write is
                                                                    // counted and still reaches the progress update below.
                                                                    message.Save(GetMessageFilePath(folderPath, message.Subject, ".msg"));
                                                                }
                                                                catch { notSavedCount++; }
                                                            }
                                                            // This update runs for every extracted item, whether
                                                            // it was written, skipped by kind, or failed in its
                                                            // own catch above.
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke((MethodInvoker)(() =>
                                                                {
                                                                    alert.ProgressValue = i;
                                                                    if (message.Subject != null)
                                                                    {
                                                                        alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                    }

                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = i;
                                                                if (message.Subject != null)
                                                                {
                                                                    alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            // Reached when ExtractMessage or the progress update
                                                            // throws. Write failures are counted in their own
                                                            // catches above.
                                                            notSavedCount++;
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                notSavedCount++;
                                            }
                                        }
                                        catch
                                        {
                                            // A folder that cannot be fetched, or whose directory
                                            // cannot be made, is counted once here and skipped.
                                            notSavedCount++;
                                        }
                                    }
                                }
                            }
                            else if (export_mode == "eml")
                            {
                                // The eml, emlx and html modes differ only in the save call and
                                // the extension; each uses the same layout and class filter.
                                foreach (var folder in FolderList)
                                {
                                    if (abortProcess) break;
                                    if (folder.TreeNode.Checked)
                                    {
                                        try
                                        {
                                            Aspose.Email.Storage.Pst.FolderInfo folderInfo = sourceOstPstFile.GetFolderById(folder.folderInfo.EntryId);
                                            // Same destination layout as the msg mode:
                                            // destinationPath\FileName\ followed by the sanitized
                                            // full path.
                                            var folderPath = destinationPath + "\\" + DestinationStoreName + "\\" + GetValidFileName(folderInfo.RetrieveFullPath());
                                            Directory.CreateDirectory(folderPath);
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }
                                                MessageInfoCollection messageInfoCollection = folderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }

                                                if (messageInfoCollection.Count > 0)
                                                {
                                                    int i = 0;
                                                    int counter = messageInfoCollection.Count;
                                                    foreach (MessageInfo info in messageInfoCollection)
                                                    {
                                                        if (abortProcess) break;
                                                        i++;
                                                        if (SoftwareAs != "Full")
                                                        {
                                                            if (i > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        try
                                                        {
                                                            MapiMessage message = sourceOstPstFile.ExtractMessage(info);
                                                            // The class is lowercased and searched for
                                                            // substrings, so "IPM.Contact" or "IPM.Task" is
                                                            // skipped while "IPM.Note" is saved. A skipped item
                                                            // writes nothing, reserves no name and adds nothing
                                                            // to notSavedCount, yet it still counts toward the
                                                            // trial cap.
                                                            if (!message.MessageClass.ToLower().Contains("contact") && !message.MessageClass.ToLower().Contains("task") && !message.MessageClass.ToLower().Contains("stickynote") && !message.MessageClass.ToLower().Contains("appointment") && !message.MessageClass.ToLower().Contains("activity"))
                                                            {
                                                                // Unlike the msg mode, this save has no catch of its
                                                                // own. A failed write goes to the item catch below
                                                                // and skips this item's progress update.
                                                                message.Save(GetMessageFilePath(folderPath, message.Subject, ".eml"), SaveOptions.DefaultEml);
                                                            }
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke((MethodInvoker)(() =>
                                                                {
                                                                    alert.ProgressValue = i;
                                                                    if (message.Subject != null)
                                                                    {
                                                                        alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                    }

                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = i;
                                                                if (message.Subject != null)
                                                                {
                                                                    alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            notSavedCount++;
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                notSavedCount++;
                                            }
                                        }
                                        catch
                                        {
                                            notSavedCount++;
                                        }
                                    }

                                }
                            }
                            else if (export_mode == "mbox")
                            {
                                // One writer variable for the whole mode. It is reassigned for
                                // each folder that gets an mbox file and closed after that
                                // folder's items.
                                StreamWriter mboxWriter = null;
                                foreach (var folder in FolderList)
                                {
                                    if (abortProcess) break;
                                    if (folder.TreeNode.Checked)
                                    {
                                        try
                                        {
                                            Aspose.Email.Storage.Pst.FolderInfo folderInfo = sourceOstPstFile.GetFolderById(folder.folderInfo.EntryId);
                                            // Any remaining / in the store name or the folder
                                            // path is turned into a space; the destination keeps
                                            // its own. This is the only mode that does this after
                                            // GetValidFileName.
                                            var folderPath = destinationPath + "\\" + (DestinationStoreName + "\\" + GetValidFileName(folderInfo.RetrieveFullPath())).Replace(@"/", " ");
                                            // Made before the container-class check, so a folder
                                            // of a skipped kind still gets an empty directory but
                                            // no mbox file.
                                            Directory.CreateDirectory(folderPath);
                                            // Tested on the folder's ContainerClass with the same
                                            // five substrings as the item filter inside, so a
                                            // skipped folder's items are never read.
                                            if (!folderInfo.ContainerClass.ToLower().Contains("contact") && !folderInfo.ContainerClass.ToLower().Contains("task") && !folderInfo.ContainerClass.ToLower().Contains("stickynote") && !folderInfo.ContainerClass.ToLower().Contains("appointment") && !folderInfo.ContainerClass.ToLower().Contains("activity"))
                                            {
                                                // Only these four characters are replaced in the
                                                // file name; folderPath, which already ends with the
                                                // folder's own name, went through GetValidFileName.
                                                // For example, an "Inbox" folder gives
                                                // "D:\Out\Archive\Top of Personal
                                                // Folders\Inbox\Inbox.mbox".
                                                var folderName = folderInfo.DisplayName.Replace(":", " ").Replace(@"\", " ").Replace("?", " ").Replace(@"/", " ");
                                                // StreamWriter with a path creates the file or
                                                // overwrites an existing one, writing UTF-8, so a
                                                // rerun replaces the folder's mbox rather than
                                                // appending to it.
                                                mboxWriter = new System.IO.StreamWriter(folderPath + "\\" + folderName + ".mbox");
                                                try
                                                {
                                                    if (treeView1.InvokeRequired)
                                                    {
                                                        treeView1.Invoke((MethodInvoker)(() =>
                                                        {
                                                            alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }
                                                    MessageInfoCollection messageInfoCollection = folderInfo.GetContents();
                                                    if (treeView1.InvokeRequired)
                                                    {
                                                        treeView1.Invoke((MethodInvoker)(() =>
                                                        {
                                                            alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                            alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }

                                                    if (messageInfoCollection.Count > 0)
                                                    {
                                                        int i = 0;
                                                        int counter = messageInfoCollection.Count;
                                                        foreach (MessageInfo info in messageInfoCollection)
                                                        {
                                                            // As in the other modes, the abort test comes before
                                                            // the cap test, and the staging file of the item in
                                                            // hand is finished first.
                                                            if (abortProcess) break;
                                                            i++;
                                                            if (SoftwareAs != "Full")
                                                            {
                                                                if (i > 30)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            try
                                                            {
                                                                MapiMessage message = sourceOstPstFile.ExtractMessage(info);
                                                                // The same filter per item, so stray items of a
                                                                // skipped kind inside a mail folder are left out of
                                                                // the mbox.
                                                                if (!message.MessageClass.ToLower().Contains("contact") && !message.MessageClass.ToLower().Contains("task") && !message.MessageClass.ToLower().Contains("stickynote") && !message.MessageClass.ToLower().Contains("appointment") && !message.MessageClass.ToLower().Contains("activity"))
                                                                {
                                                                    // The EML file is written beside the mbox as a
                                                                    // staging copy only. Its path stays in savedFiles
                                                                    // after the delete, so a later item with the same
                                                                    // subject still gets a numbered name.
                                                                    string emlFilepath = GetMessageFilePath(folderPath, message.Subject, ".eml");
                                                                    // Each file is read and deleted before the next
                                                                    // message is saved.
                                                                    message.Save(emlFilepath, SaveOptions.DefaultEml);
                                                                    try
                                                                    {
                                                                        // If Save left no file, the item adds nothing to the
                                                                        // mbox and is not counted.
                                                                        if (File.Exists(emlFilepath))
                                                                        {
                                                                            // Each entry starts with a "From - " line and is
                                                                            // followed by a CRLF after the EML text. EML lines
                                                                            // that begin with "From ", after any ">", take one
                                                                            // more ">", so that they start no entry.
                                                                            string txtLine = "From - ";
                                                                            StreamReader reader = new StreamReader(emlFilepath);
                                                                            string readFullTextFile = reader.ReadToEnd();
                                                                            reader.Close();
                                                                            mboxWriter.Write(txtLine);
                                                                            mboxWriter.Write("\r\n");
                                                                            // For example, an EML line "From here on" becomes
                                                                            // ">From here on" and ">From x" becomes ">>From x",
                                                                            // while "Re: From" is unchanged because the pattern
                                                                            // is anchored at line starts.
                                                                            mboxWriter.Write(Regex.Replace(readFullTextFile, "^(>*From )", ">$1", RegexOptions.Multiline));
                                                                            mboxWriter.Write("\r\n");
                                                                            // The delete comes after the text is in the mbox
                                                                            // writer. If reading or writing throws, the catch
                                                                            // counts the item and the staging EML file stays in
                                                                            // folderPath.
                                                                            File.Delete(emlFilepath);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        notSavedCount++;
                                                                    }
                                                                }
                                                                if (treeView1.InvokeRequired)
                                                                {
                                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                                    {
                                                                        alert.ProgressValue = i;
                                                                        if (message.Subject != null)
                                                                        {
                                                                            alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                        }

                                                                    }));
                                                                }
                                                                else
                                                                {
                                                                    alert.ProgressValue = i;
                                                                    if (message.Subject != null)
                                                                    {
                                                                        alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                notSavedCount++;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    notSavedCount++;
                                                }
                                                // Closing flushes the buffered text to disk. It runs
                                                // after the inner try, whether that try finished or
                                                // its catch handled a failure.
                                                mboxWriter.Close();
                                            }
                                        }
                                        catch
                                        {
                                            // A failure in fetching the folder, making the
                                            // directory or opening the mbox file lands here and
                                            // skips the whole folder.
                                            notSavedCount++;
                                        }
                                    }

                                }
                            }
                            else if (export_mode == "emlx")
                            {
                                // The EMLX export follows the eml mode step by step; only the save
                                // options and extension differ.
                                foreach (var folder in FolderList)
                                {
                                    if (abortProcess) break;
                                    if (folder.TreeNode.Checked)
                                    {
                                        try
                                        {
                                            Aspose.Email.Storage.Pst.FolderInfo folderInfo = sourceOstPstFile.GetFolderById(folder.folderInfo.EntryId);
                                            // Same layout as the other file modes, so EMLX, EML
                                            // and HTML exports of one store share the same
                                            // directory tree.
                                            var folderPath = destinationPath + "\\" + DestinationStoreName + "\\" + GetValidFileName(folderInfo.RetrieveFullPath());
                                            Directory.CreateDirectory(folderPath);

                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }
                                                MessageInfoCollection messageInfoCollection = folderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }

                                                if (messageInfoCollection.Count > 0)
                                                {
                                                    int i = 0;
                                                    int counter = messageInfoCollection.Count;
                                                    foreach (MessageInfo info in messageInfoCollection)
                                                    {
                                                        if (abortProcess) break;
                                                        i++;
                                                        if (SoftwareAs != "Full")
                                                        {
                                                            if (i > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        try
                                                        {
                                                            MapiMessage message = sourceOstPstFile.ExtractMessage(info);
                                                            if (!message.MessageClass.ToLower().Contains("contact") && !message.MessageClass.ToLower().Contains("task") && !message.MessageClass.ToLower().Contains("stickynote") && !message.MessageClass.ToLower().Contains("appointment") && !message.MessageClass.ToLower().Contains("activity"))
                                                            {
                                                                // CreateSaveOptions with EmlxFormat selects the EMLX
                                                                // writer. As in the eml mode, a failed save goes to
                                                                // the item catch and skips the progress update.
                                                                message.Save(GetMessageFilePath(folderPath, message.Subject, ".emlx"), Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat));
                                                            }
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke((MethodInvoker)(() =>
                                                                {
                                                                    alert.ProgressValue = i;
                                                                    if (message.Subject != null)
                                                                    {
                                                                        alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                    }

                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = i;
                                                                if (message.Subject != null)
                                                                {
                                                                    alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            notSavedCount++;
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                notSavedCount++;
                                            }
                                        }
                                        catch
                                        {
                                            notSavedCount++;
                                        }
                                    }
                                }
                            }
                            else if (export_mode == "html")
                            {
                                // The HTML export again mirrors the eml mode, with one .html file
                                // per kept item.
                                foreach (var folder in FolderList)
                                {
                                    if (abortProcess) break;
                                    if (folder.TreeNode.Checked)
                                    {
                                        try
                                        {
                                            Aspose.Email.Storage.Pst.FolderInfo folderInfo = sourceOstPstFile.GetFolderById(folder.folderInfo.EntryId);
                                            var folderPath = destinationPath + "\\" + DestinationStoreName + "\\" + GetValidFileName(folderInfo.RetrieveFullPath());
                                            Directory.CreateDirectory(folderPath);
                                            try
                                            {
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }

                                                MessageInfoCollection messageInfoCollection = folderInfo.GetContents();
                                                if (treeView1.InvokeRequired)
                                                {
                                                    treeView1.Invoke((MethodInvoker)(() =>
                                                    {
                                                        alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                        alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }));
                                                }
                                                else
                                                {
                                                    alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                }
                                                if (messageInfoCollection.Count > 0)
                                                {
                                                    int i = 0;
                                                    int counter = messageInfoCollection.Count;
                                                    foreach (MessageInfo info in messageInfoCollection)
                                                    {
                                                        if (abortProcess) break;
                                                        i++;
                                                        if (SoftwareAs != "Full")
                                                        {
                                                            if (i > 30)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        try
                                                        {
                                                            MapiMessage message = sourceOstPstFile.ExtractMessage(info);
                                                            if (!message.MessageClass.ToLower().Contains("contact") && !message.MessageClass.ToLower().Contains("task") && !message.MessageClass.ToLower().Contains("stickynote") && !message.MessageClass.ToLower().Contains("appointment") && !message.MessageClass.ToLower().Contains("activity"))
                                                            {
                                                                // DefaultHtml renders each kept message to its own
                                                                // .html file, named through the run's shared name
                                                                // set.
                                                                message.Save(GetMessageFilePath(folderPath, message.Subject, ".html"), SaveOptions.DefaultHtml);
                                                            }
                                                            if (treeView1.InvokeRequired)
                                                            {
                                                                treeView1.Invoke((MethodInvoker)(() =>
                                                                {
                                                                    alert.ProgressValue = i;
                                                                    if (message.Subject != null)
                                                                    {
                                                                        alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                    }

                                                                }));
                                                            }
                                                            else
                                                            {
                                                                alert.ProgressValue = i;
                                                                if (message.Subject != null)
                                                                {
                                                                    alert.prStatus = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            notSavedCount++;
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                notSavedCount++;
                                            }
                                        }
                                        catch
                                        {
                                            notSavedCount++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // completed is cleared only here, so a run whose failures were all caught below
                // still gets the "completed" heading, with its count on the next line of the page.
                completed = false;
                // By the time this shows, the loop over files has already ended; the code below
                // still writes and shows the page.
                MessageBox.Show(ex.Message);
            }

            // A fixed name in the temp folder, so each run replaces the previous run's page.
            var tempbodysavepath = tempPath + "body.html";
            if (File.Exists(tempbodysavepath))
            {
                File.Delete(tempbodysavepath);
            }
            // The file is written as UTF-8. It tells whether the export ran to its end and what it
            // could not save. Close inside the using block is redundant but harmless, because
            // Dispose after Close does nothing.
            using (StreamWriter writer = new StreamWriter(tempbodysavepath, false, Encoding.UTF8))
            {
                // For example, a run that the user stopped by closing the progress form, with
                // three failures, shows the "stopped" heading and then the line "Items or folders
                // that could not be saved: 3".
                writer.Write(completed && !abortProcess ? "<h1><center>Saving Process has been completed</center></h1>" : "<h1><center>Saving Process has been stopped</center></h1>");
                WriteNotSaved(writer);
                writer.Close();
            }
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke((MethodInvoker)(() =>
                {
                    if (tempbodysavepath != "" && File.Exists(tempbodysavepath))
                    {
                        // A Uri built from a local absolute path is a file URI, so the browser
                        // loads the page from disk. This happens before the body returns, so the
                        // page is in place before RunWorkerCompleted closes the progress form.
                        webBrowser1.Url = new System.Uri(tempbodysavepath);
                    }

                    // Enabled again once the page is written, stopped or complete, so the user can
                    // change the selection for the next run.
                    treeView1.Enabled = true;
                }));
            }
            else
            {
                if (tempbodysavepath != "" && File.Exists(tempbodysavepath))
                {
                    webBrowser1.Url = new System.Uri(tempbodysavepath);
                }
                treeView1.Enabled = true;
            }
        }
    }
}
