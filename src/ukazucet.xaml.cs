/*
 * Shows the open bill stored in the table PUCET plus the client number, applies an optional
 * percentage discount, and takes payment. Window_Loaded checks that the table exists and calls
 * MEnable. It then hides or disables buttons according to INI keys, the bill type in
 * Functions.gMessage, printer availability and the DaKo check, and finally loads the bill through
 * NacitajPUCET. The cash (H), card (K) and cheque (S) handlers follow one path: MDisable, an
 * optional confirmation, connecting to the EFox printer, checking its state, printing the receipt,
 * converting the receipt info, saving through UlozUcetPG or BUlozUcetPG, calling UpravStol on a
 * split bill, and closing. The result reaches callers through static Functions fields such as
 * gSaleOK, gUlozUcetPG and gStol.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using EFoxSW;
using ZXing.QrCode.Internal;

namespace RestV25PG
{
    /// <summary>
    /// Interaction logic for UkazUcet.xaml
    /// </summary> 
    public partial class UkazUcet : Window
    {
        protected string cNazTab = "";
        protected string xSPUHR = "";
        protected string xBarCode = "";
        protected string xStol = "";
        /// <summary>
        /// Discount percent accepted for this bill, set by PrepocetZl and passed on to UlozUcetPG
        /// and, through gZlava, to PDBUcet.
        /// </summary>
        protected Int32 pZlava = 0;
        /// <summary>
        /// False when KontrolaDaKo fails. Cash and card payment then stay disabled, both here and
        /// every time MEnable runs.
        /// </summary>
        protected bool lDakoOK = true;

        public UkazUcet()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Without the bill table the window shows a message and closes before any button is
            // set up.
            if (Functions.oPG.IsTable("PUCET" + Functions.gnKlient.ToString().Trim()))
            {
                this.cNazTab = "PUCET" + Functions.gnKlient.ToString().Trim();
                if(!Functions.KontrolaDaKo())
                {
                    this.lDakoOK = false;
                }
                else
                {
                    this.lDakoOK = true;
                }
            }
            else
            {
                MessageBox.Show("Nebol vytvoreny subor PUCET s polozkami uctu.");
                Close();
                return;
            }

            // Reset so that a caller reads false unless a payment in this window succeeds.
            Functions.gSaleOK = false;
            // MEnable runs first because it only turns buttons on; the checks below then hide or
            // disable what the configuration rules out.
            MEnable();

            // NAJPRV NASTAVIM TLACITKA
            string rr = Functions.oIni.GetString("MAIN", "OSOBUCTY", "N");
            if (rr != "A")
            {
                this.PBOS.IsEnabled = false;
                this.PBOS.Visibility = System.Windows.Visibility.Hidden;
            }

            rr = Functions.oIni.GetString("MAIN", "PBDUCET", "N");
            // Unlike OSOBUCTY, PBPU is hidden only when the value is "N", which is also the
            // default for a missing key.
            if (rr == "N")
            {
                this.PBPU.IsEnabled = false;
                this.PBPU.Visibility = System.Windows.Visibility.Hidden;
            }

            rr = Functions.oIni.GetString("MAIN", "PLATIDLA", "");
            if (rr != "A")
            {
                this.PBKA.IsEnabled = false;
                this.PBKA.Visibility = System.Windows.Visibility.Hidden;
            }

            // A value other than "A" disables the cash button but leaves it visible.
            rr = Functions.oIni.GetString("EKASA", "HOTOVOST", "A");
            if (rr != "A")
            {
                this.PBHT.IsEnabled = false;
            }

            this.pZlava = 0;
            rr = Functions.oIni.GetString("MAIN", "ZLAVY", "");
            // Bistro bills have no table whose prices a discount could change, so they get none.
            if (rr == "A" && Functions.gMessage != "BI")
            {
                // The combo is filled in steps of 5 from 0 up to this limit. With the default 20
                // the choices are 0, 5, 10, 15, 20; with 12 they are 0, 5, 10.
                Int32 maxzlava = Convert.ToInt32(Functions.oIni.GetString("UCET", "MAXZLAVA","20"));
                Int32 nn = 0;
                nn = 0;
                while (nn <= maxzlava)
                {
                    this.CBZLAVA.Items.Add(nn.ToString());
                    nn = nn + 5;
                }
                // Selecting index 0 raises CBZLAVA_SelectionChanged with the value "0", which asks
                // nothing and changes no price.
                this.CBZLAVA.SelectedIndex = 0;
                this.ZLAVA.Text = "0";
            }
            else
            {
                this.CBZLAVA.IsEnabled = false;
                this.CBZLAVA.Visibility = System.Windows.Visibility.Hidden;
                this.TZ1.IsEnabled = false;
                this.TZ1.Visibility = System.Windows.Visibility.Hidden;
                this.TZ2.IsEnabled = false;
                this.TZ2.Visibility = System.Windows.Visibility.Hidden;
                this.ZLAVA.IsEnabled = false;
                this.ZLAVA.Visibility = System.Windows.Visibility.Hidden;
                this.PREDZLAVOU.IsEnabled = false;
                this.PREDZLAVOU.Visibility = System.Windows.Visibility.Hidden;
                this.ZLAVA.Text = "0";
            }

            rr = Functions.oIni.GetString("EKASA", "SEKY", "N");
            if (rr != "A")
            {
                this.PBSE.IsEnabled = false;
                this.PBSE.Visibility = System.Windows.Visibility.Hidden;
            }

            rr = Functions.oIni.GetString("MAIN", "TLACQR", "");
            if (rr == "A")
            {
                this.PBQR.IsEnabled = true;
                this.PBQR.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.PBQR.IsEnabled = false;
                this.PBQR.Visibility = System.Windows.Visibility.Hidden;
            }


            if (Functions.gMessage=="PP")
            {
                this.PBNA.IsEnabled = false;
                this.PBNA.Visibility = System.Windows.Visibility.Hidden;
            }

            // PP and OU bills are labelled by type and client number, so client 3 on a PP bill
            // shows "PP3". Other bills show the table from gStol.
            if (Functions.gMessage == "PP" || Functions.gMessage == "OU")
            {
                this.STOL.Content = Functions.gMessage + Functions.gnKlient.ToString().Trim();
            }
            else
            {
                this.STOL.Content = Functions.gStol;
            }

            // The label is written back so that other code reading gStol sees the same name as
            // this window.
            Functions.gStol = this.STOL.Content.ToString().Trim();

            this.xBarCode = "";
            NacitajPUCET();

            if (!Functions.gEkasaON)
            {
                PBHT.IsEnabled = false;
                PBKA.IsEnabled = false;
                PBSE.IsEnabled = false;
            }

            if (Functions.gMessage == "OU")
            {
                PBOS.IsEnabled = false;
                PBKA.IsEnabled = false;
                PBHT.IsEnabled = false;
            }

            // The yearly UCTY table is created before any payment can save into it.
            if (!Functions.oPG.IsTable("UCTY" + Functions.gRok))
            {
                Functions.oPG.ZalTab("UCTY" + Functions.gRok, Functions.StructUcty(), true);
            }

            if (!this.lDakoOK)
            {
                PBHT.IsEnabled = false;
                PBKA.IsEnabled = false;
            }
        }

        private void NacitajPUCET()
        {
            DataTable dt;
            decimal nSpolu = 0;
            decimal nSuma = 0;
            // SUM gives one row. It converts to an empty string when the bill has no items, and
            // the total then shows "0".
            dt = Functions.oPG.MSD("SELECT SUM(MNOZ * PREDAJ) FROM  PUCET" + Functions.gnKlient.ToString().Trim());
            // A total of 1234.5 is shown as "1,234.50" or in the local form of N2, and PBPU and
            // PBQR later read this text.
            if (dt.Rows[0][0].ToString().Trim().Length > 0)
            {
                nSuma = Convert.ToDecimal(dt.Rows[0][0]);
                this.CSUMA.Content = nSuma.ToString("N2");
            }
            else
            {
                this.CSUMA.Content = "0";
                nSuma = 0;
            }

            // The select order fixes the grid columns, so indices 0 to 6 below match TOSK through
            // DAKO, and MJ and STOL keep their generated headers.
            dt = Functions.oPG.MSD("SELECT TOSK,KOD,NAZOV,MNOZ,PREDAJ,MNOZ*PREDAJ AS SPOLU,DAKO,MJ,STOL FROM PUCET" + Functions.gnKlient.ToString().Trim());
            this.B1.ItemsSource = dt.DefaultView;
            // SetHeader runs before the per-column headers and widths, so these settings take
            // effect after it.
            Functions.SetHeader(this.B1);
            this.B1.Columns[0].Header = " Tosk";
            this.B1.Columns[0].Width = 40;
            this.B1.Columns[1].Header = " Kod";
            this.B1.Columns[1].Width = 40;
            this.B1.Columns[2].Header = " Nazov";
            this.B1.Columns[2].Width = 200;
            this.B1.Columns[3].Header = " Mnoz";
            this.B1.Columns[3].Width = 70;
            this.B1.Columns[4].Header = " Predaj";
            this.B1.Columns[4].Width = 70;
            this.B1.Columns[5].Header = " Spolu";
            this.B1.Columns[5].Width = 90;
            this.B1.Columns[6].Header = " DaKo";
            this.B1.Columns[6].Width = 70;
            foreach (DataRow row in dt.Rows)
            {
                decimal nMnoz = Convert.ToDecimal(row["MNOZ"]);
                decimal nPredaj = Convert.ToDecimal(row["PREDAJ"]);
                nSpolu = nSpolu + nMnoz * nPredaj;
            }
        }

        private void PBHT_Click(object sender, RoutedEventArgs e)
        {
            // Buttons stay off while the confirmation and the printer are busy, so a second
            // payment cannot start.
            MDisable();
            DataTable dt = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,STOL FROM PUCET" + Functions.gnKlient.ToString().Trim());

            Functions.gSaleOK = false;
            // A confirmation is asked only when gConfirmCash is "A". Cancelling turns the buttons
            // back on and leaves without touching the printer.
            if (Functions.gConfirmCash == "A")
            {
                var message = new TextBoxANB("Hotovost..", "Skutočne chcete zvoliť platbu v hotovosti ?");
                message.ShowDialog();
                if (message.DialogResult != true)
                {
                    MEnable();
                    return;
                }
            }

            EFoxMain o1;
            EFoxNetLRInfo lr;
            o1 = new EFoxMain();
            o1.ConnectFP();
            // State 1 is the only state in which a receipt is printed. In any other state the
            // buttons are enabled again and no window is closed.
            if (o1.GetFPStateNum() != 1)
            {
                MessageBox.Show("Súčasný stav EFox-u neumožnuje tlač dokladu.");
                o1.EFoxDisconnect();
                MEnable();
            }
            else
            {
                Functions.EfoxLastRec("H");
                // gSaleOK holds whether the receipt printed and is what the calling window reads
                // after Close.
                Functions.gSaleOK = o1.PrintReceipt(dt,"H","SALE");
                if (Functions.gSaleOK)
                {
                    // The receipt details are read from the printer object only after a successful
                    // print.
                    lr = Functions.ElcomRLI2MRLI(o1.LastRecInfo, o1.TCID, o1.LastSum);
                    // A bill labelled "Bistro" is saved through BUlozUcetPG, which takes neither
                    // the table nor the discount.
                    if (this.STOL.Content.ToString() == "Bistro")
                    {
                        Functions.BUlozUcetPG("H", lr);
                    }
                    else
                    {
                        Functions.UlozUcetPG(this.STOL.Content.ToString(), this.pZlava, "H", lr);
                    }
                    
                    // The window closes only when the save sets gUlozUcetPG. If it is not set, the
                    // window stays open.
                    if (Functions.gUlozUcetPG)
                    {
                        // When gDelenyUcet is "A", UpravStol is called for this table before
                        // closing.
                        if (Functions.gDelenyUcet == "A")
                        {
                            Functions.UpravStol(this.STOL.Content.ToString());
                        }
                        Close();
                    }
                }
                else
                {
                    MessageBox.Show("Chyba pri tlaci uctu.");
                    // After a failed print only PBEX is enabled again, so the user can leave but
                    // cannot retry the payment from this window.
                    this.PBEX.IsEnabled = true;
                }
                // In the cash path the printer is disconnected after saving; the card path
                // disconnects before it.
                o1.EFoxDisconnect();
            }
        }
        
        private void PBKA_Click(object sender, RoutedEventArgs e)
        {
            MDisable();
            DataTable dt = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,STOL FROM PUCET" + Functions.gnKlient.ToString().Trim());

            Functions.gSaleOK = false;
            // Card payment is confirmed according to gConfirmCredit rather than gConfirmCash.
            if (Functions.gConfirmCredit == "A")
            {
                var message = new TextBoxANB("Kartou..", "Skutočne chcete zvoliť platbu kartou ?");
                message.ShowDialog();
                if (message.DialogResult != true)
                {
                    MEnable();
                    return;
                }
            }

       
            EFoxMain o1;
            EFoxNetLRInfo lr;
            o1 = new EFoxMain();
            o1.ConnectFP();
            if (o1.GetFPStateNum() != 1)
            {
                MessageBox.Show("Súčasný stav EFox-u neumožnuje tlač dokladu.");
                o1.EFoxDisconnect();
                MEnable();
            }
            else
            {
                Functions.EfoxLastRec("K");
                Functions.gSaleOK = o1.PrintReceipt(dt, "K", "SALE");
                // LastRecInfo, TCID and LastSum are read from o1 after this disconnect.
                o1.EFoxDisconnect();

                if (Functions.gSaleOK)
                {
                    lr = Functions.ElcomRLI2MRLI(o1.LastRecInfo, o1.TCID, o1.LastSum);
                    if (this.STOL.Content.ToString() == "Bistro")
                    {
                        Functions.BUlozUcetPG("K", lr);
                    }
                    else
                    {
                        Functions.UlozUcetPG(this.STOL.Content.ToString(), this.pZlava, "K", lr);
                    }

                    if (Functions.gUlozUcetPG)
                    {
                        if (Functions.gDelenyUcet == "A")
                        {
                            Functions.UpravStol(this.STOL.Content.ToString());
                        }
                        Close();
                    }
                }
                else
                {
                    MessageBox.Show("Chyba pri tlaci uctu.");
                    this.PBEX.IsEnabled = true;
                }
            }
        }
        private void PBSE_Click(object sender, RoutedEventArgs e)
        {
            MDisable();
            DataTable dt = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,STOL FROM PUCET" + Functions.gnKlient.ToString().Trim());

            Functions.gSaleOK = false;
            // Cheque payment uses the same gConfirmCredit setting as card payment.
            if (Functions.gConfirmCredit == "A")
            {
                var message = new TextBoxANB("Hotovost..", "Skutočne chcete zvoliť platbu šekom ?");
                message.ShowDialog();
                if (message.DialogResult != true)
                {
                    MEnable();
                    return;
                }
            }

            EFoxMain o1;
            EFoxNetLRInfo lr;
            o1 = new EFoxMain();
            o1.ConnectFP();
            if (o1.GetFPStateNum() != 1)
            {
                MessageBox.Show("Súčasný stav EFox-u neumožnuje tlač dokladu.");
                o1.EFoxDisconnect();
                MEnable();
            }
            else
            {
                // Unlike cash and card, no EfoxLastRec call comes before printing, and there is no
                // Bistro branch.
                Functions.gSaleOK = o1.PrintReceipt(dt, "S", "SALE");
                // The receipt info is converted before success is checked, so it runs even when
                // printing failed.
                lr = Functions.ElcomRLI2MRLI(o1.LastRecInfo, o1.TCID, o1.LastSum);
                o1.EFoxDisconnect();

                if (Functions.gSaleOK)
                {
                    Functions.UlozUcetPG(this.STOL.Content.ToString(), this.pZlava, "S", lr);
                    if (Functions.gUlozUcetPG)
                    {
                        if (Functions.gDelenyUcet == "A")
                        {
                            Functions.UpravStol(this.STOL.Content.ToString());
                        }
                        Close();
                    }
                }
                else
                {
                    MessageBox.Show("Chyba pri tlaci uctu.");
                    this.PBEX.IsEnabled = true;
                }
            }
        }

        private void PBOS_Click(object sender, RoutedEventArgs e)
        {
            // The table is taken from the window Title rather than from the STOL label, and the
            // amount is the displayed total text.
            string cStol = this.Title;
            Functions.gSaleOK = Functions.Uloz2OsUc(cStol, this.CSUMA.Content.ToString().Trim());
            // The window closes whatever Uloz2OsUc returns, and gSaleOK carries that result to the
            // caller.
            Close();
        }

        private void PBPU_Click(object sender, RoutedEventArgs e)
        {
            // PDBUcet takes no arguments, so the discount is handed over through gZlava.
            Functions.gZlava = this.pZlava;
            Functions.PDBUcet();
            if (Functions.gSaleOK)
            {
                if (Functions.gDelenyUcet == "A")
                {
                    Functions.UpravStol(this.STOL.Content.ToString());
                }
                Close();
            }
        }

        private void PBNA_Click(object sender, RoutedEventArgs e)
        {
        }

        private void PBEX_Click(object sender, RoutedEventArgs e)
        {
            // Blanks ZAMOK on the ZOZGS row named "ST-" plus the label, e.g. "ST-5" for table 5,
            // and closes without saving the bill.
            Functions.oPG.MSQ("UPDATE ZOZGS SET ZAMOK=' ' WHERE NAZITEM='ST-" + this.STOL.Content.ToString().Trim() + "'");
            Close();
        }

        private void MDisable()
        {
            // Turns off the payment and exit buttons while a payment is running; MEnable turns
            // them on again.
            PBHT.IsEnabled = false;
            PBKA.IsEnabled = false;
            PBPU.IsEnabled = false;
            PBOS.IsEnabled = false;
            PBEX.IsEnabled = false;
            PBQR.IsEnabled = false;
        }

        private void MEnable()
        {
            // This turns buttons on, except those the loading rules at its end keep off. The hiding
            // done in Window_Loaded still has to run after it for rules that are turned off.
            string rr = Functions.oIni.GetString("MAIN", "OSOBUCTY", "");
            if (rr == "A")
            {
                this.PBOS.IsEnabled = true;
                this.PBOS.Visibility = System.Windows.Visibility.Visible;
            }

            rr = Functions.oIni.GetString("MAIN", "PBDUCET", "");
            if (rr == "A")
            {
                this.PBPU.IsEnabled = true;
                this.PBPU.Visibility = System.Windows.Visibility.Visible;
            }

            rr = Functions.oIni.GetString("MAIN", "PLATIDLA", "");
            if (rr == "A")
            {
                this.PBKA.IsEnabled = true;
                this.PBKA.Visibility = System.Windows.Visibility.Visible;
            }

            rr = Functions.oIni.GetString("EKASA", "HOTOVOST", "A");
            if (rr == "A")
            {
                this.PBHT.IsEnabled = true;
                this.PBHT.Visibility = System.Windows.Visibility.Visible;
            }

            rr = Functions.oIni.GetString("EKASA", "SEKY", "N");
            if (rr == "A")
            {
                this.PBSE.IsEnabled = true;
                this.PBSE.Visibility = System.Windows.Visibility.Visible;
            }

            rr = Functions.oIni.GetString("MAIN", "TLACQR", "");
            if (rr == "A")
            {
                this.PBQR.IsEnabled = true;
                this.PBQR.Visibility = System.Windows.Visibility.Visible;
            }

            // PBNA is enabled again except for PP bills, for which Window_Loaded hides it.
            if (Functions.gMessage != "PP")
            {
                this.PBNA.IsEnabled = true;
                this.PBNA.Visibility = System.Windows.Visibility.Visible;
            }

            // The buttons that Window_Loaded disables without the fiscal printer, on an OU bill or
            // after a failed DaKo check stay disabled.
            if (!Functions.gEkasaON || Functions.gMessage == "OU" || !this.lDakoOK)
            {
                PBHT.IsEnabled = false;
                PBKA.IsEnabled = false;
            }
            if (!Functions.gEkasaON)
            {
                PBSE.IsEnabled = false;
            }
            if (Functions.gMessage == "OU")
            {
                PBOS.IsEnabled = false;
            }

            // PBEX is enabled again in every case, so the window can always be left after MEnable.
            this.PBEX.IsEnabled = true;
        }
        /// <summary>
        /// Formats generated columns by data type. A Decimal such as 12.4 is shown as "12.400"
        /// right-aligned in a field of 10 characters, with a centred header and width 70.
        /// </summary>
        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn column = new DataGridTextColumn();

            if (e.PropertyType == typeof(System.DateTime))
            {
                column = e.Column as DataGridTextColumn;
                if (column != null)
                {
                    column.Binding.StringFormat = "{0:dd/MM/yyyy}";
                }
            }
            if (e.PropertyType == typeof(Int32))
            {
                column = e.Column as DataGridTextColumn;
                if (column != null)
                {
                    column.Binding.StringFormat = "F0";
                }
            }
            if (e.PropertyType == typeof(Double))
            {
                column = e.Column as DataGridTextColumn;
                if (column != null)
                {
                    column.Binding.StringFormat = "{0,10:F3}";
                    column.HeaderStyle = Functions.SetHeader2Center();
                    column.Width = 70;
                }
            }
            if (e.PropertyType == typeof(Decimal))
            {
                column = e.Column as DataGridTextColumn;
                if (column != null)
                {
                    column.Binding.StringFormat = "{0,10:F3}";
                    column.HeaderStyle = Functions.SetHeader2Center();
                    column.Width = 70;
                }
            }
        }

        private void PBQR_Click(object sender, RoutedEventArgs e)
        {
            string cPrinter = Functions.oIni.GetString("MAIN","PRNNAME", "");
            if (cPrinter == string.Empty)
            {
                MessageBox.Show("Nie je nastavena tlaciaren pre tlac QR kodu.");
                return;
            }

            Decimal nAmount = 0;
            try
            {
                // The N2 total text has its dots turned into commas before parsing, so "12.40"
                // becomes "12,40". Parsing uses the current culture, and a failure shows the error
                // and prints nothing.
                nAmount = Convert.ToDecimal(CSUMA.Content.ToString().Replace(".", ","));
            }
            catch (Exception e1)
            {
                MessageBox.Show("Chyba pri vypocte sumu pre QR kod. " + e1.Message);
                return;
            }
            // PRNNAME must be set, otherwise the method returns earlier with a message.
            Functions.PrintQRPay(nAmount, cPrinter);
        }
        private void CBZLAVA_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo items are strings such as "10", and this copies the chosen one into ZLAVA.
            this.ZLAVA.Text = this.CBZLAVA.SelectedValue.ToString();
            // Choosing "0" asks nothing and leaves pZlava and the prices unchanged.
            if (this.ZLAVA.Text.Trim() != "0")
            {
                var msg = new TextBoxANB("Zlava..", "Dať na tento účet zľavu " + this.ZLAVA.Text.Trim() + "% ?");
                msg.ShowDialog();
                if (msg.DialogResult == true)
                {
                    PrepocetZl();
                }
                else
                {
                    // Resetting the index raises this handler again with "0", which does nothing,
                    // so the refused discount is dropped without a second prompt.
                    this.CBZLAVA.SelectedIndex = 0;
                    this.pZlava = 0;
                    this.ZLAVA.Text = "0";
                }
            }
        }
        private void PrepocetZl()
        {
            // The discount is applied to the table's own item table named by GetNazST, not to
            // PUCET.
            string cNazTable = Functions.GetNazST(this.STOL.Content.ToString().Trim());
            DataTable dt = Functions.oPG.MSD("select id,predaj,ppredaj,mnoz from " + cNazTable);
            Int32 nPerc = Convert.ToInt32(this.ZLAVA.Text);
            decimal pr = 0;
            decimal mPrice = 0;
            decimal nPred = 0;
            // A zero percent sets pZlava to 0 and returns without touching any row.
            if (nPerc == 0)
            {
                this.pZlava = 0;
                return;
            }
            else
            {
                this.pZlava = nPerc;
            }
            foreach(DataRow row in dt.Rows)
            {
                pr = Convert.ToDecimal(row["predaj"]);
                // A line already discounted keeps its price before the discount in ppredaj, and a
                // new discount starts from that price, not from the discounted one.
                if (Convert.ToDecimal(row["ppredaj"]) != 0)
                {
                    pr = Convert.ToDecimal(row["ppredaj"]);
                }
                nPred = nPred + Convert.ToDecimal(row["mnoz"]) * pr;
                // Worked example: a price of 12.40 with 10% gives a reduction of 1.24, so the new
                // price is EkasaRound(11.16). The price before the discount is stored with two
                // decimal places.
                decimal proc = pr / 100 * nPerc;
                mPrice = Functions.EkasaRound(pr - proc);
                // The decimal separator is forced to "." for SQL whatever the culture. Each row
                // also gets the percent in zlava and the price before the discount in ppredaj.
                Functions.oPG.MSQ("update " + cNazTable + " set predaj=" + mPrice.ToString("F2").Replace(",", ".") 
                    + ", ppredaj=" + pr.ToString("F2").Replace(",", ".") + ",zlava=" + nPerc.ToString() + " where id=" + row["id"].ToString());
            }
            // The total before the discount is summed from the prices before any discount.
            this.PREDZLAVOU.Text = nPred.ToString("N2");
            // PripravUcet is called on the changed table, and NacitajPUCET then reloads the grid
            // and total from PUCET.
            Functions.PripravUcet(cNazTable);
            NacitajPUCET();
        }
    }
}
