/*
 * Drives an EFox fiscal printer through the end of a receipt and then books the sale into the
 * database account tables. Window_Loaded creates oFPM and disables the printer buttons, PBST
 * connects and enables them, and PBUK, PBRES and PBKO each send one simple command. PBINFO reads
 * the last registered receipt into text boxes and totals the efoxlr rows. PBVS or CBPP load the
 * items of a chosen table, or of predaj plus gCPC, and compare their total with efoxlr. PBUL then
 * calls UlozUcetPG, which writes one UCTY row and copies the items into ZOPR and ZUCT using those
 * text boxes, and drops the source item table.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RestV25PG
{
    public partial class EfoxEndRec : Window
    {
        /// <summary>
        /// Created in Window_Loaded and used by the other handlers; it is null before the window
        /// has loaded, and only PBINFO checks for that.
        /// </summary>
        protected EFoxSW.EFoxMain oFPM;
        #region InitializeComponent
        public EfoxEndRec()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs before oFPM is created and before any handler queries Functions.oPG.
            Functions.Init_PG();
            oFPM = new EFoxSW.EFoxMain();
            // The printer buttons stay disabled until PBST reports a connection, and CBPP stays
            // disabled until PBINFO has read receipt data.
            PBUK.IsEnabled = false;
            PBRES.IsEnabled = false;
            PBINFO.IsEnabled = false;
            PBKO.IsEnabled = false;
            CBPP.IsEnabled = false;
        }

        private void PBST_Click(object sender, RoutedEventArgs e)
        {
            // The result of ConnectFP is read back through lEFoxConnect; on failure the window
            // disconnects and closes, and the return skips reading FPState from an unconnected
            // device.
            oFPM.ConnectFP();
            if (oFPM.lEFoxConnect)
            {
                LED.Background = Brushes.SpringGreen;
                PBRES.IsEnabled = true;
                PBINFO.IsEnabled = true;
                PBKO.IsEnabled = true;

            }
            else
            {
                LED.Background = Brushes.Red;
                MessageBox.Show("EFox nie je pripojeny.");
                oFPM.EFoxDisconnect();
                Close();
                return;
            }
            string xStav = oFPM.FPState;
            POPSTAV.Content = xStav;
            // PBUK is enabled only while the printer reports FISCAL_RECEIPT_ENDING; any other
            // state leaves the button unchanged.
            if (xStav == "FISCAL_RECEIPT_ENDING") { PBUK.IsEnabled = true; }

            Functions.DoEvents();
        }

        private void PBUK_Click(object sender, RoutedEventArgs e)
        {
            oFPM.SendSC(Elcom.FiscalPrinterComm.SimpleCommand.FinishReceipt);
            // The state is read again after FinishReceipt, so the button turns off once the
            // printer leaves FISCAL_RECEIPT_ENDING and stays on if it is still ending, which
            // allows another try.
            string xStav = oFPM.FPState;
            POPSTAV.Content = xStav;
            PBUK.IsEnabled = xStav == "FISCAL_RECEIPT_ENDING";
            Functions.DoEvents();
        }

        private void PBRES_Click(object sender, RoutedEventArgs e)
        {
            oFPM.SendSC(Elcom.FiscalPrinterComm.SimpleCommand.Cancel);
        }

        private void PBINFO_Click(object sender, RoutedEventArgs e)
        {
            if (oFPM == null) return;
            Elcom.FiscalPrinterComm.EFoxRegisteredReceiptInfo oLri;
            // A nonzero nRes counts as failure, and oLri is used only on a zero result.
            int nRes = oFPM.oFP.GetLastRegisteredReceiptInfo(out oLri);
            if (nRes != 0)
            {
                MessageBox.Show("Nepodarilo sa nacitat udaje o poslednom registrovanom blocku.");
            }
            else
            {
                // UlozUcetPG later reads these boxes for FISDOK, FISUID, FISOKP, FISPKP and
                // EKASADAT. DATUM shows CreatedDateTime in the current culture's default format.
                DOKLAD.Text = oLri.MonthlyNumber.ToString();
                RECUID.Text = oLri.Uid.ToString();
                OKP.Text = oLri.Okp.ToString();
                PKP.Text = oLri.Pkp.ToString();
                DATUM.Text = oLri.CreatedDateTime.ToString();
                STATUS.Text = oLri.RegistrationStatus.ToString();

                System.Data.DataTable dtX = Functions.oPG.MSD("select nazov,mnoz,predaj,dako,tosk,kod from efoxlr order by id");
                BP.ItemsSource = dtX.DefaultView;
                Functions.SetHeader(BP, 20);
                System.Data.DataTable dtY = Functions.oPG.MSD("select sum(mnoz * predaj) from efoxlr ");
                try
                {
                    // An empty efoxlr gives a NULL sum, and Convert.ToDecimal throws on DBNull, so
                    // SUMA is left blank; UlozUcetPG then recomputes the total from the item
                    // table. A sum of 12.5 shows as 12.50, or 12,50 under a culture that uses a
                    // comma decimal.
                    SUMA.Text = Convert.ToDecimal(dtY.Rows[0][0]).ToString("F2");
                }
                catch
                {
                    SUMA.Text = "";
                }
                // Saving as PP is offered only after receipt data has been read successfully.
                CBPP.IsEnabled = true;
            }
        }

        private void PBKO_Click(object sender, RoutedEventArgs e)
        {
            oFPM.SendSC(Elcom.FiscalPrinterComm.SimpleCommand.RegisterCashReceipt);

        }

        private void PBVS_Click(object sender, RoutedEventArgs e)
        {
            // The UPDATE has no WHERE clause, so ZAMOK is cleared on every ZOZGS row before the
            // refresh and table-choice dialogs run.
            Functions.oPG.MSQ("UPDATE ZOZGS SET ZAMOK=''");
            RefreshStolov oSt = new RefreshStolov();
            oSt.ShowDialog();

            WVybStol oW = new WVybStol();
            oW.ShowDialog();
            // WVybStol returns its choice through Functions.gStol; an empty value means nothing
            // was picked, and the current view is kept.
            if (Functions.gStol == string.Empty)
            {

                return;
            }
            VSTOL.Content = Functions.gStol;
            // GetNazST maps the chosen table to the name of its item table; when no name comes
            // back there is nothing to load.
            string xNazSt = Functions.GetNazST(Functions.gStol);
            if (xNazSt == null || xNazSt == string.Empty)
            {
                return;
            }
            System.Data.DataTable dtX = Functions.oPG.MSD("select id,datum,cas,tosk,kod,nazov,mnoz,predaj,dako from " + xNazSt);
            B1.ItemsSource = dtX.DefaultView;
            Functions.SetHeader(B1, 20);
            // Indices 0 to 7 follow the column order of the select. The ninth column, dako, is
            // left as generated.
            B1.Columns[0].Header = " Id";
            B1.Columns[0].Width = 25;
            B1.Columns[1].Header = " Datum";
            B1.Columns[1].Width = 67;
            B1.Columns[2].Header = " Cas";
            B1.Columns[2].Width = 50;
            B1.Columns[3].Header = " Tosk";
            B1.Columns[3].Width = 30;
            B1.Columns[4].Header = " Kod";
            B1.Columns[4].Width = 30;
            B1.Columns[5].Header = " Nazov";
            B1.Columns[5].Width = 130;
            B1.Columns[6].Header = " Mnoz";
            B1.Columns[6].Width = 50;
            B1.Columns[7].Header = " Predaj";
            B1.Columns[7].Width = 60;

            // A NULL or missing sum counts as 0, so two empty tables compare as equal.
            System.Data.DataTable dtY = Functions.oPG.MSD("select sum(mnoz * predaj) from " + xNazSt);
            decimal xKalk;
            try
            {
                xKalk = Convert.ToDecimal(dtY.Rows[0][0]);
            }
            catch
            {
                xKalk = 0;
            }
            SUMAU.Text = xKalk.ToString("F2");

            System.Data.DataTable dtZ = Functions.oPG.MSD("select sum(mnoz * predaj) from efoxlr");
            decimal xK2;
            try
            {
                xK2 = Convert.ToDecimal(dtZ.Rows[0][0]);
            }
            catch
            {
                xK2 = 0;
            }
            // The totals are compared exactly. With efoxlr at 25.00 and the items at 24.50, the
            // message shows both figures. A mismatch only warns: the items stay loaded and can
            // still be saved.
            if (xKalk != xK2)
            {
                MessageBox.Show("Do pokladne boli poslane polozky v sume " + xK2.ToString("F2") + ". Vybrane polozky su v sume " + xKalk.ToString("F2"));
            }

        }

        private void B1_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            // This new column is only a placeholder that e.Column replaces for the handled types.
            // When the generated column is not a DataGridTextColumn, the cast yields null and the
            // column keeps its default format.
            DataGridTextColumn textColumn = new DataGridTextColumn();

            if (e.PropertyType == typeof(System.DateTime))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                {
                    // In a custom date format, '/' is replaced by the current culture's date
                    // separator, so dots may appear instead of slashes.
                    textColumn.Binding.StringFormat = "{0:dd/MM/yyyy}";
                }
            }
            if (e.PropertyType == typeof(System.Int32))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                {
                    textColumn.Binding.StringFormat = "F0";

                }
            }
            if (e.PropertyType == typeof(System.Double))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                {
                    // The alignment pads on the left to 10 characters, so 3.5 shows as six spaces
                    // followed by 3.50.
                    textColumn.Binding.StringFormat = "{0,10:F2}";
                    textColumn.HeaderStyle = Functions.SetHeader2Center();
                    textColumn.Width = 70;

                }
            }
            if (e.PropertyType == typeof(System.Decimal))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                {
                    textColumn.Binding.StringFormat = "{0,10:F2}";
                    textColumn.HeaderStyle = Functions.SetHeader2Center();
                    textColumn.Width = 70;

                }
            }
        }

        private void PBUL_Click(object sender, RoutedEventArgs e)
        {
            // A missing receipt number or UID only asks for confirmation; any answer other than
            // Ano stops the save.
            if (DOKLAD.Text.Trim() == string.Empty || RECUID.Text.Trim() == string.Empty)
            {
                if (Functions.TextBoxAN("", "Nie sú načítané údaje o poslednom registrovanom doklade. Uložiť bez týchto údajov") != "Ano")
                {
                    return;
                }
            }
            // With no loaded items there is nothing to save.
            if (B1.Items.Count == 0)
            {
                MessageBox.Show("Nie je vybrany stol na ulozenie.");
                return;
            }
            string xSpu = "";
            // Each later test overwrites xSpu, so S wins over K and K wins over H. If none is
            // checked, xSpu stays empty and the save stops.
            if (RBHT.IsChecked == true) { xSpu = "H"; }
            if (RBKA.IsChecked == true) { xSpu = "K"; }
            if (RBSE.IsChecked == true) { xSpu = "S"; }

            if (xSpu == string.Empty)
            {
                MessageBox.Show("Nie je vybrany sposob platby.");
                return;
            }

            if (CBPP.IsChecked == true)
            {
                // The literal "PP " with its trailing space becomes UCTY.STOL, while UlozUcetPG
                // rewrites the STOL of the item rows to PP plus gnKlient.
                UlozUcetPG("PP ", xSpu);
            }
            else
            {
                UlozUcetPG(VSTOL.Content.ToString(), xSpu);
            }
            // UlozUcetPG sets gUlozUcetPG as its last step, after all its statements have run.
            if (Functions.gUlozUcetPG)
            {
                MessageBox.Show("Ulozene do zoznamu uctov.");
            }

            // The drops come only after UlozUcetPG has copied the rows into ZOPR and ZUCT, and
            // afterwards the same items can no longer be loaded. For PP, the predajTMP copy built
            // in UlozUcetPG is dropped as well.
            if (CBPP.IsChecked == true)
            {
                Functions.oPG.MSQ("drop table predaj" + Functions.gCPC);
                Functions.oPG.MSQ("drop table predajTMP" + Functions.gCPC);
            }
            else
            {
                Functions.oPG.MSQ("drop table " + Functions.GetNazST(VSTOL.Content.ToString()));
            }
            // Clearing the item source empties the view, so a second PBUL click stops at the
            // no-items check.
            B1.ItemsSource = null;
            Functions.DoEvents();

        }



        /// <summary>
        /// Writes one account row into UCTY plus gRok and copies the item rows into ZOPR and ZUCT
        /// for that year, first creating any of the three tables that is missing. xStol is a table
        /// key or "PP ", and xSpu is H, K or S as set by PBUL.
        /// </summary>
        public void UlozUcetPG(string xStol, string xSpu)
        {
            // Single quotes are doubled because these values are placed inside SQL string
            // literals.
            string xFisDok = DOKLAD.Text.Trim().Replace("'", "''");
            string xFisUID = RECUID.Text.Trim().Replace("'", "''");
            string xFisPKP = PKP.Text.Trim().Replace("'", "''");
            string xFisOKP = OKP.Text.Trim().Replace("'", "''");
            string xEKD = DATUM.Text.Trim().Replace("'", "''");
            string xCT = Functions.GetCTID();
            string xDat = "'" + Functions.DTOCW(DateTime.Today) + "'";
            string xCas = Functions.Time();
            // A comma decimal is turned into a dot, so 12,50 parses as 12.50 under the invariant
            // culture. Any text that still fails, including an empty box, clears xSum so that the
            // total is recomputed below.
            string xSum = SUMA.Text.Replace(",", ".");
            decimal xSumChk;
            if (!decimal.TryParse(xSum, NumberStyles.Number, CultureInfo.InvariantCulture, out xSumChk)) { xSum = string.Empty; }
            string xSql;
            string xStl = xStol;
            string xZlava = "0";
            // A UID shorter than 30 characters, including an empty one, is replaced by the receipt
            // number; with RECUID empty and DOKLAD 154, FISUID stores 154.
            if (xFisUID.Length < 30) { xFisUID = xFisDok; }
            if (!Functions.oPG.IsTable("UCTY" + Functions.gRok)) { Functions.oPG.ZalTab("UCTY" + Functions.gRok, Functions.StructUcty(), true); }
            if (!Functions.oPG.IsTable("ZOPR" + Functions.gRok)) { Functions.oPG.ZalTab("ZOPR" + Functions.gRok, Functions.StructPredaj(), true); }
            if (!Functions.oPG.IsTable("ZUCT" + Functions.gRok)) { Functions.oPG.ZalTab("ZUCT" + Functions.gRok, Functions.StructPredaj(), true); }
            // xStol needs at least two characters here. For the item rows it is rewritten, so "PP
            // " with gnKlient 7 becomes PP7, while xStl keeps the passed value for UCTY.STOL and
            // for locating a table's items.
            if (xStol.Substring(0, 2).ToUpper() == "PP") { xStol = "PP" + Functions.gnKlient.ToString(); }

            if (xSum == string.Empty)
            {
                System.Data.DataTable dta;
                if (CBPP.IsChecked == true)
                {
                    // The recomputed total is the sum of mnoz times predaj over the source table,
                    // and a NULL or missing sum becomes 0.00.
                    dta = Functions.oPG.MSD("select sum(mnoz * predaj) from  predaj" + Functions.gCPC);
                }
                else
                {
                    dta = Functions.oPG.MSD("select sum(mnoz * predaj) from " + Functions.GetNazST(xStl));
                }

                decimal xKalk;
                try
                {
                    xKalk = Convert.ToDecimal(dta.Rows[0][0]);
                }
                catch
                {
                    xKalk = 0;
                }
                xSum = xKalk.ToString("F2").Replace(",", ".");
            }
            // xSum goes in unquoted as a numeric literal, which is why it needs a dot decimal.
            // ZLAVA is always 0 here.
            xSql = "INSERT INTO UCTY" + Functions.gRok + " (DATUM,CAS,SUMA,STOL,SPUHR,CASNIK,ZLAVA,FISDOK,FISUID,FISPKP,FISOKP,EKASADAT,IDTRANSAC,POZ) VALUES (" + xDat + ",'" + xCas + "'," + xSum + ",'" + xStl + "','" + xSpu + "','" + Functions.gCPC + " " + Functions.gMenoC + "','" + xZlava + "','" + xFisDok + "','" + xFisUID + "','" + xFisPKP + "','" + xFisOKP + "','" + xEKD + "','" + xCT + "','" + Functions.gnKlient.ToString() + "')";
            Functions.oPG.MSQ(xSql);
            // The new account number is taken as the highest UCTY ID, which relies on the row just
            // inserted being the newest.
            System.Data.DataTable dtab = Functions.oPG.MSD("SELECT MAX(ID) FROM UCTY" + Functions.gRok);
            string xDoklad = dtab.Rows[0][0].ToString().Trim();
            string xSet = "DOKLAD,DATUM,CAS,KODKL,MENO,TOSK,KOD,NAZOV,MNOZ,PREDAJ,PPREDAJ,STOL,SPUHR,UZAVER,DAKO,CELKUZ,EAN,PSTOL,CPRESUN,CUCTU,DATUCT,CASUCT,CSTORNA,MJ,ZLAVA,ZLAVKAR,FISDOK,OBJROZ,FISUID,FISPKP,FISOKP,IDTRANSAC,GCPC";
            string xSql2 = "";
            // ak je zrúctované cez PP tak treba presunut polozky do novej upravenej tabulky.
            if (CBPP.IsChecked == true)
            {
                // predajTMP is rebuilt each time, so it holds only the current predaj rows.
                // Columns not named in the insert take the table's defaults.
                if (Functions.oPG.IsTable("predajTMP" + Functions.gCPC)) { Functions.oPG.MSQ("drop table predajTMP" + Functions.gCPC); }
                Functions.oPG.ZalTab("predajTMP" + Functions.gCPC, Functions.StructPredaj(), true);
                Functions.oPG.MSQ("insert into predajTMP" + Functions.gCPC + "  ( tosk,kod,nazov,mnoz,predaj,stol,dako,gcpc,datum,cas) select tosk,kod,nazov,mnoz,predaj,stol,dako,gcpc,datum,cas from predaj" + Functions.gCPC);
                xSql2 = "predajTMP" + Functions.gCPC;
            }
            else //ak nie je tak vyberu sa polozky z tabulky daneho stolu
            { xSql2 = Functions.GetNazST(xStol); }

            // The UPDATE has no WHERE, so every row of the source table gets the account number,
            // payment type, fiscal data and rewritten STOL before the copies below. Copying first
            // would store rows without these values.
            xSql = "UPDATE " + xSql2 + " SET DOKLAD=" + xDoklad + ",DATUCT=" + xDat + ",CASUCT='" + xCas + "',SPUHR='" + xSpu + "',FISDOK='" + xFisDok + "',ZLAVA='" + xZlava + "', ZLAVKAR='" + Functions.gKodk + "',STOL='" + xStol + "',FISUID='" + xFisUID + "',FISPKP='" + xFisPKP + "',FISOKP='" + xFisOKP + "',IDTRANSAC='" + xCT + "',GCPC='" + Functions.gCPC + "'";
            Functions.oPG.MSQ(xSql);
            // ZOPR and ZUCT receive identical copies of the same xSet columns.
            xSql = "INSERT INTO ZOPR" + Functions.gRok + " (" + xSet + ") SELECT " + xSet + " FROM " + xSql2;
            Functions.oPG.MSQ(xSql);
            xSql = "INSERT INTO ZUCT" + Functions.gRok + " (" + xSet + ") SELECT " + xSet + " FROM  " + xSql2;
            Functions.oPG.MSQ(xSql);
            Functions.gUlozUcetPG = true;

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Disconnects whenever the window closes. On the failure path in PBST, EFoxDisconnect
            // has already run before Close, so it runs twice there.
            oFPM.EFoxDisconnect();
        }

        private void CBPP_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking does nothing, and the items already loaded stay in place.
            if (CBPP.IsChecked == false) { return; }

            string xNazSt = "predaj" + Functions.gCPC;
            if (xNazSt == null || xNazSt == string.Empty)
            {
                return;
            }
            System.Data.DataTable dtX = Functions.oPG.MSD("select id,datum,cas,tosk,kod,nazov,mnoz,predaj,dako from " + xNazSt);
            // STOL is set to PP after the rows were read, so the loaded view is unaffected. In
            // UlozUcetPG this value is copied into predajTMP and then overwritten with PP plus
            // gnKlient.
            Functions.oPG.MSQ("update " + xNazSt + " set stol='PP'");
            B1.ItemsSource = dtX.DefaultView;
            Functions.SetHeader(B1, 20);
            B1.Columns[0].Header = " Id";
            B1.Columns[0].Width = 25;
            B1.Columns[1].Header = " Datum";
            B1.Columns[1].Width = 67;
            B1.Columns[2].Header = " Cas";
            B1.Columns[2].Width = 50;
            B1.Columns[3].Header = " Tosk";
            B1.Columns[3].Width = 30;
            B1.Columns[4].Header = " Kod";
            B1.Columns[4].Width = 30;
            B1.Columns[5].Header = " Nazov";
            B1.Columns[5].Width = 130;
            B1.Columns[6].Header = " Mnoz";
            B1.Columns[6].Width = 50;
            B1.Columns[7].Header = " Predaj";
            B1.Columns[7].Width = 60;

            System.Data.DataTable dtY = Functions.oPG.MSD("select sum(mnoz * predaj) from " + xNazSt);
            decimal xKalk;
            try
            {
                xKalk = Convert.ToDecimal(dtY.Rows[0][0]);
            }
            catch
            {
                xKalk = 0;
            }
            SUMAU.Text = xKalk.ToString("F2");

            System.Data.DataTable dtZ = Functions.oPG.MSD("select sum(mnoz * predaj) from efoxlr");
            decimal xK2;
            try
            {
                xK2 = Convert.ToDecimal(dtZ.Rows[0][0]);
            }
            catch
            {
                xK2 = 0;
            }
            // This is the same exact total check as in PBVS, with NULL sums counted as 0.
            if (xKalk != xK2)
            {
                MessageBox.Show("Do pokladne boli poslane polozky v sume " + xK2.ToString("F2") + ". Vybrane polozky su v sume " + xKalk.ToString("F2"));
            }
        }
        #endregion
    }
}
