/*
 * Edits a single settings record in ZOZGSA holding column and row counts plus widths and heights.
 * On load, the table is created when missing, or gets the TNUMWIDTH and TNUMHEIGHT columns when it
 * has fewer than nine columns. Nacitaj then copies the first row into the text boxes. PBOK_Click
 * writes an INSERT, or an UPDATE when a row was found, and closes the window.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Npgsql;

namespace RestV25PG
{
    public partial class ZozGSMob : Window
    {
        /// <summary>
        /// Set by Nacitaj when ZOZGSA already has a row, which switches PBOK_Click from INSERT to
        /// UPDATE.
        /// </summary>
        protected bool lUpdate = false;

		
		public ZozGSMob()
		{
			InitializeComponent();
		}

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();

            if (!Functions.oPG.IsTable("ZOZGSA"))
            {
                ZalTab();
            }
            else
            {
                // Dynamicka uprava struktury tabulky ZOZGSA
                DataTable subSel = Functions.oPG.MSD("select * from zozgsa");

                // Fewer than nine columns means the two T columns are absent; nine is the column
                // count that ZalTab creates.
                if (subSel.Columns.Count < 9)
                {
                    Functions.oPG.MSQ("ALTER TABLE zozgsa ADD tnumwidth int");
                    Functions.oPG.MSQ("ALTER TABLE zozgsa ADD tnumheight int");
                }
            }

            Nacitaj();
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            string cIStat = "INSERT INTO ZOZGSA " +
                                   "(NUMCOL,NUMROW,NUMWIDTH,NUMHEIGHT,TNUMWIDTH,TNUMHEIGHT  ) " +
                                   "VALUES (" +
                                     SqlNum(NUMCOL.Text) + "," +
                                     SqlNum(NUMROW.Text) + "," +
                                     SqlNum(NUMWIDTH.Text) + "," +
                                     SqlNum(NUMHEIGHT.Text) + "," +
                                     SqlNum(TNUMWIDTH.Text) + "," +
                                     SqlNum(TNUMHEIGHT.Text) + ")";

            if (lUpdate )
            {
                // The UPDATE has no WHERE clause, so it rewrites every row, while Nacitaj shows
                // only the first one.
                cIStat = "UPDATE ZOZGSA SET " +
                            "NUMCOL=" + SqlNum(NUMCOL.Text) + "," +
                            "NUMROW=" + SqlNum(NUMROW.Text) + "," +
                            "NUMWIDTH=" + SqlNum(NUMWIDTH.Text) + "," +
                            "NUMHEIGHT=" + SqlNum(NUMHEIGHT.Text) + "," +
                            "TNUMWIDTH=" + SqlNum(TNUMWIDTH.Text) + "," +
                            "TNUMHEIGHT=" + SqlNum(TNUMHEIGHT.Text) + "";
            }

            Functions.oPG.MSQ(cIStat);

            this.Close();
        }

        // Ciselna hodnota pre SQL prikaz
        private static string SqlNum(string cText)
        {
            decimal nVal;

            // The text is parsed with the invariant culture, so "10" stays 10, while an empty box
            // or "1,5" becomes NULL.
            if (decimal.TryParse((cText ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out nVal))
            {
                return nVal.ToString(CultureInfo.InvariantCulture);
            }

            return "NULL";
        }

        private void Nacitaj()
        {
            DataTable globObjSp = Functions.oPG.MSD("SELECT * FROM ZOZGSA");

            lUpdate = false;

            // Only the first row is read. With no rows, the boxes keep their XAML contents and
            // lUpdate stays false.
            if (globObjSp.Rows.Count > 0)
            {
                NUMCOL.Text = globObjSp.Rows[0]["NUMCOL"].ToString();
                NUMROW.Text = globObjSp.Rows[0]["NUMROW"].ToString();
                NUMWIDTH.Text = globObjSp.Rows[0]["NUMWIDTH"].ToString();
                NUMHEIGHT.Text = globObjSp.Rows[0]["NUMHEIGHT"].ToString();

                TNUMWIDTH.Text = globObjSp.Rows[0]["TNUMWIDTH"].ToString();
                TNUMHEIGHT.Text = globObjSp.Rows[0]["TNUMHEIGHT"].ToString();

                lUpdate = true;
            }
        }

        private void ZalTab()
        {
            DataTable cDBF = Functions.GetStructTable();

            // ID, the six size fields and the two POZ text columns make the nine columns checked
            // for in Window_Loaded.
            Functions.Faadd(cDBF, "ID", "N", 6, 0);
            Functions.Faadd(cDBF, "NUMCOL", "N", 6, 0);
            Functions.Faadd(cDBF, "NUMROW", "N", 6, 0);
            Functions.Faadd(cDBF, "NUMWIDTH", "N", 6, 0);
            Functions.Faadd(cDBF, "NUMHEIGHT", "N", 6, 0);
            Functions.Faadd(cDBF, "TNUMWIDTH", "N", 6, 0);
            Functions.Faadd(cDBF, "TNUMHEIGHT", "N", 6, 0);
            Functions.Faadd(cDBF, "POZ1", "C", 20, 0);
            Functions.Faadd(cDBF, "POZ2", "C", 20, 0);

            Functions.oPG.ZalTab("ZOZGSA", cDBF, true);
        }
    }
}
