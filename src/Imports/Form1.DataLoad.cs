/*
 * Loads fixed-width import data files and their layout descriptions into DataTables when the form
 * opens, then drives the grid, combo boxes and HTML view used to browse them. Form1_Load finds the
 * data folder and reads the REF layout files through fLoadArrays. Only after that does it load the
 * country, district, HS description and commodity data, because each loader builds its columns
 * from a layout array and from counts copied out of the shared mfld and mtotlen fields. fLoadData
 * cuts each text line into columns using the widths in a layout array. A grid double-click runs
 * through fPrepareDetailRec and fDataGridViewDoubleClick, which pick the controls to show from
 * lblSelectedFile's text and comboChoice's index.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Imports
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Drawing.Printing.PrintDocument pdoc = new System.Drawing.Printing.PrintDocument();
		string datafilename = "";
		OleDbConnection m_sqlConnection = null;
		/// <summary>
		/// Summary table filled from IMP_COMM.TXT; its columns come from com_struct, so that layout
		/// must name COMMODITY, COMM_DESC, UNIT_QY1 and UNIT_QY2, which Form1_Load reads.
		/// </summary>
		DataTable cTable = new DataTable("CommFile");
		/// <summary>
		/// Detail table: layout columns from detl_struct plus five name and unit columns added in
		/// SetUpDataGridView.
		/// </summary>
		DataTable dTable = new DataTable("DetailFile");
		DataTable ctyTable = new DataTable("CountryFile");
		DataTable distTable = new DataTable("DistrictFile");
		DataTable conTable = new DataTable("ConcordFile");
		DataTable sitcTable = new DataTable();
		DataTable enduseTable = new DataTable();
		DataTable hitechTable = new DataTable();
		DataTable naicsTable = new DataTable();
		DataTable HSTable = new DataTable("HSFile");
		ArrayList arrCountry = new ArrayList();
		/// <summary>
		/// Holds "NO", "CTY", "DIST" or "YES", set in fPrepareDetailRec from comboChoice and the
		/// branch taken.
		/// </summary>
		string brwnCTYDIST = "NO";
		DataSet dsRet = new DataSet();
		DataSet dsSit = new DataSet();
		DataSet dsNaic = new DataSet();
		DataSet dsEnd = new DataSet();
		DataTable SelectedFile = new DataTable();
		/// <summary>
		/// Its Driveletter is the folder prefix, ending in a backslash, for every data file path
		/// built in this file.
		/// </summary>
		cdromdrive mycdrom = new cdromdrive();
		string mCommodity = "";
		string mDesc = "";
		ArrayList aCommodity = new ArrayList();
		ArrayList aHS = new ArrayList();
		ArrayList aUcommodity = new ArrayList();
		ArrayList aHitech = new ArrayList();
		ArrayList aHiDesc = new ArrayList();
		ArrayList aEnduse = new ArrayList();
		ArrayList aEndDesc = new ArrayList();
		ArrayList aSit = new ArrayList();
		ArrayList aSitDesc = new ArrayList();
		ArrayList aNaic = new ArrayList();
		ArrayList aNaicDesc = new ArrayList();
		ArrayList aHigh = new ArrayList();
		ArrayList aHighDesc = new ArrayList();
		ArrayList aCountry = new ArrayList();
		ArrayList aCodeCountry = new ArrayList();
		/// <summary>
		/// arrCodeCountry and arrDescCountry are parallel lists: index i of each comes from the
		/// same row of ctyTable.
		/// </summary>
		ArrayList arrCodeCountry = new ArrayList();
		ArrayList arrDescCountry = new ArrayList();
		/// <summary>
		/// Parallel to arrDescDistrict in the same way, filled from distTable in fLoadDistrict.
		/// </summary>
		ArrayList arrCodeDistrict = new ArrayList();
		string mSummDetl = "Summary File";
		ArrayList arrDescDistrict = new ArrayList();
		string Norec = "NO";
		ArrayList aDistrict = new ArrayList();
		ArrayList aCodeDistrict = new ArrayList();
		string m_commoditySelected = "";
		/// <summary>
		/// Field count of the most recent fLoadArrays call; it is overwritten on each call, so
		/// callers copy it out straight away.
		/// </summary>
		int mfld = 0;
		/// <summary>
		/// Read by Form1_Load after each Form3 dialog closes; an empty value means no folder was
		/// chosen.
		/// </summary>
		string m_PathSelected = "";
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		private void Form1_Load(object sender, System.EventArgs e)
		{
			
			menuRetBrowse.Visible = false;		// Retained in imports only
			menuSummaryFile.Visible = false;	// Not in imports
			datafilename = "summary";
			string filepath = "";
			lblSelectedFile.Text = "                                    ";
			string FileFlag ="true";
			StreamReader myStreamReader = null;
			
			// A relative path, so this checks the process's current directory; a hit there skips
			// the folder dialog.
			FileInfo fileinfo = new System.IO.FileInfo("IMP_COMM.TXT");
			if (fileinfo.Exists)
			{
				mycdrom.Driveletter=fileinfo.Directory+"\\";
				FileFlag = "false";
			}
			else
			{
				frmDataPath = new Form3();
				frmDataPath.ShowDialog(this);
				mycdrom.Driveletter=m_PathSelected.ToString();
				
				// Repeats until a non-empty path comes back or the user agrees to quit; quitting
				// sets FileFlag to "Exit", which ends the loop.
				while(FileFlag=="true")
				{
					if (m_PathSelected.ToString()=="")
					{
						DialogResult valreply=MessageBox.Show("Do you want to quit?","",System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk);
						if (valreply==DialogResult.Yes)
						{
							this.Menu = null;
							this.Close();
							frmDataPath.Dispose();
							System.Windows.Forms.Application.Exit();
							FileFlag="Exit";
						}
						else
						{
							frmDataPath = new Form3();
							frmDataPath.ShowDialog(this);
							mycdrom.Driveletter=m_PathSelected.ToString();
						}
					}	
					else
						FileFlag="false";
				}
			}
			// The block runs unless the user chose to quit in the loop above.
			if (FileFlag!="Exit"||FileFlag=="false")
			{
				myStreamReader=null;
				try
				{
					filepath = mycdrom.Driveletter +  "IMP_COMM.TXT"; 
					myStreamReader =System.IO.File.OpenText(filepath);
					string testline =myStreamReader.ReadLine() ;

					// The first data line has the year at columns 66-69 and the month at 70-71;
					// month "03" shows as March.
					String testmonth="Imports of Merchandise "+ fGetMonth(testline.Substring(70,2)) + " " +testline.Substring(66,4);
					this.Text = testmonth;
					ShowStatusIndicators("Loading " + this.Text.ToString() + " data. Please stand by...");
					
				}
				catch 
				{
					this.Text="";
				}
				finally
				{
					if (myStreamReader != null)
					{
						myStreamReader.Close();
					}
				}
				
				string refdir;
				refdir = mycdrom.Driveletter + "REF\\"; 
				filepath = refdir + "IMP_COMM.STR";
				
				myStreamReader =System.IO.File.OpenText(filepath);
				// Each count pair is copied right after its call, because the next fLoadArrays
				// call overwrites mfld and mtotlen.
				com_struct = fLoadArrays(myStreamReader);
				comfld = mfld;
				comtot = mtotlen;
				
				filepath = refdir + "IMP_DETL.STR";
				myStreamReader =System.IO.File.OpenText(filepath);
				detl_struct = fLoadArrays(myStreamReader);
				detlfld = mfld;
				detltot = mtotlen;
				
				filepath = refdir + "IMP_CTY.STR";
				myStreamReader =System.IO.File.OpenText(filepath);
				cty_struct = fLoadArrays(myStreamReader);
				ctyfld = mfld;
				ctytot = mtotlen;
				
				filepath = refdir + "IMP_DE.STR";
				myStreamReader =System.IO.File.OpenText(filepath);
				dist_struct = fLoadArrays(myStreamReader);
				distfld = mfld;
				disttot = mtotlen;
				
				webBrowser1.Visible = false;
				comboArea.Visible = false;
				menuPrint.Visible = false;
				// These loaders must come after the layout loads above, because they take their
				// column names and counts from those arrays.
				fLoadCountry();
				fLoadDistrict();
				fLoadHSDESC();
				combo10.Visible = false;
				combo10.Enabled = false;
				fAddSelSearch("Summary");
				SetUpDataGridView();
				
			
				
				menuReport.Visible = true;
				
				fToolboxSetup("Summary");

				// Sized from cTable, which SetUpDataGridView filled just before, so this must stay
				// after that call.
				aUnit12 = new string[cTable.Rows.Count,2];
				int v=0;
				while (v < cTable.Rows.Count)
				{
					// Entries read "COMMODITY   description"; fDataGridViewDoubleClick depends on
					// this to prefix-match the code in combo10.
					aCommodity.Add(cTable.Rows[v]["COMMODITY"].ToString() +"   "+cTable.Rows[v]["COMM_DESC"].ToString().Trim());
					combo10.Items.Add(aCommodity[v].ToString());
					aUnit12[v,0] = cTable.Rows[v]["UNIT_QY1"].ToString() ;
					aUnit12[v,1] = cTable.Rows[v]["UNIT_QY2"].ToString();
					v++;
				}

				comboChoice.Items.Clear();
				comboChoice.Items.Add("10-digit Commodity");
				comboChoice.Items.Add("Commodity by Country");
				comboChoice.Items.Add("Commodity by District");
				HideStatusIndicators();
				combo10.Visible = false;
				combo10.Enabled = false;
				menuReport.Visible = true;
				// The last reader was already closed inside fLoadArrays.
				myStreamReader.Dispose();
				this.AccessibleDescription = "For menu file, click ALT + F.";
			}
		} //end of form load
     
		
		/// <summary>
		/// Reads a layout file with one field per line: name in columns 0-9, a one-character code
		/// at 10, width in 12-14. Each result row holds name, width, "offset,width" and the code.
		/// Widths 10 then 50 give offsets "0,10" and "10,50". It holds at most 100 fields and
		/// closes the reader.
		/// </summary>
		public String[,] fLoadArrays(StreamReader myStreamReader)
		{
			String[,] t_arry;
			int j = 0;
			int totfld = 0;
			int lentbl = 0;
			t_arry = new String[100,4];
			string s1, teststr1, teststr2;
			bool readflag = true;
			// An empty file returns null here, and the Substring below then throws.
			teststr1 = myStreamReader.ReadLine();
			while (readflag)
			{
				// The flag is cleared when nothing follows, but the current line is still handled
				// below, so the last line is kept.
				if (myStreamReader.Peek() < 0)
					readflag = false;
		
				s1 = teststr1.Substring(0,10).ToString().Trim();
				t_arry[j,0] = s1;
				teststr2 = teststr1.Substring(12,3).ToString().Trim();
				totfld = totfld + Convert.ToInt32(teststr2);
				t_arry[j,1] = teststr2;

				t_arry[j,2] = lentbl.ToString() + "," + teststr2;
				t_arry[j,3] = teststr1.Substring(10,1).ToString().Trim();
				
				lentbl = lentbl + Convert.ToInt32(teststr2);
				
				j += 1;
				teststr1 = myStreamReader.ReadLine() ;
			}
			mfld = j;
			mtotlen = totfld;
			myStreamReader.Close();
			
			return t_arry;
		}

		/// <summary>
		/// Builds the code-and-description list for comboCommodity, with "All Commodities" first so
		/// index 0 selects it. Each line needs at least 106 characters.
		/// </summary>
		private void fLoadHSDESC()
		{
			// this routine loads in the harmonized system understandable descriptions
			DataColumn xHS1 = new DataColumn("COMMODITY",System.Type.GetType("System.String"));
			HSTable.Columns.Add(xHS1);
			DataColumn xHS2 = new DataColumn("DESCRIPTN",System.Type.GetType("System.String"));
			HSTable.Columns.Add(xHS2);
			
			string pathString = mycdrom.Driveletter + "HSDESC.TXT";
			StreamReader myStreamReader = null;
			myStreamReader = System.IO.File.OpenText(pathString);
		  
			string sHS;
			string testline = myStreamReader.ReadLine();
			aHS.Add("All Commodities");
			string testHS;
			DataRow vHSRow = HSTable.NewRow();
			// The loop stops once the last line has been read, so the block after it adds that
			// final line.
			while (myStreamReader.Peek() >= 0)
			{
				vHSRow = HSTable.NewRow();
				// Takes the first six characters, trims them, pads them with spaces and cuts to
				// 12. "0101" becomes "0101" plus eight spaces, so descriptions line up in the
				// combo.
				sHS = testline.Substring(0, 6).ToString().Trim();
				sHS = sHS.TrimStart();
				sHS = sHS + "                         ";
				sHS = sHS.Substring(0,12);
				vHSRow[0] =sHS;
				testHS = testline.Substring(6, 100);
				vHSRow[1] =testHS;
				HSTable.Rows.Add(vHSRow);
				aHS.Add(sHS+testHS);
				testline = myStreamReader.ReadLine();
			}

			vHSRow = HSTable.NewRow();
			sHS = testline.Substring(0, 6).ToString().Trim();
			sHS = sHS.TrimStart();
			sHS = sHS + "                         ";
			sHS = sHS.Substring(0,12);
			vHSRow[0] =sHS;
			testHS = testline.Substring(6, 100);
			vHSRow[1] =testHS;
			HSTable.Rows.Add(vHSRow);
			aHS.Add(sHS+testHS);
			myStreamReader.Close();
			comboCommodity.Items.Clear();
			comboCommodity.DataSource =aHS; 
			comboCommodity.SelectedIndex=0;
			
		}

		/// <summary>
		/// Fills comboConcord with search options for the file kind. Any other value leaves it
		/// empty, and setting index 0 on an empty list throws.
		/// </summary>
		private void fAddSelSearch(string pFile)
		{
			comboConcord.Items.Clear();
			switch(pFile)
			{
				case "Detail":
					comboConcord.Items.Add("Commodity");
					comboConcord.Items.Add("Country");
					comboConcord.Items.Add("District");
					break;
				case "Summary":
					comboConcord.Items.Add("Commodity");
					break;
				case "Country":
					comboConcord.Items.Add("Country");
					break;
				case "District":
					comboConcord.Items.Add("District");
					break;
				
			}

			comboConcord.SelectedIndex=0;
			
		}

		/// <summary>
		/// Columns follow cty_struct order, which fLoadData relies on. That layout must name
		/// CTY_CODE and CTY_NAME for the lists below.
		/// </summary>
		private void fLoadCountry()
		{
			
			string s1;
			int i=0;
		
			DataColumn column;
			for(i = 0;i<ctyfld;i++)
			{
				s1 = cty_struct[i,0];
				column = new DataColumn(s1, System.Type.GetType("System.String"));
				ctyTable.Columns.Add(column);
			}
			
			StreamReader myStreamReader = null;
			// Errors are shown in a message box and loading goes on, so the code and name lists
			// may stay empty.
			ctyTable.Clear();
			
			
			try
			{
				string pathString;
				pathString = mycdrom.Driveletter +  "IMP_CTY.TXT"; 
				myStreamReader = System.IO.File.OpenText(pathString);  
			
				string testline = myStreamReader.ReadLine();
				ctyTable = fLoadData(ctyTable,myStreamReader,testline, cty_struct,ctyfld) ;
				 
			
				for(i = 0;i< ctyTable.Rows.Count;i++)
				{
					arrCodeCountry.Add(ctyTable.Rows[i]["CTY_CODE"].ToString());
					arrDescCountry.Add(ctyTable.Rows[i]["CTY_NAME"].ToString().Trim());
				}
			}
			
			catch (Exception ex)
			{
				label1.Text="";
				MessageBox.Show("The data could not be loaded." + Environment.NewLine + Environment.NewLine + "Exception: " + ex.Message);
			}
			
			finally
			{
				if (myStreamReader != null)
				{
					myStreamReader.Close();
				}
			}
  
		}
		
		public string CommoditySelected
		{
			get
			{
				return m_commoditySelected;
			}
			set
			{
				m_commoditySelected=value;
			}
		}

		public string AreaSelected
		{
			get
			{
				return m_AreaSelected;
			}
			set
			{
				m_AreaSelected=value;
			}
		}

		/// <summary>
		/// Form1_Load reads the backing field after the Form3 dialog closes.
		/// </summary>
		public string PathSelected
		{
			get
			{
				return m_PathSelected;
			}
			set
			{
				m_PathSelected=value;
			}
		}

	
		/// <summary>
		/// Same pattern as fLoadCountry for IMP_DE.TXT; the layout must name DIST_ENTRY and
		/// DIST_NAME.
		/// </summary>
		private void fLoadDistrict()
		{

			StreamReader myStreamReader = null;

		
			string s1, teststr1;
			int i = 0;
			DataColumn column;
		
			for(i = 0;i<distfld;i++)
			{
				s1 = dist_struct[i,0];
				column = new DataColumn(s1,System.Type.GetType("System.String"));
				distTable.Columns.Add(column);
			}
			distTable.Clear();
					
			try
			{
				string pathString;
				pathString =mycdrom.Driveletter +  "IMP_DE.TXT"; 
				myStreamReader =System.IO.File.OpenText(pathString);  
				teststr1 = myStreamReader.ReadLine();
		
				distTable=fLoadData (distTable,myStreamReader, teststr1, dist_struct,distfld);

				for (i = 0;i< distTable.Rows.Count;i++)
				{
					arrCodeDistrict.Add(distTable.Rows[i]["DIST_ENTRY"].ToString());
					arrDescDistrict.Add(distTable.Rows[i]["DIST_NAME"].ToString().Trim());
				}
			}

			catch (Exception ex)
			{
				label1.Text="";
				MessageBox.Show("The data could not be loaded." + Environment.NewLine + Environment.NewLine + "Exception: " + ex.Message);
			}
			
			finally
			{
				if (myStreamReader != null)
				{
					myStreamReader.Close();
				}
			}
		}

		
		
		private void SetUpDataGridView()
		{ 
			// loads each data file into a datatable for easy retrieval.
			
			StreamReader myStreamReader = null;
			
			string s1;
			string pathString = mycdrom.Driveletter +  "IMP_COMM.TXT"; 
			string testline;
			int i = 0;
			DataColumn column;
		
			for(i = 0;i<detlfld;i++)
			{
				s1 = detl_struct[i,0];
				column = new DataColumn(s1, System.Type.GetType("System.String"));
				dTable.Columns.Add(column);
			}

			// These five columns are not in the detail layout and are not filled here, so they
			// stay empty until other code sets them.
			DataColumn ctyNameColumn; 
			ctyNameColumn = new DataColumn("CTY_NAME", System.Type.GetType("System.String"));
			dTable.Columns.Add(ctyNameColumn);
			DataColumn distNameColumn; 
			distNameColumn = new DataColumn("DIST_NAME", System.Type.GetType("System.String"));
			dTable.Columns.Add(distNameColumn);
			DataColumn commDescColumn; 
			commDescColumn = new DataColumn("COMM_DESC", System.Type.GetType("System.String"));
			dTable.Columns.Add(commDescColumn);
			DataColumn unitQy1Column; 
			unitQy1Column = new DataColumn("UNIT_QY1", System.Type.GetType("System.String"));
			dTable.Columns.Add(unitQy1Column);
			DataColumn unitQy2Column; 
			unitQy2Column = new DataColumn("UNIT_QY2", System.Type.GetType("System.String"));
			dTable.Columns.Add(unitQy2Column);
		
		
		
			for(i = 0;i<comfld;i++)
			{
				s1 = com_struct[i,0];
				column = new DataColumn(s1, System.Type.GetType("System.String"));
				cTable.Columns.Add(column);
			}
		 
			try
			{
				myStreamReader =System.IO.File.OpenText(pathString);
				testline = myStreamReader.ReadLine();
				// The title line read in Form1_Load is the first data row too, and it is loaded
				// here like the rest.
				cTable=fLoadData(cTable,myStreamReader, testline, com_struct,comfld);
			}
			catch (Exception ex)
			{
				label1.Text="";
				MessageBox.Show("The data could not be loaded." + Environment.NewLine + Environment.NewLine + "Exception: " + ex.Message);
			}
			
			finally
			{
				if (myStreamReader != null)
				{
					myStreamReader.Close();
					myStreamReader =null;
				}
			}
			
			
			// The grid starts on the summary table, matching lblSelectedFile set below, which the
			// double-click handlers check.
			dataGridView1.DataSource =cTable;
		
			for(i = 0; i< dataGridView1.Columns.Count;i++)
			{
				dataGridView1.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
			}
			lblSelectedFile.Text="Summary File";
			lblSelectedDigit.Text="";
					

		}

		/// <summary>
		/// Fills pTable from pStreamReader, starting with pString, a line the caller has already
		/// read. Field i goes into column i, so the table's first nofield columns must follow
		/// p_struct order. With widths 10 and 50, characters 0-9 go to column 0 and 10-59 to column
		/// 1. It returns the same table.
		/// </summary>
		private DataTable  fLoadData(DataTable pTable,StreamReader pStreamReader,string pString, string[,] p_struct, int nofield)
		{
			
			DataRow vRow = pTable.NewRow();
			int startchr = 0;
			int sizechr;
			
			
			while (pStreamReader.Peek() >= 0)
			{
				
				// Each line gets a new row, and startchr goes back to 0 because offsets count from
				// the start of the line.
				vRow = pTable.NewRow();

				startchr = 0;
				
				for (int i = 0; i< nofield;i++ )
				{							  
					sizechr =Convert.ToInt32(p_struct[i,1].ToString());
					vRow[i] =pString.Substring(startchr,sizechr).ToString();
					// Only the description field is trimmed; other fields keep their padding, such
					// as the codes used in filters.
					if(p_struct[i,0].ToString()=="COMM_DESC")
						vRow[i]=vRow[i].ToString().Trim();
					startchr = startchr + sizechr;

					
				}
				pTable.Rows.Add(vRow);
				
				pString = pStreamReader.ReadLine() ;
			}
			// Adds the final line, which the loop skips once Peek reports the end; a one-line file
			// goes only through this block.
			vRow = pTable.NewRow();

			startchr = 0;
		
			for (int i = 0; i< nofield;i++ )
			{							  
				sizechr =Convert.ToInt32(p_struct[i,1].ToString());
				vRow[i] =pString.Substring(startchr,sizechr).ToString();
				if(p_struct[i,0].ToString()=="COMM_DESC")
					vRow[i]=vRow[i].ToString().Trim();
				startchr = startchr + sizechr;
			}
			pTable.Rows.Add(vRow);
		
			return pTable;
		}

		/// <summary>
		/// Returns the root of the ready drive whose volume label starts with "CDIM_", adding the
		/// month from label characters 8-9 and the year from 5-6 to the title. If several match,
		/// the last one wins; if none match, it returns a fixed path.
		/// </summary>
		public string fgetDrive()
		{
			string returnstring = "";
			string testdata = "";
			
			
			DriveInfo [] allDrives = System.IO.DriveInfo.GetDrives();
			
			foreach (DriveInfo d in allDrives)
			{
				
				if (d.IsReady)
				{
					testdata = d.VolumeLabel;
					if ((testdata !="")&&(testdata.Length>4))
					{
						testdata = d.VolumeLabel.Substring(0,5);
						
						if (testdata == "CDIM_") 
						{
							returnstring = d.Name;
							string imonth  = fGetMonth(d.VolumeLabel.Substring(8,2));
							string iyear = fGetYear(d.VolumeLabel.Substring(5,2));
							this.Text = this.Text   + "  " + imonth + ", "+ iyear;
							
						}
					}
				}
			}
			if (returnstring == "")
				returnstring = "C:\\TESTIMP\\";
			return returnstring;
		}

		/// <summary>
		/// Opens a Jet OLE DB connection for dBASE IV files in the folder sourcePath; the caller
		/// owns the open connection and must close it.
		/// </summary>
		private OleDbConnection DBBaseOpenConnection(string sourcePath)
		{

			string oledbConnectionString="Provider=Microsoft.Jet.OLEDB.4.0;"
				+"Extended Properties=dBASE IV;"
				+"User ID=Admin;Password=;"
				+"Data Source=" + sourcePath;

			OleDbConnection testConnection = new OleDbConnection(oledbConnectionString);
			testConnection.Open();
			return testConnection;
	
		}

		/// <summary>
		/// Maps "01" to "12" to English month names; any other input comes back unchanged, so "13"
		/// stays "13".
		/// </summary>
		public string fGetMonth(string pMonth)
		{
			switch(pMonth)
			{
				case "01":
					pMonth="January";
					break;
				case "02":
					pMonth="February";
					break;
				case "03":
					pMonth="March";
					break;
				case "04":
					pMonth="April";
					break;
				case "05":
					pMonth="May";
					break;
				case "06":
					pMonth="June";
					break;
				case "07":
					pMonth="July";
					break;
				case "08":
					pMonth="August";
					break;
				case "09":
					pMonth="September";
					break;
				case "10":
					pMonth="October";
					break;
				case "11":
					pMonth="November";
					break;
				case "12":
					pMonth="December";
					break;
			}
			return pMonth;
		}
		/// <summary>
		/// Two-digit years starting with 9 go to the 1900s and the rest to the 2000s: "97" gives
		/// "1997", "05" gives "2005".
		/// </summary>
		public string fGetYear(string pYear)
		{
			if (pYear.Substring(0,1)=="9")
			{
				return "19" + pYear;
			}
			else
			{
				return "20" + pYear;
			}

		}

		private void dataGridView1_DoubleClick(object sender, System.EventArgs e)
		{
			fPrepareDetailRec();
		}
	
		private void fPrepareDetailRec()
		{
			// set brwnCTYDIST to "YES" if you are browsing Detail files by commodity and clicked "Next Record"
			if(comboChoice.SelectedIndex==1)
				brwnCTYDIST = "CTY";
			else if(comboChoice.SelectedIndex==2)
				brwnCTYDIST = "DIST";
			else
				brwnCTYDIST="NO";

			if (lblSelectedFile.Text.Trim() =="Detail File")
			{
				if (comboChoice.SelectedIndex ==0)		// user browsing cty-dist
				{
					// The key pads or cuts the country name to exactly 30 characters, then adds
					// the district name. "CANADA" gets 24 spaces before the district, matching the
					// entries in fDisplaycomboCTYDIST.
					string padlen = "                                                           ";
					string concatstr = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["CTY_NAME"].Value.ToString().Trim() + padlen;
					concatstr = concatstr.Substring(0,30);
					concatstr = concatstr + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["DIST_NAME"].Value.ToString().Trim() ;
					fDataGridViewDoubleClick(concatstr);
					fDisplaycomboCTYDIST();
					// FindString returns -1 when no entry matches, which leaves comboCTYDIST with
					// nothing selected.
					comboCTYDIST.SelectedIndex = comboCTYDIST.FindString(concatstr);
					comboCTYDIST.Visible = true;
					comboCTYDIST.Enabled = true;
					combo10.Visible = false;
					combo10.Enabled = false;
					comboChoice.Visible = false;
					btnSelectArea.Visible = false;
					menuSearch.Visible = false;
					comboCommodity.Visible = false;
					comboCommodity.Enabled = false;
				}

				else						// user browsing by commodity and clicked next record
				{
					string padlen = "                                                           ";
					string concatstr = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["CTY_NAME"].Value.ToString().Trim() + padlen;
					concatstr = concatstr.Substring(0,30);
					concatstr = concatstr + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["DIST_NAME"].Value.ToString().Trim() ;
					// Limits the detail view to rows of the clicked commodity before the display
					// is built.
					dTable.DefaultView.RowFilter = "Commodity='"+dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString()+"'";
					fDataGridViewDoubleClick(concatstr);
					comboCTYDIST.Visible = true;
					comboCTYDIST.Enabled = true;
					comboArea.Visible = false;
					combo10.Visible = false;
					combo10.Enabled = false;
					comboChoice.Visible = false;
					btnSelectArea.Visible = false;
					menuSearch.Visible = false;
					comboCommodity.Visible = false;
					comboCommodity.Enabled = false;
					menuSearch.Visible = false;
					brwnCTYDIST = "YES";
				}

			}
			else if (lblSelectedFile.Text.Trim() =="Summary File")
			{
				fDataGridViewDoubleClick("");
				combo10.Visible = true;
				combo10.Enabled = true;
				comboChoice.Visible = false;
				btnSelectArea.Visible = false;
				menuSearch.Visible = false;
				comboCTYDIST.Visible = false;
				comboCTYDIST.Enabled = false;
				comboCommodity.Visible = false;
				comboCommodity.Enabled = false;

			}
			else 
			{

				fDataGridViewDoubleClick("");
				combo10.Visible = false;
				combo10.Enabled = false;

			}

			lblArea.Visible = false;
		}

		private void fDisplaycomboCTYDIST()
		{
			// The binding must be cleared first, because Items cannot be changed while a
			// DataSource is set.
			comboCTYDIST.DataSource = null;
			comboCTYDIST.Items.Clear();	
			string padlen = "                                                           ";
			string concatstr;
			for (int j = 0;j < dataGridView1.Rows.Count ;j++)
			{
				concatstr = dataGridView1.Rows[j].Cells["CTY_NAME"].Value.ToString().Trim() + padlen;
				concatstr = concatstr.Substring(0,30);
				concatstr = concatstr + dataGridView1.Rows[j].Cells["DIST_NAME"].Value.ToString().Trim() ;
				// FindString matches by prefix and ignores case, so a key is skipped when an entry
				// already starts with it.
				if (comboCTYDIST.FindString(concatstr)==-1)
					comboCTYDIST.Items.Add(concatstr.ToString());
			}
			comboCTYDIST.Visible = true;
			// Sorting is switched on after the items are added, so the finished list is sorted
			// then.
			comboCTYDIST.Sorted =true;

		}

		/// <summary>
		/// Does nothing for the concordance file. Otherwise it shows the selected record through
		/// fDisplay, hides the grid and sets the combos for the file kind.
		/// </summary>
		private void fDataGridViewDoubleClick(string ppCountry)
		{
			if (lblSelectedFile.Text != "Concordance File")
			{
				comboCommodity.Visible = false;
				fDisplay("Grid",ppCountry);
			
				dataGridView1.Visible = false;
				// Requires a label of at least 11 characters; "Summary File" has 12.
				if (lblSelectedFile.Text.Substring(0,11) == "Detail File")
				{
					comboChoice.Visible = true;
					if (comboChoice.SelectedIndex > 0)
						comboArea.Visible = true;
				}
				else
				{
					comboChoice.Visible = false;
					comboArea.Visible = false;
				}

				if (lblSelectedFile.Text == "Summary File")
				{
					comboCommodity.Visible = false;
					comboCommodity.Enabled = false;
					combo10.Visible = true;
					combo10.Enabled = true;
					// Selects the combo10 entry that starts with the clicked row's commodity code.
					combo10.SelectedIndex = combo10.FindString(dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Trim());
					btnTotal.Visible = false;
				}
			}
		}

		/// <summary>
		/// Writes tempTable as an HTML table to a new temporary file and shows it in webBrowser1
		/// through a stream. Before opening the new file it closes the previous stream and deletes
		/// that stream's file, so at most one of these files stays open.
		/// </summary>
		private void DisplayDataGridView(DataTable tempTable)
		{
			string path=Path.GetTempFileName(); //sets result resort folder to default tempfolder

			FileInfo tempFile = new FileInfo(path);
			// add the temporary attribute to the file
			tempFile.Attributes = FileAttributes.Temporary;                  
			               
			
			StreamWriter SW; 

			// GetTempFileName has already created an empty file, so appending writes from its
			// start.
			SW=File.AppendText(path);
			webBrowser1.Refresh();
			SW.WriteLine("<html><head><title></title></head>");
			SW.WriteLine("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");
			SW.WriteLine("<font size=3 name = 'Arial'>");
			SW.WriteLine("<table border=1><tr>");
			for (int cols = 0;cols<tempTable.Columns.Count;cols++)
			{
				SW.Write("<td>"+ tempTable.Columns[cols].ColumnName.ToString() + "</td>");
			}
			SW.WriteLine("</tr><br>");
		
			for(int xRow = 0; xRow < tempTable.Rows.Count; xRow++ )
			{
				SW.Write("<tr>");
				for (int cols =0; cols < tempTable.Columns.Count; cols++)
					   		SW.Write("<td>" + tempTable.Rows[xRow][cols].ToString() + "</td>");
				SW.WriteLine("</tr>");     
			}	
			SW.WriteLine("</table></body></html>");
			SW.Flush();
			SW.Close();
			webBrowser1.Visible = true;
			if (fs != null)
			{
				fs.Close();
				File.Delete(fs.Name);
			}
			// Kept in the fs field so the next call can close it and delete the file.
			fs = new FileStream(path,FileMode.Open);
			webBrowser1.DocumentStream = fs;
			

		}
	}
}
