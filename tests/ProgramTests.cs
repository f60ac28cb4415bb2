/*
 * Drives the Imports program end to end on the sample data under Ui.Disc. Most tests start a Form1
 * and work its menus, combo boxes, grid and buttons, then check the rows listed, the text of the
 * page shown or the files written. Actions that open dialogs are preceded by Ui.Answer calls, one
 * per dialog in the expected order. Their handlers fill in and press buttons on the form they get.
 * Two tests instead run the built program as its own process and send it keys, and one waits for a
 * printed PDF.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Imports;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void StartsOnTheDiscWithTitleAndSummary()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            Assert.Equal("Imports of Merchandise September 2026", form.Text);
            // 8 rows is the unfiltered summary list. Later tests check for it to show that a
            // filter or view has been undone.
            Assert.Equal(8, Ui.Rows(form));
            Assert.Equal("Summary File", Ui.Get<Label>(form, "lblSelectedFile").Text);
            form.Close();
        });
    }

    [Fact]
    public void StartsElsewhereThroughTheDataFolderDialog()
    {
        List<string> said = new List<string>();
        Ui.Run(() =>
        {
            // Starting from the temp folder, which holds no data, is expected to bring up the
            // data-folder dialog. The working directory is put back in the finally so the tests
            // that follow start on the data.
            Environment.CurrentDirectory = Path.GetTempPath();
            try
            {
                // The handlers follow the expected start-up dialogs in order. The first cancels
                // the folder dialog. The second answers No to the question that follows and keeps
                // its text in said. The third types Ui.Disc into the reopened folder dialog and
                // presses OK.
                Ui.Answer(Ui.Press("Cancel"));
                Ui.Answer(Ui.Note(said, "No"));
                Ui.Answer(f => { Ui.All(f).OfType<TextBox>().First().Text = Ui.Disc; Ui.Press("OK")(f); });
                Form1 form = Ui.Start();
                Assert.Contains("Do you want to quit?", said.Single());
                Assert.Equal("Imports of Merchandise September 2026", form.Text);
                Assert.Equal(8, Ui.Rows(form));
                form.Close();
            }
            finally { Environment.CurrentDirectory = Ui.Disc; }
        });
    }

    [Fact]
    public void CommodityGroupFiltersTheSummary()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // Choosing the 4-digit group 0901 leaves its 2 commodities; choosing index 0 brings
            // back all 8 rows.
            Ui.Choose(form, "comboCommodity", "0901");
            Assert.Equal(2, Ui.Rows(form));
            Assert.Equal("0901210035", Ui.Cell(form, 1, "COMMODITY"));
            Ui.Choose(form, "comboCommodity", 0);
            Assert.Equal(8, Ui.Rows(form));
            ComboBox list = Ui.Get<ComboBox>(form, "comboCommodity");
            // Selecting the first entry that starts with 87 and then pressing Enter on the box is
            // expected to filter the same way, to 2 rows.
            list.SelectedIndex = list.FindString("87");
            Ui.Enter(list);
            Assert.Equal(2, Ui.Rows(form));
            form.Close();
        });
    }

    [Fact]
    public void SearchBoxFiltersByCodeOrDescriptionAndResets()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            TextBox search = Ui.Get<TextBox>(form, "textBoxSearch");
            // A left mouse down is raised on the search box before typing. Each Text change after
            // it is expected to refilter at once: 8471 matches a code prefix, and PASSENGER
            // matches descriptions.
            Ui.Raise(search, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            search.Text = "8471";
            Assert.Equal(2, Ui.Rows(form));
            search.Text = "PASSENGER";
            Assert.Equal(2, Ui.Rows(form));
            Ui.Get<Button>(form, "btnResetSearch").PerformClick();
            Assert.Equal(8, Ui.Rows(form));
            // On the country list the same box searches country names, so CH leaves only CHINA.
            Ui.Click(form, "menuOpenCountry");
            search.Text = "CH";
            Assert.Equal("CHINA", Ui.Cell(form, 0, "CTY_NAME").Trim());
            Assert.Equal(1, Ui.Rows(form));
            form.Close();
        });
    }

    [Fact]
    public void SearchDialogPositionsTheSummaryAndCancelKeepsIt()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // Cancelling the search dialog leaves the summary at its 8 rows.
            Ui.Answer(Ui.Press("Cancel"));
            Ui.Click(form, "menuSearch");
            Assert.Equal(8, Ui.Rows(form));
            // The handler types 0901 into the dialog's first text box, makes the first result row
            // current and presses Select. The summary is then filtered to that group, and the
            // commodity box shows it.
            Ui.Answer(f =>
            {
                Ui.All(f).OfType<TextBox>().First().Text = "0901";
                DataGridView grid = Ui.All(f).OfType<DataGridView>().First();
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Ui.Press("Select")(f);
            });
            Ui.Click(form, "menuSearch");
            Assert.Equal(2, Ui.Rows(form));
            Assert.StartsWith("0901", Ui.Get<ComboBox>(form, "comboCommodity").Text);
            form.Close();
        });
    }

    [Fact]
    public void DisplaysARecordAndStepsToAnother()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // Row 2 of the summary is commodity 0901110015, which many tests use for its record
            // page, detail list and reports.
            Ui.Pick(form, 2);
            Ui.Click(form, "menuDisplayRec");
            string page = Ui.Page(form);
            Assert.Contains("0901110015 COFFEE, NOT ROASTED", page);
            Assert.Contains("708,568", page);
            // The record page brings up the Back menu item. Choosing another code in combo10
            // redraws the page for that commodity.
            Assert.True(Ui.Get<MenuItem>(form, "menuRetBrowse").Visible);
            Ui.Choose(form, "combo10", "8471300100");
            Assert.Contains("8471300100 PORTABLE", Ui.Page(form));
            form.Close();
        });
    }

    [Fact]
    public void TotalsOfTheListedCommodities()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // btnTotal totals only the rows left by the group filter, here the two 0901
            // commodities.
            Ui.Choose(form, "comboCommodity", "0901");
            Ui.Get<Button>(form, "btnTotal").PerformClick();
            string page = Ui.Page(form);
            Assert.Contains("774,335", page);
            form.Close();
        });
    }

    [Fact]
    public void TotalsOfTheListedDetailRecords()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // These are totals over the 4 country/district detail records of 0901110015. The same
            // 2,206,902 is the Commodity Total line of the IM145 CSV saved below.
            Ui.Pick(form, 2);
            Ui.Click(form, "menuDetailFile");
            Ui.Get<Button>(form, "btnTotal").PerformClick();
            string page = Ui.Page(form);
            Assert.Contains("Commodity Total", page);
            Assert.Contains("2,206,902", page);
            form.Close();
        });
    }

    [Fact]
    public void CommodityDetailListsCountriesAndDistricts()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            Ui.Pick(form, 2);
            Ui.Click(form, "menuDetailFile");
            // The detail view lists the country/district records of the picked commodity.
            // comboCTYDIST on the record page offers the same 4, so choosing BRAZIL steps the page
            // to that record.
            Assert.Equal(4, Ui.Rows(form));
            Assert.Equal("COLOMBIA", Ui.Cell(form, 0, "CTY_NAME"));
            Assert.Equal("MIAMI, FL", Ui.Cell(form, 1, "DIST_NAME"));
            Ui.Pick(form, 1);
            Ui.Click(form, "menuDisplayRec");
            Assert.Contains("Imports from COLOMBIA", Ui.Page(form));
            ComboBox ctydist = Ui.Get<ComboBox>(form, "comboCTYDIST");
            Assert.Equal(4, ctydist.Items.Count);
            Ui.Choose(form, "comboCTYDIST", "BRAZIL");
            Assert.Contains("BRAZIL", Ui.Page(form));
            form.Close();
        });
    }

    [Fact]
    public void DetailByCountryShowsTheAreasCommodity()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // Choice 1 shows the detail view by country for BRAZIL (3510). Choosing 0901110015
            // there leaves its 2 Brazil records, which are records 8 and 9 in the table tests.
            GoToArea(form, 2, 1, "BRAZIL (3510)");
            ComboBox commodities = Ui.Get<ComboBox>(form, "comboCommodity");
            Assert.True(commodities.Visible);
            Ui.Choose(form, "comboCommodity", "0901110015");
            Assert.Equal(2, Ui.Rows(form));
            Assert.Equal("3510", Ui.Cell(form, 1, "CTY_CODE"));
            Ui.Get<Button>(form, "btnTotal").PerformClick();
            Assert.Contains("Imports from BRAZIL", Ui.Page(form));
            form.Close();
        });
    }

    [Fact]
    public void BackReturnsToTheListAndCommoditySummaryToTheSummary()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            Ui.Pick(form, 2);
            Ui.Click(form, "menuDisplayRec");
            // Back returns to the list the record page came from. From the summary that is 8 rows.
            // From the detail list it is 4 rows, reached through btnReturn. menuSummaryFile goes
            // from the detail view back to the summary.
            Ui.Click(form, "menuRetBrowse");
            Assert.True(Ui.Get<DataGridView>(form, "dataGridView1").Visible);
            Assert.Equal(8, Ui.Rows(form));
            Ui.Click(form, "menuDetailFile");
            Ui.Pick(form, 1);
            Ui.Click(form, "menuDisplayRec");
            Ui.Get<Button>(form, "btnReturn").PerformClick();
            Assert.Equal(4, Ui.Rows(form));
            Ui.Click(form, "menuSummaryFile");
            Assert.Equal("Summary File", Ui.Get<Label>(form, "lblSelectedFile").Text);
            Assert.Equal(8, Ui.Rows(form));
            form.Close();
        });
    }

    [Fact]
    public void ReportsIM145AndIM146WithSubtotalsAndTotals()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            Ui.Pick(form, 2);
            Ui.Click(form, "menuIM145");
            string page = Ui.Page(form);
            Assert.Contains("Report IM145", page);
            Assert.Contains("COLOMBIA", page);
            Assert.Contains("subtotals", page);
            Assert.Contains("Commodity totals", page);
            // Changing combo10 on the report page rebuilds IM145 for the chosen commodity, which
            // lists GERMANY.
            Ui.Choose(form, "combo10", "8703230190");
            Assert.Contains("GERMANY", Ui.Page(form));
            Ui.Click(form, "menuRetBrowse");
            Ui.Pick(form, 2);
            Ui.Click(form, "menuIM146");
            page = Ui.Page(form);
            Assert.Contains("Report IM146", page);
            Assert.Contains("SubTotals", page);
            Assert.Contains("Totals", page);
            Assert.Contains("<td header='RP 1'>61", page);
            // fgetUnit turns a unit code into its name.
            Assert.Equal("Square Meters", form.fgetUnit("M2"));
            form.Close();
        });
    }

    [Fact]
    public void CountryAndDistrictListsAndTheirRecordPages()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            TextBox search = Ui.Get<TextBox>(form, "textBoxSearch");
            Ui.Click(form, "menuOpenCountry");
            Assert.Equal("Country File", Ui.Get<Label>(form, "lblSelectedFile").Text);
            // The country list has 7 rows, and the district list below has 6.
            Assert.Equal(7, Ui.Rows(form));
            // The record shown is expected to follow the search text: GER leads to Germany's page,
            // and district code 27 leads to Los Angeles.
            search.Text = "GER";
            Ui.Click(form, "menuDisplayRec");
            Assert.Contains("Imports from GERMANY", Ui.Page(form));
            Ui.Click(form, "menuRetBrowse");
            // Reopening the list after Back shows all 7 rows again, so the GER search is not
            // expected to carry over.
            Ui.Click(form, "menuOpenCountry");
            Assert.Equal(7, Ui.Rows(form));
            Ui.Click(form, "menuOpenDistrict");
            Assert.Equal("District File", Ui.Get<Label>(form, "lblSelectedFile").Text);
            search.Text = "27";
            Ui.Click(form, "menuDisplayRec");
            Assert.Contains("District - LOS ANGELES, CA", Ui.Page(form));
            Ui.Click(form, "menuRetBrowse");
            Ui.Click(form, "menuOpenDistrict");
            Assert.Equal(6, Ui.Rows(form));
            form.Close();
        });
    }

    [Fact]
    public void ConcordanceFiltersThroughItsCodeLists()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            Ui.Click(form, "menuOpenConcordance");
            Assert.Equal("Concordance File", Ui.Get<Label>(form, "lblSelectedFile").Text);
            Assert.Equal(8, Ui.Rows(form));
            // Choosing the End Use concordance fills comboConList with 4 codes and filters the
            // list to 2 rows. Picking code 21300 leaves 8471300100 first.
            Ui.Choose(form, "comboConcord", "End Use");
            ComboBox codes = Ui.Get<ComboBox>(form, "comboConList");
            Assert.Equal(4, codes.Items.Count);
            Assert.Equal(2, Ui.Rows(form));
            Ui.Choose(form, "comboConList", "21300");
            Assert.Equal("8471300100", Ui.Cell(form, 0, "COMMODITY"));
            Ui.Choose(form, "comboConcord", "Hi-Tech");
            Ui.Choose(form, "comboConList", "04");
            Assert.Equal(2, Ui.Rows(form));
            // For NAICS the test narrows the list through the search box, typing 3361, instead of
            // through comboConList.
            Ui.Choose(form, "comboConcord", "NAICS");
            TextBox search = Ui.Get<TextBox>(form, "textBoxSearch");
            search.Text = "3361";
            Assert.Equal(2, Ui.Rows(form));
            form.Close();
        });
    }

    /// <summary>
    /// Sets up the save dialog's answer with a fresh path and the format index, saves the current
    /// view through menuSaveAs, and returns the file's text.
    /// </summary>
    static string SaveList(Form1 form, int filterIndex, string ext)
    {
        string path = Ui.Temp(ext);
        Ui.Answer(Ui.SaveAs(path, filterIndex));
        Ui.Click(form, "menuSaveAs");
        return File.ReadAllText(path);
    }

    /// <summary>
    /// Every format must hold both 0901 commodities and nothing from the filtered-out 0201 rows.
    /// Formats 2 and 4 are also checked for a mark of their layout: a right-aligned HTML table row
    /// and a CNT_CHA_YR tag.
    /// </summary>
    [Theory]
    [InlineData(1, "")]
    [InlineData(2, "</tr>\n<tr align=right><td>")]
    [InlineData(3, "")]
    [InlineData(4, "<CNT_CHA_YR>")]
    public void SaveAsWritesTheFilteredListInEachFormat(int format, string mark)
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            Ui.Choose(form, "comboCommodity", "0901");
            string saved = SaveList(form, format, ".out");
            Assert.Contains("0901110015", saved);
            Assert.Contains("0901210035", saved);
            Assert.DoesNotContain("0201100010", saved);
            Assert.DoesNotContain("CARCASSES", saved);
            Assert.Contains(mark, saved);
            form.Close();
        });
    }

    [Fact]
    public void SaveAsWritesAReportAndARecordPage()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            Ui.Pick(form, 2);
            Ui.Click(form, "menuIM145");
            Assert.Contains("Report IM145", SaveList(form, 1, ".html"));
            string csv = SaveList(form, 2, ".csv");
            // In the IM145 CSV empty cells appear as consecutive commas. Its Commodity Total line
            // carries 2206902 without separators, matching the 2,206,902 of the detail total.
            Assert.Contains("COUNTRY,,CSC,DISTRICT", csv);
            Assert.Contains(",,,Commodity Total,,,111,207745,0,2206902,", csv);
            Ui.Click(form, "menuRetBrowse");
            Ui.Pick(form, 2);
            Ui.Click(form, "menuIM146");
            // Single requires exactly one line of the IM146 CSV to mention COLOMBIA; that line is
            // expected to split into 15 fields.
            string colombia = SaveList(form, 2, ".csv").Split('\n').Single(l => l.Contains("COLOMBIA"));
            Assert.Equal(15, colombia.Split(',').Length);
            Ui.Click(form, "menuRetBrowse");
            Ui.Pick(form, 2);
            Ui.Click(form, "menuDisplayRec");
            Assert.Contains("Dutiable Value", SaveList(form, 2, ".html"));
            form.Close();
        });
    }

    [Fact]
    public void DownloadsTheSelectedCommoditysGroup()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // Row 4 belongs to group 8471. menuDownload4Digit writes a header line and then its 2
            // commodities, each code in single quotes.
            Ui.Pick(form, 4);
            string path = Ui.Temp(".csv");
            Ui.Answer(Ui.SaveAs(path, 1));
            Ui.Click(form, "menuDownload4Digit");
            string[] lines = File.ReadAllLines(path);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("\"COMMODITY\",\"COMM_DESC\"", lines[0]);
            Assert.StartsWith("'8471300100',\"PORTABLE", lines[1]);
            Ui.Pick(form, 4);
            // From the detail view, menuDownload2Digit with format 2 writes a header that gives
            // each field its width, then 6 records. The first record is expected to equal the
            // twelfth line of IMP_DETL.TXT.
            Ui.Click(form, "menuDetailFile");
            path = Ui.Temp(".txt");
            Ui.Answer(Ui.SaveAs(path, 2));
            Ui.Click(form, "menuDownload2Digit");
            lines = File.ReadAllLines(path);
            Assert.Equal(7, lines.Length);
            Assert.StartsWith("\"COMMODITY(10)\",\"CTY_CODE(4)\"", lines[0]);
            Assert.Equal(File.ReadAllLines(Path.Combine(Ui.Disc, "IMP_DETL.TXT"))[11], lines[1]);
            form.Close();
        });
    }

    [Fact]
    public void DownloadsAllCommoditiesOfACountry()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            string path = Ui.Temp(".csv");
            // The first handler picks BRAZIL (3510) in the area dialog and presses OK; the second
            // names the file to save.
            Ui.Answer(f =>
            {
                ComboBox areas = Ui.All(f).OfType<ComboBox>().First();
                areas.SelectedIndex = areas.FindString("BRAZIL (3510)");
                Ui.Press("OK")(f);
            });
            Ui.Answer(Ui.SaveAs(path, 1));
            Ui.Click(form, "menuDownloadArea");
            string[] lines = File.ReadAllLines(path);
            Assert.Equal(4, lines.Length);
            // Each data line starts with the 10-digit code in single quotes, 12 characters in all.
            // Substring(12) therefore starts at the comma before the quoted country code, which
            // must be 3510 on all 3 lines.
            Assert.All(lines.Skip(1), l => Assert.StartsWith(",\"3510\",", l.Substring(12)));
            Assert.StartsWith("'0201200020'", lines[1]);
            form.Close();
        });
    }

    [Fact]
    public void PrintsTheRecordPageOnThePrinterChosen()
    {
        // The PDF is looked for in HOME/PDF, which is created beforehand. start, one second before
        // now, lets any file written during the test pass the LastWriteTime check.
        string printed = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
        Directory.CreateDirectory(printed);
        DateTime start = DateTime.Now.AddSeconds(-1);
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            Ui.Pick(form, 2);
            Ui.Click(form, "menuDisplayRec");
            Ui.Answer(Ui.Press("OK", "Print"));
            Ui.Click(form, "menuPrint");
            Assert.Contains("Dutiable Value", Ui.Get<TextBox>(form, "txtDocument").Text);
            form.Close();
        });
        FileInfo pdf = null;
        // Polls every half second, for up to 60 tries or about 30 seconds, for a non-empty PDF not
        // older than start.
        for (int i = 0; i < 60 && pdf == null; i++)
        {
            Thread.Sleep(500);
            pdf = new DirectoryInfo(printed).GetFiles("*.pdf").FirstOrDefault(f => f.LastWriteTime >= start && f.Length > 0);
        }
        Assert.NotNull(pdf);
        // pdftotext with -layout keeps each printed line together, so the label and both values
        // are expected in one run of text.
        Process text = Process.Start(new ProcessStartInfo("pdftotext", "-layout " + pdf.FullName + " -") { RedirectStandardOutput = true, UseShellExecute = false });
        Assert.Contains("Dutiable Value 708,568 4,738,262", text.StandardOutput.ReadToEnd());
    }

    /// <summary>Runs the program from folder, types keys into the window named title; its exit code.</summary>
    static int RunProgram(string folder, string title, string keys)
    {
        // The program is expected next to the test assembly and is run under mono. As the
        // temp-folder tests show, the working directory decides whether the data-folder dialog
        // appears.
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Imports.exe");
        Process program = Process.Start(new ProcessStartInfo("mono", exe) { WorkingDirectory = folder, UseShellExecute = false });
        try
        {
            // xdotool waits until a visible window with the title exists, focuses it and sends the
            // keys. The wait for xdotool itself is capped at 30 seconds.
            Process.Start("xdotool", "search --sync --onlyvisible --name \"" + title + "\" windowfocus --sync key " + keys).WaitForExit(30000);
            Assert.True(program.WaitForExit(30000));
            return program.ExitCode;
        }
        finally
        {
            // A program still running after a failed wait or assertion is killed, so it does not
            // outlive the test.
            if (!program.HasExited) program.Kill();
        }
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        // Alt+F opens the File menu and x is expected to choose Exit, ending with code 0.
        Assert.Equal(0, RunProgram(Ui.Disc, "Imports of Merchandise", "alt+f sleep 1 key x"));
    }

    [Fact]
    public void QuittingFromTheDataFolderDialogEndsTheProgram()
    {
        // Escape cancels the data-folder dialog. The keys then wait for the message box with an
        // empty title and press Return on its default button, which is expected to quit with code
        // 0.
        Assert.Equal(0, RunProgram(Path.GetTempPath(), "Data Folder", "Escape sleep 2 search --sync --onlyvisible --name \"^$\" windowfocus --sync key Return"));
    }

    [Fact]
    public void EnterOnARowDisplaysItsRecord()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // Row 6 is 8703230190. Enter on the grid is expected to open the same record page as
            // menuDisplayRec.
            Ui.Pick(form, 6);
            Ui.Enter(Ui.Get<DataGridView>(form, "dataGridView1"));
            Assert.Contains("8703230190 PASSENGER CARS", Ui.Page(form));
            form.Close();
        });
    }

    [Fact]
    public void DetailByDistrictShowsTheAreasCommodity()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // Choice 2 filters by district. All three records for 8471300100 in district 27 carry
            // DIST_ENTRY 27.
            GoToArea(form, 4, 2, "LOS ANGELES, CA (27)");
            Ui.Choose(form, "comboCommodity", "8471300100");
            Assert.Equal(3, Ui.Rows(form));
            Assert.All(Enumerable.Range(0, 3), i => Assert.Equal("27", Ui.Cell(form, i, "DIST_ENTRY")));
            // Setting comboChoice back to index 0 is expected to show combo10 and hide comboArea.
            Ui.Choose(form, "comboChoice", 0);
            Assert.True(Ui.Get<ComboBox>(form, "combo10").Visible);
            Assert.False(Ui.Get<ComboBox>(form, "comboArea").Visible);
            form.Close();
        });
    }

    [Fact]
    public void SearchDialogPicksFromTheAreasCommoditiesAndInAReport()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            GoToArea(form, 2, 1, "BRAZIL (3510)");
            // From an area's detail view, the pick leaves that area's single record for the code.
            // From the IM146 report, the report switches to the picked commodity.
            Ui.Answer(Pick("0201200020"));
            Ui.Click(form, "menuSearch");
            Assert.Equal(1, Ui.Rows(form));
            Assert.Equal("0201200020", Ui.Cell(form, 0, "COMMODITY"));
            Ui.Click(form, "menuSummaryFile");
            Ui.Pick(form, 2);
            Ui.Click(form, "menuIM146");
            Ui.Answer(Pick("8703240140"));
            Ui.Click(form, "menuSearch");
            Assert.Contains("8703240140", Ui.Page(form));
            Assert.Contains("GERMANY", Ui.Page(form));
            form.Close();
        });
    }

    /// <summary>From the summary's row, the detail view by country (1) or district (2) of an area, after Go.</summary>
    static void GoToArea(Form1 form, int row, int choice, string area)
    {
        Ui.Pick(form, row);
        Ui.Click(form, "menuDetailFile");
        Ui.Choose(form, "comboChoice", choice);
        Ui.Choose(form, "comboArea", area);
        Ui.Get<Button>(form, "btnSelectArea").PerformClick();
    }

    /// <summary>
    /// Builds a search-dialog handler. It types code into the first text box and makes the first
    /// result row current, so that Select has a row to act on.
    /// </summary>
    static Action<Form> Pick(string code)
    {
        return f =>
        {
            Ui.All(f).OfType<TextBox>().First().Text = code;
            DataGridView grid = Ui.All(f).OfType<DataGridView>().First();
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Ui.Press("Select")(f);
        };
    }

    [Fact]
    public void CancelledAreaDownloadSavesNothing()
    {
        Ui.Run(() =>
        {
            Form1 form = Ui.Start();
            // Cancel in the area dialog leaves AreaSelected empty, and no save-dialog answer is
            // set up, because nothing is saved.
            Ui.Answer(Ui.Press("Cancel"));
            Ui.Click(form, "menuDownloadArea");
            Assert.Equal("", form.AreaSelected);
            form.Close();
        });
    }
}
