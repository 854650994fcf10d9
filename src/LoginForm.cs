/*
 * Server and Port come in from the caller and are shown on Load. All four properties are written
 * back only when Login passes its check, so cancelling leaves the caller's values as they were. If
 * Port is zero or less, the port row is hidden, and the form then returns Port as 0, the default
 * value of the numeric box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Login to the target server: the server (an EWS address or an IMAP host), the port (shown
    /// only when the caller sets one), the user name and the password. It closes with OK only
    /// when a user name and a password are given.
    /// </summary>
    public class LoginForm : Form
    {
        private Label labelServer;
        private TextBox textBoxServer;
        private Label labelPort;
        private NumericUpDown numericPort;
        private Label labelUser;
        private TextBox textBoxUser;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonLogin;
        private Button buttonCancel;
        public Product pd { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public LoginForm()
        {
            this.InitializeComponent();
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            this.textBoxServer.Text = this.Server;
            // Port must not exceed 65535. numericPort.Maximum is 65535, and NumericUpDown throws
            // when Value is set above its maximum.
            this.labelPort.Visible = this.numericPort.Visible = this.Port > 0;
            if (this.Port > 0)
            {
                this.numericPort.Value = this.Port;
            }
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // The user name is trimmed but the password is not. A password made only of spaces
            // therefore passes this check and is returned exactly as typed.
            if (this.textBoxUser.Text.Trim() == "" || this.textBoxPassword.Text == "")
            {
                MessageBox.Show("Please enter the user name and the password", this.pd.pd_title);
                return;
            }
            this.Server = this.textBoxServer.Text.Trim();
            this.Port = (int)this.numericPort.Value;
            this.UserName = this.textBoxUser.Text.Trim();
            this.Password = this.textBoxPassword.Text;
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK. The
            // Cancel button returns Cancel through its own DialogResult and never runs this
            // handler.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelServer = new Label();
            this.textBoxServer = new TextBox();
            this.labelPort = new Label();
            this.numericPort = new NumericUpDown();
            this.labelUser = new Label();
            this.textBoxUser = new TextBox();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.buttonLogin = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericPort)).BeginInit();
            this.SuspendLayout();
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new Point(12, 15);
            this.labelServer.Text = "Server :";
            // 
            // textBoxServer
            // 
            this.textBoxServer.Location = new Point(100, 12);
            this.textBoxServer.Name = "textBoxServer";
            this.textBoxServer.Size = new Size(300, 20);
            this.textBoxServer.TabIndex = 0;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new Point(12, 43);
            this.labelPort.Text = "Port :";
            // 
            // numericPort
            // 
            this.numericPort.Location = new Point(100, 40);
            this.numericPort.Maximum = 65535;
            this.numericPort.Name = "numericPort";
            this.numericPort.Size = new Size(80, 20);
            this.numericPort.TabIndex = 1;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new Point(12, 71);
            this.labelUser.Text = "User name :";
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new Point(100, 68);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new Size(300, 20);
            this.textBoxUser.TabIndex = 2;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new Point(12, 99);
            this.labelPassword.Text = "Password :";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new Point(100, 96);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new Size(300, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new Point(244, 130);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new Size(75, 28);
            this.buttonLogin.TabIndex = 4;
            this.buttonLogin.Text = "Login";
            this.buttonLogin.Click += new EventHandler(this.buttonLogin_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(325, 130);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 28);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // LoginForm
            // 
            this.AcceptButton = this.buttonLogin;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(414, 170);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.textBoxServer);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.numericPort);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.textBoxUser);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.LoginForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
