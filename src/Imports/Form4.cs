/*
 * The dialog behind File > Download... > All commodities for a country/district. It lists every
 * country and district as "NAME (CODE)", as comboArea shows them. OK sets the owner's AreaSelected
 * to the chosen one; Cancel leaves it as the owner set it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Imports
{
    /// <summary>
    /// Shows one list to pick from and hands the pick back by writing to the owning Form1, not
    /// through a property of this form.
    /// </summary>
    public class Form4 : Form
    {
        private Label label1;
        private ComboBox comboArea;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The items are the objects in aArea, shown by their ToString. The first one is
        /// preselected, so pressing OK on a non-empty list always has a choice to report.
        /// </summary>
        public Form4(ArrayList aArea)
        {
            InitializeComponent();
            this.comboArea.Items.AddRange(aArea.ToArray());
            if (this.comboArea.Items.Count > 0)
                this.comboArea.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.comboArea = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "Download all commodities for a country or district:";
            // 
            // comboArea
            // 
            this.comboArea.AccessibleDescription = "Country or district list";
            this.comboArea.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboArea.Location = new Point(12, 36);
            this.comboArea.Name = "comboArea";
            this.comboArea.Size = new Size(330, 21);
            this.comboArea.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(191, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(70, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(272, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(70, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // Form4
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(354, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboArea);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form4";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Download";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// btnOK's DialogResult is OK, so the dialog closes with OK once this handler has run. If
        /// the list was empty, nothing is selected and AreaSelected keeps its value. The dialog
        /// must have a Form1 owner for the cast to succeed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.comboArea.SelectedIndex > -1)
            {
                Form1 F1 = (Form1)this.Owner;
                // The item's text is stored as listed, e.g. "BRAZIL (3510)" in the program tests.
                F1.AreaSelected = this.comboArea.Items[this.comboArea.SelectedIndex].ToString();
            }
        }
    }
}
