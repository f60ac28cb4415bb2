/*
 * Shows commodity entries in a grid, filters them as the user types and passes the chosen entry
 * back to the owning Form1. The constructor parses each incoming string into a code row and binds
 * one of two tables. lSelec records which table is bound, so the text handler filters that table's
 * DefaultView. The Select button, a double-click and Enter all go through fSelectSearch, which
 * writes the result to the owner's CommoditySelected and closes the form. Cancel writes an empty
 * string instead.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;



namespace Imports
{
    public partial class Form2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// fLoadHS sets this to "HS" or "10"; any other value makes the filter code fall through to
        /// c10Table.
        /// </summary>
        String lSelec = "";
        System.Data.DataTable HSTable = new System.Data.DataTable("HSFile");
        System.Data.DataTable c10Table = new System.Data.DataTable("COMMFile");

        public Form2(System.Collections.ArrayList aComm10, string lFile, int lChoice, string lArea)
        {
            InitializeComponent();

            this.btnResetSearch.Visible = false;

            if(lArea.Trim().Length>0)
            {
                label1.Text = "Commodity List for " + lArea;
            }

            fLoadHS(aComm10, lFile, lChoice);
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            this.Show();
            this.textBox1.Focus();
        }

        /// <summary>
        /// Each entry must be at least 12 characters long, or Substring throws. The first 10
        /// characters, trimmed, become COMMODITY and everything from index 12 on becomes
        /// DESCRIPTION. For example, "1234567890  Widgets" gives "1234567890" and "Widgets".
        /// </summary>
        private void fLoadHS(System.Collections.ArrayList aComm10, string lFile, int lChoice)
        {
            DataSet rsSet = new DataSet();
            DataColumn col;
            DataRow row;

            // A Summary file or a positive lChoice binds HSTable and sorts it by code; otherwise
            // c10Table is bound in list order.
            if (lFile == "Summary" || lChoice>0)
            {
                col = new DataColumn("COMMODITY", System.Type.GetType("System.String"));
                HSTable.Columns.Add(col);
                col = new DataColumn("DESCRIPTION", System.Type.GetType("System.String"));
                HSTable.Columns.Add(col);

                this.grdHS.DataSource = HSTable;

                lSelec = "HS";

                for (int i = 0; i < aComm10.Count; i++)
                {
                    row = HSTable.NewRow();
                    row[0] = aComm10[i].ToString().Substring(0, 10).Trim();
                    row[1] = aComm10[i].ToString().Substring(12);

                    HSTable.Rows.Add(row);
                }

                DataGridViewColumn column = grdHS.Columns["COMMODITY"];
                grdHS.Sort(column, System.ComponentModel.ListSortDirection.Ascending);

            }
            else
            {
                col = new DataColumn("COMMODITY", System.Type.GetType("System.String"));
                this.c10Table.Columns.Add(col);
                col = new DataColumn("DESCRIPTION", System.Type.GetType("System.String"));
                this.c10Table.Columns.Add(col);

                for (int i = 0; i < aComm10.Count; i++)
                {
                    row = c10Table.NewRow();
                    row[0] = aComm10[i].ToString().Substring(0, 10).Trim();
                    row[1] = aComm10[i].ToString().Substring(12);

                    this.c10Table.Rows.Add(row);
                }

            
                this.grdHS.DataSource = c10Table;

                lSelec = "10";
            }

            // Widens the description column, which is column 1 in both tables.
            this.grdHS.Columns[1].Width = 1500;
        }

        private void textBox1_Click(object sender, EventArgs e)
        {
            this.textBox1.Text = "";
        }

        /// <summary>
        /// Runs tmpSQL on the caller's connection and fills a new DataSet table named tmpTableName.
        /// The connection is not disposed here, so the caller keeps ownership of it.
        /// </summary>
        public DataSet GetDataSet(OleDbConnection m_sqlConnection, string tmpSQL, string tmpTableName)
        {

            DataSet ds = new DataSet();

            OleDbConnection m_sqlCon = m_sqlConnection;
            OleDbDataAdapter m_sqlAdapter = new OleDbDataAdapter();
            OleDbCommand m_sqlCommand = m_sqlCon.CreateCommand();
            m_sqlCommand.CommandText = tmpSQL;
            m_sqlAdapter.SelectCommand = m_sqlCommand;

            m_sqlAdapter.Fill(ds, tmpTableName);
            m_sqlAdapter.Dispose();

            return ds;
        }

        /// <summary>
        /// Makes user text literal inside a DataView LIKE pattern. Wildcard and bracket characters
        /// are wrapped in brackets, and single quotes are doubled so the quoted value cannot end
        /// early. For example, "50%" becomes "50[%]" and "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                    sb.Append('[').Append(ch).Append(']');
                else if (ch == '\'')
                    sb.Append("''");
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            this.btnResetSearch.Visible = true;

            if (this.textBox1.Text.ToString().Trim().Length > 0 && this.textBox1.Text.ToString().Trim() != "Enter search here.")
            {
                String strFilter = "";

                // A leading digit means the user typed a code, so "0101" gives COMMODITY like
                // '0101%', a prefix match. Any other first character searches the whole
                // description, so "wool" gives DESCRIPTION like '%wool%'.
                int intValue = "0123456789".IndexOf(this.textBox1.Text.ToString().Trim().Substring(0, 1));


                if (intValue > -1)
                {
                    strFilter = "COMMODITY like '" + EscapeFilterValue(this.textBox1.Text.ToString().Trim()) + "%'";
                }
                else
                {
                    strFilter = "DESCRIPTION like '%" + EscapeFilterValue(this.textBox1.Text.ToString().Trim()) + "%'";

                }

                if (lSelec.ToString() == "HS")
                    HSTable.DefaultView.RowFilter = strFilter;

                else
                    c10Table.DefaultView.RowFilter = strFilter;

            }
            else
            {
                // Empty text and the Reset placeholder both clear the filter and show every row
                // again.
                if (lSelec.ToString() == "HS")
                    HSTable.DefaultView.RowFilter = "";

                else
                    c10Table.DefaultView.RowFilter = "";


                
            }

        }

        private void grdHS_DoubleClick(object sender, EventArgs e)
        {
            this.fSelectSearch();
        }

        private void grdHS_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Putting the clicked code into the search box fires TextChanged. When the code starts
            // with a digit, that narrows the grid to the code as a prefix.
            this.textBox1.Text = this.grdHS.Rows[this.grdHS.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().TrimEnd();
        }

        private void fSelectSearch()
        {
            String tmpComm="";
            String tmpDesc="";

            if (this.grdHS.CurrentRow == null)
                return;

            tmpComm = this.grdHS.Rows[this.grdHS.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().TrimEnd();
            tmpDesc = this.grdHS.Rows[this.grdHS.CurrentRow.Index].Cells["DESCRIPTION"].Value.ToString();


            // Padding with spaces and cutting to 12 characters rebuilds the layout the entries
            // arrived in. For example, "1234567890" and "Widgets" give "1234567890  Widgets".
            tmpComm = tmpComm.TrimStart() + "                         ";
            tmpComm = tmpComm.Substring(0,12) + tmpDesc; 

            // The owner must be a Form1; a missing or different owner makes this cast or the
            // assignment below fail.
            Form1 F1 = (Form1)this.Owner;
            F1.CommoditySelected = tmpComm;

            this.Close();

        }

        private void btnSelectSearch_Click(object sender, EventArgs e)
        {
            this.fSelectSearch();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Form1 F1 = (Form1)this.Owner;
            F1.CommoditySelected = "";

            this.Close();
        }

        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.textBox1.Text = "";
            btnResetSearch.Visible = true;
        }

        private void grdHS_DoubleClick_1(object sender, EventArgs e)
        {
            this.fSelectSearch();
        }

        private void btnResetSearch_Click(object sender, EventArgs e)
        {
            // The filter test excludes the placeholder text, so setting it clears the filter.
            this.textBox1.Text = "Enter search here.";

        }

        private void grdHS_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.fSelectSearch();
        }

    }
}
