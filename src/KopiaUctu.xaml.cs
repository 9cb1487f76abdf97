/*
 * Rebuilds a receipt copy from the lines saved in the yearly ZUCT table under one fiscal UID. It
 * shows the copy in KUC, and the print button sends it to the PRNNAME printer. The constructor
 * loads the lines, and Window_Loaded closes the window if none were found. Otherwise Window_Loaded
 * calls KUcet2TXT, which writes the text to KUCET.TXT, and then shows that file. The header comes
 * from PDBUCETH.TXT or, when that file is missing, from the PDBUCET table. The lines are grouped
 * into VAT classes A, B and C for the summary block.
 */
using System;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Controls;


namespace RestV25PG
{
    public partial class KopiaUctu : Window
    {
        /// <summary>
        /// Item lines of one receipt. The first row also supplies the receipt-wide fields: payment
        /// type, date, time, FISDOK, FISUID and FISOKP.
        /// </summary>
        protected DataTable oDt;

        public KopiaUctu(string xID,string xRok)
        {
            InitializeComponent();
            // A null id is treated as an empty string, and quotes are doubled for the SQL literal.
            oDt = Functions.oPG.MSD("SELECT DOKLAD,NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD,DATUCT,CASUCT,SPUHR,FISDOK,FISUID,FISOKP,STOL,IDTRANSAC" +
                " FROM ZUCT"+xRok+" WHERE FISUID='" + (xID ?? "").Replace("'", "''") + "'" );

        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Checked before KUcet2TXT, which reads Rows[0] without checking.
            if (oDt.Rows.Count==0) { MessageBox.Show("Nepodarilo sa nacitat polozky uctu."); this.Close(); return; }
            KUcet2TXT();
            if (File.Exists(Functions.gWD + "KUCET.TXT")) { KUC.Text = File.ReadAllText(Functions.gWD + "KUCET.TXT"); }
        }

