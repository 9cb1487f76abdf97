/*
 * Builds the daily closing for one business day, which runs from 06:00 on the chosen date to 06:00
 * the next day. SelectData copies that day's bills from the yearly UCTY table into the scratch
 * table SUCTY and stores each bill's recomputed item total and its difference from the stored sum.
 * PBOK_Click lets the user review and apply those differences, then calls SumData, which reads
 * SUCTY to total by payment type. SelectData must therefore run before SumData. The NDD marker
 * changes how voided amounts are counted, and PBTl_Click prints the totals now shown on screen.
 */
using System;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Xml.XPath;

namespace RestV25PG
{
    public partial class DennaUz : Window
    {
        public DennaUz()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DAT.SelectedDate = DateTime.Today;
            NDD.Content = " ";
            // The controls LOSUC and POSUC stay visible only when gOsobUCty is "A".
            if (Functions.gOsobUCty != "A")
            {
                LOSUC.IsEnabled = false; LOSUC.Visibility = Visibility.Hidden;
                POSUC.IsEnabled = false; POSUC.Visibility = Visibility.Hidden;
            }

            // A connection is created only when none exists yet, so an open shared connection is
            // reused.
            if (Functions.oPG == null) { Functions.oPG = new PgSQLSW.PGConnection(); Functions.oPG.PgConnect(); }

        }
        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            // Returns without any message if no date is chosen or if the UCTY or ZOPR table for
            // gRok is missing.
            if (DAT.SelectedDate == null || !Functions.oPG.IsTable("UCTY"+Functions.gRok) || !Functions.oPG.IsTable("ZOPR"+Functions.gRok)) { return; }
            SelectData();
            // Only bills whose stored sum differs from their recomputed item total are listed.
            DataTable Dt = Functions.oPG.MSD("SELECT * FROM SUCTY WHERE ROZDIEL<>0 ORDER BY ID");
            string sqlstr = "";
            if (Dt.Rows.Count > 0)
            {
                WShowData wData = new WShowData(Dt);
                wData.ShowDialog();
                // Only the answer "Ano" applies the change. The update copies SUMAX into SUMA in
                // the scratch table SUCTY only, so the UCTY bills stay as they were and only the
                // totals in SumData change.
                if (Functions.TextBoxAN("", "Opravit sumu v zozname uctov?") == "Ano")
                {
                    foreach (DataRow row in Dt.Rows)
                    {
                        // The decimal is written in the current culture, so a comma decimal
                        // separator is turned into a point for the SQL literal: 12,50 becomes
                        // 12.50.
                        sqlstr = "UPDATE SUCTY SET SUMA=" + row["SUMAX"].ToString().Replace(",", ".") +
                                 " WHERE ID=" + row["ID"].ToString().Trim();
                        Functions.oPG.MSQ(sqlstr);
                    }
                }
            }
            SumData();
        }

        private void SelectData()
        {
            DateTime DET = DAT.SelectedDate.Value;
            DateTime DAT1 = DET.AddDays(1D);
            string DET1 = Functions.DTOCW(DET);
            string DAT11 = Functions.DTOCW(DAT1);
            // A business day runs from 06:00 on the chosen date to 06:00 the next day, so bills
            // after midnight count toward the day before. A bill at exactly 06:00:00 starts the
            // new day.
            string WHERE = " ( DATUM='" + DET1 + "' AND CAS>='06:00:00' ) OR ( DATUM='" + DAT11 + "' AND CAS<'06:00:00' ) ";
            // SUMA is selected three times so that SUMAX and ROZDIEL get the same column type and
            // start with the stored sum; the loop below overwrites both.
            string FIELDS = "ID,SUMA,SUMA AS SUMAX,SUMA AS ROZDIEL,SPUHR,POZ,IDTRANSAC,FISDOK";
            // SELECT INTO creates the table, so any SUCTY left from an earlier run is dropped
            // first.
            if (Functions.oPG.IsTable("SUCTY")) { Functions.oPG.MSQ("DROP TABLE SUCTY"); }
            string SQLSTR = "SELECT " + FIELDS + " INTO SUCTY FROM UCTY" + Functions.gRok + " WHERE " + WHERE;
            Functions.oPG.MSQ(SQLSTR);
            DataTable ODt = Functions.oPG.MSD("SELECT * FROM SUCTY");
            string ITRAN = "";
            string IDOKL = "";
            DataTable Dt;
            decimal SUMA = 0;
            decimal ROZDIEL = 0;
            PB1.Maximum = ODt.Rows.Count;
            PB1.Value = 0;
            // The loop runs on the UI thread, so DoEvents lets the progress bar repaint between
            // queries.
            Functions.DoEvents();
            foreach (DataRow row in ODt.Rows)
            {
                // Single quotes are doubled so the transaction id can sit inside a quoted SQL
                // literal.
                ITRAN = row["IDTRANSAC"].ToString().Trim().Replace("'", "''");
                IDOKL = row["ID"].ToString().Trim();
                Dt = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + Functions.gRok + " WHERE IDTRANSAC='" + ITRAN + "' AND DOKLAD=" + IDOKL);
                try { SUMA = Convert.ToDecimal(Dt.Rows[0][0]); } catch { SUMA = 0; }
                if (SUMA == 0)
                {
                    //'ak je predchadzajuci msq =0 pokus sa opravit uplne nahodou do zaznamu zapisaneho zleho idtransac
                    Dt = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + Functions.gRok + " WHERE DOKLAD=" + IDOKL);
                    try { SUMA = Convert.ToDecimal(Dt.Rows[0][0]); } catch { SUMA = 0; }
                }
                // Third attempt: match the fiscal document number with an accounting date equal to
                // the chosen day. IDOKL is reused here to hold FISDOK.
                if (SUMA == 0) //skusi to dat podla fisdok
                {
                    IDOKL = row["FISDOK"].ToString().Replace("'", "''");
                    Dt = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + Functions.gRok + 
                             " WHERE FISDOK='"+IDOKL+"' AND DATUCT='"+DET1+"'"  );
                    try { SUMA = Convert.ToDecimal(Dt.Rows[0][0]); } catch { SUMA = 0; }
                }

                // The stored sum minus the recomputed total: stored 15.00 and items 14.50 give
                // ROZDIEL 0.50. If all three lookups find nothing, SUMAX is 0 and ROZDIEL equals
                // the full stored sum.
                ROZDIEL = Convert.ToDecimal(row["SUMA"]) - SUMA;
                // The update keys on the bill's own ID, so bills sharing a transaction id keep
                // their own values.
                Functions.oPG.MSQ("UPDATE SUCTY SET SUMAX=" + SUMA.ToString("F2").Replace(",", ".") + ",ROZDIEL=" + ROZDIEL.ToString("F2").Replace(",", ".") +
                                      " WHERE ID=" + row["ID"].ToString().Trim());
                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();
            }
        }

        /// <summary>
        /// Makes two passes over SUCTY. The first sums SUMA, the stored sum or the corrected one,
        /// into the U fields, and the second sums SUMAX, the recomputed total, into the P fields.
        /// Only payment codes H, K, X and S are counted, and rows with any other code are skipped.
        /// </summary>
        private void SumData()
        {
            DataTable ODt = Functions.oPG.MSD("SELECT * FROM SUCTY");
            string SPUhr = "";
            decimal sHot = 0,sKar = 0,sSto = 0,sStol = 0,SUMA = 0;
            PB1.Maximum = ODt.Rows.Count;
            PB1.Value = 0;
            Functions.DoEvents();
            foreach (DataRow row in ODt.Rows)
            {
                SUMA = Convert.ToDecimal(row["SUMA"]);
                SPUhr = row["SPUHR"].ToString().Trim();
                if (SPUhr == "H") { sHot = sHot + SUMA; }
                if (SPUhr == "K") { sKar = sKar + SUMA; }
                if (SPUhr == "X") { sSto = sSto + SUMA; }
                if (SPUhr == "S") { sStol = sStol + SUMA; }
                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();
            }
            // With "*" set, X amounts are added to both the total and cash; otherwise they are
            // left out. S is always shown on its own and is never part of the total. For H 100, K
            // 50 and X -10, "*" gives a total of 140 and cash of 90, while no marker gives 150 and
            // 100.
            if (NDD.Content.ToString().Trim() == "*") 
                {UCELKOM.Text = (sHot + sKar + sSto).ToString("F2"); UHOT.Text = (sHot + sSto).ToString("F2"); UKAR.Text = sKar.ToString("F2");USTO.Text = sStol.ToString("F2"); }
            else {UCELKOM.Text = (sHot + sKar).ToString("F2"); UHOT.Text = sHot.ToString("F2"); UKAR.Text = sKar.ToString("F2");USTO.Text = sStol.ToString("F2");}
            sHot = 0; sKar = 0; sSto = 0; sStol = 0; SUMA = 0;
            PB1.Maximum = ODt.Rows.Count;
            PB1.Value = 0;
            Functions.DoEvents();
            foreach (DataRow row in ODt.Rows)
                {
                SUMA = Convert.ToDecimal(row["SUMAX"]);
                SPUhr = row["SPUHR"].ToString().Trim();
                if (SPUhr == "H") { sHot = sHot + SUMA; }
                if (SPUhr == "K") { sKar = sKar + SUMA; }
                if (SPUhr == "X") { sSto = sSto + SUMA; }
                if (SPUhr == "S") { sStol = sStol + SUMA; }
                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();
                }
            if (NDD.Content.ToString().Trim() == "*") 
                { PCELKOM.Text = (sHot + sKar + sSto).ToString("F2"); PHOT.Text = (sHot + sSto).ToString("F2"); PKAR.Text = sKar.ToString("F2"); PSTO.Text = sStol.ToString("F2"); }
            else { PCELKOM.Text = (sHot + sKar).ToString("F2"); PHOT.Text = sHot.ToString("F2"); PKAR.Text = sKar.ToString("F2"); PSTO.Text = sStol.ToString("F2"); }
            DayRouding();
            Functions.DoEvents();
        }

        /// <summary>
        /// Only flips the marker; the totals change on the next OK click.
        /// </summary>
        private void NDD_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (NDD.Content.ToString().Trim() == "*") { NDD.Content = " "; } else { NDD.Content = "*"; }
            Functions.DoEvents();
        }

        private void PBTl_Click(object sender, RoutedEventArgs e)
        {
            // PUCET is the preferred printer. If it is shorter than 4 characters, PRNNAME is used
            // instead, and if that is also shorter than 4 characters after trimming, nothing is
            // printed.
            string cPrinter = Functions.oIni.GetString("MAIN", "PUCET", "");
            string csPrinter = Functions.oIni.GetString("MAIN", "PRNNAME", "");
            string cVystup = "";
            string cPC = Functions.gcNr;
            string cPC2 = "-------------------------------------";
            // Strih.txt is the closing block sent after the report, and InitESCPOS is called to
            // create it when it is missing.
            if (!File.Exists(Functions.gWD + "Strih.txt")) { Functions.InitESCPOS(); }

            if (cPrinter.Length < 4) { cPrinter = csPrinter; }
            if (cPrinter.Trim().Length < 4) { MessageBox.Show("Nie je nastavena tlac"); return; }
            if (DAT.SelectedDate == null) { return; }


            cVystup = cVystup + "Denny prehlad" + cPC + cPC + "Za den:    " + Functions.DTOCW(DAT.SelectedDate.Value) +
                "" + cPC + cPC + "Vytlaceny: " + Functions.DTOCW(DateTime.Today) + "   " + Functions.Time() + cPC;
            // The printout uses the texts currently shown in the U fields and SUMAR, so it matches
            // the last OK run and marker state.
            cVystup = cVystup + cPC2 + cPC + cPC + "Celkom   " + UCELKOM.Text.Trim().PadLeft(12) + cPC + cPC + "Hotovost " + UHOT.Text.Trim().PadLeft(12) + cPC + cPC + "Kartou   " + UKAR.Text.Trim().PadLeft(12) +
                cPC + cPC + "Storna   " + USTO.Text.Trim().PadLeft(12) + cPC + cPC + "Zaokruhl " + SUMAR.Text.Trim().PadLeft(12) + cPC + cPC + cPC2 + cPC + cPC + cPC + cPC + cPC;
            File.WriteAllText(Functions.gWD + "DENNAUZ.TXT", cVystup);
            // With gRawPrinter "A", only the report file is copied to the printer path, without
            // the NORMAL, Latin2, BOLDON or STRIH files.
            if (Functions.gRawPrinter == "A") { File.Copy(Functions.gWD + "DENNAUZ.TXT", cPrinter); }
            else
            {
                // Port names starting with LPT or COM are written to as files, in this order: the
                // NORMAL, Latin2 and BOLDON control files, then the report, then STRIH.
                if (cPrinter.Substring(0, 3).ToUpper() == "LPT" || cPrinter.Substring(0, 3).ToUpper() == "COM")
                {
                    File.Copy(Functions.gWD + "NORMAL.TXT", cPrinter); File.Copy(Functions.gWD + "Latin2.TXT", cPrinter);
                    File.Copy(Functions.gWD + "BOLDON.TXT", cPrinter); File.Copy(Functions.gWD + "DENNAUZ.TXT", cPrinter);
                    File.Copy(Functions.gWD + "STRIH.TXT", cPrinter);
                }
                else
                {
                    // Printers that are not ports go through the spooler. These paths are built
                    // from the current directory rather than gWD.
                    RawPrinterHelper.SendFileToPrinter(cPrinter, Directory.GetCurrentDirectory() + "\\DENNAUZ.TXT");
                    RawPrinterHelper.SendFileToPrinter(cPrinter, Directory.GetCurrentDirectory() + "\\STRIH.TXT");
                }
            }

        }

        /// <summary>
        /// Uses the same 06:00 to 06:00 business day as SelectData, but copies the bills into
        /// TMPUCTY. Any bill whose transaction id has no item total in ZOPR, or none in ZUCT, gets
        /// SUMA set to 0 both in TMPUCTY and in the yearly UCTY table itself. Each such bill is
        /// counted and added to the log.
        /// </summary>
        private void KontrolaUctov()
        {
            DateTime DET = DAT.SelectedDate.Value;
            DateTime DAT1 = DET.AddDays(1D);
            string DET1 = Functions.DTOCW(DET);
            string DAT11 = Functions.DTOCW(DAT1);
            string WHERE = " ( DATUM='" + DET1 + "' AND CAS>='06:00:00' ) OR ( DATUM='" + DAT11 + "' AND CAS<'06:00:00' ) ";
            string FIELDS = "ID,DATUM,CAS,SUMA,STOL,SPUHR,IDTRANSAC";
            string SQLSTR = "";
            if (Functions.oPG.IsTable("TMPUCTY")) { Functions.oPG.MSQ("DROP TABLE TMPUCTY"); }
            SQLSTR = "SELECT " + FIELDS + " INTO TMPUCTY FROM UCTY" + Functions.gRok + " WHERE " + WHERE;
            Functions.oPG.MSQ(SQLSTR);
            DataTable ODt = Functions.oPG.MSD("SELECT * FROM TMPUCTY");
            DataTable Dt;
            decimal SQK = 0;
            decimal SQZ = 0;
            PB1.Maximum = ODt.Rows.Count;
            PB1.Value = 0;
            DataTable Cd;
            int Rec = 0;
            string cLog = "";
            string CRET = Functions.gcNr;
            string xID = "";
            foreach (DataRow row in ODt.Rows)
            {
                xID = "'" + row["IDTRANSAC"].ToString().Trim().Replace("'", "''") + "'";
                Dt = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + Functions.gRok + " WHERE IDTRANSAC=" + xID);
                try { SQK = Convert.ToDecimal(Dt.Rows[0][0]); } catch { SQK = 0; }
                Cd = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM ZUCT" + Functions.gRok + " WHERE IDTRANSAC=" + xID);
                try { SQZ = Convert.ToDecimal(Cd.Rows[0][0]); } catch { SQZ = 0; }
                if (SQK==0 || SQZ==0)
                {
                    Functions.oPG.MSQ("UPDATE TMPUCTY SET SUMA=0 WHERE ID=" + row["ID"].ToString());
                    Functions.oPG.MSQ("UPDATE UCTY" + Functions.gRok + " SET SUMA=0 WHERE ID=" + row["ID"].ToString());
                    Rec = Rec + 1;
                    cLog = cLog + "Ucet cislo " + row["ID"].ToString() + " opravena suma." + CRET;
                }
                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();
            }
            // The message and KontrUct.log appear only when at least one bill was zeroed.
            if (Rec > 0) 
                {
                MessageBox.Show("Kontrola uctov ukoncena. Pocet chyb = " + Rec.ToString());
                File.WriteAllText(Functions.gWD + "KontrUct.log", cLog); 
                }
        }

        private void DayRouding()
        {
            
        }
    }
}
