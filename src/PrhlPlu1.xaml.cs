/*
 * Builds a PLU summary from copied sales rows. OK copies the sales of the chosen business days
 * from each yearly ZOPR table into a freshly made INVZOPR. GetPLU groups those rows by TOSK, KOD
 * and price into a grid, a text report in INVPLU.TXT and a total. Print stays disabled until
 * GetPLU has written that file, and PBTL then converts the file to TMPTL.TXT and sends it, with
 * control files around it, to a port or a printer.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RestV25PG
{
    public partial class PrhlPlu1 : System.Windows.Window
    {
        public PrhlPlu1()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string xVar;
            // Dates come from the INVPLU INI keys that PBOK_Click writes, or are today's date when
            // a key is empty.
            xVar = Functions.oIni.GetString("INVPLU", "DATOD", "");
            if (xVar != string.Empty)
            {
                D1.SelectedDate = Functions.CTODW(xVar);
            }
            else
            {
                D1.SelectedDate = DateTime.Today;
            }
            xVar = Functions.oIni.GetString("INVPLU", "DATDO", "");
            if (xVar != string.Empty)
            {
                D2.SelectedDate = Functions.CTODW(xVar);
            }
            else
            {
                D2.SelectedDate = DateTime.Today;
            }
            // Print stays off until GetPLU has written INVPLU.TXT for this window.
            PBTL.IsEnabled = false;
            Functions.Init_PG();
        }

        /// <summary>
        /// As PRHLPLU's OK: INVZOPR is made afresh from the sales of ZOPR for the dates, the
        /// business day running from 06:00 to 06:00 of the next morning, then reported.
        /// </summary>
        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            if (D1.SelectedDate == null || D2.SelectedDate == null || D1.SelectedDate > D2.SelectedDate)
            {
                MessageBox.Show("Zle zadaný dátum.");
                return;
            }
            Functions.oIni.WriteString("INVPLU", "DATOD", Functions.DTOCW(D1.SelectedDate.Value));
            Functions.oIni.WriteString("INVPLU", "DATDO", Functions.DTOCW(D2.SelectedDate.Value));
            // INVZOPR is dropped and made again on every run, so it only holds rows for this
            // range.
            if (Functions.oPG.IsTable("INVZOPR"))
            {
                Functions.oPG.MSQ("DROP TABLE INVZOPR");
            }
            Functions.oPG.ZalTab("INVZOPR", Functions.StructINVZOPR(), true);
            string xPole = "DOKLAD,DATUM,CAS,TOSK,KOD,NAZOV,MNOZ,PREDAJ,STOL,SPUHR,OSUCET,DATUCT,CASUCT";
            // Each year's table up to the day after the end is read; one that doesn't exist adds nothing.
            for (int xRok = D1.SelectedDate.Value.Year; xRok <= D2.SelectedDate.Value.AddDays(1).Year; xRok++)
            {
                // The test is on timestamps: DATUCT plus CASUCT read as a time must fall from
                // 06:00 on the start date up to, but not including, 06:00 on the day after the
                // end. A blank CASUCT becomes NULL, so that row never passes. For example, a
                // single day covers 06:00 that day until just before 06:00 the next.
                Functions.oPG.MSQ("INSERT INTO INVZOPR (" + xPole + ") SELECT " + xPole + " FROM ZOPR" + xRok.ToString() +
                    " WHERE DATUCT + CAST(NULLIF(TRIM(CASUCT),'') AS time) >= @p0 AND DATUCT + CAST(NULLIF(TRIM(CASUCT),'') AS time) < @p1",
                    D1.SelectedDate.Value.Date.AddHours(6), D2.SelectedDate.Value.Date.AddDays(1).AddHours(6));
            }
            GetPLU();
        }

        private DataTable GetPLU()
        {
            DataTable xDat;
            DataTable xDt;
            DataRow xDr;
            string xTS;
            string xIC;
            string xNA;
            decimal xMN;
            decimal xPR;
            string xTL;
            string xE2;
            string xV1;
            decimal xSU;

            // The sort by TOSK, KOD and PREDAJ keeps the rows to be joined together. The same item
            // sold at two prices therefore gives two lines.
            xDat = Functions.oPG.MSD("SELECT * FROM INVZOPR ORDER BY TOSK,KOD,PREDAJ");
            if (xDat.Rows.Count == 0)
            {
                MessageBox.Show("Za zadané obdobie nie sú údaje.");
                return xDat;
            }
            xDt = new DataTable();
            xDt.Columns.Add(new DataColumn("TOSK", typeof(string)));
            xDt.Columns.Add(new DataColumn("KOD", typeof(string)));
            xDt.Columns.Add(new DataColumn("NAZOV", typeof(string)));
            xDt.Columns.Add(new DataColumn("MNOZ", typeof(decimal)));
            xDt.Columns.Add(new DataColumn("PREDAJ", typeof(decimal)));

            xTS = xDat.Rows[0]["TOSK"].ToString().Trim();
            xIC = xDat.Rows[0]["KOD"].ToString().Trim();
            xNA = xDat.Rows[0]["NAZOV"].ToString().Trim();
            // The quantity starts at 0 because the first row matches the group it opens and adds
            // its own quantity inside the loop.
            xMN = 0;
            xPR = Convert.ToDecimal(xDat.Rows[0]["PREDAJ"]);

            xTL = "Prehlad PLU";
            xE2 = "\n";
            xV1 = "------------------------------------------" + xE2 +
                "S  K  Nazov          Mnoz  Cena   Spolu" + xE2 +
                "------------------------------------------";

            xTL += xE2 + "Od:" + Functions.DTOCW(D1.SelectedDate.Value) + "    Do:" + Functions.DTOCW(D2.SelectedDate.Value) + xE2;
            xTL += xV1 + xE2;
            PB1.Maximum = xDat.Rows.Count;
            PB1.Value = 0;

            foreach (DataRow xR1 in xDat.Rows)
            {
                // A group is one run of adjacent rows with the same trimmed TOSK and KOD and
                // exactly the same PREDAJ.
                if (xR1["TOSK"].ToString().Trim() == xTS &&
                    xR1["KOD"].ToString().Trim() == xIC &&
                    Convert.ToDecimal(xR1["PREDAJ"]) == xPR)
                {
                    xMN = xMN + Convert.ToDecimal(xR1["MNOZ"]);
                }
                else
                {
                    // Groups whose TOSK or KOD sort at or below "00" are skipped, the final group
                    // after the loop too.
                    if (String.Compare(xTS, "00") > 0 &&
                        String.Compare(xIC, "00") > 0)
                    {
                        xDr = xDt.NewRow();
                        xDr["TOSK"] = xTS;
                        xDr["KOD"] = xIC;
                        xDr["NAZOV"] = xNA;
                        xDr["PREDAJ"] = xPR;
                        xDr["MNOZ"] = xMN;
                        xDt.Rows.Add(xDr);

                        // Each report line has the name cut or padded to 12 characters, the
                        // quantity with 3 decimals, the price with 1, and quantity times price
                        // with 2.
                        xTL += xTS + " " + xIC + " " +
                               (xNA + "                    ").Substring(0, 12) + " " +
                               xMN.ToString("F3").PadLeft(6) + " " +
                               xPR.ToString("F1").PadLeft(5) + "  " +
                               (xMN * xPR).ToString("F2").PadLeft(4) + xE2;
                    }
                    xTS = xR1["TOSK"].ToString().Trim();
                    xIC = xR1["KOD"].ToString().Trim();
                    xNA = xR1["NAZOV"].ToString().Trim();
                    xPR = Convert.ToDecimal(xR1["PREDAJ"]);
                    xMN = Convert.ToDecimal(xR1["MNOZ"]);
                }
                PB1.Value++;
                Functions.DoEvents();
            }
            if (String.Compare(xTS, "00") > 0 &&
                String.Compare(xIC, "00") > 0)
            {
                xDr = xDt.NewRow();
                xDr["TOSK"] = xTS;
                xDr["KOD"] = xIC;
                xDr["NAZOV"] = xNA;
                xDr["PREDAJ"] = xPR;
                xDr["MNOZ"] = xMN;
                xDt.Rows.Add(xDr);

                xTL += xTS + " " + xIC + " " +
                       (xNA + "                    ").Substring(0, 12) + " " +
                       xMN.ToString("F3").PadLeft(6) + " " +
                       xPR.ToString("F1").PadLeft(5) + "  " +
                       (xMN * xPR).ToString("F2").PadLeft(4) + xE2;
            }

            // The total is recomputed from the grid rows, so it leaves out the skipped groups.
            xSU = 0;
            foreach (DataRow xR1 in xDt.Rows)
            {
                xSU += Convert.ToDecimal(xR1["PREDAJ"]) * Convert.ToDecimal(xR1["MNOZ"]);
            }
            xV1 = "------------------------------------------";
            xTL += xV1 + xE2 +
                   "Spolu                        " + xSU.ToString("F2").PadLeft(10) + xE2 +
                   xV1 + xE2 + xE2 + xE2 + xE2 + xE2;
            // Written as UTF-16. PBTL reads it back and converts it for printing.
            File.WriteAllText(Functions.gWD + @"INVPLU.TXT", xTL, Encoding.Unicode);

            // Print is enabled only on this path, after rows were found and the file was written.
            PBTL.IsEnabled = true;
            B1.ItemsSource = xDt.DefaultView;
            // Headers and widths are set by column index, in the order the columns were added to
            // xDt.
            B1.Columns[0].Header = " Tsk";
            B1.Columns[0].Width = 50;
            B1.Columns[1].Header = " Kod";
            B1.Columns[1].Width = 50;
            B1.Columns[2].Header = " Nazov";
            B1.Columns[2].Width = 250;
            B1.Columns[3].Header = " Mnoz";
            B1.Columns[3].Width = 50;
            B1.Columns[4].Header = " Predaj";
            B1.Columns[4].Width = 50;

            return xDt;
        }

        private void PBTL_Click(object sender, RoutedEventArgs e)
        {
            string xV;
            string xVar;
            // gPrnName is the target. A name starting with LPT or COM is handled as a port, and
            // any other name as a printer.
            xV = Functions.gPrnName;
            xVar = File.ReadAllText(Functions.gWD + @"INVPLU.TXT");
            // The report is converted through UniTo852 and written one byte per character to
            // TMPTL.TXT, which is the file actually sent.
            File.WriteAllText(Functions.gWD + @"TMPTL.TXT", Functions.UniTo852(xVar), Encoding.GetEncoding(28591));
            // A printer name shorter than 3 characters is not set up.
            if (xV.Length < 3)
            {
                MessageBox.Show("Nie je nastavena tlac");
                return;
            }
            if (xV.Substring(0, 3).ToUpper() == "LPT" || xV.Substring(0, 3).ToUpper() == "COM")
            {
                // Files go to the port in this order: NORMAL, Latin2, BOLDON, the report, then
                // STRIH.
                File.Copy(Functions.gWD + @"NORMAL.TXT", xV);
                File.Copy(Functions.gWD + @"Latin2.TXT", xV);
                File.Copy(Functions.gWD + @"BOLDON.TXT", xV);
                File.Copy(Functions.gWD + @"TMPTL.TXT", xV);
                File.Copy(Functions.gWD + @"STRIH.TXT", xV);
            }
            else
            {
                // The printer path sends BOLDON, LATIN2, the report and STRIH. NORMAL is not sent
                // here.
                RawPrinterHelper.SendFileToPrinter(xV, Functions.gWD + @"BOLDON.TXT");
                // The code-page and cut files are read from gWD, as on the port path.
                RawPrinterHelper.SendFileToPrinter(xV, Functions.gWD + @"LATIN2.TXT");
                RawPrinterHelper.SendFileToPrinter(xV, Functions.gWD + @"TMPTL.TXT");
                RawPrinterHelper.SendFileToPrinter(xV, Functions.gWD + @"STRIH.TXT");
            }
        }

        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn c = new DataGridTextColumn();
            // Only DateTime columns get a dd/MM/yyyy display. The generated column is kept, and
            // only its binding format is changed.
            if (e.PropertyType == typeof(DateTime))
            {
                c = e.Column as DataGridTextColumn;
                if (c != null)
                    c.Binding.StringFormat = "{0:dd/MM/yyyy}";
            }
        }
    }
}
