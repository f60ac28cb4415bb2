using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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
            Environment.CurrentDirectory = Path.GetTempPath();
            try
            {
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
            Ui.Choose(form, "comboCommodity", "0901");
            Assert.Equal(2, Ui.Rows(form));
            Assert.Equal("0901210035", Ui.Cell(form, 1, "COMMODITY"));
            Ui.Choose(form, "comboCommodity", 0);
            Assert.Equal(8, Ui.Rows(form));
            ComboBox list = Ui.Get<ComboBox>(form, "comboCommodity");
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
            Ui.Raise(search, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            search.Text = "8471";
            Assert.Equal(2, Ui.Rows(form));
            search.Text = "PASSENGER";
            Assert.Equal(2, Ui.Rows(form));
            Ui.Get<Button>(form, "btnResetSearch").PerformClick();
            Assert.Equal(8, Ui.Rows(form));
            Ui.Click(form, "menuItem11");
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
            Ui.Answer(Ui.Press("Cancel"));
            Ui.Click(form, "menuSearch");
            Assert.Equal(8, Ui.Rows(form));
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
            Ui.Pick(form, 2);
            Ui.Click(form, "menuDisplayRec");
            string page = Ui.Page(form);
            Assert.Contains("0901110015 COFFEE, NOT ROASTED", page);
            Assert.Contains("708,568", page);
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
            Ui.Choose(form, "comboCommodity", "0901");
            Ui.Get<Button>(form, "btnTotal").PerformClick();
            string page = Ui.Page(form);
            Assert.Contains("774,335", page);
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
            Ui.Pick(form, 2);
            Ui.Click(form, "menuDetailFile");
            Ui.Choose(form, "comboChoice", 1);
            Ui.Choose(form, "comboArea", "BRAZIL (3510)");
            Ui.Get<Button>(form, "btnSelectArea").PerformClick();
            ComboBox commodities = Ui.Get<ComboBox>(form, "comboCommodity");
            Assert.True(commodities.Visible);
            Ui.Choose(form, "comboCommodity", "0901110015");
            Assert.Equal(2, Ui.Rows(form));
            Assert.Equal("3510", Ui.Cell(form, 1, "CTY_CODE"));
            form.Close();
        });
    }
}
