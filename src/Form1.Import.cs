/*
 * Loads PST or OST stores into a checkable folder tree and uploads the checked folders to an
 * Exchange Web Services mailbox, with side routes to an export dialog and an IMAP migration
 * dialog. LoadSourceFiles opens each source file and fills its FolderList, which pairs every tree
 * node with its folder; the import handler later reopens each file, walks that list and uses each
 * node's Checked flag. For each checked folder, CreateFolder finds or creates the matching server
 * path and stores it in CurrentFolder, and ImportOffice365Server sends each extracted message to
 * an uploader chosen by its message class. The uploaders share exservices, set by the login, and
 * add their failures to notSavedCount, which feeds the HTML summary shown in webBrowser1. The
 * import runs through RunWithProgress with a DoWork signature, so every UI update checks
 * InvokeRequired first.
 */
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Microsoft.Exchange.WebServices.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LanlaNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set by toolStripOffice365_Click only after a bind to the message folder root succeeds,
        /// and set to null when that login fails. The import handler returns at once when it is
        /// null, and CreateFolder and every uploader use it to reach the mailbox.
        /// </summary>
        private ExchangeService exservices;
        /// <summary>
        /// Destination for the folder being imported. It is set once per checked folder, before
        /// that folder's messages are extracted, and ImportOffice365Server reads it for each
        /// message. When CreateFolder returns null, every message of that folder is skipped without
        /// being counted in notSavedCount.
        /// </summary>
        private Folder CurrentFolder;

        #region Load
        /// <summary>
        /// Opens BrowseLoadDialog with the files chosen so far and, after Next, loads the chosen
        /// files into the tree.
        /// </summary>
        private void toolStripOpen_Click(object sender, EventArgs e)
        {
            BrowseLoadDialog dialog = new BrowseLoadDialog();
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.pd = pd;
            // The list itself is copied, so entries added or removed in a cancelled dialog never
            // reach the form's own list. The entries are the same objects in both lists.
            dialog.sourceFileListData = new List<sourceFileList>(sourceFileListData);
            dialog.ShowDialog();
            if (dialog.CancelProcess)
            {
                return;
            }
            // The dialog's list replaces the form's list only on this path, after the user has not
            // cancelled.
            sourceFileListData = dialog.sourceFileListData;
            // tempPath is later used for the temporary .eml files written during the upload and
            // for the body.html summary.
            tempPath = dialog.tempPath;
            // Rebuilds the whole tree from the adopted list, including files that were loaded
            // before.
            LoadSourceFiles();
        }

        /// <summary>
        /// Fills treeView1 with a root node per source file and a checked node per folder below the
        /// store's root, nested as in the store, and each file's FolderList with those folders,
        /// parents first. A file that can't be opened keeps no FolderList.
        /// </summary>
        private void LoadSourceFiles()
        {
            // Without the clear, a second load would show every earlier file twice, because a node
            // is added for each list entry.
            treeView1.Nodes.Clear();
            foreach (sourceFileList file in sourceFileListData)
            {
                TreeNode fileNode = treeView1.Nodes.Add(file.FileName);
                // The import reads only the Checked state of folder nodes, so the state of this
                // file node does not decide what is uploaded.
                fileNode.Checked = true;
                try
                {
                    // The store is disposed once the tree is built. The import keeps only each
                    // folder's EntryId from this pass and reopens the file to look the folder up
                    // again.
                    using (PersonalStorage store = PersonalStorage.FromFile(file.FilePath))
                    {
                        // A new list on every load replaces any list the entry held before, so
                        // folders from an earlier load are never kept.
                        file.FolderList = new List<clsFolderList>();
                        // The root folder gets no node of its own. Its subfolders become the top
                        // level under the file node.
                        AddFolderNodes(store.RootFolder, fileNode.Nodes, file.FolderList);
                    }
                }
                catch
                {
                    // A null FolderList marks the file as unreadable, and the import skips it.
                    // Clearing the nodes removes any folders added before the failure, so the file
                    // shows as a childless root.
                    file.FolderList = null;
                    fileNode.Nodes.Clear();
                }
                fileNode.ExpandAll();
            }
        }

        /// <summary>
        /// Walks the folders depth first in pre-order, so each folder is added to folderList before
        /// its children. For example, Inbox containing Projects, followed by Sent, gives the order
        /// Inbox, Projects, Sent, and the nodes nest in the same way as in the store.
        /// </summary>
        private void AddFolderNodes(FolderInfo parent, TreeNodeCollection nodes, List<clsFolderList> folderList)
        {
            foreach (FolderInfo folder in parent.GetSubFolders())
            {
                TreeNode node = nodes.Add(folder.DisplayName);
                node.Checked = true;
                // Each entry pairs the visible node, whose Checked flag the import reads, with the
                // folder whose EntryId is used to find the folder again.
                folderList.Add(new clsFolderList { TreeNode = node, folderInfo = folder });
                // The recursion passes the child node collection, so deeper folders nest under
                // their parent node, while folderList stays one flat list for the whole file.
                AddFolderNodes(folder, node.Nodes, folderList);
            }
        }
        #endregion

        #region Export
        private void toolStripExport_Click(object sender, EventArgs e)
        {
            // Does nothing until at least one file has been loaded into the tree.
            if (this.treeView1.Nodes.Count == 0)
            {
                return;
            }
            else
            {
                // The export dialog also needs at least one entry in the source list.
                if (sourceFileListData.Count > 0)
                {

                    ExportData frm = new ExportData();
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.tempPath = tempPath;
                    frm.treeView = treeView1;
                    frm.pd = pd;
                    frm.SoftwareAs = SoftwareAs;
                    // Unlike the open dialog, the export dialog gets the form's own list rather
                    // than a copy.
                    frm.sourceFileListData = sourceFileListData;
                    frm.treeView = treeView1;
                    // This is the form-level FolderList. In this file it is assigned only by the
                    // import loop, once per store, and LoadSourceFiles does not set it.
                    frm.FolderList = FolderList;
                    frm.FormClosed += (_, arg) =>
                    {
                        return;
                    };

                    frm.ShowDialog();
                    // The export mode and destination are copied onto the form only when the
                    // dialog was not cancelled, and this happens before the background run starts.
                    if (!frm.CancelProcess)
                    {
                        export_mode = frm.export_mode;
                        destinationPath = frm.destinationPath;
                        RunWithProgress(bw_DoWorkOSTANDPSTSaveMailbox);
                    }
                }
            }
        }
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 ab = new AboutBox1();
            ab.StartPosition = FormStartPosition.CenterParent;
            ab.pd = pd;
            ab.lc = lc;
            ab.SoftwareAs = SoftwareAs;
            ab.FormClosed += (_, arg) =>
            {
                return;
            };
            ab.ShowDialog();
        }

        /// <summary>
        /// Help opens the same About box, filled the same way, as the About menu item.
        /// </summary>
        private void toolStripHelp_Click(object sender, EventArgs e)
        {
            AboutBox1 ab = new AboutBox1();
            ab.StartPosition = FormStartPosition.CenterParent;
            ab.pd = pd;
            ab.lc = lc;
            ab.SoftwareAs = SoftwareAs;
            ab.FormClosed += (_, arg) =>
            {
                return;
            };
            ab.ShowDialog();
        }

        #endregion

        #region Import into Office 365 / Exchange and Gmail / IMAP
        /// <summary>
        /// Logs in to an EWS address and, when the mailbox answers, imports the checked folders on
        /// a BackgroundWorker while the progress form shows.
        /// </summary>
        private void toolStripOffice365_Click(object sender, EventArgs e)
        {
            // With no loaded file there is nothing to import, so no login is requested.
            if (this.treeView1.Nodes.Count == 0)
            {
                return;
            }
            LoginForm login = new LoginForm();
            login.Text = "Office 365 / Exchange Login";
            login.pd = pd;
            // This address is only prefilled. The login form returns whatever server address the
            // user leaves in the field.
            login.Server = "https://outlook.office365.com/EWS/Exchange.asmx";
            // Anything but OK, including closing the login window, ends the command without
            // connecting.
            if (login.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            try
            {
                // The service is rebuilt on every login, so credentials from an earlier attempt
                // are never reused.
                exservices = new ExchangeService();
                exservices.Credentials = new WebCredentials(login.UserName, login.Password);
                // A malformed address throws here and is handled by the same catch as a failed
                // login.
                exservices.Url = new Uri(login.Server);
                // The bind checks both the address and the credentials before any work starts. If
                // either is wrong it throws, and the catch clears exservices so the import handler
                // will not run against it.
                Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);
            }
            catch (Exception ex)
            {
                exservices = null;
                MessageBox.Show(ex.Message, pd.pd_title);
                return;
            }
            // Reached only after a successful bind, so the import always starts with a working
            // exservices.
            RunWithProgress(ImportIntoOffice365orLiveExchangeServerLoadData);
        }

        /// <summary>
        /// Logs in to an IMAP server and opens MigrateToGmail with the loaded files and the
        /// connected client.
        /// </summary>
        private void toolStripGmail_Click(object sender, EventArgs e)
        {
            if (this.treeView1.Nodes.Count == 0)
            {
                return;
            }
            LoginForm login = new LoginForm();
            login.Text = "Gmail / IMAP Login";
            login.pd = pd;
            // Prefills the Gmail IMAP host on port 993. The user can change both in the login
            // form.
            login.Server = "imap.gmail.com";
            login.Port = 993;
            if (login.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            ImapClient client;
            try
            {
                // The client is built with the entered credentials. A failure shows the error and
                // returns before the migration dialog opens.
                client = new ImapClient(login.Server, login.Port, login.UserName, login.Password);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
                return;
            }
            // ShowDialog is modal, so the client stays open for the whole migration and is
            // disposed only after MigrateToGmail closes.
            using (client)
            {
                MigrateToGmail frm = new MigrateToGmail();
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.sourceFileListData = sourceFileListData;
                frm.treeView = treeView1;
                frm.tempPath = tempPath;
                frm.pd = pd;
                frm.SoftwareAs = SoftwareAs;
                frm.imapclientservices = client;
                // The mailbox list holds a single entry, the name used to log in.
                frm.MailBoxList = new List<string> { login.UserName };
                frm.defaultusername = login.UserName;
                frm.ShowDialog(this);
            }
        }
        #endregion

        /// <summary>
        /// Resolves a backslash-separated path from the top of the mailbox one segment at a time.
        /// At each level it looks for a direct child with the same display name and creates one if
        /// none is found, then returns the deepest folder reached. For example, "Inbox\Projects"
        /// with class "contact" finds Inbox under the root, then creates Projects under Inbox with
        /// class IPF.Contact if it is missing. The mapped class is given to every folder this call
        /// creates, parents included.
        /// </summary>
        private Folder CreateFolder(string folderPath, String FolderType)
        {
            try
            {
                // Splitting on the store's separator turns "Inbox\Projects" into two segments;
                // empty segments, such as those from a leading or doubled separator, are skipped
                // below rather than creating unnamed folders.
                String[] pathParts = folderPath.Split('\\');
                // Turns the several spellings of a folder type into one EWS folder class. Any
                // value that is not listed, null included, ends up as IPF.Note.
                if (FolderType == "Appointment" || FolderType == "calendar" || FolderType == "IPF.Appointment")
                {
                    FolderType = "IPF.Appointment";
                }
                else if (FolderType == "Activity" || FolderType == "journal")
                {
                    FolderType = "IPF.Activity";
                }
                else if (FolderType == "Task" || FolderType == "task" || FolderType == "IPF.Task")
                {
                    FolderType = "IPF.Task";
                }
                else if (FolderType == "Notes" || FolderType == "note" || FolderType == "IPF.StickyNote")
                {
                    FolderType = "IPF.StickyNote";
                }
                else if (FolderType == "Contact" || FolderType == "contact" || FolderType == "IPF.Contact")
                {
                    FolderType = "IPF.Contact";
                }
                else
                {
                    FolderType = "IPF.Note";
                }

                // Each path is resolved from the message folder root, not from the Inbox, so
                // "Inbox\Projects" lands under the mailbox's own Inbox.
                Folder rootFolder = Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);

                foreach (string folderName in pathParts)
                {
                    // Empty segments are skipped, so "\Inbox\\Projects" resolves the same way as
                    // "Inbox\Projects".
                    if (!string.IsNullOrEmpty(folderName) && exservices != null)
                    {
                        try
                        {
                            // Int32.MaxValue as the page size asks for all children in one call.
                            // FindFolders on a folder id lists only that folder's direct children,
                            // so a name is matched one level at a time.
                            FindFoldersResults results = exservices.FindFolders(rootFolder.Id, new FolderView(Int32.MaxValue));

                            bool folderFound = false;

                            foreach (Folder folder in results)
                            {
                                // This is an exact, case-sensitive comparison, so an existing
                                // "inbox" does not match the segment "Inbox" and a new folder is
                                // created next to it.
                                if (folder.DisplayName == folderName)
                                {
                                    folderFound = true;
                                    // The loop does not stop at the first match, so when several
                                    // children share the name, the last one listed becomes the
                                    // parent.
                                    rootFolder = folder;
                                }
                            }

                            if (!folderFound)
                            {
                                if (FolderType == "")
                                {
                                    if (folderName == "Inbox")
                                    {
                                        FolderType = "IPF.Note";
                                    }
                                    else if (folderName == "Contacts")
                                    {
                                        FolderType = "IPF.Contact";
                                    }
                                    else if (folderName == "Calendar")
                                    {
                                        FolderType = "IPF.Appointment";
                                    }
                                    else if (folderName == "Journal")
                                    {
                                        FolderType = "IPF.Activity";
                                    }
                                    else if (folderName == "Notes")
                                    {
                                        FolderType = "IPF.StickyNote";
                                    }
                                    else if (folderName == "Tasks")
                                    {
                                        FolderType = "IPF.Task";
                                    }
                                    else
                                    {
                                        FolderType = "IPF.Note";
                                    }
                                }
                                // The new folder is saved under the current parent, and it gets
                                // its Id from that save. That Id is then used as the parent for
                                // the next segment.
                                Folder folder1 = new Folder(exservices);
                                folder1.DisplayName = folderName;
                                folder1.FolderClass = FolderType;
                                folder1.Save(rootFolder.Id);
                                rootFolder = folder1;
                            }
                        }
                        catch(Exception ex)
                        {
                            // After a failed segment the loop keeps the same parent. For "A\B\C",
                            // a failure on B puts C directly under A.
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
                // When every segment is empty, no step descends, and the message folder root
                // itself is returned.
                return rootFolder;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // A null result makes ImportOffice365Server skip every message of this folder.
                return null;
            }
        }

        /// <summary>
        /// Returns what CreateFolder returns, null included. The Inbox bind below runs only when an
        /// exception escapes CreateFolder.
        /// </summary>
        private Folder InitFolderPathID(string folderpath,string folderType)
        {
            try
            {
                return CreateFolder(folderpath, folderType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return Folder.Bind(exservices, WellKnownFolderName.Inbox);
            }
        }


        /// <summary>
        /// Runs the upload for every loaded file that has a folder list. For each checked folder it
        /// resolves the server folder, extracts each message and hands it to ImportOffice365Server,
        /// updating the progress form through Invoke. At the end it writes body.html with the
        /// outcome, shows it in webBrowser1 and re-enables the tree.
        /// </summary>
        private void ImportIntoOffice365orLiveExchangeServerLoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // A failed or missing login leaves exservices null, and nothing is attempted.
            if (exservices == null)
            {
                return;
            }
            // The counter is reset for each run, so the summary counts only the failures of this
            // import.
            notSavedCount = 0;
            if (sourceFileListData.Count > 0)
            {
                try
                {
                    
                    // A marquee bar is shown while the first server folder is being resolved and
                    // the item count is not yet known.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(() =>
                        {
                            alert.ProgressStyle = ProgressBarStyle.Marquee;
                        }));
                    }
                    else
                    {
                        alert.ProgressStyle = ProgressBarStyle.Marquee;
                    }
                    foreach (sourceFileList store in sourceFileListData)
                    {
                        // These form-level fields are overwritten for each store, so after the run
                        // they hold the values of the last store in the list.
                        OSTFilePath = store.FilePath;
                        FolderList = store.FolderList;
                        DestinationStoreName = store.FileName;
                        
                        // Files that failed to open during loading have a null FolderList and are
                        // skipped here.
                        if (FolderList != null)
                        {
                            // Each file is reopened for the upload and disposed when its folders
                            // are done, so the personalStorage field refers to an open store only
                            // inside this block.
                            using (personalStorage = PersonalStorage.FromFile(OSTFilePath))
                            {
                                foreach (clsFolderList folderlist in FolderList)
                                {
                                    if (treeView1.InvokeRequired)
                                    {
                                        treeView1.Invoke(new MethodInvoker(() =>
                                        {
                                            alert.ProgressStyle = ProgressBarStyle.Marquee;
                                        }));
                                    }
                                    else
                                    {
                                        alert.ProgressStyle = ProgressBarStyle.Marquee;
                                    }
                                    // Only folders whose tree node is checked are uploaded.
                                    // Unchecking a parent does not skip its children, because each
                                    // entry is tested on its own.
                                    if (folderlist.TreeNode.Checked)
                                    {
                                        // The folder is looked up by EntryId in the store just
                                        // opened, because the FolderInfo kept from loading came
                                        // from a store that LoadSourceFiles has disposed.
                                        FolderInfo folderInfo = personalStorage.GetFolderById(folderlist.folderInfo.EntryId);

                                        string folderPath = folderInfo.RetrieveFullPath();
                                        // Removes the usual root prefix. "Top of Personal
                                        // Folders\Inbox\Projects" becomes "Inbox\Projects". A
                                        // store whose root has another name keeps its prefix, and
                                        // that name becomes an extra top-level folder on the
                                        // server.
                                        folderPath = folderPath.Replace("Top of Personal Folders\\", "");

                                        // The folder's container class, for example IPF.Contact,
                                        // decides the class of any server folder that CreateFolder
                                        // creates for this path.
                                        CurrentFolder = InitFolderPathID(folderPath, folderInfo.ContainerClass);
                                        try
                                        {
                                            if (label6.InvokeRequired)
                                            {
                                                label6.Invoke(new MethodInvoker(() =>
                                                {
                                                    alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";

                                                }));
                                            }
                                            else
                                            {
                                                alert.prStatus = "Extracting Folder: ( " + folderInfo.RetrieveFullPath() + " )";
                                            }

                                            // GetContents returns every message in this folder,
                                            // without subfolders. The subfolders come later in
                                            // FolderList as entries of their own.
                                            MessageInfoCollection messageInfoCollection = folderInfo.GetContents();
                                            if (label6.InvokeRequired)
                                            {
                                                label6.Invoke(new MethodInvoker(() =>
                                                {
                                                    alert.ProgressStyle = ProgressBarStyle.Blocks;
                                                    // The maximum is set to one more than the item count
                                                    // of the folder.
                                                    alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                                }));
                                            }
                                            else
                                            {
                                                alert.ProgressStyle = ProgressBarStyle.Blocks;
                                                alert.ProgressMaximumValue = messageInfoCollection.Count + 1;
                                            }
                                            // For an empty folder, only the server folder is
                                            // created.
                                            if (messageInfoCollection.Count > 0)
                                            {
                                                int i = 0;
                                                // The counter is the folder's full item count, so
                                                // the status text reads, for example, "Saving
                                                // Message 3/120" even when a limit stops the loop
                                                // earlier.
                                                int counter = messageInfoCollection.Count;
                                                foreach (MessageInfo messageInfo in messageInfoCollection)
                                                {
                                                    // Demo limit: i counts the items extracted so far,
                                                    // so the loop stops after 30 of them, as the export
                                                    // and the Gmail migration do.
                                                    if (SoftwareAs == "Demo" && i >= 30)
                                                    {
                                                        break;
                                                    }
                                                    try
                                                    {
                                                        MapiMessage message = personalStorage.ExtractMessage(messageInfo);                                                        
                                                        // Messages whose class contains "activity" in any
                                                        // letter case are extracted but not uploaded, yet
                                                        // they still advance i and the progress bar.
                                                        if (!message.MessageClass.ToLower().Contains("activity"))
                                                        {
                                                            // Routing uses each message's own class, not the
                                                            // folder's class. A mail item stored in a contacts
                                                            // folder still goes to the mail uploader.
                                                            ImportOffice365Server(message.MessageClass, message);
                                                        }
                                                        // i is only advanced when extraction succeeds; a
                                                        // failing item leaves the progress value unchanged
                                                        // and is counted in notSavedCount.
                                                        i++;
                                                        // Invoke waits for the UI thread, so the closure
                                                        // reads i before the next iteration changes it.
                                                        if (label6.InvokeRequired)
                                                        {
                                                            label6.Invoke(new MethodInvoker(() =>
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
                                                        // Counts failures of the extraction or of reading
                                                        // the message class. Upload failures are counted
                                                        // inside the uploaders, because
                                                        // ImportOffice365Server swallows every exception.
                                                        notSavedCount++;
                                                    }

                                                }
                                                //process finished


                                            }
                                        }
                                        catch
                                        {
                                            // A failure at folder level, such as GetContents
                                            // throwing, counts as a single unsaved item however
                                            // many messages the folder holds.
                                            notSavedCount++;
                                        }



                                    }

                                }
                            }

                        }
                    }
                    // The summary is written to a fixed name in tempPath, so each run replaces the
                    // report of the run before.
                    String tempbodysavepath = tempPath + "body.html";
                    if (File.Exists(tempbodysavepath))
                    {
                        File.Delete(tempbodysavepath);
                    }
                    using (StreamWriter sw = new StreamWriter(tempbodysavepath, false, Encoding.UTF8))
                    {

                        sw.Write("<h1><center>Saving Process has been completed</center></h1>");
                        // WriteNotSaved writes the rest of the report into the same writer before
                        // it is closed.
                        WriteNotSaved(sw);
                        sw.Close();
                    }
                    // The report is shown and the tree is re-enabled on the UI thread, because the
                    // web browser and the tree belong to it.
                    if (treeView1.InvokeRequired)
                    {
                        treeView1.Invoke(new MethodInvoker(() =>
                        {
                            if (tempbodysavepath != "" && File.Exists(tempbodysavepath))
                            {
                                this.webBrowser1.Url = new Uri(tempbodysavepath);
                            }

                            // The tree is re-enabled only on this path; an exception earlier in
                            // the run jumps to the outer catch, which shows it, and leaves the
                            // tree as it was.
                            this.treeView1.Enabled = true;
                        }));
                    }
                    else
                    {
                        if (tempbodysavepath != "" && File.Exists(tempbodysavepath))
                        {
                            this.webBrowser1.Url = new Uri(tempbodysavepath);
                        }

                        this.treeView1.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception that escapes the loops ends the whole run here, after only the
                    // folders already processed have been uploaded.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sends one message to the uploader for its class. Both the IPF and the IPM spellings are
        /// accepted, and anything else, such as IPM.Note.SMIME or a meeting request, is uploaded as
        /// mail. Nothing is done when CurrentFolder is null. Exceptions are swallowed here, so the
        /// uploaders must count their own failures.
        /// </summary>
        private void ImportOffice365Server(string itemType, MapiMessage message)
        {
            try
            {
                if (CurrentFolder != null)
                {
                    try
                    {
                        if (itemType == "IPF.Note" || itemType == "IPM.Note")
                        {
                            ImportMailItems(CurrentFolder.Id, message);
                        }
                        else if (itemType == "IPF.Contact" || itemType == "IPM.Contact")
                        {
                            ImportContactItems(CurrentFolder.Id, message);
                        }
                        else if (itemType == "IPF.Appointment" || itemType == "IPM.Appointment")
                        {
                            ImportAppointmentItems(CurrentFolder.Id, message);
                        }
                        else if (itemType == "IPF.Task" || itemType == "IPM.Task")
                        {
                            ImportTaskItems(CurrentFolder.Id, message);
                        }
                        else if (itemType == "IPF.StickyNote" || itemType == "IPM.StickyNote")
                        {
                            ImportStickyNoteItems(CurrentFolder.Id, message);
                        }
                        else
                        {
                            ImportMailItems(CurrentFolder.Id, message);
                        }
                    }
                    catch (Exception)
                    {

                    }

                }
            }
            catch
            {

            }


        }
        /// <summary>
        /// Builds a short name for a temporary file by XORing the four 32-bit words of a new GUID
        /// and printing the result in upper-case hex without leading zeros. For example, words 0x1,
        /// 0x2, 0x4 and 0x8 give 0xF, which prints as "F". The result is one to eight characters
        /// long.
        /// </summary>
        public string GetTempFileNumber()
        {
            byte[] uuid = Guid.NewGuid().ToByteArray();
            uint result = BitConverter.ToUInt32(uuid, 0) ^ BitConverter.ToUInt32(uuid, 4) ^ BitConverter.ToUInt32(uuid, 8) ^ BitConverter.ToUInt32(uuid, 12);

            return result.ToString("X");
        }

        /// <summary>
        /// Uploads one mail item as MIME. The message is saved to a temporary .eml file, the file's
        /// bytes become the MIME content of a new EWS message, an extended property is set, and the
        /// message is saved into the target folder.
        /// </summary>
        private void ImportMailItems(FolderId folder, MapiMessage message)
        {
            try
            {
                // Each call gets a new random suffix, so the temporary files of different items do
                // not overwrite each other.
                String tempsavepath = tempPath + "\\" + "temp" + GetTempFileNumber() + ".eml";

                message.Save(tempsavepath, Aspose.Email.SaveOptions.DefaultEml);
                EmailMessage emailmessage = new EmailMessage(exservices);

                using (FileStream fs = new FileStream(tempsavepath, FileMode.Open, FileAccess.Read))
                {
                    byte[] byteArray = new byte[fs.Length];
                    // The whole file is read into memory at once. The cast limits a single message
                    // to what fits in an int.
                    int bytesRemaining = (int)fs.Length;
                    int bytesRead = 0;

                    // A single Read may return fewer bytes than asked, so the loop repeats until
                    // the buffer is full. A zero return ends it early and leaves the rest of the
                    // buffer zeroed.
                    while (bytesRemaining > 0)
                    {
                        int read = fs.Read(byteArray, bytesRead, bytesRemaining);

                        if (read == 0)
                            break;

                        bytesRead += read;
                        bytesRemaining -= read;
                    }
                    // The raw .eml bytes are passed with the charset "UTF-8", and the server
                    // builds the item from this MIME content.
                    emailmessage.MimeContent = new MimeContent("UTF-8", byteArray);
                    fs.Close();
                }

                ExtendedPropertyDefinition messageFlags = new ExtendedPropertyDefinition(0x0E07, MapiPropertyType.Integer);

                // The extended property named messageFlags is set to 1 on the new message before
                // it is saved.
                emailmessage.SetExtendedProperty(messageFlags, 1);

                try
                {
                    // A save that the server rejects is counted; the temp file is deleted either
                    // way.
                    emailmessage.Save(folder);
                }
                catch (Exception)
                {
                    notSavedCount++;
                }
                // This is reached only when nothing above threw. An error while writing or reading
                // the temporary file goes to the outer catch, which skips this delete.
                File.Delete(tempsavepath);
            }
            catch (Exception ex)
            {
                // Errors before the save are shown to the user but are not added to notSavedCount.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds an EWS contact field by field from the MAPI contact. Only non-empty values are
        /// copied. Each group of fields sits in its own try, so a failure in one group leaves the
        /// others and the save unaffected. If the message is not a contact, the cast throws, the
        /// outer catch shows the message, and nothing is counted.
        /// </summary>
        private void ImportContactItems(FolderId folder, MapiMessage message)
        {
            try
            {
                Contact contact = new Contact(exservices);

                PhysicalAddressEntry home = new PhysicalAddressEntry();
                PhysicalAddressEntry work = new PhysicalAddressEntry();
                PhysicalAddressEntry other = new PhysicalAddressEntry();
                EmailAddress email1 = new EmailAddress();
                EmailAddress email2 = new EmailAddress();
                EmailAddress email3 = new EmailAddress();
                MapiContact mapicontact = (MapiContact)message.ToMapiMessageItem();

                string displayname = mapicontact.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(displayname))
                {
                    try
                    {
                        contact.DisplayName = displayname;
                    }
                    catch
                    {

                    }
                }
                try
                {
                    contact.GivenName = mapicontact.NameInfo.GivenName;
                    contact.MiddleName = mapicontact.NameInfo.MiddleName;
                    contact.Surname = mapicontact.NameInfo.Surname;
                    // After the name parts are copied, the contact is filed as "Surname,
                    // GivenName".
                    contact.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
                }
                catch
                {

                }

                try
                {
                    string companyName = mapicontact.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(companyName))
                    {
                        contact.CompanyName = companyName;
                    }

                    string department = mapicontact.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(department))
                    {
                        contact.Department = department;
                    }

                    string manager = mapicontact.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(manager))
                    {
                        contact.Manager = manager;
                    }

                    string location = mapicontact.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(location))
                    {
                        contact.OfficeLocation = location;
                    }

                    string profession = mapicontact.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(profession))
                    {
                        contact.Profession = profession;
                    }

                    string jobTitle = mapicontact.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(jobTitle))
                    {
                        contact.JobTitle = jobTitle;
                    }

                    string assistantName = mapicontact.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(assistantName))
                    {
                        contact.AssistantName = assistantName;
                    }

                    string businessHomePage = mapicontact.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(businessHomePage))
                    {
                        contact.BusinessHomePage = businessHomePage;
                    }

                    string spouseName = mapicontact.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(spouseName))
                    {
                        contact.SpouseName = spouseName;
                    }

                    // The free-form Address and the Street field both write home.Street. Street is
                    // read later, so when both are present, Street wins.
                    string m_homeAddress = mapicontact.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(m_homeAddress))
                    {
                        home.Street = m_homeAddress;
                    }

                    string m_homecity = mapicontact.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(m_homecity))
                    {
                        home.City = m_homecity;
                    }

                    string m_homeCountry = mapicontact.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(m_homeCountry))
                    {
                        home.CountryOrRegion = m_homeCountry;
                    }

                    string m_homecountrycode = mapicontact.PhysicalAddresses.HomeAddress.CountryCode;
                    // The country code is used only when no country text was set above, so
                    // "Germany" with code "DE" keeps "Germany".
                    if (!string.IsNullOrEmpty(m_homecountrycode) && string.IsNullOrEmpty(home.CountryOrRegion))
                    {
                        // The country code stands in for the country only where the text is
                        // missing.
                        home.CountryOrRegion = m_homecountrycode;
                    }

                    string m_homezipcode = mapicontact.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(m_homezipcode))
                    {
                        home.PostalCode = m_homezipcode;
                    }

                    string m_homestate = mapicontact.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(m_homestate))
                    {
                        home.State = m_homestate;
                    }

                    string m_homestreet = mapicontact.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(m_homestreet))
                    {
                        home.Street = m_homestreet;
                    }

                    string m_workaddress = mapicontact.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(m_workaddress))
                    {
                        work.Street = m_workaddress;
                    }

                    string m_workcity = mapicontact.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(m_workcity))
                    {
                        work.City = m_workcity;
                    }

                    string m_workcountry = mapicontact.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(m_workcountry))
                    {
                        work.CountryOrRegion = m_workcountry;
                    }

                    string m_workzipcode = mapicontact.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(m_workzipcode))
                    {
                        work.PostalCode = m_workzipcode;
                    }

                    string m_workstate = mapicontact.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(m_workstate))
                    {
                        work.State = m_workstate;
                    }

                    string m_workstreet = mapicontact.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(m_workstreet))
                    {
                        work.Street = m_workstreet;
                    }

                    string m_otheraddress = mapicontact.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(m_otheraddress))
                    {
                        other.Street = m_otheraddress;
                    }

                    string m_othercity = mapicontact.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(m_othercity))
                    {
                        other.City = m_othercity;
                    }

                    string m_othercountry = mapicontact.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(m_othercountry))
                    {
                        other.CountryOrRegion = m_othercountry;
                    }

                    string m_otherzipcode = mapicontact.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(m_otherzipcode))
                    {
                        other.PostalCode = m_otherzipcode;
                    }

                    string m_otherstate = mapicontact.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(m_otherstate))
                    {
                        other.State = m_otherstate;
                    }

                    string m_otherstreet = mapicontact.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(m_otherstreet))
                    {
                        other.Street = m_otherstreet;
                    }

                    // All three address entries are assigned, even when none of their fields were
                    // filled.
                    contact.PhysicalAddresses[PhysicalAddressKey.Home] = home;
                    contact.PhysicalAddresses[PhysicalAddressKey.Business] = work;
                    contact.PhysicalAddresses[PhysicalAddressKey.Other] = other;
                }
                catch
                {

                }

                try
                {
                    // An email slot is added only when it has a display name or an address, so
                    // empty slots are never sent.
                    bool hasemail1 = false;
                    string m_email1display = mapicontact.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(m_email1display))
                    {
                        email1.Name = m_email1display;
                        hasemail1 = true;
                    }
                    string m_email1address = mapicontact.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(m_email1address))
                    {
                        email1.Address = m_email1address;
                        hasemail1 = true;
                    }

                    bool hasemail2 = false;
                    string m_email2display = mapicontact.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(m_email2display))
                    {
                        email2.Name = m_email2display;
                        hasemail2 = true;
                    }
                    string m_email2address = mapicontact.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(m_email2address))
                    {
                        email2.Address = m_email2address;
                        hasemail2 = true;
                    }

                    bool hasemail3 = false;
                    string m_email3display = mapicontact.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(m_email3display))
                    {
                        email3.Name = m_email3display;
                        hasemail3 = true;
                    }
                    string m_email3address = mapicontact.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(m_email3address))
                    {
                        email3.Address = m_email3address;
                        hasemail3 = true;
                    }
                    if (hasemail1)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress1] = email1;
                    }
                    if (hasemail2)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress2] = email2;
                    }
                    if (hasemail3)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress3] = email3;
                    }
                }
                catch
                {

                }




                try
                {
                    string assistantTelephoneNumber = mapicontact.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(assistantTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = assistantTelephoneNumber;
                    }

                    string businessTelephoneNumber2 = mapicontact.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(businessTelephoneNumber2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = businessTelephoneNumber2;
                    }

                    string businessTelephoneNumber = mapicontact.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(businessTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = businessTelephoneNumber;
                    }

                    string callbackTelephoneNumber = mapicontact.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(callbackTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Callback] = callbackTelephoneNumber;
                    }

                    // The fax numbers come from the electronic addresses rather than the
                    // telephones, but they are stored as phone numbers on the EWS contact.
                    string homeFax = mapicontact.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(homeFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomeFax] = homeFax;
                    }

                    string businessFax = mapicontact.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(businessFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessFax;
                    }

                    string carTelephoneNumber = mapicontact.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(carTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CarPhone] = carTelephoneNumber;
                    }

                    string companyMainTelephoneNumber = mapicontact.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(companyMainTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = companyMainTelephoneNumber;
                    }

                    string homeTelephoneNumber2 = mapicontact.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(homeTelephoneNumber2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = homeTelephoneNumber2;
                    }

                    string homeTelephoneNumber = mapicontact.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(homeTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone] = homeTelephoneNumber;
                    }

                    string isdnNumber = mapicontact.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(isdnNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Isdn] = isdnNumber;
                    }

                    string mobileTelephoneNumber = mapicontact.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(mobileTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = mobileTelephoneNumber;
                    }

                    string otherTelephoneNumber = mapicontact.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(otherTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = otherTelephoneNumber;
                    }

                    string pagerTelephoneNumber = mapicontact.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(pagerTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Pager] = pagerTelephoneNumber;
                    }

                    string primaryTelephoneNumber = mapicontact.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(primaryTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = primaryTelephoneNumber;
                    }

                    string radioTelephoneNumber = mapicontact.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(radioTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = radioTelephoneNumber;
                    }

                    string telexNumber = mapicontact.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(telexNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Telex] = telexNumber;
                    }

                    string ttyTddPhoneNumber = mapicontact.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(ttyTddPhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = ttyTddPhoneNumber;
                    }

                    // Initials, nickname and body share the phone block's try, so a failing phone
                    // field makes these be skipped as well.
                    string initials = mapicontact.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(initials))
                    {
                        contact.Initials = initials;
                    }

                    string nickname = mapicontact.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(nickname))
                    {
                        contact.NickName = nickname;
                    }

                    string body = mapicontact.Body;
                    if (!string.IsNullOrEmpty(body))
                    {
                        contact.Body = body;
                    }
                }
                catch
                {

                }
                try
                {
                    // Only a failed save is counted. Failures while copying fields are swallowed,
                    // and the contact is saved with whatever was set.
                    contact.Save(folder);
                }
                catch (Exception)
                {
                    notSavedCount++;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Copies body, attachments, start, subject, location and end from the MAPI calendar item
        /// into an EWS appointment and saves it. If the message is not a calendar item, the cast
        /// throws inside the inner try, and the empty appointment is still passed to Save, whose
        /// failure is counted.
        /// </summary>
        private void ImportAppointmentItems(FolderId folder, MapiMessage message)
        {
            try
            {
                Appointment appointment = new Appointment(exservices);
                try
                {
                    MapiCalendar mc = (MapiCalendar)message.ToMapiMessageItem();

                    appointment.Body = mc.Body;
                    // Each attachment is added in its own try, so one that cannot be added is
                    // dropped and the others are kept.
                    if (mc.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mc.Attachments)
                        {
                            try
                            {
                                appointment.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {

                            }

                        }
                    }
                    // Start is set before End; the server save fails if End comes before Start,
                    // and that failure is counted.
                    appointment.Start = mc.StartDate;
                    appointment.Subject = mc.Subject;
                    appointment.Location = mc.Location;
                    appointment.End = mc.EndDate;
                }
                catch
                {

                }
                try
                {
                    // A failed save adds one to notSavedCount. Errors outside this block are
                    // swallowed without being counted.
                    appointment.Save(folder);
                }
                catch (Exception)
                {
                    notSavedCount++;
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Uploads a task with its subject, body, start and due dates and status.
        /// </summary>
        private void ImportTaskItems(FolderId folder, MapiMessage message)
        {
            try
            {
                // As with appointments, a failed cast or field copy leaves the task partly filled,
                // and it is still passed to Save.
                Task task = new Task(exservices);
                try
                {
                    MapiTask mt = (MapiTask)message.ToMapiMessageItem();
                    task.Subject = mt.Subject;
                    task.Body = mt.Body;
                    task.StartDate = mt.StartDate;
                    task.DueDate = mt.DueDate;
                    // Both status lists follow MAPI's task status values, in the same order.
                    task.Status = (TaskStatus)mt.Status;
                }
                catch
                {

                }
                try
                {
                    // Only a rejected save is counted in notSavedCount.
                    task.Save(folder);
                }
                catch (Exception)
                {
                    notSavedCount++;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Uploads a sticky note as an item of class IPM.StickyNote with its subject and body.
        /// </summary>
        private void ImportStickyNoteItems(FolderId folder, MapiMessage message)
        {
            try
            {
                // The note is sent as an EWS message. Its item class, set below, is what makes it
                // a sticky note rather than mail.
                EmailMessage note = new EmailMessage(exservices);
                try
                {
                    // A message that is not a note makes this cast throw. The note then keeps its
                    // default class and is saved without subject or body.
                    MapiNote mn = (MapiNote)message.ToMapiMessageItem();
                    note.ItemClass = "IPM.StickyNote";
                    note.Subject = mn.Subject;
                    note.Body = mn.Body;
                }
                catch
                {

                }
                try
                {
                    // A rejected save adds one to notSavedCount. Other errors are swallowed.
                    note.Save(folder);
                }
                catch (Exception)
                {
                    notSavedCount++;
                }
            }
            catch (Exception)
            {

            }
        }
    }

}
