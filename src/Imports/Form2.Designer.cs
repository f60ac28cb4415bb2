namespace Imports
{
    partial class Form2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.grdHS = new System.Windows.Forms.DataGridView();
            this.btnSelectSearch = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnResetSearch = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grdHS)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.AccessibleDescription = "Enter search here";
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(259, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "Search for commodity or description";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseDown);
            // 
            // grdHS
            // 
            this.grdHS.AccessibleDescription = "Commodity and description list. Go to the next tab order, hit Control + Tab keys." +
                "";
            this.grdHS.AllowUserToAddRows = false;
            this.grdHS.AllowUserToDeleteRows = false;
            this.grdHS.AllowUserToResizeRows = false;
            this.grdHS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdHS.DefaultCellStyle = dataGridViewCellStyle1;
            this.grdHS.Location = new System.Drawing.Point(12, 49);
            this.grdHS.MultiSelect = false;
            this.grdHS.Name = "grdHS";
            this.grdHS.ReadOnly = true;
            this.grdHS.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grdHS.Size = new System.Drawing.Size(749, 205);
            this.grdHS.TabIndex = 3;
            this.grdHS.DoubleClick += new System.EventHandler(this.grdHS_DoubleClick_1);
            this.grdHS.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.grdHS_PreviewKeyDown);
            // 
            // btnSelectSearch
            // 
            this.btnSelectSearch.AccessibleDescription = "Select button";
            this.btnSelectSearch.Location = new System.Drawing.Point(649, 260);
            this.btnSelectSearch.Name = "btnSelectSearch";
            this.btnSelectSearch.Size = new System.Drawing.Size(55, 23);
            this.btnSelectSearch.TabIndex = 4;
            this.btnSelectSearch.Text = "Select";
            this.btnSelectSearch.UseVisualStyleBackColor = true;
            this.btnSelectSearch.Click += new System.EventHandler(this.btnSelectSearch_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = "Cancel button";
            this.btnCancel.Location = new System.Drawing.Point(710, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(51, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnResetSearch
            // 
            this.btnResetSearch.AccessibleDescription = "Reset button";
            this.btnResetSearch.Location = new System.Drawing.Point(277, 10);
            this.btnResetSearch.Name = "btnResetSearch";
            this.btnResetSearch.Size = new System.Drawing.Size(49, 23);
            this.btnResetSearch.TabIndex = 2;
            this.btnResetSearch.Text = "Reset";
            this.btnResetSearch.UseVisualStyleBackColor = true;
            this.btnResetSearch.Visible = false;
            this.btnResetSearch.Click += new System.EventHandler(this.btnResetSearch_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(343, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 166;
            this.label1.Text = "Commodity List";
            // 
            // Form2
            // 
            this.AccessibleDescription = "Commodity Search Form";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(775, 288);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnResetSearch);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelectSearch);
            this.Controls.Add(this.grdHS);
            this.Controls.Add(this.textBox1);
            this.Name = "Form2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Commodity Search";
            ((System.ComponentModel.ISupportInitialize)(this.grdHS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btnSelectSearch;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnResetSearch;
        protected System.Windows.Forms.DataGridView grdHS;
        private System.Windows.Forms.Label label1;
    }
}
