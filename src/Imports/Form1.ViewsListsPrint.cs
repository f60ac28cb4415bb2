/*
 * The handlers that Form1.cs wires and the helpers they need: the menu and control state of each
 * view (fToolboxSetup), downloads of a commodity group or of an area's detail records, printing,
 * the country, district and concordance lists, and the choice of an area for the detail view.
 */
namespace Imports
{
    using CodeBase;
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Shows the menus and controls of a view: "Summary" and "Detail" are the browse lists,
        /// "Display" a record page. Callers set the combo boxes that depend on their own state.
        /// </summary>
        private void fToolboxSetup(string pView)
        {
            // For "Summary" and "Detail" (the browse lists), list is true and the grid and list
            // menus show; for "Display" the record page's return button, return and print menus
            // show instead. Any other string is treated as a list view that is neither summary nor
            // detail.
            bool list = pView != "Display";
            this.menuRetBrowse.Visible = !list;
            this.menuPrint.Visible = !list;
            this.menuSaveAs.Visible = true;
            this.menuDisplayRec.Visible = list;
            this.menuDetailFile.Visible = pView == "Summary";
            this.menuSaveCommodity.Visible = list;
            this.dataGridView1.Visible = list;
            this.btnReturn.Visible = !list;
            // The concordance combo and total label are always hidden here;
            // menuOpenConcordance_Click shows and fills the combo itself.
            this.comboConList.Visible = false;
            this.lblTotal.Visible = false;
            // The total button only appears in the detail view and only when dTable has rows, so
            // an empty detail result offers no total.
            this.btnTotal.Visible = pView == "Detail" && this.dTable.Rows.Count > 0;
            if (list)
            {
                this.webBrowser1.Visible = false;
                this.comboCTYDIST.Visible = false;
                this.menuSearch.Visible = true;
                this.menuReport.Visible = true;
                this.menuSummaryFile.Visible = pView == "Detail";
                this.textBoxSearch.Visible = pView == "Summary";
                this.comboConcord.Visible = pView == "Summary";
                this.btnResetSearch.Visible = false;
                this.comboChoice.Visible = pView == "Detail";
                this.lblCategory.Visible = pView == "Detail";
                // Area controls show only when comboChoice is past index 0, which
                // comboChoice_SelectionChangeCommitted treats as the commodity choice; indexes 1
                // and up pick an area.
                this.lblArea.Visible = pView == "Detail" && this.comboChoice.SelectedIndex > 0;
                this.btnSelectArea.Visible = this.lblArea.Visible;
            }
            // The summary view resets the search box prompt and leaves comboCommodity as the only
            // commodity picker, hiding combo10 and comboArea.
            if (pView == "Summary")
            {
                this.lblSelectedFile.Text = "Summary File";
                this.fAddSelSearch("Summary");
                this.textBoxSearch.Text = "Enter search here.";
                this.comboCommodity.Visible = true;
                this.comboCommodity.Enabled = true;
                this.combo10.Visible = false;
                this.comboArea.Visible = false;
            }
        }

        #region "Download"
        private void menuDownload2Digit_Click(object sender, EventArgs e)
        {
            this.fDownloadCommodity(2);
        }

        private void menuDownload4Digit_Click(object sender, EventArgs e)
        {
            this.fDownloadCommodity(4);
        }

        private void menuDownload6Digit_Click(object sender, EventArgs e)
        {
            this.fDownloadCommodity(6);
        }

        private void menuDownload10Digit_Click(object sender, EventArgs e)
        {
            this.fDownloadCommodity(10);
        }

