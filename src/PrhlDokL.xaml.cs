/*
 * Lists sales rows from a date range, keeps only those whose payment code and VAT rate are ticked,
 * and splits each kept row's amount into net and VAT. Window_Loaded restores both dates from the
 * INI section PRHLDOK. PBOK_Click writes the dates back, queries one table per year through
 * Functions.oPG.MSD and fills a cloned table that becomes the grid's source. PBEX_Click exports
 * whatever that grid view holds, so a search has to run first. The IDOK label's "*" state, flipped
 * by IDOK_MouseDown, is read by PBOK_Click to decide whether X rows are listed.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace RestV25PG
{
    /// <summary>
    /// Interaction logic for PrhlDokL.xaml
    /// </summary>
    public partial class PrhlDokL : Window
    {
        public PrhlDokL()
        {

            InitializeComponent();
         
        }

        /// <summary>
        /// Fills the two date pickers when the window opens, so the last search range is offered
        /// again.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
           
            string xx;
            // DATOD holds the start date as the text that DTOCW produced in PBOK_Click, and CTODW
            // turns it back into a date. A missing key yields the empty default and so today's
            // date.
            xx = Functions.oIni.GetString("PRHLDOK", "DATOD", "");
            // Any exception from CTODW, such as text it cannot read, falls back to today rather
            // than leaving the picker empty.
            try
            {
                if (xx == string.Empty)
                {
                    DOD.SelectedDate = DateTime.Today;
                }
                else
                {
                    DOD.SelectedDate = Functions.CTODW(xx);
                }
            }
            catch
            {
                DOD.SelectedDate = DateTime.Today;
            }
            // Same restore for the end date, done on its own. A saved end earlier than the saved
            // start is loaded as is.
            xx = Functions.oIni.GetString("PRHLDOK", "DATDO", "");
            try
            {
                if (xx == string.Empty)
                {
                    DDO.SelectedDate = DateTime.Today;
                }
                else
                {
                    DDO.SelectedDate = Functions.CTODW(xx);
                }
            }
            catch
            {
                DDO.SelectedDate = DateTime.Today;
            }
            
            
            
        }

        /// <summary>
        /// Runs the search: saves the range, fetches rows for every year the range touches, filters
        /// them into xT, totals them and binds xT to the grid B1.
        /// </summary>
        private void PBOK_Click(object sender, RoutedEventArgs e)
        {

            System.Data.DataTable xTabd, xT;

            string s = "";

            // A cleared date picker has no date to search by.
            if (DOD.SelectedDate == null || DDO.SelectedDate == null)
            {
                MessageBox.Show("Ziadne udaje, alebo chybne zadanie vyhladavania.");
                return;
            }
            // These strings serve twice: they are what Window_Loaded reads back next time, and
            // they are what the query compares datuct against.
            string xDOD = Functions.DTOCW(DOD.SelectedDate.Value);
            string xDDO = Functions.DTOCW(DDO.SelectedDate.Value);

            // Only the start year names the first table. For example, 15 Dec 2023 to 10 Jan 2025
            // first queries zopr2023, and the loop below adds zopr2024 and zopr2025.
            string xRok = DOD.SelectedDate.Value.Year.ToString();
    
            Functions.oIni.WriteString("PRHLDOK", "DATOD", xDOD);
            Functions.oIni.WriteString("PRHLDOK", "DATDO", xDDO);

            // bezDPH and DPH are selected as copies of predaj only to give the cloned table those
            // two columns. The loop overwrites them for rows it keeps. The table name carries the
            // year of the start date; a range that crosses a year boundary then adds the rows of
            // each later year's table that exists.
            s = "select datuct,spuhr, fisdok,tosk,kod,nazov,mnoz,predaj, predaj as bezDPH, predaj as DPH, dako from zopr" + xRok + " where datuct>='" + xDOD + "' and datuct<='" + xDDO + "' order by id";
            // The exact SQL text is saved as __stm.txt in the working directory and is overwritten
            // by every search.
            System.IO.File.WriteAllText(Functions.gWD + "__stm.txt", s);
            // A null from MSD counts as no data. It also stops the year loop, so no later table is
            // queried.
            xTabd = Functions.oPG.MSD(s);
            for (int xR = DOD.SelectedDate.Value.Year + 1; xTabd != null && xR <= DDO.SelectedDate.Value.Year; xR++)
            {
                // Only the table name is swapped, so each later year uses the same columns and the
                // same date bounds. A year whose query returns null is skipped.
                xT = Functions.oPG.MSD(s.Replace("from zopr" + xRok, "from zopr" + xR.ToString()));
                // With no primary key set, Merge appends the rows after those already present.
                // Each year's block is sorted by id on its own, not across years.
                if (xT != null) { xTabd.Merge(xT); }
            }

             if( xTabd == null )
             {
                 MessageBox.Show("Ziadne udaje, alebo chybne zadanie vyhladavania.");

             }
             else
             {
           
                     
                        decimal xSum;
                        System.Data.DataRow xRow;
                        int i;

                        // Clone copies only the column schema. xT receives just the rows that pass
                        // the checks below, so the grid and the total see the filtered rows while
                        // xTabd keeps them all.
                        xT = xTabd.Clone();
                        // The bar counts source rows in this pass and is reset later for the
                        // summing pass.
                        PB1.Maximum = xTabd.Rows.Count;
                        PB1.Value = 0;

                        

                        // A row is kept only when its payment code is enabled (H by CBHOT, K by
                        // CBKAR, X by the IDOK label) and its DAKO rate box (0, 5, 19 or 23) is
                        // ticked. spuhr and DAKO each match at most one branch, so a row is added
                        // at most once. Rows with any other code or rate are dropped.
                        foreach (System.Data.DataRow xRowd in xTabd.Rows)
                        {
                            if( CBHOT.IsChecked == true )
                            {
                                if (xRowd["spuhr"].ToString().Trim() == "H")
                                {
                                    if (DPH0.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 0)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                // Copies by position. This works because the clone
                                                // has the same columns in the same order as the
                                                // source.
                                                xRow[i] = xRowd[i];
                                            }
                                            // At 0 % the net amount is the whole mnoz × predaj,
                                            // rounded as in VypDPH, and the VAT is 0.
                                            xRow["bezDPH"] = Math.Round(Convert.ToDecimal(xRowd["mnoz"]) * Convert.ToDecimal(xRowd["predaj"]), 2);
                                            xRow["DPH"] = 0;
                                            xT.Rows.Add(xRow);
                                        }
                                    }

                                    if (DPH05.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 5)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }

                                            // VypDPH overwrites the copied bezDPH and DPH of xRow
                                            // with the net and VAT of mnoz × predaj at the 5 %
                                            // factor.
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.05M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);
                                        }
                                    }
                                    if (DPH19.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 19)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            // Same split with factor 1.19. Here DAKO is the
                                            // percentage and the factor is 1 + DAKO/100.
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.19M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);

                                        }
                                    }
                                    if (DPH23.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 23)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.23M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);

                                        }
                                    }



                                }



                            }


                            // Mirrors the H branch for spuhr K under the CBKAR checkbox. The rate
                            // checks and computations are identical.
                            if (CBKAR.IsChecked == true)
                            {
                                if (xRowd["spuhr"].ToString().Trim() == "K")
                                {
                                    if (DPH0.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 0)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            xRow["bezDPH"] = Math.Round(Convert.ToDecimal(xRowd["mnoz"]) * Convert.ToDecimal(xRowd["predaj"]), 2);
                                            xRow["DPH"] = 0;
                                            xT.Rows.Add(xRow);

                                        }

                                    }


                                    if (DPH05.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 5)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.05M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);

                                        }
                                    }
                                    if (DPH19.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 19)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.19M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);

                                        }
                                    }
                                    if (DPH23.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 23)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.23M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);

                                        }
                                    }
                                }



                            }

                            // Rows with payment code "X" are listed only while the IDOK label
                            // shows "*". IDOK_MouseDown toggles it. A 0 % row here gets bezDPH and
                            // DPH as in the H and K branches.
                            if (IDOK.Content.ToString() == "*")
                            {
                                // spuhr is trimmed before comparing, as in the H and K branches,
                                // so codes padded with spaces still match.
                                if (xRowd["spuhr"].ToString().Trim() == "X")
                                {
                                    if (DPH0.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 0)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            xRow["bezDPH"] = Math.Round(Convert.ToDecimal(xRowd["mnoz"]) * Convert.ToDecimal(xRowd["predaj"]), 2);
                                            xRow["DPH"] = 0;
                                            xT.Rows.Add(xRow);
                                        }

                                    }


                                    if (DPH05.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 5)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.05M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);
                                        }
                                    }

                                    if (DPH19.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 19)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.19M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);

                                        }
                                    }
                                    if (DPH23.IsChecked == true)
                                    {
                                        if (Convert.ToInt32(xRowd["DAKO"]) == 23)
                                        {
                                            xRow = xT.NewRow();
                                            for (i = 0; i <= xT.Columns.Count - 1; i++)
                                            {
                                                xRow[i] = xRowd[i];
                                            }
                                            VypDPH(Convert.ToDecimal(xRowd["predaj"]), Convert.ToDecimal(xRowd["mnoz"]), 1.23M, xRowd["spuhr"].ToString(), xRow);
                                            xT.Rows.Add(xRow);

                                        }
                                    }


                                }
                            }
                            // The bar advances once per source row, whether the row was kept or
                            // dropped.
                            PB1.Value = PB1.Value + 1;
                            Functions.DoEvents();

                        }
                        // The total covers only kept rows and uses the gross mnoz × predaj without
                        // rounding, not the rounded bezDPH and DPH columns.
                        xSum = 0;


                        // The bar is rescaled to the kept rows for the summing pass.
                        PB1.Maximum = xT.Rows.Count;
                        PB1.Value = 0;


                       
                      
                        foreach (System.Data.DataRow xRowp in xT.Rows)
                        {
                           
                                xSum += Convert.ToDecimal(xRowp["mnoz"]) * Convert.ToDecimal(xRowp["predaj"]);
                       
                            PB1.Value = PB1.Value + 1;
                            Functions.DoEvents();
                        }



                        // The XML schema and data written here come from xTabd: every fetched row
                        // before filtering, with bezDPH and DPH still holding copies of predaj.
                        xTabd.WriteXmlSchema(Functions.gWD + "PRHLDOKS.xml");
                        xTabd.WriteXml(Functions.gWD + "PrhlDok.xml");
   

                        // F2 fixes two decimals, so a total of 12.3 shows as 12.30.
                        SUMA.Text = xSum.ToString("F2");


                        // Binding the DefaultView lets PBEX_Click get the rows back from
                        // ItemsSource as a DataView.
                        B1.ItemsSource = xT.DefaultView;

                        // Headers are set by index, so they follow the order of the select list: 0
                        // is datuct and 10 is dako. Reordering that list would put the labels on
                        // the wrong columns.
                        B1.Columns[0].Header = " Datum";
                        B1.Columns[0].Width = 60;
                        B1.Columns[1].Header = " Platba";
                        B1.Columns[1].Width = 60;
                        B1.Columns[2].Header = " Cis.blocku";
                        B1.Columns[2].Width = 60;
                        B1.Columns[3].Header = " Skupina";
                        B1.Columns[3].Width = 60;
                        B1.Columns[4].Header = " K o d";
                        B1.Columns[4].Width = 60;
                        B1.Columns[5].Header = " Nazov";
                        B1.Columns[5].Width = 260;
                        B1.Columns[6].Header = " Mnozstvo";
                        B1.Columns[6].Width = 70;
                        B1.Columns[7].Header = " Cena";
                        B1.Columns[7].Width = 60;
                        B1.Columns[8].Header = " bez DPH";
                        B1.Columns[8].Width = 60;
                        B1.Columns[9].Header = " DPH";
                        B1.Columns[9].Width = 60;
                        B1.Columns[10].Header = " % DPH";
                        B1.Columns[10].Width = 60;


            }


            

        }

        /// <summary>
        /// Called for each column the grid generates when ItemsSource is set. Only DateTime
        /// columns, here datuct, get a display format.
        /// </summary>
        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn DateColumn = new DataGridTextColumn();

            // Assign the date-formatting style to the column.
            if (e.PropertyType == typeof(DateTime))
            {
                if (e.Column is DataGridTextColumn)
                {
                    DateColumn = (DataGridTextColumn)e.Column;
                    if (DateColumn != null)
                    {
                        // Changes only the text shown in the grid. The bound values stay DateTime,
                        // and the export writes them with DateTime.ToString.
                        DateColumn.Binding.StringFormat = "{0:dd/MM/yyyy}";
                    }
                }
            }  
        }

        /// <summary>
        /// Writes the grid's current rows to PRHLDOK.txt as "~"-separated fields with a line total,
        /// and reports the grand total.
        /// </summary>
        private void PBEX_Click(object sender, RoutedEventArgs e)
        {
            string xSep = "~";
            string sLine = Environment.NewLine;
            string xTx = "";
            // Exports exactly what the grid shows, via its DataView. Before any search has run
            // there is nothing to export.
            if (B1.ItemsSource == null) { return; }
            // ToTable copies the rows the view currently exposes, in the view's order.
            System.Data.DataTable xTabd = ((System.Data.DataView)B1.ItemsSource).ToTable();
            int i = 0;
            int xCols = xTabd.Columns.Count;
            decimal s;
            decimal xRiadok;
            s = 0;

            PB1.Maximum = xTabd.Rows.Count;
            PB1.Value = 0;
            foreach (System.Data.DataRow xRowd in xTabd.Rows)
            {
                // The line total is the gross mnoz × predaj, the same figure the search summed
                // into SUMA, not bezDPH + DPH.
                xRiadok = Convert.ToDecimal(xRowd["mnoz"]) * Convert.ToDecimal(xRowd["predaj"]);

                for (i = 0; i <= xCols - 1; i++)
                {
                    // Each of the 11 columns is trimmed and followed by "~". A line therefore ends
                    // with the dako value, the total with two decimals, and "~" before the
                    // newline, e.g. ...~23~12.30~.
                    xTx += xRowd[i].ToString().Trim() + xSep;
                }
                xTx += xRiadok.ToString("F2") + xSep + sLine;

                s += xRiadok;

                PB1.Value = PB1.Value + 1;
                Functions.DoEvents();
            }

            // The whole text is built in memory and written in one call, replacing any earlier
            // export.
            System.IO.File.WriteAllText(Functions.gWD + "PRHLDOK.txt", xTx);
            // The grand total of the line totals appears as the message box caption.
            MessageBox.Show("Export do suboru PRHLDOK.TXT ukonceny.", s.ToString("F2"));
        }

        /// <summary>
        /// Flips the label between "*" and a space. The change only affects the next search, and
        /// rows already shown stay as they are.
        /// </summary>
        private void IDOK_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IDOK.Content.ToString() == "*")
            {
                IDOK.Content = " ";
            }
            else
            {
                IDOK.Content = "*";
            }
            Functions.DoEvents();
        }

        /// <summary>
        /// Treats mnoz × predaj as the gross amount including VAT and writes its net and VAT parts
        /// into xRow. xDako is the factor 1 + rate.
        /// </summary>
        private void VypDPH(decimal xPrc, decimal xMno, decimal xDako, string xSpu, System.Data.DataRow xRow)
        {

            decimal xBez;
            xBez = 0;
            decimal xCelk;
            xCelk = 0;

            xCelk = xMno * xPrc;

            // Example: mnoz 2 × predaj 6.15 at 1.23 gives gross 12.30, net 10.00 and VAT 2.30.
            xBez = xCelk / xDako;
            xRow["bezDPH"] = Math.Round(xBez, 2);
            // VAT is computed from the net before rounding and then rounded on its own. Math.Round
            // with no mode rounds halves to even. For example, 1 × 1.00 at 1.19 gives net
            // 0.840336… and so 0.84, and VAT 0.159663… and so 0.16.
            xRow["dph"] = Math.Round((xCelk - xBez), 2);


        }
        /// <summary>
        /// Rounds an amount to the nearest 0.05 from the last digit of its two-decimal text: 1.21
        /// gives 1.20, 1.23 gives 1.25, 1.27 gives 1.25 and 1.28 gives 1.30. A last digit of 0 or 5
        /// returns the input unchanged.
        /// </summary>
        private decimal xEkasaRound(decimal xDec)
        {
            decimal xRet;
            xRet = 0;

            string s, z;
            int iDL, xZ;
            s = xDec.ToString("F2").Trim();
            iDL = s.Length - 1;
            z = s.Substring(iDL);
            // xZ is the hundredths digit of the F2 text. F2 rounds first, but the arithmetic below
            // works on xDec itself, so the result is a multiple of 0.05 only when xDec has at most
            // two decimals.
            xZ = Convert.ToInt16(z);

            if (xZ == 5 || xZ == 0)
            {
                return xDec;
            }
            else
            {
                // Digits 1–2 move down to the lower 0 and 6–7 down to 5. Digits 3–4 move up to 5
                // and 8–9 up to the next 0. For example, 1.28 becomes (128 + 10 − 8) / 100 = 1.30.
                if (xZ < 3)
                { xRet = ((xDec * 100) - xZ) / 100; }
                else if (xZ > 2 && xZ < 5)
                { xRet = ((xDec * 100) + 5 - xZ) / 100; }
                else if (xZ > 5 && xZ < 8)
                { xRet = ((xDec * 100) - (xZ - 5)) / 100; }
                else if (xZ > 7)
                { xRet = ((xDec * 100) + (10 - xZ)) / 100; }
                else
                {
                    xRet = xDec;
                }
                return xRet;
            }




        }
    }
}
