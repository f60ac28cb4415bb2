/*
 * Drives the browse, save, print and report views of the form. lblSelectedFile.Text decides which
 * DataTable (cTable, dTable, ctyTable or distTable) is bound to dataGridView1 and which table
 * SaveBrowseRecords treats as the schema. txtDocument serves as a text buffer: the save routines
 * build each piece in it before writing it out, and pdoc_PrintPage prints its whole Text page by
 * page. intCurrentChar carries the print position from one page to the next. fCallReport fills
 * comboArea with the distinct country codes of dTable, and fSaveIM145CSV later walks that list to
 * build the IM145 report.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing.Printing;

namespace Imports {
    public partial class Form1 : System.Windows.Forms.Form {
		
        /// <summary>
        /// fBrowse binds the grid first, so the DataSource checks below see the table it just
        /// chose. The last check in this method decides whether menuReport is shown.
        /// </summary>
        private void fRetBrowseClick() {

            comboCTYDIST.Visible = false;
            comboCTYDIST.Enabled = false;
            // Renames the first entry of the choice list. The later check against SelectedIndex 0
            // refers to this entry.
            comboChoice.Items[0] = "10-digit Commodity";

            fBrowse();
            // This compares object references. If the grid shows neither cTable nor dTable, the
            // label and toolbox stay as they were.
            if (dataGridView1.DataSource == cTable) {
                lblSelectedFile.Text = "Summary File";
                fToolboxSetup("Summary");
                menuReport.Visible = true;

            } else if (dataGridView1.DataSource == dTable) {

                lblSelectedFile.Text = "Detail File";
                fToolboxSetup("Detail");
                menuReport.Visible = true;
            }


            // For lookup tables the save and summary menus stay and the report entries are hidden.
            // menuReport is still reset by the check that follows.
            if (lblSelectedFile.Text == "Country File" ||
                lblSelectedFile.Text == "District File" ||
                lblSelectedFile.Text == "Concordance File") {

                menuSaveAs.Visible = true;
                menuSaveCommodity.Visible = false;
                menuSummaryFile.Visible = true;
                menuReport.Visible = false;
                btnTotal.Visible = false;
                menuRetBrowse.Visible = false;
                menuReport.Visible = false;
            }

            // This overrides every earlier menuReport assignment in this method: the menu shows
            // only while the first choice entry is selected.
            if (comboChoice.SelectedIndex == 0)
                menuReport.Visible = true;
            else
                menuReport.Visible = false;

            btnReturn.Visible = false;
        }
		
        /// <summary>
        /// Sets which controls are visible and binds dataGridView1 to the table matching the
        /// trimmed lblSelectedFile.Text. The label itself is not changed here, so callers set it
        /// before calling.
        /// </summary>
        private void fBrowse() {
            lblSelectedFile.Visible = true;
            string strArea = "";
            lblSelectedComm.Text = "Commodity: " + mCommodity;
            lblSelectedDesc.Text = "Description: " + mDesc;

            if (webBrowser1.Visible) webBrowser1.Visible = false;

            // When area entries exist, the detail filter is cleared so the detail view shows all
            // its rows again.
            if (detailOn == "COMMODITY") {//BROWSE FROM SUMMARY RECORDS
                lblSummCom.Visible = true;
                lblCountry.Visible = false;
                if (comboArea.Items.Count > 0) {
                    dTable.DefaultView.RowFilter = "";

                    comboArea.Visible = true;
                    lblSummCom.Visible = false;
                }

            } else {
                lblCountry.Visible = true;
                lblSummCom.Visible = false;
                comboArea.Visible = false;
            }

            menuPrint.Visible = false;

            // The detail view always binds dTable. brwnCTYDIST then chooses which commodity combo
            // is active.
            if (lblSelectedFile.Text.Trim() == "Detail File") {

                webBrowser1.Visible = false;
                txtDocument.Visible = false;
                dataGridView1.DataSource = dTable;
                combo10.Visible = true;
                combo10.Enabled = true;

                // Any value other than "NO" switches to comboCommodity and preselects the area of
                // dTable's first row. This needs dTable to have at least one row and the lookup
                // table to hold that code, or the [0] indexing throws.
                if (brwnCTYDIST != "NO") {//systematic data retrieval via browser
                    comboCommodity.Visible = true;
                    comboCommodity.Enabled = true;
                    combo10.Visible = false;
                    combo10.Enabled = false;
                    comboArea.Visible = true;
                    btnTotal.Visible = true;

                    if (brwnCTYDIST == "CTY") {
                        DataRow[] foundRows;
                        // Builds the entry text "NAME (CODE)". For example, name "ALPHA " and code
                        // "100" give "ALPHA (100)". FindString returns -1 when no entry starts
                        // with it, which clears the selection.
                        foundRows = ctyTable.Select("CTY_CODE='" + dTable.Rows[0]["CTY_CODE"].ToString() + "'");
                        strArea = foundRows[0]["CTY_NAME"].ToString().Trim() + " (" + foundRows[0]["CTY_CODE"].ToString() + ")";
                        // Choice index 1 is used for the country area list and index 2 for the
                        // district list, matching the branch below.
                        comboChoice.SelectedIndex = 1;
                        comboArea.SelectedIndex = comboArea.FindString(strArea);
                    } else if (brwnCTYDIST == "DIST") {
                        DataRow[] foundRows;
                        foundRows = distTable.Select("DIST_ENTRY='" + dTable.Rows[0]["DIST_ENTRY"].ToString() + "'");
                        strArea = foundRows[0]["DIST_NAME"].ToString().Trim() + " (" + foundRows[0]["DIST_ENTRY"].ToString() + ")";
                        comboChoice.SelectedIndex = 2;
                        comboArea.SelectedIndex = comboArea.FindString(strArea);

                    }
                } else { //systematic data retrieval 
                    combo10.Visible = true;
                    combo10.Enabled = true;
                    comboCommodity.Visible = false;
                    comboCommodity.Enabled = false;
                }

            } else if (lblSelectedFile.Text.Trim() == "Country File") {
                // Total is offered only when a commodity other than the first entry is selected.
                if (comboCommodity.SelectedIndex > 0)
                    btnTotal.Visible = true;
                dataGridView1.DataSource = ctyTable;
            } else if (lblSelectedFile.Text.Trim() == "District File") {
                if (comboCommodity.SelectedIndex > 0)
                    btnTotal.Visible = true;
                dataGridView1.DataSource = distTable;
            } else if (lblSelectedFile.Text == "Summary File") {
                // Resets to the first commodity before binding. fGridViewSUMM then orders the
                // columns, and the row filter is cleared so every summary row shows. This branch
                // compares the label untrimmed.
                comboCommodity.SelectedIndex = 0;
                dataGridView1.DataSource = cTable;
                fGridViewSUMM();
                cTable.DefaultView.RowFilter = "";
                comboCommodity.Visible = true;
                comboCommodity.Enabled = true;
            }

            // Every path ends with the report menu hidden and the commodity label cleared. Callers
            // such as fRetBrowseClick decide menuReport afterwards.
            menuReport.Visible = false;
            dataGridView1.Visible = true;
            lblSelectedComm.Text = "";
        }
        /// <summary>
        /// The first column of com_struct's rows 0 to comfld-1 holds grid column names. Each name's
        /// column gets DisplayIndex i, so the grid follows that order, and the COMM_DESC column is
        /// widened to 240 pixels.
        /// </summary>
        private void fGridViewSUMM() {

            string sfld;
            for (int i = 0; i < comfld; i++) {
                sfld = com_struct[i, 0].ToString();
                if (sfld.Trim() == "COMM_DESC") {
                    dataGridView1.Columns[sfld].Width = 240;
                }
                dataGridView1.Columns[com_struct[i, 0].ToString()].DisplayIndex = i;
            }

            // Every cell, text included, is aligned to the bottom right.
            dataGridView1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
            dataGridView1.Refresh();
        }
        /// <summary>
        /// Shows the summary table, then rebinds the commodity list to aHS at its first entry and
        /// hides Total.
        /// </summary>
        private void fSummaryBtnClick() {
            fSummaryRecord();

            fToolboxSetup("Summary");

            comboCommodity.DataSource = aHS;
            comboCommodity.SelectedIndex = 0;
            btnTotal.Visible = false;
        }

        /// <summary>
        /// Defaults to the first commodity when none is selected, which needs a non-empty list.
        /// </summary>
        private void fSummaryRecord() {
            if (comboCommodity.SelectedIndex == -1)
                comboCommodity.SelectedIndex = 0;

            // The entry must be at least 10 characters long or Substring throws. If its first 10
            // characters, trimmed, are still 10 long (a full 10-digit code), the list is rebound
            // to aHS.
            if (comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim().Length == 10)
                comboCommodity.DataSource = aHS;

            dataGridView1.DataSource = cTable;
            cTable.DefaultView.RowFilter = "";
            dataGridView1.Refresh();
            dataGridView1.Visible = true;
        }
        /// <summary>
        /// Writes the browsed table in the format of the save dialog's FilterIndex: 1 and 3 give
        /// CSV, 2 gives HTML, 4 gives XML. Column names and types come from SelectedFile, but the
        /// values are read from dataGridView1, so the grid must show that table with its columns in
        /// the same order.
        /// </summary>
        private void SaveBrowseRecords(System.IO.StreamWriter myStreamWriter) {

            if (lblSelectedFile.Text.ToString() == "Summary File") {
                SelectedFile = cTable;

            } else if (lblSelectedFile.Text.ToString() == "Country File") {
                SelectedFile = ctyTable;

            } else if (lblSelectedFile.Text.ToString() == "District File") {
                SelectedFile = distTable;
            } else {
                SelectedFile = dTable;
            }

            string cType, fld;
            int col, row;
            string Fld;
            string fileName, sCommodity;

            // Each header name is followed by a comma, the last one included. For example, columns
            // A (string) and B (int) give the header "A,B," and the row "\"x\",5".
            if (sdlgFile.FilterIndex == 1) {
                // Save to CSV format file
                txtDocument.Refresh();
                txtDocument.Clear();
                txtDocument.Text = "";

                // Write Header Columns Name
                for (col = 0; col < SelectedFile.Columns.Count; col++) {
                    txtDocument.Text += SelectedFile.Columns[col].ColumnName.ToString() + ',';
                }
                txtDocument.Text += Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text.ToString());

                // Write Data Rows
                for (row = 0; row < dataGridView1.RowCount; row++) {
                    txtDocument.Text = "";
                    // Stops one short, so col ends on the last column. The statement after the
                    // loop writes that column without quotes and ends the line.
                    for (col = 0; col < SelectedFile.Columns.Count - 1; col++) {
                        cType = SelectedFile.Columns[col].DataType.ToString();
                        if (cType == "System.String")
                            txtDocument.Text = txtDocument.Text + '"' + dataGridView1.Rows[row].Cells[col].Value.ToString() + '"' + ",";
                        else
                            txtDocument.Text = txtDocument.Text + dataGridView1.Rows[row].Cells[col].Value.ToString() + ",";

                    }
                    //For the last one
                    txtDocument.Text = txtDocument.Text + dataGridView1.Rows[row].Cells[col].Value.ToString() + Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text.ToString());
                }
            }


            // The head line is written first. The body opening, the form caption, the file name
            // and commodity label, and the table opening follow in a second write.
            if (sdlgFile.FilterIndex == 2) {
                // Save to HTML format file
                txtDocument.Refresh();
                txtDocument.Clear();
                fileName = lblSelectedFile.Text.ToString();
                sCommodity = "";

                txtDocument.Text = "<html><head><title>U.S. Imports of Merchandise</title></head>" + Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text.ToString());
                txtDocument.Text = "<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>";

                txtDocument.Text = txtDocument.Text + "<body><b>" + this.Text.ToString() + Environment.NewLine;
                txtDocument.Text = txtDocument.Text + "<br>" + fileName + " - " +
                                    lblSelectedComm.Text + "<br></b>" + Environment.NewLine;
                txtDocument.Text = txtDocument.Text + "<table length=70% width=60% border=1><tr align=right>" + Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text.ToString());

                // Write Header Columns Name
                txtDocument.Text = "";
                // The header row holds one cell per column name and closes the tr that the table
                // opening started.
                for (col = 0; col < SelectedFile.Columns.Count; col++) {
                    sCommodity = sCommodity + "<td><font size=2>" + SelectedFile.Columns[col].ToString() + "</font></td>";
                }
                sCommodity = sCommodity + "</tr>";
                txtDocument.Text = txtDocument.Text + sCommodity + Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text.ToString());

                // Write Data Rows
                for (row = 0; row < dataGridView1.RowCount; row++) {
                    // Each data row takes two writes: the opening tr, then all its cells, which
                    // are found by column name, plus the closing tr.
                    txtDocument.Text = "<tr align=right>";
                    myStreamWriter.Write(txtDocument.Text.ToString());
                    txtDocument.Text = "";
                    for (col = 0; col < SelectedFile.Columns.Count; col++) {
                        Fld = SelectedFile.Columns[col].ToString();
                        txtDocument.Text = txtDocument.Text + "<td><font size=2>" + dataGridView1.Rows[row].Cells[Fld].Value.ToString() + "</font></td>";
                    }

                    txtDocument.Text = txtDocument.Text + "</tr>" + Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text.ToString());
                }

                // For the last one
                txtDocument.Text = "</table></body></html>" + Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text.ToString());
            }

            // Gives the same text as FilterIndex 1, but each row goes out in two writes: all
            // columns except the last, then the last column with the newline.
            if (sdlgFile.FilterIndex == 3) {
                // Save to CSV format file
                txtDocument.Refresh();
                txtDocument.Clear();
                txtDocument.Text = "";

                // Write Header Columns Name
                for (col = 0; col < SelectedFile.Columns.Count; col++) {
                    txtDocument.Text += SelectedFile.Columns[col].ColumnName.ToString() + ',';
                }
                txtDocument.Text += Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text.ToString());

                // Write Data Rows
                for (row = 0; row < dataGridView1.RowCount; row++) {
                    txtDocument.Text = "";
                    for (col = 0; col < SelectedFile.Columns.Count - 1; col++) {
                        cType = SelectedFile.Columns[col].DataType.ToString();
                        if (cType == "System.String")
                            txtDocument.Text = txtDocument.Text + '"' + dataGridView1.Rows[row].Cells[col].Value.ToString() + '"' + ",";
                        else
                            txtDocument.Text = txtDocument.Text + dataGridView1.Rows[row].Cells[col].Value.ToString() + ",";

                    }

                    //For the last one
                    myStreamWriter.Write(txtDocument.Text.ToString());
                    // After the loop col is the last index, so this takes the final, unquoted
                    // value.
                    txtDocument.Text = dataGridView1.Rows[row].Cells[col].Value.ToString();
                    txtDocument.Text = txtDocument.Text + Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text.ToString());
                }
            }


            // Each row becomes an element named after column 1 and holds that column's value as
            // leading text. Every other column becomes a child element. For columns A, B, C the
            // output is "<B>b1", "<A>a1</A>", "<C>\"c1\"</C>", "</B>".
            if (sdlgFile.FilterIndex == 4) {
                // Save to XML format file
                txtDocument.Refresh();
                txtDocument.Clear();

                // The declaration names ISO-8859-1. The bytes actually follow the encoding of the
                // StreamWriter the caller passes in.
                txtDocument.Text = "<?xml version=" + '"' + "1.0" + '"' + " encoding=" + '"' + "ISO-8859-1" + '"' + "?>" + Environment.NewLine;

                txtDocument.Text = txtDocument.Text + "<!-- Edited with XML Spy v4.2 -->" + Environment.NewLine;
                txtDocument.Text = txtDocument.Text + "<Records>" + Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text.ToString());

                // Needs at least two columns, and every column name must be usable as an XML
                // element name.
                cType = SelectedFile.Columns[1].ColumnName.ToString();
                for (row = 0; row < dataGridView1.Rows.Count; row++) {
                    // SecurityElement.Escape turns <, >, &, " and ' into entities. The value
                    // follows the open tag directly and is not closed on that line.
                    txtDocument.Text = "<" + cType + ">" + System.Security.SecurityElement.Escape(dataGridView1.Rows[row].Cells[cType].Value.ToString()) + Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text.ToString());
                    txtDocument.Text = "";
                    for (col = 0; col < SelectedFile.Columns.Count; col++) {
                        // Column 2's escaped value is wrapped in literal double quotes. Column 1
                        // is skipped because it already names the record element.
                        if (col == 2) {
                            fld = SelectedFile.Columns[col].ColumnName.ToString();
                            txtDocument.Text = txtDocument.Text +
                                               "   <" + fld + ">" + '"' + System.Security.SecurityElement.Escape(dataGridView1.Rows[row].Cells[col].Value.ToString()) + '"' +
                                               "</" + fld + ">" + Environment.NewLine;
                        }
                        if (col != 1 && col != 2) {
                            fld = SelectedFile.Columns[col].ColumnName.ToString();
                            txtDocument.Text = txtDocument.Text +
                                               "   <" + fld + ">" + System.Security.SecurityElement.Escape(dataGridView1.Rows[row].Cells[col].Value.ToString()) +
                                               "</" + fld + ">" + Environment.NewLine;
                        }
                    }
                    txtDocument.Text = txtDocument.Text + "</" + cType + ">" + Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text.ToString());

                }


                txtDocument.Text = "</Records>" + Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text.ToString());

            }

        }

        /// <summary>
        /// PrintDocument calls this once per page. Each call prints txtDocument.Text from
        /// intCurrentChar onward into the margin box of DefaultPageSettings and moves
        /// intCurrentChar by the number of characters that fit.
        /// </summary>
        private void pdoc_PrintPage(Object sender, PrintPageEventArgs e) {
            Font Ft = new Font("Courier New", 7);
            int intLinesPerPage;
            int intPrintableHeight;
            int intPrintableWidth;
            int intMarginLeft;
            int intMarginTop;
            int num;

            // Set-up measurements, taking into account the page margins
            intPrintableHeight = pdoc.DefaultPageSettings.PaperSize.Height
                                     - pdoc.DefaultPageSettings.Margins.Top
                                     - pdoc.DefaultPageSettings.Margins.Bottom;
            // PaperSize and Margins are in hundredths of an inch. Letter paper (850 by 1100) with
            // margins of 100 gives a width of 650 and a height of 900.
            intPrintableWidth = pdoc.DefaultPageSettings.PaperSize.Width
                                     - pdoc.DefaultPageSettings.Margins.Left
                                     - pdoc.DefaultPageSettings.Margins.Right;
            intMarginLeft = pdoc.DefaultPageSettings.Margins.Left;
            intMarginTop = pdoc.DefaultPageSettings.Margins.Top;

            // If the printer is rotated by 90 degrees, flip the width and height
            if (pdoc.DefaultPageSettings.Landscape == true) {
                // With Landscape the swap makes the box 900 wide and 650 high for the example
                // sizes.
                num = intPrintableHeight;
                intPrintableHeight = intPrintableWidth;
                intPrintableWidth = num;
            }

            // Work out how many lines we can print per page
            intLinesPerPage = intPrintableHeight / Ft.Height + 2;

            // Specify the font and printing position
            if (OptPrt == "Disp") {
                // The "Disp" option prints in an 8-point font. The 7-point one is disposed first,
                // since only one is used for drawing.
                Ft.Dispose();
                Ft = new Font("Courier New", 8);
            }

            RectangleF myRectangle;
            myRectangle = new RectangleF(intMarginLeft, intMarginTop, intPrintableWidth, intPrintableHeight);
            StringFormat myFormat = new StringFormat(StringFormatFlags.LineLimit);

            // Calculate how many characters can fit in the space allocated, given
            // the current font and size.
            // The strFormat StringFormatFlags.LineLimit ensures that only whole
            // characters will be printed and no partially displayed lines
            int intCharactersOnPage;
            int intLinesOnPage;
            // MeasureString and DrawString get the same text, font, size and format, so the
            // characters counted match the characters drawn on this page.
            e.Graphics.MeasureString(txtDocument.Text.Substring(intCurrentChar), Ft,
                new SizeF(intPrintableWidth, intPrintableHeight), myFormat,
                out intCharactersOnPage, out intLinesOnPage);

            // Print the text
            e.Graphics.DrawString(txtDocument.Text.Substring(intCurrentChar), Ft,
                Brushes.Black, myRectangle, myFormat);

            // Determine how many characters have currently been used up, and
            // increase the start point in the string accordingly in preparation
            // for the next page (if next page there is)

            intCurrentChar = intCurrentChar + intCharactersOnPage;

            // If there are still more characters remaining to be output
            // then set the "HasMorePages" property to true, otherwise set it
            // back to false and reset the char pointer to 0 ready for next time
            if (intCurrentChar < txtDocument.Text.Length) {
                // With 5000 characters and 3200 fitting on page one, intCurrentChar becomes 3200
                // and another page is requested.
                e.HasMorePages = true;
            } else {
                // On the page where the remaining 1800 fit, intCurrentChar reaches 5000. The job
                // ends and the position goes back to 0 for the next print.
                e.HasMorePages = false;
                intCurrentChar = 0;
            }
            // The font and format are made on each call, so each page releases its own.
            Ft.Dispose();
            myFormat.Dispose();
        }
        /// <summary>
        /// Switches to report view for the commodity in the grid's current row. The units are read
        /// from the summary data, and comboArea is refilled with that row set's distinct country
        /// codes before IM145 or IM146 is built.
        /// </summary>
        private void fCallReport(string pReport) {
            lblCategory.Visible = false;
            lblArea.Visible = false;
            menuPrint.Visible = true;
            menuSaveAs.Visible = true;

            comboChoice.Visible = false;
            comboArea.Visible = false;

            if (lblSelectedFile.Text == "Summary File") {
                string sCommodity;
                sCommodity = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString();
                // combo10 entries are matched as the code, three spaces, then the trimmed
                // description.
                combo10.SelectedIndex = aCommodity.IndexOf(dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "   " +
                                       dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMM_DESC"].Value.ToString().Trim());

                Unit1 = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["UNIT_QY1"].Value.ToString();
                Unit2 = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["UNIT_QY2"].Value.ToString();

                fdetail_summary(sCommodity);
                string sarea;
                sarea = "";
                comboArea.Items.Clear();
                for (int i = 0; i < dTable.Rows.Count; i++) {
                    // A code counts as present when it occurs anywhere in the space-separated
                    // sarea, so each added code is listed once.
                    if (sarea.IndexOf(dTable.Rows[i]["CTY_CODE"].ToString().Trim()) == -1) {
                        comboArea.Items.Add(dTable.Rows[i]["CTY_CODE"].ToString().Trim());
                        sarea = sarea + dTable.Rows[i]["CTY_CODE"].ToString().Trim() + " ";
                    }
                }
                // Sorted orders the codes as strings. fSaveIM145CSV walks the list in this order.
                comboArea.Sorted = true;

                comboCommodity.Visible = false;
                comboCommodity.Enabled = false;
                combo10.Enabled = true;
                combo10.Visible = true;
                btnTotal.Visible = false;

                // "IM145" picks that report; any other value gives IM146.
                if (pReport == "IM145")
                    fCallReportIM145();
                else
                    fCallReportIM146();

            } else {

                combo10.Visible = true;
                combo10.Enabled = true;

                DataRow[] foundRows;
                // Outside the summary view, the units come from the cTable row with the current
                // commodity. That row must exist, or [0] throws.
                foundRows = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                Unit1 = foundRows[0]["UNIT_QY1"].ToString();
                Unit2 = foundRows[0]["UNIT_QY2"].ToString();

                string sarea;
                sarea = "";
                comboArea.Items.Clear();
                for (int i = 0; i < dTable.Rows.Count; i++) {
                    if (sarea.IndexOf(dTable.Rows[i]["CTY_CODE"].ToString().Trim()) == -1) {
                        comboArea.Items.Add(dTable.Rows[i]["CTY_CODE"].ToString().Trim());
                        sarea = sarea + dTable.Rows[i]["CTY_CODE"].ToString().Trim() + " ";
                    }
                }
                comboArea.Sorted = true;

                comboCommodity.Visible = false;
                comboCommodity.Enabled = false;
                combo10.Enabled = true;
                combo10.Visible = true;
                btnTotal.Visible = false;
                if (pReport == "IM145")
                    fCallReportIM145();
                else
                    fCallReportIM146();
            }

            // The return and search menus lead back from the report to browsing.
            HideStatusIndicators();
            menuRetBrowse.Visible = true;
            menuSearch.Visible = true;

        }
        /// <summary>
        /// Only the exact label "Report IM145" selects IM145; every other label produces IM146.
        /// </summary>
        private void SaveReportAsCSV(System.IO.StreamWriter myStreamWriter) {
            if (lblSelectedFile.Text == "Report IM145")
                fSaveIM145CSV(myStreamWriter);
            else
                fSaveIM146CSV(myStreamWriter);

        }
        /// <summary>
        /// Builds the whole IM145 report in txtDocument.Text. Each country code in comboArea gives
        /// one line per matching dTable row with month (_MO) and year-to-date (_YR) figures. The
        /// ct* variables sum each country, the gt* variables sum the whole commodity, and in the
        /// variable names _01 stands for month and _12 for year.
        /// </summary>
        private void fSaveIM145CSV(System.IO.StreamWriter myStreamWriter) {

            Int64 gtcards_01 = 0, gtcards_12 = 0;
            Int64 gtqt1_01 = 0, gtqt1_12 = 0;
            Int64 gtqt2_01 = 0, gtqt2_12 = 0;
            Int64 gtval_01 = 0, gtval_12 = 0;
            Int64 gtval_01_12 = 0, gtval_12_12 = 0;


            Int64 ctcards_01 = 0, ctcards_12 = 0;
            Int64 ctqt1_01 = 0, ctqt1_12 = 0;
            Int64 ctqt2_01 = 0, ctqt2_12 = 0;
            Int64 ctval_01 = 0, ctval_12 = 0;
            Int64 ctval_01_12 = 0, ctval_12_12 = 0;

            string ctyName, dist, units1, units2, ucards_01, ucards_12;
            string utq1_01, utq2_01, uintv_01, utot_01, utq1_12, utq2_12, uintv_12, utot_12;
            string commodity;


            txtDocument.Refresh();
            txtDocument.Clear();
            txtDocument.Text = "";
            lblCountry.Text = "";
            lblDistrict.Text = "";

            // The label needs at least 6 characters. A "Report" label takes the title from
            // combo10; otherwise it is looked up in cTable by the current commodity.
            if (lblSelectedFile.Text.ToString().Substring(0, 6) == "Report")
                txtDocument.Text = combo10.Items[combo10.SelectedIndex].ToString() + Environment.NewLine;
            else {
                DataRow[] foundRows;
                foundRows = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");

                string desc;
                desc = foundRows[0]["COMM_DESC"].ToString().Trim();
                txtDocument.Text = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "  " + desc + Environment.NewLine;
            }

            txtDocument.Text = txtDocument.Text + "U.S. Imports Of Merchandise" + Environment.NewLine;
            txtDocument.Text = txtDocument.Text + "Report IM145" + Environment.NewLine;
            txtDocument.Text = txtDocument.Text + lblSummCom.Text.ToString() + Environment.NewLine;


            string comm;
            // If this code is shorter than 10 characters, each line repeats the row's own
            // COMMODITY in the unnamed second column. A full code leaves that column empty.
            comm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString();
            // The first group of five value columns holds month figures and the second group holds
            // year-to-date figures. The line above labels the cumulative part.
            txtDocument.Text = txtDocument.Text + ",,,,,,,,,,,,,Cumulative - Year To Date,," + Environment.NewLine;
            txtDocument.Text = txtDocument.Text + "COUNTRY,,CSC,DISTRICT,UNIT_1,UNIT_2,COUNT,QTY_1,QTY_2,CUSTOM VAL,C.I.F VAL,COUNT,QTY_1,QTY_2,CUSTOME VAL,C.I.F VAL" + Environment.NewLine;

            // The country sums restart for each code in comboArea.
            for (int x = 0; x < comboArea.Items.Count; x++) {
                ctcards_01 = 0;
                ctqt1_01 = 0;
                ctqt2_01 = 0;
                ctval_01 = 0;
                ctval_01_12 = 0;

                ctcards_12 = 0;
                ctqt1_12 = 0;
                ctqt2_12 = 0;
                ctval_12 = 0;
                ctval_12_12 = 0;


                string select1;
                select1 = "CTY_CODE = '" + comboArea.Items[x].ToString().Trim() + "'";
                DataRow[] transactionRows = dTable.Select(select1);

                // Codes with no detail rows produce no lines.
                if (transactionRows.Length == 0)
                    continue;

                for (int i = 0; i < transactionRows.Length; i++) {

                    if (comm.Length < 10)
                        commodity = transactionRows[i]["COMMODITY"].ToString();
                    else
                        commodity = "";


                    //Locate countries and Districts
                    DataRow[] ctydistRows = ctyTable.Select("CTY_CODE = '" + transactionRows[i]["CTY_CODE"] + "'");
                    DataRow[] distRows = distTable.Select("DIST_ENTRY = '" + transactionRows[i]["DIST_ENTRY"] + "'");


                    // Each row's district and country must exist in the lookup tables, or the [0]
                    // indexing throws.
                    dist = distRows[0]["DIST_NAME"].ToString();
                    ctyName = ctydistRows[0]["CTY_NAME"].ToString();

                    // Counts get trailing spaces that stay inside the CSV fields, so a count of 7
                    // becomes "7     ".
                    ucards_01 = Convert.ToInt32(transactionRows[i]["CARDS_MO"]) + "     ";
                    ucards_12 = Convert.ToInt32(transactionRows[i]["CARDS_YR"]) + "       ";

                    units1 = Unit1 + "      ";
                    units2 = Unit2 + "    ";
                    // "{0:0}" prints a whole number without separators, for example 12345. The
                    // C.I.F column adds GEN_VAL and GEN_CHA, so 1000 plus 50 gives 1050.
                    utq1_01 = String.Format("{0:0}", Convert.ToInt64(transactionRows[i]["GEN_QY1_MO"])) + "               ";
                    utq2_01 = String.Format("{0:0}", Convert.ToInt64(transactionRows[i]["GEN_QY2_MO"])) + "               ";
                    uintv_01 = String.Format("{0:0}", Convert.ToInt64(transactionRows[i]["GEN_VAL_MO"])) + "                ";
                    utot_01 = String.Format("{0:0}", Convert.ToInt64(transactionRows[i]["GEN_VAL_MO"]) + Convert.ToInt64(transactionRows[i]["GEN_CHA_MO"])) + "             ";
                    utq1_12 = String.Format("{0:0}", Convert.ToInt64(transactionRows[i]["GEN_QY1_YR"])) + "             ";
                    utq2_12 = String.Format("{0:0}", Convert.ToInt64(transactionRows[i]["GEN_QY2_YR"])) + "            ";
                    uintv_12 = String.Format("{0:0}", Convert.ToInt64(transactionRows[i]["GEN_VAL_YR"])) + "            ";
                    utot_12 = String.Format("{0:0}", Convert.ToInt64(transactionRows[i]["GEN_VAL_YR"]) + Convert.ToInt64(transactionRows[i]["GEN_CHA_YR"]));

                    // Convert.ToInt64 throws on DBNull, so every numeric field must hold a value.
                    ctcards_01 = ctcards_01 + Convert.ToInt64(transactionRows[i]["CARDS_MO"]);
                    ctqt1_01 = ctqt1_01 + Convert.ToInt64(transactionRows[i]["GEN_QY1_MO"]);
                    ctqt2_01 = ctqt2_01 + Convert.ToInt64(transactionRows[i]["GEN_QY2_MO"]);
                    ctval_01 = ctval_01 + Convert.ToInt64(transactionRows[i]["GEN_VAL_MO"]);
                    ctval_01_12 = ctval_01_12 + Convert.ToInt64(transactionRows[i]["GEN_VAL_MO"]) + Convert.ToInt64(transactionRows[i]["GEN_CHA_MO"]);

                    ctcards_12 = ctcards_12 + Convert.ToInt64(transactionRows[i]["CARDS_YR"]);
                    ctqt1_12 = ctqt1_12 + Convert.ToInt64(transactionRows[i]["GEN_QY1_YR"]);
                    ctqt2_12 = ctqt2_12 + Convert.ToInt64(transactionRows[i]["GEN_QY2_YR"]);
                    ctval_12 = ctval_12 + Convert.ToInt64(transactionRows[i]["GEN_VAL_YR"]);
                    ctval_12_12 = ctval_12_12 + Convert.ToInt64(transactionRows[i]["GEN_VAL_YR"]) + Convert.ToInt64(transactionRows[i]["GEN_CHA_YR"]);

                    // Only the first 7 characters of the country name are written, quoted. A
                    // shorter name makes Substring throw.
                    txtDocument.Text = txtDocument.Text + '"' + ctyName.Substring(0, 7) + '"' + "," + commodity + "," + transactionRows[i]["CTY_SUBCO"].ToString() + "," + '"' + dist + '"' + "," +
                            units1 + "," + units2 + "," + ucards_01 + "," + utq1_01 + ","
                            + utq2_01 + "," + uintv_01 + "," + utot_01 + "," + ucards_12 + "," +
                            utq1_12 + "," + utq2_12 + "," + uintv_12 + "," + utot_12 + Environment.NewLine;

                }

                // Country sums join the commodity totals after all of that country's rows.
                gtcards_01 = gtcards_01 + ctcards_01;
                gtcards_12 = gtcards_12 + ctcards_12;
                gtqt1_01 = gtqt1_01 + ctqt1_01;
                gtqt1_12 = gtqt1_12 + ctqt1_12;
                gtqt2_01 = gtqt2_01 + ctqt2_01;
                gtqt2_12 = gtqt2_12 + ctqt2_12;
                gtval_01 = gtval_01 + ctval_01;
                gtval_12 = gtval_12 + ctval_12;
                gtval_01_12 = gtval_01_12 + ctval_01_12;
                gtval_12_12 = gtval_12_12 + ctval_12_12;

                // A country with one row has its line already equal to its total, so only a blank
                // line follows it.
                if (transactionRows.Length != 1)
                    txtDocument.Text = txtDocument.Text + ",,," + "Total" + ",,," +
                     String.Format("{0:0}", ctcards_01) + "," + String.Format("{0:0}", ctqt1_01) +
                     "," + String.Format("{0:0}", ctqt2_01) + "," + String.Format("{0:0}", ctval_01) +
                     "," + String.Format("{0:0}", ctval_01_12) + "," + String.Format("{0:0}", ctcards_12) +
                     "," + String.Format("{0:0}", ctqt1_12) + "," + String.Format("{0:0}", ctqt2_12) +
                     "," + String.Format("{0:0}", ctval_12) + "," + String.Format("{0:0}", ctval_12_12) + Environment.NewLine;
                else
                    txtDocument.Text = txtDocument.Text + Environment.NewLine;

            }


            // Display total of all records
            txtDocument.Text = txtDocument.Text + ",,," + "Commodity Total" + ",,," +
                  String.Format("{0:0}", gtcards_01) + "," + String.Format("{0:0}", gtqt1_01) +
                  "," + String.Format("{0:0}", gtqt2_01) + "," + String.Format("{0:0}", gtval_01) +
                  "," + String.Format("{0:0}", gtval_01_12) + "," + String.Format("{0:0}", gtcards_12) +
                  "," + String.Format("{0:0}", gtqt1_12) + "," + String.Format("{0:0}", gtqt2_12) +
                  "," + String.Format("{0:0}", gtval_12) + "," + String.Format("{0:0}", gtval_12_12) + Environment.NewLine;

            // The report reaches the file in this single write, so an exception earlier leaves
            // nothing written.
            myStreamWriter.Write(txtDocument.Text.ToString());
        }
    }
}