        /// <summary>
        /// Saves the group of the selected commodity, its code cut to pDigits.
        /// </summary>
        private void fDownloadCommodity(int pDigits)
        {
            // Needs a current row and a COMMODITY value at least pDigits long, or Substring
            // throws; for example, 1234567890 cut to 4 digits saves group 1234.
            this.fCallSaveRecord(this.dataGridView1.Rows[this.dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Substring(0, pDigits));
        }

        private void menuDownloadArea_Click(object sender, EventArgs e)
        {
            // Countries come first and districts after, each as "NAME (CODE)", so Form4 shows one
            // combined list.
            ArrayList aArea = this.fAreaList(this.arrCodeCountry, this.arrDescCountry);
            aArea.AddRange(this.fAreaList(this.arrCodeDistrict, this.arrDescDistrict));
            // Cleared before the dialog so that only a choice made in this dialog leads to a save.
            this.m_AreaSelected = "";
            this.frmDwnLoad = new Form4(aArea);
            this.frmDwnLoad.ShowDialog(this);
            this.frmDwnLoad.Dispose();
            if (this.m_AreaSelected.Length > 0)
            {
                // The code is taken from after the last "(" so that parentheses inside a name do
                // not matter; "X (1220)" gives "1220)", and the next line drops the closing ")".
                string code = this.m_AreaSelected.Substring(this.m_AreaSelected.LastIndexOf("(") + 1);
                this.fSaveDetail_Commodity(code.Substring(0, code.Length - 1), "AREA");
            }
        }

        /// <summary>
        /// The areas as comboArea shows them: "NAME (CODE)".
        /// </summary>
        private ArrayList fAreaList(ArrayList pCodes, ArrayList pNames)
        {
            ArrayList aArea = new ArrayList();
            // Codes and names are paired by index, so pNames must have at least as many items as
            // pCodes.
            for (int i = 0; i < pCodes.Count; i++)
                aArea.Add(pNames[i].ToString() + " (" + pCodes[i].ToString() + ")");
            return aArea;
        }

        /// <summary>
        /// Writes the detail records of a commodity group ("COMM") or of a country (4-digit code)
        /// or district (2-digit code), found through the index of IMP_DETL and read from
        /// IMP_DETL.TXT, as CSV (filter 1) or TXT, in the layout of fSaveSummary_Commodity.
        /// </summary>
        private void fdetail_Commodity(StreamWriter sr, string pCode, int pFilterIndex, string pCommOrArea)
        {
            string tagName = "COMMODITY", fieldName = "COMMODITY";
            if (pCommOrArea != "COMM")
            {
                // The length of the code picks the index tag and the field to match: 4 characters
                // means a country, and any other length is handled as a district.
                tagName = pCode.Length == 4 ? "CTYCOMM" : "DISTCOMM";
                fieldName = pCode.Length == 4 ? "CTY_CODE" : "DIST_ENTRY";
            }
            ArrayList aRecords = new ArrayList();
            Code4 d_code = new Code4();
            // With autoOpen off, opening the data file does not open its index, so the Index4 on
            // the next lines opens it before the tag is selected.
            d_code.autoOpen = 0;
            string fileName = mycdrom.Driveletter + "REF\\" + "IMP_DETL";
            Data4 db1 = new Data4(d_code, fileName);
            Index4 ind = new Index4(db1, fileName);
            db1.select(new Tag4(db1, tagName));
            // The loop continues while the seek or skip returns 0 and the record's field still
            // starts with pCode. Matching records sit together in tag order, so the first record
            // that does not match ends the scan.
            int res = db1.seek(pCode);
            while (res == 0 && new Field4(db1, fieldName).str().StartsWith(pCode))
            {
                // Stores the byte offset of the record in IMP_DETL.TXT: record numbers start at 1,
                // so record 3 starts at 2 × 690 = 1380.
                aRecords.Add((db1.recNo() - 1) * 690);
                res = db1.skip();
            }
            // The offsets are gathered first and the database is closed before the text file is
            // read, so only one of the two files is open at a time.
            db1.close();

            // Header row: CSV gets quoted field names only; TXT gets each name with its width,
            // such as "COMMODITY(10)".
            for (int j = 0; j < detlfld; j++)
            {
                if (pFilterIndex == 1)
                    sr.Write(@"""" + detl_struct[j, 0] + @""",");
                else
                    sr.Write(@"""" + detl_struct[j, 0] + "(" + detl_struct[j, 1] + ")" + @""",");
            }
            sr.Write(Environment.NewLine);
            FileStream fsDetail = new FileInfo(mycdrom.Driveletter + "IMP_DETL.TXT").OpenRead();
            byte[] data1 = new byte[689];
            foreach (object record in aRecords)
            {
                fsDetail.Position = Convert.ToInt64(record);
                fsDetail.Read(data1, 0, data1.Length);
                string inpLine = System.Text.Encoding.Default.GetString(data1);
                int offset = 0;
                // Fields are cut one after another by the widths in detl_struct, so offset moves
                // forward by each width; with widths 10 and 4, the second field starts at
                // character 10.
                for (int j = 0; j < detlfld; j++)
                {
                    int st_length = Convert.ToInt32(detl_struct[j, 1]);
                    string value = inpLine.Substring(offset, st_length);
                    offset = offset + st_length;
                    // TXT writes the fixed-width values with no separators. In CSV, COMMODITY is
                    // wrapped in single quotes, fields of type "C" in double quotes, and all
                    // others are written bare, each followed by a comma.
                    if (pFilterIndex != 1)
                        sr.Write(value);
                    else if (detl_struct[j, 0] == "COMMODITY")
                        sr.Write("'" + value + "',");
                    else if (detl_struct[j, 3] == "C")
                        sr.Write(@"""" + value + @""",");
                    else
                        sr.Write(value + ",");
                }
                sr.Write(Environment.NewLine);
            }
            fsDetail.Close();
        }
        #endregion

        /// <summary>
        /// Prints the report or record page shown: its text goes to txtDocument, which
        /// pdoc_PrintPage pages on the printer chosen.
        /// </summary>
        private void menuPrint_Click(object sender, EventArgs e)
        {
            // The "Rpt" or "Disp" choice depends only on whether the label starts with "Report".
            this.OptPrt = this.lblSelectedFile.Text.StartsWith("Report") ? "Rpt" : "Disp";
            string page = this.fShownPage();
            // Tags that end a line become newlines before all other tags are stripped; in the
            // other order no line breaks would be left.
            page = Regex.Replace(page, "<br>|</tr>|</center>|</caption>|</table>", Environment.NewLine, RegexOptions.IgnoreCase);
            // Every other tag becomes a space, and then runs of spaces and tabs shrink to one
            // space, so "<td>a</td><td>b</td>" becomes " a b ". Newlines are not in that character
            // class, so they stay.
            this.txtDocument.Text = Regex.Replace(Regex.Replace(page, "<[^>]*>", " "), "[ \t]+", " ");
            PrintDialog dlgPrint = new PrintDialog();
            dlgPrint.Document = this.pdoc;
            if (dlgPrint.ShowDialog(this) == DialogResult.OK)
                this.pdoc.Print();
            dlgPrint.Dispose();
        }

        /// <summary>
        /// The HTML of the report or record page shown, from the file that was written for
        /// webBrowser1.
        /// </summary>
        private string fShownPage()
        {
            // FileShare.ReadWrite lets the file be opened for reading even while another stream
            // still has it open for writing.
            using (StreamReader page = new StreamReader(new FileStream(this.fs.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return page.ReadToEnd();
        }

        #region "Country, District and Concordance lists"
        private void menuOpenConcordance_Click(object sender, EventArgs e)
        {
            // The concordance and its code lists are loaded only once; fLoadTable adds columns, so
            // a second load into the same tables would add them again, which a DataTable rejects.
            if (this.conTable.Columns.Count == 0)
            {
                this.fLoadTable(this.conTable, "IMP_CONC");
                this.fLoadCodeList(this.enduseTable, "ENDUSE", this.aEnduse, this.aEndDesc);
                this.fLoadCodeList(this.sitcTable, "SITC", this.aSit, this.aSitDesc);
                this.fLoadCodeList(this.naicsTable, "NAICS", this.aNaic, this.aNaicDesc);
                this.fLoadCodeList(this.hitechTable, "HITECH", this.aHitech, this.aHiDesc);
            }
            // The combo is refilled after fOpenList, which calls fToolboxSetup and so makes
            // comboConcord visible.
            this.fOpenList(this.conTable, "Concordance File");
            this.comboConcord.Items.Clear();
            this.comboConcord.Items.AddRange(new object[] { "Commodity", "End Use", "SITC", "NAICS", "Hi-Tech" });
            this.comboConcord.SelectedIndex = 0;
        }

        private void menuOpenCountry_Click(object sender, EventArgs e)
        {
            this.fOpenList(this.ctyTable, "Country File");
            this.fAddSelSearch("Country");
        }

        private void menuOpenDistrict_Click(object sender, EventArgs e)
        {
            this.fOpenList(this.distTable, "District File");
            this.fAddSelSearch("District");
        }

        /// <summary>
        /// Starts from the summary layout and then hides the commodity, search and report controls,
        /// which do not apply to these lists. Record display is offered for countries and districts
        /// but not for the concordance.
        /// </summary>
        private void fOpenList(DataTable pTable, string pFile)
        {
            this.fToolboxSetup("Summary");
            // Set after fToolboxSetup, which would otherwise overwrite the label with "Summary
            // File".
            this.lblSelectedFile.Text = pFile;
            // Clears any filter left from an earlier search so that every row of the list shows.
            pTable.DefaultView.RowFilter = "";
            this.dataGridView1.DataSource = pTable;
            this.comboCommodity.Visible = false;
            this.menuSaveCommodity.Visible = false;
            this.menuDetailFile.Visible = false;
            this.menuSummaryFile.Visible = true;
            this.menuReport.Visible = false;
            this.menuSearch.Visible = false;
            this.menuDisplayRec.Visible = pTable != this.conTable;
        }

        /// <summary>
        /// Loads a text file of the disc into pTable, its columns laid out by REF\pName.STR.
        /// </summary>
        private void fLoadTable(DataTable pTable, string pName)
        {
            string[,] aStruct = this.fLoadArrays(File.OpenText(this.mycdrom.Driveletter + "REF\\" + pName + ".STR"));
            // mfld is read only after fLoadArrays has run, as the number of fields to take from
            // aStruct.
            int nfld = this.mfld;
            for (int i = 0; i < nfld; i++)
                pTable.Columns.Add(new DataColumn(aStruct[i, 0], typeof(string)));
            StreamReader myStreamReader = File.OpenText(this.mycdrom.Driveletter + pName + ".TXT");
            // The first line of the file is read here and passed to fLoadData separately from the
            // reader.
            this.fLoadData(pTable, myStreamReader, myStreamReader.ReadLine(), aStruct, nfld);
            myStreamReader.Close();
        }

        /// <summary>
        /// Loads a list of codes and descriptions: pCodes gets each code, pDesc the code padded to
        /// 10 and then its description.
        /// </summary>
        private void fLoadCodeList(DataTable pTable, string pName, ArrayList pCodes, ArrayList pDesc)
        {
            this.fLoadTable(pTable, pName);
            foreach (DataRow row in pTable.Rows)
            {
                pCodes.Add(row[0].ToString().Trim());
                // The code is padded to 10 characters, so "123" and "Desc" give "123       Desc".
                // Codes longer than 10 characters are kept whole, without padding.
                pDesc.Add(row[0].ToString().Trim().PadRight(10) + row[1].ToString().Trim());
            }
        }
        #endregion

        #region "Detail by country or district"
        private void comboChoice_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool area = this.comboChoice.SelectedIndex > 0;
            if (area)
            {
                this.comboArea.Items.Clear();
                // Index 1 lists countries; any higher index lists districts.
                if (this.comboChoice.SelectedIndex == 1)
                    this.comboArea.Items.AddRange(this.fAreaList(this.arrCodeCountry, this.arrDescCountry).ToArray());
                else
                    this.comboArea.Items.AddRange(this.fAreaList(this.arrCodeDistrict, this.arrDescDistrict).ToArray());
                // The first area is preselected, so Go always has an area unless the list is
                // empty.
                this.comboArea.SelectedIndex = 0;
            }
            this.comboArea.Visible = area;
            this.lblArea.Visible = area;
            this.btnSelectArea.Visible = area;
            // With no area chosen, combo10 is used for commodity selection instead of comboArea.
            this.combo10.Visible = !area;
            this.combo10.Enabled = !area;
            this.comboCommodity.Visible = false;
        }

        /// <summary>
        /// Go: lists the commodities of the chosen area in comboCommodity, sorted as menuSearch_Click
        /// expects; picking one shows its detail records there.
        /// </summary>
        private void btnSelectArea_Click(object sender, EventArgs e)
        {
            if (this.comboArea.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a country or a district!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            this.ShowStatusIndicators("Loading commodities. Please stand by...");
            // Sorted because, as the summary notes, menuSearch_Click expects comboCommodity's list
            // in this order.
            this.aUcommodity = this.fGetUniqueComm();
            this.aUcommodity.Sort();
            this.HideStatusIndicators();
            // With no commodities found, the controls stay as they were.
            if (this.aUcommodity.Count == 0)
                return;
            // The binding is removed first, because a ComboBox does not allow Items.Clear while a
            // DataSource is set.
            this.comboCommodity.DataSource = null;
            this.comboCommodity.Items.Clear();
            this.comboCommodity.DataSource = this.aUcommodity;
            this.comboCommodity.Visible = true;
            this.comboCommodity.Enabled = true;
            this.combo10.Visible = false;
            this.comboCommodity.Focus();
        }
        #endregion

        private void btnReturn_Click(object sender, EventArgs e)
        {
            this.fbtnReturn_menuReturn();
        }

        /// <summary>
        /// Enter picks the item that the typed text starts with, as in combo10_PreviewKeyDown.
        /// </summary>
        private void comboCommodity_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // FindString returns the first item that starts with the typed text, ignoring
                // case, or -1 if none does; typing "12" selects the first code beginning with 12.
                int val = this.comboCommodity.FindString(this.comboCommodity.Text);
                if (val > -1)
                {
                    this.comboCommodity.SelectedIndex = val;
                    // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
                    // the handler is called directly to show the records.
                    this.comboCommodity_SelectionChangeCommitted(sender, e);
                }
                else
                {
                    MessageBox.Show("No match found!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.comboCommodity.SelectedIndex = 0;
                }
                this.comboCommodity.Focus();
            }
        }

        /// <summary>
        /// Enter displays the current record, as a double-click does.
        /// </summary>
        private void dataGridView1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // CurrentRow is null when the grid has no rows, so Enter then does nothing.
            if (e.KeyCode == Keys.Return && this.dataGridView1.CurrentRow != null)
                this.fPrepareDetailRec();
        }

        private void btnTotal_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void comboChoice_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        private void dataGridView1_TabIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
