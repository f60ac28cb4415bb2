/*
 * The small modeless window that Form1.ShowStatusIndicators shows while data loads or a report is
 * built, and HideStatusIndicators hides. Show(message) paints the message at once, because the UI
 * thread goes on working right after it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Imports
{
    public class frmStatus : Form
    {
        private Label lblMessage;

        public frmStatus()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // frmStatus
            // 
            this.AccessibleDescription = "Status window";
            this.ClientSize = new Size(420, 70);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Please wait";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public void Show(string message)
        {
            this.lblMessage.Text = message;
            this.Show();
            this.Refresh();
        }
    }
}
