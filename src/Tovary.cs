/*
 * Maintains the product table TOVAR in the PostgreSQL connection held in Functions.oPG, showing
 * the items of one product group at a time. On load the window opens that shared connection and
 * reads the allowed VAT rates from the INI file into aVR. It then fills the TSK group list, which
 * in turn loads B1 with the items of the selected group. Add and edit copy values into the input
 * controls and enable them, and PBOK validates those values and writes an INSERT or UPDATE. Every
 * successful change reloads the item list, and closing the window closes the shared connection and
 * clears it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Globalization;

namespace RestV25PG
{
    /// <summary>
    /// Interaction logic for Tovary1.xaml
    /// </summary>
    public partial class Tovary : Window
    {
        /// <summary>
        /// VAT rate entries split from the EFOX/VATRATES INI value, for example "20;10;" gives
        /// "20", "10" and "". PBOK uses it to accept a DAKO coefficient only if its rate matches a
        /// non-blank entry.
        /// </summary>
        protected string[] aVR;
        public Tovary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters here: the connection must exist before NacitajTSK queries TSK and
        /// TOVAR. If the connection fails, the window closes before aVR is set.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string BC;
            BC = Functions.oIni.GetString("MAIN", "BARCODE", "N");
            // The barcode input and its label stay usable only when MAIN/BARCODE is exactly "A".
            // Any other value, including the default "N", hides them.
            if (BC != "A")
            {
                BARCODE.IsEnabled = false;
                BARCODE.Visibility = Visibility.Hidden;
                LBC.IsEnabled = false;
                LBC.Visibility = Visibility.Hidden;
            }
            Functions.oPG = new PgSQLSW.PGConnection();
            Functions.oPG.PgConnect();
            if (!Functions.oPG.Connected)
            {
                MessageBox.Show("Connection ERROR");
                Close();
                return;
            }
            Title = Title + "    Provider [ PG ]";
            // If the group table is missing, the group editor opens modally first so that
            // NacitajTSK has rows to read.
            if (!Functions.oPG.IsTable("tsk"))
            {
                MessageBox.Show("Nie sú vytvorené tovarové skupiny.");
                new TovSkup().ShowDialog();
            }
            NacitajTSK();
            // hladiny DPH /VATRATES=20;10;
            string vr = Functions.oIni.GetString("EFOX", "VATRATES", "");
            // With no VAT rates configured, the fallback string splits into seven empty entries.
            // PBOK then finds no match, so every save is rejected until VATRATES is set.
            if (vr == string.Empty)
            {
                MessageBox.Show("Nie su zname hladiny DPH.");
                vr = ";;;;;;";
            }
            aVR = vr.Split(';');
        }

        /// <summary>
        /// Each TSK entry is built as "KOD NAZOV". The rest of the window recovers the group code
        /// from the first two characters of the selected entry, so it assumes two-character group
        /// codes.
        /// </summary>
        private void NacitajTSK()
        {
            DataTable tskTB;
            tskTB = Functions.oPG.MSD("SELECT KOD,NAZOV FROM TSK ORDER BY KOD");
            TSK.Items.Clear();
            foreach (DataRow tskROW in tskTB.Rows)
            {
                TSK.Items.Add(tskROW["KOD"].ToString() + " " + tskROW["NAZOV"].ToString());
            }
            // Selecting index 0 can raise TSK_SelectionChanged, which also calls NacitajTov. The
            // TOVAR table is created here when it is absent, so both loads find it.
            TSK.SelectedIndex = 0;
            if (!Functions.oPG.IsTable("TOVAR"))
            {
                Functions.oPG.ZalTab("TOVAR", Functions.StructTovar(), true);
            }
            NacitajTov();
            MDisable();
        }

        /// <summary>
        /// Starts a new item in the selected group. ID is left empty by the preceding MDisable, and
        /// PBOK reads that empty value as "insert".
        /// </summary>
        private void PBAD_Click(object sender, RoutedEventArgs e)
        {
            if (TSK.SelectedValue == null) return;
            TOSK.Text = TSK.SelectedValue.ToString().Substring(0,2).Trim();
            Menable();
            KOD.Focus();
        }

        /// <summary>
        /// Loads the selected B1 row into the edit controls. Leaving a non-empty ID tells PBOK to
        /// build an UPDATE instead.
        /// </summary>
        private void PBOP_Click(object sender, RoutedEventArgs e)
        {
            string id;
            id = Functions.BXSW(B1, "ID");
            if (id.Length == 0) return;
            ID.Text = id;
            TOSK.Text = TSK.SelectedValue.ToString().Substring(0, 2);
            KOD.Text = Functions.BXSW(B1, "KOD");
            NAZOV.Text = Functions.BXSW(B1, "NAZOV");
            // Commas in numbers are turned into dots so the values match what
            // PREDAJ_PreviewTextInput allows and what the PBOK parsing expects.
            PREDAJ.Text = Functions.BXSW(B1, "PREDAJ").Replace(",", ".");
            DAKO.Text = Functions.BXSW(B1, "DAKO").Replace(",", ".");
            BARCODE.Text = Functions.BXSW(B1, "POZ1");
            if (Functions.BXSW(B1, "NADISP") == "A")
            {
                CBNADISP.IsChecked = true;
            }
            else CBNADISP.IsChecked = false;
            // ZLAVA is stored inverted: "N" means the CBBZ box is checked, and an empty or any
            // other value leaves it unchecked.
            if (Functions.BXSW(B1, "ZLAVA") == "N")
            {
                CBBZ.IsChecked = true;
            }
            else CBBZ.IsChecked = false;
            if (Functions.BXSW(B1, "MJ") == "VRO") // VRECOVE OBALY
            {
                CBVRO.IsChecked = true;
            }
            else CBVRO.IsChecked = false;
            Menable();
            // KOD stays locked while editing because the UPDATE in PBOK never writes KOD or TOSK.
            KOD.IsEnabled = false;
            NAZOV.Focus();
        }

        private void PBDE_Click(object sender, RoutedEventArgs e)
        {
            string id = "";
            id = Functions.BXSW(B1, "ID");
            if (id == string.Empty) return;
            // The row is deleted only when Functions.TextBoxAN returns exactly "Ano". After the
            // delete, the list is reloaded.
            if (Functions.TextBoxAN("Polozka...", "Skutočne schece vymazať položku " +
                Functions.BXSW(B1, "NAZOV").Trim() + " ?") == "Ano")
            {
                Functions.oPG.MSQ("DELETE FROM TOVAR WHERE ID=" + id);
                NacitajTov();
            }
        }

        private void PBST_Click(object sender, RoutedEventArgs e)
        {
            MDisable();
        }

        /// <summary>
        /// Validates the input in a fixed order (DAKO, PREDAJ, KOD, NAZOV), then checks for a
        /// duplicate code on inserts, and finally builds and runs one SQL statement. Any failed
        /// check returns early without writing anything.
        /// </summary>
        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            string id = ID.Text.Trim();
            string cSQL = "";
            string NS = "N";
            string VV = "";
            decimal cDAKO = 1;
            string CIAR = BARCODE.Text.Trim().Replace("'", "''");
            string JM = "A";
            decimal di;
            di = 0;
            try
            {
                // Dots become commas before Convert.ToDecimal, which uses the current culture, so
                // "1.2" parses as 1.2 only where the comma is the decimal separator. Any parse
                // failure becomes -1, and the next check rejects it.
                cDAKO = Convert.ToDecimal(DAKO.Text.Replace(".", ","));
            }
            catch
            {
                cDAKO = -1;
            }
            if (cDAKO < 1)
            {
                MessageBox.Show("Zle zadany koeficient DPH (DAKO). " + cDAKO.ToString());
                return;
            }
            // A coefficient below 2 is read as a multiplier and converted to a percent. For
            // example, 1.2 gives 1.2*100-100 = 20, and the default "1.0" gives 0. A value of 2 or
            // more is taken as the percent itself, so 20 stays 20.
            if (cDAKO > -1 && cDAKO < 2) // kvoli EET
            {
                di = cDAKO * 100 - 100;
            }
            else
            {
                di = cDAKO;
            }
            bool ok = false;
            // The rate passes if any non-blank aVR entry equals the derived percent. With
            // "20;10;", a DAKO of 1.1 (10) passes and 1.15 (15) is rejected.
            foreach (string s in aVR)
            {
                if (s.Trim().Length > 0)
                {
                    if (Convert.ToDecimal(s.Replace(".", ",")) == di) ok = true;
                }
            }
            if (!ok)
            {
                MessageBox.Show("Zle zadany koeficient DPH (DAKO). " + cDAKO.ToString());
                return;
            }
            decimal cPREDAJ;
            // PREDAJ is parsed with the invariant culture after commas become dots, and then
            // written back in invariant form. This keeps the number in the SQL text dot-separated
            // whatever the machine culture.
            if (!decimal.TryParse(PREDAJ.Text.Replace(",", ".").Trim(), NumberStyles.Number,
                CultureInfo.InvariantCulture, out cPREDAJ))
            {
                MessageBox.Show("Zle zadana cena (PREDAJ). " + PREDAJ.Text);
                PREDAJ.Focus();
                return;
            }
            string sPREDAJ = cPREDAJ.ToString(CultureInfo.InvariantCulture);
            if (KOD.Text.Trim() == string.Empty)
            {
                KOD.Focus();
                return;
            }
            if (NAZOV.Text.Trim() == string.Empty)
            {
                NAZOV.Focus();
                return;
            }
            DataTable DK;
            // Only new items are checked for a duplicate (TOSK, KOD) pair. KOD is first passed
            // through Functions.Right with a "0" prepended, and this normalized text is used by
            // both the lookup and the INSERT.
            if (id == string.Empty || id.Length == 0) // new item  new PB
            {
                KOD.Text = Functions.Right("0" + KOD.Text.Trim(), 2);
                cSQL = "SELECT TOSK,KOD,NAZOV FROM TOVAR WHERE TOSK='" + TOSK.Text.Trim().Replace("'", "''") +
                    "' AND KOD='" + KOD.Text.Trim().Replace("'", "''") + "'";
                DK = Functions.oPG.MSD(cSQL);
                if (DK.Rows.Count > 0)
                {
                    MessageBox.Show("KOD " + KOD.Text.Trim() + " je už v skupine " +
                        TOSK.Text.Trim() + " zaradený, zadajte iný.");
                    return;
                }
            }
            // Checkbox states map to column codes: NADISP becomes "A" or "N", ZLAVA becomes "N" or
            // empty, and MJ becomes "VRO" or empty.
            if (CBNADISP.IsChecked == true) NS = "A"; else NS = "N";
            if (CBBZ.IsChecked == true) VV = "N"; else VV = "";
            if (CBVRO.IsChecked == true) JM = "VRO"; else JM = "";
            if (id.Length > 0) // edit
            {
                // The DAKO written to the table is the raw text with commas turned into dots, not
                // the derived percent. The stored value therefore keeps the user's form, such as
                // 1.2 or 20.
                cSQL = "UPDATE TOVAR SET NAZOV='" + NAZOV.Text.Trim().Replace("'", "''") + "', PREDAJ=" +
                    sPREDAJ + ",DAKO=" + DAKO.Text.Replace(",", ".") +
                  ",NADISP='" + NS + "',ZLAVA='" + VV + "',POZ1='" + CIAR +
                    "',MJ='" + JM + "'  WHERE ID=" + id;
            }
            else // New Item
            {
                cSQL = "INSERT INTO TOVAR (TOSK,KOD,NAZOV,PREDAJ,DAKO,NADISP,ZLAVA,POZ1,MJ) "
                    + "VALUES ('"
                    + TOSK.Text.Trim().Replace("'", "''") + "','"
                    + KOD.Text.Trim().Replace("'", "''") + "','"
                    + NAZOV.Text.Trim().Replace("'", "''") + "',"
                    + sPREDAJ + ","
                    + DAKO.Text.Replace(",", ".") + ",'"
                    + NS + "','"
                    + VV + "','"
                    + CIAR + "','"
                    + JM + "')";
            }
            Functions.oPG.MSQ(cSQL);
            NacitajTov();
            MDisable();
        }
        /// <summary>
        /// Fills B1 with the items of the group whose code is the first two characters of the
        /// selected TSK entry, sorted by KOD. It returns without loading anything when the list is
        /// empty or the entry is shorter than two characters.
        /// </summary>
        private void NacitajTov()
        {
            string tosk = "";
            if (TSK.Items.Count == 0)
            {
                MessageBox.Show("Nie su vytvorene tovarove skupiny.");
                return;
            }
            if (TSK.SelectedValue.ToString().Trim().Length < 2) return;
            tosk = TSK.SelectedValue.ToString().Substring(0, 2); // 'TOSK'
            if (!Functions.oPG.IsTable("TOVAR"))
            {
                Functions.oPG.ZalTab("TOVAR", Functions.StructTovar(), true);
            }
            B1.ItemsSource = Functions.oPG.MSD("SELECT ID,KOD,NAZOV,PREDAJ,DAKO," +
                "MJ,NADISP,ZLAVA," +
                  "POZ1 FROM TOVAR WHERE TOSK='" + tosk + "' ORDER BY KOD").DefaultView;
            Functions.SetHeader(B1);
            Functions.SetSelector(B1, true);
            // The header and width assignments by index follow the column order of the SELECT
            // above. Adding, removing or reordering columns in the query shifts these settings
            // onto the wrong columns.
            B1.Columns[0].Header = " Id"; // ID
            B1.Columns[0].Width = 40;
            B1.Columns[1].Header = " Kod"; // KOD
            B1.Columns[1].Width = 40;
            B1.Columns[2].Header = " Nazov"; // NAZOV
            B1.Columns[2].Width = 170;
            B1.Columns[3].Header = " Predaj"; // PREDAJ
            B1.Columns[3].Width = 70;
            B1.Columns[4].Header = " DaKo";
            B1.Columns[4].Width = 30;
            B1.Columns[5].Header = " Mj";
            B1.Columns[5].Width = 30;
            B1.Columns[6].Header = " D";
            B1.Columns[6].Width = 20;
            B1.Columns[7].Header = "Zlava";
            B1.Columns[7].Width = 20;
            B1.Columns[8].Header = " Ciarovy kod"; // POZ1
            B1.Columns[8].Width = 100;
        }

        private void TSK_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TSK.SelectedIndex > -1)
            {
                NacitajTov();
                if (TSK.SelectedValue.ToString().Trim().Length > 1)
                {
                    TOSK.Text = TSK.SelectedValue.ToString().Substring(0, 2).Trim();
                    // Everything after the two-character code is used as the group name, cut to 20
                    // characters, for the PBND1 caption.
                    string rt = TSK.SelectedValue.ToString().Substring(2);
                    if (rt.Length > 20) rt = rt.Substring(0, 20);
                    PBND1.Content = "Zapisat iba [" + rt + "]";
                }
            }
            Functions.DoEvents();
        }
        /// <summary>
        /// Clears the edit controls and resets them to defaults. The default DAKO "1.0" is accepted
        /// by PBOK only if VATRATES contains a 0 rate.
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
        /// Lets a keystroke through if its last character is a digit, or if it is a "." and the box
        /// has no dot yet. All other input, including a second dot or a comma, is blocked.
        /// </summary>
        private void PREDAJ_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            bool ok = false;
            if (e.Text == ".")
            {
                if (!((TextBox)sender).Text.Contains("."))
                {
                    ok = true;
                }
            }
            if (Char.IsDigit(e.Text, e.Text.Length - 1) || ok)
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// This UPDATE has no WHERE clause, so the chosen coefficient is written to every row of
        /// TOVAR in all groups. If several radio buttons were somehow checked, the later checks
        /// override the earlier ones.
        /// </summary>
        private void PBND_Click(object sender, RoutedEventArgs e)
        {
            string dph = "";
            if (R20.IsChecked == true)
            {
                dph = "1.2";
            }
            if (R10.IsChecked == true)
            {
                dph = "1.1";
            }
            if (R00.IsChecked == true)
            {
                dph = "1";
            }
            if (dph != string.Empty)
            {
                Functions.oPG.MSQ("UPDATE TOVAR SET DAKO=" + dph);
                NacitajTov();
            }
            else
            {
                MessageBox.Show("Nie je vybrana DPH");
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Same as PBND_Click, but the UPDATE is limited to the group code taken from the selected
        /// TSK entry. It refuses to run while B1 shows no items.
        /// </summary>
        private void PBND1_Click(object sender, RoutedEventArgs e)
        {
            if (B1.Items.Count == 0)
            {
                MessageBox.Show("Nie je vybarana tovarova skupina.");
                return;
            }
            string dph = "";
            if (R20.IsChecked == true)
            {
                dph = "1.2";
            }
            if (R10.IsChecked == true)
            {
                dph = "1.1";
            }
            if (R00.IsChecked == true)
            {
                dph = "1";
            }
            if (dph != string.Empty)
            {
                string tsk = TSK.SelectedValue.ToString().Substring(0, 2);
                string rt = TSK.SelectedValue.ToString().Substring(2);
                Functions.oPG.MSQ("UPDATE TOVAR SET DAKO=" + dph +
                    " WHERE TOSK='" + tsk + "'");
                MessageBox.Show("Zmena koeficientu DPH na " + dph + " pre skupinu " + rt + " OK.");
                NacitajTov();
            }
            else
            {
                MessageBox.Show("Nie je vybrana DPH");
            }
        }

        /// <summary>
        /// Closes the connection shared through Functions.oPG and sets it to null. Any later use of
        /// it needs a new connection, as Window_Loaded creates.
        /// </summary>
        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Functions.oPG.Close();
            Functions.oPG = null;
        }

        private void PBHL_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "";
            new FindTov().ShowDialog();
            // FindTov reports its result through Functions.gMessage, which is read as
            // "group;code". Anything of 5 characters or fewer counts as no selection.
            if (Functions.gMessage.Length > 5)
            {
                string[] gm = Functions.gMessage.Split(';');
                Functions.CBFindW(TSK, gm[0]);
                int i = 0;
                object it;
                // Scans the rows in ItemsSource for the KOD that FindTov returned. If nothing
                // matches, i ends equal to the item count and the method returns without selecting
                // anything.
                foreach (DataRowView r in (DataView)B1.ItemsSource)
                {
                    if (r["KOD"].ToString().Trim() == gm[1])
                    {
                        break;
                    }
                    i++;
                }
                if (i >= B1.Items.Count) return;
                it = B1.Items[i];
                B1.SelectedItem = it;
                B1.ScrollIntoView(it);
                Functions.DoEvents();
            }
        }

        private void PBHB_Click(object sender, RoutedEventArgs e)
        {
        }

        private void PBKBC_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
