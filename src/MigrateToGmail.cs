/*
 * Copies the messages of local personal storage files into folders on an IMAP server. When the
 * form loads, it gives each source file without a mailbox the address from MailBoxList whose part
 * before '@' matches the file name's part before '@', or defaultusername if none does, lists the
 * files, and flattens the caller's treeView into ListTreeNode. The Import button starts a
 * BackgroundWorker that runs LoadData, which opens each file, keeps only folders whose tree node
 * is checked, and builds a matching folder path on the server through InitFolderPathID and
 * CreateFolder. Each message is then appended as a temporary .eml file through SaveOnImapServer
 * and ImportMailItems. The worker reaches every control through Invoke, and checks cancel_process,
 * which the Cancel button sets, between folders and messages.
 */
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LanlaNex
{
    public partial class MigrateToGmail : Form
    {
        #region Variables
        String rootFolder = "Inbox";
        /// <summary>
        /// When this equals "Demo", LoadData stops each folder once 30 items have been counted (the
        /// check is imt &gt; 29).
        /// </summary>
        public String SoftwareAs { get; set; }
        public Product pd { get; set; }

        /// <summary>
        /// Replaced for each source file in LoadData by that file's own folder list.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// The connected client that every server call here goes through: the folder listing on
        /// load, folder checks and creation, select, subscribe and append. Load dereferences it
        /// outside any try, so it has to be set before the form is shown.
        /// </summary>
        public ImapClient imapclientservices { get; set; }
        /// <summary>
        /// Written by the Cancel button on the UI thread and read by the worker thread. It is
        /// cleared at each Import click, not at the end of a run.
        /// </summary>
        Boolean cancel_process = false;
        /// <summary>
        /// Every descendant of treeView's root nodes, in depth-first order; the roots themselves
        /// are not added. CheckFolderForSave looks folders up here by FullPath.
        /// </summary>
        List<TreeNode> ListTreeNode = new List<TreeNode>();
        public String defaultusername { get; set; }
        public String usertype { get; set; }
        public String main_title { get; set; }
        /// <summary>
        /// One entry per source file, shown in objectListView1. Load resets its Status and may fill
        /// in its Mailbox.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }

        /// <summary>
        /// Directory where ImportMailItems writes each message before appending it.
        /// </summary>
        public string tempPath { get; set; }

        /// <summary>
        /// The folder tree whose checked nodes choose which folders are copied. Load walks it
        /// outside any try, so it must be set before the form is shown.
        /// </summary>
        public TreeView treeView { get; set; }


        /// <summary>
        /// Points at the file opened by the using block in LoadData, and is read by the folder and
        /// message loop inside that block.
        /// </summary>
        PersonalStorage personalStorage;
        PersonalStorage pst;
        /// <summary>
        /// Filled once when the form loads. Folders that CreateFolder adds later are not added to
        /// it.
        /// </summary>
        ImapFolderInfoCollection folderInfoColl;

        /// <summary>
        /// Full addresses that Load compares with source file names to pick each file's mailbox.
        /// </summary>
        public List<String> MailBoxList { get; set; }

        public Boolean connecting_thread { get; set; } = false;

        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect,     // x-coordinate of upper-left corner
            int nTopRect,      // y-coordinate of upper-left corner
            int nRightRect,    // x-coordinate of lower-right corner
            int nBottomRect,   // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEllipse // height of ellipse
        );
        #endregion

        #region Constructor

        /// <summary>
        /// The caller sets the public properties after construction and before the form is shown,
        /// because the Load handler reads them.
        /// </summary>
        public MigrateToGmail()
        {
            InitializeComponent();
        }

        #endregion

        #region buttons control events

        /// <summary>
        /// One button serves as both Exit and Cancel, depending on its text. LoadData switches the
        /// text to "Cancel" when it starts and back to "Exit" when it ends. Cancelling only raises
        /// the flag, so the message in progress still finishes before the worker sees it.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (buttonCancel.Text == "Cancel")
            {
                cancel_process = true;
            }
            else this.Close();
        }

        /// <summary>
        /// LoadData runs on a thread-pool thread. That is why it changes controls through Invoke
        /// rather than touching them directly.
        /// </summary>
        private void buttonMigration_Click(object sender, EventArgs e)
        {
            try
            {
                // A run that the user cancelled before does not cancel this one.
                cancel_process = false;
                // Only DoWork is attached. LoadData re-enables the button and resets the progress
                // bar and status text itself at its end.
                BackgroundWorker migrationWorker = new BackgroundWorker();
                migrationWorker.DoWork += LoadData;
                migrationWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            { }
        }

        #endregion

        #region Migrate

        private void MigrateToGmail_Load(object sender, EventArgs e)
        {
            #region data load
            // A null or empty title keeps the caption set in the designer.
            if (!String.IsNullOrEmpty(main_title))
            {
                this.Text = main_title;
            }

            // The server's folders, where InitFolderPathID looks for the Inbox to fall back on.
            this.folderInfoColl = this.imapclientservices.ListFolders();

            // The inner try catches failures for each file separately, so one bad entry does not
            // stop matching for the rest. Only a failure in walking the list itself ends this loop
            // early.
            try
            {
                //Get Mailbox
                foreach (sourceFileList slf in this.sourceFileListData)
                {
                    // Every file starts a run showing dashes, whatever status it had before.
                    slf.Status = "----------";
                    // A mailbox the caller has already set is kept as it is.
                    if (String.IsNullOrEmpty(slf.Mailbox))
                    {

                        try
                        {
                            Boolean isSelect = false;
                            // Only the part before the first '@' is compared. For example,
                            // "jane.doe@corp" becomes "jane.doe", and a name with no '@' is
                            // compared whole.
                            String filename = slf.FileName;
                            string[] splitfile = filename.Split('@');
                            if (splitfile.Count() > 1)
                            {
                                filename = splitfile[0];
                            }
                            // The first address that matches wins. An address without '@' yields
                            // an empty local part, which can only match an empty file name such as
                            // one that begins with '@'.
                            foreach (String mb in MailBoxList)
                            {
                                try
                                {
                                    String emailIDp = "";
                                    String[] splitemail = mb.Split('@');

                                    if (splitemail.Count() > 1)
                                    {
                                        emailIDp = splitemail[0];
                                    }

                                    if (filename.ToLower() == emailIDp.ToLower())
                                    {
                                        isSelect = true;
                                        slf.Mailbox = mb;
                                        break;
                                    }
                                }
                                catch
                                { }
                            }

                            // No address matched, so the file falls back to the default user name.
                            if (!isSelect)
                            {
                                slf.Mailbox = defaultusername;
                            }
                        }
                        catch
                        { }
                    }
                }
            }
            catch
            { }

            // This runs outside the try, so the files are listed even if mailbox matching threw.
            objectListView1.AddObjects(sourceFileListData);
            #endregion

            #region TreeNode Data preparation

            // Only the descendants of each root are collected, so a folder whose tree node is a
            // root never passes CheckFolderForSave.
            foreach (TreeNode tr in this.treeView.Nodes)
            {
                BuildTreeNodeList(this.ListTreeNode, tr);
            }

            #endregion
        }

        /// <summary>
        /// Appends every descendant of Node, each node before its children, but never Node itself.
        /// It recurses once per level of the tree.
        /// </summary>
        public void BuildTreeNodeList(List<TreeNode> Nodes, TreeNode Node)
        {
            foreach (TreeNode node in Node.Nodes)
            {
                Nodes.Add(node);
                BuildTreeNodeList(Nodes, node);
            }
        }

        /// <summary>
        /// Create new ImapFolderInfo
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="FolderType"></param>
        /// <returns></returns>
        private ImapFolderInfo CreateFolder(string folderPath, string FolderType)
        {
            // Builds folderPath on the server one segment at a time, creating each missing
            // ancestor before its child. It returns that folder's info, or null on any failure,
            // and InitFolderPathID turns null into the Inbox fallback.
            try
            {
                ImapFolderInfo comPath = null;

                String addusercatalog = "";
                Boolean retry;

                do
                {
                    retry = false;

                    // prefixInbox is a field. Once a server has asked for it, every later folder
                    // on this form is placed under "Inbox\\".
                    if (prefixInbox)
                    {
                        folderPath = "Inbox" + "\\" + folderPath;
                    }

                    // Slashes become spaces before the split, so only backslashes separate
                    // segments. A source folder named "A/B" therefore becomes the single server
                    // folder "A B".
                    folderPath = folderPath.Replace("/", " ");
                    folderPath = folderPath.Replace("[", "");
                    folderPath = folderPath.Replace("]", "");


                    #region New Create

                    // Cleared on each attempt, so a retry rebuilds the path from its first
                    // segment.
                    addusercatalog = "";

                    try
                    {
                        // RemoveEmptyEntries drops the empty pieces made by leading or doubled
                        // backslashes, as in "\\Store\\\\Inbox".
                        foreach (var path in folderPath.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            try
                            {
                                if (path != "")
                                {
                                    addusercatalog += path;
                                    // Each prefix is checked on its own, so a parent exists on the
                                    // server before its child is created.
                                    if (!this.imapclientservices.ExistFolder(addusercatalog))
                                    {
                                        this.imapclientservices.CreateFolder(addusercatalog);
                                    }

                                    addusercatalog += this.imapclientservices.Delimiter;

                                }
                            }
                            catch (Exception ex)
                            {
                                // Only this server reply triggers the Inbox retry. Any other
                                // failure on a segment is swallowed, and the loop moves on to the
                                // next segment below this one.
                                if(ex.Message.Contains("NO Client tried to access nonexistent namespace"))
                                {
                                    prefixInbox = true;
                                    retry = true;
                                    break;
                                }    
                                // A segment that fails for any other reason still gets its
                                // delimiter, so the next segment is named as its child.
                                addusercatalog += this.imapclientservices.Delimiter;
                            }

                        }
                    }
                    catch
                    { }
                }
                while (retry);

                // This drops the trailing delimiter. With delimiter "/", "archive/Inbox/" becomes
                // "archive/Inbox". If no segment was added, the string is empty, Substring(0, -1)
                // throws, and the outer catch returns null.
                folderPath = addusercatalog.Substring(0, addusercatalog.Length - 1);

                #endregion

                // This final check creates the full path only if the segment loop above did not
                // already create it.
                if (imapclientservices.ExistFolder(folderPath))
                    comPath = imapclientservices.GetFolderInfo(folderPath);
                else
                {
                    imapclientservices.CreateFolder(folderPath);
                    comPath = imapclientservices.GetFolderInfo(folderPath);
                }


                return comPath;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Set by CreateFolder when the server reports a nonexistent namespace. Nothing shown here
        /// ever resets it.
        /// </summary>
        Boolean prefixInbox = false;
        /// <summary>
        /// Init folder designated PathID
        /// </summary>
        /// <param name="folderpath"></param>
        /// <param name="folderType"></param>
        /// <returns></returns>
        private ImapFolderInfo InitFolderPathID(String folderpath, String folderType)
        {
            // Tries to create the folder on the server. If that returns null or throws, it falls
            // back to the first folder in folderInfoColl named exactly "Inbox", compared with
            // case. If neither exists it returns null, and LoadData then skips that folder's
            // messages.
            ImapFolderInfo folderInfo=null;
            try
            {
                folderInfo = CreateFolder(folderpath, folderType);
                if (folderInfo == null)
                {
                    if (this.folderInfoColl != null)
                    {
                        foreach (var folderInfo1 in this.folderInfoColl)
                        {
                            if (folderInfo1.Name == "Inbox")
                            {
                                folderInfo = folderInfo1;
                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // On an exception, the same Inbox fallback is used as for a null result.
                Console.WriteLine(ex.Message);

                if (this.folderInfoColl != null)
                {
                    foreach (var folderInfo1 in this.folderInfoColl)
                    {
                        if (folderInfo1.Name == "Inbox")
                        {
                            folderInfo = folderInfo1;
                            break;
                        }
                    }
                }
            }
            return folderInfo;
        }

        /// <summary>
        /// Splits append at each backslash and joins the non-empty pieces onto sourcePath with
        /// Path.Combine. For example, ("C:\\mail\\a.pst", "\\Inbox\\Work") gives
        /// "C:\\mail\\a.pst\\Inbox\\Work". A null or empty append returns sourcePath unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, String append)
        {
            if (!String.IsNullOrEmpty(append))
            {
                var splitPath = append.Split(new[] { '\\' });

                foreach (var ltr in splitPath)
                {
                    if (ltr != "")
                    {
                        sourcePath = System.IO.Path.Combine(sourcePath, ltr);
                    }
                }
            }
            return sourcePath;
        }

        List<savingLogProgress> MessageLog;
        /// <summary>
        /// The log row for the folder being copied. Its saved count goes up per message, and
        /// RefreshObject repaints it.
        /// </summary>
        savingLogProgress tempLog;
        /// <summary>
        /// The server folder made for the current source folder. ImportMailItems appends to its
        /// Name.
        /// </summary>
        ImapFolderInfo CurrentFolder;
        FolderInfo currentFolder;
        /// <summary>
        /// The file name without its extension, used as the top server folder for each file. For
        /// example, "D:\\pst\\archive.pst" gives "archive".
        /// </summary>
        String DestinationStoreName = "";
        String SourceOSTPath = "";
        /// <summary>
        /// The worker body. It goes file by file, then through each checked folder, then through
        /// each message, and updates the file list, the log list, the progress bar and the status
        /// text. Each UI change uses the InvokeRequired pattern, with the same work in both
        /// branches.
        /// </summary>
        void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (this.buttonMigration.InvokeRequired)
                this.buttonMigration.Invoke((MethodInvoker)delegate
                {
                    buttonCancel.Text = "Cancel";
                });
            else
                buttonCancel.Text = "Cancel";


            // An empty list skips straight to setting the button back to "Exit".
            if (sourceFileListData.Count > 0)
            {
                #region From Outlook


                try
                {
                    foreach (sourceFileList sofList in this.sourceFileListData)
                    {
                        SourceOSTPath = sofList.FilePath;
                        FolderList = sofList.FolderList;
                        DestinationStoreName = Path.GetFileNameWithoutExtension(SourceOSTPath);

                        // Files without a folder list fail this test and keep their dashes. So do
                        // all files after cancel_process is set, and they are skipped without any
                        // status change.
                        if (FolderList != null && !cancel_process)
                        {
                            #region set Mailbox Active

                            if (this.buttonMigration.InvokeRequired)
                                this.buttonMigration.Invoke((MethodInvoker)delegate
                                {
                                    buttonMigration.Enabled = false;
                                    sofList.Status = "Running";
                                });
                            else
                            {
                                buttonMigration.Enabled = false;
                                sofList.Status = "Running";
                            }

                            #endregion

                            #region Import folder form PST

                            // Set only when an exception escapes the inner try blocks. That
                            // happens when the file cannot be opened, or when looking up or naming
                            // a folder throws, and either case ends the rest of this file.
                            Boolean failed = false;
                            try
                            {
                                // The using block closes the file once its folders are done. The
                                // field holds the same object so that the loop below can read from
                                // it.
                                using (PersonalStorage pst = this.personalStorage = PersonalStorage.FromFile(SourceOSTPath))
                                {

                                    #region Extract Sub folders


                                    foreach (clsFolderList clf in FolderList)
                                    {

                                        // Only folders whose tree node is found and checked are
                                        // copied.
                                        if (CheckFolderForSave(clf.TreeNode.FullPath) && !cancel_process)
                                        {
                                            // The folder is looked up again in this opened file by
                                            // its EntryId.
                                            var folderInfo = personalStorage.GetFolderById(clf.folderInfo.EntryId);
                                            String fullPath = DestinationStoreName + "\\" + folderInfo.RetrieveFullPath();
                                            // For example, "archive\\Top of Personal
                                            // Folders\\Inbox" becomes "archive\\Inbox".
                                            fullPath = fullPath.Replace("Top of Personal Folders\\", "");

                                            this.CurrentFolder = InitFolderPathID(fullPath, folderInfo.ContainerClass);

                                            // A null here means no server folder could be made or
                                            // found. The folder is then skipped with no log row.
                                            if (this.CurrentFolder != null && !cancel_process)
                                            {
                                                try
                                                {
                                                    // ImportMailItems appends to this.CurrentFolder, the
                                                    // folder made for this source folder, whether or not
                                                    // this select succeeds.
                                                    this.imapclientservices.SelectFolder(this.CurrentFolder.Name);
                                                    this.imapclientservices.SubscribeFolder(imapclientservices.CurrentFolder.Name);
                                                }
                                                catch (Exception ex)
                                                { 
                                                    Console.WriteLine(ex.Message);
                                                }

                                                try
                                                {
                                                    // ContentCount gives both the progress bar's range
                                                    // and the "n/count" shown in the status text.
                                                    var counter = folderInfo.ContentCount;
                                                    
                                                    this.tempLog = new savingLogProgress();
                                                    this.tempLog.mailbox_name = DestinationStoreName;
                                                    // The log shows the source file path with the folder
                                                    // path joined below it, not the server path.
                                                    this.tempLog.folder_path = this.PathCombine(SourceOSTPath, folderInfo.RetrieveFullPath());
                                                    this.tempLog.loaded_message_count = counter;
                                                    this.tempLog.saved_message_count = 0;
                                                    #region pre-Save Load Message update
                                                    if (this.buttonMigration.InvokeRequired)
                                                        this.buttonMigration.Invoke((MethodInvoker)delegate
                                                        {
                                                            this.toolStripStatusL1.Text = "Loading Message";
                                                            toolStripStatusL1.Text = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";

                                                            if (tempLog != null)
                                                            {
                                                                this.fastObjectListView1.AddObject(tempLog);
                                                                this.fastObjectListView1.RefreshObject(tempLog);
                                                                // Scrolls the log so the newest folder row is
                                                                // visible.
                                                                this.fastObjectListView1.EnsureVisible(this.fastObjectListView1.GetItemCount() - 1);
                                                            }
                                                        });
                                                    else
                                                    {
                                                        if (tempLog != null)
                                                        {
                                                            this.fastObjectListView1.AddObject(tempLog);
                                                            this.fastObjectListView1.RefreshObject(tempLog);
                                                            this.fastObjectListView1.EnsureVisible(this.fastObjectListView1.GetItemCount() - 1);
                                                        }
                                                        toolStripStatusL1.Text = "Loading Message";

                                                        toolStripStatusL1.Text = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                                    }
                                                    #endregion

                                                    #region Save Message on IMAP server

                                                    IEnumerable<MessageInfo> messageInfoCollIENM = folderInfo.GetContents(true);


                                                    if (this.buttonMigration.InvokeRequired)
                                                        this.buttonMigration.Invoke((MethodInvoker)delegate
                                                        {
                                                            // The extra 1 keeps Value = imt within range when
                                                            // imt reaches counter.
                                                            progressBar1.Maximum = counter + 1;
                                                        });
                                                    else
                                                        progressBar1.Maximum = counter + 1;


                                                    // A folder whose count is zero is not enumerated,
                                                    // and its log row stays at 0 saved.
                                                    if (counter > 0)
                                                    {
                                                        int imt = 0;
                                                        foreach (MessageInfo messageInfo in messageInfoCollIENM)
                                                        {

                                                            // Checked before each message, so in Demo mode
                                                            // counting stops once imt reaches 30.
                                                            if (SoftwareAs == "Demo" && imt > 29)
                                                            {
                                                                break;
                                                            }

                                                            // After a cancel, the loop still runs over the
                                                            // remaining messages but does nothing with them.
                                                            if (!cancel_process)
                                                            {
                                                                try
                                                                {
                                                                    // If extraction throws, the catch below skips this
                                                                    // message without counting it in imt.
                                                                    var message = personalStorage.ExtractMessage(messageInfo);
                                                                    // Items whose class contains any of these words are
                                                                    // not uploaded. They still advance imt and "Saved
                                                                    // Item" below; a message that the server did not take
                                                                    // advances imt only.
                                                                    Boolean saved = true;
                                                                    // The check lowercases the class first. For example,
                                                                    // "IPM.Appointment" contains "appointment", so it is
                                                                    // not uploaded.
                                                                    if (!message.MessageClass.ToLower().Contains("activity") && !message.MessageClass.ToLower().Contains("contact") && !message.MessageClass.ToLower().Contains("appointment") && !message.MessageClass.ToLower().Contains("task") && !message.MessageClass.ToLower().Contains("stickynote") && !message.MessageClass.ToLower().Contains("distlist"))
                                                                        saved = SaveOnImapServer(message.MessageClass, message);

                                                                    // imt is counted before the UI update, so the status
                                                                    // shows 1-based numbers such as "Saving Message
                                                                    // 1/12".
                                                                    ++imt;
                                                                    if (saved)
                                                                        this.tempLog.saved_message_count++;

                                                                    #region save load data event
                                                                    if (this.buttonMigration.InvokeRequired)
                                                                        this.buttonMigration.Invoke((MethodInvoker)delegate
                                                                        {
                                                                            this.progressBar1.Value = imt;
                                                                            // A message with a null subject leaves the previous
                                                                            // status text in place.
                                                                            if (message.Subject != null)
                                                                                toolStripStatusL1.Text = "Saving Message " + imt.ToString() + "/" + counter.ToString()
                                                                                    + ": ( " + message.Subject + " )";

                                                                            if (tempLog != null)
                                                                            {
                                                                                this.fastObjectListView1.RefreshObject(tempLog);
                                                                            }
                                                                        });
                                                                    else
                                                                    {
                                                                        if (message.Subject != null)
                                                                            toolStripStatusL1.Text = "Saving Message " + imt.ToString() + "/" + counter.ToString()
                                                                                + ": ( " + message.Subject + " )";

                                                                        if (tempLog != null)
                                                                        {
                                                                            this.fastObjectListView1.RefreshObject(tempLog);
                                                                        }
                                                                    }
                                                                    #endregion
                                                                }
                                                                catch
                                                                { }
                                                            }
                                                        }

                                                    }

                                                    #endregion

                                                }
                                                catch
                                                { }

                                            }

                                        }

                                    }

                                    #endregion

                                }
                            }
                            catch
                            {
                                failed = true;
                            }


                            #endregion



                            #region  Save successfully

                            #region save on mailbox set to Completed
                            // Status reflects cancel_process at the end of each file. A file
                            // finished before cancelling keeps "Completed", and every file after
                            // it is marked "Cancel"; a file that could not be read is "Failed".
                            if (this.buttonMigration.InvokeRequired)
                                this.buttonMigration.Invoke((MethodInvoker)delegate
                                {

                                    if (cancel_process)
                                    {
                                        sofList.Status = "Cancel";
                                    }
                                    else if (failed)
                                    {
                                        sofList.Status = "Failed";
                                    }
                                    else
                                    {
                                        sofList.Status = "Completed";
                                    }
                                    // Repaints the file's row so that its final status shows.
                                    this.objectListView1.RefreshObject(sofList);

                                    

                                });
                            else
                            {
                                if (cancel_process)
                                {
                                    sofList.Status = "Cancel";
                                }
                                else if (failed)
                                {
                                    sofList.Status = "Failed";
                                }
                                else
                                {
                                    sofList.Status = "Completed";
                                }
                                this.objectListView1.RefreshObject(sofList);
                            }
                            #endregion
                            #endregion

                        }

                    }

                    // Reached after the file loop ends normally. The same text is set whether
                    // files ended Completed, Failed or Cancel.
                    if (this.buttonMigration.InvokeRequired)
                        this.buttonMigration.Invoke((MethodInvoker)delegate
                        {
                            buttonMigration.Enabled = true;
                            progressBar1.Value = 0;
                            toolStripStatusL1.Text = "Gmail or IMAP Account Import process has been completed successfully";

                        });
                    else
                    {
                        buttonMigration.Enabled = true;
                        progressBar1.Value = 0;
                        toolStripStatusL1.Text = "Gmail or IMAP Account Import process has been completed successfully";
                    }

                }
                catch
                { }
                #endregion
            }

            // Runs at the end of every run, so the next click of this button closes the form.
            if (this.buttonMigration.InvokeRequired)
                this.buttonMigration.Invoke((MethodInvoker)delegate
                {
                    buttonCancel.Text = "Exit";
                });
            else
                buttonCancel.Text = "Exit";
        }

        /// <summary>
        /// Save Content On Imap server
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="message"></param>
        /// <returns>Whether the server took the message.</returns>
        Boolean SaveOnImapServer(String itemType, MapiMessage message)
        {
            // Both branches call ImportMailItems, so itemType does not change the outcome. It
            // returns false when there is no current folder or when the import throws.
            try
            {
                if (this.CurrentFolder != null)
                {
                    try
                    {
                        if (itemType == "IPF.Note" || itemType == "IPM.Note")
                        {
                            return ImportMailItems(message);
                        }
                        else
                        {
                            return ImportMailItems(message);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch
            { }
            return false;
        }

        Boolean ImportMailItems(MapiMessage message)
        {
            try
            {
                // Each message goes through its own .eml file under tempPath. The file is deleted
                // once the append is done, whether or not the server took it.
                String fileName = tempPath + "\\temp" + this.GetTempFileNumber() + ".eml";

                // The message is written to disk as EML, the form that AppendMessage takes here.
                message.Save(fileName, Aspose.Email.SaveOptions.DefaultEml);
                try
                {
                    // The message goes into the named current folder, whether or not the earlier
                    // SelectFolder succeeded.
                    imapclientservices.AppendMessage(this.CurrentFolder.Name, fileName);
                    return true;
                }
                catch (Exception ex)
                { }
                finally
                {
                    // This finally runs after the return above too, so a taken message's file is
                    // deleted as well.
                    File.Delete(fileName);
                }

            }
            catch (Exception ex)
            {
                // If Save throws, nothing is appended and the method returns false.
                Console.WriteLine(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// XORs the four 32-bit words of a new GUID and formats the result as uppercase hex without
        /// leading zeros. For example, 0x00A1B2C3 gives "A1B2C3", a name of one to eight digits.
        /// </summary>
        public string GetTempFileNumber()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            uint result = BitConverter.ToUInt32(buffer, 0) ^ BitConverter.ToUInt32(buffer, 4) ^ BitConverter.ToUInt32(buffer, 8) ^ BitConverter.ToUInt32(buffer, 12);
            return result.ToString("X");
        }

        /// <summary>
        /// The first node whose FullPath equals fullpath decides the result: true if it is checked,
        /// false if not. If no node matches, the result is false. FullPath is built with the
        /// TreeView's own path separator.
        /// </summary>
        private bool CheckFolderForSave(String fullpath)
        {
            Boolean isSelect = false;
            foreach (TreeNode tn in this.ListTreeNode)
            {
                if (tn.FullPath == fullpath)
                {
                    if (tn.Checked)
                    {
                        isSelect = true;
                        break;
                    }
                    else
                    {
                        isSelect = false;
                        break;
                    }
                }


            }
            return isSelect;
        }

        #endregion
    }
}
