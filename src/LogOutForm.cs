using System;
using System.Drawing;
using System.Windows.Forms;

namespace SkypeForWindows
{
    /// <summary>
    /// Asked when the main form is closed: hide the form, or exit the program. Closing this
    /// dialog leaves everything as it was.
    /// </summary>
    public class LogOutForm : Form
    {
        /// <summary>
        /// Must be set before the dialog is shown, because Load reads its Langauge.
        /// </summary>
        public Form1 form1;

        private Label label1;
        private Button btnHide;
        private Button btnExit;

        public LogOutForm()
        {
            InitializeComponent();
        }

        private void LogOutForm_Load(object sender, EventArgs e)
        {
            // Any language other than "Chinese" gets the English texts, and a null Langauge throws
            // here.
            if (form1.Langauge.Equals("Chinese"))
            {
                this.Text = "退出";
                label1.Text = "隐藏窗口还是退出程序？";
                btnHide.Text = "隐藏";
                btnExit.Text = "退出";
            }
            else
            {
                this.Text = "Exit";
                label1.Text = "Hide the window or exit the program?";
                btnHide.Text = "Hide";
                btnExit.Text = "Exit";
            }
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            // Only Form1 is hidden: the program keeps running, and the dialog just closes.
            form1.Hide();
            this.Close();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Form1 cancels every close, so the process is ended as Form1 does when the client
            // goes away.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.btnHide = new Button();
            this.btnExit = new Button();
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(256, 30);
            this.btnHide.Location = new Point(112, 55);
            this.btnHide.Size = new Size(75, 23);
            this.btnHide.Click += new EventHandler(this.btnHide_Click);
            this.btnExit.Location = new Point(193, 55);
            this.btnExit.Size = new Size(75, 23);
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.ClientSize = new Size(280, 90);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.LogOutForm_Load);
        }
    }
}
