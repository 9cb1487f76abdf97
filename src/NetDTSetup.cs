/*
 * Maintains the printer list stored in the table DTSETUP plus the Functions.gCPC suffix. It shows
 * the list in the grid B1 and edits one row at a time in the form fields. Window_Loaded creates
 * the table when it is absent, loads the grid and locks the form. PBAD_Click unlocks the form
 * empty, and PBOP_Click unlocks it filled from the selected row. PBOK_Click writes an INSERT or an
 * UPDATE, reloads the grid and locks the form again, with values embedded in the SQL text through
 * SqlText and SqlNum. PBTT_Click sends a test page to the selected printer.
 */
using System;
using System.Globalization;
using System.Windows;

namespace RestV25PG
{
	public partial class NetDTSetup : Window
	{
		protected bool lDisconnect;
		/// <summary>
		/// Set to "A" by PBAD_Click and "N" by PBOP_Click. PBOK_Click does not read it: it picks
		/// INSERT or UPDATE from whether the ID box is empty.
		/// </summary>
		protected string cAdd;
		protected string xTMP;

		/// <summary>
		/// Set true after a row is deleted or saved; within this class only Window_Loaded sets it
		/// back to false.
		/// </summary>
		protected bool lEdit;
		
		public NetDTSetup()
		{
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			lEdit = false;
			// Init_PG is called before the first use of Functions.oPG below.
			Functions.Init_PG();

			// The table name carries the gCPC suffix, so each gCPC value has its own printer list.
			// A missing table is created from the structure returned by Functions.StructDT().
			if (!Functions.oPG.IsTable("DTSETUP" + Functions.gCPC))
			{
				Functions.oPG.ZalTab("DTSETUP" + Functions.gCPC, Functions.StructDT(), true);
			}

			NacitajDT();
			
			MDisable();
		}

		private void NacitajDT()
		{
		   // The column order of this SELECT fixes the grid column positions that UprColl sets by
		   // index: 0 ID, 1 NAZOV, 2 PORT, 3 TCPIP, 4 STRIH, 5 TLTOSK, 6 POZ. Reordering these
		   // columns here shifts the headers.
		   System.Data.DataTable  DTSETUP = Functions.oPG.MSD("SELECT ID,NAZOV,PORT,TCPIP,STRIH,TLTOSK,POZ,OWIDTH,POSUNH,POSUND,POZ1  FROM DTSETUP" + Functions.gCPC + " ORDER BY ID" );
			// Pridelenie zdroja dat
			B1.ItemsSource								      	= (DTSETUP.DefaultView);

			// Usporiadanie collum
			UprColl();
		}
		
		private void PBAD_Click(object sender, RoutedEventArgs e)
		{
			ID.Text 				= "";
			
			MEnable();

			ID.Text 				= "";
			NAZOV.Text 			= "";
			PORT.Text 			= "";
			VTSK.Text 			= "";

			// The offsets start at "0" rather than empty, so an untouched box is saved as 0 by
			// SqlNum and not as NULL.
			POSUNH.Text			= "0";
			POSUND.Text			= "0";
			
			CBCUT.IsChecked		= false;
			CBCP.IsChecked		= false;
			
			CBDW.IsChecked		= false;

			NAZOV.Focus();
			cAdd					= "A";
		}

		private void PBOP_Click(object sender, RoutedEventArgs e)
		{
                // BXSW reads a named column of the selected grid row. An empty ID means no row is
                // selected, and the form stays locked.
                var id = Functions.BXSW(B1, "ID");

				// Nieje aktivna polozka datagridu
				if (id.Length == 0) {	return;	}

				MEnable();
				
				ID.Text 				= Functions.BXSW(B1, "ID");
				NAZOV.Text 			= Functions.BXSW(B1, "NAZOV");
				// The PORT box is filled from the TCPIP column, and PBOK_Click writes it back to
				// TCPIP, not to PORT.
				PORT.Text 			= Functions.BXSW(B1, "TCPIP");
				VTSK.Text 			= Functions.BXSW(B1, "TLTOSK");
				OWIDTH.Text 			= Functions.BXSW(B1, "OWIDTH");
				
				// Posuny
				POSUNH.Text 			= Functions.BXSW(B1, "POSUNH");
				POSUND.Text 			= Functions.BXSW(B1, "POSUND");

				// STRIH and POZ1 hold "A" for a ticked box; any other value, including empty,
				// unticks it.
				if ( Functions.BXSW(B1, "STRIH") == "A" )
				{
					CBCUT.IsChecked	= true;
				}
				else
				{
					CBCUT.IsChecked	= false;
				}
				
                if (Functions.BXSW(B1, "POZ1") == "A")
				{
					CBCP.IsChecked		= true;
				}
				else
				{
					CBCP.IsChecked		= false;
				}
				
				// The DW box follows the first two letters of POZ, upper-cased, so "dw" also ticks
				// it. When POZ is shorter than two characters, the box keeps whatever state it
				// already had.
				if (Functions.BXSW(B1, "POZ").Length > 1 )
				{
					string cP = Functions.BXSW(B1, "POZ").Substring(0,2).ToUpper();

					// DW ?
					if ( cP == "DW"  )			{	CBDW.IsChecked		= true;	}
					else							{	CBDW.IsChecked		= false;}
				}

				NAZOV.Focus();
				cAdd	= "N";
		}

