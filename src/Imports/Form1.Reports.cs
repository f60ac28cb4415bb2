/*
 * Builds two report views of import data for one commodity, grouped by the country codes listed in
 * comboArea. Each country code filters dTable, and the lookups into ctyTable, distTable and cTable
 * supply country names, district names, units and the commodity description. fSaveIM146CSV sums
 * each country's monthly and year-to-date columns into one CSV line and writes the text to a
 * writer the caller supplies. fCallReportIM145 writes an HTML table to a temporary file and shows
 * it in webBrowser1. That table has a row for each matching dTable row, plus country subtotals and
 * commodity totals. Both take their title from combo10 when lblSelectedFile starts with "Report",
 * and fCallReportIM145 sets that label itself when it finishes.
 */
namespace Imports
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the whole CSV text in txtDocument and then writes it to myStreamWriter in one
        /// call. The writer is neither flushed nor closed here, so the caller keeps ownership of
        /// it.
        /// </summary>
        private void fSaveIM146CSV(System.IO.StreamWriter myStreamWriter)
        {
            // The Mo and Yr accumulators hold the sums for one country only. They are reset at the
            // top of each country loop, so nothing carries over from one country to the next.
            long CardsMoA = 0;
            long IQ1MoA = 0;
            long IQ2MoA = 0;
            long ValMoA = 0;
            string District = "";
            string descCountry = "";
            string myCode = "";
            string DescriptionCode = "";
            string Unit1a = "";
            string Unit2a = "";
            long CardsYrA = 0;
            long IQ1YrA = 0;
            long IQ2YrA = 0;
            long ValYrA = 0;
            long CalMoA = 0;
            long CalYrA = 0;

            lblCountry.Text = "";
            lblDistrict.Text = "";

            // Substring needs the label to hold at least six characters. With a "Report" label,
            // the selected combo10 item becomes the first line of a fresh txtDocument. Otherwise
            // the commodity title in lblSummCom is rebuilt from the grid's current row.
            if (lblSelectedFile.Text.ToString().Substring(0, 6) == "Report")
                txtDocument.Text = combo10.Items[combo10.SelectedIndex].ToString() + Environment.NewLine;
            else
            {
                // The commodity code is placed between quotes in the Select filter. dr2 must hold
                // at least one row, or dr2[0] throws.
                DataRow[] dr2 = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");

                String commDesc2 = dr2[0]["COMM_DESC"].ToString().Trim();
                lblSummCom.Text = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "  " + commDesc2 + System.Environment.NewLine;
            }


            txtDocument.Text = txtDocument.Text + "U.S. Imports Of Merchandise" + Environment.NewLine;
            txtDocument.Text = txtDocument.Text + "Report IM146" + Environment.NewLine;
            txtDocument.Text = txtDocument.Text + lblSummCom.Text.ToString() + Environment.NewLine;

            String commNum = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString();
            // The form caption from index 23 onward, trimmed, becomes the heading over the monthly
            // columns. This needs a caption of at least 23 characters.
            txtDocument.Text = txtDocument.Text + ",,,,,,,,," + this.Text.Substring(23).Trim() + ",,,,,,,Cumulative - Year To Date" + Environment.NewLine;
            txtDocument.Text = txtDocument.Text + "COUNTRY,,UNIT_1,UNIT_2,COUNT,QTY_1,QTY_2,CUSTOM VAL,CAL DUTY,COUNT,QTY_1,QTY_2,CUSTOM VAL,CAL DUTY,Rp" + Environment.NewLine;

            // The units start as plain Unit1 and Unit2. Inside the loop they are padded only when
            // the commodity code is exactly ten characters long; for example, "KG" becomes "KG"
            // followed by six spaces.
            Unit1a = Unit1;
            Unit2a = Unit2;
            for (int j = 0; j < comboArea.Items.Count; j++)
            {
                CardsMoA = 0;
                IQ1MoA = 0;
                IQ2MoA = 0;
                ValMoA = 0;
                CardsYrA = 0;
                IQ1YrA = 0;
                IQ2YrA = 0;
                ValYrA = 0;
                CalYrA = 0;
                CalMoA = 0;

                // The trimmed combo item is quoted into a CTY_CODE filter, and that one filter
                // selects all of the country's dTable rows.
                myCode = "CTY_CODE = '" + comboArea.Items[j].ToString().Trim() + "'";
                DescriptionCode = "";

                DataRow[] foundRows1 = dTable.Select(myCode);
                // A country with no matching dTable rows produces no CSV line at all.
                if (foundRows1.Length > 0)
                {
                    // The rate column comes from the first matching row only, while every numeric
                    // column is a sum over all matching rows.
                    string rate = foundRows1[0]["RATE_PROV"].ToString();

                    for (int i = 0; i < foundRows1.Length; i++)
                    {
                        // Both lookups index [0], so each row's CTY_CODE must exist in ctyTable
                        // and its DIST_ENTRY in distTable. The country name written is the one
                        // found for the last row.
                        DataRow[] foundRows2 = ctyTable.Select("CTY_CODE = '" + foundRows1[i]["CTY_CODE"] + "'");

                        string strExpFilter3 = "DIST_ENTRY = '" + foundRows1[i]["DIST_ENTRY"] + "'";
                        DataRow[] foundRows3 = distTable.Select(strExpFilter3);

                        District = foundRows3[0]["DIST_NAME"].ToString();
                        descCountry = foundRows2[0]["CTY_NAME"].ToString();

                        if (commNum.Length == 10)
                        {
                            Unit1a = Unit1 + "      ";
                            Unit2a = Unit2 + "    ";
                        }

                        // Convert.ToInt64 throws on a DBNull or non-numeric cell, so a single
                        // missing value stops the whole export.
                        CardsMoA = CardsMoA + Convert.ToInt64(foundRows1[i]["CARDS_MO"]);
                        IQ1MoA = IQ1MoA + Convert.ToInt64(foundRows1[i]["CON_QY1_MO"]);
                        IQ2MoA = IQ2MoA + Convert.ToInt64(foundRows1[i]["CON_QY2_MO"]);
                        ValMoA = ValMoA + Convert.ToInt64(foundRows1[i]["CON_VAL_MO"]);
                        CalMoA = CalMoA + Convert.ToInt64(foundRows1[i]["CAL_DUT_MO"]);

                        CardsYrA = CardsYrA + Convert.ToInt64(foundRows1[i]["CARDS_YR"]);
                        IQ1YrA = IQ1YrA + Convert.ToInt64(foundRows1[i]["CON_QY1_YR"]);
                        IQ2YrA = IQ2YrA + Convert.ToInt64(foundRows1[i]["CON_QY2_YR"]);
                        ValYrA = ValYrA + Convert.ToInt64(foundRows1[i]["CON_VAL_YR"]);
                        CalYrA = CalYrA + Convert.ToInt64(foundRows1[i]["CAL_DUT_YR"]);
                    }
                    // The {0:0} format writes digits without group separators, so 1234567 stays
                    // "1234567" and remains one CSV field instead of splitting at commas. The
                    // country name is quoted for the same reason. The second column is always
                    // empty because DescriptionCode stays blank.
                    txtDocument.Text = txtDocument.Text + '"' + descCountry.ToString() + '"' + "," + DescriptionCode + "," + Unit1a + "," + Unit2a + ","
                        + string.Format("{0:0}", CardsMoA) + ","
                        + string.Format("{0:0}", IQ1MoA) + ","
                        + string.Format("{0:0}", IQ2MoA) + ","
                        + string.Format("{0:0}", ValMoA) + ","
                        + string.Format("{0:0}", CalMoA) + ","
                        + string.Format("{0:0}", CardsYrA) + ","
                        + string.Format("{0:0}", IQ1YrA) + ","
                        + string.Format("{0:0}", IQ2YrA) + ","
                        + string.Format("{0:0}", ValYrA) + ","
                        + string.Format("{0:0}", CalYrA) + ","
                        + rate + Environment.NewLine;
                }

            }

            // Everything built above, including the title lines, goes to the writer as one string.
            myStreamWriter.Write(txtDocument.Text.ToString());
        }
        /// <summary>
        /// Writes the IM145 HTML report to a new temporary file. It then reopens that file as the
        /// field fs and gives it to webBrowser1 as the document, replacing the grid view with the
        /// browser and a Return button.
        /// </summary>
        private void fCallReportIM145()
        {
            ShowStatusIndicators("Creating Report. Please stand by.");
            // The Tot values are commodity-wide totals. Each country's A sums are added into them
            // after that country's rows are written, and the A values are reset for every country.
            long TotCardsMo = 0;
            long TotGenQy1Mo = 0;
            long TotGenQy2Mo = 0;
            long TotGenValMo = 0;
            long TotCardsYr = 0;
            long TotGenQy1Yr = 0;
            long TotGenQy2Yr = 0;
            long TotGenValYr = 0;
            long TotValMoCon = 0;
            long TotValYrCon = 0;
            long CardsMoA = 0;
            long GenQy1MoA = 0;
            long GenQy2MoA = 0;
            long GenValMoA = 0;
            long ValMoConA = 0;
            long CardsYrA = 0;
            long GenQy1YrA = 0;
            long GenQy2YrA = 0;
            long GenValYrA = 0;
            long ValYrConA = 0;
            string District = null;
            string myCode = null;
            string CardsMo = null;
            string CardsYr = null;
            string GenQy1Mo = null;
            string GenQy1Yr = null;
            string GenQy2Mo = null;
            string GenQy2Yr = null;
            string GenValMo = null;
            string GenValYr = null;
            string fName = "";

            lblCountry.Text = "";
            lblDistrict.Text = "";
            // GetTempFileName creates an empty file, so AppendText writes from its start. The
            // Temporary file attribute is then set on it.
            fName = System.IO.Path.GetTempFileName();
            FileInfo temporaryFile = new System.IO.FileInfo(fName);
            temporaryFile.Attributes = FileAttributes.Temporary;
            System.IO.StreamWriter myStreamWriter = System.IO.File.AppendText(fName);

            webBrowser1.Refresh();



            myStreamWriter.WriteLine("<html><head><title>U.S. Imports of Merchandise</title></head>");
            myStreamWriter.WriteLine("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");
            myStreamWriter.WriteLine("<font size=2 name = 'Arial'>");


            string HeaderLabel;
            // By default the unit caption uses Unit1 and Unit2 and names the second unit only when
            // Unit2 is not blank.
            if (Unit2.Trim() != "")
                HeaderLabel = "Unit1 - " + fgetUnit(Unit1) + " and Unit2 - " + fgetUnit(Unit2);
            else
                HeaderLabel = "Unit1 - " + fgetUnit(Unit1);



            // In report mode, the first ten characters of the combo10 item are the commodity code,
            // so the item must be at least ten characters long. The units stored in cTable for
            // that code replace the Unit1/Unit2 caption.
            if (lblSelectedFile.Text.ToString().Substring(0, 6) == "Report")
            {

                lblSummCom.Text = combo10.Items[combo10.SelectedIndex].ToString();
                DataRow[] dr3 = cTable.Select("COMMODITY='" + lblSummCom.Text.Substring(0, 10) + "'");

                String UnitQy1 = dr3[0]["UNIT_QY1"].ToString();
                String UnitQy2 = dr3[0]["UNIT_QY2"].ToString();
                if (UnitQy2.Trim() != "")
                    HeaderLabel = "Unit1 - " + fgetUnit(UnitQy1) + " and Unit2 - " + fgetUnit(UnitQy2);
                else
                    HeaderLabel = "Unit1 - " + fgetUnit(UnitQy1);
            }
            else
            {
                // In grid mode, the title is the grid's commodity code, two spaces and the
                // description from cTable. The default unit caption is kept.
                DataRow[] dr3 = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                lblSummCom.Text = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "  " + dr3[0]["COMM_DESC"].ToString();

            }

            myStreamWriter.WriteLine("<center>                         U.S. Imports Of Merchandise  <br></center>");
            myStreamWriter.WriteLine("<center><caption>Report IM145</caption></center><br>");
            myStreamWriter.WriteLine("<font size='2'>" + lblSummCom.Text.ToString() + "<br>" + HeaderLabel + "<br></font>");
            myStreamWriter.WriteLine("<table width=100% border=1>");
            // commNum always comes from the grid's current row, even in report mode.
            String commNum = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString();

            // The ids M, M0–M4, Y and Y0–Y4 name the header cells that the data cells point back
            // to through their header attributes.
            myStreamWriter.WriteLine("<tr><th></th><th></th><th></th><th id='M' colspan=5>" + this.Text.Substring(23).Trim() + "</th><th id='Y' colspan=5>Cumulative - Year To Date</th></tr>");
            myStreamWriter.WriteLine("<tr align='right'><th>Country</th><th>CSC</th><th>District</th><th id='M0'>Card Count</th><th id='M1'>Quantity 1</th><th id='M2'>Quantity 2</th><th id='M3'>Custom Value</th><th id='M4'>C.I.F Value</th><th id='Y0'>Card Count</th><th id='Y1'>Quantity 1</th><th id='Y2'>Quantity 2</th><th id='Y3'>Custom Value</th><th id='Y4'>C.I.F Value</th></tr>");

            string select1 = null;



            int j = 0;
            myCode = "";
            int foundRows1_length;

            for (int k = 0; k < comboArea.Items.Count; k++)
            {


                j = k;
                GenQy1MoA = 0;
                GenQy2MoA = 0;
                GenValMoA = 0;
                CardsMoA = 0;
                GenQy1YrA = 0;
                GenQy2YrA = 0;
                GenValYrA = 0;
                CardsYrA = 0;
                ValMoConA = 0;
                ValYrConA = 0;
                myCode = "CTY_CODE = '" + comboArea.Items[k].ToString().Trim() + "'";
                // subDest[0] requires the code to exist in ctyTable. This lookup runs before the
                // empty check below, so it is made even for countries that end up skipped.
                DataRow[] subDest = ctyTable.Select(myCode);
                String CountryName = subDest[0]["CTY_NAME"].ToString();
                select1 = "CTY_CODE = '" + comboArea.Items[k].ToString().Trim() + "'";

                DataRow[] foundRows = dTable.Select(select1);
                if (foundRows.Length == 0)
                    continue;
                foundRows1_length = 0;

                // The country cell spans the detail rows plus the subtotal row. With three
                // matching rows the rowspan is 4. With a single row no subtotal is written and the
                // value stays 0.
                if (foundRows.Length != 1)
                    foundRows1_length = foundRows.Length + 1;

                // This opens the country's table row with the name cell. The first detail row is
                // written without its own <tr>, so it fills the rest of this row.
                myStreamWriter.WriteLine("<tr align='right'><td rowspan='" + foundRows1_length.ToString().Trim() + "' align='left'>" + CountryName + "</td>");
                for (int i = 0; i < foundRows.Length; i++)
                {
                    if (commNum.Length < 10)
                        myCode = foundRows[i]["COMMODITY"].ToString();
                    else
                        myCode = "";

                    string strExpFilter3 = "DIST_ENTRY = '" + foundRows[i]["DIST_ENTRY"] + "'";
                    DataRow[] foundRows3 = distTable.Select(strExpFilter3);

                    District = foundRows3[0]["DIST_NAME"].ToString();

                    string subCTNo = foundRows[i]["CTY_SUBCO"].ToString();
                    // Card counts are shown through Convert.ToInt32 but summed as Int64.
                    CardsMo = Convert.ToInt32(foundRows[i]["CARDS_MO"]).ToString() + "   ";
                    CardsYr = Convert.ToInt32(foundRows[i]["CARDS_YR"]).ToString() + "     ";

                    CardsMoA = CardsMoA + Convert.ToInt64(foundRows[i]["CARDS_MO"]);
                    CardsYrA = CardsYrA + Convert.ToInt64(foundRows[i]["CARDS_YR"]);


                    // The C.I.F. column is value plus charges. For example, GEN_VAL_MO 1000 and
                    // GEN_CHA_MO 50 give 1050 in this row, and the same sum is added to the
                    // country accumulator.
                    ValYrConA = ValYrConA + Convert.ToInt64(foundRows[i]["GEN_VAL_YR"]) + Convert.ToInt64(foundRows[i]["GEN_CHA_YR"]);
                    ValMoConA = ValMoConA + Convert.ToInt64(foundRows[i]["GEN_VAL_MO"]) + Convert.ToInt64(foundRows[i]["GEN_CHA_MO"]);

                    // This pattern inserts group separators and writes "0" for zero, so 1234567 is
                    // shown as "1,234,567".
                    GenQy1Mo = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["GEN_QY1_MO"])) + "               ";
                    GenQy1Yr = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["GEN_QY1_YR"])) + "             ";
                    GenQy1MoA = GenQy1MoA + Convert.ToInt64(foundRows[i]["GEN_QY1_MO"]);
                    GenQy1YrA = GenQy1YrA + Convert.ToInt64(foundRows[i]["GEN_QY1_YR"]);

                    GenQy2Mo = string.Format("{0:###,###,###,##0}", Convert.ToInt64(foundRows[i]["GEN_QY2_MO"])) + "               ";
                    GenQy2Yr = string.Format("{0:###,###,###,##0}", Convert.ToInt64(foundRows[i]["GEN_QY2_YR"])) + "            ";
                    GenQy2MoA = GenQy2MoA + Convert.ToInt64(foundRows[i]["GEN_QY2_MO"]);
                    GenQy2YrA = GenQy2YrA + Convert.ToInt64(foundRows[i]["GEN_QY2_YR"]);

                    GenValMo = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["GEN_VAL_MO"])) + "                ";
                    GenValYr = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["GEN_VAL_YR"])) + "            ";
                    GenValMoA = GenValMoA + Convert.ToInt64(foundRows[i]["GEN_VAL_MO"]);
                    GenValYrA = GenValYrA + Convert.ToInt64(foundRows[i]["GEN_VAL_YR"]);

                    string CifMo = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["GEN_VAL_MO"]) + Convert.ToInt64(foundRows[i]["GEN_CHA_MO"])) + "             ";
                    string CifYr = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[i]["GEN_VAL_YR"]) + Convert.ToInt64(foundRows[i]["GEN_CHA_YR"]));

                    string Row = i.ToString().Trim();
                    // Rows after the first open their own <tr>. The Row index is put into each
                    // cell's header attribute next to the M or Y column ids.
                    if (i > 0)
                    {
                        myStreamWriter.WriteLine("<tr align='right'><td>" + subCTNo + "</td><td>" + District + "</td><td header='M M0 " + Row + "'>" + CardsMo + "</td><td header='M M1 " + Row + "'>" + GenQy1Mo + "</td><td header='M M2 " + Row + "'>" + GenQy2Mo + "</td><td header='M M3 " + Row + "'>" + GenValMo + "</td><td header='M M4 " + Row + "'>" + CifMo + "</td><td header='Y Y0 " + Row + "'>" + CardsYr + "</td><td header='Y Y1 " + Row + "'>" + GenQy1Yr + "</td><td header='Y Y2 " + Row + "'>" + GenQy2Yr + "</td><td header='Y Y3 " + Row + "'>" + GenValYr + "</td><td header='Y Y4 " + Row + "'>" + CifYr + "</td></tr>");
                    }
                    else
                    {
                        myStreamWriter.WriteLine("<td>" + subCTNo + "</td><td>" + District + "</td><td header='M M0 " + Row + "'>" + CardsMo + "</td><td header='M M1 " + Row + "'>" + GenQy1Mo + "</td><td header='M M2 " + Row + "'>" + GenQy2Mo + "</td><td header='M M3 " + Row + "'>" + GenValMo + "</td><td header='M M4 " + Row + "'>" + CifMo + "</td><td header='Y Y0 " + Row + "'>" + CardsYr + "</td><td header='Y Y1 " + Row + "'>" + GenQy1Yr + "</td><td header='Y Y2 " + Row + "'>" + GenQy2Yr + "</td><td header='Y Y3 " + Row + "'>" + GenValYr + "</td><td header='Y Y4 " + Row + "'>" + CifYr + "</td></tr>");
                    }

                }
                // The country sums are added to the commodity totals whether or not a subtotal row
                // is shown.
                TotGenQy1Mo = TotGenQy1Mo + GenQy1MoA;
                TotGenQy1Yr = TotGenQy1Yr + GenQy1YrA;
                TotCardsMo = TotCardsMo + CardsMoA;
                TotCardsYr = TotCardsYr + CardsYrA;
                TotGenQy2Mo = TotGenQy2Mo + GenQy2MoA;
                TotGenQy2Yr = TotGenQy2Yr + GenQy2YrA;
                TotGenValMo = TotGenValMo + GenValMoA;
                TotGenValYr = TotGenValYr + GenValYrA;
                TotValMoCon = TotValMoCon + ValMoConA;
                TotValYrCon = TotValYrCon + ValYrConA;
                // A subtotal row is written only when the country has more than one row, which
                // matches the rowspan set above. Its th id is the country name, and j holds the
                // same index as k.
                if (foundRows.Length > 1)
                {
                    myStreamWriter.WriteLine("<tr align='right'>");
                    myStreamWriter.WriteLine("<th id='" + CountryName + "'>subtotals</th><td></td><td header='T " + j + " M0'>" + string.Format("{0:###,###,###,###,##0}", CardsMoA) + "" + "</td><td header='T " + j + " M1'>" + string.Format("{0:###,###,###,###,##0}", GenQy1MoA) + "" + "</td><td header='T " + j + " M2'>" + string.Format("{0:###,###,###,###,##0}", GenQy2MoA) + "" + "</td><td header='T " + j + " M3'>" + string.Format("{0:###,###,###,###,##0}", GenValMoA) + "" + "</td><td header='T " + j + " M4'>" + string.Format("{0:###,###,###,###,##0}", ValMoConA) + "" + "</td><td header='T " + j + " Y0'>" + string.Format("{0:###,###,###,###,##0}", CardsYrA) + "" + "</td><td header='T " + j + " Y1'>" + string.Format("{0:###,###,###,###,##0}", GenQy1YrA) + "" + "</td><td header='T " + j + " Y2'>" + string.Format("{0:###,###,###,###,##0}", GenQy2YrA) + "" + "</td><td header='T " + j + " Y3'>" + string.Format("{0:###,###,###,###,##0}", GenValYrA) + "" + "</td><td header='T " + j + " Y4'>" + string.Format("{0:###,###,###,###,##0}", ValYrConA) + "" + "</td>");
                    myStreamWriter.WriteLine("</tr><tr>");
                }
                else
                    myStreamWriter.WriteLine("<tr>");

                // Either branch leaves a row open that this line closes, so each country block
                // ends with an empty row.
                myStreamWriter.WriteLine("</tr>");
            }
            myStreamWriter.WriteLine("<tr align='right'>");
            // The final row uses the id CT and the same number format to show the totals over all
            // countries that were written.
            myStreamWriter.WriteLine("<th id='CT'>Commodity totals</th><td></td><td></td><td header='CT M0'>" + string.Format("{0:###,###,###,###,##0}", TotCardsMo) + "</td><td header='CT M1'>" + string.Format("{0:###,###,###,###,##0}", TotGenQy1Mo) + "</td><td header='CT M2'>" + string.Format("{0:###,###,###,###,##0}", TotGenQy2Mo)
                    + "</td><td header='CT M3'>" + string.Format("{0:###,###,###,###,##0}", TotGenValMo) + "</td><td header='CT M4'>" + string.Format("{0:###,###,###,###,##0}", TotValMoCon) + "</td><td header='CT Y0'>" + string.Format("{0:###,###,###,###,##0}", TotCardsYr) + "</td><td header='CT Y1'>" + string.Format("{0:###,###,###,###,##0}", TotGenQy1Yr) + "</td><td header='CT Y2'>" + string.Format("{0:###,###,###,###,##0}", TotGenQy2Yr) + "</td><td header='CT Y3'>" + string.Format("{0:###,###,###,###,##0}", TotGenValYr) + "</td><td header='CT Y4'>" + string.Format("{0:###,###,###,###,##0}", TotValYrCon) + "</td>");
            myStreamWriter.WriteLine("</tr>");
            myStreamWriter.WriteLine("</table></font>");
            myStreamWriter.WriteLine("</body></html>");
            // The writer is closed before the file is reopened, so the FileStream reads the
            // complete document.
            myStreamWriter.Flush();
            myStreamWriter.Close();
            webBrowser1.Visible = true;
            // This label starts with "Report", so later runs of this method and of fSaveIM146CSV
            // take their report-mode branch.
            lblSelectedFile.Text = "Report IM145";
            fs = null;
            fs = new System.IO.FileStream(fName, System.IO.FileMode.Open);
            webBrowser1.DocumentStream = fs;
            lblSummCom.Visible = false;

            // The status message shown at the start is hidden only after the document stream has
            // been handed to the browser.
            HideStatusIndicators();
            detailOn = "COMMODITY";
            dataGridView1.Visible = false;
            webBrowser1.Visible = true;
            btnReturn.Visible = true;
        }
    }
}
