/*
 * Runs one point-of-sale window that keeps the open sale as rows of the workstation table
 * PREDAJ<gCPC> and shows them in grid B1. Items come in by barcode, by the search dialog or from
 * category and item button grids, and every addition goes through PBADVR. Every change is written
 * to the database first, and then NacitajPredaj reloads the grid and, through SpocitajO, the
 * total. Table actions (park, move, bill) first call MVybStol, which sets lVybStol and
 * Functions.gStol, and callers check lVybStol right after it. The window size comes from the ini
 * file at construction and is written back on closing if the user agrees.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace RestV25PG
{
    public partial class PredajFP : Window
    {
        /// <summary>
        /// Width taken once in the constructor, after the ini size is applied. InitTSK and InitTov
        /// compute their buttons per row from it, and resizing the window does not update it.
        /// </summary>
        protected double nwWidth;
        /// <summary>
        /// Set by every SizeChanged and cleared in Window_Loaded; Window_Closing offers to save the
        /// size only when it is true.
        /// </summary>
        protected bool lSizeChange;
        /// <summary>
        /// Outcome of the last MVybStol call: true only when a table with a code of at least three
        /// characters was chosen.
        /// </summary>
        protected bool lVybStol;
        /// <summary>
        /// VYBER holds the horizontal rows of category or item buttons; InitTSK and InitTov clear
        /// and refill it.
        /// </summary>
        protected StackPanel VYBER, TSKV;
        /// <summary>
        /// oSw wraps VYBER and is placed in TSKTOV only when o16To9 is not "A".
        /// </summary>
        protected ScrollViewer oSw, oSwTsk;
        /// <summary>
        /// Ini value R16To9; when it is "A", VYBER is never attached to the window and InitTSK
        /// builds no category buttons.
        /// </summary>
        protected string o16To9;

        #region LOKALNE_FUNKCIE
        /// <summary>
        /// Shows the table picker and returns its Title as the table code, or "" when nothing
        /// usable was chosen, setting gStol to the same value. Because a code shorter than three
        /// characters is turned into a cancel, callers may take Substring(0, 3) whenever lVybStol
        /// is true.
        /// </summary>
        private string MVybStol()
        {
            string Result = "";
            WVybStol oVS = new WVybStol();
            _ = oVS.ShowDialog();
            if (oVS.lVyber == true)
            {
                Result = oVS.Title.ToString();
                Functions.gStol = Result;
                lVybStol = true;
            }
            else
            {
                Functions.gStol = "";
                lVybStol = false;
            }
            // Runs after both branches, so even a confirmed choice such as "A1" (two characters)
            // ends as no choice.
            if (Result.Length < 3)
            {
                lVybStol = false;
                Result = "";
                Functions.gStol = "";
            }
            return Result;
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null gives an empty string.
        /// </summary>
        private static string SqlText(string cText)
        {
            return cText == null ? "" : cText.Replace("'", "''");
        }

        /// <summary>
        /// Accepts a comma or dot decimal mark and returns the number in invariant form, e.g.
        /// "1,50" becomes "1.50". Empty or non-numeric text throws FormatException, so the
        /// statement being built is never run.
        /// </summary>
        private static string SqlNum(string cText)
        {
            decimal nVal = decimal.Parse((cText ?? "").Replace(",", ".").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture);
            return nVal.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region BUTTON //////////////////////////////////////////////////////////////////
        /// <summary>
        /// Parks the current sale on a chosen table. It does nothing for an empty grid or a
        /// cancelled table choice, and it saves only when UkazOS returns cUloz "A".
        /// </summary>
        private void PBUL_Click(object sender, RoutedEventArgs e)
        {
            if (B1.Items.Count == 0)
            {
                return;
            }
            UkazOS oUkaz = new UkazOS();

            string cNazStol = "";
            // cMeno is never filled, so MENO is always written empty.
            string cMeno = "", cStol;
            cStol = MVybStol();

            if (lVybStol == false)
            {
                return;
            }

            cNazStol = Functions.GetNazST(cStol);

            oUkaz.Title = cNazStol;
            _ = oUkaz.ShowDialog();
            Functions.gMessage = cNazStol;

            if (oUkaz.cUloz == "A" && B1.Items.Count > 0)
            {

                // The TlObjVST dialog appears only when the global setting is on, the checkbox is
                // ticked and TestTlTsk passes.
                if (Functions.gTlObj == "A" && CBTLOBJ.IsChecked == true)
                {
                    if (Functions.TestTlTsk() == true)
                    {
                        TlObjVST oTl = new TlObjVST();
                        _ = oTl.ShowDialog();
                    }
                }

                string cDatum = Functions.DTOCW(DateTime.Today);
                string cCas = Functions.Time();
                // The UPDATE has no WHERE, so every line of the sale gets the table code,
                // workstation, date and time before it is copied to the table.
                _ = Functions.oPG.MSQ("UPDATE PREDAJ" + Functions.gCPC + " SET STOL='"+ SqlText(cStol.Substring(0,3)) + "',GCPC='" + Functions.gCPC + "',DATUM='" + cDatum + "',CAS='" + cCas + "',MENO='" + SqlText(cMeno) + "'");
                Functions.PredajUlozNaStol(cNazStol, cMeno);
                // The sale is copied to the table first; only then is PREDAJ dropped and recreated
                // empty with StructOBJ, so later inserts find the table.
                _ =Functions.oPG.MSQ("DROP TABLE PREDAJ" + Functions.gCPC);
                Functions.oPG.ZalTab("PREDAJ" + Functions.gCPC, Functions.StructOBJ(), true);
                NacitajPredaj();
            }

            // Also runs when the dialog was cancelled, returning the button grid to categories and
            // clearing the entry fields.
            InitTSK();
            InitBC();
            return;
        }

        /// <summary>
        /// Moves one table's lines onto another: the lines are stamped with the target table, the
        /// source table and the time of the move, the source table is emptied and the floor plan
        /// shows both sums.
        /// </summary>
        private void PBPR_Click(object sender, RoutedEventArgs e)
        {
            // The first pick is the source table and the second the target.
            string cZ = MVybStol();
            if (lVybStol == false)
            {
                return;
            }
            string cNa = MVybStol();
            string cNazZ = Functions.GetNazST(cZ);
            // Stops when the second pick is cancelled, when both picks are the same table, or when
            // the source has no lines table.
            if (lVybStol == false || cNa == cZ || !Functions.oPG.IsTable(cNazZ))
            {
                return;
            }
            string cNazNa = Functions.GetNazST(cNa);
            if (!Functions.oPG.IsTable(cNazNa))
            {
                // A target with no lines yet gets a new table with the same structure as the
                // source.
                Functions.oPG.ZalTab(cNazNa, Functions.StructPredaj(), true);
            }
            // Column list of every StructPredaj row except the first. The same list is used on
            // both sides of INSERT … SELECT, so the columns pair up in order.
            string cFields = string.Join(",", Functions.StructPredaj().AsEnumerable().Skip(1).Select(r => r["NAZOV"]));
            // Stamps the source lines before they are copied, so the copies carry the source code
            // (PSTOL), the move time and the target code.
            _ = Functions.oPG.MSQ("UPDATE " + cNazZ + " SET PSTOL=@p0, CPRESUN=@p1, STOL=@p2", cZ.Substring(0, 3), Functions.Time(), cNa.Substring(0, 3));
            _ = Functions.oPG.MSQ("INSERT INTO " + cNazNa + " (" + cFields + ") SELECT " + cFields + " FROM " + cNazZ);
            // The source is emptied only after the copy has been made.
            Functions.VymazStol(cZ);
            Functions.SumaNaStol(cNazNa);
        }

        /// <summary>
        /// The bill of a table: its lines grouped into PUCET, paid in UkazUcet. UkazUcet stores a
        /// paid bill but leaves the table's lines, so a paid table is emptied here.
        /// </summary>
        private void PBUC_Click(object sender, RoutedEventArgs e)
        {
            string cStol = MVybStol();
            if (lVybStol == false)
            {
                return;
            }
            string cNazStol = Functions.GetNazST(cStol);
            if (!Functions.oPG.IsTable(cNazStol))
            {
                _ = System.Windows.MessageBox.Show("Na stole nie su ziadne polozky.");
                return;
            }
            // The result of PripravUcet is not used; the call builds the bill for the dialog.
            _ = Functions.PripravUcet(cNazStol);
            Functions.gStol = cStol;
            // gMessage is cleared for a table bill, while PBPP sets it to "PP" for a sale without
            // tables.
            Functions.gMessage = "";
            UkazUcet oUc = new UkazUcet();
            oUc.Title = cStol;
            _ = oUc.ShowDialog();
            // The table is emptied only when the payment succeeded and its lines table still
            // exists.
            if (Functions.gSaleOK && Functions.oPG.IsTable(cNazStol))
            {
                Functions.VymazStol(cStol);
            }
            InitTSK();
            InitBC();
        }

        /// <summary>
        /// With tables, the informative bill of a table. Without tables, the only way to bill: the
        /// sale is copied onto the pseudo-table PP&lt;gnKlient&gt; as PBUL parks it, and paid in UkazUcet;
        /// the sale stays in PREDAJ until the bill is paid, and the lines this press logged in
        /// ZOBJ&lt;gRok&gt; are taken out again when it is not.
        /// </summary>
        private void PBPP_Click(object sender, RoutedEventArgs e)
        {
            // gNaStol "A" means the sale works with tables.
            if (Functions.gNaStol == "A")
            {
                string cStol = MVybStol();
                // The informative bill is shown only for a chosen table that has a lines table.
                if (lVybStol == true && Functions.oPG.IsTable(Functions.GetNazST(cStol)))
                {
                    _ = Functions.PripravUcet(Functions.GetNazST(cStol));
                    Functions.InfoUcet25();
                }
            }
            else if (B1.Items.Count > 0)
            {
                // Pseudo-table code from the client number, e.g. gnKlient 7 gives "PP7".
                string cPP = "PP" + Functions.gnKlient.ToString().Trim();
                string cNazStol = Functions.GetNazST(cPP);
                string cCas = Functions.Time();
                // The time is kept in cCas so that, if the bill is not paid, the ZOBJ lines logged
                // under this exact stamp can be found again.
                _ = Functions.oPG.MSQ("UPDATE PREDAJ" + Functions.gCPC + " SET STOL=@p0,GCPC=@p1,DATUM=@p2,CAS=@p3,MENO=''", cPP, Functions.gCPC, DateTime.Today, cCas);
                Functions.PredajUlozNaStol(cNazStol, "");
                _ = Functions.PripravUcet(cNazStol);
                Functions.gStol = cPP;
                Functions.gMessage = "PP";
                UkazUcet oUc = new UkazUcet();
                oUc.Title = cPP;
                _ = oUc.ShowDialog();
                // The pseudo-table is dropped whether or not the bill was paid; the sale itself is
                // still in PREDAJ.
                _ = Functions.oPG.MSQ("DROP TABLE " + cNazStol);
                if (Functions.gSaleOK)
                {
                    // A paid sale empties PREDAJ by dropping and recreating it.
                    _ = Functions.oPG.MSQ("DROP TABLE PREDAJ" + Functions.gCPC);
                    Functions.oPG.ZalTab("PREDAJ" + Functions.gCPC, Functions.StructOBJ(), true);
                }
                else
                {
                    // An unpaid bill removes the lines logged for this pseudo-table, date and
                    // time, so the sale can be billed again without duplicates.
                    _ = Functions.oPG.MSQ("DELETE FROM ZOBJ" + Functions.gRok + " WHERE STOL=@p0 AND DATUM=@p1 AND CAS=@p2", cPP, DateTime.Today, cCas);
                }
                NacitajPredaj();
            }
            InitTSK();
            InitBC();
        }


        // TABULKA SA VYTVARA NA ZACIATKU PREDAJE
        private void InitPredaj()
        { 
            // Both tables are created only when missing; existing rows are kept, so a sale left
            // from an earlier run shows again.
            if (Functions.oPG.IsTable("PREDAJ" + Functions.gCPC) == false)
                Functions.oPG.ZalTab("PREDAJ" + Functions.gCPC, Functions.StructOBJ(), true);

            if (Functions.oPG.IsTable("ZOBJ" + Functions.gRok) == false)
                Functions.oPG.ZalTab("ZOBJ" + Functions.gRok, Functions.StructPredaj(), true);
        }

        // LOAD DATA GRID
        private void NacitajPredaj()
        {
            DataTable dTp;
            // JEDCEN is the line total MNOZ*PREDAJ, computed in the query and not stored.
            dTp = Functions.oPG.MSD("SELECT ID,TOSK,KOD,NAZOV,MNOZ, (MNOZ*PREDAJ) AS JEDCEN,PREDAJ,DAKO,MJ FROM PREDAJ" +
                Functions.gCPC + " ORDER BY ID");
            B1.ItemsSource = dTp.DefaultView;

            Functions.SetHeader(B1, 30);
            Functions.SetSelector(B1, true);

            // Headers are set by position and follow this SELECT: index 5 is the line total, 6 the
            // unit price and 8 MJ, which PBADVR fills from VRO.
            B1.Columns[0].Header = " Id";
            B1.Columns[0].Width = 30;

            B1.Columns[1].Header = " Tsk";
            B1.Columns[1].Width = 45;

            B1.Columns[2].Header = " Kod";
            B1.Columns[2].Width = 45;

            B1.Columns[3].Header = " Nazov";
            B1.Columns[3].Width = 230;

            B1.Columns[4].Header = " Mnoz";
            B1.Columns[4].Width = 90;

            B1.Columns[5].Header = " Cena";
            B1.Columns[5].Width = 90;

            B1.Columns[6].Header = " Jedn.cen";
            B1.Columns[6].Width = 70;

            B1.Columns[7].Header = " DaKo";
            B1.Columns[7].Width = 60;

            B1.Columns[8].Header = " VRO";
            B1.Columns[8].Width = 30;

            // The total is recomputed on every reload, and SpocitajO also returns focus to the
            // barcode box.
            SpocitajO();
            Functions.DoEvents();
            return;
        }

        private void SpocitajO()
        {
            DataTable l;
            decimal nPX;

            // SUM over an empty table gives NULL, Convert.ToDecimal of DBNull throws, and the
            // catch turns that into 0.
            l = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM PREDAJ" + Functions.gCPC);
            nPX = 0;
            try
            {
                nPX = Convert.ToDecimal(l.Rows[0][0]);
            }
            catch { nPX = 0; }

            // Two decimals in the current culture, e.g. 3.6 shows as 3.60 or 3,60.
            SUMA.Content = nPX.ToString("F2");
            InitBC();
            return;
        }

        /// <summary>
        /// Writes grid edits made with BXSave back to the database by rebuilding PREDAJ from the
        /// grid's rows in grid order.
        /// </summary>
        private void UlozPredaj()
        {
            string cSql;
            DataTable dTp = ((DataView)B1.ItemsSource).ToTable();
            int nRiadok = B1.SelectedIndex;
            // An empty grid returns at once and leaves the table as it is.
            if (dTp.Rows.Count == 0)
            {
                return;
            }
            // Drop and recreate give an empty table, so the loop below writes each grid row
            // exactly once.
            _ = Functions.oPG.MSQ("DROP TABLE PREDAJ" + Functions.gCPC);
            Functions.oPG.ZalTab("PREDAJ" + Functions.gCPC, Functions.StructOBJ(), true);
            cSql = "";
            foreach (DataRow dR in dTp.Rows)
            {
                cSql = "INSERT INTO PREDAJ" + Functions.gCPC + " (TOSK,KOD,NAZOV,MNOZ,PREDAJ,DAKO,MJ) VALUES ('" + SqlText(dR["TOSK"].ToString().Trim()) + "','" + SqlText(dR["KOD"].ToString().Trim()) + "','" + SqlText(dR["NAZOV"].ToString().Trim()) + "'," + SqlNum(dR["MNOZ"].ToString()) + "," + SqlNum(dR["PREDAJ"].ToString()) + "," + SqlNum(dR["DAKO"].ToString()) + ",'" + SqlText(dR["MJ"].ToString().Trim()) + "')";
                _ = Functions.oPG.MSQ(cSql);
            }
            // The rebuilt table numbers its lines afresh: the grid takes the new IDs, and the
            // same line (same place, rows keep their order) is selected again.
            NacitajPredaj();
            B1.SelectedIndex = nRiadok;
        }

        /// <summary>
        /// Adds one line from the hidden entry fields; xVrat "A" adds it with negative quantity,
        /// e.g. quantity "2" becomes -2.
        /// </summary>
        private void PBADVR(string xVrat)
        {

            InitBC();

            // Needs a category, code, name and price, plus a positive quantity, so the fields from
            // the item buttons only pass after a category was picked.
            if (NAZOV.Text.Trim().Length <= 0 || TOSK.Text.Trim().Length <= 0 || KOD.Text.Trim().Length <= 0
                || PREDAJ.Text.Trim().Length <= 0 ||  Convert.ToDecimal(MNOZ.Text) <= 0)
            {
                System.Windows.MessageBox.Show("Nie je vybrana polozka alebo nie je zadane mnozstvo.");
                return;
            }
            string cNazov = NAZOV.Text.Trim(), cSql;
            string cMnoz = "", cDako = "";
            // A comma decimal mark becomes a dot before the sign is added, so SqlNum gets, e.g.,
            // "-1.5".
            cMnoz = MNOZ.Text.Replace(",", ".");

            if (xVrat == "A")
            {
                cMnoz = "-" + cMnoz;
            }

            cDako = DAKO.Text.Replace(",", ".");

            // A percent sign is removed from DAKO, and the unit column MJ takes VRO.
            cSql = "INSERT INTO PREDAJ" + Functions.gCPC + " (TOSK,KOD,NAZOV,MNOZ,PREDAJ,DAKO,MJ) VALUES ('" + SqlText(TOSK.Text.Trim()) + "','" + SqlText(KOD.Text.Trim()) + "','" + SqlText(cNazov) + "'," + SqlNum(cMnoz) + "," + SqlNum(PREDAJ.Text) + "," + SqlNum(cDako.Replace("%", "")) + ",'" + SqlText(VRO.Text.Trim()) + "')";
            _ = Functions.oPG.MSQ(cSql);
            // The fields are cleared and the quantity set to "0", so a repeat call fails the guard
            // until a new item is picked.
            KOD.Text = "";
            NAZOV.Text = "";
            PREDAJ.Text = "";
            DAKO.Text = "";
            MNOZ.Text = "0";
            VRO.Text = "";
            Functions.DoEvents();
            NacitajPredaj();
            // With lines ordered by ID, the last row is taken as the one just added.
            B1.SelectedItem = B1.Items[B1.Items.Count - 1];
            Functions.DoEvents();
        }
        /// <summary>
        /// FindTovBC returns its choice in gMessage as "TOSK;KOD;NAZOV;PREDAJ;DAKO". Text of ten
        /// characters or fewer counts as no choice, and a chosen item is added with quantity 1.
        /// </summary>
        private void PBHL_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "";
            FindTovBC oWnd = new FindTovBC();
            _ = oWnd.ShowDialog();
            if (Functions.gMessage.Length > 10)
            {
                string[] aData = Functions.gMessage.Split(';');
                TOSK.Text = aData[0].Trim();
                KOD.Text = aData[1].Trim();
                NAZOV.Text = aData[2].Trim();
                MNOZ.Text = "1";
                PREDAJ.Text = aData[3].Trim();
                DAKO.Text = aData[4].Trim();
                PBADVR("");
            }
        }

        /// <summary>
        /// Formats generated columns by type: dates as day/month/year, integers with no decimals,
        /// and double and decimal columns right-aligned with three decimals in a 70-wide column.
        /// </summary>
        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn dG = new DataGridTextColumn();
            if (e.PropertyType == typeof(DateTime))
            {
                dG = (DataGridTextColumn)e.Column;
                if (dG != null)
                {
                    dG.Binding.StringFormat = "{0:dd/MM/yyyy}";
                }
            }
            if (e.PropertyType == typeof(int))
            {
                dG = (DataGridTextColumn)e.Column;
                if (dG != null)
                {
                    dG.Binding.StringFormat = "F0";
                }
            }
            if (e.PropertyType == typeof(double))
            {
                dG = (DataGridTextColumn)e.Column;
                if (dG != null)
                {
                    dG.Binding.StringFormat = "{0,10:F3}";
                    dG.HeaderStyle = Functions.SetHeader2Center();
                    dG.Width = 70;
                }
            }
            if (e.PropertyType == typeof(decimal))
            {
                dG = (DataGridTextColumn)e.Column;
                if (dG != null)
                {
                    dG.Binding.StringFormat = "{0,10:F3}";
                    dG.HeaderStyle = Functions.SetHeader2Center();
                    dG.Width = 70;
                }
            }
        }

        /// <summary>
        /// The on-screen keyboard returns its text through gMessage into SEP, and gMessage is
        /// cleared again afterwards.
        /// </summary>
        private void PBVK(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "";
            new VKB().ShowDialog();
            SEP.Text = Functions.gMessage;
            Functions.gMessage = "";
        }

        /// <summary>
        /// Selects the last line and passes its category with the SEP text to PBSEPF, then reloads
        /// the sale.
        /// </summary>
        private void PBSEP(object sender, RoutedEventArgs e)
        {
            if (B1.Items.Count == 0)
            {
                return;
            }
            B1.SelectedIndex = B1.Items.Count - 1;
            string cTOSK = Functions.BXSW(B1, "TOSK");
            Functions.PBSEPF(SEP.Text.Trim(), cTOSK);
            SEP.Text = "";
            NacitajPredaj();
        }

        /// <summary>
        /// Clears the barcode box and gives it focus, so the next scan lands there; most actions
        /// end with this call.
        /// </summary>
        private void InitBC()
        {
            BARCODE.Text = "";
            BARCODE.Focus();
            Functions.DoEvents();
        }

        private void PBPLUS_Click(object sender, RoutedEventArgs e)
        {
            string cID = Functions.BXSW(B1, "ID");
            if (cID == string.Empty)                                // ak nie je vybrana polozka
            {
                return;
            }
            // Lines with code "00" are not counted up.
            if (Functions.BXSW(B1, "KOD").Trim() == "00")
            {
                return;
            }
            // The dot is turned into a comma before Convert.ToDecimal, which uses the current
            // culture; under a comma culture "2.5" reads as 2.5.
            decimal nMnoz = Convert.ToDecimal(Functions.BXSW(B1, "MNOZ").Replace(".",","));
            decimal nPred = Convert.ToDecimal(Functions.BXSW(B1, "PREDAJ").Replace(".", ","));
            decimal nJedCen = 0;
            nMnoz = nMnoz + 1;

            // Example: quantity 2 becomes 3 at price 1.20, giving a line total of 3.60 written
            // into JEDCEN.
            nJedCen = nMnoz * nPred;
            Functions.BXSave(B1, "MNOZ", nMnoz.ToString());
            Functions.BXSave(B1, "JEDCEN", nJedCen.ToString());
            // UlozPredaj rebuilds PREDAJ from the edited grid and reloads it, so the IDs change
            // but the same row stays selected.
            UlozPredaj();
            SpocitajO();
        }
        private void PBMINUS_Click(object sender, RoutedEventArgs e)
        {
            string cID = Functions.BXSW(B1, "ID");
            if (cID == string.Empty)                                // ak nie je vybrana polozka
            {
                return;
            }
            decimal nMnoz = Convert.ToDecimal(Functions.BXSW(B1, "MNOZ").Replace(".", ","));
            decimal nPred = Convert.ToDecimal(Functions.BXSW(B1, "PREDAJ").Replace(".", ","));
            decimal nJedCen = 0;
            // A quantity of 1 or less, including negative return lines, is not lowered; such a
            // line is removed with PBDEL.
            if (nMnoz <= 1)
            {
                return;
            }
            nMnoz = nMnoz - 1;

            nJedCen = nMnoz * nPred;
            Functions.BXSave(B1, "MNOZ", nMnoz.ToString());
            Functions.BXSave(B1, "JEDCEN", nJedCen.ToString());
            UlozPredaj();
            SpocitajO();
        }

        private void PBDEL_Click(object sender, RoutedEventArgs e)
        {


            string cID = Functions.BXSW(B1, "ID");
            if (cID == string.Empty)                                // ak nie je vybrana polozka
            {
                return;
            }
            string cNazov = Functions.BXSW(B1, "NAZOV");
            MsgBoxYesNo oMsg = new MsgBoxYesNo("Skutočne chcete vymazať " + cNazov);
            _ = oMsg.ShowDialog();
            if (oMsg.DialogResult == true)
            {
                // The grid ID goes through SqlNum, so only a numeric ID reaches the statement.
                _ = Functions.oPG.MSQ("DELETE FROM PREDAJ" + Functions.gCPC + " WHERE ID=" + SqlNum(cID));
                NacitajPredaj();
                SpocitajO();
            }
        }
        /// <summary>PRIDA RUCNE ZADANE MNOZSTVO, KTOREE SI KUPUJE ZAKAZNIK</summary>
        private void PBMNO_Click(object sender, RoutedEventArgs e)
        {
            string cID = Functions.BXSW(B1, "ID");
            if (cID == string.Empty)                                // ak nie je vybrana polozka
            {
                return;
            }
            Functions.gMessage = "";
            WNumKl1 oKl1 = new WNumKl1();
            _ = oKl1.ShowDialog();
            // An empty gMessage means the keypad was closed without a value.
            if (Functions.gMessage == string.Empty)
            {
                return;
            }
            // The typed value is stored as is, then read back to compute the line total.
            Functions.BXSave(B1, "MNOZ", Functions.gMessage);
            decimal nMnoz = Convert.ToDecimal(Functions.BXSW(B1, "MNOZ").Replace(".", ","));
            decimal nPred = Convert.ToDecimal(Functions.BXSW(B1, "PREDAJ").Replace(".", ","));
            decimal nJedCen = nMnoz * nPred;
            Functions.BXSave(B1, "JEDCEN", nJedCen.ToString());
            UlozPredaj();
            SpocitajO();
        }

        /// <summary>NACITA A VYHODNOTI CIAROVY KOD</summary>
        private void BARCODE_KeyDown(object sender, KeyEventArgs e)
        {
            // A scan is handled only when it ends with Enter.
            if (e.Key != Key.Return)
            {
                return;
            }
            string cTxt = BARCODE.Text.Trim();
            if (cTxt.Length <= 0)
            {
                return;
            }
            DataTable dTc;
            // The barcode is looked up in TOVAR.POZ1.
            dTc = Functions.oPG.MSD("SELECT TOSK,KOD,NAZOV,PREDAJ,DAKO FROM TOVAR WHERE POZ1='" + SqlText(cTxt) + "'");

            // A code matching several items is refused, and no item is guessed.
            if (dTc.Rows.Count > 1)
            {
                _ = System.Windows.MessageBox.Show("Tento ciarovy kod je priradeny viac ako jednej poozke.");
                InitBC();
                return;
            }
            // Exactly one match fills the entry fields and adds the item with quantity 1.
            if (dTc.Rows.Count == 1)
            {
                TOSK.Text = dTc.Rows[0]["TOSK"].ToString().Trim();
                KOD.Text = dTc.Rows[0]["KOD"].ToString().Trim();
                NAZOV.Text = dTc.Rows[0]["NAZOV"].ToString().Trim();
                PREDAJ.Text = dTc.Rows[0]["PREDAJ"].ToString().Trim();
                MNOZ.Text = "1";
                DAKO.Text = dTc.Rows[0]["DAKO"].ToString().Trim();
                PBADVR("");
            }
            else
            {
                _ = System.Windows.MessageBox.Show("Ciarovy kod nenajdeny.");
                BARCODE.Text = "";
            }

        }
        #endregion

        #region TSK - TOVAR ///////////////////////////////////////////////////////////////
        /// <summary>
        /// Hover colours for the category and item buttons: black text while the pointer is over
        /// the button, white after.
        /// </summary>
        private void PBVYB_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button but = (Button)sender;
            but.Foreground = System.Windows.Media.Brushes.Black;
        }

        private void PBVYB_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button but = (Button)sender;
            but.Foreground = System.Windows.Media.Brushes.White;
        }
        /// <summary>
        /// Reads an item back from its button. The tooltip built in InitTov is code, two spaces,
        /// price, two spaces, two-digit VAT, e.g. "05  1.20  20" gives KOD "05", PREDAJ "  1.20  "
        /// (trimmed by SqlNum) and DAKO "20". TOSK is left as set by TSK_Click.
        /// </summary>
        private void PBVYB_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Button but = (Button)sender;
            string cKD = but.ToolTip.ToString();
            TextBlock OButt = (TextBlock)but.Content;
            string cNZ = OButt.Text.ToString();

            NAZOV.Text = cNZ;
            MNOZ.Text = "1";
            KOD.Text = cKD.Substring(0, 2);
            PREDAJ.Text = cKD.Substring(2, cKD.Length - 4);
            DAKO.Text = Functions.Right(cKD, 2);
            PBADVR("");
            InitBC();
            return;
        }
        private void PBVYB_MouseUP(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }
        // PBNAV
        private void PBNAV_Click(object sender, RoutedEventArgs e)
        {
            InitTSK();
            InitBC();
        }
        #endregion

        #region PBNA /////////////////////////////////////////////////////////////////////
        private void PBBC_Click(object sender, RoutedEventArgs e)
        {
            InitBC();
        }

        private void PBNA_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void PBST_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Only for a non-empty sale; the DPHRozvoz dialog gets STOL "PP", and the sale is reloaded
        /// afterwards because the dialog may change it.
        /// </summary>
        private void PBRS_Click(object sender, RoutedEventArgs e)
        {
            if (B1.Items.Count == 0)
            {
                return;
            }
            DPHRozvoz oRs = new DPHRozvoz();
            oRs.STOL.Text = "PP";
            _ = oRs.ShowDialog();
            NacitajPredaj();
        }
        #endregion

        #region APLIKACIA ////////////////////////////////////////////////////////////////

        public PredajFP()
        {
            InitializeComponent();
            // An ini size of 0 or missing keeps the size from the layout; values are read with the
            // current culture, as Window_Closing writes them.
            decimal nHeight = Convert.ToDecimal(Functions.oIni.GetString("PREDAJ", "HEIGHT", "0"));
            decimal nWidth = Convert.ToDecimal(Functions.oIni.GetString("PREDAJ", "WIDTH", "0"));

            if (nHeight > 0)
            {
                Height = (double)nHeight;
            }

            if (nWidth > 0)
            {
                Width = (double)nWidth;
            }
            nwWidth = Width;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Cleared here, so only size changes after loading lead to the save question.
            lSizeChange = false;
            // The entry fields stay hidden; they only carry the picked item between handlers and
            // PBADVR.
            TOSK.Visibility = Visibility.Hidden;
            KOD.Visibility = Visibility.Hidden;
            NAZOV.Visibility = Visibility.Hidden;
            MNOZ.Visibility = Visibility.Hidden;
            PREDAJ.Visibility = Visibility.Hidden;
            DAKO.Visibility = Visibility.Hidden;
            VRO.Visibility = Visibility.Hidden;
            PBZLA.IsEnabled = false;
            PBZLA.Visibility = Visibility.Hidden;



            Functions.Init_PG();
            // In table mode the floor plan is refreshed first; without tables the table controls
            // are hidden and PBPP becomes the bill button.
            if (Functions.gNaStol == "A")
            {
                RefreshStolov RS = new RefreshStolov();
                _ = RS.ShowDialog();
            }
            else
            {
                PBUL.IsEnabled = false;
                PBUL.Visibility = Visibility.Hidden;
                PBPR.IsEnabled = false;
                PBPR.Visibility = Visibility.Hidden;
                PBUC.IsEnabled = false;
                PBUC.Visibility = Visibility.Hidden;
                CBDP.IsEnabled = false;
                CBDP.Visibility = Visibility.Hidden;
                PBPP.Content = "Ú č e t";
            }

            if (Functions.gTlObj == "A")
            {
                CBTLOBJ.IsChecked = true;
                Functions.gListTl = Functions.InitTLOBJ();
            }
            // The tables must exist before NacitajPredaj selects from PREDAJ.
            InitPredaj();

            NacitajPredaj();

            o16To9 = Functions.oIni.GetString("PREDAJ", "R16To9", "");

            oSw = new ScrollViewer();
            VYBER = new StackPanel();

            oSwTsk = new ScrollViewer();
            TSKV = new StackPanel();
            // With "A" the button panel is not placed in the window; otherwise it sits in a scroll
            // viewer inside TSKTOV.
            if (o16To9 == "A")
            {
                VYBER.Name = "VYBER";
                VYBER.Margin = new Thickness(2, 2, 2, 2);
            }
            else
            {
                VYBER.Name = "VYBER";
                VYBER.Margin = new Thickness(2, 2, 2, 2);
                oSw.Content = VYBER;
                TSKTOV.Children.Add(oSw);
            }

            InitTSK();
            InitBC();
            return;
        }
        /// <summary>
        /// Fills VYBER with one button per named category, nCol buttons per row, then resets the
        /// entry fields.
        /// </summary>
        private void InitTSK()
        {
            DataTable dDt;
            Button but;
            int c = 0;
            // Row height and button width come from the ini file, with defaults 70 and 117.
            int nHP = Convert.ToInt32(Functions.oIni.GetString("PREDAJ", "SPHEIGHT", "70"));
            StackPanel oSP = new StackPanel();
            oSP.Orientation = Orientation.Horizontal;
            oSP.Height = nHP;
            decimal nTscWidth = Convert.ToDecimal(Functions.oIni.GetString("PREDAJ", "PBWIDTH", "117"));
            but = new Button();
            TextBlock textBlock;

            // Example: nwWidth 1024 and width 117 give (1024 − 550) / 117 = 4.05, so 4 per row. At
            // 0 or less, c never equals nCol, so all buttons fall into one row.
            int nCol = (int)((nwWidth - 550) / (double)nTscWidth);

            if (o16To9!="A")
            {
                VYBER.Children.Clear();
                
                dDt = Functions.oPG.MSD("select * from TSK order by kod");
                foreach (DataRow dR in dDt.Rows)
                {
                    // Categories with an empty name are skipped and do not count toward the row.
                    if (dR["nazov"].ToString().Trim() != string.Empty)
                    {
                        c = c + 1;

                        but = new Button();
                        but.Width = (double)nTscWidth;
                        but.Background = System.Windows.Media.Brushes.Blue;
                        but.Foreground = System.Windows.Media.Brushes.White;
                        but.BorderThickness = new Thickness(2);
                        but.BorderBrush = System.Windows.Media.Brushes.White;

                        textBlock = new TextBlock();
                        textBlock.TextWrapping = TextWrapping.Wrap;
                        textBlock.TextAlignment = TextAlignment.Center;
                        textBlock.Width = (double)(nTscWidth - 4);
                        textBlock.FontSize = 16;
                        textBlock.FontWeight = FontWeights.SemiBold;
                        textBlock.Text = dR["nazov"].ToString().Trim();

                        but.Content = textBlock;

                        // The tooltip holds the category code that TSK_Click reads.
                        but.ToolTip = dR["kod"].ToString().Trim();
                        but.MouseEnter += new System.Windows.Input.MouseEventHandler(PBVYB_MouseEnter);
                        but.MouseLeave += new System.Windows.Input.MouseEventHandler(PBVYB_MouseLeave);

                        but.Click += new RoutedEventHandler(TSK_Click);
                        oSP.Children.Add(but);

                        if (c == nCol)
                        {
                            VYBER.Children.Add(oSP);
                            c = 0;
                            oSP = new StackPanel();
                            oSP.Orientation = Orientation.Horizontal;
                            oSP.Height = nHP;
                        }
                    }
                }
                // Adds the last row when it holds fewer than nCol buttons.
                if (oSP.Children.Count > 0)
                {
                    VYBER.Children.Add(oSP);
                }

            }
            TOSK.Text = "";
            NAZOV.Text = "";
            MNOZ.Text = "0";
            KOD.Text = "";
            PREDAJ.Text = "";
            DAKO.Text = "";
            InitBC();
            return;
        }
        /// <summary>
        /// Sets the category, clears the rest of the entry fields and replaces the category buttons
        /// with that category's items.
        /// </summary>
        private void TSK_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            string cTs = button.ToolTip.ToString().Trim();
            TOSK.Text = cTs;
            NAZOV.Text = "";
            MNOZ.Text = "0";
            KOD.Text = "";
            PREDAJ.Text = "";
            DAKO.Text = "";
            InitTov(cTs.Trim());
            return;
        }
        private void InitTov(string cTsk)
        {
            Button but;
            TextBlock textBlock;
            DataTable dDt;
            int c = 0;
            // Items of the category in ID order; rows with an empty name or a price of 0 or less
            // get no button below.
            dDt = Functions.oPG.MSD("SELECT KOD,NAZOV,PREDAJ,DAKO FROM TOVAR WHERE TOSK='" + SqlText(cTsk) + "' ORDER BY ID");
            StackPanel oSP = new StackPanel();
            int nHP = Convert.ToInt32(Functions.oIni.GetString("PREDAJ", "SPHEIGHT", "70"));
            decimal nTscWidth = Convert.ToDecimal(Functions.oIni.GetString("PREDAJ", "PBWIDTH", "117"));

            int nCol = (int)((nwWidth - 550) / (double)nTscWidth);
            oSP.Orientation = Orientation.Horizontal;
            oSP.Height = nHP;
            VYBER.Children.Clear();
            foreach (DataRow dR in dDt.Rows)
            {
                if (dR["nazov"].ToString().Trim() != string.Empty && Convert.ToDecimal(dR["PREDAJ"]) > 0)
                {
                    c = c + 1;
                    but = new Button();
                    but.Width = (double)nTscWidth;
                    but.Background = System.Windows.Media.Brushes.Blue;
                    but.Foreground = System.Windows.Media.Brushes.White;
                    but.BorderThickness = new Thickness(2);
                    but.BorderBrush = System.Windows.Media.Brushes.White;

                    textBlock = new TextBlock();
                    textBlock.TextWrapping = TextWrapping.Wrap;
                    textBlock.TextAlignment = TextAlignment.Center;
                    textBlock.Width = (double)(nTscWidth - 4);
                    textBlock.FontSize = 16;
                    textBlock.FontWeight = FontWeights.SemiBold;
                    textBlock.Text = dR["nazov"].ToString().Trim();

                    but.Content = textBlock;

                    // This layout is parsed back by PBVYB_MouseDown by position, so the code must
                    // stay two characters and the VAT two digits.
                    but.ToolTip = dR["kod"].ToString().Trim() + "  " + Convert.ToDecimal(dR["predaj"]).ToString("F2") + "  " + GetDPH(Convert.ToDecimal(dR["DAKO"]));
                    // PreviewMouseDown is used because a Button handles the plain mouse-down
                    // itself, so a MouseDown handler would not be called.
                    but.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(PBVYB_MouseDown);
                    but.MouseEnter += new System.Windows.Input.MouseEventHandler(PBVYB_MouseEnter);
                    but.MouseLeave += new System.Windows.Input.MouseEventHandler(PBVYB_MouseLeave);
                    oSP.Children.Add(but);

                    if (c == nCol)
                    {

                        VYBER.Children.Add(oSP);
                        c = 0;
                        oSP = new StackPanel();
                        oSP.Orientation = Orientation.Horizontal;
                        oSP.Height = nHP;
                    }
                }
            }
            if (oSP.Children.Count > 0)
            {
                VYBER.Children.Add(oSP);
            }
            return;
        }

        /// <summary>
        /// Turns DAKO into a two-digit VAT rate from either form. A factor between 0 and 2 becomes
        /// a percentage, e.g. 1.20 × 100 − 100 = 20; any other value is rounded to an integer, e.g.
        /// 20 stays 20.
        /// </summary>
        private string GetDPH(decimal nDaKo)
        {
            int nVal = 0;
            string cDph = "";
            if (nDaKo > 0 && nDaKo < 2)
            {
                nVal = (int)((nDaKo * 100) - 100);
                cDph = Functions.StrZero(nVal, 2);
            }
            else
            {
                int i = Convert.ToInt16(nDaKo);
                cDph = Functions.StrZero(i, 2);
            }
            return cDph;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
        }
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            lSizeChange = true;
        }

        #endregion

        /// <summary>
        /// Asks to keep the size only after a resize; the answer "Ano" writes Height and Width with
        /// the current culture for the constructor to read back.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (lSizeChange == true)
            {
                if (Functions.TextBoxAN("", "Ulozit zmenu velkosti okna ? ") == "Ano")
                {
                    Functions.oIni.WriteString("PREDAJ", "HEIGHT", Height.ToString());
                    Functions.oIni.WriteString("PREDAJ", "WIDTH", Width.ToString());
                }
            }
        }
    }
}