		private void PBDE_Click(object sender, RoutedEventArgs e)
		{
            string id = Functions.BXSW(B1, "ID");

			// Nieje aktivna polozka datagridu
			if (id.Length == 0) { return; }

			// The delete runs only when the dialog returns "Ano". The row is removed by its
			// numeric ID, the OBJPOZ table with the same gCPC suffix is dropped, and the grid is
			// reloaded.
			if ( Functions.TextBoxAN("Tlac...", "Skutocne chcete vymazat " + Functions.BXSW(B1, "NAZOV").Trim() + " zo zoznamu tlace?") == "Ano" )
			{
				Functions.oPG.MSQ("DELETE FROM DTSETUP" + Functions.gCPC + " WHERE ID=" + SqlNum(id) );
				
				Functions.oPG.MSQ("DROP TABLE OBJPOZ" + Functions.gCPC  );

				// Obnov flush zoznam
				NacitajDT();
				lEdit	= true;
			}
		}

		private void PBOK_Click(object sender, RoutedEventArgs e)
		{
			// These defaults are written when the boxes are not ticked: STRIH "N", POZ empty, POZ1
			// "N", and an output width of "42".
			string 		cCut = "N"; 
			string 		cDW = "";
			string 		cPozDrh = "N";

			string 		cOWIDTH = "42";

			if ( CBCUT.IsChecked == true )
			{
				cCut = "A";
			}

			if ( CBDW.IsChecked == true )
			{
				cDW = "DW";
			}

			if ( CBCP.IsChecked == true )
			{
				cPozDrh = "A";
			}

			// A typed width is used only when it has at least two characters after trimming. "80"
			// is saved as typed, while "8" or an empty box saves "42".
			if (OWIDTH.Text.Trim().Length > 1)
			{
				cOWIDTH	= OWIDTH.Text.Trim();
			}

			// An empty ID, as left by PBAD_Click, inserts a new row; the PORT column gets an empty
			// string and the box text goes to TCPIP. Any other ID updates the row with that
			// number.
			if (ID.Text.Trim().Length == 0)
			{
				Functions.oPG.MSQ("INSERT INTO DTSETUP" + Functions.gCPC + " (NAZOV,PORT,TCPIP,TLTOSK,STRIH,POZ,OWIDTH,POSUNH,POSUND,POZ1 ) " +
				                                     "VALUES ('" +
				                 SqlText(NAZOV.Text.Trim()) + "','','" +
				                 SqlText(PORT.Text.Trim()) + "','" +
				                 SqlText(VTSK.Text.Trim()) + "','" +
				                 cCut + "','" +
				                 cDW + "','" +
				                 SqlText(cOWIDTH) + "'," +
				                 SqlNum(POSUNH.Text) + "," +
				                 SqlNum(POSUND.Text) + ",'" +
				                 cPozDrh + "' )");
			}
			else
			{
				Functions.oPG.MSQ("UPDATE DTSETUP" + Functions.gCPC + " SET NAZOV='" +
				                 SqlText(NAZOV.Text.Trim()) + "',TCPIP='" +
				                 SqlText(PORT.Text.Trim()) + "',TLTOSK='" +
				                 SqlText(VTSK.Text.Trim()) + "',STRIH='" +
                                 cCut + "', POZ='" +
				                 cDW + "', OWIDTH='" + 
				                 SqlText(cOWIDTH) + "',POSUNH=" +
				                 SqlNum(POSUNH.Text) + ",POSUND=" +
				                 SqlNum(POSUND.Text) + ",POZ1='" +
				                 cPozDrh + "' WHERE " +
				                 "ID=" + SqlNum(ID.Text) );
			}

			//Obnov zoznam drukarni
			NacitajDT();

			//Odstav moznost edit
			MDisable();
			
			// Nastav priznak pre update tlacoveho retazca bez preloadu programu
			Functions.oIni.WriteString("MAIN",  "TLOBJ", "A");
			
			lEdit	= true;
		}

		// Textova hodnota pre SQL prikaz
		private static string SqlText(string cText)
		{
			// Doubles every apostrophe so the text can sit inside a single-quoted SQL literal;
			// "it's" becomes "it''s". Null becomes an empty string.
			return (cText ?? "").Replace("'", "''");
		}

