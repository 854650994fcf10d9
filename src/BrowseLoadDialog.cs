/*
 * Builds a list of Outlook data files and chooses a temp folder in a modal WinForms dialog. Files
 * can be added from a multi-select file picker or from one folder's top level, and ListFolderTree
 * walks a whole tree. Each file becomes a sourceFileList with its full path and a lowercased,
 * extension-stripped name, stored in sourceFileListData and shown in the list view.
 * sourceFileListData is the shared state: it can be filled before the form loads, and the buttons
 * add to it, remove from it or clear it. Next closes the dialog with CancelProcess false only when
 * the list is not empty.
 */
using Paravit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace LanlaNex
{
    public class BrowseLoadDialog : Form
    {
        private IContainer components;
        private Button button4;
        private Button button5;
        private Button button6;
        private Button button7;
        private FastObjectListView objectListView1;
        private OLVColumn FromPath;
        private OLVColumn FromFileName;
        private Label label1;
        private Label label6;
        private Button buttonBrowseTempPath;
        private TextBox textBox3;
        private Button buttonCancel;
        private Label label3;
        private Button buttonScanning;
        private Panel panel1;
        /// <summary>
        /// Only read in buttonScanning_Click for the caption of the empty-list message, so it must
        /// be set before Next can be pressed with an empty list.
        /// </summary>
        public Product pd { get; set; }
        public string PSTFilePath { get; set; }
        // Only Next clears it, so closing the window cancels as Cancel does.
        public bool CancelProcess { get; set; } = true;
        /// <summary>
        /// Holds the same sourceFileList instances that objectListView1 displays, so removing an
        /// entry from one means removing that same instance from the other.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Set to the system temp directory on Load, so a value assigned before the form is shown
        /// is replaced. Browse can then point it at a TempFolder subdirectory.
        /// </summary>
        public string tempPath { get; set; }
        public BrowseLoadDialog()
        {
            this.InitializeComponent();
        }
        private void BrowseLoadDialog_Load(object sender, EventArgs e)
        {

            // Runs on every load and overwrites tempPath and the disabled text box that shows it.
            this.tempPath = Path.GetTempPath();
            this.textBox3.Text = this.tempPath;
            // A null list becomes an empty one so the add, remove and clear handlers and Next's
            // Count check can use it directly.
            if (this.sourceFileListData == null)
            {
                this.sourceFileListData = new List<sourceFileList>();
            }
            // Shows any entries that were put in the list before the dialog opened.
            this.objectListView1.AddObjects(this.sourceFileListData);
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.CancelProcess = true;
            this.Close();
        }
        private void buttonBrowseTempPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.tempPath = folderBrowserDialog.SelectedPath;
                // Choosing D:\Work gives D:\Work\TempFolder. It is created if missing, so the path
                // shown in textBox3 exists.
                this.tempPath = Path.Combine(this.tempPath, "TempFolder");
                if (!Directory.Exists(this.tempPath))
                {
                    Directory.CreateDirectory(this.tempPath);
                }
                this.textBox3.Text = this.tempPath;
            }

        }
        /// <summary>
        /// Scans only the files directly in sourcePath, not its subfolders, and appends new .ost,
        /// .nst and .pst entries to sourceFileListData alone. The caller clears and reloads the
        /// view around it.
        /// </summary>
        private void ListDirectory(string sourcePath)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(sourcePath);
                FileInfo[] files = directoryInfo.GetFiles();
                foreach (FileInfo fileInfo in files)
                {

                    string extension = fileInfo.Extension;
                    // The extension is lowercased first, so "Mail.OST" matches as well.
                    if (extension.ToLower() == ".ost" || extension.ToLower() == ".nst" || extension.ToLower() == ".pst")
                    {
                        try
                        {
                            string fullName = fileInfo.FullName;
                            string name = fileInfo.Name;
                            name = name.ToLower();
                            // The name is already lowercased, so these Replace calls match any
                            // case. They strip every occurrence anywhere in the name, so
                            // "Backup.PST.old.pst" becomes "backup.old".
                            name = name.Replace(".pst", "");
                            name = name.Replace(".ost", "");
                            name = name.Replace(".nst", "");
                            // A file is skipped only when its full path string is already present.
                            // The comparison is ordinal and case-sensitive.
                            if (FoundFileList(fullName) == false)
                            {
                                sourceFileList sourceFileList = new sourceFileList();
                                sourceFileList.FilePath = fullName;
                                sourceFileList.FileName = name;
                                this.sourceFileListData.Add(sourceFileList);

                            }

                        }
                        catch
                        {
                        }

                    }
                }
            }

            catch (Exception ex)
            {
                // A missing folder or denied access ends the scan with only console output.
                // Entries added before the failure stay in the list.
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Linear search by exact FilePath equality, so each check costs one pass over the list.
        /// </summary>
        private bool FoundFileList(string path)
        {
            bool result = false;
            foreach (sourceFileList sourceFileList in this.sourceFileListData)
            {
                if (sourceFileList.FilePath == path)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Recursive walk. For a directory with subdirectories, it adds matching files found in
        /// each subdirectory and then recurses into that subdirectory. Files lying directly in that
        /// directory itself are not examined. A directory without subdirectories takes the later
        /// branch, which looks only for .tgz files.
        /// </summary>
        private void ListFolderTree(string directoryValue)
        {
            try
            {
                string[] directories = Directory.GetDirectories(directoryValue);
                if (directories.Length != 0)
                {
                    foreach (string text in directories)
                    {
                        try
                        {
                            DirectoryInfo directoryInfo = new DirectoryInfo(text);
                            FileInfo[] files = directoryInfo.GetFiles();
                            foreach (FileInfo fileInfo in files)
                            {
                                string extension = fileInfo.Extension;
                                if (extension.ToLower() == ".ost" || extension.ToLower() == ".nst" || extension.ToLower() == ".pst")
                                {
                                    try
                                    {
                                        string fullName = fileInfo.FullName;
                                        string name = fileInfo.Name;
                                        name = name.ToLower();
                                        name = name.Replace(".ost", "");
                                        name = name.Replace(".pst", "");
                                        name = name.Replace(".nst", "");
                                        // Unlike ListDirectory and the file picker, this path adds
                                        // entries without a FoundFileList check.
                                        sourceFileList sourceFileList = new sourceFileList();
                                        sourceFileList.FilePath = fullName;
                                        sourceFileList.FileName = name;
                                        // When running off the UI thread, both the control and the
                                        // list are updated inside Invoke, so they change together
                                        // on the UI thread.
                                        if (this.InvokeRequired)
                                        {
                                            this.Invoke(new MethodInvoker(() =>
                                            {
                                                objectListView1.AddObject(sourceFileList);
                                                this.sourceFileListData.Add(sourceFileList);
                                                
                                                objectListView1.RefreshObject(sourceFileList);
                                                
                                            }));
                                        }
                                        else
                                        {
                                            objectListView1.AddObject(sourceFileList);
                                            this.sourceFileListData.Add(sourceFileList);
                                            objectListView1.RefreshObject(sourceFileList);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                            }
                            try
                            {
                                // An exception other than UnauthorizedAccessException from a
                                // deeper level is shown in a message box, and the loop goes on
                                // with the next sibling directory.
                                this.ListFolderTree(text);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }
                    }
                    return;
                }
                // Reached only when directoryValue has no subdirectories. For example, archive.TGZ
                // is listed with the name "archive".
                DirectoryInfo directoryInfo2 = new DirectoryInfo(directoryValue);
                FileInfo[] files2 = directoryInfo2.GetFiles();
                foreach (FileInfo fileInfo2 in files2)
                {
                    if (fileInfo2.Extension.ToLower() == ".tgz")
                    {
                        try
                        {
                            string fullName2 = fileInfo2.FullName;
                            string name2 = fileInfo2.Name;
                            name2 = name2.ToLower();
                            name2 = name2.Replace(".tgz", "");
                            sourceFileList sourceFileList2 = new sourceFileList();
                            sourceFileList2.FilePath = fullName2;
                            sourceFileList2.FileName = name2;
                            this.sourceFileListData.Add(sourceFileList2);
                            objectListView1.AddObject(sourceFileList2);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// With an empty list the dialog stays open, and CancelProcess keeps its current value.
        /// </summary>
        private void buttonScanning_Click(object sender, EventArgs e)
        {
            if (this.sourceFileListData.Count == 0)
            {
                MessageBox.Show("Please select Outlook OST file", this.pd.pd_title);
                return;
            }
            // This is the only place that clears CancelProcess. Closing any other way leaves it
            // true.
            this.CancelProcess = false;
            this.Close();
        }
        /// <summary>
        /// Selected paths that are not already listed are appended. The view is then rebuilt from
        /// the whole list, even when the picker is cancelled.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            OpenFileDialog opn = new OpenFileDialog();
            opn.Filter = "Outlook OST File |*.ost;| Outlook Lotus Notes NST File | *.nst";
            opn.Title = "Please select an Outlook OST File";
            opn.Multiselect = true;
            if (opn.ShowDialog() == DialogResult.OK)
            {
                string[] fileNames = opn.FileNames;
                foreach (string text in fileNames)
                {
                    try
                    {
                        string fullName = text;
                        if (FoundFileList(fullName) == false)
                        {
                            string fileName = Path.GetFileName(fullName);
                            fileName = fileName.ToLower();
                            fileName = fileName.Replace(".nst", "");
                            fileName = fileName.Replace(".ost", "");
                            // The .pst strip also runs here, so any of the three extensions is
                            // removed from a picked name.
                            fileName = fileName.Replace(".pst", "");
                            sourceFileList sourceFileList = new sourceFileList();
                            sourceFileList.FilePath = fullName;
                            sourceFileList.FileName = fileName;
                            this.sourceFileListData.Add(sourceFileList);

                        }

                    }
                    catch
                    {
                    }

                }
            }
            // Clearing before re-adding avoids showing entries twice, because the list holds both
            // old and new items.
            this.objectListView1.ClearObjects();
            this.objectListView1.AddObjects(this.sourceFileListData);
        }
        /// <summary>
        /// The view is emptied, ListDirectory appends new files to the list, and the whole list is
        /// re-added. Entries from earlier adds stay and reappear.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string selectedPath = folderBrowserDialog.SelectedPath;
                if (Directory.Exists(selectedPath))
                {
                    try
                    {
                        this.objectListView1.ClearObjects();
                        this.ListDirectory(selectedPath);
                        this.objectListView1.AddObjects(this.sourceFileListData);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }
        private void button5_Click(object sender, EventArgs e)
        {
            // Only the single selected object is removed. With nothing selected, nothing changes.
            object selectedObject = this.objectListView1.SelectedObject;
            if (selectedObject == null)
            {
                return;
            }
            // The list and the view are updated together so they keep the same entries.
            this.sourceFileListData.Remove((sourceFileList)selectedObject);
            this.objectListView1.RemoveObject(selectedObject);
            this.objectListView1.Refresh();
        }
        /// <summary>
        /// Empties the backing list and the view together. Next will then refuse to continue until
        /// files are added again.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                this.sourceFileListData.Clear();
                this.objectListView1.ClearObjects();
            }
            catch
            {
            }
        }
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from the finalizer path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The list view runs in VirtualMode. Its two columns bind through AspectName to the
        /// FilePath and FileName properties of sourceFileList, so renaming those properties breaks
        /// the display.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowseLoadDialog));
            this.button4 = new Button();
            this.button5 = new Button();
            this.button6 = new Button();
            this.button7 = new Button();
            this.objectListView1 = new FastObjectListView();
            this.FromPath = new OLVColumn();
            this.FromFileName = new OLVColumn();
            this.label1 = new Label();
            this.label6 = new Label();
            this.buttonBrowseTempPath = new Button();
            this.textBox3 = new TextBox();
            this.buttonCancel = new Button();
            this.label3 = new Label();
            this.buttonScanning = new Button();
            this.panel1 = new Panel();
            ((ISupportInitialize)(this.objectListView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button4
            // 
            this.button4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button4.BackColor = Color.DarkSeaGreen;
            this.button4.FlatAppearance.BorderColor = Color.White;
            this.button4.FlatStyle = FlatStyle.Flat;
            this.button4.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = Color.White;
            this.button4.Location = new Point(242, 156);
            this.button4.Margin = new Padding(2);
            this.button4.Name = "button4";
            this.button4.Size = new Size(139, 33);
            this.button4.TabIndex = 62;
            this.button4.Text = "Clear All ";
            this.button4.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // button6
            // 
            this.button6.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button6.BackColor = Color.DarkSeaGreen;
            this.button6.FlatAppearance.BorderColor = Color.White;
            this.button6.FlatStyle = FlatStyle.Flat;
            this.button6.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button6.ForeColor = Color.White;
            this.button6.Location = new Point(385, 156);
            this.button6.Margin = new Padding(2);
            this.button6.Name = "button6";
            this.button6.Size = new Size(78, 33);
            this.button6.TabIndex = 60;
            this.button6.Text = "Add Folder";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button5.BackColor = Color.DarkSeaGreen;
            this.button5.FlatAppearance.BorderColor = Color.White;
            this.button5.FlatStyle = FlatStyle.Flat;
            this.button5.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button5.ForeColor = Color.White;
            this.button5.Location = new Point(467, 156);
            this.button5.Margin = new Padding(2);
            this.button5.Name = "button5";
            this.button5.Size = new Size(65, 33);
            this.button5.TabIndex = 61;
            this.button5.Text = "Remove";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new EventHandler(this.button5_Click);
            // 
            // button7
            // 
            this.button7.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button7.AutoSize = true;
            this.button7.BackColor = Color.DarkSeaGreen;
            this.button7.FlatAppearance.BorderColor = Color.White;
            this.button7.FlatStyle = FlatStyle.Flat;
            this.button7.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button7.ForeColor = Color.White;
            this.button7.Location = new Point(10, 156);
            this.button7.Margin = new Padding(2);
            this.button7.Name = "button7";
            this.button7.Size = new Size(228, 32);
            this.button7.TabIndex = 59;
            this.button7.Text = "Add Outlook Files [One Or Multiple]";
            this.button7.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new EventHandler(this.button7_Click);
            // 
            // objectListView1
            // 
            this.objectListView1.AllColumns.Add(this.FromPath);
            this.objectListView1.AllColumns.Add(this.FromFileName);
            this.objectListView1.AllowColumnReorder = true;
            this.objectListView1.AllowDrop = true;
            this.objectListView1.CellEditUseWholeCell = false;
            this.objectListView1.Columns.AddRange(new ColumnHeader[] {
            this.FromPath,
            this.FromFileName});
            this.objectListView1.Cursor = Cursors.Default;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GridLines = true;
            this.objectListView1.HeaderUsesThemes = true;
            this.objectListView1.HeaderWordWrap = true;
            this.objectListView1.HideSelection = false;
            this.objectListView1.HighlightBackgroundColor = Color.Empty;
            this.objectListView1.HighlightForegroundColor = Color.Empty;
            this.objectListView1.IncludeColumnHeadersInCopy = true;
            this.objectListView1.Location = new Point(10, 34);
            this.objectListView1.Margin = new Padding(2);
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.ShowGroups = false;
            this.objectListView1.ShowImagesOnSubItems = true;
            this.objectListView1.Size = new Size(522, 118);
            this.objectListView1.TabIndex = 58;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.View = View.Details;
            this.objectListView1.VirtualMode = true;
            // 
            // FromPath
            // 
            this.FromPath.AspectName = "FilePath";
            this.FromPath.FillsFreeSpace = true;
            this.FromPath.Text = "File Path";
            this.FromPath.Width = 264;
            // 
            // FromFileName
            // 
            this.FromFileName.AspectName = "FileName";
            this.FromFileName.FillsFreeSpace = true;
            this.FromFileName.Text = "File Name";
            this.FromFileName.Width = 160;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 13.25F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new Point(11, 12);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(167, 17);
            this.label1.TabIndex = 51;
            this.label1.Text = "Select Outlook OST File :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Font = new Font("Microsoft Sans Serif", 12.25F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.label6.ForeColor = Color.Olive;
            this.label6.Location = new Point(11, 253);
            this.label6.Margin = new Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(219, 16);
            this.label6.TabIndex = 57;
            this.label6.Text = "Notes :  Select Temp File Locations";
            // 
            // buttonBrowseTempPath
            // 
            this.buttonBrowseTempPath.BackColor = SystemColors.ControlLight;
            this.buttonBrowseTempPath.FlatAppearance.BorderColor = Color.White;
            this.buttonBrowseTempPath.FlatStyle = FlatStyle.Flat;
            this.buttonBrowseTempPath.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonBrowseTempPath.ForeColor = Color.Black;
            this.buttonBrowseTempPath.Location = new Point(417, 220);
            this.buttonBrowseTempPath.Margin = new Padding(2);
            this.buttonBrowseTempPath.Name = "buttonBrowseTempPath";
            this.buttonBrowseTempPath.Size = new Size(115, 34);
            this.buttonBrowseTempPath.TabIndex = 54;
            this.buttonBrowseTempPath.Text = "Browse";
            this.buttonBrowseTempPath.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonBrowseTempPath.UseVisualStyleBackColor = false;
            this.buttonBrowseTempPath.Click += new EventHandler(this.buttonBrowseTempPath_Click);
            // 
            // textBox3
            // 
            this.textBox3.Enabled = false;
            this.textBox3.Location = new Point(12, 227);
            this.textBox3.Margin = new Padding(2);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(401, 22);
            this.textBox3.TabIndex = 53;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(92)))), ((int)(((byte)(115)))));
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Font = new Font("Lucida Bright", 11.25F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonCancel.ForeColor = Color.White;
            this.buttonCancel.Location = new Point(273, 8);
            this.buttonCancel.Margin = new Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(98, 36);
            this.buttonCancel.TabIndex = 56;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Microsoft Sans Serif", 13.25F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.label3.Location = new Point(8, 199);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(152, 17);
            this.label3.TabIndex = 52;
            this.label3.Text = "Select Temp Locations";
            // 
            // buttonScanning
            // 
            this.buttonScanning.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonScanning.BackColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(112)))), ((int)(((byte)(186)))));
            this.buttonScanning.BackgroundImageLayout = ImageLayout.None;
            this.buttonScanning.FlatStyle = FlatStyle.Flat;
            this.buttonScanning.Font = new Font("Lucida Bright", 11.25F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.buttonScanning.ForeColor = Color.White;
            this.buttonScanning.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonScanning.Location = new Point(156, 8);
            this.buttonScanning.Margin = new Padding(2);
            this.buttonScanning.Name = "buttonScanning";
            this.buttonScanning.Size = new Size(111, 35);
            this.buttonScanning.TabIndex = 55;
            this.buttonScanning.Text = "  Next  ->";
            this.buttonScanning.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonScanning.UseVisualStyleBackColor = false;
            this.buttonScanning.Click += new EventHandler(this.buttonScanning_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.GradientInactiveCaption;
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonScanning);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 280);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(542, 55);
            this.panel1.TabIndex = 63;
            // 
            // BrowseLoadDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(542, 335);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.objectListView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.buttonBrowseTempPath);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label3);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(2);
            this.Name = "BrowseLoadDialog";
            this.Text = "Browse Outlook OST File";
            this.Load += new EventHandler(this.BrowseLoadDialog_Load);
            ((ISupportInitialize)(this.objectListView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
