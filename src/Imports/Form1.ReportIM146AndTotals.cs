/*
 * Builds Report IM146 and the totals pages, and switches the form between its summary, detail and
 * report modes. The report walks every comboArea entry as a country code, writes that country's
 * dTable rows with per-country subtotals, adds a grand total, and loads the HTML into webBrowser1
 * through a temporary file. Selection handlers read the mode from the text of lblSelectedFile and
 * route to fDetail, to a report, or to a LIKE filter on cTable. fDetail binds dTable, reorders the
 * grid columns through fGridViewColumn, and may resync combo10. fDispTotal asks fCalTotal for a
 * DataRow that sums the numeric grid columns, then hands it to DisplayRecord. These steps share
 * state through form fields such as Unit1, Unit2, Norec, detailOn and fs.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Imports
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The report rows come from dTable as it currently stands, so the caller must load the
        /// commodity's detail data first; fcomboCommoditySelectChange calls fDetail before this
        /// method for that reason.
        /// </summary>
        private void fCallReportIM146()
        {
            //   called by 'Report IM146' on the File Menu.
            long TotRecMo = 0, TotQty1Mo = 0, TotQty2Mo = 0, TotValMo = 0, TotRecYr = 0;
            // The Tot values are grand totals over every country and live for the whole report.
            // The CT values below are per-country subtotals, reset at the start of each comboArea
            // entry.
            long TotQty1Yr = 0, TotQty2Yr = 0, TotValYr = 0, TotDutMo = 0, TotDutYr = 0;
            comboArea.Visible = false;
            ShowStatusIndicators("Creating Report. Please stand by.");
            long CTRecMo = 0, CTQty1Mo = 0, CTQty2Mo = 0, CTValMo = 0;
            string ctyName = "";
            string dstName, Row;
            string qty1Mo, qty2Mo, valMo, dutMo, qty1Yr, qty2Yr, valYr, dutYr;
            long CTRecYr = 0, CTQty1Yr = 0, CTQty2Yr = 0, CTValYr = 0, CTDutMo = 0, CTDutYr = 0;
            string rate;
            string tempFile = "";
            string FirstRow = "";
            tempFile = Path.GetTempFileName();
            FileInfo FI = new FileInfo(tempFile);
            // The file is marked temporary and written from its start, the same way the record
            // page is built.
            FI.Attributes = FileAttributes.Temporary;
            StreamWriter swriter = File.AppendText(tempFile);
            lblCountry.Text = "";
            lblDistrict.Text = "";
            webBrowser1.Refresh();

            //  add meaure headers to report - relies on method fgetUnit(unit)
            string HeaderLabel = "";
            // This first header uses the Unit1 and Unit2 fields, each passed through fgetUnit. In
            // report mode it is replaced by units read from cTable for the chosen commodity.
            if (Unit2.Trim() != "")
                HeaderLabel = "Unit1 - " + fgetUnit(Unit1) + " and Unit2 - " + fgetUnit(Unit2);
            else
                HeaderLabel = "Unit1 - " + fgetUnit(Unit1);

            // Substring(0,6) needs the label to be at least six characters long. In report mode
            // the commodity comes from combo10, and the first ten characters of that item are its
            // code.
            if (lblSelectedFile.Text.ToString().Substring(0, 6) == "Report")
            {
                //-- list report args to the Summary Commodity label
                lblSummCom.Text = combo10.Items[combo10.SelectedIndex].ToString();
                DataRow[] row = cTable.Select("COMMODITY='" + lblSummCom.Text.Substring(0, 10) + "'");
                string u1 = row[0]["UNIT_QY1"].ToString();
                string u2 = row[0]["UNIT_QY2"].ToString();
                if (u2.Trim() != "")
                    HeaderLabel = "Unit1 - " + fgetUnit(u1) + " and Unit2 - " + fgetUnit(u2);
                else
                    HeaderLabel = "Unit1 - " + fgetUnit(u1);
            }
            else
            {
                // Outside report mode the commodity comes from the current grid row, and its
                // description from cTable is appended after three spaces.
                DataRow[] row = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                //-- list report args to the Summary Commodity label
                lblSummCom.Text = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "   " + row[0]["COMM_DESC"].ToString();
            }
            swriter.WriteLine("<html><head><title></title></head>");
            swriter.WriteLine("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");
            swriter.WriteLine("<center>                         U.S. Imports Of Merchandise  <br></center>");
            swriter.WriteLine("<center> Report IM146</center><br>");
            swriter.WriteLine("<font size='2'>" + lblSummCom.Text.ToString() + "<br>" + HeaderLabel + "<br></font>");
            //  Query each area.
            swriter.WriteLine("<table length=100% width=100% border=1>");

            // The month heading is the form title from character index 23 onward, trimmed.
            swriter.WriteLine("<tr><td></td><td></td><td></td><th id='M' align='center' colspan=4>" + this.Text.Substring(23).Trim() + "</th><th id='Y' align='center' colspan=4>Cumulative - Year To Date</th><td></td></tr>");
            swriter.WriteLine("<tr align='right'><th id='C'>Country</th><th>CSC</th><th>District</th><th id='M2'>Quantity 1</th><th id='M3'>Quantity 2</th><th id='M4'>Custom Value</th><th id='M5'>Calculated Duty</th><th id='Y2'>Quantity 1</th><th id='Y3'>Quantity 2</th><th id='Y4'>Custom Value</th><th id='Y5'>Calculated Duty</th><th id='R'>Rp</th></tr>");

            // Each comboArea item's trimmed text is used as a CTY_CODE. An item with no matching
            // rows in dTable writes nothing and adds nothing to the totals.
            for (int ai = 0; ai < comboArea.Items.Count; ai++)
            {
                int recCount = 0;
                CTRecMo = 0; CTQty1Mo = 0; CTQty2Mo = 0; CTValMo = 0;
                CTRecYr = 0; CTQty1Yr = 0; CTQty2Yr = 0; CTValYr = 0; CTDutMo = 0; CTDutYr = 0;
                string select1 = "CTY_CODE = '" + comboArea.Items[ai].ToString().Trim() + "'";
                Row = "";
                DataRow[] foundRows = dTable.Select(select1);
                if (foundRows.Length > 0)
                {
                    ctyName = foundRows[0]["CTY_NAME"].ToString();
                    // The rowspan on the country cell must also cover the subtotal row, so n rows
                    // give n + 1; for example, 3 district rows give rowspan 4. A single row leaves
                    // recCount at 0 and writes no subtotal.
                    if (foundRows.Length != 1)
                        recCount = foundRows.Length + 1;

                    // This opens a table row but does not close it; the first district row below
                    // (i == 0) adds its cells to it.
                    swriter.WriteLine("<tr align='right'><td rowspan='" + recCount.ToString().Trim() + "' align='left'>" + ctyName + "</td>");
                    // The provision rate of the first row is the one repeated on the subtotal
                    // line.
                    rate = foundRows[0]["RATE_PROV"].ToString();

                    for (int i = 0; i < foundRows.Length; i++)
                    {
                        // Row holds the loop index for the header attributes. After the loop it is
                        // the last index, which is used as the subtotal row id.
                        Row = i.ToString().Trim();
                        // The country and district names are read from the lookup tables, so each
                        // code in dTable needs a matching entry there.
                        DataRow[] foundRows2 = ctyTable.Select("CTY_CODE = '" + foundRows[i]["CTY_CODE"] + "'");
                        DataRow[] foundRows3 = distTable.Select("DIST_ENTRY = '" + foundRows[i]["DIST_ENTRY"] + "'");
                        ctyName = foundRows2[0]["CTY_NAME"].ToString();
                        dstName = foundRows3[0]["DIST_NAME"].ToString();
                        // The trailing spaces only pad the displayed cell text; they are not part
                        // of the sums.
                        qty1Mo = String.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["CON_QY1_MO"])) + "               ";
                        qty2Mo = String.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["CON_QY2_MO"])) + "               ";
                        valMo = String.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["CON_VAL_MO"])) + "                ";
                        dutMo = String.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["CAL_DUT_MO"])) + "             ";
                        qty1Yr = String.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["CON_QY1_YR"])) + "             ";
                        qty2Yr = String.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["CON_QY2_YR"])) + "            ";
                        valYr = String.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["CON_VAL_YR"])) + "            ";
                        dutYr = String.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["CAL_DUT_YR"]));

                        // The subtotals are summed from the raw column values, not from the padded
                        // strings above.
                        CTRecMo += Convert.ToInt64(foundRows[i]["CARDS_MO"]);
                        CTQty1Mo += Convert.ToInt64(foundRows[i]["CON_QY1_MO"]);
                        CTQty2Mo += Convert.ToInt64(foundRows[i]["CON_QY2_MO"]);
                        CTValMo += Convert.ToInt64(foundRows[i]["CON_VAL_MO"]);
                        CTDutMo += Convert.ToInt64(foundRows[i]["CAL_DUT_MO"]);
                        CTRecYr += Convert.ToInt64(foundRows[i]["CARDS_YR"]);
                        CTQty1Yr += Convert.ToInt64(foundRows[i]["CON_QY1_YR"]);
                        CTQty2Yr += Convert.ToInt64(foundRows[i]["CON_QY2_YR"]);
                        CTValYr += Convert.ToInt64(foundRows[i]["CON_VAL_YR"]);
                        CTDutYr += Convert.ToInt64(foundRows[i]["CAL_DUT_YR"]);

                        // Later rows open their own table row. The first row continues the row
                        // that already holds the country cell.
                        if (i > 0)
                        {
                            swriter.WriteLine("<tr align='right'>" +
                                "<td>" + foundRows[i]["CTY_SUBCO"].ToString() + "</td>" +
                                "<td>" + dstName + "</td>" +
                                "<td>" + qty1Mo + "</td>" +
                                "<td>" + qty2Mo + "</td>" +
                                "<td>" + valMo + "</td>" +
                                "<td>" + dutMo + "</td>" +
                                "<td>" + qty1Yr + "</td>" +
                                "<td>" + qty2Yr + "</td>" +
                                "<td>" + valYr + "</td>" +
                                "<td>" + dutYr + "</td>" +
                                "<td header='RP " + Row + "'>" + foundRows[i]["RATE_PROV"].ToString() + "</td></tr>");

                        }
                        else
                        {
                            FirstRow = i.ToString().Trim();
                            swriter.WriteLine("<td>" + foundRows[i]["CTY_SUBCO"].ToString() + "</td>" +
                                 "<td>" + dstName + "</td>" +
                                 "<td header='M M1 " + FirstRow + "'>" + qty1Mo + "</td>" +
                                 "<td header='M M2 " + FirstRow + "'>" + qty2Mo + "</td>" +
                                 "<td header='M M3 " + FirstRow + "'>" + valMo + "</td>" +
                                 "<td header='M M4 " + FirstRow + "'>" + dutMo + "</td>" +
                                 "<td header='Y Y1 " + FirstRow + "'>" + qty1Yr + "</td>" +
                                 "<td header='Y Y2 " + FirstRow + "'>" + qty2Yr + "</td>" +
                                 "<td header='Y Y3 " + FirstRow + "'>" + valYr + "</td>" +
                                 "<td header='Y Y4 " + FirstRow + "'>" + dutYr + "</td>" +
                                 "<td header='RP " + Row + "'>" + foundRows[i]["RATE_PROV"].ToString() + "</td></tr>");
                        }
                    }
                    //Rows grand total
                    TotQty1Mo += CTQty1Mo;
                    // The finished country subtotals are added to the grand totals once per
                    // country that has rows.
                    TotQty1Yr += CTQty1Yr;
                    TotRecMo += CTRecMo;
                    TotRecYr += CTRecYr;
                    TotQty2Mo += CTQty2Mo;
                    TotQty2Yr += CTQty2Yr;
                    TotValMo += CTValMo;
                    TotValYr += CTValYr;
                    TotDutMo += CTDutMo;
                    TotDutYr += CTDutYr;

                    //Subtotal for Row
                    if (foundRows.Length != 1)
                    {
                        swriter.WriteLine("<tr align='right'>");
                        swriter.WriteLine("<td id='" + Row + "' align='left'>SubTotals</td><td></td>" +
                             "<td header='M2 " + Row + "'>" + String.Format("{0:###,###,###,###,##0}", CTQty1Mo) + "</td>" +
                             "<td header='M3 " + Row + "'>" + String.Format("{0:###,###,###,###,##0}", CTQty2Mo) + "</td>" +
                             "<td header='M4 " + Row + "'>" + String.Format("{0:###,###,###,###,##0}", CTValMo) + "</td>" +
                             "<td header='M5 " + Row + "'>" + String.Format("{0:###,###,###,###,##0}", CTDutMo) + "</td>" +
                             "<td header='Y2 " + Row + "'>" + String.Format("{0:###,###,###,###,##0}", CTQty1Yr) + "</td>" +
                             "<td header='Y3 " + Row + "'>" + String.Format("{0:###,###,###,###,##0}", CTQty2Yr) + "</td>" +
                             "<td header='Y4 " + Row + "'>" + String.Format("{0:###,###,###,###,##0}", CTValYr) + "</td>" +
                             "<td header='Y5 " + Row + "'>" + String.Format("{0:###,###,###,###,##0}", CTDutYr) + "</td>" +
                             "<td header='RP " + Row + "'>" + rate + "</td>");

                        swriter.WriteLine("</tr><tr>");
                    }
                    else
                    {
                        swriter.WriteLine("<tr>");
                    }
                    swriter.WriteLine("</tr>");

                }
            }
            // The grand total row follows every country and has no provision-rate cell.
            swriter.WriteLine("<tr align='right'>");
            swriter.WriteLine("<th id='CT'>Totals</th><td></td><td></td>" +
                "<td header='CT M1'>" + String.Format("{0:###,###,###,###,##0}", TotQty1Mo) + "</td>" +
                "<td header='CT M2'>" + String.Format("{0:###,###,###,###,##0}", TotQty2Mo) + "</td>" +
                "<td header='CT M3'>" + String.Format("{0:###,###,###,###,##0}", TotValMo) + "</td>" +
                "<td header='CT M4'>" + String.Format("{0:###,###,###,###,##0}", TotDutMo) + "</td>" +
                "<td header='CT Y1'>" + String.Format("{0:###,###,###,###,##0}", TotQty1Yr) + "</td>" +
                "<td header='CT Y2'>" + String.Format("{0:###,###,###,###,##0}", TotQty2Yr) + "</td>" +
                "<td header='CT Y3'>" + String.Format("{0:###,###,###,###,##0}", TotValYr) + "</td>" +
                "<td header='CT Y4'>" + String.Format("{0:###,###,###,###,##0}", TotDutYr) + "</td>");

            swriter.WriteLine("</tr>");
            swriter.WriteLine("</table>");
            swriter.WriteLine("</body></html>");
            swriter.Flush();
            swriter.Close();
            webBrowser1.Visible = true;
            // Setting the label puts the form in report mode. Later commodity changes then match
            // the "Report IM146" text in fcomboCommoditySelectChange and rebuild this report.
            lblSelectedFile.Text = "Report IM146";

            fs = null;
            // fs now points to a stream over the new report file, which becomes the browser's
            // document.
            fs = new FileStream(tempFile, FileMode.Open);
            webBrowser1.DocumentStream = fs;
            HideStatusIndicators();
            dataGridView1.Visible = false;
            webBrowser1.Visible = true;
            btnReturn.Visible = true;
            detailOn = "COMMODITY";
        }
        //method is used during the initial query as well as a radio-button change event as it contains all the needed logic for various data panel calls.
        private void fcomboCommodityDetailFile(string strdidSearch, string pComm)
        {
            // With "NO", the pComm argument is replaced by the current selection. That is the
            // first ten characters of the comboCommodity item, trimmed, when that combo is
            // visible, or else the whole trimmed combo10 item.
            if (strdidSearch == "NO")
            {
                if (comboCommodity.Visible)
                    pComm = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim();
                else
                    pComm = combo10.Items[combo10.SelectedIndex].ToString().Trim();
            }

            fDetail(pComm.Trim(), strdidSearch);
            // A hidden grid means the totals page is showing. When Norec is "YES" that page is
            // rebuilt for the new selection; otherwise only the Total button is hidden.
            if (!dataGridView1.Visible && Norec == "YES")
            {
                fDispTotal(strdidSearch);
                btnTotal.Visible = false;
            }
            else if (!dataGridView1.Visible && Norec != "YES")
                btnTotal.Visible = false;
        }
        /// <summary>
        /// comboChoice picks the kind of detail to load: 0 for commodity, 1 for country of origin,
        /// 2 for district. Every branch ends with dTable bound to the grid and the columns
        /// reordered.
        /// </summary>
        private void fDetail(string pComm, string strdidSearch)
        {
            int cCount = 0;
            txtDocument.Visible = false;
            if (comboChoice.SelectedIndex == 0) //Commodity
            {
                // combo10 is resynced only when it is hidden and the grid is showing, so the
                // commodity list stays aligned with pComm.
                if (!combo10.Visible && dataGridView1.Visible)
                {
                    // Item 0 is moved to item 1, because item 0 is not treated as a commodity;
                    // fDetailBtnClick and fDispTotal both reject it.
                    if (comboCommodity.SelectedIndex == 0)
                        comboCommodity.SelectedIndex = 1;
                    int cTemp = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim().Length;
                    // A code shorter than ten digits refills combo10 from aCommodity, which is the
                    // list that IndexOf searches next.
                    if (cTemp < 10)
                    {
                        combo10.Items.Clear();
                        for (int i = 0; i < aCommodity.Count; i++)
                            combo10.Items.Add(aCommodity[i].ToString().Trim());
                    }
                    // If pComm is not in aCommodity, IndexOf returns -1 and the combo10 selection
                    // is cleared.
                    cCount = aCommodity.IndexOf(pComm);
                    combo10.SelectedIndex = cCount;
                }
                fdetail_summary(pComm);
                dTable.DefaultView.RowFilter = "";
                detailOn = "COMMODITY";
            }
            else if (comboChoice.SelectedIndex == 1)   //Area - Country of Origin
            {
                if (comboArea.SelectedIndex > -1)
                {
                    dTable.DefaultView.RowFilter = "";
                    string ccode = comboArea.Items[comboArea.SelectedIndex].ToString();
                    // Country items end in " (code)" with a four-character code. For "NAME
                    // (1234)", Substring(Length - 5, 4) gives "1234".
                    ccode = ccode.Substring(ccode.Length - 5, 4);
                    fdetail_country(ccode, strdidSearch);
                    menuReport.Visible = false;
                    btnTotal.Visible = true;
                    menuReport.Visible = false;
                }
            }
            else if (comboChoice.SelectedIndex == 2)   //Area - District
            {
                if (comboArea.SelectedIndex > -1)
                {
                    dTable.DefaultView.RowFilter = "";
                    string dcode = comboArea.Items[comboArea.SelectedIndex].ToString();
                    // District items end in a two-character code in parentheses. For "NAME (12)",
                    // Substring(Length - 3, 2) gives "12".
                    dcode = dcode.Substring(dcode.Length - 3, 2);
                    fdetail_district(dcode, strdidSearch);
                    menuReport.Visible = false;
                    btnTotal.Visible = true;
                    // The padded label keeps the 11-character "Detail File" prefix test working.
                    lblSelectedFile.Text = "Detail File      ";
                }
            }
            menuSaveAs.Visible = false;
            menuSaveCommodity.Visible = true;
            // The grid is bound before fGridViewColumn runs, because that method indexes the bound
            // grid columns.
            dataGridView1.DataSource = dTable;
            fGridViewColumn();
        }
        /// <summary>
        /// Every column shares a single style object that aligns cells to the bottom right. The
        /// display order then follows detl_struct, with extra columns numbered from detlfld upward
        /// placed next to the code columns.
        /// </summary>
        private void fGridViewColumn()
        {
            int pos = -1;

            DataGridViewCellStyle style = new DataGridViewCellStyle();

            style.Alignment = DataGridViewContentAlignment.BottomRight;
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                col.DefaultCellStyle = style;

            }

            // Reordering runs only when dTable has rows. The grid then needs at least detlfld + 5
            // columns, because column indexes up to detlfld + 4 are used.
            if (dTable.Rows.Count > 0)
            {
                for (int i = 0; i < detlfld; i++)
                {
                    pos++;
                    // After CTY_CODE comes column detlfld, and after DIST_ENTRY comes column
                    // detlfld + 1. COMMODITY is not moved itself; the next three positions go to
                    // columns detlfld + 2 to detlfld + 4. For example, with COMMODITY at pos 2,
                    // those columns take positions 3, 4 and 5.
                    if (dataGridView1.Columns[i].Name.ToString() == "CTY_CODE")
                    {
                        dataGridView1.Columns[detl_struct[i, 0].ToString()].DisplayIndex = pos;
                        pos++;
                        dataGridView1.Columns[detlfld].DisplayIndex = pos;
                    }
                    else if (dataGridView1.Columns[i].Name.ToString() == "DIST_ENTRY")
                    {
                        dataGridView1.Columns[detl_struct[i, 0].ToString()].DisplayIndex = pos;
                        pos++;
                        dataGridView1.Columns[detlfld + 1].DisplayIndex = pos;
                    }
                    else if (dataGridView1.Columns[i].Name.ToString() == "COMMODITY")
                    {
                        pos++;
                        dataGridView1.Columns[detlfld + 2].DisplayIndex = pos;
                        pos++;
                        dataGridView1.Columns[detlfld + 3].DisplayIndex = pos;
                        pos++;
                        dataGridView1.Columns[detlfld + 4].DisplayIndex = pos;
                    }
                    else
                    {
                        dataGridView1.Columns[detl_struct[i, 0].ToString()].DisplayIndex = pos;
                    }
                }
                dataGridView1.Refresh();
            }
        }
        /// <summary>
        /// The method runs only on a user's choice. In summary mode it goes straight to the
        /// selection change. In other modes comboChoice is first made to agree with the area on
        /// display, so that fDetail loads the right kind of detail.
        /// </summary>
        private void comboCommodity_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (lblSelectedFile.Text.ToString() == "Summary File")
                fcomboCommoditySelectChange();
            else
            {
                // The -1 guard keeps Items from being indexed when no area is selected. An empty
                // string then fails the parenthesis test below.
                string ccode = comboArea.SelectedIndex > -1 ? comboArea.Items[comboArea.SelectedIndex].ToString() : "";
                if (comboArea.Visible && ccode.IndexOf("(") > 0)
                {
                    ccode = comboArea.Items[comboArea.SelectedIndex].ToString();
                    string ccode2 = ccode;
                    // The text between the parentheses decides the area kind: "NAME (1234)" gives
                    // "1234", four characters, so country (index 1); a two-character code gives
                    // district (index 2).
                    ccode2 = ccode2.Substring(ccode2.IndexOf("(") + 1);
                    ccode2 = ccode2.Substring(0, ccode2.IndexOf(")"));

                    if (ccode2.Length == 4)
                        comboChoice.SelectedIndex = 1;
                    else
                        comboChoice.SelectedIndex = 2;

                    fcomboCommoditySelectChange();
                }
                else
                {
                    if (comboChoice.SelectedIndex == 1 && comboArea.Visible)
                    {
                        // With no parenthesised selection, the area is taken from the first grid
                        // row and selected in comboArea by its "NAME (code)" text, so the grid
                        // must have at least one row.
                        DataRow[] row = ctyTable.Select("CTY_CODE='" + dataGridView1.Rows[0].Cells["CTY_CODE"].Value.ToString() + "'");
                        comboArea.SelectedIndex = comboArea.FindString(row[0]["CTY_NAME"].ToString().Trim() + " (" + row[0]["CTY_CODE"].ToString() + ")");
                        fcomboCommoditySelectChange();
                    }
                    else if (comboChoice.SelectedIndex == 2 && comboArea.Visible)
                    {
                        DataRow[] row = distTable.Select("DIST_ENTRY='" + dataGridView1.Rows[0].Cells["DIST_ENTRY"].Value.ToString() + "'");
                        comboArea.SelectedIndex = comboArea.FindString(row[0]["DIST_NAME"].ToString().Trim() + " (" + row[0]["DIST_ENTRY"].ToString() + ")");
                        fcomboCommoditySelectChange();
                    }
                }

            }

        }
        private void fcomboCommoditySelectChange()
        {
            // Norec is reset to "NO" before each reload.
            Norec = "NO";
            // The mode is read from the label prefix. The label must be at least 11 characters
            // long for this first test, and at least 6 for the report test.
            if (lblSelectedFile.Text.Substring(0, 11) == "Detail File")
            {
                fcomboCommodityDetailFile("NO", "");
            }
            else if (lblSelectedFile.Text.ToString().Substring(0, 6) == "Report")
            {
                string pcomm;
                // The whole trimmed item, description included, is passed to fDetail here, whereas
                // the detail path uses only the first ten characters.
                pcomm = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Trim();
                fDetail(pcomm, "NO");
                if (lblSelectedFile.Text.ToString() == "Report IM145")
                    fCallReportIM145();
                else if (lblSelectedFile.Text.ToString() == "Report IM146")
                    fCallReportIM146();
            }
            else if (lblSelectedFile.Text.ToString() == "Summary File")
            {
                // Index 0 counts as no commodity chosen, so the filter is cleared and no totals
                // are offered.
                if (comboCommodity.SelectedIndex > 0)
                {
                    string slct;
                    // The LIKE prefix filter matches every code that starts with the chosen one:
                    // "0101" gives "COMMODITY like '0101%'".
                    slct = "COMMODITY like '" + comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    dataGridView1.DataSource = cTable;
                    cTable.DefaultView.RowFilter = slct;
                    if (dataGridView1.Rows.Count == 0)
                    {
                        MessageBox.Show("No data found for this selection!!!", "",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // An empty result falls back to codes starting with "01", and item 1 is
                        // selected.
                        cTable.DefaultView.RowFilter = "COMMODITY like '01%'";
                        comboCommodity.SelectedIndex = 1;
                    }
                    else
                    {
                        btnTotal.Visible = true;
                    }
                    // A hidden grid means the totals page is showing, so it is rebuilt for the new
                    // commodity.
                    if (!dataGridView1.Visible)
                    {
                        fDispTotal("NO");
                        comboCommodity.Visible = true;
                        btnTotal.Visible = false;
                    }
                }
                else
                {
                    btnTotal.Visible = false;
                    cTable.DefaultView.RowFilter = "";
                }
            }
        }
        /// <summary>
        /// Switches from a summary grid row to detail mode. The label is set first, so fDetail and
        /// the handlers that follow see detail mode.
        /// </summary>
        private void fDetailBtnClick()
        {
            string strdid = "";
            lblSelectedFile.Text = "Detail File          ";
            lblArea.Visible = false;
            DataRow[] row = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
            if (comboChoice.SelectedIndex == 0) //Commodity
            {
                // The key is the code, three spaces, and the trimmed description. aCommodity must
                // hold entries in exactly this form for combo10 to select one; otherwise the index
                // becomes -1.
                strdid = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "   " + row[0]["COMM_DESC"].ToString().Trim();
                fDetail(strdid, "NO");
                combo10.Visible = true;
                combo10.Enabled = true;
                combo10.SelectedIndex = aCommodity.IndexOf(strdid);
            }
            else if (comboChoice.SelectedIndex > 0) //Country or Origin and District
            {
                comboCommodity.Visible = true;
                strdid = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim();
                // Item 0 is not a commodity, so no detail is loaded for it and Norec stays "NO".
                if (comboCommodity.SelectedIndex == 0)
                {
                    MessageBox.Show("No data found for this selection!!!", "",
                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Norec = "NO";
                }
                else
                    fDetail(strdid, "NO");
                lblSelectedFile.Text = "Detail File          ";
            }
        }

        private void fDispTotal(string strdidSearch)
        {
            string strdid;
            if (comboCommodity.Visible)
            {
                // On the search path the combo is moved to the first item that starts with
                // m_commoditySelected. If nothing matches, the index is -1 and reading Items[-1]
                // throws.
                if (strdidSearch == "YES")
                    comboCommodity.SelectedIndex = comboCommodity.FindString(m_commoditySelected.Trim());
                strdid = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Trim();
            }
            else
            {
                if (strdidSearch == "YES")
                    combo10.SelectedIndex = combo10.FindString(m_commoditySelected.Trim());
                strdid = combo10.Items[combo10.SelectedIndex].ToString().Trim();
            }
            menuReport.Visible = false;
            menuDisplayRec.Visible = false;
            menuDetailFile.Visible = false;
            menuRetBrowse.Visible = true;
            btnTotal.Visible = false;
            menuPrint.Visible = true;

            DataRow totRow;
            string strfile = "";
            // Binding to dTable marks detail or report data; any other binding is the summary
            // table with its own field structure.
            if (dataGridView1.DataSource == dTable) //Detail File or Report
            {
                strfile = "detail";
                // The units are cleared so that DisplayRecord reloads them from cTable, which it
                // does only when the label starts with a full 10-digit code.
                Unit1 = "";
                Unit2 = "";
                totRow = fCalTotal("detail", detl_struct, detlfld, strdidSearch);
                dTable.DefaultView.RowFilter = "";

                comboChoice.Items[0] = "10-digit Commodity";
                if (comboChoice.SelectedIndex == 0) //Commodity
                {
                    lblTotal.Text = "Commodity Totals ";
                    comboCommodity.Visible = true;
                }
                else if (comboChoice.SelectedIndex == 1)   //Area - Country of Origin
                {
                    // The area name comes from the first grid row, which must exist.
                    DataRow[] row = ctyTable.Select("CTY_CODE='" + dataGridView1.Rows[0].Cells["CTY_CODE"].Value.ToString() + "'");
                    lblCountry.Visible = true;
                    lblCountry.Text = "Imports from " + row[0]["CTY_NAME"].ToString().Trim();
                }
                else if (comboChoice.SelectedIndex == 2)   //Area - District
                {
                    DataRow[] row = distTable.Select("DIST_ENTRY='" + dataGridView1.Rows[0].Cells["DIST_ENTRY"].Value.ToString() + "'");
                    lblCountry.Visible = true;
                    lblCountry.Text = "Imports thru district " + row[0]["DIST_NAME"].ToString();
                }
            }
            else   //Summary File 
            {
                strfile = "comm";
                // In summary mode item 0 is not a commodity, so the method returns before building
                // a totals row.
                if (comboCommodity.SelectedIndex == 0)
                {
                    MessageBox.Show("Please select a commodity. ", "",
                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                totRow = fCalTotal("summary", com_struct, comfld, strdidSearch);
                Unit1 = "";
                Unit2 = "";
                cTable.DefaultView.RowFilter = "";
                comboCommodity.Visible = true;
                comboCommodity.Enabled = true;
            }
            lblSelectedDesc.Text = "";
            menuDisplayRec.Visible = false;
            // Labels longer than 150 characters are cut to 150 and followed by "...".
            if (strdid.Length > 150)
                strdid = strdid.Substring(0, 150) + "...";
            if (strdidSearch.ToString() == "YES")
                lblSelectedComm.Text = m_commoditySelected.ToString();
            else
                lblSelectedComm.Text = strdid;
            // strfile is "detail" or "comm", never "CTY" or "DIST", so the totals page includes
            // quantity rows. "combo" selects the commodity-total header rather than the
            // single-record one.
            DisplayRecord(lblSelectedComm.Text, strdidSearch, totRow, strfile, "combo");
            HideStatusIndicators();
        }
        /// <summary>
        /// Builds a new row from the schema of dTable or cTable, without adding it to the table.
        /// Grid column i, p_struct row i and row column i must all refer to the same field, because
        /// each is read by position. A field flagged "N" is summed over every grid row, so values
        /// 100, 250 and 0 give 350. Other fields copy the first grid row.
        /// </summary>
        public DataRow fCalTotal(string pfile, string[,] p_struct, int pfld, string strdidSearch)
        {
            //called by fDispTotal() and shows totals when detailed data in displayed in dataGridView1 control
            //returns DataRow(totRow) then used by DisplayRecord for the totals display.
            long amt;
            DataRow totRow;
            if (pfile == "detail")
            {
                totRow = dTable.NewRow();
            }
            else
            {
                totRow = cTable.NewRow();
            }

            // An empty grid returns the new row without any values set.
            if (dataGridView1.Rows.Count > 0)
            {
                if (comboCommodity.Visible)
                {
                    // The combo is synced the same way as in fDispTotal, and the chosen item is
                    // shown in lblSummCom above the totals.
                    if (strdidSearch == "YES")
                        comboCommodity.SelectedIndex = comboCommodity.FindString(m_commoditySelected.Trim());
                    lblSummCom.Text = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Trim();
                }
                else
                {
                    if (strdidSearch == "YES")
                        combo10.SelectedIndex = combo10.FindString(m_commoditySelected.Trim());
                    lblSummCom.Text = combo10.Items[combo10.SelectedIndex].ToString().Trim();
                }
                lblSummCom.Visible = true;

                for (int i = 0; i < pfld; i++)
                {
                    if (p_struct[i, 3].ToString() == "N")
                    {
                        amt = 0;
                        for (int j = 0; j < dataGridView1.Rows.Count; j++)
                        {
                            amt = amt + Convert.ToInt64(dataGridView1.Rows[j].Cells[i].Value.ToString());
                        }
                        totRow[i] = amt.ToString();
                    }
                    else
                    {
                        totRow[i] = dataGridView1.Rows[0].Cells[i].Value.ToString();
                    }
                }
            }
            return totRow;
        }


    }
}
