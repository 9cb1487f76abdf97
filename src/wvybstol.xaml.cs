/*
 * Shows a floor plan built at run time from the rows of ZOZGS and lets the user pick a table by
 * clicking its button. The constructor restores the saved window size from the ini file and calls
 * InitButtons. InitButtons places a Button for each ST row and a Label for each ZX, ZV or TE row,
 * using POZX and POZY as margins. STOL_Click sets lVyber and Functions.gStol from the clicked
 * button and closes the window. TestST recolours the buttons from the open totals, and VS_Closing
 * offers to save a changed size.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Npgsql;

namespace RestV25PG
{
	public partial class WVybStol : Window
	{
		/// <summary>
		/// Set by every size change, and cleared after construction, loading and each TestST pass.
		/// A resize made after loading therefore triggers the save prompt in VS_Closing.
		/// </summary>
		protected bool lSizeChange;

        /// <summary>
        /// True only after a table button is clicked, so a caller can tell a pick from a plain
        /// close once the window has closed.
        /// </summary>
        public bool lVyber;

        public WVybStol()
        {
            InitializeComponent();

            // Nastav nacitanie velkosti z inicky
            Int16 nHeight = Convert.ToInt16(Functions.oIni.GetString("WVYBSTOL", "HEIGHT", "0"));
            Int16 nWidth = Convert.ToInt16(Functions.oIni.GetString("WVYBSTOL", "WIDTH", "0"));

            if ( nHeight > 0 ) { this.Height = nHeight; }
            if ( nWidth > 0 ) { this.Width = nWidth; }
            
            lSizeChange = false;

            Functions.Init_PG();                        // Inicializacia pristupu do databazy

            InitButtons();											// Inicializacia buttonu z tabulky

        }

		private void VS_Loaded(object sender, RoutedEventArgs e)
		{
			lSizeChange = false;
            lVyber  = false;
		}
		
		private void STOL_Click(Object sender, RoutedEventArgs e)
		{
			// Toto je univerzalna obsluha button z tabulky ZOZGS
			Button c=(Button)sender;
			string cObj=c.Content.ToString();
			
			// The first three characters of the button text are taken as the table code, so
			// content shorter than three characters throws. For example, NAZCHAR "S" with NAZNUM
			// "5" gives content "S05  0.00", and the code becomes "S05".
			Title=cObj.Substring(0, 3);

            lSizeChange = false;
            lVyber = true;
            this.Close();

            // gStol is assigned after Close() returns, so the VS_Closing handler runs before it
            // changes.
            Functions.gStol = cObj.Substring(0, 3);
		}

		private void InitButtons()
        {
            Button c;
            Label  l;

            int     nN = 3;
            int     nM = 3;

			string cObj="0";
			
			decimal nSuma = 0;
	
            DataTable globObjSp = Functions.oPG.MSD("SELECT * FROM ZOZGS");

            Title = "";

			// A null result or an empty table only shows a message, leaving the window with no
			// buttons.
			if (globObjSp == null || globObjSp.Rows.Count == 0)
			{
				MessageBox.Show("V databaze nie je tabulka s udajmi o stoloch.");
			}
			else
			{
				// Nacitaj tabulku 
				Title="";
				foreach (DataRow row in globObjSp.Rows)
				{
				
					// ST is compared against DRUH without trimming, while ZX, ZV and TE are
					// compared trimmed. A padded "ST " value therefore produces no button.
					if (row["DRUH"].ToString() == "ST" )
					{
						c = new Button();
						c.HorizontalAlignment	= System.Windows.HorizontalAlignment.Left;
						c.VerticalAlignment 	= System.Windows.VerticalAlignment.Top;

						c.Height				= Convert.ToInt16(row["VYSKA"]);
						c.Width					= Convert.ToInt16(row["SIRKA"]);

						c.Background			= Brushes.LightSlateGray;

						cObj					= row["NAZNUM"].ToString().Trim();
		
						// Single-character numbers are zero-padded: "5" becomes "05", while "12"
						// stays as it is.
						if (cObj.Length < 2)	{ cObj = "0" + cObj; }

						try
						{
						   // A SUMA value that cannot be converted, such as DBNull, counts as 0.
						   nSuma	= Convert.ToDecimal( row["SUMA"]);
						}
						catch
						{
						    nSuma   = 0;
						}
            
						if (nSuma > 0 ) 
						{
                            c.Background = Brushes.Blue;
                            c.Foreground = Brushes.White;

							c.Content   = row["NAZCHAR"].ToString().Trim() + cObj + " " + nSuma.ToString("N2");
                            c.FontSize  = 10;
						}
						else
						{
                            c.Content   = row["NAZCHAR"].ToString().Trim() + cObj;
                            c.FontSize  = 12;
						}

						// Nastav nevyberatelnost objektu
						if ( row["ZAMOK"].ToString().Trim() != string.Empty )
						{
							c.ToolTip	= row["ZAMOK"].ToString().Trim();
							c.IsEnabled	= false;
							c.Content   = row["ZAMOK"].ToString().Trim();
							
							c.Foreground = Brushes.Red;
							c.Background = Brushes.LightSlateGray;
						}
						else
						{
                        	c.Content   = row["NAZCHAR"].ToString().Trim() + cObj + "  " + nSuma.ToString("N2");
						}

						// The button name is the name plus the padded number, for example "S05".
						// TestST later passes this name to Functions.GetNazST.
						c.Name		= row["NAZCHAR"].ToString().Trim() + cObj;

                        c.FontSize  = 9;

						// POZX and POZY become the left and top margins, placing each control
						// relative to the top-left corner of Vybs.
						nN	   = Convert.ToInt16(row["POZX"]);
						nM	   = Convert.ToInt16(row["POZY"]);
		
                        c.Margin = new System.Windows.Thickness(nN, nM, 0, 0);
						
						c.Click			       += new RoutedEventHandler(STOL_Click);
	
						Vybs.Children.Add(c);
					}

					if (row["DRUH"].ToString().Trim() == "ZX" || row["DRUH"].ToString().Trim() == "ZV")
					{
						l							= new Label();
						l.HorizontalAlignment		= System.Windows.HorizontalAlignment.Left;
						l.VerticalAlignment			= System.Windows.VerticalAlignment.Top;

						l.Background				= System.Windows.Media.Brushes.Black;

						nN							= Convert.ToInt16(row["POZX"]);
						nM							= Convert.ToInt16(row["POZY"]);
		
                        l.Margin = new System.Windows.Thickness(nN, nM, 0, 0);

						l.Height				= Convert.ToInt16(row["VYSKA"]);
						l.Width					= Convert.ToInt16(row["SIRKA"]);
						
						// Prenastav -
						l.Name		                = row["NAZITEM"].ToString().Trim().Replace("-", "_");
		
						Vybs.Children.Add(l);
					}
		
					if (row["DRUH"].ToString().Trim() == "TE" )
					{
						l							= new Label();
						l.HorizontalAlignment		= System.Windows.HorizontalAlignment.Left;
						l.VerticalAlignment			= System.Windows.VerticalAlignment.Top;

						l.Background				= Brushes.Black;

						nN							= Convert.ToInt16(row["POZX"]);
						nM							= Convert.ToInt16(row["POZY"]);
		
                        l.Margin = new System.Windows.Thickness(nN, nM, 0, 0);
						
						short nH			 		= Convert.ToInt16(row["VYSKA"]);
					
						l.Content					= row["POPIS"].ToString().Trim();
						
						// Nastav farbu labelu na farbu okna
						l.Background				= this.Background;
						
						l.FontFamily				= new System.Windows.Media.FontFamily("CURIER NEW");	
						// The font size is half the stored height using integer division, so VYSKA
						// 30 gives 15 and VYSKA 31 also gives 15.
						l.FontSize					= Functions.Integer(nH/2);
						l.FontWeight				= System.Windows.FontWeights.Bold;
						
						// Spaces and "-" are removed because a WPF Name cannot contain them.
						l.Name		                = row["NAZITEM"].ToString().Trim().Replace(" ", "").Replace("-", "_");
						
						Vybs.Children.Add(l);
					}

					Functions.DoEvents();
				}
				
				lSizeChange	= false;
			}
		}

		public void TestST ()
		{
			decimal nSuma = 0;
			Button c;
			
			// Prechadzame oknom
			foreach (Object ob in Vybs.Children)
			{
				// Test ci Objekt je ST - Stol
				if (ob.GetType().ToString() == "System.Windows.Controls.Button")
				{
					// Only Button children are processed, so the labels in Vybs are skipped.
					c	= (Button)ob;
		
					// GetNazST turns the button name into a table name. When that table exists,
					// its MNOZ*PREDAJ total becomes the button's sum; a missing table or a NULL
					// total gives 0.
					string cStol =  Functions.GetNazST (c.Name.Trim()) ;
					
					try
					{
					   // Test ST na otvoreny rozpracovany uzet
                        if (Functions.oPG.IsTable(cStol))
                        {
                            DataTable subSel = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM " + cStol);

                            if (subSel.Rows[0][0].ToString().Length > 0)
                            {
                                nSuma = Convert.ToDecimal(subSel.Rows[0][0]);
                            }
                            else
                            {
                                nSuma = 0;
                            }
                        }
                        else
                        {
                            nSuma = 0;
                        }
						
						
						// A positive sum turns the button blue with the amount appended. Otherwise
						// the button becomes white and shows just its name. Any exception leaves
						// that button as it was.
						if (nSuma > 0 ) 
						{
							c.Background = Brushes.Blue;
							c.Foreground = Brushes.White;

							c.Content   = c.Name.Trim() + " " + nSuma.ToString("N2");
							c.FontSize  = 10;
						}
						else
						{
							c.Background = Brushes.White;
							c.Foreground = Brushes.Black;
							c.Content   = c.Name.Trim();
						}
					}
					catch
					{
					}
				}
			}
			
			lSizeChange	= false;
		}

		private void VS_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (lSizeChange)
			{
				// The size is saved only when it changed and the user answers "Ano". Values are
				// written as whole pixels using the F0 format.
				if (Functions.TextBoxAN("", "Ulozit zmenu velkosti okna ? ") == "Ano")
				{
					Functions.oIni.WriteString("WVYBSTOL", "HEIGHT", this.Height.ToString("F0"));
					Functions.oIni.WriteString("WVYBSTOL", "WIDTH",  this.Width.ToString("F0"));
				}
			}
		}
		
		private void VS_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Test zmeny velkosti okna
			lSizeChange = true;
		}
	}
}
