/*
 * Menu and key handlers that switch the main window between file views, run the commodity search
 * dialog and save whatever view is showing. The text of lblSelectedFile works as shared state:
 * handlers compare it with "Summary File", "Detail File", "Country File", "District File",
 * "Concordance File" or a "Report" prefix to decide which controls to show and which list to pass
 * to Form2. After the modal search returns, menuSearch_Click reads m_commoditySelected and uses it
 * to reposition combo10 or comboCommodity. Saving picks its file filter from whether the grid or
 * the web browser is visible, then writes through SaveBrowseRecords, the page written for the
 * browser or SaveReportAsCSV.
 */
namespace Imports
{
    using CodeBase;
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the save dialog's filter from the visible view and then writes the file. The
        /// grid-only view offers CSV, HTML, TXT and XML. A report in the browser offers HTML or
        /// CSV, and any other browser page offers only HTML.
        /// </summary>
        private void menuSaveAs_Click(object sender, EventArgs e)
        {
            string filename = "";
            this.sdlgFile.DefaultExt = "txt";
            this.sdlgFile.AddExtension = true;
            if (this.dataGridView1.Visible && !this.webBrowser1.Visible)
            {
                this.sdlgFile.Filter = "Excel File (*.csv)|*.csv|HTML File (*.html)|*.html|TXT File (*.txt)|*.txt|TXT File (*.xml)|*.xml|All files|*.*";
            }
            else if (this.webBrowser1.Visible)
            {
                // Substring(0, 6) requires the label text to be at least six characters long.
                if (this.lblSelectedFile.Text.ToString().Substring(0, 6) == "Report")
                {
                    this.sdlgFile.Filter = "Text files (*.html)|*.html|Excel File (*.csv)|*.csv|All files|*.*";
                }
                else
                {
                    this.sdlgFile.Filter = "Text files (*.html)|*.html|All files|*.*";
                }
            }
            else
            {
                // Reached when the browser is hidden and the grid is also hidden.
                this.sdlgFile.Filter = "Text files (*.txt)|*.txt|All files|*.*";
            }
            if (this.sdlgFile.ShowDialog() == DialogResult.OK)
            {
                StreamWriter writer = null;
                filename = this.sdlgFile.FileName;
                try
                {
                    // CreateText replaces any existing file of that name.
                    writer = System.IO.File.CreateText(filename);
                    // If neither the grid nor the browser is visible, the file is created but
                    // nothing is written to it.
                    if (this.dataGridView1.Visible && !this.webBrowser1.Visible)
                    {
                        this.SaveBrowseRecords(writer);
                    }
                    else if (this.webBrowser1.Visible)
                    {
                        // FilterIndex is 1-based, and index 1 is HTML in both browser filters. Any
                        // other choice on a report goes to SaveReportAsCSV. For example, picking
                        // "All files" on a report gives index 3, and that choice produces CSV
                        // output; any other page is written as HTML.
                        if (this.sdlgFile.FilterIndex == 1 || !this.lblSelectedFile.Text.StartsWith("Report"))
                        {
                            writer.Write(this.fShownPage());
                        }
                        else
                        {
                            this.SaveReportAsCSV(writer);
                        }
                    }
                    writer.Flush();
                }
                catch (Exception exception)
                {
                    // Failures from both creating the file and writing to it land here. The
                    // finally block still closes the writer.
                    MessageBox.Show("File could not be created or written to." + Environment.NewLine + "Please verify that the filename is correct, and that you have write permissions for the desired directory." + Environment.NewLine + Environment.NewLine + "Exception: " + exception.Message);
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Close();
                    }
                }
            }
        }

        private void menuDisplayRec_Click(object sender, EventArgs e)
        {
            this.fPrepareDetailRec();
        }

        /// <summary>
        /// Opens Form2 with a commodity list chosen for the current view. The concordance view is
        /// excluded. showSearch is false when a detail view by country or district has no area
        /// selected, or when neither commodity list is showing, and in that case the dialog is not
        /// shown.
        /// </summary>
        private void menuSearch_Click(object sender, EventArgs e)
        {
            if (this.lblSelectedFile.Text != "Concordance File")
            {
                bool showSearch;
                showSearch = true;
                if (this.lblSelectedFile.Text.ToString().Trim() == "Detail File")
                {
                    // Choice index 0 searches the full aCommodity list. Any other choice searches
                    // aUcommodity and also passes the selected area's text.
                    if (this.comboChoice.SelectedIndex == 0)
                    {
                        this.frmSearch = new Form2(this.aCommodity, "Detail", this.comboChoice.SelectedIndex, "");
                    }
                    else if (this.comboArea.SelectedIndex > -1)
                    {
                        this.frmSearch = new Form2(this.aUcommodity, "Detail", this.comboChoice.SelectedIndex, this.comboArea.Items[this.comboArea.SelectedIndex].ToString());
                    }
                    else
                    {
                        showSearch = false;
                        MessageBox.Show("Please select a country or a district!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else if (this.lblSelectedFile.Text.ToString().Substring(0, 6) == "Report")
                {
                    this.frmSearch = new Form2(this.aCommodity, "Detail", this.comboChoice.SelectedIndex, "");
                }
                else
                {
                    // The summary view searches ten-digit codes when combo10 is showing, and
                    // searches aHS when comboCommodity is showing.
                    if (this.combo10.Visible)
                    {
                        this.frmSearch = new Form2(this.aCommodity, "Summary", this.comboChoice.SelectedIndex, "");
                    }
                    else if (this.comboCommodity.Visible)
                    {
                        this.frmSearch = new Form2(this.aHS, "Summary", this.comboChoice.SelectedIndex, "");
                    }
                    else
                    {
                        showSearch = false;
                    }
                }
                if (showSearch)
                {
                    this.frmSearch.ShowDialog(this);
                    // An empty selection is treated as a cancelled search, so the view is left
                    // unchanged.
                    if (this.m_commoditySelected.ToString().Trim().Length > 0)
                    {
                        if (this.lblSelectedFile.Text == "Summary File")
                        {
                            string LHScode;
                            // The first ten characters hold the commodity code. For example, a
                            // four-digit code padded to ten becomes "0101" after Trim, and
                            // FindString then selects the first combo item that starts with it.
                            LHScode = this.m_commoditySelected.Substring(0, 10).Trim();
                            this.comboCommodity.SelectedIndex = this.comboCommodity.FindString(LHScode);

                            // Quotes are doubled for DataView expression syntax. The LIKE pattern
                            // matches by prefix, so "0101" gives "COMMODITY like '0101%'" and
                            // shows every code under that heading.
                            this.cTable.DefaultView.RowFilter = "COMMODITY like '" + this.m_commoditySelected.ToString().Substring(0, 10).Trim().Replace("'", "''") + "%'";
                            if (!this.dataGridView1.Visible)
                            {
                                this.fDispTotal("YES");
                            }
                            // Only a full ten-character code switches the display from
                            // comboCommodity to combo10.
                            if (this.m_commoditySelected.Substring(0, 10).Trim().Length == 10)
                            {
                                this.combo10.Visible = true;
                                this.combo10.Enabled = true;
                                this.combo10.SelectedIndex = this.combo10.FindString(this.m_commoditySelected.Substring(0, 10));
                                this.comboCommodity.Visible = false;
                                this.comboCommodity.Enabled = false;
                            }
                        }
                        else if (this.lblSelectedFile.Text.ToString().Substring(0, 11) == "Detail File")
                        {
                            if (this.comboChoice.SelectedIndex > 0)
                            {
                                if (this.comboCommodity.Visible)
                                {
                                    // Sorting first makes IndexOf return the position in sorted
                                    // order. That position is then used directly as the
                                    // comboCommodity index, so the combo items must be in the same
                                    // sorted order.
                                    this.aUcommodity.Sort();
                                    this.comboCommodity.SelectedIndex = this.aUcommodity.IndexOf(this.m_commoditySelected);
                                }
                                this.fcomboCommodityDetailFile("YES", this.m_commoditySelected.ToString().Substring(0, 10));
                            }
                            else
                            {
                                // If the commodity is not in aCommodity, IndexOf returns -1 and
                                // setting that value clears the combo selection.
                                this.combo10.SelectedIndex = this.aCommodity.IndexOf(this.m_commoditySelected);
                                this.fComm10DetailChanged("");
                            }
                        }
                        else if (this.lblSelectedFile.Text.ToString().Substring(0, 6) == "Report")
                        {
                            this.combo10.SelectedIndex = this.aCommodity.IndexOf(this.m_commoditySelected);
                            this.fComm10ReportChanged("YES", "");
                        }
                    }
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here once its result has been read.
                    this.frmSearch.Dispose();
                }
            }
        }

        /// <summary>
        /// Resets to the detail view, with choice 0 and the first commodity. combo10 is shown and
        /// enabled again after the setup calls, so it stays visible whatever those calls set.
        /// </summary>
        private void menuDetailFile_Click(object sender, EventArgs e)
        {
            this.comboChoice.SelectedIndex = 0;
            this.combo10.Visible = true;
            this.combo10.Enabled = true;
            this.combo10.SelectedIndex = 0;
            this.fDetailBtnClick();
            this.fToolboxSetup("Detail");
            this.lblCategory.Visible = true;
            this.lblCategory.Text = "Select commodity by";
            this.lblArea.Visible = false;
            this.comboCommodity.Visible = false;
            this.comboChoice.Focus();
            this.combo10.Visible = true;
            this.combo10.Enabled = true;
        }

        /// <summary>
        /// Switches to the summary view and hides the concordance list if it is showing.
        /// </summary>
        private void menuSummaryFile_Click(object sender, EventArgs e)
        {
            this.comboChoice.Visible = false;
            this.comboArea.Visible = true;
            this.btnSelectArea.Visible = false;
            this.lblArea.Visible = false;
            this.fSummaryBtnClick();
            if (this.comboConList.Visible)
            {
                this.comboConList.Visible = false;
                this.comboConList.Enabled = false;
            }
        }

        private void menuRetBrowse_Click(object sender, EventArgs e)
        {
            this.fbtnReturn_menuReturn();
        }

        /// <summary>
        /// Restores the browse controls after a record or report view, choosing them by the current
        /// label text. The concordance branch repeats the steps of menuSummaryFile_Click.
        /// </summary>
        private void fbtnReturn_menuReturn()
        {
            this.btnReturn.Visible = false;
            this.fRetBrowseClick();
            if (this.lblSelectedFile.Text.Trim() == "Detail File")
            {
                this.lblCategory.Text = "Select commodity by";
                // A choice above 0 means browsing by country or district, and in that mode the
                // report menu is hidden.
                if (this.comboChoice.SelectedIndex > 0)
                {
                    this.menuReport.Visible = false;
                    this.lblCategory.Visible = true;
                    this.btnSelectArea.Visible = true;
                }
                else
                {
                    this.menuReport.Visible = true;
                }
            }
            else if (this.lblSelectedFile.Text == "Summary File")
            {
                this.menuReport.Visible = true;
                this.comboChoice.Visible = false;
                this.lblArea.Visible = false;
            }
            else if ((this.lblSelectedFile.Text.Trim() == "Country File") || (this.lblSelectedFile.Text == "District File"))
            {
                this.comboArea.Visible = false;
                this.combo10.Visible = false;
                this.comboCommodity.Visible = false;
                this.menuDisplayRec.Visible = true;
                this.menuReport.Visible = false;
            }
            else if (this.lblSelectedFile.Text == "Concordance File")
            {
                this.comboChoice.Visible = false;
                this.comboArea.Visible = true;
                this.btnSelectArea.Visible = false;
                this.fSummaryBtnClick();
                if (this.comboConList.Visible)
                {
                    this.comboConList.Visible = false;
                    this.comboConList.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The label is set to "Report IM145" after fCallReport runs. The "Report" prefix checks in
        /// the save and search handlers depend on this text.
        /// </summary>
        private void menuIM145_Click(object sender, EventArgs e)
        {
            this.btnSelectArea.Visible = false;
            this.fCallReport("IM145");
            this.lblSelectedFile.Visible = true;
            this.lblSelectedFile.Text = "Report IM145";
            this.menuRetBrowse.Visible = true;
            this.menuDetailFile.Visible = false;
            this.menuDisplayRec.Visible = false;
            this.menuReport.Visible = true;
        }

        private void menuIM146_Click(object sender, EventArgs e)
        {
            this.btnSelectArea.Visible = false;
            this.fCallReport("IM146");
            this.lblSelectedFile.Visible = true;
            this.lblSelectedFile.Text = "Report IM146";
            this.menuRetBrowse.Visible = true;
            this.menuDetailFile.Visible = false;
            this.menuDisplayRec.Visible = false;
            this.menuReport.Visible = true;
        }

        /// <summary>
        /// Close is followed by Application.Exit so that every message loop ends, and not only this
        /// form.
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.Close();
            Application.Exit();
        }

        /// <summary>
        /// Enter matches the typed text against the list by prefix, using case-insensitive
        /// FindString. For example, typing "0101" selects the first item that starts with "0101"
        /// and then commits the change. When nothing matches, the first item is selected.
        /// </summary>
        private void combo10_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int val;
            if (e.KeyCode == Keys.Return)
            {
                val = this.combo10.FindString(this.combo10.Text);
                if (val > -1)
                {
                    this.combo10.SelectedIndex = val;
                    this.fcombo10_SelectionChangeCommitted();
                }
                else
                {
                    MessageBox.Show("No match found!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.combo10.SelectedIndex = 0;
                }
                this.combo10.Focus();
            }
        }

        private void comboChoice_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter resets the displayed text to the prompt.
                this.comboChoice.Text = "Select an item";
                this.comboChoice.Refresh();
            }
        }

        private void comboArea_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                int index;
                // Prefix match works as in combo10; on a miss the first area is selected with no
                // message.
                index = this.comboArea.FindString(this.comboArea.Text);
                if (index > -1)
                {
                    this.comboArea.SelectedIndex = index;
                    this.HideStatusIndicators();
                    this.comboArea.Focus();
                }
                else
                {
                    this.comboArea.SelectedIndex = 0;
                    this.comboArea.Focus();
                }
            }
        }

        /// <summary>
        /// The meaning of the selection depends on DataSource. With no DataSource, each item is
        /// fixed-width text for a country and district of the grid's current commodity. ctyTable
        /// and distTable switch to whole-country or whole-district records.
        /// </summary>
        private void comboCTYDIST_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string country;
            if (this.comboCTYDIST.DataSource == null)
            {
                string dist;
                DataRow[] rows;
                // The country name fills the first 30 characters of the item text, and the
                // district name follows them.
                country = this.comboCTYDIST.Items[this.comboCTYDIST.SelectedIndex].ToString().Substring(0, 30).Trim();
                dist = this.comboCTYDIST.Items[this.comboCTYDIST.SelectedIndex].ToString().Substring(30).Trim();
                // Quotes are doubled in every value, and rows[0] below requires at least one
                // matching detail row.
                rows = this.dTable.Select("COMMODITY='" + this.dataGridView1.Rows[this.dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Replace("'", "''") + "' and CTY_NAME='" + country.Replace("'", "''") + "' and DIST_NAME='" + dist.Replace("'", "''") + "'");
                this.DisplayRecord(this.lblSelectedComm.Text.Substring(0, 10), "NO", rows[0], "detail", "Grid");
            }
            else if (this.comboCTYDIST.DataSource == this.ctyTable)
            {
                // detailOn records which kind of record is shown, and the units and summary label
                // are cleared for it.
                this.detailOn = "CTY";
                this.Unit1 = "";
                this.Unit2 = "";
                this.lblSummCom.Text = "";
                // SelectedValue holds the country code, which is looked up in CTY_CODE.
                DataRow[] rows = this.ctyTable.Select("CTY_CODE = '" + this.comboCTYDIST.SelectedValue.ToString().Replace("'", "''") + "'");
                this.lblCountry.Text = "Import from " + rows[0]["CTY_NAME"].ToString().Trim();
                this.DisplayRecord("", "NO", rows[0], "CTY", "country");
                this.comboCommodity.Visible = false;
                this.menuReport.Visible = false;
                this.combo10.Visible = false;
            }
            else if (this.comboCTYDIST.DataSource == this.distTable)
            {
                this.detailOn = "DIST";
                this.Unit1 = "";
                this.Unit2 = "";
                this.lblSummCom.Text = "";
                // SelectedValue holds the district entry, which is looked up in DIST_ENTRY.
                DataRow[] rows = this.distTable.Select("DIST_ENTRY = '" + this.comboCTYDIST.SelectedValue.ToString().Replace("'", "''") + "'");
                this.lblCountry.Text = "Exports to " + rows[0]["DIST_NAME"].ToString().Trim();
                this.DisplayRecord("", "NO", rows[0], "DIST", "dist");
                this.comboCommodity.Visible = false;
                this.menuReport.Visible = false;
                this.combo10.Visible = false;
            }
        }

        /// <summary>
        /// Runs each time the File menu opens, so the download caption follows the current view.
        /// For example, it reads "Download Summary File" in the summary view.
        /// </summary>
        private void menuFile_Select(object sender, EventArgs e)
        {
            this.menuSaveCommodity.Text = "Download " + this.lblSelectedFile.Text.Trim();
        }
    }
}
