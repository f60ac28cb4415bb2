/*
 * Builds an HTML page of import figures for one record and shows it in the embedded browser. The
 * header is chosen in two ways. The trimmed length of the commodity code picks the lookup table
 * and description column. The namefile and pPara arguments, together with the mode text in
 * lblSelectedFile, pick the country, district or total wording. Three tables follow: duty figures,
 * general and consumption quantities and values, and vessel, air and container figures, each for
 * the month and for the year to date. The page goes to a temporary file, which is reopened into
 * the shared field fs and handed to webBrowser1. The method then sets detailOn to "COMMODITY" and
 * shows btnReturn.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Imports
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every numeric column read below must exist in tempRec and hold a value, because
		/// Convert.ToInt64 is applied directly; totals rows from fCalTotal and single grid records
		/// both arrive through this parameter.
		/// </summary>
		private void DisplayRecord (string pComm, string strdidSearch, System.Data.DataRow tempRec, string namefile, string pPara)
		{
			string filePath=""; string cVal="" , dVal=""; 
			string strGenQ1="", strConQ1="", strGenQ2="",strConQ2="",
				strGenYQ1="", strConYQ1="", strGenYQ2="", strConYQ2="";
			string strGenV="",strGenC="",strGenTV="",
				strGenYV="",strGenYC="",strGenYTV="",strConV="",strConC="",strConTV="",
				strConYV="",strConYC="",strConYTV="";
			string strVesV="",strVesW="",strVesC="",strVesYV="",
				strVesYW="",strVesYC="",strAirV="",strAirW="",strAirC="",
				strAirYV="",strAirYW="",strAirYC="",strCtrV="",strCtrW="",strCtrC="",strCtrYV,
				strCtrYW="",strCtrYC="";
			
			// Each Select below must find at least one row, because element [0] of the result is
			// read without a length check.
			System.Data.DataRow[] look = new System.Data.DataRow[1];
			string comm = "";
			// GetTempFileName creates an empty file, so AppendText writes from its start; the
			// Temporary attribute only marks it as short-lived for the file system.
			filePath = Path.GetTempFileName();
			FileInfo myFile = new FileInfo(filePath);
			myFile.Attributes = FileAttributes.Temporary; 
			StreamWriter temp = System.IO.File.AppendText (filePath);
			// The month column heading is whatever follows the first "dise" in the form title; a
			// title "Imports of Merchandise - March" gives " - March". Without a match, IndexOf
			// returns -1 and the text from index 3 onward is used.
			int iLen = this.Text.IndexOf("dise");
			string dateit1 = this.Text.Substring (iLen+4);
			webBrowser1.Refresh ();
			temp.WriteLine("<html><head><title></title></head>");
			temp.WriteLine ("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");
		
			temp.WriteLine ("<font size=3 name = 'Arial'>U.S. Imports of Merchandise");
			// A trimmed length of exactly 10 is read from cTable with its COMM_DESC column; a
			// shorter non-empty code is read from HSTable with DESCRIPTN, and its description is
			// written into the header at once.
			if (pComm.Trim().Length == 10)
			{
				look = cTable.Select("COMMODITY='"+pComm+"'");
				comm = look[0]["COMMODITY"].ToString() + " " + (look[0]["COMM_DESC"].ToString()).Trim();
			}
			else if (pComm.Trim() != "" && pComm.Trim().Length < 10 )
			{
				look = HSTable.Select("COMMODITY='"+pComm+"'");
				comm = look[0]["COMMODITY"].ToString() + " " + (look[0]["DESCRIPTN"].ToString()).Trim();
				temp.WriteLine ("<font size='2'> " + comm + "</font>");
			}

			// Country and district listings (namefile "CTY" or "DIST") get only an area line from
			// tempRec. All other records get the commodity header and, in detail mode, the extra
			// area lines.
			if (namefile != "CTY" && namefile != "DIST")
			{
				// Substring(0,11) needs lblSelectedFile.Text to be at least 11 characters long;
				// the detail labels are set with trailing spaces, and the prefix test matches
				// them.
				if (lblSelectedFile.Text.Substring(0,11) == "Detail File")
				{	
					combo10.Visible = false;
					combo10.Enabled = false;
					// Both the country and district names are looked up from the record's own
					// codes before either is needed, so tempRec must carry CTY_CODE and DIST_ENTRY
					// here.
					System.Data.DataRow[] lookctry = ctyTable.Select("CTY_CODE='"+ tempRec["CTY_CODE"].ToString()+"'");
					System.Data.DataRow[] look2 = distTable.Select("DIST_ENTRY='"+tempRec["DIST_ENTRY"].ToString()+"'");

					// Only the exact trimmed label "Detail File" with pPara "Grid" describes a
					// single grid record by both its country and district. Every other case is
					// labelled a commodity total, and the area line depends on comboChoice: 1 for
					// country, 2 for district, and only when comboArea is visible.
					if (lblSelectedFile.Text.Trim() == "Detail File" && pPara == "Grid")
					{	
						temp.WriteLine (" - Imports from " + lookctry[0]["CTY_NAME"].ToString());
						temp.WriteLine (" - through district - " + look2[0]["DIST_NAME"].ToString());
					}
					else
					{
						temp.WriteLine(" - Commodity Total ");
						if ( comboChoice.SelectedIndex == 1 && comboArea.Visible)
							temp.WriteLine (" - Imports from " + lookctry[0]["CTY_NAME"].ToString());
						else if (comboChoice.SelectedIndex == 2 && comboArea.Visible)
							temp.WriteLine (" - Imports through district - " + look2[0]["DIST_NAME"].ToString());
						temp.WriteLine ("<br><font size='2'>" + comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Trim() + "</font>");
					}
				}
				temp.WriteLine ("<br><font size='2'>" + comm + "</font>");
			}
			else
			{							
				if (namefile == "CTY")
					temp.WriteLine (" - Imports from " + (tempRec["CTY_NAME"].ToString()) + "<br>");
				if (namefile == "DIST")
					temp.WriteLine (" - District - " + (tempRec["DIST_NAME"].ToString()) + "<br>");
			}
			// Unit1 and Unit2 are form fields that the quantity rows read further down. They are
			// refreshed from cTable only when the first ten characters of lblSelectedComm trim to
			// a full 10-digit code. Otherwise they keep whatever the caller left in them, and
			// fDispTotal clears both first.
			if ( namefile != "CTY" && namefile != "DIST" && lblSelectedComm.Text.Substring (0,10).Trim().Length == 10)
			{	
				System.Data.DataRow[] look3 = cTable.Select("COMMODITY='"+lblSelectedComm.Text.Substring (0,10)+"'");
				Unit1 = fgetUnit(look3[0]["UNIT_QY1"].ToString());
				Unit2 = fgetUnit(look3[0]["UNIT_QY2"].ToString());
			}
			// The closing font tag ends the header font opened above the description text, before
			// the first table starts.
			temp.WriteLine("</font>" +"<table width=900 border=1>");
			temp.WriteLine("<tr><td width=200></td><th width=350 id='M'>"+ dateit1.ToString() +"</th><th width=350 id='Y'>Year to date</th></tr>");
			// The pattern inserts group separators and keeps at least one digit: 1234567 gives
			// "1,234,567" and 0 gives "0".
			cVal = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["DUT_VAL_MO"]));
			dVal = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["DUT_VAL_YR"]));
			temp.WriteLine("<tr><td width = 200 id='D'>Dutiable Value</td><td header='M D' align='right'>"+cVal+"</td><td header='Y D' align='right'>"+dVal+"</td></tr>");
			cVal = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CAL_DUT_MO"]));
			dVal = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CAL_DUT_YR"]));
			temp.WriteLine("<tr><td width=200 id='C'>Calculated Duty</td><td header='M C' align='right'>"+cVal+"</td><td header='Y C' align='right'>"+dVal+"</td></tr>");	
			temp.WriteLine("</table>");


			temp.WriteLine("<table width=900 border=1>");
			// Quantities are formatted only for commodity records, because only those records get
			// quantity rows below.
			if (namefile != "CTY" && namefile != "DIST")
			{	
				strGenQ1 = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["GEN_QY1_MO"]));
				strGenYQ1 = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["GEN_QY1_YR"]));
				strConQ1 = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CON_QY1_MO"]));
				strConYQ1 = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CON_QY1_YR"]));
				strGenQ2 = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["GEN_QY2_MO"]));
				strGenYQ2 = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["GEN_QY2_YR"]));
				strConQ2 = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CON_QY2_MO"]));
				strConYQ2 = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CON_QY2_YR"]));
			}
			strGenV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["GEN_VAL_MO"]));
			strGenYV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["GEN_VAL_YR"]));
			strGenC= string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["GEN_CHA_MO"]));
			strGenYC = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["GEN_CHA_YR"]));
			// The C.I.F. figure is charges plus customs value: a value of 1,000 with charges of 50
			// shows as 1,050. The year-to-date total is built the same way.
			strGenTV = string.Format("{0:###,###,###,###,##0}",(System.Convert.ToInt64(tempRec["GEN_CHA_MO"])+System.Convert.ToInt64(tempRec["GEN_VAL_MO"])));
			strGenYTV = string.Format("{0:###,###,###,###,##0}",(System.Convert.ToInt64(tempRec["GEN_CHA_YR"])+System.Convert.ToInt64(tempRec["GEN_VAL_YR"])));
			strConV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CON_VAL_MO"]));
			strConYV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CON_VAL_YR"]));
			strConC= string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CON_CHA_MO"]));
			strConYC = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CON_CHA_YR"]));
			strConTV = string.Format("{0:###,###,###,###,##0}",(System.Convert.ToInt64(tempRec["CON_CHA_MO"])+System.Convert.ToInt64(tempRec["CON_VAL_MO"])));
			strConYTV = string.Format("{0:###,###,###,###,##0}",(System.Convert.ToInt64(tempRec["CON_CHA_YR"])+System.Convert.ToInt64(tempRec["CON_VAL_YR"])));
			temp.WriteLine("<tr><th width=200></th><th width=350 id ='M' colspan=2>"+ dateit1.ToString() +"</th><th width=350 id='Y' colspan=2>Year to date</th></tr>");
			temp.WriteLine("<tr><td width=200></td><th id='GM'>General Imports</th><th id='IM'>Imports by Consumption</th><th id='GY'>General Imports</th><th id='IY'>Imports by Consumption</th><tr>");
			
			if (namefile != "CTY" && namefile != "DIST")
			{	
				// pComm must be at least ten characters long, because Substring(0,10) reads that
				// many. A full code whose second unit is not "Not Specified" gets two rows named
				// by unit. A shorter non-empty code gets generic first and second unit rows.
				// Anything else gets one row for Unit1.
				if (pComm.Substring (0,10).Trim().Length == 10 && Unit2.Trim() != "Not Specified")
				{
					temp.WriteLine("<tr><td id='I1'>Imports- "+ Unit1 +"</td><td header='M GM I1' align='right'>"+strGenQ1+"</td><td header='M IM I1' align='right'>"+strConQ1+"</td><td heaader='Y GY I1' align='right'>"+strGenYQ1+"</td><td header='Y IY I1' align='right'>"+strConYQ1+"</td></tr>");
					temp.WriteLine("<tr><td id='I2'>Imports- "+ Unit2 +"</td><td header='M GM I2' align='right'>"+strGenQ2+"</td><td header='M IM I2' align='right'>"+strConQ2+"</td><td header='Y GY I2' align='right'>"+strGenYQ2+"</td><td header='Y IY I2' align='right'>"+strConYQ2+"</td></tr>");
				}
				else if (pComm.Substring (0,10).Trim().Length != 0 && pComm.Substring (0,10).Trim().Length < 10)
				{
					temp.WriteLine("<tr><td id='I3'>1st Unit of quantity</td><td header='M GM I3' align='right'>"+strGenQ1+"</td><td header='M IM I3' align='right'>"+strConQ1+"</td><td header='Y GY I3' align='right'>"+strGenYQ1+"</td><td header='Y IY I3' align='right'>"+strConYQ1+"</td></tr>");
					temp.WriteLine("<tr><td id='I4'>2nd Unit of quantity</td><td header='M GM I4' align='right'>"+strGenQ2+"</td><td header='M IM I4' align='right'>"+strConQ2+"</td><td header='Y GY I4' align='right'>"+strGenYQ2+"</td><td header='Y IY I4' align='right'>"+strConYQ2+"</td></tr>");
				}
				else
					temp.WriteLine("<tr><td id='I3'>Imports- "+ Unit1 +"</td><td header='M GM I3' align='right'>"+strGenQ1+"</td><td header='M IM I3' align='right'>"+strConQ1+"</td><td header='Y GY I3' align='right'>"+strGenYQ1+"</td><td header='Y IY I3' align='right'>"+strConYQ1+"</td></tr>");
			}
			temp.WriteLine("<tr><td id='I5'>Customs Value</td><td header='M GM I5' align='right'>"+strGenV+"</td><td header='M IM I5' align='right'>"+strConV+"</td><td header='Y GY I5' align='right'>"+strGenYV+"</td><td header='Y IY I5' align='right'>"+strConYV+"</td></tr>");
			temp.WriteLine("<tr><td id='I6'>Charges</td><td header='M GM I6' align='right'>"+strGenC+"</td><td header='M IM I6' align='right'>"+strConC+"</td><td header='Y GY I6' align='right'>"+strGenYC+"</td><td header='Y IY I6' align='right'>"+strConYC+"</td></tr>");
			temp.WriteLine("<tr><td id='I7'>C.I.F Value</td><td header='M GM I7' align='right'>"+strGenTV+"</td><td header='M IM I7' align='right'>"+strConTV+"</td><td header='Y GY I7' align='right'>"+strGenYTV+"</td><td header='Y IY I7' align='right'>"+strConYTV+"</td></tr>");
			temp.WriteLine("</table>");
			temp.WriteLine("<table width=900 border=1>");
			temp.WriteLine("<tr><td width=200></td><th width=350 id='M' colspan=3>"+ dateit1.ToString() +"</th><th width=350 id='Y' colspan=3>Year to date</th><tr>");
			temp.WriteLine("<tr><td width=200></td><th id='SM'>Shipment by Vessel</th><th id='AM'>Shipment by Air</th><th id='CM'>Vessel and Containerized</th><th id='SY'>Shipment by Vessel</th><th id='AY'>Shipment by Air</th><th id='CY'>Vessel and Containerized</th></tr>");			
			strVesV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["VES_VAL_MO"]));	
			strVesYV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["VES_VAL_YR"]));
			strVesW = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["VES_WGT_MO"]));
			strVesYW = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["VES_WGT_YR"]));
			strVesC = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["VES_CHA_MO"]));
			strVesYC = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["VES_CHA_YR"]));
			strAirV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["AIR_VAL_MO"]));
			strAirYV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["AIR_VAL_YR"]));
			strAirW = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["AIR_WGT_MO"]));
			strAirYW = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["AIR_WGT_YR"]));
			strAirC = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["AIR_CHA_MO"]));
			strAirYC = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["AIR_CHA_YR"]));
			strCtrV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CNT_VAL_MO"]));
			strCtrYV = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CNT_VAL_YR"]));
			strCtrW = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CNT_WGT_MO"]));
			strCtrYW = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CNT_WGT_YR"]));
			strCtrC = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CNT_CHA_MO"]));
			strCtrYC = string.Format("{0:###,###,###,###,##0}",System.Convert.ToInt64(tempRec["CNT_CHA_YR"]));
			temp.WriteLine("<tr><td id='I8'>Customs Value</th><td header='M SM I8' align='right'>"+strVesV+"</td><td header='M AM I8' align='right'>"+strAirV+"</td><td header='M CM I8' align='right'>"+strCtrV+"</td><td header='Y SY I8' align='right'>"+strVesYV+"</td><td header='Y AY I8' align='right'>"+strAirYV+"</td><td header='Y CY I8' align='right'>"+strCtrYV+"</td></tr>");
			temp.WriteLine("<tr><td id='I9'>Shipping Weight</td><td header='M SM I9' align='right'>"+strVesW+"</td><td header='M AM I9' align='right'>"+strAirW+"</td><td header='M CM I9' align='right'>"+strCtrW+"</td><td header='Y SY I9' align='right'>"+strVesYW+"</td><td header='Y AY I9' align='right'>"+strAirYW+"</td><td header='Y CY I9' align='right'>"+strCtrYW+"</td></tr>");
			temp.WriteLine("<tr><td id='I10'>Imports Charges</td><td header='M SM I10' align='right'>"+strVesC+"</td><td header='M AM I10' align='right'>"+strAirC+"</td><td header='M CM I10' align='right'>"+strCtrC+"</td><td header='Y SY I10' align='right'>"+strVesYC+"</td><td header='Y AY I10' align='right'>"+strAirYC+"</td><td header='Y CY I10' align='right'>"+strCtrYC+"</td></tr>");
			temp.WriteLine("</table>"+"</font>");
			temp.WriteLine("</body></html>");
			// The writer is flushed and closed before the file is reopened, so the browser reads
			// the complete page and the file is no longer held open for writing.
			temp.Flush();
			temp.Close();
			webBrowser1.Visible = true;
			// The stream is kept in the form field fs rather than a local, so it stays referenced
			// while webBrowser1 reads it as its DocumentStream.
			fs = new FileStream (filePath,FileMode.Open);
			webBrowser1.DocumentStream = fs;
			lblSummCom.Visible = false;
			HideStatusIndicators();
			// detailOn records that a commodity record page is showing, for the form's other
			// handlers.
			detailOn = "COMMODITY";
			btnReturn.Visible = true;
			temp = null;
		}
	}
}
