/*
 * Declares the main window's controls, menus and working fields, and builds them in
 * InitializeComponent. Each control is created, placed and sized, given its event handlers, then
 * added to the form, and the main menu is attached at the end. Four views (the rich text box, the
 * document text box, the web browser and the grid) share the area starting near (6, 99), so which
 * one shows depends on their Visible flags. Most labels, combo boxes and buttons start hidden.
 * Dispose releases the component container that InitializeComponent fills.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace Imports
{
    /// <summary>
    /// Class <c>Form 1 inherits the Form.</c> It contains all client controls and
    /// event handlers of the application.
    /// </summary>
    public partial class Form1 : Form
    {
        private RichTextBox richTextBox_Summ;
        private Label lblSelectedDesc;
        private Label label1;
        private SaveFileDialog saveFileDialog1;
        private SaveFileDialog sdlgFile;
        private Label lblSelectedDigit;
        private Label lblSelectedFile;
        private Label lblSummCom;
        private Label lblCountry;
        private Label lblDistrict;
        private TextBox txtDocument;
        private WebBrowser webBrowser1;
        private Label lblSelectedComm;
        private ComboBox comboConcord;
        private TextBox textBoxSearch;
        private Button btnResetSearch;
        private ComboBox comboConList;
        private Button btnTotal;
        private Label lblTotal;
        private ComboBox combo10;
        private ComboBox comboArea;
        private ComboBox comboChoice;
        private Button btnReturn;
        private DataGridView dataGridView1;
        private Label lblCategory;
        protected ComboBox comboCommodity;
        private MainMenu mnuMain;
        private MenuItem menuFile;
        private MenuItem mnuExit;
        private MenuItem menuSaveCommodity;
        private MenuItem menuDownload2Digit;
        private MenuItem menuDownload4Digit;
        private MenuItem menuDownload6Digit;
        private MenuItem menuDownload10Digit;
        private MenuItem menuDownloadArea;
        private MenuItem menuopenFile;
        private MenuItem menuPrint;
        private MenuItem menuSaveAs;
        private MenuItem menuOpenConcordance;
        private MenuItem menuOpenCountry;
        private MenuItem menuOpenDistrict;
        private MenuItem menuSearch;
        private MenuItem menuDisplayRec;
        private MenuItem menuDetailFile;
        private MenuItem menuRetBrowse;
        private MenuItem menuSummaryFile;
        private MenuItem menuReport;
        private MenuItem menuIM145;
        private MenuItem menuIM146;
        private Button btnSelectArea;
        private ComboBox comboCTYDIST;
        private Label lblArea;
        private FileStream fs;
        private string[,] aUnit12;
        private string[,] com_struct;
        private string[,] detl_struct;
        private string[,] cty_struct;
        private string[,] dist_struct;
        private string detailOn;
        private String Unit1, Unit2;
        private int comfld;
        private int comtot;
        private int detlfld;
        private int detltot;
        private int ctyfld;
        private int ctytot;
        private int distfld;
        private int disttot;
        private frmStatus fStatus;
        private Form2 frmSearch;
        private Form3 frmDataPath;
        private Form4 frmDwnLoad;
        private int mtotlen;
        private string OptPrt;
        private string m_AreaSelected;
        /// <summary>
        /// Static, so one value is shared by every Form1 instance.
        /// </summary>
        private static int intCurrentChar;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is assigned only in InitializeComponent, so the null test keeps disposal
            // from failing if that never ran; the container owns items such as mnuMain, which is
            // created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base Form still releases its own
            // resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit on the grid and SuspendLayout hold back layout while properties are set, and
        /// the EndInit, ResumeLayout and PerformLayout at the end apply it once. The grid's default
        /// cell style shows a numeric 1234567 as 1,234,567, right-aligned. KeyPreview lets the form
        /// see keystrokes before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            this.richTextBox_Summ = new RichTextBox();
            this.lblSelectedDesc = new Label();
            this.pdoc = new PrintDocument();
            this.label1 = new Label();
            this.saveFileDialog1 = new SaveFileDialog();
            this.sdlgFile = new SaveFileDialog();
            this.lblSelectedDigit = new Label();
            this.lblSelectedFile = new Label();
            this.lblSummCom = new Label();
            this.lblCountry = new Label();
            this.lblDistrict = new Label();
            this.txtDocument = new TextBox();
            this.webBrowser1 = new WebBrowser();
            this.lblSelectedComm = new Label();
            this.comboConcord = new ComboBox();
            this.textBoxSearch = new TextBox();
            this.btnResetSearch = new Button();
            this.comboConList = new ComboBox();
            this.btnTotal = new Button();
            this.lblTotal = new Label();
            this.combo10 = new ComboBox();
            this.comboCommodity = new ComboBox();
            this.comboArea = new ComboBox();
            this.comboChoice = new ComboBox();
            this.dataGridView1 = new DataGridView();
            this.btnReturn = new Button();
            this.lblCategory = new Label();
            this.mnuMain = new MainMenu(this.components);
            this.menuFile = new MenuItem();
            this.menuSaveCommodity = new MenuItem();
            this.menuDownload2Digit = new MenuItem();
            this.menuDownload4Digit = new MenuItem();
            this.menuDownload6Digit = new MenuItem();
            this.menuDownload10Digit = new MenuItem();
            this.menuDownloadArea = new MenuItem();
            this.menuopenFile = new MenuItem();
            this.menuOpenConcordance = new MenuItem();
            this.menuOpenCountry = new MenuItem();
            this.menuOpenDistrict = new MenuItem();
            this.menuPrint = new MenuItem();
            this.menuSaveAs = new MenuItem();
            this.mnuExit = new MenuItem();
            this.menuSearch = new MenuItem();
            this.menuDetailFile = new MenuItem();
            this.menuSummaryFile = new MenuItem();
            this.menuDisplayRec = new MenuItem();
            this.menuRetBrowse = new MenuItem();
            this.menuReport = new MenuItem();
            this.menuIM145 = new MenuItem();
            this.menuIM146 = new MenuItem();
            this.btnSelectArea = new Button();
            this.comboCTYDIST = new ComboBox();
            this.lblArea = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // richTextBox_Summ
            // 
            this.richTextBox_Summ.Font = new Font("Courier New", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox_Summ.Location = new Point(6, 101);
            this.richTextBox_Summ.Name = "richTextBox_Summ";
            this.richTextBox_Summ.Size = new Size(971, 373);
            this.richTextBox_Summ.TabIndex = 3;
            this.richTextBox_Summ.Text = "";
            // 
            // lblSelectedDesc
            // 
            this.lblSelectedDesc.AutoSize = true;
            this.lblSelectedDesc.BackColor = SystemColors.ActiveCaptionText;
            this.lblSelectedDesc.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblSelectedDesc.Location = new Point(163, 4);
            this.lblSelectedDesc.Name = "lblSelectedDesc";
            this.lblSelectedDesc.Size = new Size(0, 16);
            this.lblSelectedDesc.TabIndex = 104;
            this.lblSelectedDesc.Visible = false;
            // 
            // pdoc
            // 
            this.pdoc.PrintPage += new PrintPageEventHandler(this.pdoc_PrintPage);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = SystemColors.Control;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.label1.Location = new Point(12, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 16);
            this.label1.TabIndex = 100;
            this.label1.Text = "           ";
            this.label1.Visible = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.InitialDirectory = "C:\\";
            // 
            // sdlgFile
            // 
            this.sdlgFile.InitialDirectory = "C:\\";
            // 
            // lblSelectedDigit
            // 
            this.lblSelectedDigit.AutoSize = true;
            this.lblSelectedDigit.Location = new Point(27, 101);
            this.lblSelectedDigit.Name = "lblSelectedDigit";
            this.lblSelectedDigit.Size = new Size(41, 13);
            this.lblSelectedDigit.TabIndex = 105;
            this.lblSelectedDigit.Text = "label17";
            this.lblSelectedDigit.Visible = false;
            // 
            // lblSelectedFile
            // 
            this.lblSelectedFile.AutoSize = true;
            this.lblSelectedFile.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedFile.Location = new Point(470, 24);
            this.lblSelectedFile.Name = "lblSelectedFile";
            this.lblSelectedFile.Size = new Size(59, 16);
            this.lblSelectedFile.TabIndex = 2;
            this.lblSelectedFile.Text = "label17";
            // 
            // lblSummCom
            // 
            this.lblSummCom.AutoSize = true;
            this.lblSummCom.BackColor = SystemColors.ActiveCaptionText;
            this.lblSummCom.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSummCom.Location = new Point(24, 99);
            this.lblSummCom.Name = "lblSummCom";
            this.lblSummCom.Size = new Size(66, 15);
            this.lblSummCom.TabIndex = 107;
            this.lblSummCom.Text = "lblsummm";
            this.lblSummCom.Visible = false;
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.BackColor = SystemColors.ActiveCaptionText;
            this.lblCountry.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCountry.Location = new Point(24, 120);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new Size(61, 15);
            this.lblCountry.TabIndex = 101;
            this.lblCountry.Text = "lblCountry";
            this.lblCountry.Visible = false;
            // 
            // lblDistrict
            // 
            this.lblDistrict.AutoSize = true;
            this.lblDistrict.BackColor = SystemColors.ActiveCaptionText;
            this.lblDistrict.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDistrict.Location = new Point(247, 120);
            this.lblDistrict.Name = "lblDistrict";
            this.lblDistrict.Size = new Size(60, 15);
            this.lblDistrict.TabIndex = 102;
            this.lblDistrict.Text = "lblDistrict ";
            this.lblDistrict.Visible = false;
            // 
            // txtDocument
            // 
            this.txtDocument.AccessibleDescription = "TextBox to contain text for printing";
            this.txtDocument.AccessibleName = "TextBox for printing";
            this.txtDocument.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDocument.Location = new Point(6, 99);
            this.txtDocument.Multiline = true;
            this.txtDocument.Name = "txtDocument";
            this.txtDocument.ScrollBars = ScrollBars.Vertical;
            this.txtDocument.Size = new Size(971, 430);
            this.txtDocument.TabIndex = 158;
            this.txtDocument.Visible = false;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new Point(6, 99);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(971, 449);
            this.webBrowser1.TabIndex = 19;
            // 
            // lblSelectedComm
            // 
            this.lblSelectedComm.AutoSize = true;
            this.lblSelectedComm.BackColor = SystemColors.ActiveCaptionText;
            this.lblSelectedComm.Location = new Point(23, 101);
            this.lblSelectedComm.Name = "lblSelectedComm";
            this.lblSelectedComm.Size = new Size(88, 13);
            this.lblSelectedComm.TabIndex = 103;
            this.lblSelectedComm.Text = "lblSelectedComm";
            this.lblSelectedComm.Visible = false;
            // 
            // comboConcord
            // 
            this.comboConcord.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboConcord.FormattingEnabled = true;
            this.comboConcord.Location = new Point(6, 45);
            this.comboConcord.Name = "comboConcord";
            this.comboConcord.Size = new Size(211, 21);
            this.comboConcord.TabIndex = 14;
            this.comboConcord.Visible = false;
            this.comboConcord.SelectionChangeCommitted += new EventHandler(this.comboConcord_SelectionChangeCommitted);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.AccessibleDescription = "Enter search here";
            this.textBoxSearch.Location = new Point(232, 46);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new Size(183, 20);
            this.textBoxSearch.TabIndex = 15;
            this.textBoxSearch.Text = "Enter search here.";
            this.textBoxSearch.Visible = false;
            this.textBoxSearch.MouseDown += new MouseEventHandler(this.textBoxSearch_MouseDown);
            this.textBoxSearch.TextChanged += new EventHandler(this.textBoxSearch_TextChanged);
            // 
            // btnResetSearch
            // 
            this.btnResetSearch.AccessibleDescription = "Reset button";
            this.btnResetSearch.Location = new Point(421, 44);
            this.btnResetSearch.Name = "btnResetSearch";
            this.btnResetSearch.Size = new Size(43, 23);
            this.btnResetSearch.TabIndex = 16;
            this.btnResetSearch.Text = "Reset";
            this.btnResetSearch.UseVisualStyleBackColor = true;
            this.btnResetSearch.Visible = false;
            this.btnResetSearch.Click += new EventHandler(this.btnResetSearch_Click);
            // 
            // comboConList
            // 
            this.comboConList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboConList.FormattingEnabled = true;
            this.comboConList.Location = new Point(6, 72);
            this.comboConList.Name = "comboConList";
            this.comboConList.Size = new Size(903, 21);
            this.comboConList.TabIndex = 11;
            this.comboConList.Visible = false;
            this.comboConList.SelectionChangeCommitted += new EventHandler(this.comboConList_SelectionChangeCommitted);
            // 
            // btnTotal
            // 
            this.btnTotal.AccessibleDescription = "Commodity totals button";
            this.btnTotal.Location = new Point(931, 72);
            this.btnTotal.Name = "btnTotal";
            this.btnTotal.Size = new Size(44, 23);
            this.btnTotal.TabIndex = 12;
            this.btnTotal.Text = "Totals";
            this.btnTotal.UseVisualStyleBackColor = true;
            this.btnTotal.Visible = false;
            this.btnTotal.Click += new EventHandler(this.btnTotal_Click);
            this.btnTotal.KeyPress += new KeyPressEventHandler(this.btnTotal_KeyPress);
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new Point(470, 40);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Size(41, 13);
            this.lblTotal.TabIndex = 3;
            this.lblTotal.Text = "lblTotal";
            this.lblTotal.Visible = false;
            // 
            // combo10
            // 
            this.combo10.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combo10.FormattingEnabled = true;
            this.combo10.Location = new Point(6, 72);
            this.combo10.Name = "combo10";
            this.combo10.Size = new Size(906, 21);
            this.combo10.TabIndex = 11;
            this.combo10.Visible = false;
            this.combo10.PreviewKeyDown += new PreviewKeyDownEventHandler(this.combo10_PreviewKeyDown);
            this.combo10.SelectionChangeCommitted += new EventHandler(this.combo10_SelectionChangeCommitted);
            // 
            // comboCommodity
            // 
            this.comboCommodity.AccessibleDescription = "Commodity list";
            this.comboCommodity.AllowDrop = true;
            this.comboCommodity.Cursor = Cursors.Default;
            this.comboCommodity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCommodity.ImeMode = ImeMode.NoControl;
            this.comboCommodity.Location = new Point(6, 71);
            this.comboCommodity.Name = "comboCommodity";
            this.comboCommodity.Size = new Size(906, 21);
            this.comboCommodity.TabIndex = 10;
            this.comboCommodity.PreviewKeyDown += new PreviewKeyDownEventHandler(this.comboCommodity_PreviewKeyDown);
            this.comboCommodity.SelectionChangeCommitted += new EventHandler(this.comboCommodity_SelectionChangeCommitted);
            // 
            // comboArea
            // 
            this.comboArea.AccessibleDescription = "Area list";
            this.comboArea.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboArea.FormattingEnabled = true;
            this.comboArea.Location = new Point(166, 45);
            this.comboArea.Name = "comboArea";
            this.comboArea.Size = new Size(172, 21);
            this.comboArea.TabIndex = 8;
            this.comboArea.Visible = false;
            this.comboArea.PreviewKeyDown += new PreviewKeyDownEventHandler(this.comboArea_PreviewKeyDown);
            // 
            // comboChoice
            // 
            this.comboChoice.AccessibleDescription = "Click Atl + F for File menu. Show detail records of 10 digit commodity or all commodities for a select country or district.";
            this.comboChoice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboChoice.FormattingEnabled = true;
            this.comboChoice.ImeMode = ImeMode.Disable;
            this.comboChoice.Location = new Point(6, 44);
            this.comboChoice.Name = "comboChoice";
            this.comboChoice.Size = new Size(148, 21);
            this.comboChoice.TabIndex = 7;
            this.comboChoice.Visible = false;
            this.comboChoice.PreviewKeyDown += new PreviewKeyDownEventHandler(this.comboChoice_PreviewKeyDown);
            this.comboChoice.SelectionChangeCommitted += new EventHandler(this.comboChoice_SelectionChangeCommitted);
            this.comboChoice.SelectedValueChanged += new EventHandler(this.comboChoice_SelectedValueChanged);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AccessibleDescription = "Browsing data records.  To go to the next tab order, hit Control + Tab keys.";
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(6, 101);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            rowsCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
            rowsCellStyle.Format = "###,###,###";
            rowsCellStyle.NullValue = "9999999999999";
            this.dataGridView1.RowsDefaultCellStyle = rowsCellStyle;
            this.dataGridView1.Size = new Size(974, 447);
            this.dataGridView1.TabIndex = 18;
            this.dataGridView1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.dataGridView1_PreviewKeyDown);
            this.dataGridView1.TabIndexChanged += new EventHandler(this.dataGridView1_TabIndexChanged);
            this.dataGridView1.DoubleClick += new EventHandler(this.dataGridView1_DoubleClick);
            // 
            // btnReturn
            // 
            this.btnReturn.AccessibleDescription = "Go back to previous screen.";
            this.btnReturn.Location = new Point(936, 554);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new Size(44, 23);
            this.btnReturn.TabIndex = 20;
            this.btnReturn.Text = "Close";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Visible = false;
            this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new Point(3, 29);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new Size(94, 13);
            this.lblCategory.TabIndex = 13;
            this.lblCategory.Text = "Category code list.";
            this.lblCategory.Visible = false;
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.AddRange(new MenuItem[] {
                this.menuFile,
                this.menuSearch,
                this.menuDetailFile,
                this.menuSummaryFile,
                this.menuDisplayRec,
                this.menuRetBrowse,
                this.menuReport});
            this.mnuMain.Tag = "0";
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new MenuItem[] {
                this.menuSaveCommodity,
                this.menuopenFile,
                this.menuPrint,
                this.menuSaveAs,
                this.mnuExit});
            this.menuFile.RadioCheck = true;
            this.menuFile.Tag = "";
            this.menuFile.Text = "&File";
            this.menuFile.Select += new EventHandler(this.menuFile_Select);
            // 
            // menuSaveCommodity
            // 
            this.menuSaveCommodity.Index = 0;
            this.menuSaveCommodity.MenuItems.AddRange(new MenuItem[] {
                this.menuDownload2Digit,
                this.menuDownload4Digit,
                this.menuDownload6Digit,
                this.menuDownload10Digit,
                this.menuDownloadArea});
            this.menuSaveCommodity.Text = "Download Summary File";
            // 
            // menuDownload2Digit
            // 
            this.menuDownload2Digit.Index = 0;
            this.menuDownload2Digit.Text = "2-digit commodity";
            this.menuDownload2Digit.Click += new EventHandler(this.menuDownload2Digit_Click);
            // 
            // menuDownload4Digit
            // 
            this.menuDownload4Digit.Index = 1;
            this.menuDownload4Digit.Text = "4-digit commodity";
            this.menuDownload4Digit.Click += new EventHandler(this.menuDownload4Digit_Click);
            // 
            // menuDownload6Digit
            // 
            this.menuDownload6Digit.Index = 2;
            this.menuDownload6Digit.Text = "6-digit commodity";
            this.menuDownload6Digit.Click += new EventHandler(this.menuDownload6Digit_Click);
            // 
            // menuDownload10Digit
            // 
            this.menuDownload10Digit.Index = 3;
            this.menuDownload10Digit.Text = "10-digit commodity";
            this.menuDownload10Digit.Click += new EventHandler(this.menuDownload10Digit_Click);
            // 
            // menuDownloadArea
            // 
            this.menuDownloadArea.Index = 4;
            this.menuDownloadArea.Text = "All commodities for a country/district";
            this.menuDownloadArea.Click += new EventHandler(this.menuDownloadArea_Click);
            // 
            // menuopenFile
            // 
            this.menuopenFile.Index = 1;
            this.menuopenFile.MenuItems.AddRange(new MenuItem[] {
                this.menuOpenConcordance,
                this.menuOpenCountry,
                this.menuOpenDistrict});
            this.menuopenFile.Text = "Open...";
            // 
            // menuOpenConcordance
            // 
            this.menuOpenConcordance.Index = 0;
            this.menuOpenConcordance.Text = "Concordance";
            this.menuOpenConcordance.Click += new EventHandler(this.menuOpenConcordance_Click);
            // 
            // menuOpenCountry
            // 
            this.menuOpenCountry.Index = 1;
            this.menuOpenCountry.Text = "Country";
            this.menuOpenCountry.Click += new EventHandler(this.menuOpenCountry_Click);
            // 
            // menuOpenDistrict
            // 
            this.menuOpenDistrict.Index = 2;
            this.menuOpenDistrict.Text = "District";
            this.menuOpenDistrict.Click += new EventHandler(this.menuOpenDistrict_Click);
            // 
            // menuPrint
            // 
            this.menuPrint.Index = 2;
            this.menuPrint.Text = "Print...";
            this.menuPrint.Click += new EventHandler(this.menuPrint_Click);
            // 
            // menuSaveAs
            // 
            this.menuSaveAs.Index = 3;
            this.menuSaveAs.Text = "Save as...";
            this.menuSaveAs.Click += new EventHandler(this.menuSaveAs_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 4;
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new EventHandler(this.mnuExit_Click);
            // 
            // menuSearch
            // 
            this.menuSearch.Index = 1;
            this.menuSearch.Text = "&CommoditySearch";
            this.menuSearch.Click += new EventHandler(this.menuSearch_Click);
            // 
            // menuDetailFile
            // 
            this.menuDetailFile.Index = 2;
            this.menuDetailFile.Text = "Commodity&Detail";
            this.menuDetailFile.Click += new EventHandler(this.menuDetailFile_Click);
            // 
            // menuSummaryFile
            // 
            this.menuSummaryFile.Index = 3;
            this.menuSummaryFile.Text = "Commodity&Summary";
            this.menuSummaryFile.Click += new EventHandler(this.menuSummaryFile_Click);
            // 
            // menuDisplayRec
            // 
            this.menuDisplayRec.Index = 4;
            this.menuDisplayRec.Text = "D&isplayRecord";
            this.menuDisplayRec.Click += new EventHandler(this.menuDisplayRec_Click);
            // 
            // menuRetBrowse
            // 
            this.menuRetBrowse.Index = 5;
            this.menuRetBrowse.Text = "ReturnTo&Browse";
            this.menuRetBrowse.Click += new EventHandler(this.menuRetBrowse_Click);
            // 
            // menuReport
            // 
            this.menuReport.Index = 6;
            this.menuReport.MenuItems.AddRange(new MenuItem[] {
                this.menuIM145,
                this.menuIM146});
            this.menuReport.Text = "&Reports";
            // 
            // menuIM145
            // 
            this.menuIM145.Index = 0;
            this.menuIM145.Text = "IM145";
            this.menuIM145.Click += new EventHandler(this.menuIM145_Click);
            // 
            // menuIM146
            // 
            this.menuIM146.Index = 1;
            this.menuIM146.Text = "IM146";
            this.menuIM146.Click += new EventHandler(this.menuIM146_Click);
            // 
            // btnSelectArea
            // 
            this.btnSelectArea.AccessibleDescription = "Go button";
            this.btnSelectArea.Location = new Point(344, 45);
            this.btnSelectArea.Name = "btnSelectArea";
            this.btnSelectArea.Size = new Size(43, 23);
            this.btnSelectArea.TabIndex = 9;
            this.btnSelectArea.Text = "Go";
            this.btnSelectArea.UseVisualStyleBackColor = true;
            this.btnSelectArea.Visible = false;
            this.btnSelectArea.Click += new EventHandler(this.btnSelectArea_Click);
            // 
            // comboCTYDIST
            // 
            this.comboCTYDIST.AccessibleDescription = "Show detail records of 10 digit commodity or all commodities for a select country or district.";
            this.comboCTYDIST.Cursor = Cursors.Arrow;
            this.comboCTYDIST.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCTYDIST.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboCTYDIST.ImeMode = ImeMode.Disable;
            this.comboCTYDIST.Location = new Point(6, 71);
            this.comboCTYDIST.Name = "comboCTYDIST";
            this.comboCTYDIST.Size = new Size(449, 23);
            this.comboCTYDIST.TabIndex = 167;
            this.comboCTYDIST.Visible = false;
            this.comboCTYDIST.SelectionChangeCommitted += new EventHandler(this.comboCTYDIST_SelectionChangeCommitted);
            // 
            // lblArea
            // 
            this.lblArea.AutoSize = true;
            this.lblArea.Location = new Point(163, 29);
            this.lblArea.Name = "lblArea";
            this.lblArea.Size = new Size(76, 13);
            this.lblArea.TabIndex = 168;
            this.lblArea.Text = "Select an area";
            this.lblArea.Visible = false;
            // 
            // Form1
            // 
            this.AccessibleDescription = "Click  Alt + F for File menu.";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(987, 594);
            this.Controls.Add(this.lblArea);
            this.Controls.Add(this.comboCTYDIST);
            this.Controls.Add(this.btnSelectArea);
            this.Controls.Add(this.lblCategory);
            this.Controls.Add(this.btnReturn);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.comboChoice);
            this.Controls.Add(this.comboArea);
            this.Controls.Add(this.comboCommodity);
            this.Controls.Add(this.combo10);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.btnTotal);
            this.Controls.Add(this.comboConList);
            this.Controls.Add(this.btnResetSearch);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.comboConcord);
            this.Controls.Add(this.lblSelectedComm);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.txtDocument);
            this.Controls.Add(this.lblDistrict);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.lblSummCom);
            this.Controls.Add(this.lblSelectedFile);
            this.Controls.Add(this.lblSelectedDigit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblSelectedDesc);
            this.Controls.Add(this.richTextBox_Summ);
            this.KeyPreview = true;
            this.Menu = this.mnuMain;
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
