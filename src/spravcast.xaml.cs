/*
 * Manages the open items of one chosen table. The user picks a table, sees its rows in the grid,
 * and can delete one item or all of them. Deleted rows go through the scratch table TMPDELPOL, are
 * stamped with the current date and time, and are appended to a per-year log table named DELPOL
 * plus the year, which is created on load if missing. After each deletion the grid is reloaded and
 * the table's SUMA in ZOZGS is reset or recomputed. Closing runs RefreshStolov to recompute every
 * table's sum.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    public partial class SpravcaST : Window
    {
        public SpravcaST()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string cRok = DateTime.Today.Year.ToString();
            Functions.Init_PG();

            if (!Functions.oPG.IsTable("DELPOL" + cRok))
            {
                Functions.oPG.ZalTab("DELPOL" + cRok, Functions.StructDelPol(), true);
            }
        }

        private void PBALL_Click(object sender, RoutedEventArgs e)
        {
            string cRok = DateTime.Today.Year.ToString();
            // VSTOL1 holds the table code set by VS1_Click, and GetNazST gives the item table name
            // used in the SQL below.
            var cST = Functions.GetNazST(VSTOL1.Text);

            if (Functions.TextBoxAN("", "Skutočne chcete vymazať všetky položky?") == "Ano")
            {
                // A leftover scratch table is dropped first because SELECT INTO fails when its
                // target already exists.
                if (Functions.oPG.IsTable("TMPDELPOL"))
                    Functions.oPG.MSQ("DROP TABLE TMPDELPOL");

                // Rows are copied out before the item table is dropped, so they survive to be
                // logged.
                Functions.oPG.MSQ("SELECT TOSK,KOD,NAZOV,MNOZ,PREDAJ,DATUM,CAS,STOL INTO TMPDELPOL FROM " + cST);
                // DATUM and CAS are overwritten with the deletion moment, replacing the values
                // copied from the item table.
                Functions.oPG.MSQ("UPDATE TMPDELPOL  SET DATUM='" + Functions.DTOCW(DateTime.Today) + "',CAS='" + Functions.Time() + "'");
                // The item table is dropped rather than emptied, then rebuilt empty from
                // StructPredaj below.
                Functions.oPG.MSQ("DROP TABLE " + cST);
                Functions.oPG.MSQ("INSERT INTO DELPOL" + cRok + " (TOSK,KOD,NAZOV,MNOZ,PREDAJ,DATUM,CAS,STOL) SELECT TOSK,KOD,NAZOV,MNOZ,PREDAJ,DATUM,CAS,STOL FROM TMPDELPOL");
                Functions.oPG.MSQ("DROP TABLE TMPDELPOL");
                Functions.oPG.ZalTab(cST, Functions.StructPredaj(), true);

                NacitajST();
                // true zeroes SUMA directly, since no items remain.
                RefreshStolu(true);
            }
        }

        private void PBDE_Click(object sender, RoutedEventArgs e)
        {
            string cPId;
            string cRok = DateTime.Today.Year.ToString();
            cPId = Functions.BXSW(B1, "ID");

            // An empty ID from BXSW ends the handler before any prompt.
            if (cPId == String.Empty) return;

            if (Functions.TextBoxAN("", "Skutočne chcete vymazať položku " + Functions.BXSW(B1, "NAZOV").Trim() + " ?") == "Ano")
            {
                var cST = Functions.GetNazST(VSTOL1.Text);
                if (Functions.oPG.IsTable("TMPDELPOL"))
                    Functions.oPG.MSQ("DROP TABLE TMPDELPOL");

                // Follows the same copy, stamp, delete and log steps as PBALL_Click, limited to
                // one ID, and keeps the item table.
                Functions.oPG.MSQ("SELECT TOSK,KOD,NAZOV,MNOZ,PREDAJ,DATUM,CAS,STOL INTO TMPDELPOL FROM " + cST + " WHERE ID=" + cPId);
                Functions.oPG.MSQ("UPDATE TMPDELPOL SET DATUM='" + Functions.DTOCW(DateTime.Today) + "',CAS='" + Functions.Time() + "'");
                Functions.oPG.MSQ("DELETE FROM " + cST + " WHERE ID=" + cPId);
                Functions.oPG.MSQ("INSERT INTO DELPOL" + cRok + "  (TOSK,KOD,NAZOV,MNOZ,PREDAJ,DATUM,CAS,STOL) SELECT TOSK,KOD,NAZOV,MNOZ,PREDAJ,DATUM,CAS,STOL FROM TMPDELPOL");
                Functions.oPG.MSQ("DROP TABLE TMPDELPOL");

                NacitajST();
                // false recomputes SUMA from the remaining rows.
                RefreshStolu(false);
            }
        }

        private void RefreshStolu(bool lDrop)
        {
            string cStol = VSTOL1.Text;
            // Splits the code into its letter and two-digit number to find the ZOZGS row, so 'A05'
            // gives NAZCHAR='A' AND NAZNUM=5; a code shorter than three characters throws here.
            string cWhere = " DRUH='ST' AND NAZCHAR='" + cStol.Substring(0, 1) + "' AND NAZNUM=" + Convert.ToInt32(cStol.Substring(1, 2)).ToString();

            if (lDrop)
            {
                try
                {
                    Functions.oPG.MSQ("UPDATE ZOZGS SET SUMA=0 WHERE " + cWhere);
                }
                catch
                {
                    MessageBox.Show("Nepodarilo sa upravit sumu v zozname stolov.");
                }
            }
            else
            {
                decimal nSpolu = 0;
                var cST = Functions.GetNazST(cStol);
                // COALESCE makes a table with no rows sum to 0 instead of NULL.
                DataTable tTable = Functions.oPG.MSD("SELECT COALESCE(SUM(MNOZ*PREDAJ),0) From " + cST);
                try
                {
                    nSpolu = Convert.ToDecimal(tTable.Rows[0][0]);
                }
                catch
                {
                    MessageBox.Show("Nepodarilo sa upravit sumu v zozname stolov.");
                    return;
                }

                // F2 keeps two decimals, and the comma swap turns a decimal comma such as 12,50
                // into the SQL form 12.50.
                Functions.oPG.MSQ("UPDATE ZOZGS SET SUMA=" + nSpolu.ToString("F2").Replace(",", ".") + " WHERE " + cWhere);
            }
        }

        private void NacitajST()
        {
            string cST = Functions.GetNazST(VSTOL1.Text);
            string cPrem = "ID,NAZOV,PREDAJ,MNOZ,DAKO,TOSK,KOD";
            // Columns are addressed by position, so their order follows this SELECT list; TOSK and
            // KOD keep their generated headers.
            B1.ItemsSource = Functions.oPG.MSD("SELECT " + cPrem + " FROM " + cST + " ORDER BY ID").DefaultView;
            B1.Columns[0].Header = " ID";
            B1.Columns[0].Width = 50;
            B1.Columns[1].Header = " Nazov";
            B1.Columns[1].Width = 220;
            B1.Columns[2].Header = " Predaj";
            B1.Columns[2].Width = 50;
            B1.Columns[3].Header = " Mnoz";
            B1.Columns[3].Width = 50;
            B1.Columns[4].Header = " Dako";
            B1.Columns[4].Width = 50;
        }

        private void VS1_Click(object sender, RoutedEventArgs e)
        {
            var cStol = MVybStol();
            if (cStol.Length > 0)
            {
                string cST = Functions.GetNazST(cStol);
                // A table is loaded only if its item table exists and has at least one row;
                // otherwise VSTOL1 keeps the previous table.
                if (!Functions.oPG.IsTable(cST)) return;

                var aData = Functions.oPG.MSD("SELECT ID FROM " + cST + " ORDER BY ID");
                if (aData.Rows.Count == 0) return;
                VSTOL1.Text = cStol; NacitajST();
            }
        }

        private string MVybStol()
        {
            string cNaz = "";
            var oVS = new WVybStol();
            oVS.ShowDialog();
            // WVybStol reports the choice through its Title, read after the modal dialog closes;
            // the caller treats an empty title as no choice.
            cNaz = oVS.Title.ToString();
            return cNaz;
        }

        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn textColumn = new DataGridTextColumn();
            // Only DateTime columns are reformatted, as day/month/year.
            if (e.PropertyType == typeof(DateTime))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                    textColumn.Binding.StringFormat = "{0:dd/MM/yyyy}";
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs modally, so every table's sum is recomputed before this window finishes
            // closing.
            new RefreshStolov().ShowDialog();
        }
    }
}
