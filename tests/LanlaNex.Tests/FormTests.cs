/*
 * Checks the About box, the loading of store files into the main window's tree and folder lists,
 * and the dialog that picks source files. Each test works through Harness: it reads private
 * fields, calls private handlers by name, and answers a window that opens with a timer that acts
 * once the window is visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LanlaNex.Tests
{
    public class FormTests : WindowTests
    {
        [Fact]
        public void HelpAndAboutShowTheTitleAndTheTrialEdition()
        {
            Form1 form = new Form1();
            foreach (string handler in new[] { "toolStripHelp_Click", "aboutToolStripMenuItem_Click" })
            {
                string shown = null;
                Harness.WhenShown<AboutBox1>(box =>
                {
                    shown = string.Join("|", box.Controls.Cast<Control>().Select(c => c.Text));
                    // The asserts read shown right after the call, so they rely on the handler not
                    // returning until this line closes the box.
                    box.Close();
                });
                Harness.Call(form, handler, form, EventArgs.Empty);
                Assert.Contains("LanlaNex Mail Converter", shown);
                Assert.Contains("Edition: Demo", shown);
            }
        }

        [Fact]
        public void LoadingFillsTheTreeAndTheFolderListsAndLeavesAFileThatIsNoStoreWithout()
        {
            string dir = Harness.NewDir();
            // Inbox holds one mail and an empty Old folder, and Contacts is empty. notes.pst has a
            // store's extension but holds plain text.
            string store = Harness.Store(dir, "mail.ost", "<folder name=\"Inbox\" class=\"IPF.Note\">" + Harness.Mail("Hi")
                + "<folder name=\"Old\" class=\"IPF.Note\"/></folder><folder name=\"Contacts\" class=\"IPF.Contact\"/>");
            string notAStore = Path.Combine(dir, "notes.pst");
            File.WriteAllText(notAStore, "plain text");

            Form1 form = Harness.Load(store, notAStore);

            TreeView tree = Harness.Get<TreeView>(form, "treeView1");
            // Both files get a node named without its extension, but the file that is not a store
            // gets no child nodes and a null folder list.
            Assert.Equal(new[] { "mail", "notes" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The path runs from the mail node through Inbox to Old, and loading leaves the folder
            // checked.
            TreeNode old = tree.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal(@"mail\Inbox\Old", old.FullPath);
            Assert.True(old.Checked);
            List<clsFolderList> folders = Harness.Folders(form);
            Assert.Equal(new[] { @"Top of Personal Folders\Inbox", @"Top of Personal Folders\Inbox\Old", @"Top of Personal Folders\Contacts" },
                folders.Select(f => f.folderInfo.RetrieveFullPath()));
            // Each folder list entry holds the tree node itself; Harness.Uncheck relies on this
            // link.
            Assert.Same(old, folders[1].TreeNode);
            Assert.Null(Harness.Folders(form, 1));
            Assert.Empty(tree.Nodes[1].Nodes);
        }

        [Fact]
        public void AddFolderListsOnlyStoresAndRemoveDropsTheSelectedRow()
        {
            string dir = Harness.NewDir();
            // Box.PST must be listed as box, after the existing entry, while readme.txt is passed
            // over.
            File.WriteAllText(Path.Combine(dir, "Box.PST"), "");
            File.WriteAllText(Path.Combine(dir, "readme.txt"), "");
            BrowseLoadDialog dialog = new BrowseLoadDialog();
            dialog.sourceFileListData = new List<sourceFileList> { new sourceFileList { FilePath = "/data/a.ost", FileName = "a" } };
            dialog.Show();
            Harness.Call(dialog, "ListDirectory", dir);
            Assert.Equal(new[] { "a", "box" }, dialog.sourceFileListData.Select(f => f.FileName));

            ListView view = Harness.Get<ListView>(dialog, "objectListView1");
            // The first column shows the path and the second the name.
            Assert.Equal("/data/a.ost", view.Items[0].SubItems[0].Text);
            Assert.Equal("a", view.Items[0].SubItems[1].Text);
            view.Items[0].Selected = true;
            Harness.Call(dialog, "button5_Click", dialog, EventArgs.Empty);
            Assert.Equal(new[] { "box" }, dialog.sourceFileListData.Select(f => f.FileName));
            // The view ends empty while box stays in the list, so the entry ListDirectory added
            // exists only in the list and has no row.
            Assert.Empty(view.Items);
            // Closing the window, as Cancel does, tells the caller not to load.
            dialog.Close();
            Assert.True(dialog.CancelProcess);
        }
    }
}
