/*
 * The dialog collects a format and a folder and hands them back only through properties, which the
 * caller reads after the dialog closes. CancelProcess starts true and is cleared in one place
 * only, the Export handler. So any other way of closing the dialog reports a cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Dialog that picks the export format and the destination folder. After it closes, the
    /// caller reads CancelProcess, export_mode (pst, msg, eml, emlx, mbox, html, vcf or ics) and
    /// destinationPath.
    /// </summary>
    public class ExportData : Form
    {
        private Label label1;
        private ComboBox comboBoxFormat;
        private Label label2;
        private TextBox textBoxDestination;
        private Button buttonBrowse;
        private Button buttonExport;
        private Button buttonCancel;
        public Product pd { get; set; }
        public string SoftwareAs { get; set; }
        public string tempPath { get; set; }
        public TreeView treeView { get; set; }
        public List<sourceFileList> sourceFileListData { get; set; }
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Closing the window from the title bar leaves this true. So does the Cancel button, which
        /// Escape also triggers.
        /// </summary>
        public bool CancelProcess { get; set; } = true;
        public string export_mode { get; set; }
        public string destinationPath { get; set; }

        public ExportData()
        {
            this.InitializeComponent();
            // Preselects PST, the first item. With the DropDownList style the text is always one
            // of the eight items, so export_mode is never empty.
            this.comboBoxFormat.SelectedIndex = 0;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxDestination.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            // A blank or all-space path keeps the dialog open, and the result properties keep
            // their earlier values.
            if (this.textBoxDestination.Text.Trim() == "")
            {
                MessageBox.Show("Please select the destination folder", this.pd.pd_title);
                return;
            }
            // The list text is lower-cased here, so "EMLX" becomes "emlx".
            this.export_mode = this.comboBoxFormat.Text.ToLower();
            this.destinationPath = this.textBoxDestination.Text.Trim();
            // This is cleared only after both results are set. A caller that sees false can
            // therefore rely on export_mode and destinationPath being filled.
            this.CancelProcess = false;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.CancelProcess = true;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.comboBoxFormat = new ComboBox();
            this.label2 = new Label();
            this.textBoxDestination = new TextBox();
            this.buttonBrowse = new Button();
            this.buttonExport = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Save as :";
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFormat.Items.AddRange(new object[] { "PST", "MSG", "EML", "EMLX", "MBOX", "HTML", "VCF", "ICS" });
            this.comboBoxFormat.Location = new Point(130, 12);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new Size(120, 21);
            this.comboBoxFormat.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Text = "Destination folder :";
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.Location = new Point(130, 47);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.Size = new Size(250, 20);
            this.textBoxDestination.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new Point(386, 45);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(75, 24);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new Point(305, 90);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new Size(75, 28);
            this.buttonExport.TabIndex = 3;
            this.buttonExport.Text = "Export";
            this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new Point(386, 90);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 28);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // ExportData
            // 
            this.AcceptButton = this.buttonExport;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(473, 130);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxFormat);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportData";
            this.Text = "Export";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
