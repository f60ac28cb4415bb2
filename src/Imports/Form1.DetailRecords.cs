/*
 * Loads import figures for one commodity from a fixed-width detail file and shows them either as
 * grid rows or as a single record rendered to HTML. fdetail_district and fdetail_country search a
 * CodeBase tag in the REF folder, turn each matching record number into a byte offset into
 * IMP_DETL.TXT, cut each record into dTable columns by the widths in detl_struct, and append five
 * lookup columns from the country, district and commodity lists. fdetail_summary uses its index
 * only to find a starting record and then reads forward through the text file. DisplayRecord1
 * writes one row to a temporary HTML file and hands it to webBrowser1 through the form's fs
 * stream. HideStatusIndicators relies on the status form that ShowStatusIndicators creates, so the
 * show call must come first.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;
using CodeBase;

namespace Imports
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds an HTML table of monthly and year-to-date figures from one detail row and shows
		/// it in webBrowser1. strdidSearch "YES" prints m_commoditySelected as the heading, and any
		/// other value prints the label text. namefile is printed as a heading and also chooses the
		/// quantity layout below. The method ends by hiding the status form, so one must already
		/// have been created.
		/// </summary>
		private void DisplayRecord1(string strdidSearch, System.Data.DataRow tempRec, string namefile)
		{
			string tempfile = "";
			// GetTempFileName creates an empty file with a unique name, so appending to it writes
			// the page from its first byte.
			tempfile = Path.GetTempFileName();
			FileInfo f = new FileInfo(tempfile);
			f.Attributes = FileAttributes.Temporary;
		
			
			StreamWriter lstFile = File.AppendText(tempfile);
			webBrowser1.Refresh();

			string strR1;
			string strR2;
			string strR3;
			string strR4;
			string strR5;
			string strR6;
			string strR7;
			string strR8;
			string strR9;
			string strR10;
			string strRVY;
			string strRGY;

			lstFile.WriteLine("<html><head><title></title></head>");
			lstFile.WriteLine("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");
			lstFile.WriteLine("<font size=2 name = 'Arial'>");
			lstFile.WriteLine("<center>                         U.S. Imports Of Merchandise  <br></center>");
			lstFile.WriteLine(namefile.ToString());
			if (strdidSearch.ToString() == "YES") lstFile.WriteLine(m_commoditySelected.ToString());
			else lstFile.WriteLine(lblSelectedComm.Text.ToString());
			// Units are refreshed only when the label starts with a full ten-character code. The
			// label must be at least ten characters long, and cTable must hold that code because
			// comm[0] is read without a check. Otherwise Unit1 and Unit2 keep the values an
			// earlier call or handler left in them.
			if(lblSelectedComm.Text.Substring(0, 10).Trim().Length == 10)
			{
				System.Data.DataRow[] comm;
				comm = cTable.Select("COMMODITY='" + lblSelectedComm.Text.Substring(0, 10)+"'");
				Unit1 = fgetUnit(comm[0]["UNIT_QY1"].ToString());
				Unit2 = fgetUnit(comm[0]["UNIT_QY2"].ToString());
			}
			lstFile.WriteLine("<table width=80% border=1>");
			lstFile.WriteLine("<tr><td><h2><b>Header</td><td>Description</td><td>Monthly</td><td>Year to date</td></b></tr>");
			// Every figure uses the same pattern, where only the last placeholder is a zero. With
			// a comma group separator, 1234567 becomes "1,234,567" and 0 becomes "0".
			// Convert.ToInt64 throws on a DBNull or a non-numeric field.
			strR1 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["DUT_VAL_MO"])); 
            strR2 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["DUT_VAL_YR"]));
			lstFile.WriteLine("<tr><td></td><td>Dutial Value</td><td>" +						     strR1 + "</td><td>" + strR2 + "</td></tr>");
			strR3 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CAL_DUT_MO"]));
			strR4 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CAL_DUT_YR"]));
			lstFile.WriteLine("<tr><td></td><td>Calculated Duty</td><td>" +
												strR3 + "</td><td>" + strR4 + "</td></tr>");
			// The strR variables are reused between sections. strR2 and strR4 are overwritten here
			// only after the duty rows that used them have been written, so moving a row below a
			// reassignment would print the wrong figure.
			strR2 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["GEN_QY1_MO"]));
			strR5 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["GEN_QY2_MO"]));
			strR4 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["GEN_QY1_YR"]));
			strRVY = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["GEN_QY2_YR"]));
			strR6 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["GEN_VAL_MO"]));
			strR7 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["GEN_VAL_YR"]));
			strR8 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["GEN_CHA_MO"]));
			strR9 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["GEN_CHA_YR"]));
			// The C.I.F. value is computed as charges plus customs value rather than read from the
			// row. For example, a customs value of 1000 and charges of 50 print as 1,050.
			strR10 = string.Format("{0:###,###,###,###,##0}",(Convert.ToInt64(tempRec["GEN_CHA_MO"])+
													   Convert.ToInt64(tempRec["GEN_VAL_MO"])));
			strRGY = string.Format("{0:###,###,###,###,##0}",(Convert.ToInt64(tempRec["GEN_CHA_YR"])+
													Convert.ToInt64(tempRec["GEN_VAL_YR"])));
			// Three layouts. If namefile is non-empty, is neither CTY nor DIST, and Unit2 is
			// specified, the second quantity row is labelled with Unit2. The same case with Unit2
			// "Not Specified" gets a generic label. CTY, DIST or an empty name show only the first
			// quantity, and rowspan drops to 4. The unit code "NNN" maps to a single space, which
			// trims to empty and so still takes the first branch, giving the label "Imports- ".
			if (namefile != "" && Unit2.Trim() != "Not Specified" && 
				namefile != "CTY" && namefile != "DIST") 
			{
				lstFile.WriteLine("<tr><td rowspan=5>General Imports</td><td>1st Unit of quantity</td><td>" + 
					strR2 + "</td><td>" + strR4 + "</td></tr>");
				lstFile.WriteLine("<tr><td>Imports- " + Unit2 + "</td><td>" +
					strR5 + "</td><td>" + strRVY + "</td></tr>");
			} 
			else if(namefile != "" && (namefile != "CTY" && namefile != "DIST")) 
			{
				lstFile.WriteLine("<tr><td rowspan=5>General Imports</td><td>1st Unit of quantity</td><td>" + 
					strR2 + "</td><td>" + strR4 + "</td></tr>");
				lstFile.WriteLine("<tr><td>2nd Unit of quantity</td><td>" +
					strR5 + "</td><td>" + strRVY + "</td></tr>");
			}
			else 
			{
				lstFile.WriteLine("<tr><td rowspan=4>General Imports</td><td>1st Unit of quantity</td><td>" + 
					strR2 + "</td><td>" + strR4 + "</td></tr>");
			}
			// Customs value, charges and C.I.F. rows follow in every layout. With two quantity
			// rows they make 5 rows, and with one they make 4, matching the rowspan chosen above.
			lstFile.WriteLine("<tr><td>Customs Value</td><td>" +
				strR6 + "</td><td>" + strR7 + "</td></tr>");
			lstFile.WriteLine("<tr><td>Charges</td></td><td>" +
				strR8 + "</td><td>" + strR9 + "</td></tr>");
			lstFile.WriteLine("<tr><td>C.I.F Value</td><td>" +
				strR10 + "</td><td>" + strRGY + "</td></tr>");
			// The consumption section loads its value, charge and quantity strings into the same
			// variables before writing its rows.
			strR6 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CON_VAL_MO"])); 
			strR7 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CON_VAL_YR"])); 
			strR8 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CON_CHA_MO"])); 
			strR9 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CON_CHA_YR"])); 
			strR10 = string.Format("{0:###,###,###,###,##0}",(Convert.ToInt64(tempRec["CON_CHA_MO"])+
														Convert.ToInt64(tempRec["CON_VAL_MO"])));
			strRGY = string.Format("{0:###,###,###,###,##0}",(Convert.ToInt64(tempRec["CON_CHA_YR"])+
															Convert.ToInt64(tempRec["CON_VAL_YR"])));
			strR2 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CON_QY1_MO"]));
			strR5 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CON_QY2_MO"]));
			strR4 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CON_QY1_YR"]));
			strRVY = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CON_QY2_YR"]));
	
			// This is the same three-way choice as in the general imports block, applied to the
			// consumption quantities loaded just above.
			if (namefile != "" && Unit2.Trim() != "Not Specified" &&
				namefile != "CTY" && namefile != "DIST") 
			{
				lstFile.WriteLine("<tr><td rowspan=5>Imports by Consumption</td><td>1st Unit of quantity</td><td>" +
					strR2 + "</td><td>" + strR4 + "</td></tr>");
				lstFile.WriteLine("<tr><td>Imports- " + Unit2 + "</td><td>" +
					strR5 + "</td><td>" + strRVY + "</td></tr>");
			} 
			else if(namefile != "" && (namefile != "CTY" && namefile != "DIST")) 
			{
				lstFile.WriteLine("<tr><td rowspan=5>Imports by Consumption</td><td>1st Unit of quantity</td><td>" +
					strR2 + "</td><td>" + strR4 + "</td></tr>");
				lstFile.WriteLine("<tr><td>2nd Unit of quantity</td><td>" +
					strR5 + "</td><td>" + strRVY + "</td></tr>");
			}
			else 
			{
				lstFile.WriteLine("<tr><td rowspan=4>Imports by Consumption</td><td>1st Unit of quantity</td><td>" +
					strR2 + "</td><td>" + strR4 + "</td></tr>");
			}
			lstFile.WriteLine("<tr><td>Customs Value</td><td>" +
				strR6 + "</td><td>" + strR7 + "</td></tr>");
			lstFile.WriteLine("<tr><td>Charges</td><td>" +
				strR8 + "</td><td>" + strR9 + "</td></tr>");
			lstFile.WriteLine("<tr><td>C.I.F Value</td><td>" +
				strR10 + "</td><td>" + strRGY + "</td></tr>");
			// The vessel, air and containerized sections each have three rows with no quantity
			// choice, so their rowspan is fixed at 3.
			strR6 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["VES_VAL_MO"]));
			strR7 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["VES_VAL_YR"]));
			strR8 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["VES_WGT_MO"]));
			strR9 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["VES_WGT_YR"]));
			strR10 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["VES_CHA_MO"]));
			strRVY = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["VES_CHA_YR"]));
			lstFile.WriteLine("<tr><td rowspan=3>Shipment by Vessel</td><td>Customs Value</td><td>" +
				strR6 + "</td><td>" + strR7 + "</td></tr>");
			lstFile.WriteLine("<tr><td>Shipping Weight</td><td>" +
				strR8 + "</td><td>" + strR9 + "</td></tr>");
			lstFile.WriteLine("<tr><td>Imports Charges</td><td>" +
				strR10 + "</td><td>" + strRVY + "</td></tr>");
			strR6 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["AIR_VAL_MO"]));
			strR7 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["AIR_VAL_YR"]));
			strR8 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["AIR_WGT_MO"]));
			strR9 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["AIR_WGT_YR"]));
			strR10 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["AIR_CHA_MO"]));
			strRVY = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["AIR_CHA_YR"]));
			lstFile.WriteLine("<tr><td rowspan=3>Shipment by Air</td><td>Customs Value</td><td>" +
				strR6 + "</td><td>" + strR7 + "</td></tr>");
			lstFile.WriteLine("<tr><td>Shipping Weight</td><td>" +
				strR8 + "</td><td>" + strR9 + "</td></tr>");
			lstFile.WriteLine("<tr><td>Imports Charges</td><td>" +
				strR10 + "</td><td>" + strRVY + "</td></tr>");
			strR6 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CNT_VAL_MO"]));
			strR7 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CNT_VAL_YR"]));
			strR8 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CNT_WGT_MO"]));
			strR9 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CNT_WGT_YR"]));
			strR10 = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CNT_CHA_MO"]));
			strRVY = string.Format("{0:###,###,###,###,##0}",Convert.ToInt64(tempRec["CNT_CHA_YR"]));
			lstFile.WriteLine("<tr><td rowspan=3>Vessel and Containerized</td><td>Customs Value</td><td>" +
				strR6 + "</td><td>" + strR7 + "</td></tr>");
			lstFile.WriteLine("<tr><td>Shipping Weight</td><td>" +
				strR8 + "</td><td>" + strR9 + "</td></tr>");
			lstFile.WriteLine("<tr><td>Imports Charges</td><td>" +
				strR10 + "</td><td>" + strRVY + "</td></tr>");
			lstFile.WriteLine("</table></font>");
			lstFile.WriteLine("</body></html>");
			// The writer is flushed and closed before the file is reopened, so the stream given to
			// the browser holds the whole page.
			lstFile.Flush();
			lstFile.Close();
			webBrowser1.Visible = true;
			lblSelectedFile.Text = "Display a Record";
			// fs is the form's field, not a local variable, and it is not closed here because the
			// browser reads the page from it.
			fs = new FileStream(tempfile, FileMode.Open);
			webBrowser1.DocumentStream = fs;

			lblSummCom.Visible = false;
			HideStatusIndicators();
			// This sits alongside the "CTY" and "DIST" values assigned when a country or district
			// record is chosen from the area list.
			detailOn = "COMMODITY";
		}

		/// <summary>
		/// Trims the code and maps it to a display name. An empty code returns "Not Specified",
		/// "NNN" returns a single space, and a code not listed returns an empty string. Several
		/// codes share a name. For example, "KG", "KGT" and "VKG" all return "Kilograms", and "TON"
		/// and "T" both return "Tons".
		/// </summary>
		public string fgetUnit(string pUnit)
		{
			pUnit = pUnit.Trim();
			string unit = "";
			switch(pUnit)
			{
				case "NNN":
					unit = " ";
					break;
				case "":
					unit = "Not Specified";
					break;
				case "BBL": 
					unit = "Barrels";
					break;
				case "CAR": 
					unit = "Carats";
					break;
				case "CBM": 
					unit = "Cubic Meters";
					break;
				case "CKG": 
					unit = "Content Kilograms";
					break;
				case "CTN": 
					unit = "Content Tons";
					break;
				case "CUR": 
					unit = "Curies";
					break;
				case "CYK": 
					unit = "Clean Yield Kilograms";
					break;
				case "DOZ": 
					unit = "Dozens";
					break;
				case "DPC": 
					unit = "Dozen Pieces";
					break;
				case "DPR": 
					unit = "Dozen Pairs";
					break;
				case "FBM": 
					unit = "Fiber Meters";
					break;
				case "GCN": 
					unit = "Gross Containers";
					break;
				case "GKG": 
					unit = "Gross Kilograms";
					break;
				case "GM": 
					unit = "Grams";
					break;
				case "GRS": 
					unit = "Gross";
					break;
				case "HUN": 
					unit = "Hundreds";
					break;
				case "KG": 
					unit = "Kilograms";
					break;
				case "KGT": 
					unit = "Kilograms";
					break;
				case "LTR": 
					unit = "Liters";
					break;
				case "MC": 
					unit = "Millicuries";
					break;
				case "MTR": 
					unit = "Meters";
					break;
				case "MWH": 
					unit = "Megawatt Hours";
					break;
				case "NO": 
					unit = "Number";
					break;
				case "PCS": 
					unit = "Pieces";
					break;
				case "PFL": 
					unit = "Proof Liters";
					break;
				case "PKS": 
					unit = "Packs";
					break;
				case "PRS": 
					unit = "Pairs";
					break;
				case "RBA": 
					unit = "Running Bales";
					break;
				case "SCM": 
					unit = "Square Centimeters";
					break;
				case "SQ": 
					unit = "Squares";
					break;
				case "SQM": 
					unit = "Square Meters";
					break;
				case "TBE": 
					unit = "TBE";
					break;
				case "TCM": 
					unit = "Thousand Cubic Meters";
					break;
				case "THS": 
					unit = "Thousands";
					break;
				case "TON": 
					unit = "Tons";
					break;
				case "VKG": 
					unit = "Kilograms";
					break;
				case "X": 
					unit = "Miscellaneous";
					break;
				case "T":
					unit = "Tons";
					break;
				case "M3":
					unit = "Cubic Meters";
					break;
				case "KTS":
					unit = "KTS";
					break;
				case "KM3":
					unit = "Thousand Cubic Meters";
					break;
				case "CM2":
					unit = "Square Centimeters";
					break;
				case "PK":
					unit = "Packs";
					break;
				case "M":
					unit = "Meters";
					break;
				case "L":
					unit = "Liters";
					break;
				case "M2":
					unit = "Square Meters";
					break;
			}
			return unit;
		}
		/// <summary>
		/// Disposes any earlier status form before creating a new one, so repeated calls leave a
		/// single form, and switches to the wait cursor.
		/// </summary>
		private void ShowStatusIndicators(string strMsg)
		{	
			if (fStatus != null)
				fStatus.Dispose();
			fStatus = new frmStatus();
			fStatus.Show(strMsg);

			this.Cursor = Cursors.WaitCursor;
		}
		/// <summary>
		/// Hides the status form without disposing it, so fStatus must already have been set by
		/// ShowStatusIndicators. The loaders call this several times, and each later call only
		/// hides the form again and resets the cursor.
		/// </summary>
		private void HideStatusIndicators()
		{
			fStatus.Hide();

			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// Loads every detail record for one district and the selected commodity into dTable and
		/// binds it to the grid. The commodity comes from comboCommodity when strdidSearch is "NO"
		/// and from m_commoditySelected otherwise. Either source must be at least ten characters
		/// long. The code is trimmed, so a shorter code matches as a prefix.
		/// </summary>
		private void fdetail_district(string pDistCode, string strdidSearch)
		{
			int i;
			ArrayList deArray1 = new ArrayList();
			string commodity;
			lblSelectedFile.Text = "Detail File              ";
			ShowStatusIndicators("Loading Detail records. Please stand by...");
			lblCountry.Visible = true;
			lblDistrict.Text = "";

			FileStream fs = null;
			int offset = 0;
			string inpLine = "";
			// The index is opened from the REF folder, while the fixed-width data that its record
			// numbers point into is IMP_DETL.TXT at the drive root.
			string drivename = mycdrom.Driveletter+"REF\\"; 
			string fileName = drivename + "IMP_DETL";
			int st_length;
			Code4 d_code = new Code4();
			d_code.autoOpen = 0;
			Data4 db1 = null;
		try
		{
			string districtCode = pDistCode;
			db1 = new Data4(d_code,fileName);
			Index4 ind = new Index4(db1,fileName);
			Tag4 tag = new Tag4(db1,"DISTCOMM");
            if (strdidSearch == "NO") commodity = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim();
            else commodity = m_commoditySelected.ToString().Substring(0, 10).Trim();
			int commlen = commodity.Length;
			db1.select(tag);
			// The DISTCOMM tag is searched with the district code directly followed by the trimmed
			// commodity. For example, district "1001" and commodity "0101" give the key
			// "10010101".
			int res = db1.seek(districtCode + commodity);
			if (res == 0)
			{
				Field4 distcode, comm;
				// The loop collects entries while both the district and the commodity prefix
				// match. It stops at the first entry that fails either test, or when skip returns
				// non-zero.
				while (res == 0)
				{
					distcode = new Field4(db1,"DIST_ENTRY");
					comm = new Field4(db1,"COMMODITY");
					if ((distcode.str() == districtCode) && (comm.str().Substring(0, commlen) == commodity))
					{
						// Record numbers start at 1 and records are 690 bytes apart in the text
						// file. For example, record 3 starts at byte (3-1)*690 = 1380.
						deArray1.Add((db1.recNo()-1)*690);
						res = db1.skip();
					}
					else 
					{
						res = -1;
					}
				}
			
			fileName = mycdrom.Driveletter + "IMP_DETL";
			FileInfo f = new FileInfo(fileName + ".TXT");
			fs = f.OpenRead();
			// dTable is cleared only when at least one offset was collected. With none, the table
			// keeps its previous rows and the grid is not rebound.
			if (deArray1.Count > 0) 
			{
				lblSelectedFile.Text = "Detail File";
				dTable.Clear();
				Norec = "YES";
			}
			string Record;
			for (i=0;i< deArray1.Count;i++)
			{
				Record = deArray1[i].ToString();
				fs.Position = Convert.ToInt64(Record);
				// 689 bytes are read from each offset, one byte per call, and decoded with the
				// system's default code page.
				byte[] data1 = new byte[689];
				for(int j=0;j<data1.Length;j++) 
				{
					data1[j] = (byte)fs.ReadByte();
				}
				inpLine = System.Text.Encoding.Default.GetString(data1);
				System.Data.DataRow tRow1 = dTable.NewRow();
				districtCode = inpLine.Substring(10, 4);
				offset = 0;
				// Columns are cut in order by the widths in detl_struct[j,1]. For example, widths
				// 10 and 4 put characters 0–9 into column 0 and characters 10–13 into column 1.
				for (int j = 0; j < detlfld; j++)
				{
					st_length = Convert.ToInt32(detl_struct[j,1].ToString());
					tRow1[j] = inpLine.Substring(offset,st_length).ToString();
					offset = offset + st_length;	
					
				}
				// The five columns after the file fields are the country name, the district name,
				// the combo10 item text after its first ten characters, and two units from aUnit12
				// at the same combo10 index. A code missing from its list gives -1, the indexing
				// throws, and the catch block reports the error.
				int pos = arrCodeCountry.IndexOf(tRow1["CTY_CODE"].ToString());
				tRow1[detlfld] = arrDescCountry[pos];
				pos = arrCodeDistrict.IndexOf(tRow1["DIST_ENTRY"].ToString());
				tRow1[detlfld+1] = arrDescDistrict[pos];
				pos = combo10.FindString(tRow1["COMMODITY"].ToString());
				tRow1[detlfld+2] = combo10.Items[pos].ToString().Substring(10);
				tRow1[detlfld+3] = aUnit12[pos,0].ToString();
				tRow1[detlfld+4] = aUnit12[pos,1].ToString();
				dTable.Rows.Add(tRow1);
			}
			// The grid is bound and the menus switched only when the table holds rows.
			if (dTable.Rows.Count > 0)
			{
				dataGridView1.DataSource = dTable;
				dataGridView1.Refresh();
				this.fGridViewColumn();

			  	lblCountry.Text = lblTotal.Text.ToString();
				menuDetailFile.Visible = false;
				menuSummaryFile.Visible = true;
				//We hide our modal form as soon as we want the datagridview to be shown
				this.HideStatusIndicators();
			}
			if (dTable.Rows.Count > 0) btnTotal.Visible = true;
			else btnTotal.Visible = false;
				}
				else 
				{
					// A non-zero seek result means no entry starts at the key, so the method shows
					// a message and loads nothing.
					this.HideStatusIndicators();
					MessageBox.Show("No data found for this selection!!!","",
						MessageBoxButtons.OK ,MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				label1.Text = "";
				this.HideStatusIndicators();
				MessageBox.Show("Detail records could not be loaded." + Environment.NewLine + Environment.NewLine + "Exception: " + ex.Message);
			}
			finally 
			{
				// The index and the text stream are closed on every path. The status form is
				// hidden once more after this block.
				if (db1 != null)
					db1.close();
				if (fs != null)
					fs.Close();
			}
			this.HideStatusIndicators();
		}
		/// <summary>
		/// Follows the same steps as fdetail_district, but keys on country through the CTYCOMM tag
		/// and compares CTY_CODE. Unlike the district loader, it leaves the detail and summary
		/// menus unchanged.
		/// </summary>
		private void fdetail_country(string pCtyCode, string strdidSearch)
		{
			int i;
			ArrayList deArray1 = new ArrayList();
			string commodity;
			ShowStatusIndicators("Loading Detail records. Please stand by...");

			lblSelectedFile.Text = "Detail File              ";
			lblCountry.Visible = true;
			lblDistrict.Text = "";

			FileStream fs = null;
			int offset = 0;
			string inpLine = "";
			string drivename = mycdrom.Driveletter+"REF\\"; 
			string fileName = drivename + "IMP_DETL";
			int st_length;
			Code4 d_code = new Code4();
			d_code.autoOpen = 0;
			Data4 db1 = null;
			try
			{
				string countryCode = pCtyCode;
				db1 = new Data4(d_code,fileName);
				Index4 ind = new Index4(db1,fileName);
				Tag4 tag = new Tag4(db1,"CTYCOMM");
                if (strdidSearch == "NO") commodity = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim();
                else commodity = m_commoditySelected.ToString().Substring(0, 10).Trim();
                int commlen = commodity.Length;
				db1.select(tag);
				// The seek key is the country code directly followed by the trimmed commodity
				// code.
				int res = db1.seek(countryCode + commodity);
				if (res == 0)
				{
					Field4 ctycode, comm;
					while (res == 0)
					{
						ctycode = new Field4(db1,"CTY_CODE");
						comm = new Field4(db1,"COMMODITY");
						if ((ctycode.str() == countryCode) && (comm.str().Substring(0, commlen) == commodity))
						{
							deArray1.Add((db1.recNo()-1)*690);
							res = db1.skip();
						}
						else 
						{
							res = -1;
						}
					}
			
					fileName = mycdrom.Driveletter + "IMP_DETL";
					FileInfo f = new FileInfo(fileName + ".TXT");
					fs = f.OpenRead();
					if (deArray1.Count > 0) 
					{
						lblSelectedFile.Text = "Detail File";
						dTable.Clear();
						Norec = "YES";
					}
					string Record;
					for (i=0;i< deArray1.Count;i++)
					{
						Record = deArray1[i].ToString();
						fs.Position = Convert.ToInt64(Record);
						byte[] data1 = new byte[689];
						for(int j=0;j<data1.Length;j++) 
						{
							data1[j] = (byte)fs.ReadByte();
						}
						inpLine = System.Text.Encoding.Default.GetString(data1);
						System.Data.DataRow tRow1 = dTable.NewRow();
						countryCode = inpLine.Substring(10, 4);
						offset = 0;
						for (int j = 0; j < detlfld; j++)
						{
							st_length = Convert.ToInt32(detl_struct[j,1].ToString());
							tRow1[j] = inpLine.Substring(offset,st_length).ToString();
							offset = offset + st_length;	
						}
						int pos = arrCodeCountry.IndexOf(tRow1["CTY_CODE"].ToString());
						tRow1[detlfld] = arrDescCountry[pos];
						pos = arrCodeDistrict.IndexOf(tRow1["DIST_ENTRY"].ToString());
						tRow1[detlfld+1] = arrDescDistrict[pos];
						pos = combo10.FindString(tRow1["COMMODITY"].ToString());
						tRow1[detlfld+2] = combo10.Items[pos].ToString().Substring(10);
						tRow1[detlfld+3] = aUnit12[pos,0].ToString();
						tRow1[detlfld+4] = aUnit12[pos,1].ToString();
						dTable.Rows.Add(tRow1);
					}
					if (dTable.Rows.Count > 0)
					{
						dataGridView1.DataSource = dTable;
						dataGridView1.Refresh();
						this.fGridViewColumn();
						
						lblCountry.Text = lblTotal.Text.ToString();
					}
		
					// Here the status form is hidden whether or not any rows were loaded.
					this.HideStatusIndicators();
					if (dTable.Rows.Count > 0) btnTotal.Visible = true;
					else btnTotal.Visible = false;
				}
				else 
				{
					this.HideStatusIndicators();
					MessageBox.Show("No data found for this selection!!!","",
										MessageBoxButtons.OK ,MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				label1.Text = "";
				this.HideStatusIndicators();
				MessageBox.Show("Detail records could not be loaded." + Environment.NewLine + Environment.NewLine + "Exception: " + ex.Message);
			}
			finally 
			{
				if (db1 != null)
					db1.close();
				if (fs != null)
					fs.Close();
			}
			this.HideStatusIndicators();
		}
		/// <summary>
		/// Loads the detail records whose code starts with pComm. The COMMODITY tag only locates
		/// the first match. The text file is then read forward 690 bytes at a time, so every
		/// matching record must follow that one contiguously in file order to be loaded.
		/// </summary>
		private void fdetail_summary(string pComm)
		{
			// The table and its view filter are reset before loading, which the district and
			// country loaders do not do.
			dTable.Clear();
			dTable.DefaultView.RowFilter="";
			ShowStatusIndicators("Loading Detail records. Please stand by...");
			menuSaveCommodity.Visible = false;
			
			// Padding lets Substring(0, 10) run on short codes. For example, "0101" is padded,
			// trimmed back to four characters, and gives commlen 4, so any record starting with
			// "0101" matches.
			if(pComm.Length < 10) pComm += "               ";
			int commlen = pComm.Substring(0, 10).Trim().Length;
		
			ArrayList cc_list = new ArrayList();
			cc_list.Add("*All Countries*");
			// Each call appends another "00" entry to aCodeCountry.
			aCodeCountry.Add("00");
			FileStream fs = null;
			int offset = 0;
			string commodity;
			string inpLine = "";
			string drivename = mycdrom.Driveletter+"REF\\"; 
			string fileName = drivename + "IMP_DETL";
			int st_length;
			int result = 0;
			Code4 d_code = new Code4();
			d_code.autoOpen = 0;
			try
			{
				Data4 db1 = new Data4(d_code,fileName);
				Index4 ind = new Index4(db1,fileName);
				Tag4 tag = new Tag4(db1,"COMMODITY");
				db1.select(tag);
				int res = db1.seek(pComm.Substring(0, commlen));
				// Only the record number is kept, and the index is closed before the text file is
				// opened.
				int recordN = db1.recNo();
				db1.close();
				fileName = mycdrom.Driveletter + "IMP_DETL";
				FileInfo f = new FileInfo(fileName + ".TXT");
				fs = f.OpenRead();
				// Record numbers start at 1, so record 1 maps to byte 0 and record 2 maps to byte
				// 690.
				long position = (recordN-1)*690;     
				bool detlrec = true;

				while (detlrec)
				{
					fs.Position = position;
					byte[] data1 = new byte[689];
					for(int j=0;j<data1.Length;j++) 
					{
						data1[j] = (byte)fs.ReadByte();
					}
					inpLine = System.Text.Encoding.Default.GetString(data1);
					commodity = inpLine.Substring(0,commlen);
					// Only the first commlen characters of each record are compared with the code,
					// and the first record that differs ends the loop.
					if (commodity == pComm.Substring(0,commlen))
					{
						System.Data.DataRow tRow1 = dTable.NewRow();
						offset = 0;
						for (int j = 0; j < detlfld; j++)
						{
							st_length = Convert.ToInt32(detl_struct[j,1].ToString());
							tRow1[j] = inpLine.Substring(offset,st_length).ToString();
							offset = offset + st_length;
						}
						// res is reused as a list index, and the lookups follow the same order as
						// in the district loader.
						res = arrCodeCountry.IndexOf(tRow1["CTY_CODE"].ToString());
						tRow1[detlfld] = arrDescCountry[res];
						res = arrCodeDistrict.IndexOf(tRow1["DIST_ENTRY"].ToString());
						tRow1[detlfld+1] = arrDescDistrict[res];
						res = combo10.FindString(tRow1["COMMODITY"].ToString());
						tRow1[detlfld+2] = combo10.Items[res].ToString().Substring(10);
						tRow1[detlfld+3] = aUnit12[res,0].ToString();
						tRow1[detlfld+4] = aUnit12[res,1].ToString();
						dTable.Rows.Add(tRow1);
						result = result + 1;
						position = position + 690;
					}else 
					{
						detlrec = false;
					}
				}	
				// Norec is set to "YES" whether or not any record was loaded.
				Norec = "YES";
				this.HideStatusIndicators();
			}
			catch (Exception ex)
			{
				label1.Text = "";
				this.HideStatusIndicators();
				MessageBox.Show("Detail records could not be loaded." + Environment.NewLine + Environment.NewLine + "Exception: " + ex.Message);
			}
			finally 
			{
				if (fs != null)
					fs.Close();
			}
			this.HideStatusIndicators();
		}
	}
}
