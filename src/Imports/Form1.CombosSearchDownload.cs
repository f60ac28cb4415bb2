/*
 * Handles a Windows Forms import-data browser. It builds a commodity pick list for a chosen
 * country or district from the IMP_DETL reference file, reacts to commodity combo changes, shows
 * the grid's current record, filters tables by text search or concordance category, and writes the
 * summary or detail view to CSV or text. Control flow branches mainly on lblSelectedFile.Text,
 * which acts as the current mode, and on comboChoice.SelectedIndex, which picks commodity or area
 * browsing. Filtering works by setting DefaultView.RowFilter on the shared DataTables (cTable,
 * dTable, ctyTable, distTable, conTable). The grid shows those views, so a filter left set carries
 * into later steps. Norec, detailOn, Unit1, Unit2 and datafilename are form-level state read and
 * written here.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace Imports
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns an ArrayList for the selected area. It first holds one "code   description" line
        /// per IMP_DETL record that matches the area, in index order. After those come heading
        /// lines for each distinct 2-, 4- and 6-character prefix of those lines, in the order the
        /// prefixes are first met; nothing is sorted here. If reading the file throws, a message is
        /// shown and the method goes on with whatever was collected, which may be nothing. With no
        /// match it returns an empty list.
        /// </summary>
        public ArrayList fGetUniqueComm()
        {
            ArrayList tmpCommodities = new ArrayList();
            // The same path, REF\IMP_DETL under the drive letter held by mycdrom, is passed below
            // as both the data file and the index file name.
            string comdPath = mycdrom.Driveletter + "REF\\";
            string myPath = comdPath + "IMP_DETL";
            // narea is the position of "(" in the selected area item; the code right after it
            // becomes the seek key. Example: item "NAME (1234)" gives narea 5, so the country
            // branch takes Substring(6, 4) = "1234" and the district branch takes Substring(6, 2)
            // = "12".
            int narea = comboArea.Items[comboArea.SelectedIndex].ToString().IndexOf("(");
            string searchfield; string tagName; string fieldName;
            // Only index 1 selects the country tag and CTY_CODE field; every other index,
            // including 0, falls to the district tag and DIST_ENTRY field.
            if (comboChoice.SelectedIndex == 1)
            {
                searchfield = comboArea.Items[comboArea.SelectedIndex].ToString().Substring(narea + 1, 4);
                tagName = "UCOUNTRY";
                fieldName = "CTY_CODE";
            }
            else
            {
                searchfield = comboArea.Items[comboArea.SelectedIndex].ToString().Substring(narea + 1, 2);
                tagName = "UDISTRICT";
                fieldName = "DIST_ENTRY";
            }

            CodeBase.Code4 cb = new CodeBase.Code4();
            // With autoOpen at 0 the index is opened explicitly on the following lines before the
            // tag is looked up by name.
            cb.autoOpen = 0;
            try
            {
                CodeBase.Data4 data = new CodeBase.Data4(cb, myPath);
                CodeBase.Index4 index = new CodeBase.Index4(data, myPath);
                CodeBase.Tag4 tag = new CodeBase.Tag4(data, tagName);
                // Selecting the tag orders navigation by that tag, so seek lands on the first
                // record for the key and later records for the same key follow it directly.
                data.select(tag);
                int itop = data.seek(searchfield);
                // A seek result of 0 is the only case taken as found. Any other result shows the
                // "no commodity" message, leaves the list empty, and makes both loops below do
                // nothing.
                if (itop == 0)
                {
                    // Walks forward from the seek position while each record's area field still
                    // equals the key. The first non-matching record sets itop to -1, and a nonzero
                    // skip result (such as the end of the file) also stops the loop. Each matching
                    // record adds its COMMODITY value, so the list holds one entry per record
                    // read.
                    while (itop == 0)
                    {
                        CodeBase.Field4 ifield = new CodeBase.Field4(data, fieldName);
                        // The comparison is exact string equality between the field text and the
                        // key cut from the combo item.
                        if (ifield.str() == searchfield)
                        {
                            CodeBase.Field4 ifield1 = new CodeBase.Field4(data, "COMMODITY");
                            tmpCommodities.Add(ifield1.str());
                            itop = data.skip();
                        }
                        else
                        {
                            itop = -1;
                        }
                    }
                }
                else
                {
                    HideStatusIndicators();
                    MessageBox.Show("No Commodity found for this selected area!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                data.close();
            }

            catch (Exception ex)
            {
                // After a failure the partial list is still returned, and it still goes through
                // the description and heading steps below.
                label1.Text = "";
                HideStatusIndicators();
                MessageBox.Show("The commodities of this area could not be loaded." + Environment.NewLine + Environment.NewLine + "Exception: " + ex.Message);
            }

            //Append description
            int n;

            // Each bare code becomes "code   COMM_DESC", using the first cTable row whose
            // COMMODITY equals the code. Example: "0101210010" becomes "0101210010   " followed by
            // that row's description.
            for (n = 0; n < tmpCommodities.Count; n++)
            {
                //GET DESC
                DataRow[] ddrows = cTable.Select("COMMODITY='" + tmpCommodities[n].ToString() + "'");
                tmpCommodities[n] = tmpCommodities[n] + "   " + ddrows[0]["COMM_DESC"].ToString();
            }

            //Add the 2-, 4- and 6-digit headings of these commodities
            string tmpsgroup; string heading2;
            string heading4; string heading6;
            ArrayList tmpBreakout = new ArrayList();
            // The count is captured before the loop because headings are appended to the same list
            // inside it; only the original commodity lines are visited.
            int finDex = tmpCommodities.Count;
            for (n = 0; n < finDex; n++)
            {
                // The prefixes are cut from the already extended line; its first characters are
                // still the code.
                heading2 = tmpCommodities[n].ToString().Substring(0, 2);
                heading4 = tmpCommodities[n].ToString().Substring(0, 4);
                heading6 = tmpCommodities[n].ToString().Substring(0, 6);

                // tmpBreakout remembers each heading already added, so a prefix shared by many
                // commodities produces one heading line.
                if (tmpBreakout.IndexOf(heading2) == -1)
                {
                    DataRow[] fdrows = HSTable.Select("COMMODITY='" + heading2 + "'");
                    // Padding with 11 spaces and keeping 12 characters gives a fixed 12-character
                    // code column. Example: "01" becomes "01" plus 10 spaces, then "   " and the
                    // HSTable DESCRIPTN. For a 6-character prefix "010121" the column is "010121"
                    // plus 6 spaces.
                    heading2 = heading2 + "           ";
                    tmpsgroup = heading2.Substring(0, 12) + "   " + fdrows[0]["DESCRIPTN"].ToString();
                    tmpCommodities.Add(tmpsgroup);
                    // Trim strips the padding again, so tmpBreakout stores the bare prefix that
                    // the IndexOf checks compare against.
                    tmpBreakout.Add(heading2.Trim());
                }

                if (tmpBreakout.IndexOf(heading4) == -1)
                {
                    DataRow[] fdrows = HSTable.Select("COMMODITY='" + heading4 + "'");
                    heading4 = heading4 + "           ";
                    tmpsgroup = heading4.Substring(0, 12) + "   " + fdrows[0]["DESCRIPTN"].ToString();
                    tmpCommodities.Add(tmpsgroup);
                    tmpBreakout.Add(heading4.Trim());
                }

                if (tmpBreakout.IndexOf(heading6) == -1)
                {
                    DataRow[] fdrows = HSTable.Select("COMMODITY='" + heading6 + "'");
                    heading6 = heading6 + "           ";
                    tmpsgroup = heading6.Substring(0, 12) + "   " + fdrows[0]["DESCRIPTN"].ToString();
                    tmpCommodities.Add(tmpsgroup);
                    tmpBreakout.Add(heading6.Trim());                                       
                }
            }
            return tmpCommodities;
        }

        #region *** IM-Reports ***
        /// <summary>
        /// pComm is replaced by the trimmed text of combo10's selected item, and strdidSearch is
        /// not read. The label text is saved before fdetail_summary and put back after it, so the
        /// report-name test below sees the label that was in place before that call.
        /// </summary>
        private void fComm10ReportChanged(string strdidSearch, string pComm)
        {
            pComm = combo10.Items[combo10.SelectedIndex].ToString().Trim();
            string lbltext = lblSelectedFile.Text;

            fdetail_summary(pComm);

            lblSelectedFile.Text = lbltext;
            // lists is a space-joined string of the codes already added. A code is added to
            // comboArea only when IndexOf finds no occurrence of it in that string, which keeps
            // the area list free of repeated codes from dTable.
            string lists = "";
            comboArea.Items.Clear();
            for (int i = 0; i < dTable.Rows.Count; i++)
            {
                if (lists.IndexOf(dTable.Rows[i]["CTY_CODE"].ToString().Trim()) == -1)
                {
                    comboArea.Items.Add(dTable.Rows[i]["CTY_CODE"].ToString().Trim());
                    lists = lists +
                          dTable.Rows[i]["CTY_CODE"].ToString().Trim() + " ";
                }
            }
            // Sorting is switched on after filling, so the items are shown in order no matter how
            // dTable rows are arranged.
            comboArea.Sorted = true;
            // Any label other than the two report names skips the report call, but the menus below
            // are still switched.
            if (lbltext == "Report IM145") fCallReportIM145();
            else if (lbltext == "Report IM146") fCallReportIM146();
            menuSummaryFile.Visible = false;
            menuSearch.Visible = true;
        }

        #endregion

        #region **** IM-Detail Files ***

        /// <summary>
        /// Takes one of two paths. When the grid is hidden, it reloads detail data for combo10's
        /// commodity, shows the record and sets controls by mode. When the grid is visible, it
        /// takes the commodity from combo10 or comboCommodity, depending on comboChoice, and
        /// reloads the detail data. The pComm argument is overwritten in each path before it is
        /// used.
        /// </summary>
        private void fComm10DetailChanged(string pComm)
        {
            if (dataGridView1.Visible == false)
            {
                pComm = combo10.Items[combo10.SelectedIndex].ToString().Trim();
                fDetail(pComm, "NO");
                fDisplay("combo", "");
                menuDisplayRec.Visible = false;
                btnTotal.Visible = false;
                // This compares the first 11 characters of the label with "Detail File", which is
                // exactly 11 characters long.
                if (lblSelectedFile.Text.Substring(0, 11) == "Detail File")
                {
                    comboChoice.Visible = true;
                    // A nonzero comboChoice shows the area controls. Index 0 hides the choice,
                    // area and commodity combos and disables combo10.
                    if (comboChoice.SelectedIndex > 0)
                    {
                        comboArea.Visible = true; btnSelectArea.Visible = true;
                        comboChoice.Visible = true;
                    }
                    else
                    {
                        comboChoice.Visible = false; combo10.Visible = false;
                        combo10.Enabled = false;
                        btnSelectArea.Visible = false;
                        comboArea.Visible = false;
                    }
                }
                else
                {
                    comboChoice.Visible = false;
                    comboArea.Visible = false;
                    btnSelectArea.Visible = false;
                }
            }
            else  //clicking other then the first selection
            {
                if (comboChoice.SelectedIndex == 0)
                {
                    // A combo with no selection is forced to its first item before being read, so
                    // Items[SelectedIndex] never uses index -1 here.
                    if (combo10.SelectedIndex == -1) combo10.SelectedIndex = 0;
                    pComm = combo10.Items[combo10.SelectedIndex].ToString().Trim();
                }
                else
                {
                    if (comboCommodity.SelectedIndex == -1) comboCommodity.SelectedIndex = 0;
                    pComm = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Trim();
                }
                fDetail(pComm, "NO");
                // Totals are shown only when the grid stayed hidden after fDetail and Norec was
                // set to "YES".
                if (dataGridView1.Visible == false && Norec == "YES")
                {
                    fDispTotal("NO");
                    btnTotal.Visible = false;
                }
            }

        }
        #endregion

        /// <summary>
        /// Shows the grid's current row as a single record and then sets the visible controls. The
        /// first block is chosen by which table the grid is bound to: country table, district
        /// table, summary commodity table, or any other source, which is treated as the detail
        /// file. The second block runs only for cTable or dTable sources and calls DisplayRecord
        /// with the row found. pPara is passed on to DisplayRecord, and "Grid" also brings back
        /// combo10. A non-empty ppCountry makes the detail record be looked up by the partner and
        /// district names taken from comboCTYDIST.
        /// </summary>
        private void fDisplay(string pPara, string ppCountry)
        {
            int rowIndex;
            // The array starts with one null slot, and each branch that needs a row replaces it.
            // The later cTable/dTable block reads drows[0] from whichever branch ran.
            DataRow[] drows = new DataRow[1];
            // These are reference comparisons on DataSource, so they detect which DataTable
            // instance is bound, not its contents.
            if (dataGridView1.DataSource == cTable || dataGridView1.DataSource == ctyTable || dataGridView1.DataSource == distTable)
            {   //from summary file
                rowIndex = dataGridView1.CurrentRow.Index;
                datafilename = "summary";
                if (dataGridView1.DataSource == ctyTable)
                {
                    // The combo lists country names while its values are the codes; detailOn
                    // records the mode as "CTY" and the unit strings are cleared.
                    comboCTYDIST.DataSource = ctyTable; comboCTYDIST.DisplayMember = "CTY_NAME";
                    comboCTYDIST.ValueMember = "CTY_CODE";
                    comboCTYDIST.Visible = true; comboCTYDIST.Enabled = true;
                    detailOn = "CTY"; Unit1 = ""; Unit2 = "";
                    lblSummCom.Text = "";
                    lblDistrict.Text = "";
                    drows = ctyTable.Select("CTY_CODE = '" + dataGridView1.Rows[rowIndex].Cells["CTY_CODE"].Value.ToString() + "'");
                    lblCountry.Text = "Imports from " + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["CTY_NAME"].Value.ToString().Trim();
                    DisplayRecord("", "NO", drows[0], "CTY", "country");
                    comboCommodity.Visible = false;
                    menuReport.Visible = false;
                }
                else if (dataGridView1.DataSource == distTable)
                {
                    comboCTYDIST.DataSource = distTable;
                    comboCTYDIST.DisplayMember = "DIST_NAME";
                    comboCTYDIST.ValueMember = "DIST_ENTRY";
                    comboCTYDIST.Visible = true; comboCTYDIST.Enabled = true;
                    detailOn = "DIST"; Unit1 = ""; Unit2 = "";
                    lblDistrict.Text = "";
                    lblSummCom.Text = "";
                    drows = distTable.Select("DIST_ENTRY = '" + dataGridView1.Rows[rowIndex].Cells["DIST_ENTRY"].Value.ToString() + "'");
                    lblCountry.Text = "Imports through " + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["DIST_NAME"].Value.ToString().Trim() +
                        " Customs District";
                    DisplayRecord("", "NO", drows[0], "DIST", "dist");
                    comboCommodity.Visible = false;
                    menuReport.Visible = false;
                }
                else
                {
                    //display from the datagrid
                    if (dataGridView1.Visible == true)
                    {
                        detailOn = "COMMODITY";
                        drows = cTable.Select("COMMODITY = '" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                        lblSummCom.Text = drows[0]["COMMODITY"].ToString() + "  " + drows[0]["COMM_DESC"].ToString().Trim();
                        Unit1 = fgetUnit(drows[0]["UNIT_QY1"].ToString());
                        Unit2 = fgetUnit(drows[0]["UNIT_QY2"].ToString());
                    }
                    else
                    {
                        drows = cTable.Select("COMMODITY = '" + combo10.Items[combo10.SelectedIndex].ToString().Substring(0, 10) + "'");
                        lblSummCom.Text = drows[0]["COMMODITY"].ToString() + "  " + drows[0]["COMM_DESC"].ToString().Trim();
                    }
                }
            }
            else
            {   //from any other place  
                // For the detail view, three lookups build the labels. cTable supplies the units
                // and description, dTable supplies the exact record for commodity, country and
                // district together, and ctyTable and distTable supply the names.
                drows = cTable.Select("COMMODITY = '" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                Unit1 = fgetUnit(drows[0]["UNIT_QY1"].ToString());
                Unit2 = fgetUnit(drows[0]["UNIT_QY2"].ToString());
                lblCountry.Visible = true;
                datafilename = "detail";
                string ct_code = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["CTY_CODE"].Value.ToString();
                string di_code = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["DIST_ENTRY"].Value.ToString();
                //get from the actual main data file
                drows = dTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() +
                    "' and CTY_CODE='" + ct_code + "' and DIST_ENTRY='" + di_code + "'");
                DataRow[] crows = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                lblSummCom.Text = drows[0]["COMMODITY"].ToString() + "  " + crows[0]["COMM_DESC"].ToString().Trim();
                DataRow[] ctdrows = ctyTable.Select("CTY_CODE='" + ct_code + "'");
                DataRow[] dtdrows = distTable.Select("DIST_ENTRY='" + di_code + "'");
                lblCountry.Text = "Imports from " + ctdrows[0]["CTY_NAME"].ToString().Trim()
                    + " Through " + dtdrows[0]["DIST_NAME"].ToString().Trim() + " Customs District";
                // FindString selects the first comboCommodity item whose text starts with the
                // record's code; it gives -1 when no item matches.
                comboCommodity.SelectedIndex = comboCommodity.FindString(drows[0]["COMMODITY"].ToString().Trim());
            }
            // Country and district views already called DisplayRecord above, so only the commodity
            // sources reach this second display step.
            if (dataGridView1.DataSource == cTable || dataGridView1.DataSource == dTable)
            {
                //From any of the pick lists
                if (ppCountry != "")
                {
                    // The combo items are read as fixed-width text: characters 0 to 29 hold the
                    // partner name and the rest holds the district. Example: "PARTNER" padded to
                    // 30 characters followed by "DISTRICT" gives tpartner "PARTNER" and tdist
                    // "DISTRICT".
                    fDisplaycomboCTYDIST();
                    comboCTYDIST.SelectedIndex = comboCTYDIST.FindString(ppCountry, 0);
                    string tpartner = comboCTYDIST.Items[comboCTYDIST.SelectedIndex].ToString().Substring(0, 30).Trim();
                    string tdist = comboCTYDIST.Items[comboCTYDIST.SelectedIndex].ToString().Substring(30).Trim();

                    //from main import file
                    drows = dTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() +
                        "' and CTY_NAME='" + tpartner + "' and DIST_NAME='" + tdist + "'");
                    lblCountry.Text = "Imports from " + tpartner + " Through " + tdist + " Customs District";
                }
                DataRow[] crows = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                lblSelectedComm.Text = drows[0]["COMMODITY"].ToString(); //Comdity
                lblSelectedDesc.Text = crows[0]["COMM_DESC"].ToString();// long description
                // The description is put in sentence case by keeping its first character and
                // lowering the rest, so "LIVE ANIMALS" becomes "Live animals". This needs a
                // description of at least one character.
                lblSelectedDesc.Text = lblSelectedDesc.Text.Substring(0, 1) + lblSelectedDesc.Text.Substring(1).ToLower();
                DisplayRecord(lblSelectedComm.Text, "NO", drows[0], datafilename, pPara);
            }
            // The record view replaces the grid, and the toolbox is set up for display mode.
            dataGridView1.Visible = false;
            fToolboxSetup("Display");

            if (lblSelectedFile.Text.Substring(0, 11) == "Detail File")
            {
                comboChoice.Visible = true;
                if (comboChoice.SelectedIndex > 0)
                {
                    comboArea.Visible = true; btnSelectArea.Visible = true;
                    btnSelectArea.Visible = true;
                }
            }
            else
            {
                comboChoice.Visible = false;
                comboArea.Visible = false;
                btnSelectArea.Visible = false;
            }

            // "Grid" always shows combo10. Otherwise, in detail mode only, comboChoice 0 shows
            // combo10 and a nonzero value shows comboCommodity.
            if (pPara == "Grid")
            {
                comboArea.Visible = false;
                combo10.Visible = true; combo10.Enabled = true;
            }
            else
                if (comboChoice.SelectedIndex == 0 && lblSelectedFile.Text.Substring(0, 11) == "Detail File")
                {
                    combo10.Visible = true; combo10.Enabled = true;
                }
                else
                    if (comboChoice.SelectedIndex > 0 && lblSelectedFile.Text.Substring(0, 11) == "Detail File")
                    {
                        comboCommodity.Visible = true; comboCommodity.Enabled = true;
                    }
            // Country and district views hide the report and search menus, overriding any earlier
            // visibility set for them.
            if (dataGridView1.DataSource == ctyTable || dataGridView1.DataSource == distTable)
            {
                menuReport.Visible = false;
                menuSearch.Visible = false;
            }
        }

        #region "Total and combo10 box"
        /// <summary>
        /// The click only forwards to fbtnTotalClick, so the same total logic can be run from code
        /// without a button event.
        /// </summary>
        private void btnTotal_Click(object sender, System.EventArgs e)
        {
            fbtnTotalClick();
        }

        private void fbtnTotalClick()
        {
            // In detail mode the commodity combo is refreshed first. Note that this test trims the
            // label while the one below compares it exactly.
            if (lblSelectedFile.Text.Trim() == "Detail File")
                fcomboCommodityDetailFile("NO", "");
            // Totals replace the grid when Norec is "YES" or in summary mode, and comboCommodity
            // takes over from combo10. Otherwise only the total button is shown.
            if (Norec == "YES" || (lblSelectedFile.Text == "Summary File"))
            {
                menuSearch.Visible = true;
                fDispTotal("NO");
                dataGridView1.Visible = false;
                comboCommodity.Enabled = true;
                comboCommodity.Visible = true;
                combo10.Visible = false;
                combo10.Enabled = false;
                comboCommodity.Focus();
            }
            else
                btnTotal.Visible = true;
            lblTotal.Visible = true;
            // comboCommodity gets focus first whenever it is visible, and combo10 only when
            // comboCommodity is hidden.
            if (comboCommodity.Visible) comboCommodity.Focus();
            else if (combo10.Visible) combo10.Focus();
        }

        private void combo10_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            fcombo10_SelectionChangeCommitted();
        }

        /// <summary>
        /// Norec is reset to "NO" before any branch, so later steps start without a no-record
        /// state. The first 10 characters of the selected item are taken as the commodity code. The
        /// branch is chosen by label prefix "Detail File", prefix "Report", or exact text "Summary
        /// File".
        /// </summary>
        private void fcombo10_SelectionChangeCommitted()
        {
            string pComm = "";
            Norec = "NO";
            pComm = combo10.Items[combo10.SelectedIndex].ToString().Substring(0, 10);
            if (lblSelectedFile.Text.Substring(0, 11) == "Detail File")
            {
                fComm10DetailChanged(pComm);
                menuSearch.Visible = true;
            }
            else if (lblSelectedFile.Text.Substring(0, 6) == "Report")
            {
                // The label is saved and restored around the report change, which also loads
                // detail data.
                string tLbltext = lblSelectedFile.Text.ToString();
                comboArea.Visible = false;
                comboChoice.Visible = false;
                fComm10ReportChanged("NO", pComm);
                menuDisplayRec.Visible = false;
                menuDetailFile.Visible = false;
                lblSelectedFile.Text = tLbltext;
                menuSearch.Visible = true;
            }
            else if (lblSelectedFile.Text.ToString() == "Summary File")
            {
                // In summary mode, index 0 clears the cTable filter and hides the total button.
                // Any other index filters cTable to codes starting with the selected code.
                // Example: an item starting "0101      " is trimmed to "0101", giving "COMMODITY
                // like '0101%'", which matches every longer code beginning 0101.
                if (combo10.SelectedIndex > 0)
                {
                    string csel = "COMMODITY like '" + combo10.Items[combo10.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    dataGridView1.DataSource = cTable;
                    cTable.DefaultView.RowFilter = csel;
                    menuSearch.Visible = false;
                    // The grid is bound to cTable, so its row count reflects the new filter. With
                    // zero rows the filter is cleared and combo10 goes back to index 0. fDisplay
                    // still runs afterwards with the unfiltered table.
                    if (dataGridView1.Rows.Count == 0)
                    {
                        MessageBox.Show("No data found for this selection!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        cTable.DefaultView.RowFilter = "";
                        combo10.SelectedIndex = 0;
                    }
                    fDisplay("combo", "");
                }
                else
                {
                    btnTotal.Visible = false;
                    cTable.DefaultView.RowFilter = "";
                }
            }
        }
        #endregion

        #region "Getting Summary Tables"
        /// <summary>
        /// Runs tmpSQL on the shared m_sqlConnection and returns a new DataSet holding one table
        /// named tmpTableName. Fill opens the connection if it is closed and closes it again
        /// afterwards. A connection that is already open stays open.
        /// </summary>
        public DataSet GetDataSet(string tmpSQL, string tmpTableName)
        {
            DataSet MyDataSet = new DataSet();
            OleDbConnection MyConnection = m_sqlConnection;
            OleDbDataAdapter MyCommand = new OleDbDataAdapter();
            OleDbCommand MyCmd = MyConnection.CreateCommand();
            MyCmd.CommandText = tmpSQL;
            MyCommand.SelectCommand = MyCmd;
            MyCommand.Fill(MyDataSet, tmpTableName);
            MyCommand.Dispose();
            return MyDataSet;
        }
        #endregion


        private void textBoxSearch_TextChanged(object sender, System.EventArgs e)
        {
            // Empty text and the placeholder "Enter search here." both count as no search and
            // reset the current mode's filter.
            if (textBoxSearch.Text.ToString().Trim().Length > 0 &&
                textBoxSearch.Text.ToString().Trim() != "Enter search here.")
            {
                //this is a number
                if ("0123456789".IndexOf(textBoxSearch.Text.ToString().Trim().Substring(0, 1)) > -1)
                {
                    // A leading digit means a code search, using a prefix match on the mode's code
                    // column. Single quotes are doubled so the text stays inside the filter's
                    // string literal; for example, A'B becomes 'A''B%'. Concordance mode hands off
                    // to fConcordCodeSelected, whose column depends on comboConcord.
                    switch (lblSelectedFile.Text)
                    {
                        case "Concordance File":
                            fConcordCodeSelected();
                            break;
                        case "Summary File":
                            cTable.DefaultView.RowFilter = "COMMODITY like '" +
                                textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'";
                            break;
                        case "District File":
                            distTable.DefaultView.RowFilter = "DIST_ENTRY like '" +
                                textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'";
                            break;
                        case "Country File":
                            ctyTable.DefaultView.RowFilter = "CTY_CODE like '" +
                                textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'";
                            break;
                    }
                }
                else
                //this is the description code
                {
                    // Any other first character means a name or description search, also a prefix
                    // match. Concordance mode uses fConcordDescSelected, which matches anywhere in
                    // the text.
                    switch (lblSelectedFile.Text)
                    {
                        case "Concordance File":
                            fConcordDescSelected();
                            break;
                        case "Summary File":
                            cTable.DefaultView.RowFilter = "COMM_DESC like '" +
                                textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'";
                            break;
                        case "District File":
                            distTable.DefaultView.RowFilter = "DIST_NAME like '" +
                                textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'";
                            break;
                        case "Country File":
                            ctyTable.DefaultView.RowFilter = "CTY_NAME like '" +
                                textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'";
                            break;
                    }
                }
            }
            else
            {
                fResetAllRecs();
            }
        }

        /// <summary>
        /// Clears only the filter of the table that belongs to the current mode. Labels outside the
        /// four file modes leave every filter as it is.
        /// </summary>
        private void fResetAllRecs()
        {
            if (lblSelectedFile.Text == "Concordance File")
                conTable.DefaultView.RowFilter = "";
            else if (lblSelectedFile.Text == "Summary File")
                cTable.DefaultView.RowFilter = "";
            else if (lblSelectedFile.Text == "District File")
                distTable.DefaultView.RowFilter = "";
            else if (lblSelectedFile.Text == "Country File")
                ctyTable.DefaultView.RowFilter = "";
        }
        /// <summary>
        /// Prefix search on the concordance column picked by comboConcord; 0 is COMMODITY, then
        /// END_USE, SITC, NAICS and HITECH. Any other index leaves the filter unchanged.
        /// </summary>
        private void fConcordCodeSelected()
        {
            switch (comboConcord.SelectedIndex)
            {
                case 0: conTable.DefaultView.RowFilter = "COMMODITY like '" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
                case 1: conTable.DefaultView.RowFilter = "END_USE like '" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
                case 2: conTable.DefaultView.RowFilter = "SITC like '" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
                case 3: conTable.DefaultView.RowFilter = "NAICS like '" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
                case 4: conTable.DefaultView.RowFilter = "HITECH like '" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
            }
        }
        /// <summary>
        /// Uses '%' on both sides, so the text may appear anywhere in the description column. Index
        /// 4 searches DESCRIPTN, the same column as index 0.
        /// </summary>
        private void fConcordDescSelected()
        {
            switch (comboConcord.SelectedIndex)
            {
                case 0: conTable.DefaultView.RowFilter = "DESCRIPTN like '%" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
                case 1: conTable.DefaultView.RowFilter = "EUDESC like '%" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
                case 2: conTable.DefaultView.RowFilter = "SITCDESC like '%" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
                case 3: conTable.DefaultView.RowFilter = "NAICDESC like '%" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
                case 4: conTable.DefaultView.RowFilter = "DESCRIPTN like '%" +
                            textBoxSearch.Text.ToString().Trim().Replace("'", "''") + "%'"; break;
            }
        }

        /// <summary>
        /// Clearing the text raises TextChanged with an empty string, which resets the current
        /// mode's filter through fResetAllRecs.
        /// </summary>
        private void textBoxSearch_MouseDown(object sender, MouseEventArgs e)
        {
            textBoxSearch.Text = "";
            btnResetSearch.Visible = true;
        }

        private void btnResetSearch_Click(object sender, System.EventArgs e)
        {
            // Setting the placeholder raises TextChanged, which treats it as no search and resets
            // the current mode's filter. The conTable filter is then also cleared in any mode.
            textBoxSearch.Text = "Enter search here.";
            btnResetSearch.AccessibleDescription = "Reset search button";
            conTable.DefaultView.RowFilter = "";
        }

        #region "Concordance Subroutines"

        /// <summary>
        /// Only concordance mode reacts. The list is emptied before fDispConcord refills it, so the
        /// items from the previous category do not remain.
        /// </summary>
        private void comboConcord_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (lblSelectedFile.Text == "Concordance File")
            {
                comboConList.Visible = true;
                comboConList.Items.Clear();
                btnResetSearch.Visible = false;
                textBoxSearch.Text = "Enter search here.";
                fDispConcord();
            }

        }

        /// <summary>
        /// Index 0 hides the list and clears the filter. Indexes 1 to 4 fill the list from the
        /// matching description array, select the first entry, and filter on that entry's code.
        /// Each loop runs over the code array's count but reads the description array, so the
        /// description array needs at least as many entries. The first item must exist and be at
        /// least 10 characters long.
        /// </summary>
        private void fDispConcord()
        {
            string csel = "";
            switch (comboConcord.SelectedIndex)
            {
                case 0: //COMMODITY To XXXXXX
                    csel = ""; comboConList.Visible = false;
                    break;
                case 1: //By End Use
                    for (int i = 0; i < aEnduse.Count; i++)
                        comboConList.Items.Add(aEndDesc[i].ToString());
                    comboConList.SelectedIndex = 0;
                    // The first 10 characters of a list item hold its code. Example: "123
                    // text" is trimmed to "123", giving "END_USE like '123%'".
                    csel = "END_USE like '" + comboConList.Items[0].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 2: //By XXXXXXSITC
                    for (int i = 0; i < aSit.Count; i++)
                        comboConList.Items.Add(aSitDesc[i].ToString());
                    comboConList.SelectedIndex = 0;
                    csel = "SITC like '" + comboConList.Items[0].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 3: //By XXXXXXNAICS
                    for (int i = 0; i < aNaic.Count; i++)
                        comboConList.Items.Add(aNaicDesc[i].ToString());
                    comboConList.SelectedIndex = 0;
                    csel = "NAICS like '" + comboConList.Items[0].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 4: //By Hitech Type
                    for (int i = 0; i < aHitech.Count; i++)
                        comboConList.Items.Add(aHiDesc[i].ToString());
                    comboConList.SelectedIndex = 0;
                    csel = "HITECH like '" + comboConList.Items[0].ToString().Substring(0, 10).Trim() + "%'";
                    break;
            }
            conTable.DefaultView.RowFilter = csel;
        }

        /// <summary>
        /// Rebuilds the concordance filter from the newly chosen list item, using the same
        /// code-from-first-10-characters rule as fDispConcord. With comboConcord at 0 (or any other
        /// unlisted index) csel stays empty and the filter is cleared.
        /// </summary>
        private void comboConList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string csel = "";
            switch (comboConcord.SelectedIndex)
            {
                case 1: //By End Use
                    csel = "END_USE like '" + comboConList.Items[comboConList.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 2: //By XXXXXXSITC
                    csel = "SITC like '" + comboConList.Items[comboConList.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 3: //By XXXXXXNAICS
                    csel = "NAICS like '" + comboConList.Items[comboConList.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 4: //By Hitech Type
                    csel = "HITECH like '" + comboConList.Items[comboConList.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
            }
            conTable.DefaultView.RowFilter = csel;
            // The grid is expected to show conTable here; an empty result shows a message and
            // removes the filter so all rows come back.
            if (dataGridView1.Rows.Count == 0)
            {
                MessageBox.Show("No data found for this selection!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                conTable.DefaultView.RowFilter = "";
            }
        }

        /// <summary>
        /// Builds the same filter as comboConList_SelectionChangeCommitted and resets the filter in
        /// the same way when the grid shows no rows.
        /// </summary>
        private void comboConList_SelectionChangeCommitted_1(object sender, EventArgs e)
        {
            string csel = "";
            switch (comboConcord.SelectedIndex)
            {
                case 1: //By End Use
                    csel = "END_USE like '" + comboConList.Items[comboConList.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 2: //By XXXXXXSITC
                    csel = "SITC like '" + comboConList.Items[comboConList.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 3: //By XXXXXXNAICS
                    csel = "NAICS like '" + comboConList.Items[comboConList.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                case 4: //By Hitech Type
                    csel = "HITECH like '" + comboConList.Items[comboConList.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
            }
            conTable.DefaultView.RowFilter = csel;
            if (dataGridView1.Rows.Count == 0)
            {
                MessageBox.Show("No data found for this selection!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                conTable.DefaultView.RowFilter = "";
            }
        }
        #endregion

        #region "SAVE RECORD"
        /// <summary>
        /// Summary mode saves the filtered summary rows, and every other mode goes to the detail
        /// save; both pass "COMM" as the mode.
        /// </summary>
        private void fCallSaveRecord(string lComm)
        {
            if (lblSelectedFile.Text == "Summary File")
                fSaveSummary_Commodity(lComm, "COMM");
            else
                fSaveDetail_Commodity(lComm, "COMM");
        }

        /// <summary>
        /// Asks for a file name, then writes the summary rows for codes starting with pComm.
        /// FilterIndex 1 (*.csv) writes a quoted CSV. Index 2 or 3 writes a header line of field
        /// names with their decimal counts, followed by fixed-layout rows. com_struct row i
        /// describes grid column i: [i,0] name, [i,2] size text, [i,3] type. The first comfld
        /// columns must follow that order.
        /// </summary>
        private void fSaveSummary_Commodity(string pComm, string pCommOrArea)
        {
            string filenamepath = "";
            sdlgFile.FileName = "";
            sdlgFile.AddExtension = true;
            sdlgFile.DefaultExt = "csv";
            sdlgFile.Filter = "Excel files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*";
            if (sdlgFile.ShowDialog() == DialogResult.OK)
            {
                filenamepath = sdlgFile.FileName;
                StreamWriter sr = null;
                try
                {
                    sr = File.CreateText(filenamepath);
                    // The filter is set only after CreateText succeeds. The rows written come from
                    // the grid, so this relies on the grid being bound to cTable.
                    cTable.DefaultView.RowFilter = "COMMODITY like '" + pComm + "%'";
                    //last index is the type and total line lengt
                    if (sdlgFile.FilterIndex == 1)
                    {
                        for (int i = 0; i < comfld; i++)
                        {
                            // Each header name is quoted and followed by a comma, including the
                            // last one, and the header ends with a single line break.
                            sr.Write(@"""" + com_struct[i, 0].ToString() + @""",");
                        }
                        sr.Write(Environment.NewLine);  //As this is csv have only one line line
                        for (int i = 0; i < dataGridView1.RowCount; i++)
                        {
                            txtDocument.Text = "";
                            for (int j = 0; j < comfld; j++)
                            {
                                // Character fields are quoted: COMMODITY in single quotes and
                                // other text in double quotes. Numeric fields are written bare,
                                // each followed by a comma.
                                if (com_struct[j, 3] == "C")
                                {   //if type is character or string
                                    if (dataGridView1.Columns[j].Name.ToString() == "COMMODITY")
                                    {
                                        sr.Write("'" + dataGridView1.Rows[i].Cells[j].Value.ToString() + "',");
                                    }
                                    else sr.Write(@"""" + dataGridView1.Rows[i].Cells[j].Value.ToString() + @""",");
                                }
                                else
                                {
                                    sr.Write(dataGridView1.Rows[i].Cells[j].Value.ToString() + ",");
                                }
                            }
                            sr.Write(Environment.NewLine);
                        }
                    }
                    else
                    {
                        //Saving txt File
                        for (int i = 0; i < comfld; i++)
                        {
                            // decipos is the text after the first comma of the size entry.
                            // Example: "12,2" gives "2", so the header becomes "NAME(2)". An entry
                            // without a comma gives IndexOf -1, so the whole entry is used.
                            string decipos = com_struct[i, 2].Substring(com_struct[i, 2].IndexOf(",") + 1);
                            sr.Write(@"""" + com_struct[i, 0].ToString() + "(" + decipos + ")" + @""",");
                        }
                        sr.Write(Environment.NewLine);

                        //Save File       
                        for (int i = 0; i < dataGridView1.RowCount; i++)
                        {
                            txtDocument.Text = "";
                            for (int j = 0; j < comfld; j++)
                            {
                                if (dataGridView1.Columns[j].Name.ToString() == "COMM_DESC")
                                {
                                    // COMM_DESC is padded with spaces and cut to exactly 50
                                    // characters. Every other value is written as-is, with no
                                    // separator between fields.
                                    string tempstr = (dataGridView1.Rows[i].Cells[j].Value.ToString() + "                                                                                      ");
                                    tempstr = tempstr.Substring(0, 50);
                                    sr.Write(tempstr);
                                }
                                else sr.Write(dataGridView1.Rows[i].Cells[j].Value.ToString());
                            }
                            sr.Write(Environment.NewLine);
                        }
                    }
                    sr.Flush();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("File could not be created or written to." + Environment.NewLine +
                        "Please verify that the filename is correct, and that "
                        + "you have write permissions for the desired directory." + Environment.NewLine + Environment.NewLine +
                        "Exception: " + ex.Message);
                }
                finally
                {
                    // The filter is removed only when the writer was created, which is also the
                    // only case in which it was set.
                    if (sr != null)
                    {
                        sr.Close();
                        cTable.DefaultView.RowFilter = "";
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a file name and hands the open writer to fdetail_Commodity together with the
        /// code, the chosen FilterIndex (1 CSV, 2 text, 3 all files) and pCommOrArea. That method
        /// decides the layout. The writer is flushed after it returns and closed in finally even
        /// when it throws.
        /// </summary>
        private void fSaveDetail_Commodity(string pComm, string pCommOrArea)
        {
            string filenamepath = "";
            sdlgFile.FileName = "";
            sdlgFile.AddExtension = true;
            sdlgFile.DefaultExt = "csv";
            sdlgFile.Filter = "Excel files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*";
            //This will be based on the combo value
            if (sdlgFile.ShowDialog() == DialogResult.OK)
            {
                filenamepath = sdlgFile.FileName;
                StreamWriter sr = null;
                try
                {
                    sr = File.CreateText(filenamepath);
                    fdetail_Commodity(sr, pComm, sdlgFile.FilterIndex, pCommOrArea);
                    sr.Flush();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("File could not be created or written to." + Environment.NewLine +
                        "Please verify that the filename is correct, and that "
                        + "you have write permissions for the desired directory." + Environment.NewLine + Environment.NewLine +
                        "Exception: " + ex.Message);
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
            }
        }
        #endregion
    }
}