		// Ciselna hodnota pre SQL prikaz
		private static string SqlNum(string cText)
		{
			decimal nVal;

			// The text is parsed with the invariant culture, so a dot is the decimal separator and
			// exponents are accepted. "2.5" gives 2.5 and "1e2" gives 100. "2,5", "abc" or an
			// empty box return the SQL keyword NULL.
			if (decimal.TryParse((cText ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out nVal))
			{
				return nVal.ToString(CultureInfo.InvariantCulture);
			}

			return "NULL";
		}

		private void PBVT_Click(object sender, RoutedEventArgs e)
		{
			WVybTl a = new WVybTl();
			a.ShowDialog();
			
			// Whatever the dialog's PRNNAME box holds after ShowDialog returns, trimmed, replaces
			// the port text.
			PORT.Text	= a.PRNNAME.Text.Trim();
		}
		
		private void PBST_Click(object sender, RoutedEventArgs e)
		{
			// Cancelling clears and locks the form without writing anything to the table.
			MDisable();
		}

		private void UprColl ()
		{
		    // The widths and headers are set by position on the first seven columns, after the
		    // common header setup done by SetHeader.
		    Functions.SetHeader(B1);
			B1.Columns[0].Width				= 50;							B1.Columns[0].Header					= " Id";
			B1.Columns[1].Width				= 100;
			B1.Columns[1].Header				= " Nazov";
			B1.Columns[2].Width				= 80;
			B1.Columns[2].Header				= " Port";
			B1.Columns[3].Width				= 100;
			B1.Columns[3].Header				= " NET PRN";
			B1.Columns[4].Width				= 50;
			B1.Columns[4].Header				= " Strih";
			B1.Columns[5].Width				= 90;
			B1.Columns[5].Header				= " Tlacit ";
			B1.Columns[6].Width				= 40;
			B1.Columns[6].Header				= " Poz. ";
		}
		
		private void MDisable ()
		{
            // Clears the form fields and turns off editing until PBAD_Click or PBOP_Click calls
            // MEnable.
            ID.Text = "";
            NAZOV.Text = "";
            PORT.Text = "";
            VTSK.Text = "";
            OWIDTH.Text = "";

            POSUNH.Text = "0";
            POSUND.Text = "0";

            CBCUT.IsChecked = false;
            CBCP.IsChecked = false;
            CBDW.IsChecked = false;

            NAZOV.IsEnabled = false;
            PORT.IsEnabled = false;
            VTSK.IsEnabled = false;
            PBOK.IsEnabled = false;
            PBST.IsEnabled = false;

            CBCUT.IsEnabled = false;
            CBCP.IsEnabled = false;
            OWIDTH.IsEnabled = false;

            POSUNH.IsEnabled = false;
            POSUND.IsEnabled = false;
        }

        private void MEnable ()
        {
            NAZOV.IsEnabled = true;
            PORT.IsEnabled = true;
            VTSK.IsEnabled = true;
            PBOK.IsEnabled = true;
            PBST.IsEnabled = true;

            CBCUT.IsEnabled = true;
            OWIDTH.IsEnabled = true;

            POSUNH.IsEnabled = true;
            POSUND.IsEnabled = true;
            CBCP.IsEnabled = true;
        }

		private void PBVTSK_Click(object sender, RoutedEventArgs e)
		{
			// gMessage carries the current value into the WVybTSK dialog and the chosen value back
			// out. An empty result leaves the box unchanged.
			Functions.gMessage	= VTSK.Text.Trim();
			new WVybTSK().ShowDialog();
			
			if( Functions.gMessage != string.Empty )
			{
				VTSK.Text = Functions.gMessage;

				Functions.DoEvents();
			}
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}

		// Tlac testcovaciu stranu pre overenie nastavenia portu
		private void PBTT_Click(object sender, RoutedEventArgs e)
		{
		    var id = Functions.BXSW(B1, "ID");
            // The test needs a selected row, because the printer name is taken from that row's
            // TCPIP column.
            if (id == string.Empty )  {	MessageBox.Show("Nie je vybrana polozka obsahujuca tlaciaren pre tlac.");	return; }

		    var tlacItem = Functions.BXSW(B1, "TCPIP");
			
			string cSTR;

			// Five identical lines naming the printer are built, followed by four extra gcNr
			// separators after the text.
			cSTR = "Skuska tlace na tlaciarni " + tlacItem + Functions.gcNr +
			       "Skuska tlace na tlaciarni " + tlacItem + Functions.gcNr +
			       "Skuska tlace na tlaciarni " + tlacItem + Functions.gcNr +
			       "Skuska tlace na tlaciarni " + tlacItem + Functions.gcNr +
			       "Skuska tlace na tlaciarni " + tlacItem + Functions.gcNr +
			       Functions.gcNr + Functions.gcNr + Functions.gcNr + Functions.gcNr;
			
			// The file is written to the current working directory and sent raw to the printer
			// named in TCPIP. STRIH.TXT from the same directory is sent right after it.
			System.IO.File.WriteAllText ( System.IO.Directory.GetCurrentDirectory() + "\\TestTlace.TXT", cSTR );

            RawPrinterHelper.SendFileToPrinter(tlacItem, System.IO.Directory.GetCurrentDirectory() + "\\TestTlace.TXT");
            RawPrinterHelper.SendFileToPrinter(tlacItem, System.IO.Directory.GetCurrentDirectory() + "\\STRIH.TXT");
            MessageBox.Show("Do tlaciarne " + tlacItem + " bol odostany test.");
		}
	}
}
