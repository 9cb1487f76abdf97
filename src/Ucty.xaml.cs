/*
 * Shows one day's receipts from that year's UCTY table and lists the items of the selected receipt
 * from the ZUCT and ZOPR tables. From there the user can reverse a receipt, reprint it or move its
 * items. Loading the window opens the shared Functions.oPG connection if none exists. NacitajU
 * then fills grid B1 and keeps the rows in vData, and the POZ filter combo and PBFI_Click work
 * from vData without another query. Selecting a B1 row fills B2 and B21 and puts the receipt key
 * into CUID, which PBST_Click reads, so a row must be selected before reversing. The print, copy
 * and move actions read the current B1 row through Functions.BXSW.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using EFoxSW;

namespace RestV25PG
{
	/// <summary>
	/// Interaction logic for Ucty.xaml
	/// </summary>
	public partial class Ucty : Window
	{

		/// <summary>
		/// Holds the full, unfiltered result of the last NacitajU call; PBFI_Click filters this
		/// table and rebinds it whole when "00" is chosen.
		/// </summary>
		protected DataTable vData;

		//---------------------------------------------
		public Ucty() {
			InitializeComponent();
		}




		//---------------------------------------------
		void Window_Loaded(object sender, RoutedEventArgs e) {

			// A single space hides rows whose SPUHR is X; NDD_MouseDown toggles this to "*", and
			// NacitajU reads it to include them.
			NDD.Content = " ";

			// The connection is created here only when nothing has set it yet; if connecting fails
			// the window closes before any query below runs.
			if (Functions.oPG == null) {
				Functions.oPG=new PgSQLSW.PGConnection();
				Functions.oPG.PgConnect();
				if (!Functions.oPG.Connected) {
					Close(); return;
				}
			}

			D1.SelectedDate=DateTime.Today;
			// The table for the configured year Functions.gRok is created when missing, while
			// NacitajU queries the table for the year of the picked date.
			if (!Functions.oPG.IsTable("UCTY"+Functions.gRok)) {
				Functions.oPG.ZalTab("UCTY" + Functions.gRok, Functions.StructUcty(), true);
			}
			// Lookup by fiscal UID is the default way B1_SelectionChanged finds a receipt's items.
			RBUID.IsChecked=true;
			NacitajU();

			// The move button stays hidden and disabled; moving items is reached with F5 through
			// Window_KeyDown.
			PB2S.Visibility=Visibility.Hidden;
			PB2S.IsEnabled=false;
		}


		//------------------------------------------
		void NacitajU() {

			// Quoted so it can be placed directly into the SQL text as a date literal.
			string cDatUc="'"+Functions.DTOCW(D1.SelectedDate.Value)+"'";
			DataTable tab;

			string cField="ID,DATUM,CAS,SUMA,SPUHR,STOL,FISDOK,POZ,FISUID,FISPKP,FISOKP,IDTRANSAC";

			// The year of the picked date chooses the table, so picking a day in another year
			// reads that year's UCTY table.
			string cR=D1.SelectedDate.Value.Year.ToString();

			// With "*" every row of the day is listed, otherwise rows with SPUHR X are left out;
			// the newest ID comes first in both cases.
			if (NDD.Content.ToString().Trim()=="*") {
				tab=Functions.oPG.MSD("SELECT "+cField+" FROM UCTY"+cR+ " WHERE DATUM="+cDatUc + " ORDER BY ID DESC");
			} else {
				tab=Functions.oPG.MSD("SELECT "+cField+" FROM UCTY"+cR+ " WHERE DATUM="+cDatUc + " AND SPUHR<>'X' ORDER BY ID DESC");
			}

			// Kept for PBFI_Click; the grid shows a view of this same table until a filter is
			// applied.
			vData = tab;

			B1.ItemsSource=tab.DefaultView;

			// The filter combo is rebuilt on every reload, which also resets the filter to "00".
			NacitajEK(tab);

		}



		//------------------------------------------
		void NacitajEK(DataTable oDt) {
			//----Tvorba CB filtra

			string cEK="";
			string cVKOld="00";
			// Every POZ value, with a blank one counted as "00", plus "00" itself, is sorted; the
			// loop below adds a value only when it compares greater than the last one added, which
			// drops duplicates. For POZ 03, blank, 01, 03 the sorted list is 00, 00, 01, 03, 03
			// and the combo gets 00, 01, 03.
			List<string> list = new List<string>();
			list.Add("00");
			foreach (DataRow rR in oDt.Rows) {
				if (rR["POZ"].ToString().Trim()==string.Empty) cEK="00"; else cEK=rR["POZ"].ToString().Trim();

				list.Add(cEK);
			}

			list.Sort();

			cVKOld="00";


			CBVK.Items.Clear();
			CBVK.Items.Add(cVKOld);
			foreach (string cKey in list) {
				if (string.Compare(cKey, cVKOld)>0) {
					CBVK.Items.Add(cKey);
					cVKOld=cKey;
				}
			}

			// Index 0 always holds "00", the show-all entry in PBFI_Click.
			CBVK.SelectedIndex=0;
		}

		//-------------------------------------------
		void PBOK_Click(object sender, RoutedEventArgs e) {
			// Rereads the list, picking up a changed date or a toggled NDD flag.
			NacitajU();

		}



		//-------------------------------------------
		void B1_SelectionChanged(object sender, SelectionChangedEventArgs e) {

			string cR=D1.SelectedDate.Value.Year.ToString();
			string cDatUc="'"+Functions.DTOCW(D1.SelectedDate.Value)+"'";

			string cDoklad="";
			string cWhere="";

			DataTable tab;
			string cUID="";
			string cWherec="";

			// With no row selected, for example while the grid is rebound, the item grids are left
			// as they are.
			if (B1.SelectedIndex<0) return;

			// Both item grids are cleared before any lookup, so a receipt without matching rows
			// shows empty grids, and both totals restart at 0.
			B2.ItemsSource=null;
			B21.ItemsSource=null;

			cDoklad=Functions.BXSW(B1, "ID");

			if (cDoklad.Trim().Length==0) return;

			SUM1.Text="0";
			SUM2.Text="0";

			// Rows with SPUHR X are internal documents: their items are linked by DOKLAD to the B1
			// ID. CUID gets "NUL", which PBST_Click rejects because it is shorter than 30
			// characters.
			if (Functions.BXSW(B1, "SPUHR").Trim()=="X") {									//--------INTERNY DOKLAD-------
				// ZUCT rows fill B2 and SUM1, and ZOPR rows fill B21 and SUM2; each sum is queried
				// only when its item query found rows, so the total otherwise stays 0.
				tab=Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZUCT"+cR+" WHERE DOKLAD="+cDoklad);

				if (tab.Rows.Count>0) {
					B2.ItemsSource=tab.DefaultView;


					tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT"+cR+" WHERE DOKLAD="+cDoklad);

					SUM1.Text=tab.Rows[0][0].ToString().Trim();


				}

				tab=Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZOPR"+cR+" WHERE DOKLAD="+cDoklad);

				if (tab.Rows.Count>0) {

					B21.ItemsSource=tab.DefaultView;


					tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR"+cR+" WHERE DOKLAD="+cDoklad);

					SUM2.Text=tab.Rows[0][0].ToString().Trim();


				}

				CUID.Text="NUL";
			} else {													//----DOKLAD EKASA
				// Each branch whose radio button is checked overwrites the grids, totals and CUID,
				// so the last checked branch decides what is shown.
				if (RBUID.IsChecked==true) {
					cUID=Functions.BXSW(B1, "FISUID");
					// A FISUID shorter than 30 characters is not used as a receipt UID. The items
					// are then matched by IDTRANSAC, and CUID holds that transaction id, which
					// PBST_Click refuses when it is also under 30 characters.
					if (cUID.Length<30) {
						cUID=Functions.BXSW(B1, "IDTRANSAC");
						cWherec=" IDTRANSAC=";
					} else {
						cWherec=" FISUID=";
					}

					// Single quotes are doubled so the value stays inside the SQL string literal.
					string cUIDSql=cUID.Replace("'", "''");

					tab=Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZUCT"+cR+" WHERE "+cWherec+"'"+cUIDSql+"'");

					if (tab.Rows.Count>0) {
						B2.ItemsSource=tab.DefaultView;


						tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT"+cR+" WHERE "+cWherec+"'"+cUIDSql+"'");

						SUM1.Text=tab.Rows[0][0].ToString().Trim();

					}



					tab=Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZOPR"+cR+" WHERE "+cWherec+"'"+cUIDSql+"'");

					if (tab.Rows.Count>0) {

						B21.ItemsSource=tab.DefaultView;


						tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR"+cR+" WHERE "+cWherec+"'"+cUIDSql+"'");

						SUM2.Text=tab.Rows[0][0].ToString().Trim();


					}


					CUID.Text=cUID;
				}

				if (RBFD.IsChecked==true) {

					// Fiscal document numbers are matched only on the picked day, through DATUCT.
					cUID="'"+Functions.BXSW(B1, "FISDOK").Replace("'", "''")+"'";
					cWherec=" FISDOK=";
					cWhere="SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZUCT"+cR+" WHERE "+cWherec+cUID+" AND DATUCT="+cDatUc;

					tab=Functions.oPG.MSD(cWhere);

					if (tab.Rows.Count>0) {
						B2.ItemsSource=tab.DefaultView;
						tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT"+cR+" WHERE "+cWherec+cUID+" AND DATUCT="+cDatUc);
						SUM1.Text=tab.Rows[0][0].ToString().Trim();
					}

					cWhere="SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZOPR"+cR+" WHERE "+cWherec+cUID+" AND DATUCT="+cDatUc;

					tab=Functions.oPG.MSD(cWhere);

					if (tab.Rows.Count>0) {

						B21.ItemsSource=tab.DefaultView;

						tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR"+cR+" WHERE "+cWherec+cUID+" AND DATUCT="+cDatUc);

						SUM2.Text=tab.Rows[0][0].ToString().Trim();


					}


					// CUID gets the row's FISUID whether or not any items were found.
					CUID.Text=Functions.BXSW(B1, "FISUID");
				}



				if (RBID.IsChecked==true) {
					// The ID is numeric and goes into the query unquoted.
					cUID=Functions.BXSW(B1, "ID");
					cWherec=" DOKLAD=";

					tab=Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZUCT"+cR+" WHERE "+cWherec+cUID);

					if (tab.Rows.Count>0) {
						B2.ItemsSource=tab.DefaultView;


						tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT"+cR+" WHERE "+cWherec+cUID);

						SUM1.Text=tab.Rows[0][0].ToString().Trim();


					}

					tab=Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZOPR"+cR+" WHERE "+cWherec+cUID);

					if (tab.Rows.Count>0) {

						B21.ItemsSource=tab.DefaultView;


						tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR"+cR+" WHERE "+cWherec+cUID);

						SUM2.Text=tab.Rows[0][0].ToString().Trim();


					}

					CUID.Text=Functions.BXSW(B1, "FISUID");
				}

				if (RBCU.IsChecked==true) {



					// The receipt's time CAS is matched against CASUCT together with the picked
					// date.
					cUID="'"+Functions.BXSW(B1, "CAS").Replace("'", "''")+"'";
					cWherec=" CASUCT=";
					cWhere="SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZUCT"+cR+" WHERE "+cWherec+cUID+" AND DATUCT="+cDatUc;

					tab=Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZUCT"+cR+ " WHERE "+cWherec+cUID + " AND DATUCT="+cDatUc);

					if (tab.Rows.Count>0) {
						B2.ItemsSource=tab.DefaultView;


						tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT" + cR + " WHERE " + cWherec + cUID + " AND DATUCT="+cDatUc);

						SUM1.Text=tab.Rows[0][0].ToString().Trim();


					}

					tab=Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM ZOPR" + cR + " WHERE " + cWherec + cUID + " AND DATUCT="+cDatUc);

					if (tab.Rows.Count>0) {

						B21.ItemsSource=tab.DefaultView;


						tab=Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR"+cR+" WHERE "+cWherec+cUID+" AND DATUCT="+cDatUc);

						SUM2.Text=tab.Rows[0][0].ToString().Trim();


					}



					CUID.Text=Functions.BXSW(B1, "FISUID");
				}

			}

		}






		//----------------------------------
		void PBST_Click(object sender, RoutedEventArgs e) {
			// The checks run in this order: a selected key, a confirmation for card payments
			// (SPUHR K), a key not starting with ID, items in B2 and a final confirmation. Only
			// after all of them is the fiscal device contacted.
			if (CUID.Text.Trim().Length==0) {
				MessageBox.Show("Nie je vybraná doklad na stornovanie.");
				return;
			}

			if (Functions.BXSW(B1, "SPUHR").ToUpper().Trim()=="K") {
				if (Functions.TextBoxAN("Storno...", "Platba kartou by sa nemala stornovať. Aj napriek tomu chcete strono tohoto dokladu? ")!="Ano") return;

			}


			if (CUID.Text.Substring(0, 2).ToUpper()=="ID") {
				MessageBox.Show("Interna chyba, doklad sa neda stornovať.");
				return;
			}

			if (B2.Items.Count==0) {
				MessageBox.Show("Ziadne polozky na stornovanie.");
				return;
			}


			if (Functions.TextBoxAN("Storno.. ", "Skutočne chcete urobiť storno vybraného bločku.?")!="Ano") return;


			DataTable tabA=((DataView)B2.ItemsSource).ToTable();

			// Cleared before the device call and then set from the result of PrintReceipt.
			Functions.gSaleOK=false;

			EFoxMain eFoxM=new EFoxMain();
			eFoxM.ConnectFP();
			// State 1 is the only device state accepted; every exit after ConnectFP disconnects
			// the device first.
			if (eFoxM.GetFPStateNum()!=1) {
				MessageBox.Show("Súčasný stav EFox-u neumožnuje tlač dokladu.");
				eFoxM.EFoxDisconnect();
				return;
			}

			// A refund needs the original receipt UID of at least 30 characters, so an internal
			// document's NUL or a short transaction id stops here.
			if (CUID.Text.Trim().Length<30) {
				MessageBox.Show("UID originalneho dokladu je nespravne.");
				eFoxM.EFoxDisconnect();
				return;
			}



			// Reversal goes through the fiscal device as a REFUND of the receipt named in CUID,
			// built from the items shown in B2. Those are the ZUCT rows, which the empty-items
			// check above looks at.
			Functions.gSaleOK=eFoxM.PrintReceipt(tabA, "H", "REFUND", CUID.Text.Trim());

			// Read while the device is still connected, before EFoxDisconnect.
			EFoxNetLRInfo oLR=Functions.ElcomRLI2MRLI(eFoxM.LastRecInfo, eFoxM.TCID, eFoxM.LastSum);

			eFoxM.EFoxDisconnect();

			// A returned receipt UID longer than 3 characters counts as a printed refund; only
			// then is the reversal saved with type STO, a zero amount and H.
			if (oLR.RECUID.Trim().Length>3) {
				Functions.UlozUcetPGStorno(tabA, "STO", decimal.Zero, "H", oLR);
			} else {
				MessageBox.Show("Chyba pri tlaci uctu.");
				return;
			}


			MessageBox.Show("Storno ukoncene.", "Storno..");
		}





		//-------------------------------
		void PBFI_Click(object sender, RoutedEventArgs e) {
			string cFilt=CBVK.SelectedValue.ToString();

			// "00" rebinds the whole of vData, including rows with a blank POZ.
			if (cFilt=="00") {
				B1.ItemsSource=vData.DefaultView;
			} else {
				try {
					// CopyToDataTable throws when no row matches; the catch shows the exception
					// text and leaves the grid unchanged.
					DataTable tab = vData.Select("POZ = '"+cFilt.Replace("'", "''")+"'").CopyToDataTable();
					B1.ItemsSource=tab.DefaultView;

				} catch (Exception ex) {
					MessageBox.Show(ex.ToString());
				}

			}
		}

		//--------------------------------------------
		private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e) {
			DataGridTextColumn dataGridTextColumn = new DataGridTextColumn();

			// DateTime columns are shown as day/month/year.
			if (e.PropertyType==typeof(System.DateTime)) {
				dataGridTextColumn=e.Column as DataGridTextColumn;

				if (dataGridTextColumn!=null) {
					dataGridTextColumn.Binding.StringFormat="{0:dd/MM/yyyy}";
				}
			}
		}



		/// <summary>
		/// Only flips the flag; the list is read again on the next NacitajU, for example through
		/// PBOK.
		/// </summary>
		private void NDD_MouseDown(object sender, MouseButtonEventArgs e) {
			if (NDD.Content.ToString().Trim()=="*") NDD.Content=" "; else NDD.Content="*";
			Functions.DoEvents();
		}

		private void PBPDB_Click(object sender, RoutedEventArgs e) {
			string cDoklad=Functions.BXSW(B1, "ID");


			if (cDoklad.Trim().Length==0) return;

			// Internal documents get a locally printed info receipt, while fiscal ones open the
			// copy dialog.
			if (Functions.BXSW(B1, "SPUHR")=="X") {
				InfUc();
			} else {
				KopiaU();
			}

		}



		void KopiaU() {
			string cDoklad;
			string cFisUID;
			string cDatDok;
			string cRok;


			cDoklad=Functions.BXSW(B1, "ID");

			if (cDoklad.Trim().Length==0) return;

			cFisUID=Functions.BXSW(B1, "FISUID");

			cDatDok=Functions.BXSW(B1, "DATUM");

			// The year passed to the copy dialog is the last four characters of the DATUM text as
			// BXSW returns it.
			cRok=Functions.Right(cDatDok, 4);

			KopiaUctu oFx=new KopiaUctu(cFisUID, cRok);
			oFx.ShowDialog();


		}

		void InfUc() {
			DataTable tab =null;

			// A default PDBUCETD.TXT is written only when missing and is left alone after that.
			if (!File.Exists(Functions.gWD+"PDBUCETD.TXT")) {
				string cH2=Functions.UniTo852("  QR kod obsahuje interne informacie "+Functions.gcNr+"    o doklade generovane programom   ")+Functions.gcNr+Functions.gcNr+Functions.gcNr;

				File.WriteAllText(Functions.gWD+"PDBUCETD.TXT", cH2, Encoding.Unicode);
			}

			// Set here because PDBUcetQRK copies gStol as the table label at its start.
			Functions.gStol=Functions.BXSW(B1, "STOL");

			// Only B2, the ZUCT items, is printed; it is null when no ZUCT rows were found for the
			// current row.
			if (B2.ItemsSource==null) {
				MessageBox.Show("Ziadne polozky na tlac.");
				return;
			}

		    tab=((DataView)B2.ItemsSource).ToTable();

			PDBUcetQRK(tab);

		}


		void KopiaInfU() {



		}




		//----Vypise doklad, inf. doklad vcelku s QR

		void PDBUcetQRK(DataTable oDt) {
			// Builds the info receipt as printer text: a header, one two-line block per item,
			// totals with eKasa rounding, and date, time and table. It then sends this to the raw
			// printer from the ini file, followed by a QR code and a paper cut.
			string c13 = Functions.gcNr;

			string cDatDok=Functions.BXSW(B1, "DATUM");
			string cCasDok=Functions.BXSW(B1, "CAS");
			string cVypis;

			string cH3="";

			string cTisk="****************************************"+c13;

			string cMnoz="";

			string cNas="";

			decimal nSpolu;
			decimal nSpoluB;
			nSpolu=0.0m;
			string cText;
			string cText2;


			string cStol="";

			cStol=Functions.gStol;


			string cESC="\u001B";

			// ESC @ resets the printer, ESC E 1 turns bold on, and ESC i follows four line breaks
			// as the paper cut.
			string cPPInit=cESC+"@";

			string cCodepage = cESC+"t\x12";   //-Select Codepage CP852


			string cBold =cESC+"E\x01";

			string cPCut=c13+c13+c13+c13+cESC+"i"; //--Paper cut


			c13=Functions.gcNr;


			// Slashes become dashes; this date text is also used in the QR payload.
			cDatDok=cDatDok.Replace("/", "-");


			Functions.gTID=Functions.BXSW(B1, "IDTRANSAC");

			// The transaction id is right-aligned in 26 characters and printed under the header.
			string cIdTr=Functions.gTID.PadLeft(26);

			// The header comes from PDBUCETH.TXT when present, otherwise from HR1 to HR3 of the
			// first PDBUCET row.
			if (File.Exists(Functions.gWD+"PDBUCETH.TXT")) {
				cH3=Functions.UniTo852(File.ReadAllText(Functions.gWD+"PDBUCETH.TXT"))+Functions.gcNr+cIdTr+Functions.gcNr;

			} else {

				DataTable tab=Functions.oPG.MSD("SELECT * FROM PDBUCET");
				string cH11=tab.Rows[0]["HR1"].ToString();
				string cH12=tab.Rows[0]["HR2"].ToString();
				string cH13=tab.Rows[0]["HR3"].ToString();

				cH3=Functions.UniTo852(cH11+c13+cH12+c13+cH13)+c13+cIdTr+Functions.gcNr;
			}

			Functions.gStol=Functions.BXSW(B1, "STOL");

			// With gStol2Rec set to A, the table prints as STOL- plus its number, right-aligned in
			// 21 characters; otherwise cStol is the raw gStol read at the start.
			if (Functions.gStol2Rec=="A") {
				cStol=("STOL-"+Functions.gStol).PadLeft(21);
			}

			foreach (DataRow rR in oDt.Rows) {

				// The name goes on a 40-character line, then the quantity takes 10 characters, "*
				// price" 15 and "=total" 13. For MNOZ 2 and PREDAJ 1.50 the second line ends in
				// =3.00, and 3.00 is added to nSpolu.
				cMnoz=Convert.ToDecimal(rR["MNOZ"]).ToString("F2").PadLeft(10);
				cText2=Convert.ToDecimal(rR["PREDAJ"]).ToString("F2").PadLeft(9);

				decimal nSum=Convert.ToDecimal(rR["MNOZ"])*Convert.ToDecimal(rR["PREDAJ"]);

				cText=("="+nSum.ToString("F2").Trim()).PadLeft(13);

				cNas=cNas+Functions.UniTo852(rR["NAZOV"].ToString().Trim()).PadRight(40)+c13;

				cNas=cNas+cMnoz+("* "+cText2).PadLeft(15);

				cNas=cNas+cText.PadLeft(9)+" "+c13;

				nSpolu=nSpolu+(Convert.ToDecimal(rR["MNOZ"])*Convert.ToDecimal(rR["PREDAJ"]));

			}

			// Both init files get reset, codepage and bold; InitPDB.TXT is sent to the printer
			// before the receipt text.
			File.WriteAllText(Functions.gWD+"InitPDB.TXT", cPPInit+cCodepage+cBold);

			File.WriteAllText(Functions.gWD+"InitPOL.TXT", cPPInit+cCodepage+cBold);


			cVypis=cCodepage;
			cVypis=cVypis+cH3;

			cVypis=cVypis+cNas+c13;
			cVypis=cVypis+Functions.UniTo852("Medzisúčet")+"                "+nSpolu.ToString("F2").PadLeft(12)+c13+cTisk+"Celkom                  "+nSpolu.ToString("F2").PadLeft(12)+" EUR"+c13;



			// EkasaRound gives the cash amount; when it differs from the total, a rounding line
			// and the rounded cash amount are printed, otherwise cash equals the total.
			nSpoluB=Functions.EkasaRound(nSpolu);


			if (nSpolu!=nSpoluB) {
				cVypis=cVypis+"Zaokruhlenie            "+(nSpoluB-nSpolu).ToString("F2").PadLeft(12)+c13+Functions.UniTo852("Hotovosť")+"                "+nSpoluB.ToString("F2").PadLeft(12)+" EUR"+c13+cTisk+cDatDok+" "+cCasDok+cStol+c13;

			} else {
				cVypis=cVypis+Functions.UniTo852("Hotovosť")+"                "+nSpolu.ToString("F2").PadLeft(12)+" EUR"+c13+cTisk+cDatDok+" "+cCasDok+cStol+c13;

			}

			cVypis=cVypis+c13;



			// Saved before the printer check, so the file exists even when no printer is set.
			File.WriteAllText(Functions.gWD+"PDBUCET.TXT", cVypis, Encoding.Unicode);

			string cPrinter= Functions.oIni.GetString("MAIN", "PRNNAME","");

			if (cPrinter==string.Empty) {
				MessageBox.Show("Nie je nastavená tlačiareň pre informačný účet.");
				return;
			}


			// Order matters: the init sequence first, then the receipt text, then the QR code with
			// the cut.
			RawPrinterHelper.SendFileToPrinter(cPrinter, Functions.gWD+"InitPDB.TXT");
			RawPrinterHelper.SendFileToPrinter(cPrinter, Functions.gWD+"PDBUCET.TXT");


			string cSum="          "+nSpolu.ToString("F2");

			// The QR text is the date, the first five characters of the time and the last 8
			// characters of the padded total, followed by InfDoklad; a total of 3.00 gives "
			// 3.00".
			string cin=cDatDok+cCasDok.Substring(0, 5)+Functions.Right(cSum, 8)+c13+" InfDoklad"+c13;

			string cT="OKP-"+Functions.gTID;

			string cPlat=Functions.PrintQRC(cin,cT,cDatDok+cCasDok)+cPCut;


			RawPrinterHelper.SendStringToPrinter(cPrinter, cPlat);




		}




		//----Storno , oprava
		private void Window_KeyDown(object sender, KeyEventArgs e) {
			// F5 starts moving the B21 items onto the receipt's table.
			if (e.Key==Key.F5) {
				MPB2S();

			}


		}


		void EFoxStorno() {
		}



		/// <summary>
		/// Writes a reversal of the receipt in CUID to the current year's tables. It adds a UCTY
		/// header with negated SUMA and SPUHR S, then copies the original ZUCT items with negated
		/// quantity into both ZOPR and ZUCT.
		/// </summary>
		void UlozDok(EFoxNetLRInfo gEKInfo) {
			string cR=DateTime.Today.Year.ToString();
			string cDatum="'"+Functions.DTOCW(DateTime.Today)+"'";
			string cCas="'"+Functions.Time()+"'";


			// A minus sign is prefixed and the decimal comma becomes a dot, so 12,50 is stored as
			// -12.50.
			string cSuma="-"+Functions.BXSW(B1, "SUMA").Replace(",", ".");

			string cFIsDok=gEKInfo.DOKLAD.ToString().Trim().Replace("'", "''");
			string cFisUid=gEKInfo.RECUID.Trim().Replace("'", "''");
			string cFisOKP=gEKInfo.OKP.Trim().Replace("'", "''");
			string cEkDat=gEKInfo.DATUM.Trim().Replace("'", "''");

			string cIDT=gEKInfo.IDTRANSAC.Trim().Replace("'", "''");


			string cField;
			string cPFields;

			cField="TOSK,KOD,NAZOV,PREDAJ,MNOZ,DAKO";
			cPFields="DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,DAKO,FISDOK,FISUID,SPUHR,DOKLAD,IDTRANSAC,DATUCT,CASUCT";

			// The original items are found by the FISUID in CUID, in the current year's ZUCT.
			string cSQL="SELECT "+cField+" FROM ZUCT"+cR+" WHERE FISUID='"+CUID.Text.Trim().Replace("'", "''")+"'";

			string cKODOKL="";

			Functions.oPG.MSQ("INSERT INTO UCTY"+cR+" (FISDOK,DATUM,CAS,SUMA,SPUHR,FISUID,EKASADAT,FISOKP,IDTRANSAC) VALUES ('"+cFIsDok+"',"+cDatum+","+cCas+","+cSuma+",'S','"+cFisUid+"','"+cEkDat+"','"+cFisOKP+"','"+cIDT+"')");

			// The new header's ID is read as the table's highest ID right after the insert; if
			// reading it fails, 0 becomes DOKLAD.
			DataTable tab=Functions.oPG.MSD("SELECT MAX(ID) FROM UCTY"+cR);



			try {
				cKODOKL=tab.Rows[0][0].ToString();
			} catch {
				cKODOKL="0";
			}


			// STORNO is dropped and rebuilt every time so it holds only this receipt's items,
			// because the UPDATE below has no WHERE and changes every row.
			if (Functions.oPG.IsTable("STORNO")) {
				Functions.oPG.MSQ("DROP TABLE STORNO");
			}


			Functions.oPG.ZalTab("STORNO", Functions.StructPredaj(), true);

			Functions.oPG.MSQ("INSERT INTO STORNO ("+cField+") "+cSQL);

			Functions.oPG.MSQ("UPDATE STORNO SET DATUM="+cDatum+", CAS="+cCas+", FISDOK='"+cFIsDok+"',FISUID='"+cFisUid+"',SPUHR='S',MNOZ=MNOZ*(-1),  IDTRANSAC='"+cIDT+"', DOKLAD="+cKODOKL+", DATUCT="+cDatum+", CASUCT="+cCas);

			// The same negated rows go to both ZOPR and ZUCT, linked to the new header through
			// DOKLAD.
			Functions.oPG.MSQ("INSERT INTO ZOPR"+cR+" ("+cPFields+") SELECT DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,DAKO,FISDOK,FISUID,SPUHR,DOKLAD,IDTRANSAC,DATUCT,CASUCT  FROM STORNO");

			Functions.oPG.MSQ("INSERT INTO ZUCT"+cR+" ("+cPFields+") SELECT DATUM,CAS,TOSK,KOD,NAZOV,PREDAJ,MNOZ,DAKO,FISDOK,FISUID,SPUHR,DOKLAD,IDTRANSAC,DATUCT,CASUCT FROM STORNO");


			// Reloads the list and clears the item grids so the new reversal row shows up.
			NacitajU();

			B2.ItemsSource=null;
			B21.ItemsSource=null;

			Functions.DoEvents();
		}

		//------Oprava polozky ucton
		private void PB2S_Click(object sender, RoutedEventArgs e) {

		}

		/// <summary>
		/// Moves the ZOPR items shown in B21 to the table GetNazST names for the receipt's STOL.
		/// That table must be empty or is created, and after confirmation UcetNaStol gets the items
		/// with the receipt's date and time.
		/// </summary>
		void MPB2S() {
			string cDatDok;
			string cCasDok;
			string cStol;
			string cStolNaz;
			DataTable tab;

			if (B1.SelectedIndex<0 || B21.Items.Count==0) {
				MessageBox.Show("Ziadne polozky na presun.");
				return;
			}

			cStolNaz=Functions.GetNazST(Functions.BXSW(B1, "STOL"));

			if (Functions.oPG.IsTable(cStolNaz)) {
				tab=Functions.oPG.MSD("SELECT * FROM "+cStolNaz);
				if (tab.Rows.Count>0) {
					MessageBox.Show("Stol "+Functions.BXSW(B1,"STOL")+" obsahuje polozky.");
					return;
				}
			} else {
				// Created before the confirmation, so a declined move still leaves this empty
				// table behind.
				Functions.oPG.ZalTab(cStolNaz, Functions.StructPredaj(), true);
			}

			DataTable tabA=((DataView)B21.ItemsSource).ToTable();

			cDatDok=Functions.BXSW(B1, "DATUM");
			cCasDok=Functions.BXSW(B1, "CAS");

			cStol=Functions.BXSW(B1, "STOL");

			if (Functions.TextBoxAN("", "Preniest zobrazene polozky na stol "+cStol)!="Ano") return;

			Functions.UcetNaStol(tabA,cStol,cDatDok,cCasDok);

			MessageBox.Show("Polozky ulozene na stol "+cStol);



		}


	}
}