        private void KUcet2TXT()
        {
            // A missing identity file clears gSaleOK, but the copy is still built.
            if (!File.Exists(Functions.gWD + "Identitydata.xml")) { MessageBox.Show("Nenasiel sa subor Identitydata.XML"); Functions.gSaleOK = false; }
            else { Functions.Identity2TXT(""); }
            string output = "";
            string CRET = Functions.gcNr;
            if (File.Exists(Functions.gWD+"PDBUCETH.TXT")) { output = File.ReadAllText(Functions.gWD + "PDBUCETH.TXT"); }
            else
            {
                
                // The fallback header reads the first PDBUCET row and joins HR1 to HR3 on separate
                // lines.
                DataTable Dtm = Functions.oPG.MSD("SELECT * FROM PDBUCET");
                string tHR1 = Dtm.Rows[0]["HR1"].ToString();
                string tHR2 = Dtm.Rows[0]["HR2"].ToString();
                string tHR3 = Dtm.Rows[0]["HR3"].ToString();
                output = Functions.UniTo852(tHR1 + CRET + tHR2 + CRET + tHR3) + CRET + Functions.gcNr;
            }

            string cOut = output + CRET + "             " + oDt.Rows[0]["IDTRANSAC"].ToString() + CRET;
            decimal SSuma = 0;
            decimal tSum = 0;
            string OddelovacN = "******************************************";
            decimal SUCSuma = 0;
            string tDestPre;
            string SPUhr = oDt.Rows[0]["SPUHR"].ToString();
            string tpDPH = "C";
            decimal SumaA = 0;
            decimal SumaB = 0;
            decimal SumaC = 0;
            decimal pA = 0;
            decimal pB = 0;
            decimal pC = 0;
            decimal SumaD = 0;
            decimal SumaDPH = 0;
            DateTime DATUCT = Convert.ToDateTime(oDt.Rows[0]["DATUCT"]);
            string txtDat = Functions.DTOCW(DATUCT);
            string xFDok = oDt.Rows[0]["FISDOK"].ToString();
            string txtCas = oDt.Rows[0]["CASUCT"].ToString();
            string txtPol = "";
            foreach (DataRow row in oDt.Rows)
            {
                // Each line starts as class C and is A or B only when its own DAKO is a 20% or
                // 10% rate (DAKO is numeric, so 20,00 and 1,20 are compared as numbers).
                tpDPH = "C";
                if (Convert.ToDecimal(row["DAKO"]) == 10 || Convert.ToDecimal(row["DAKO"]) == 1.1m) { tpDPH = "B"; }
                if (Convert.ToDecimal(row["DAKO"]) == 20 || Convert.ToDecimal(row["DAKO"]) == 1.2m) { tpDPH = "A"; }
                SSuma = (Convert.ToDecimal(row["MNOZ"])) * (Convert.ToDecimal(row["PREDAJ"]));
                txtPol = row["NAZOV"].ToString().Trim();
                // Names are cut to 41 characters to fit the 42-character receipt width.
                if (txtPol.Length > 41) { txtPol = txtPol.Substring(0, 41); }
                // Each item takes two lines: the name, then quantity (width 10), "* price" (width
                // 16) and "=total class" (width 16). For example, 2 times 1.250 gives "=2.50 A".
                cOut = cOut + txtPol + CRET + 
                                    (Convert.ToDecimal(row["MNOZ"])).ToString("F3").PadLeft(10) + 
                                    ("* " + Convert.ToDecimal(row["PREDAJ"]).ToString("F3")).PadLeft(16) +
                                    ("=" + SSuma.ToString("F2") + " " + tpDPH).PadLeft(16) + CRET;
                switch(tpDPH)
                    {
                    case "A": SumaA = SumaA + SSuma; break;
                    case "B": SumaB = SumaB + SSuma; break;
                    case "C": SumaC = SumaC + SSuma; break;
                    }
                SUCSuma = SUCSuma + SSuma;
            }
            cOut = cOut + "Medzisúčet" + SUCSuma.ToString("F2").PadLeft(30) + CRET + OddelovacN + CRET;
            cOut = cOut + "Celkom" + SUCSuma.ToString("F2").PadLeft(32) + " EUR" + CRET;
            // Payment type "K" prints as Kredit; any other code prints as Hotovosť.
            if (SPUhr == "K")
            { tDestPre = "Kredit" + SUCSuma.ToString("F2").PadLeft(32) + " EUR"; }
            else
            { tDestPre = "Hotovosť" + SUCSuma.ToString("F2").PadLeft(30) + " EUR"; }
            cOut = cOut + tDestPre + CRET + OddelovacN + CRET;
            cOut = cOut + "Sadzba       Bez DPH        DPH      s DPH" + CRET;
            // Rates A and B hold gross amounts, so the base is gross divided by 1.2 or 1.1 and the
            // VAT is the remainder. A gross of 12.00 at A gives 10.00 base and 2.00 VAT, and 11.00
            // at B gives 10.00 and 1.00. Class C counts its full amount as base with zero VAT.
            if (SumaA != 0) { pA = SumaA / (decimal)1.2; tSum = SumaA - pA; SumaD = SumaD + pA; SumaDPH = SumaDPH + tSum; cOut = cOut + "A 20.00%" + pA.ToString("F2").PadLeft(12) + tSum.ToString("F2").PadLeft(11) + SumaA.ToString("F2").PadLeft(11) + CRET; }
            if (SumaB != 0) { pB = SumaB / (decimal)1.1; tSum = SumaB - pB; SumaD = SumaD + pB; SumaDPH = SumaDPH + tSum; cOut = cOut + "B 10.00%" + pB.ToString("F2").PadLeft(12) + tSum.ToString("F2").PadLeft(11) + SumaB.ToString("F2").PadLeft(11) + CRET; }
            if (SumaC != 0) { pC = SumaC; tSum = 0; SumaD = SumaD + pC; SumaDPH = SumaDPH + tSum; cOut = cOut + "C  0.00%" + pC.ToString("F2").PadLeft(12) + tSum.ToString("F2").PadLeft(11) + SumaC.ToString("F2").PadLeft(11) + CRET; }
            cOut = cOut + "Celkom" + SumaD.ToString("F2").PadLeft(14) + SumaDPH.ToString("F2").PadLeft(11) + SUCSuma.ToString("F2").PadLeft(11) + CRET + OddelovacN + CRET;
            cOut = cOut + "Poradove číslo:" + xFDok.PadLeft(27) + CRET + "       K O P I A   D O K L A D U " + CRET + 
                          "UID: " + oDt.Rows[0]["FISUID"].ToString()+ CRET + 
                          "OKP: " + oDt.Rows[0]["FISOKP"].ToString()+ CRET ;
            cOut = cOut + txtDat + txtCas.PadLeft(32) + CRET + CRET + CRET + CRET + CRET;
            // The text is written as UTF-16 with a byte-order mark, which ReadAllText in
            // Window_Loaded uses to read it back.
            File.WriteAllText(Functions.gWD + "KUCET.TXT", Functions.UniTo852(cOut), System.Text.Encoding.Unicode);
            string cPrinter = Functions.oIni.GetString("MAIN", "PRNNAME", "");
            // This check comes after the file is written, so a missing printer still leaves
            // KUCET.TXT to be displayed.
            if (cPrinter == string.Empty) { MessageBox.Show("Nie je nastavená tlačiareň pre informačný účet."); Functions.gSaleOK = false; return; }
        }

        /// <summary>
        /// The control files are read from the current directory, while KUCET.TXT and STRIH.TXT are
        /// read from gWD.
        /// </summary>
        private void PBTL_Click(object sender, RoutedEventArgs e)
        {
            string cPrinter = Functions.oIni.GetString("MAIN", "PRNNAME", "");
            if (cPrinter == string.Empty) { MessageBox.Show("Nie je nastavená tlačiareň pre informačný účet."); Functions.gSaleOK = false; return; }
            RawPrinterHelper.SendFileToPrinter(cPrinter, Directory.GetCurrentDirectory() + "\\NORMAL.TXT");
            RawPrinterHelper.SendFileToPrinter(cPrinter, Directory.GetCurrentDirectory() + "\\BOLDON.TXT");
            RawPrinterHelper.SendFileToPrinter(cPrinter, Directory.GetCurrentDirectory() + "\\LATIN2.TXT");
            RawPrinterHelper.SendFileToPrinter(cPrinter, Functions.gWD+"KUCET.TXT");
            RawPrinterHelper.SendFileToPrinter(cPrinter, Functions.gWD+"STRIH.TXT");
        }
    }
}
