/*
 * Manages personal accounts in a window. The OSUCTYZ table holds one row per account with its
 * name, running total and the name of its own item table; grid B1 lists those rows. Grid B2 shows
 * the items of the table chosen in B1, and label NAZOU keeps that table's name for later handlers.
 * Window_Loaded ensures a connection and OSUCTYZ exist before NacitajOU recalculates totals and
 * fills B1. Most handlers that change OSUCTYZ or an item table call NacitajOU again afterwards.
 * Some handlers pass data to and from dialogs through static fields on Functions, such as
 * gMessage, gDelenyUcet and gSaleOK, set before ShowDialog and read after it.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using PgSQLSW;

namespace RestV25PG
{
    public partial class SpravaOU : Window
    {
        public SpravaOU()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A connection is created only when Functions.oPG is still null. If that new connection
        /// fails, the window closes before any query runs, because every other method here uses oPG
        /// without a null check. OSUCTYZ is created with the StructZozOU layout when absent, then
        /// B1 is filled.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Functions.oPG == null)
            {
                Functions.oPG = new PGConnection();
                Functions.oPG.PgConnect();
                if (!Functions.oPG.Connected)
                { Close(); return; }
            }
            if (!Functions.oPG.IsTable("OSUCTYZ"))
            { Functions.oPG.ZalTab("OSUCTYZ",Functions.StructZozOU(), true); }
            NacitajOU();
        }

        /// <summary>
        /// Renames the selected account's item table. NovyOU gets the current name and answers
        /// through Functions.gMessage, which is cleared first so a stale reply is not reused. A
        /// reply shorter than three characters counts as cancel. A reply starting with "A" carries
        /// the new name from its third character, e.g. "A Stol7" gives "Stol7" after trimming. The
        /// old OSUCTYZ row is deleted and the new table is created if needed.
        /// </summary>
        private void DoZmenaN(object sender, RoutedEventArgs e)
        {
            string lcId = Functions.BXSW(B1, "ID");
            // One column list serves both the INSERT and the SELECT, so values line up by
            // position; old and new tables must both have these columns.
            string lcSelVyr = "DATUM,CAS,KODKL,TOSK,KOD,NAZOV,MNOZ,PREDAJ,STOL,DAKO";
            if (lcId == string.Empty)
            { MessageBox.Show("Nie je vybrany osobny ucet."); return; }
            string lcTAB = Functions.BXSW(B1, "NAZTAB");
            string lcNazov = Functions.BXSW(B1, "NAZOV");
            Functions.gMessage = "";
            NovyOU oNOU = new NovyOU(lcNazov);
            oNOU.ShowDialog();
            if (Functions.gMessage.Length < 3)
            { return; }
            if (Functions.gMessage.Substring(0, 1) == "A")
            {
                string lcNovyNazov = Functions.gMessage.Substring(2).Trim();
                Functions.oPG.MSQ("DELETE FROM OSUCTYZ WHERE ID=" + lcId);
                if (!Functions.oPG.IsTable(lcNovyNazov))
                {
                    Functions.oPG.ZalTab(lcNovyNazov, Functions.StructPredaj(), true);
                }
                // Items are copied and the old table dropped only when the old table still exists;
                // otherwise the new table stays empty.
                if (Functions.oPG.IsTable(lcTAB))
                {
                    string lcSql = "INSERT INTO " + lcNovyNazov + " (" + lcSelVyr + ") SELECT " + lcSelVyr + " FROM " + lcTAB;
                    Functions.oPG.MSQ(lcSql);
                    Functions.oPG.MSQ("DROP TABLE " + lcTAB);
                }
                NacitajOU();
                // B2 is cleared because it still shows the old table, which may just have been
                // dropped.
                B2.ItemsSource = null;
            }
        }

        /// <summary>
        /// Removes the selected account after confirmation. It refuses while B2 shows any rows, so
        /// an account with unbilled items is kept; B2 reflects whichever table was last loaded into
        /// it. The OSUCTYZ row goes first. Its item table is dropped only after that delete and the
        /// reload succeed, and any error from the DROP, such as a missing table, is ignored.
        /// </summary>
        private void DoDelete(object sender, RoutedEventArgs e)
        {
            string lcId = Functions.BXSW(B1, "ID");
            int count = B2.Items.Count;
            string lcNazov = "";
            string lcNAZTAB = "";
            bool lOK = false;
            if (lcId == string.Empty)
            { MessageBox.Show("Nie je vybrany osobny ucet."); return; }
            if (count > 0)
            { MessageBox.Show("Ucet nie je vyuctovany."); return; }
            lcNazov = Functions.BXSW(B1, "NAZOV");
            lcNAZTAB = Functions.BXSW(B1, "NAZTAB");
            // Only the answer "Ano" proceeds; any other answer leaves the account untouched.
            if (Functions.TextBoxAN("Zrusenie....", "Skutocne chcete zrusite osobny ucet " + lcNazov + "?") == "Ano")
            {
                try
                {
                    Functions.oPG.MSQ("DELETE FROM OSUCTYZ WHERE ID=" + lcId);
                    NacitajOU();
                    lOK = true;
                }
                catch (Exception oErr)
                {
                    MessageBox.Show("Nepodarilo sa zrusit osobny ucet. " + oErr.ToString());
                    return;
                }
                if (lOK)
                {
                    try
                    {
                        Functions.oPG.MSQ("DROP TABLE " + lcNAZTAB);
                    }
                    catch { }
                }
            }

        }

        /// <summary>
        /// Opens NovyOU with an empty name for a new account and reloads B1 whatever the dialog
        /// did.
        /// </summary>
        private void PBNO_Click(object sender, RoutedEventArgs e)
        {
            NovyOU oNOU = new NovyOU("");
            oNOU.ShowDialog();
            NacitajOU();
        }

        private void PBRE_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Recalculates SUMA for each account row as the sum of MNOZ times PREDAJ over its item
        /// table, then rebinds B1. Rows with an empty NAZTAB are skipped. The first character of
        /// the table name is lowercased before querying, e.g. "Stol5" becomes "stol5".
        /// </summary>
        private void NacitajOU()
        {
            DataTable B,  DT;
            string lcSql;
            decimal nSuma;
            string lcID = "";
            string lcNazTab = "";
            string lcStlp = "";
            B = Functions.oPG.MSD("SELECT ID,NAZTAB FROM OSUCTYZ");
            foreach(DataRow oRw in B.Rows)
            {
                lcID = oRw["ID"].ToString();
                lcNazTab = oRw["NAZTAB"].ToString().Trim();
                if (lcNazTab.Length == 0)
                { continue; }
                lcStlp = lcNazTab.Substring(0, 1).ToLower();
                lcNazTab = lcStlp + lcNazTab.Substring(1);
                lcSql = "select sum(mnoz*predaj) from " + lcNazTab;
                // When IsTable reports the lowercased name missing, the same query is still tried
                // inside a try. A failing query leaves that row's SUMA as it was instead of ending
                // the loop.
                if (Functions.oPG.IsTable(lcNazTab))
                {
                    DT = Functions.oPG.MSD(lcSql);
                    // SUM over an empty table yields NULL, whose string form is empty, so the
                    // total becomes 0.00.
                    if (DT.Rows[0][0].ToString().Length > 0)
                    {
                        nSuma = Convert.ToDecimal(DT.Rows[0][0]);
                    }
                    else
                    { nSuma = 0.00m; }
                    // F2 fixes two decimals, and swapping the comma for a dot keeps the SQL
                    // literal valid under cultures with a decimal comma: 12.5 formats there as
                    // "12,50" and is sent as 12.50.
                    Functions.oPG.MSQ("UPDATE OSUCTYZ SET SUMA=" + nSuma.ToString("F2").Replace(",", ".") + " WHERE ID=" + lcID);
                }
                else
                {
                    try
                    {
                        DT = Functions.oPG.MSD(lcSql);
                        if (DT.Rows[0][0].ToString().Length > 0)
                        {
                            nSuma = Convert.ToDecimal(DT.Rows[0][0]);
                        }
                        else
                        { nSuma = 0.00m; }
                        Functions.oPG.MSQ("UPDATE OSUCTYZ SET SUMA=" + nSuma.ToString("F2").Replace(",", ".") + " WHERE ID=" + lcID);
                    }
                    catch { nSuma = 0.00m; }
                }

            }
            lcSql = "SELECT ID,NAZOV,SUMA,NAZTAB,DATOTV,MAXSUMA FROM OSUCTYZ  ORDER BY ID";
            B1.ItemsSource = Functions.oPG.MSD(lcSql).DefaultView;
            // Columns are addressed by position, so this depends on the SELECT order above: ID,
            // NAZOV, SUMA, NAZTAB, DATOTV, MAXSUMA.
            B1.Columns[0].Header = "ID";
            B1.Columns[0].Width = 40;
            B1.Columns[1].Header = "Nazov";
            B1.Columns[1].Width = 140;
            B1.Columns[2].Header = "Suma";
            B1.Columns[2].Width = 70;
            B1.Columns[3].Header = "Ucet";
            B1.Columns[3].Width = 80;
            B1.Columns[4].Header = "Datum";
            B1.Columns[4].Width = 80;
            B1.Columns[5].Header = " Max.suma";
            B1.Columns[5].Width = 70;
        }


        /// <summary>
        /// Loads the newly selected account's items into B2 and stores its table name in NAZOU. A
        /// missing item table is created empty first, so the SELECT has a table to read. This query
        /// also returns OSUCET as a tenth column, which UprCol leaves with its generated header.
        /// </summary>
        private void B1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (B1.Items.Count == 0)
            { return; }
            string lcNazTab = Functions.BXSW(B1, "NAZTAB");
            NAZOU.Content = lcNazTab;
            if (lcNazTab.Trim().Length == 0)
            { return; }
            if (!Functions.oPG.IsTable(lcNazTab))
            { Functions.oPG.ZalTab(lcNazTab, Functions.StructPredaj(), true); }
            string lcSql = "SELECT ID,DATUM,CAS,NAZOV,MNOZ,PREDAJ,TOSK,KOD,DAKO,OSUCET FROM " + lcNazTab;
            B2.ItemsSource = Functions.oPG.MSD(lcSql).DefaultView;
            UprCol(B2);
        }

        /// <summary>
        /// Sets headers and widths of the first nine columns by index. The grid must therefore have
        /// at least nine columns, bound in the order ID, DATUM, CAS, NAZOV, MNOZ, PREDAJ, TOSK,
        /// KOD, DAKO.
        /// </summary>
        public void UprCol(DataGrid oDg)
        {
            oDg.Columns[0].Header = "Id";
            oDg.Columns[0].Width = 40;
            oDg.Columns[1].Header = " Datum";
            oDg.Columns[1].Width = 70;
            oDg.Columns[2].Header = " Cas";
            oDg.Columns[2].Width = 50;
            oDg.Columns[3].Header = "Nazov";
            oDg.Columns[3].Width = 200;
            oDg.Columns[4].Header = "Mnoz";
            oDg.Columns[4].Width = 50;
            oDg.Columns[5].Header = "Cena";
            oDg.Columns[5].Width = 50;
            oDg.Columns[6].Header = "Skup";
            oDg.Columns[6].Width = 40;
            oDg.Columns[7].Header = "Kod";
            oDg.Columns[7].Width = 50;
            oDg.Columns[8].Header = "DAKO";
            oDg.Columns[8].Width = 50;
        }

        /// <summary>
        /// Formats each column as B1 generates it from the bound table. Dates show as
        /// day/month/year and int values with no decimals. Double and decimal values get two
        /// decimals, right-aligned in a 12-character field. Only double columns also get the
        /// centred header style from Functions.SetHeader2Center.
        /// </summary>
        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn oTC = new DataGridTextColumn();
            if (e.PropertyType == typeof(DateTime))
            {
                oTC = e.Column as DataGridTextColumn;
                if (oTC != null)
                    oTC.Binding.StringFormat = "{0:dd/MM/yyyy}";
            }
            if (e.PropertyType == typeof(int))
            {
                oTC = e.Column as DataGridTextColumn;
                if (oTC != null)
                    oTC.Binding.StringFormat = "F0";
            }
            if (e.PropertyType == typeof(double))
            {
                oTC = e.Column as DataGridTextColumn;
                if (oTC != null)
                {
                    oTC.Binding.StringFormat = "{0,12:F2}";
                    oTC.HeaderStyle = Functions.SetHeader2Center();
                }
            }
            if (e.PropertyType == typeof(decimal))
            {
                oTC = e.Column as DataGridTextColumn;
                if (oTC != null)
                {
                    oTC.Binding.StringFormat = "{0,12:F2}";
                }
            }
        }
        /// <summary>
        /// Applies the same per-type formatting as B1_AutoGeneratingColumn to the item grid B2.
        /// </summary>
        private void B2_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn oTC = new DataGridTextColumn();
            if (e.PropertyType == typeof(DateTime))
            {
                oTC = e.Column as DataGridTextColumn;
                if (oTC != null)
                    oTC.Binding.StringFormat = "{0:dd/MM/yyyy}";
            }
            if (e.PropertyType == typeof(int))
            {
                oTC = e.Column as DataGridTextColumn;
                if (oTC != null)
                    oTC.Binding.StringFormat = "F0";
            }
            if (e.PropertyType == typeof(double))
            {
                oTC = e.Column as DataGridTextColumn;
                if (oTC != null)
                {
                    oTC.Binding.StringFormat = "{0,12:F2}";
                    oTC.HeaderStyle = Functions.SetHeader2Center();
                }
            }
            if (e.PropertyType == typeof(decimal))
            {
                oTC = e.Column as DataGridTextColumn;
                if (oTC != null)
                {
                    oTC.Binding.StringFormat = "{0,12:F2}";
                }
            }
        }

        private void PBRE_Click_1(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Deletes from the table named in NAZOU each row where any of DATUM, CAS, NAZOV, MNOZ,
        /// PREDAJ, TOSK or KOD is NULL; DAKO may stay NULL. Nothing happens while NAZOU is empty.
        /// After confirmation B2 is reloaded without the OSUCET column. SUMA in OSUCTYZ is not
        /// recalculated here.
        /// </summary>
        private void PBOC_Click(object sender, RoutedEventArgs e)
        {
            string lcSql,lcNazov;
            lcSql = "";
            lcNazov = Convert.ToString(NAZOU.Content).Trim();
            lcSql = "DELETE FROM " + lcNazov + " WHERE "
            + "DATUM IS NULL OR CAS IS NULL OR NAZOV IS NULL OR MNOZ IS NULL "
          + " OR  PREDAJ IS NULL  OR TOSK IS NULL OR KOD IS NULL ";
            if (lcNazov == string.Empty)
            { return; }
            if (Functions.TextBoxAN("Oprava...", "Z osobneho účtu budú vymazané všetky neúplné záznamy. Pokračovať?") == "Ano")
            {
                Functions.oPG.MSQ(lcSql);
                B2.ItemsSource = Functions.oPG.MSD("SELECT ID,DATUM,CAS,NAZOV,MNOZ,PREDAJ,TOSK,KOD,DAKO FROM " + lcNazov).DefaultView;
                UprCol(B2);
            }
        }

        /// <summary>
        /// Deletes the selected B2 item by its ID after confirmation and reloads B2. Then it
        /// recalculates the account total and writes it to the row selected in B1. The total is
        /// recalculated even when the user declines the delete.
        /// </summary>
        private void PBDE_Click(object sender, RoutedEventArgs e)
        {
            string lcNazTab = Functions.BXSW(B1, "NAZTAB");
            DataTable oDT = new DataTable();
            decimal nSucet = 0.00m, nMinus = -1.00m;
            string lcSql;
            if (lcNazTab.Trim().Length == 0)
            { return; }
            if (!Functions.oPG.IsTable(lcNazTab))
            {
                MessageBox.Show("Osobny ucet " + lcNazTab + " sa nepodarilo nacitat.");
                return;
            }
            string lcId = Functions.BXSW(B2, "ID");
            if (lcId == string.Empty)
            { MessageBox.Show("Nie je vybrany zaznam na zrusenie."); return; }
            string lcNazov = Functions.BXSW(B2, "NAZOV");
            if (Functions.TextBoxAN("", "Skutocne chcete vymazat zaznam " + lcNazov + "?") == "Ano")
            {
                try
                {
                    Functions.oPG.MSQ("Delete FROM " + lcNazTab + " WHERE ID=" + lcId);
                    lcSql = "SELECT ID,DATUM,CAS,NAZOV,MNOZ,PREDAJ,TOSK,KOD,DAKO FROM " + lcNazTab;
                    B2.ItemsSource = Functions.oPG.MSD(lcSql).DefaultView;
                    UprCol(B2);
                }
                catch (Exception oErr)
                {
                    MessageBox.Show("Chyba " + oErr.ToString());
                }

            }
            lcSql = "SELECT SUM(MNOZ*PREDAJ) FROM " + lcNazTab;
            oDT = Functions.oPG.MSD(lcSql);
            try
            {
                // An empty table sums to DBNull and counts as 0.00. A conversion failure sets
                // -1.00, which fails the nSucet > nMinus test below, so SUMA stays unchanged. A
                // real total of -1.00 or lower is skipped the same way.
                nSucet = oDT.Rows[0][0] == DBNull.Value ? 0.00m : Convert.ToDecimal(oDT.Rows[0][0]);
            }
            catch { nSucet = -1.00m; }
            if(nSucet>nMinus)
            {
                // The account ID is read again from B1 because lcId was reused for the B2 item.
                lcId = Functions.BXSW(B1, "ID");
                Functions.oPG.MSQ("UPDATE OSUCTYZ SET SUMA=" + nSucet.ToString("F2").Replace(",", ".") + " WHERE ID=" + lcId); ;
                NacitajOU();
            }
        }

        /// <summary>
        /// Bills the account shown in B2 and does nothing when B2 is empty. With CBDU checked,
        /// DelenyUcetOU runs on the table named in NAZOU and the total is recalculated afterwards.
        /// Otherwise PripravOU prepares the account and UkazUcetOU shows it.
        /// </summary>
        private void PBUC_Click(object sender, RoutedEventArgs e)
        {
            if (B2.Items.Count == 0)
            { return; }
            if (CBDU.IsChecked == true)
            {
                DelenyUcetOU oDUOU = new DelenyUcetOU(NAZOU.Content.ToString());
                oDUOU.ShowDialog();
                DataTable DT;
                DT = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM " + NAZOU.Content.ToString());
                decimal nSuma;
                try
                {
                    // An empty table sums to DBNull, Convert.ToDecimal throws on it, and the catch
                    // turns that into 0.
                    nSuma = Convert.ToDecimal(DT.Rows[0][0]);
                }
                catch { nSuma = 0.00m; }
                // This update matches the account by NAZTAB instead of ID, with single quotes in
                // the name doubled. The amount uses default formatting rather than F2.
                Functions.oPG.MSQ("UPDATE OSUCTYZ SET SUMA=" + nSuma.ToString().Replace(",", ".") + " WHERE NAZTAB='" + NAZOU.Content.ToString().Replace("'", "''") + "'");
                NacitajOU();
            }
            else
            {
                Functions.PripravOU(NAZOU.Content.ToString());
                if (CBDU.IsChecked==true)
                {
                    MessageBox.Show("Deleny ucet je v tejto verzii nedostupny.");
                    return;
                }
                // gDelenyUcet starts as "N", so an "A" read after the dialog must come from code
                // run while UkazUcetOU was open.
                Functions.gMessage = "OU";
                Functions.gDelenyUcet = "N";
                UkazUcetOU oUOU = new UkazUcetOU(NAZOU.Content.ToString());
                oUOU.ShowDialog();
                // After a completed sale the account table is emptied by dropping and recreating
                // it with the StructPredaj layout. This is skipped when gDelenyUcet became "A" or
                // NAZOU holds no name. B2 then shows the empty table.
                if (Functions.gSaleOK)
                {
                    string lcTAB = NAZOU.Content.ToString();
                    if (lcTAB.Trim().Length == 0)
                    { return; }
                    if(Functions.gDelenyUcet=="A")
                    { return; }
                    Functions.oPG.MSQ("DROP TABLE " + lcTAB);
                    if (!Functions.oPG.IsTable(lcTAB))
                    {
                        Functions.oPG.ZalTab(lcTAB, Functions.StructPredaj(), true);
                    }
                    B2.ItemsSource = Functions.oPG.MSD("SELECT ID,DATUM,CAS,NAZOV,MNOZ,PREDAJ,TOSK,KOD,DAKO FROM " + lcTAB).DefaultView;
                    UprCol(B2);
                }
            }
        }

        /// <summary>
        /// Writes the rows in B2 into a fresh table named PUCET plus Functions.gnKlient, dropping
        /// any earlier one. Consecutive rows with equal TOSK and KOD merge into one row: its
        /// quantity is the sum of their MNOZ, and its other values come from the run's first row.
        /// Only adjacent rows merge, so the TOSK/KOD sequence A, A, B, A gives three rows. B2 must
        /// hold at least one row, because row 0 is read before the loop.
        /// </summary>
        private void VytvorPUCETS()
        {
            DataTable DB = (B2.ItemsSource as DataView).ToTable();
            string lcNzTab = "PUCET" + Functions.gnKlient.ToString().Trim();
            string lcSql, lcDatum, lcCas, lcOkruh, lcKod, lcNazov;
            decimal nDako, nDph, nCena, nSucet = 0.00m;
            string cMJ, cOU = "OU";
            string lcSelVyr = "DATUM,CAS,TOSK,KOD,NAZOV,MNOZ,PREDAJ,DAKO,MJ,STOL,OSUCET";
                // MJ is added as a new, empty column to the copied table, so every MJ value read
                // below is an empty string.
                DB.Columns.Add(new DataColumn("MJ", typeof(string)));
                DB.Columns.Add(new DataColumn("OID", typeof(int)));
            if (Functions.oPG.IsTable(lcNzTab))
            { Functions.oPG.MSQ("DROP TABLE " + lcNzTab); }
            Functions.oPG.ZalTab(lcNzTab, Functions.StructPredaj(), true);
            lcOkruh = DB.Rows[0]["TOSK"].ToString();
            lcKod = DB.Rows[0]["KOD"].ToString();
            lcNazov = DB.Rows[0]["NAZOV"].ToString();
            nDako = Convert.ToDecimal(DB.Rows[0]["DAKO"]);
            // DAKO is turned into a percentage, e.g. 1.20 gives 1.20*100-100 = 20.00, and that
            // figure is what goes into the DAKO column.
            nDph = nDako * 100 - 100;
            nCena = Convert.ToDecimal(DB.Rows[0]["PREDAJ"]);
            cMJ = DB.Rows[0]["MJ"].ToString();
            lcDatum = "'" + Functions.DTOCW(Convert.ToDateTime(DB.Rows[0]["DATUM"])) + "'";
            lcCas = "'" + DB.Rows[0]["CAS"].ToString() + "'";
            // The loop starts at row 0, which matches the values just read, so its MNOZ is added
            // to nSucet from 0.00 and counted once.
            foreach (DataRow oRow in DB.Rows)
            {
                if (oRow["TOSK"].ToString() == lcOkruh && oRow["KOD"].ToString() == lcKod)
                {
                    nSucet += Convert.ToDecimal(oRow["MNOZ"]);
                }
                else
                {
                    lcSql = "INSERT INTO "+lcNzTab+" ("+lcSelVyr+") VALUES ("
                        + lcDatum + "," + lcCas + ",'" + lcOkruh + "','" + lcKod + "','"
                        + lcNazov.Replace("'", "''") + "'," + nSucet.ToString("F2").Replace(",",".") + "," + nCena.ToString("F2").Replace(",",".") + "," + nDph.ToString("F2").Replace(",", ".") 
                        + ",'" + cMJ + "','" + cOU + "')";
                    Functions.oPG.MSQ(lcSql);
                    // On a key change the finished run has just been inserted. The state is now
                    // reset from the current row, with nSucet starting at that row's MNOZ.
                    lcDatum = "'" + Functions.DTOCW(Convert.ToDateTime(oRow["DATUM"])) + "'";
                    lcCas = "'" + oRow["CAS"].ToString() + "'";
                    lcOkruh = oRow["TOSK"].ToString();
                    lcKod = oRow["KOD"].ToString();
                    lcNazov = oRow["NAZOV"].ToString();
                    nDako = Convert.ToDecimal(oRow["DAKO"]);
                    nDph = nDako * 100 - 100;
                    nCena = Convert.ToDecimal(oRow["PREDAJ"]);
                    cMJ = oRow["MJ"].ToString();
                    nSucet = Convert.ToDecimal(oRow["MNOZ"]);
                }
            }
            // The last run has no following key change, so it is inserted after the loop.
            lcSql = "INSERT INTO " + lcNzTab + " (" + lcSelVyr + ") VALUES ("
                        + lcDatum + "," + lcCas + ",'" + lcOkruh + "','" + lcKod + "','"
                        + lcNazov.Replace("'", "''") + "'," + nSucet.ToString("F2").Replace(",", ".") + "," + nCena.ToString("F2").Replace(",", ".") + "," + nDph.ToString("F2").Replace(",", ".")
                        + ",'" + cMJ + "','" + cOU + "')";
            Functions.oPG.MSQ(lcSql);

        }
    }
}
