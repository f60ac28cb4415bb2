/*
 * The data-folder dialog that Form1_Load opens when IMP_COMM.TXT is not in the current folder. The
 * user types or browses to the folder of the data disc. OK sets the owner's PathSelected to it,
 * ending in the separator that Form1 appends file names to; Cancel or closing sets it to "", so that
 * Form1_Load asks whether to quit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imports
{
    public class Form3 : Form
    {
        private Label label1;
        private TextBox txtPath;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public Form3()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtPath = new TextBox();
            this.btnBrowse = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "The data files were not found. Enter the folder of the data disc:";
            // 
            // txtPath
            // 
            this.txtPath.AccessibleDescription = "Folder of the data disc";
            this.txtPath.Location = new Point(12, 36);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(330, 20);
            this.txtPath.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new Point(348, 34);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(70, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(267, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(70, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(348, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(70, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // Form3
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(430, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form3";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Data Folder";
            this.FormClosed += new FormClosedEventHandler(this.Form3_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
            // The folder browser opens at the path already typed, if there is one.
            dlgFolder.SelectedPath = this.txtPath.Text;
            if (dlgFolder.ShowDialog(this) == DialogResult.OK)
                this.txtPath.Text = dlgFolder.SelectedPath;
            dlgFolder.Dispose();
        }

        /// <summary>
        /// This handler runs however the dialog closes, whether by OK, Cancel or the close box.
        /// Only OK keeps the typed path.
        /// </summary>
        private void Form3_FormClosed(object sender, FormClosedEventArgs e)
        {
            string path = this.txtPath.Text.Trim();
            if (this.DialogResult != DialogResult.OK)
                path = "";
            else if (path.Length > 0 && !path.EndsWith("\\") && !path.EndsWith("/"))
                path = path + "\\";
            // The dialog must be shown with a Form1 as its owner; otherwise the cast fails.
            Form1 F1 = (Form1)this.Owner;
            F1.PathSelected = path;
        }
    }
}
