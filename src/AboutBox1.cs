/*
 * Shows the product title, edition and licence in a fixed dialog. The caller must set pd,
 * SoftwareAs and lc before showing it, because the Load handler reads them only once, when the
 * form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// About box: the product title, the edition and the licence text.
    /// </summary>
    public class AboutBox1 : Form
    {
        private Label labelProductName;
        private Label labelEdition;
        private Label labelLicence;
        private Button okButton;
        public Product pd { get; set; }
        public string lc { get; set; }
        public string SoftwareAs { get; set; }

        public AboutBox1()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A null pd throws here. A null lc or SoftwareAs leaves just the label's prefix, such as
        /// "Licence: ".
        /// </summary>
        private void AboutBox1_Load(object sender, EventArgs e)
        {
            this.Text = "About " + this.pd.pd_title;
            this.labelProductName.Text = this.pd.pd_title;
            this.labelEdition.Text = "Edition: " + this.SoftwareAs;
            this.labelLicence.Text = "Licence: " + this.lc;
        }

        private void InitializeComponent()
        {
            this.labelProductName = new Label();
            this.labelEdition = new Label();
            this.labelLicence = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // labelProductName
            // 
            this.labelProductName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.labelProductName.Location = new Point(12, 12);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new Size(330, 24);
            // 
            // labelEdition
            // 
            this.labelEdition.Location = new Point(12, 45);
            this.labelEdition.Name = "labelEdition";
            this.labelEdition.Size = new Size(330, 20);
            // 
            // labelLicence
            // 
            this.labelLicence.Location = new Point(12, 68);
            this.labelLicence.Name = "labelLicence";
            this.labelLicence.Size = new Size(330, 20);
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(267, 100);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 25);
            this.okButton.Text = "&OK";
            // 
            // AboutBox1
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(354, 137);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelEdition);
            this.Controls.Add(this.labelLicence);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.AboutBox1_Load);
            this.ResumeLayout(false);
        }
    }
}
