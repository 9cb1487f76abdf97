/*
 * Builds a PLU sales summary for a date range in which each business day runs from 06:00 to 06:00
 * the next morning. The OK handler saves the dates and picks one of two queries. SelectData reads
 * the yearly ZOPR sales tables, and when staff accounts are on it also merges the ZOOU tables
 * through the scratch table PRHLPLUTMP. SelectDataObj reads the yearly ZOBJ tables instead. Both
 * pass rows sorted by TOSK and KOD to SumPLU, which folds them into one row per item, and then to
 * DoTXT, which applies the PLU/VYBTSK group filter, shows the report and writes PRHLPLU.TXT. The
 * print handler sends that file to the configured port or printer, and it only prints when the
 * file exists.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    public partial class PRHLPLU : Window
    {
        /// <summary>
        /// Raw query rows of the last run. On load it is set to an empty table with the summary
        /// columns, and each query replaces it.
        /// </summary>
        protected DataTable oVyb;
        /// <summary>
        /// Summary rows from SumPLU for the last run, one for each TOSK and KOD group. On load it
        /// is an empty table with the same columns.
        /// </summary>
        protected DataTable oPol;

        public PRHLPLU()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string xLA;
            // The last used dates come back from the INI keys that PBOK_Click writes. An empty
            // value falls back to today.
            xLA = Functions.oIni.GetString("PLU", "DATOD", "");
            if (xLA == string.Empty)
            {
                D1.SelectedDate = DateTime.Today;
            }
            else
            {
                D1.SelectedDate = Functions.CTODW(xLA);
            }
            xLA = Functions.oIni.GetString("PLU", "DATDO", "");
            if (xLA == string.Empty)
            {
                D2.SelectedDate = DateTime.Today;
            }
            else
            {
                D2.SelectedDate = Functions.CTODW(xLA);
            }
            // Init_PG runs before any oPG call in this window. Both tables start out empty with
            // the summary columns from CreateTPMPLU.
            Functions.Init_PG();
            oVyb = CreateTPMPLU();
            oPol = CreateTPMPLU();


            this.Title = this.Title;
            // Only the value "A" turns on the staff-account merge in SelectData. The default is
            // "N".
            Functions.gOsobUCty = Functions.oIni.GetString("MAIN", "OSOBUCTY", "N");
        }

        /// <summary>
        /// The chosen product groups are kept in PLU/VYBTSK, where the report reads them; a
        /// cancelled choice keeps the old ones.
        /// </summary>
        private void PBVS_Click(object sender, RoutedEventArgs e)
        {
            // The current list is put in gMessage before the dialog opens, and the dialog's answer
            // is read back from that same field afterwards.
            Functions.gMessage = Functions.oIni.GetString("PLU", "VYBTSK", "");
            WVybTSK reg = new WVybTSK();
            reg.ShowDialog();
            if (Functions.gMessage != string.Empty)
            {
                Functions.oIni.WriteString("PLU", "VYBTSK", Functions.gMessage);
            }
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            // Both dates must be set and the start must not be after the end. The same day on both
            // sides is allowed.
            if (D1.SelectedDate == null || D2.SelectedDate == null || D1.SelectedDate > D2.SelectedDate)
            {
                MessageBox.Show("Zle zadaný dátum.");
            }
            else
            {
                // Dates are saved only after they pass the check, so a bad range never overwrites
                // the stored ones.
                Functions.oIni.WriteString("PLU", "DATOD", Functions.DTOCW(D1.SelectedDate.Value));
                Functions.oIni.WriteString("PLU", "DATDO", Functions.DTOCW(D2.SelectedDate.Value));
                // A checked CBOBJ reports from the ZOBJ tables. Otherwise the report comes from
                // the ZOPR sales tables.
                if (CBOBJ.IsChecked == true)
                {
                    this.SelectDataObj();
                }
                else
                {
                    this.SelectData();
                }
            }
        }

        private void PBTL_Click(object sender, RoutedEventArgs e)
        {
            string xPCTisk;
            string xPortName;
            // The target comes from MAIN/PUCET first. If that is blank it comes from the first row
            // of the DTSETUP table named with gCPC, and if it is still too short, from
            // MAIN/PRNNAME.
            xPCTisk = Functions.oIni.GetString("MAIN", "PUCET", "");
            xPortName = Functions.oIni.GetString("MAIN", "PRNNAME", "");            
            // Only the file's existence is checked, so the file left by an earlier run is printed
            // when no new report was built.
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\PRHLPLU.TXT"))
            {
                MessageBox.Show("Subor na tlac nebol vytvoreny.");
            }
            else
            {
                if (xPCTisk.Trim() == string.Empty)
                {
                    DataTable xTi = Functions.oPG.MSD("SELECT PORT,STRIH FROM DTSETUP" + Functions.gCPC + " ORDER BY ID");
                    if (xTi.Rows.Count > 0)
                    {
                        xPCTisk = xTi.Rows[0]["PORT"].ToString().Trim();
                    }
                }
                // A value shorter than 4 characters counts as unset. For example, "LPT" alone
                // falls back to PRNNAME, while "LPT1" is kept.
                if (xPCTisk.Length < 4)
                {
                    xPCTisk = xPortName;
                }
                if (xPCTisk.Trim().Length < 4)
                {
                    MessageBox.Show("Nie je nastavena tlac");
                }
                else
                {
                    // InitESCPOS is called when any one of these four files is missing under gWD,
                    // before any of them is sent.
                    if (!File.Exists(Functions.gWD + "LATIN2.TXT") ||
                        !File.Exists(Functions.gWD + "NORMAL.TXT") ||
                        !File.Exists(Functions.gWD + "BOLDON.TXT") ||
                        !File.Exists(Functions.gWD + "STRIH.TXT"))
                    {
                       Functions.InitESCPOS();
                    }
                    // When gRawPrinter is "A", only the report file is copied onto the target,
                    // with no other files before or after it.
                    if (Functions.gRawPrinter == "A")
                    {
                        File.Copy(Functions.gWD + "PRHLPLU.TXT", xPCTisk);
                    }
                    else
                    {
                        // A name beginning with LPT or COM is handled as a port. Each file is
                        // copied onto it in turn, with the report after NORMAL, Latin2 and BOLDON
                        // and before STRIH.
                        if (xPCTisk.Substring(0, 3).ToUpper() == "LPT" || xPCTisk.Substring(0, 3).ToUpper() == "COM")
                        {
                            File.Copy(Functions.gWD + "NORMAL.TXT", xPCTisk);
                            File.Copy(Functions.gWD + "Latin2.TXT", xPCTisk);
                            File.Copy(Functions.gWD + "BOLDON.TXT", xPCTisk);
                            File.Copy(Functions.gWD + "PRHLPLU.TXT", xPCTisk);
                            File.Copy(Functions.gWD + "STRIH.TXT", xPCTisk);                            
                        }
                        else
                        {
                            // Any other name goes through RawPrinterHelper as a printer, sending
                            // the report first and then STRIH.
                            RawPrinterHelper.SendFileToPrinter(xPCTisk, Directory.GetCurrentDirectory() + @"\PRHLPLU.TXT");
                            RawPrinterHelper.SendFileToPrinter(xPCTisk, Directory.GetCurrentDirectory() + @"\STRIH.TXT");                            
                        }
                    }
                }
            }
        }

        private DataTable SelectData()
        {
            string xVeta, xVTSK;
            double xPD;
            string xTD1, xTD2;
            DateTime xDOD;
            string xDODC;
            string xR2D;
            string xZoznPole;

            xVeta = "";
            // This is the whole number of days between the dates, and it picks the shape of the
            // WHERE clause: 0 is a single day, 1 is two days, and anything more is the general
            // case.
            xPD = (D2.SelectedDate.Value - D1.SelectedDate.Value).TotalDays;
            xTD1 = Functions.DTOCW(D1.SelectedDate.Value);
            xTD2 = Functions.DTOCW(D2.SelectedDate.Value);
            xDOD = DateTime.Today;
            xDODC = "";
            // The table suffix is the year of the start date. A range whose last business day
            // ends in a later year also reads that year's table, below.
            xR2D = D1.SelectedDate.Value.Year.ToString().Trim();
            xZoznPole = "DATUCT,CASUCT,TOSK,KOD,NAZOV,PREDAJ,MNOZ,PPREDAJ,OSUCET";
            xVTSK = Functions.oIni.GetString("PLU", "VYBTSK", "");
            // The day after the end date bounds the last business day, which runs until 06:00 that
            // morning.
            xDOD = D2.SelectedDate.Value.AddDays(1);
            xDODC = Functions.DTOCW(xDOD);
            switch ((int)xPD)
            {
                case 0:
                    // A single day is taken from 06:00 on that date plus before 06:00 on the next
                    // date. A sale at exactly 06:00:00 starts the business day.
                    xVeta = "SELECT " + xZoznPole + " FROM ZOPR" + xR2D +
                            " WHERE ( DATUCT='" + xTD1 + "' AND CASUCT>='06:00:00' ) " +
                            "  OR ( DATUCT='" + xDODC + "' AND CASUCT<'06:00:00') ";
                    break;
                case 1:
                    // A two-day range takes the start day from 06:00, the whole end date, and the
                    // next date before 06:00. For example, 1st to 2nd covers 1st from 06:00, all
                    // of the 2nd, and the 3rd before 06:00.
                    xVeta = "SELECT " + xZoznPole + " FROM ZOPR" + xR2D +
                            " WHERE ( DATUCT='" + xTD1 + "' AND CASUCT>='06:00:00' ) " +
                            "  OR ( DATUCT='" + xDODC + "' AND CASUCT<'06:00:00') " +
                            " OR ( DATUCT='" + xTD2 + "' ) ";
                    break;
                default:
                    // Longer ranges take every date strictly between the start and the day after
                    // the end in full. For example, 1st to 5th covers the 1st from 06:00, the 2nd
                    // to the 5th whole, and the 6th before 06:00.
                    xVeta = "SELECT " + xZoznPole + " FROM ZOPR" + xR2D +
                            " WHERE ( DATUCT='" + xTD1 + "' AND CASUCT>='06:00:00' ) " +
                            " OR ( DATUCT='" + xDODC + "' AND CASUCT<'06:00:00') " +
                            " OR ( DATUCT>'" + xTD1 + "' AND DATUCT<'" + xDODC + "' ) ";
                    break;
            }
            // Each later year up to the day after the end adds its own table, when it exists.
            string xVeta1 = xVeta;
            // For example, a range that ends on the last day of a year has its day after in the
            // next year, so that year's table is added to catch the hours before 06:00. Replace
            // works on the untouched first query, so each copy names exactly one table.
            for (int xRok = D1.SelectedDate.Value.Year + 1; xRok <= xDOD.Year; xRok++)
            {
                if (Functions.oPG.IsTable("ZOPR" + xRok.ToString()))
                {
                    xVeta = xVeta + " UNION ALL " + xVeta1.Replace("ZOPR" + xR2D, "ZOPR" + xRok.ToString());
                }
            }
            // With staff accounts on, the results are gathered in PRHLPLUTMP. The table is dropped
            // and made again from StructPredaj, filled with the sales query, then filled with the
            // ZOOU rows, and finally read back sorted.
            if (Functions.gOsobUCty == "A" && Functions.oPG.IsTable("ZOOU" + Functions.gRok))
            {
                string xST = "PRHLPLUTMP";
                if (Functions.oPG.IsTable(xST))
                {
                    Functions.oPG.MSQ("DROP TABLE " + xST);
                }
                Functions.oPG.ZalTab(xST, Functions.StructPredaj(), true);
                string xVetaP = "INSERT INTO " + xST + " (" + xZoznPole + ") " + xVeta;
                Functions.oPG.MSQ(xVetaP);
                // The staff-account query is the sales query with only the table prefix swapped,
                // run once for each year's table. It depends on both tables having the same columns.
                for (int xRok = D1.SelectedDate.Value.Year; xRok <= xDOD.Year; xRok++)
                {
                    string xVetaU = xVeta1.Replace("ZOPR" + xR2D, "ZOOU" + xRok.ToString());
                    xVetaP = "INSERT INTO " + xST + " (" + xZoznPole + ") " + xVetaU;
                    Functions.oPG.MSQ(xVetaP);
                }
                // The sort by TOSK and KOD is what SumPLU's grouping needs, because it only joins
                // rows that sit next to each other.
                oVyb = Functions.oPG.MSD("SELECT " + xZoznPole + " FROM " + xST + " ORDER BY TOSK,KOD,DATUCT,CASUCT");

            }
            else
            {
                oVyb = Functions.oPG.MSD(xVeta + " ORDER BY TOSK,KOD,DATUCT,CASUCT");
            }
            // The raw rows are shown in a modal grid first. The summary and the report follow once
            // that grid is closed.
            WShowData reg = new WShowData(oVyb);
            reg.ShowDialog();
            // An empty or missing result only shows a message. oPol and PRHLPLU.TXT stay as they
            // were.
            if (oVyb != null && oVyb.Rows.Count > 0)
            {
                oPol = SumPLU(oVyb);
                DoTXT(oPol, xVTSK);
            }
            else
            {
                MessageBox.Show("Ziadne udaje");
            }

            return oVyb;
        }

        private DataTable SumPLU(DataTable oDt)
        {
            DataTable xDt;
            string xTS, xCI, xPO;
            decimal xCC, xMN, xPrRab;
            DataRow xD;
            decimal xZL, xe;
            decimal xTmpP;
            decimal xOsU;

            // Expects at least one row, sorted so that the rows of one TOSK and KOD are adjacent.
            // Both callers check the row count first.
            xDt = CreateTPMPLU();
            xZL = 0;
            xTmpP = 0;
            xOsU = 0;
            xTS = oDt.Rows[0]["TOSK"].ToString().Trim();
            xCI = oDt.Rows[0]["KOD"].ToString().Trim();
            xPO = oDt.Rows[0]["NAZOV"].ToString().Trim();
            xMN = 0;
            // The group's price is the first row's PPREDAJ when it converts to more than zero, and
            // otherwise its PREDAJ. A PPREDAJ that won't convert counts as 0.
            if (oDt.Rows[0]["PPREDAJ"].ToString().Trim() != string.Empty)
            {
                try
                {
                    xTmpP = Convert.ToDecimal(oDt.Rows[0]["PPREDAJ"]);
                }
                catch
                {
                    xTmpP = 0;
                }
            }
            if (xTmpP > 0)
            {
                xCC = xTmpP;
            }
            else
            {
                xCC = Convert.ToDecimal(oDt.Rows[0]["PREDAJ"]);
            }
            xe = 0;
            xPrRab = 0;
            PB1.Maximum = oDt.Rows.Count;
            PB1.Value = 0;
            // A row with the same trimmed TOSK and KOD adds its quantity, value and discount to
            // the group. Any other row closes the group and opens a new one from itself. For
            // example, rows 01/5 with quantity 2 at 4.50 and PPREDAJ 5.00, then 01/5 with quantity
            // 1 at 4.50 and no PPREDAJ, give MNOZ 3, SPOLU 13.50, ZLAVA 1.00 and PREDAJ 5.00.
            foreach (DataRow xR in oDt.Rows)
            {
                if (xR["TOSK"].ToString().Trim() == xTS && xR["KOD"].ToString().Trim() == xCI)
                {
                    xMN = xMN + Convert.ToDecimal(xR["MNOZ"]);
                    xe = xe + Convert.ToDecimal(xR["MNOZ"]) * Convert.ToDecimal(xR["PREDAJ"]);
                    // A discount is only counted when PPREDAJ is filled in and converts to more
                    // than zero.
                    xPrRab = 0;
                    if (xR["PPREDAJ"].ToString().Trim() != string.Empty)
                    {
                        try
                        {
                            xTmpP = Convert.ToDecimal(xR["PPREDAJ"]);
                        }
                        catch
                        {
                            xTmpP = 0;
                        }
                        if (xTmpP > 0)
                        {
                            // The discount per row is list price minus sold price, times the
                            // quantity. For example, list 5.00 and sold 4.50 adds 1.00 for MNOZ 2.
                            xPrRab = (Convert.ToDecimal(xR["PPREDAJ"]) - Convert.ToDecimal(xR["PREDAJ"])) * Convert.ToDecimal(xR["MNOZ"]);
                            xZL = xZL + xPrRab;
                        }
                    }
                }
                else
                {
                    // The finished group is written out before the current row's values replace
                    // it.
                    xD = xDt.NewRow();
                    xD["TOSK"] = xTS;
                    xD["KOD"] = xCI;
                    xD["NAZOV"] = xPO;
                    xD["MNOZ"] = xMN;
                    xD["PREDAJ"] = xCC;
                    xD["SPOLU"] = xe;
                    xD["ZLAVA"] = xZL;
                    xD["OSUCTY"] = xOsU;

                    xDt.Rows.Add(xD);
                    xTS = xR["TOSK"].ToString().Trim();
                    xCI = xR["KOD"].ToString().Trim();
                    xPO = xR["NAZOV"].ToString().Trim();
                    xMN = Convert.ToDecimal(xR["MNOZ"]);
                    // A new group's price starts as PREDAJ and is replaced by PPREDAJ below when
                    // that is positive, which is the same rule the first group follows.
                    xCC = Convert.ToDecimal(xR["PREDAJ"]);
                    xe = Convert.ToDecimal(xR["MNOZ"]) * Convert.ToDecimal(xR["PREDAJ"]);
                    xZL = 0;
                    if (xR["PPREDAJ"].ToString().Trim() != string.Empty)
                    {
                        try
                        {
                            xTmpP = Convert.ToDecimal(xR["PPREDAJ"]);
                        }
                        catch
                        {
                            xTmpP = 0;
                        }
                        xZL = 0;
                        if (xTmpP > 0)
                        {
                            xPrRab = (Convert.ToDecimal(xR["PPREDAJ"]) - Convert.ToDecimal(xR["PREDAJ"])) * Convert.ToDecimal(xR["MNOZ"]);
                            xZL = xZL + xPrRab;
                            xCC = xTmpP;
                        }
                    }
                    xOsU = 0;

                }
                // DoEvents lets the progress bar repaint while this loop runs on the UI thread.
                PB1.Value++;
                Functions.DoEvents();
            }
            // The loop only writes a group when a different row follows it, so the group still
            // open at the end is added here.
            xD = xDt.NewRow();
            xD["TOSK"] = xTS;
            xD["KOD"] = xCI;
            xD["NAZOV"] = xPO;
            xD["MNOZ"] = xMN;
            xD["PREDAJ"] = xCC;
            // The last group's value is the per-row sum, as for the other groups.
            xD["SPOLU"] = xe;
            xD["ZLAVA"] = xZL;
            xD["OSUCTY"] = xOsU;
            xDt.Rows.Add(xD);
            return xDt;
        }

        private void DoTXT(DataTable oDt, string xVTSK)
        {
            // Builds two copies of the report. xVeta goes to the RE box as is, and xVetaU passes
            // each name through UniTo852 and becomes the print file.
            string xVeta = "";
            string xVetaU = "";
            string xP20 = "";
            string xCS = Functions.gcNr;
            string xD1 = Functions.DTOCW(D1.SelectedDate.Value);
            string xD2 = Functions.DTOCW(D2.SelectedDate.Value);
            decimal xSu = 0;
            decimal xZL = 0;
            decimal xOU = 0;
            bool xJES;

            string xTSK = Functions.oIni.GetString("PLU", "VYBTSK", "");
            string xMTSK = "";
            int x;

            xCS = Functions.gcNr;
            x = 0;
            // The group list in the header is split into lines of 39 characters, and the separator
            // takes the place of the character at index 39, and at index 79 as well. For example,
            // a 50-character list prints characters 0 to 38, a separator, then characters 40 to
            // 49. A list of 119 or more characters prints a fixed note instead.
            if (xTSK.Length < 40)
            {
                xMTSK = xTSK;
            }
            else if (xTSK.Length > 39 && xTSK.Length < 80)
            {
                x = xTSK.Length;
                xMTSK = xTSK.Substring(0, 39) + xCS + xTSK.Substring(40, x - 40);
            }
            else if (xTSK.Length > 79 && xTSK.Length < 119)
            {
                xMTSK = xTSK.Substring(0, 39) + xCS + xTSK.Substring(40, 39) + xCS + xTSK.Substring(80);
            }
            else
            {
                xMTSK = "prilis dlhy zoznam skupin";
            }
            xVeta = "Prehlad PLU: " + xCS +
                "OD: " + xD1 + " DO: " + xD2 + xCS +
                "Za skupiny:" + xCS + xMTSK + xCS +
                "-----------------------------------------" + xCS +
                "SK KOD NAZOV                 MNOZ    Cena" + xCS +
                "-----------------------------------------" + xCS
                ;
            xVetaU = xVeta;
            PB1.Maximum = oDt.Rows.Count;
            PB1.Value = 0;
            foreach (DataRow xR in oDt.Rows)
            {
                xJES = true;
                // A group filter shorter than 3 characters counts as no filter. Otherwise a row is
                // kept when its TOSK is one of the comma-separated codes in the filter string.
                if (xVTSK.Length > 2)
                {
                    string xR1 = xR["TOSK"].ToString().Trim();
                    // The commas on both sides stop a code of 1 from matching inside 11. A code is
                    // found when a comma follows it in the list, as both codes are in "01,02,".
                    int pP = ("," + xVTSK).IndexOf("," + xR1 + ",");
                    if (pP > -1)
                    {
                        xJES = true;
                    }
                    else
                    {
                        xJES = false;
                    }
                }
                if (xJES)
                {
                    // Names are cut or padded to 20 characters, so each item line is at least 38
                    // characters wide. A longer number makes the line wider rather than being cut.
                    if (xR["NAZOV"].ToString().Trim().Length > 20)
                    {
                        xP20 = xR["NAZOV"].ToString().Trim().Substring(0, 20);
                    }
                    else
                    {
                        xP20 = xR["NAZOV"].ToString().PadRight(20);
                    }
                    xVeta = xVeta +
                        xR["TOSK"].ToString().PadRight(3) +
                        xR["KOD"].ToString().PadRight(3) +
                        xP20 +
                        Convert.ToDecimal(xR["MNOZ"]).ToString("F3").PadLeft(7) +
                       Convert.ToDecimal(xR["PREDAJ"]).ToString("F2").PadLeft(5) +
                        xCS;
                    xVetaU = xVetaU + xR["TOSK"].ToString().PadRight(3) +
                        xR["KOD"].ToString().PadRight(3) +
                        Functions.UniTo852(xP20) +
                        Convert.ToDecimal(xR["MNOZ"]).ToString("F3").PadLeft(7) +
                       Convert.ToDecimal(xR["PREDAJ"]).ToString("F2").PadLeft(5) +
                        xCS;
                    // The totals only include rows that pass the group filter.
                    xSu = xSu + Convert.ToDecimal(xR["SPOLU"]);
                    xZL = xZL + Convert.ToDecimal(xR["ZLAVA"]);
                    xOU = xOU + Convert.ToDecimal(xR["OSUCTY"]);
                }
            }
            xVeta = xVeta +
                "-----------------------------------------" + xCS +
                "SPOLU v sume             " + xSu.ToString("F2").PadLeft(15) + xCS;
            if (xZL > 0)
            {
                xVeta = xVeta +
                   "-----------------------------------------" + xCS +
                    " Zlavy                   " +
                    xZL.ToString("F2").PadLeft(15) + xCS +
                    "-----------------------------------------" + xCS;
            }
            if (xOU > 0)
            {
                xVeta = xVeta +
                    " Osobne uty              " + xOU.ToString("F2").PadLeft(15) + xCS +
                    "-----------------------------------------" + xCS;
            }
            // The final SPOLU line appears only when there are discounts or staff accounts. It is
            // SPOLU v sume minus the staff-account total, and discounts are listed but not
            // subtracted. For example, a sum of 100.00 with 10.00 of staff accounts gives 90.00.
            if (xZL > 0 || xOU > 0)
            {
                xVeta = xVeta +
                    "SPOLU                    " + (xSu - xOU).ToString("F2").PadLeft(15) + xCS +
                    "-----------------------------------------" + xCS;
            }
            // The screen text gets one extra separator. The print text is built below with the
            // same totals in the same order.
            RE.Text = xVeta + xCS;
            xVetaU = xVetaU +
                "-----------------------------------------" + xCS +
                "SPOLU v sume             " + xSu.ToString("F2").PadLeft(15) + xCS +
                "-----------------------------------------" + xCS;
            if (xZL > 0)
            {
                xVetaU = xVetaU +
                    " Zlavy                   " + xZL.ToString("F2").PadLeft(15) + xCS +
                    "-----------------------------------------" + xCS;
            }
            if (xOU > 0)
            {
                xVetaU = xVetaU +
                    " Osobne uty              " + xOU.ToString("F2").PadLeft(15) + xCS +
                    "-----------------------------------------" + xCS;
            }
            if (xZL > 0 || xOU > 0)
            {
                xVetaU = xVetaU +
                    "SPOLU                    " + (xSu - xOU).ToString("F2").PadLeft(15) + xCS +
                    "-----------------------------------------" + xCS;
            }

            // Seven more separators follow the totals in the print text only.
            xVetaU = xVetaU + xCS + xCS + xCS + xCS + xCS + xCS + xCS;

            // Written a byte a char (Latin-1 keeps the code page 852 values). The bytes in this
            // file are what the raw printer and port paths send.
            File.WriteAllText(Directory.GetCurrentDirectory() + @"\PRHLPLU.TXT", xVetaU, Encoding.GetEncoding(28591));
        }

        private DataTable CreateTPMPLU()
        {
            DataTable xDt;
            // This column set is shared by the first values of oVyb and oPol and by SumPLU's
            // output. DoTXT reads its columns by name.
            xDt = new DataTable();
            xDt.Columns.Add(new DataColumn("TOSK", typeof(string)));
            xDt.Columns.Add(new DataColumn("KOD", typeof(string)));
            xDt.Columns.Add(new DataColumn("NAZOV", typeof(string)));
            xDt.Columns.Add(new DataColumn("MNOZ", typeof(decimal)));
            xDt.Columns.Add(new DataColumn("PREDAJ", typeof(decimal)));
            xDt.Columns.Add(new DataColumn("SPOLU", typeof(decimal)));
            xDt.Columns.Add(new DataColumn("EAN", typeof(string)));
            xDt.Columns.Add(new DataColumn("ZLAVA", typeof(decimal)));
            xDt.Columns.Add(new DataColumn("OSUCTY", typeof(decimal)));

            return xDt;
        }

        private DataTable SelectDataObj()
        {
            string xVeta;
            double xPD;
            string xTD1, xTD2;
            DateTime xDOD;
            string xDODC;
            string xR2D;
            string xZoznPole;

            xVeta = "";
            // Uses the same day-count switch as SelectData, but filters ZOBJ on DATUM and CAS
            // rather than DATUCT and CASUCT.
            xPD = (D2.SelectedDate.Value - D1.SelectedDate.Value).TotalDays;
            xTD1 = Functions.DTOCW(D1.SelectedDate.Value);
            xTD2 = Functions.DTOCW(D2.SelectedDate.Value);
            xDOD = DateTime.Today;
            xDODC = "";
            xR2D = D1.SelectedDate.Value.Year.ToString().Trim();
            xZoznPole = "DATUCT,CASUCT,TOSK,KOD,NAZOV,PREDAJ,MNOZ,PPREDAJ,OSUCET";
            string xVTSK = Functions.oIni.GetString("PLU", "VYBTSK", "");
            xDOD = D2.SelectedDate.Value.AddDays(1);
            xDODC = Functions.DTOCW(xDOD);
            switch ((int)xPD)
            {
                case 0:
                    xVeta = "SELECT " + xZoznPole + " FROM ZOBJ" + xR2D +
                            " WHERE ( DATUM='" + xTD1 + "' AND CAS>='06:00:00' ) " +
                            "  OR ( DATUM='" + xDODC + "' AND CAS<'06:00:00') ";
                    break;
                case 1:
                    xVeta = "SELECT " + xZoznPole + " FROM ZOBJ" + xR2D +
                            " WHERE ( DATUM='" + xTD1 + "' AND CAS>='06:00:00' ) " +
                            "  OR ( DATUM='" + xDODC + "' AND CAS<'06:00:00') " +
                            " OR ( DATUM='" + xTD2 + "' ) ";
                    break;
                default:
                    xVeta = "SELECT " + xZoznPole + " FROM ZOBJ" + xR2D +
                            " WHERE ( DATUM='" + xTD1 + "' AND CAS>='06:00:00' ) " +
                            " OR ( DATUM='" + xDODC + "' AND CAS<'06:00:00') " +
                            " OR ( DATUM>'" + xTD1 + "' AND DATUM<'" + xDODC + "' ) ";
                    break;
            }
            // Each later year up to the day after the end adds its own table, when it exists. The
            // tables are read as one, so the filter on DATUM and CAS and the order still apply.
            string xTab = "";
            for (int xRok = D1.SelectedDate.Value.Year + 1; xRok <= xDOD.Year; xRok++)
            {
                if (Functions.oPG.IsTable("ZOBJ" + xRok.ToString()))
                {
                    xTab = xTab + " UNION ALL SELECT " + xZoznPole + ",DATUM,CAS FROM ZOBJ" + xRok.ToString();
                }
            }
            if (xTab != "")
            {
                // The Replace needs the exact text " FROM ZOBJ<year> " that the switch produced.
                // The inner SELECTs add DATUM and CAS so the outer WHERE can still test them. For
                // example, a lone last day of year N becomes FROM (SELECT ... FROM ZOBJN UNION ALL
                // SELECT ... FROM ZOBJN+1) ZOBJ.
                xVeta = xVeta.Replace(" FROM ZOBJ" + xR2D + " ", " FROM (SELECT " + xZoznPole + ",DATUM,CAS FROM ZOBJ" + xR2D + xTab + ") ZOBJ ");
            }

            // There is no raw-row dialog on this path. The rows go straight to SumPLU and DoTXT.
            oVyb = Functions.oPG.MSD(xVeta + " ORDER BY TOSK,KOD,DATUCT,CAS");
            if (oVyb != null && oVyb.Rows.Count > 0)
            {
                oPol = SumPLU(oVyb);
                DoTXT(oPol, xVTSK);
            }
            else
            {
                MessageBox.Show("Ziadne udaje");
            }

            return oVyb;
        }

    }
}
