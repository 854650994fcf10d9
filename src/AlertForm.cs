/*
 * Each property reads or writes a control directly, so the form holds no state of its own. Callers
 * drive it by setting the notice, the status text and the progress bar. Because every property
 * touches a control, it must be used on the thread that created the form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Progress form shown while an export or an Office 365 import runs: the trial notice, the
    /// status text and a progress bar. Form1 closes it when the work completes; a user who closes
    /// it first aborts the work.
    /// </summary>
    public class AlertForm : Form
    {
        private Label labelTrial;
        private Label labelStatus;
        private ProgressBar progressBar1;

        public AlertForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the red notice text at the top of the form. An empty value leaves the notice line
        /// blank.
        /// </summary>
        public string trailMessage1
        {
            get { return this.labelTrial.Text; }
            set { this.labelTrial.Text = value; }
        }

        public string prStatus
        {
            get { return this.labelStatus.Text; }
            set { this.labelStatus.Text = value; }
        }

        public int ProgressMaximumValue
        {
            get { return this.progressBar1.Maximum; }
            set { this.progressBar1.Maximum = value; }
        }

        /// <summary>
        /// Set ProgressMaximumValue first. ProgressBar throws when Value falls outside its Minimum
        /// to Maximum range, which is 0 to 100 until the maximum is changed.
        /// </summary>
        public int ProgressValue
        {
            get { return this.progressBar1.Value; }
            set { this.progressBar1.Value = value; }
        }

        /// <summary>
        /// In Marquee style the bar animates on its own, and Value has no visible effect.
        /// </summary>
        public ProgressBarStyle ProgressStyle
        {
            get { return this.progressBar1.Style; }
            set { this.progressBar1.Style = value; }
        }

        private void InitializeComponent()
        {
            this.labelTrial = new Label();
            this.labelStatus = new Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            // 
            // labelTrial
            // 
            this.labelTrial.ForeColor = Color.Firebrick;
            this.labelTrial.Location = new Point(12, 9);
            this.labelTrial.Name = "labelTrial";
            this.labelTrial.Size = new Size(460, 30);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoEllipsis = true;
            this.labelStatus.Location = new Point(12, 45);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(460, 20);
            this.labelStatus.Text = "Loading Message";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(12, 72);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(460, 23);
            // 
            // AlertForm
            // 
            this.ClientSize = new Size(484, 110);
            this.Controls.Add(this.labelTrial);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlertForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Processing (close to stop)";
            this.ResumeLayout(false);
        }
    }
}
