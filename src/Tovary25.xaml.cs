/*
 * Lets the user maintain the TOVAR item table in PostgreSQL, with items grouped by the
 * two-character codes listed in table TSK. Loading opens the shared Functions.oPG connection and
 * fills the group combo. Each group change reloads the grid B1 with that group's items. Edit
 * fields are filled from B1 or left blank for a new item, validated in PBOK_Click, and written
 * back with an INSERT or UPDATE, then the grid is reloaded. The VAT coefficient (DAKO) is checked
 * against rates from the ini file or from the EFoxSW device. The connection is closed and cleared
 * when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    public partial class Tovary25 : Window
    {
        /// <summary>
        /// VAT rate strings from the ini entry EFOX/VATRATES, split on ';' in Window_Loaded and
        /// read in PBOK_Click. With the ";;;;;;" fallback every entry is empty, so no DAKO value
        /// can pass validation.
        /// </summary>
        protected string[] aVR;

        public Tovary25()
        {
            InitializeComponent();
        }

        #region Init
        /// <summary>
        /// Order matters here: the connection must exist before any table check, and the TSK dialog
        /// must run before NacitajTSK reads that table.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            String sBC = Functions.oIni.GetString("MAIN", "BARCODE", "N");

            // The barcode box and its label are shown only when MAIN/BARCODE is exactly "A"; the
            // default "N" hides them.
            if (sBC != "A" ) {
                BARCODE.IsEnabled = false;
                BARCODE.Visibility = Visibility.Hidden;
                LBC.IsEnabled = false;
                LBC.Visibility = Visibility.Hidden;
            }

            // Functions.oPG is shared static state, used by every method below and closed and set
            // to null in Window_Closing_1.
            Functions.oPG = new PgSQLSW.PGConnection();
            Functions.oPG.PgConnect();
            if (Functions.oPG.Connected)
            {
            }
            else
            {
                MessageBox.Show("Connection ERROR");
                Close();
                return;
            }

            Title += "    Provider [ PG ]";


            // If the group table is missing, the TovSkup dialog is opened modally so groups can be
            // created before NacitajTSK queries TSK.
            if (!Functions.oPG.IsTable("tsk")) {
                MessageBox.Show("Nie sú vytvorené tovarové skupiny.");
                TovSkup oTS = new TovSkup();
                oTS.ShowDialog();
            } 

            NacitajTSK();

            String s = Functions.oIni.GetString("EFOX", "VATRATES", "");
            if (s == String.Empty) {
                MessageBox.Show("Nie su zname hladiny DPH.");
                s = ";;;;;;";
            }
            aVR = s.Split(';');
        }


        /// <summary>
        /// Fills the combo with "KOD NAZOV" strings whose first two characters are later taken as
        /// the group code. It then makes sure TOVAR exists, loads the grid and leaves the edit
        /// fields blank and locked.
        /// </summary>
        private void NacitajTSK() {

            DataTable oTable = Functions.oPG.MSD("SELECT KOD,NAZOV FROM TSK ORDER BY KOD");

            TSK.Items.Clear();
            foreach (DataRow row in oTable.Rows) {
                TSK.Items.Add(row["KOD"].ToString() + " " + row["NAZOV"].ToString());
            }

            // After Clear the index is -1, so setting 0 changes the selection and can raise
            // TSK_SelectionChanged, which also reloads the grid.
            TSK.SelectedIndex = 0;
            if (!Functions.oPG.IsTable("TOVAR")) {

                Functions.oPG.ZalTab("TOVAR", Functions.StructTovar(),true);
            }

            NacitajTov();
            MDisable();
        }
        #endregion

        #region PB
        /// <summary>
        /// Starts a new item. ID is left as MDisable cleared it, so PBOK_Click takes the INSERT
        /// branch.
        /// </summary>
        private void PBAD_Click(object sender, RoutedEventArgs e)
        {
            if (TSK.SelectedValue == null)
            {
                return;
            }
            // For example, the item "05 Napoje" gives TOSK "05".
            TOSK.Text = TSK.SelectedValue.ToString().Substring(0,2).Trim();
            Menable();
            KOD.Focus();
        }

        /// <summary>
        /// Copies the selected grid row into the edit fields by column name. The non-empty ID.Text
        /// marks edit mode for PBOK_Click.
        /// </summary>
        private void PBOP_Click(object sender, RoutedEventArgs e)
        {
            String sID = Functions.BXSW(B1, "ID");
            if (sID.Length == 0)
            {
                return;
            }

            ID.Text = sID;
            TOSK.Text = TSK.SelectedValue.ToString().Substring(0, 2);
            KOD.Text = Functions.BXSW(B1, "KOD");
            NAZOV.Text = Functions.BXSW(B1, "NAZOV");
            // Commas become dots so PREDAJ passes PREDAJ_PreviewTextInput style input and the
            // invariant-culture parse in PBOK_Click.
            PREDAJ.Text = Functions.BXSW(B1, "PREDAJ").Replace(",",".");
            DAKO.Text = Functions.BXSW(B1, "DAKO").Replace(",", ".");
            BARCODE.Text = Functions.BXSW(B1, "POZ1");

            // These flag mappings are the inverse of the ones written in PBOK_Click: NADISP "A",
            // ZLAVA "N" and MJ "VRO" each map to a checked box.
            if (Functions.BXSW(B1, "NADISP") == "A")
            {
                CBNADISP.IsChecked = true;
            }
            else
            {
                CBNADISP.IsChecked = false;
            }

            if (Functions.BXSW(B1, "ZLAVA") == "N")
            {
                CBBZ.IsChecked = true;
            }
            else {
                CBBZ.IsChecked = false;
            }

            if (Functions.BXSW(B1, "MJ") == "VRO")
            {
                CBVRO.IsChecked = true;
            }
            else
            {
                CBVRO.IsChecked = false;
            }
            Menable();
            // KOD is locked while editing because the UPDATE in PBOK_Click never writes TOSK or
            // KOD.
            KOD.IsEnabled = false;
            NAZOV.Focus();
        }

        /// <summary>
        /// Deletes the selected row by ID only after the TextBoxAN dialog returns "Ano", then
        /// reloads the grid.
        /// </summary>
        private void PBDE_Click(object sender, RoutedEventArgs e)
        {
            String sId = "";
            sId = Functions.BXSW(B1, "ID");
            if (sId == String.Empty)
            {
                return;
            }

            if (Functions.TextBoxAN("Polozka...",
                 "Skutočne schece vymazať položku " + Functions.BXSW(B1,"NAZOV").Trim() + " ?") == "Ano") {
                //delete ...
                Functions.oPG.MSQ("DELETE FROM TOVAR WHERE ID=" + sId);
                NacitajTov();
            }
        }

        /// <summary>
        /// Cancels editing by clearing and locking the fields without saving.
        /// </summary>
        private void PBST_Click(object sender, RoutedEventArgs e)
        {
            MDisable();
        }

        /// <summary>
        /// Validation runs in this order: DAKO, then KOD, then NAZOV, then PREDAJ. A failure
        /// returns early and writes nothing, either with a message or just by focusing the bad
        /// field.
        /// </summary>
        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            String sID = ID.Text.Trim();
            String sSQL = "";
            String sND = "N";
            String sZLAVA = "";
            Decimal nDA = 1;
            String sBARCODE = BARCODE.Text.Trim();
            String sMJ = "A";
            Decimal nDAI = 0;
            Decimal nPR = 0;

            try
            {
                // Dots are swapped for commas before a current-culture parse. A parse failure
                // becomes -1, so the next check rejects it.
                nDA = Convert.ToDecimal(DAKO.Text.Replace(".", ","));
            }
            catch {
                nDA = -1;            
            }

            if (nDA < 1) {
                MessageBox.Show("Zle zadany koeficient DPH (DAKO). " + nDA.ToString());
                return;
            }

            // Values below 2 are treated as coefficients and values of 2 or more as percentages.
            // For example, 1.23 gives 1.23*100-100 = 23, and 23 stays 23. Either form is then
            // compared with the configured rates.
            if (nDA > -1 && nDA < 2)
            {
               nDAI = nDA * 100 - 100;
            }
            else {
                nDAI = nDA;
            }

            Boolean bVALID = false;

            // Rates are compared by decimal value, so "20" and "20.0" both match a derived 20.
            foreach (String sI in  aVR)
            {
                // Skips empty entries, which the ";;;;;;" default produces.
                if (sI.Trim().Length > 0)
                {
                    if (Convert.ToDecimal(sI.Replace(".", ",")) == nDAI) {
                        bVALID = true;
                    }
                }

            }

            if (!bVALID)
            {
                MessageBox.Show("Zle zadany koeficient DPH (DAKO). " + nDA.ToString());
                return;
            }


            if (KOD.Text.Trim() == String.Empty)
            {
                KOD.Focus();
                return;
            }

            if (NAZOV.Text.Trim() == String.Empty)
            {
                NAZOV.Focus();
                return;
            }

            // PREDAJ is parsed with the invariant culture after commas become dots, so "12,50" and
            // "12.50" both give 12.50.
            if (!Decimal.TryParse(PREDAJ.Text.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out nPR))
            {
                PREDAJ.Focus();
                return;
            }

            // Only new items get the duplicate check. KOD.Text is rewritten through
            // Functions.Right first, so the check and the INSERT use the same adjusted code.
            if (sID == "" || sID.Length == 0) {
                KOD.Text = Functions.Right("0" + KOD.Text.Trim(), 2);

                sSQL = "SELECT TOSK,KOD,NAZOV FROM TOVAR WHERE TOSK='" + TOSK.Text.Trim().Replace("'", "''") + "' " +
                       "AND KOD='" + KOD.Text.Trim().Replace("'", "''") + "'";
                DataTable oT = Functions.oPG.MSD(sSQL);

                if (oT.Rows.Count > 0) {
                    MessageBox.Show("KOD " + KOD.Text.Trim() + " je už v skupine " + TOSK.Text.Trim() + " zaradený, zadajte iný.");
                    return;
                }
            }

            if (CBNADISP.IsChecked == true)
            {
                sND = "A"; // NA == A
            }
            else {
                sND = "N"; // NA == N
            }

            // A checked CBBZ stores ZLAVA "N"; an unchecked one stores an empty string.
            if (CBBZ.IsChecked == true)
            {
                sZLAVA = "N";
            }
            else {
                sZLAVA = "";
            }

            if (CBVRO.IsChecked == true)
            {
                sMJ = "VRO";
            }
            else
            {
                sMJ = "";
            }

            // A non-empty ID means edit mode, taken from PBOP_Click. The UPDATE keeps TOSK and KOD
            // and stores the original DAKO value, not the derived percentage.
            if (sID.Length > 0)
            {
                sSQL = "UPDATE TOVAR SET NAZOV='" + NAZOV.Text.Trim().Replace("'", "''") + "', " +
                       "PREDAJ=" + nPR.ToString(CultureInfo.InvariantCulture) + ",DAKO=" + 
                       nDA.ToString(CultureInfo.InvariantCulture) + ",NADISP='" + sND + "',ZLAVA='" + 
                       sZLAVA + "',POZ1='" + 

                       sBARCODE.Replace("'", "''") + "',MJ='" + sMJ + "'  WHERE ID=" + sID;
            }
            else {
                sSQL = "INSERT INTO TOVAR (TOSK,KOD,NAZOV,PREDAJ,DAKO,NADISP,ZLAVA,POZ1,MJ)" +
                    " VALUES ('" + TOSK.Text.Trim().Replace("'", "''") + "','" + KOD.Text.Trim().Replace("'", "''") + "','" +
                    NAZOV.Text.Trim().Replace("'", "''") + "'," + nPR.ToString(CultureInfo.InvariantCulture) + "," + nDA.ToString(CultureInfo.InvariantCulture) + 
                    ",'" + sND + "','" + sZLAVA + "','" + BARCODE.Text.Trim().Replace("'", "''") + "','" + sMJ + "')";
            }

            Functions.oPG.MSQ(sSQL);


            // The reload shows the saved row. MDisable then clears ID so the next save does not
            // reuse it.
            NacitajTov();
            MDisable();
        }
        #endregion

        #region MYS
        /// <summary>
        /// Binds B1 to the items of the selected group. Nothing is loaded when there are no groups
        /// or when the selected text is shorter than two characters.
        /// </summary>
        private void NacitajTov()
        {
            String sTOSK = "";

            if (TSK.Items.Count == 0)
            {
                MessageBox.Show("Nie su vytvorene tovarove skupiny.");
                return;
            }

            if (TSK.SelectedValue.ToString().Trim().Length < 2) {
                return;
            }
            sTOSK = TSK.SelectedValue.ToString().Substring(0, 2);

            if (!Functions.oPG.IsTable("TOVAR")) {
                Functions.oPG.ZalTab("TOVAR", Functions.StructTovar(),true);
            }

            // Headers and widths below are set by column position, so they follow the column order
            // of this SELECT. Changing the SELECT means changing them too.
            B1.ItemsSource = Functions.oPG.MSD("SELECT ID,KOD,NAZOV,PREDAJ,DAKO,MJ,NADISP,ZLAVA,POZ1 FROM TOVAR WHERE TOSK='" + sTOSK + "' ORDER BY KOD").DefaultView;


            Functions.SetHeader(B1);
            Functions.SetSelector(B1, true);

            B1.Columns[0].Header = " Id";
            B1.Columns[0].Width = 40;
            B1.Columns[1].Header = " Kod";
            B1.Columns[1].Width = 40;
            B1.Columns[2].Header = " Nazov";
            B1.Columns[2].Width = 170;

            B1.Columns[3].Header = " Predaj";
            B1.Columns[3].Width = 70;
            B1.Columns[4].Header = " DaKo";
            B1.Columns[4].Width = 30;
            B1.Columns[5].Header = " Mj";
            B1.Columns[5].Width = 30;
            B1.Columns[6].Header = " D";
            B1.Columns[6].Width = 20;
            B1.Columns[7].Header ="Zlava" ;
            B1.Columns[7].Width = 20;
            B1.Columns[8].Header = " Ciarovy kod";
            B1.Columns[8].Width = 100;

        }

        /// <summary>
        /// Reloads the grid, copies the group code into TOSK and puts the group name, cut to 20
        /// characters, on the PBND1 button.
        /// </summary>
        private void TSK_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (TSK.SelectedIndex > -1)
            {
                NacitajTov();
                if (TSK.SelectedValue.ToString().Trim().Length > 1)
                {
                    TOSK.Text = TSK.SelectedValue.ToString().Substring(0, 2).Trim();
                    // Substring(2) keeps the leading space, so "05 Napoje" gives " Napoje".
                    String sChar = TSK.SelectedValue.ToString().Substring(2);
                    if (sChar.Length > 20) sChar = sChar.Substring(0, 20);
                    PBND1.Content = "Zapisat iba [" + sChar + "]";
                }
                
            }
            Functions.DoEvents();
        }

        #endregion

        #region ...
        /// <summary>
        /// Brings the edit area back to its idle state. PREDAJ defaults to 1 and DAKO to 1.0; in
        /// PBOK_Click that coefficient becomes rate 0.
        /// </summary>
        private void MDisable()
        {
            ID.Text = "";
            TOSK.Text = "";
            KOD.Text = "";
            NAZOV.Text = "";
            PREDAJ.Text = "1";
            DAKO.Text = "1.0";
            CBNADISP.IsChecked = false;
            CBBZ.IsChecked = false;
            CBVRO.IsChecked = false;
            BARCODE.Text = "";


            KOD.IsEnabled = false;
            NAZOV.IsEnabled = false;
            CBNADISP.IsEnabled = false;
            CBVRO.IsEnabled = false;
            PREDAJ.IsEnabled = false;
            DAKO.IsEnabled = false;

            PBST.IsEnabled = false;
            PBOK.IsEnabled = false;
            BARCODE.IsEnabled = false;

        }

        /// <summary>
        /// Unlocks the same fields MDisable locks.
        /// </summary>
        private void Menable()
        {
            KOD.IsEnabled = true;
            NAZOV.IsEnabled = true;
            CBNADISP.IsEnabled = true;
            CBVRO.IsEnabled = true;
            PREDAJ.IsEnabled = true;
            DAKO.IsEnabled = true;

            PBST.IsEnabled = true;
            PBOK.IsEnabled = true;
            PBOK.IsEnabled = true;

            BARCODE.IsEnabled = true;

        }

        /// <summary>
        /// Lets a keystroke through only if its last character is a digit, or if it is a "." and
        /// the box holds no dot yet. Commas and a second dot are blocked.
        /// </summary>
        private void PREDAJ_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            Boolean bDOT = false;

            if (e.Text == ".")
            {
                if (!((TextBox)sender).Text.Contains("."))
                {
                    bDOT = true;
                }
            }

            if (!(char.IsDigit(e.Text, e.Text.Length - 1) | bDOT))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Sets one DAKO value on every row of TOVAR in every group, with no confirmation. The
        /// statement is written to the error log before it runs.
        /// </summary>
        private void PBND_Click(object sender, RoutedEventArgs e)
        {
            string sKD = "";

            // The checks run in sequence, so if more than one radio were checked, the last in this
            // order would win.
            if (R23.IsChecked == true)
            {
                sKD = "1.23";
            }

            if (R19.IsChecked == true)
            {
                sKD = "1.19";
            }

            if (R05.IsChecked == true)
            {
                sKD = "1.05";
            }

            if (R00.IsChecked == true)
            {
                sKD = "1.00";
            }

            if (sKD != String.Empty)
            {
                Functions.FWriteErrorLog("UPDATE TOVAR SET DAKO=" + sKD);
                Functions.oPG.MSQ("UPDATE TOVAR SET DAKO=" + sKD);
                NacitajTov();
            }
            else
            {
                MessageBox.Show("Nie je vybrana DPH");
            }
        }
        #endregion

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Same as PBND_Click, but limited to the selected group through TOSK. It needs the grid to
        /// have rows first.
        /// </summary>
        private void PBND1_Click(object sender, RoutedEventArgs e)
        {

            if (B1.Items.Count == 0)
            {
                MessageBox.Show("Nie je vybarana tovarova skupina.");
                return;
            }

            // nastavenie dane
            string sKD = "";

            if (R23.IsChecked == true)
            {
                sKD = "1.23";
            }

            if (R19.IsChecked == true)
            {
                sKD = "1.19";
            }

            if (R05.IsChecked == true)
            {
                sKD = "1.05";
            }

            if (R00.IsChecked == true)
            {
                sKD = "1.0";
            }


            if (sKD != String.Empty)
            {
                // The group code is the first two characters of the combo text and is placed into
                // the WHERE clause as it is.
                String sTOSK = TSK.SelectedValue.ToString().Substring(0, 2);
                String sTOSK_TX = TSK.SelectedValue.ToString().Substring(2);
                Functions.FWriteErrorLog("UPDATE TOVAR SET DAKO=" + sKD + " WHERE TOSK='" + sTOSK + "'");
                Functions.oPG.MSQ("UPDATE TOVAR SET DAKO=" + sKD + " WHERE TOSK='" + sTOSK + "'");
                MessageBox.Show("Zmena koeficientu DPH na " + sKD + " pre skupinu " + sTOSK_TX + " OK.");
                NacitajTov();
            }
            else
            {
                MessageBox.Show("Nie je vybrana DPH");
            }
        }

        /// <summary>
        /// Releases the shared connection opened in Window_Loaded.
        /// </summary>
        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Functions.oPG.Close();
            Functions.oPG = null;

        }

        /// <summary>
        /// FindTov returns its result in Functions.gMessage as "group;code". Anything of five
        /// characters or fewer is treated as no result.
        /// </summary>
        private void PBHL_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "";
            new FindTov().ShowDialog();

            if (Functions.gMessage.Length > 5)
            {
                string[] aT = Functions.gMessage.Split(';');

                Functions.CBFindW(TSK, aT[0]);
                int nR = 0;
                // Scans the grid's current view for the row whose trimmed KOD equals the found
                // code, counting rows until it matches.
                foreach (DataRowView orow in (DataView)B1.ItemsSource)
                {
                    if (orow["KOD"].ToString().Trim() == aT[1])
                    {
                        break;
                    }
                    nR++;
                }
                // No match leaves nR equal to the row count, so nothing is selected.
                if (nR >= B1.Items.Count)
                {
                    return;
                }

                Object selectedItem = B1.Items[nR];
                B1.SelectedItem = selectedItem;
                B1.ScrollIntoView(selectedItem);
                Functions.DoEvents();
            }

        }

        private void PBHB_Click(object sender, RoutedEventArgs e)
        {

        }

        private void PBKBC_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Checks every item's DAKO against the known VAT rates and lists each mismatch, or reports
        /// OK. PB1 shows progress, and DoEvents keeps the window responsive during the loop.
        /// </summary>
        private void PBKD_Click(object sender, RoutedEventArgs e)
        {
            DataTable oT = Functions.oPG.MSD("select id,tosk,kod,nazov,dako from tovar order by tosk,kod");
            if (oT.Rows.Count == 0)
            {
                return;
            }

            Decimal nDAKO, nVR, nRR;
            nDAKO = new Decimal();
            nVR = new Decimal();
            nRR = new Decimal();


            List<EFoxSW.EFoxVatRates> aVR = InitTaxRates();

            Boolean bFOUND = false;
            String sERRMSG = "";

            PB1.Maximum = oT.Rows.Count;
            PB1.Value = 0;


            foreach (DataRow row in oT.Rows)
            {
                nDAKO = Convert.ToDecimal(row["dako"]);
                // A coefficient such as 1.05 becomes rate 5; a value of 2 or more is taken as a
                // rate directly. Zero or negative values go straight through as rates.
                if (nDAKO > 0 && nDAKO < 2)
                {
                    nVR = nDAKO * 100 - 100;
                }
                else
                {
                    nVR = nDAKO;
                }


                bFOUND = false;
                foreach (EFoxSW.EFoxVatRates oVR in aVR)
                {
                    nRR = Convert.ToDecimal(oVR.VATRATE.Replace(".", ","));

                    if (nVR == nRR)
                    {
                        bFOUND = true;
                        break;
                    }
                }

                // Derived rates of exactly 10 or 20 are always listed as mismatches, even when the
                // rate list contains them.
                if (nVR == 10 || nVR == 20) {
                    bFOUND = false;
                }

                if (!bFOUND)
                {
                    sERRMSG += row["tosk"].ToString().Trim() + "  " + row["kod"].ToString().Trim() + "   " +
                               row["nazov"].ToString().PadRight(30) + "   Dako = " + row["dako"].ToString() + Environment.NewLine;
                }



                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();
            }

            if (sERRMSG == String.Empty) {
                sERRMSG = "Kontrola Dako - OK" + Environment.NewLine;
            }

            MessageBox.Show( sERRMSG );
        }


        /// <summary>
        /// Connects to the device and asks for its state number. Unless that number is 1, rates
        /// come from the ini entry EFOX/VATRATES; otherwise they come from EFoxGetVatRate. The
        /// device is disconnected on both paths before returning.
        /// </summary>
        private List<EFoxSW.EFoxVatRates> InitTaxRates()
        {
            List<EFoxSW.EFoxVatRates> oT;

            EFoxSW.EFoxMain oFp = new EFoxSW.EFoxMain();
            oFp.ConnectFP();

            if (oFp.GetFPStateNum() != 1)
            {
                // from config
                String sVR = Functions.oIni.GetString("EFOX", "VATRATES", "");
                String[] aVR = sVR.Split(';');
                oT = new List<EFoxSW.EFoxVatRates>();

                foreach (String sIT in aVR)
                {
                    // Empty ini entries are skipped; an empty rate string would fail the decimal
                    // parse in PBKD_Click.
                    if (sIT.Trim().Length > 0)
                    {
                        // Ini rates get empty strings for the other two constructor arguments;
                        // only VATRATE is read in PBKD_Click.
                        oT.Add(new EFoxSW.EFoxVatRates("", "", sIT));
                    }
                }

            }
            else
            {
                //From eFox
                oT = oFp.EFoxGetVatRate();
            }

            oFp.EFoxDisconnect();

            return oT;

        }
    }
}
