/*
 * A WPF window that lists one day's records from a yearly UCTY table. The first button fills CBCAS
 * with the distinct CASNIK values for the picked date. The second button loads the rows and total
 * for the chosen CASNIK into B1. Selecting a row in B1 loads its items from the same year's ZOPR
 * table into B2, so a button must be pressed first to set CROK.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
namespace RestV25PG
{
    public partial class UctyVK : Window
    {
        /// <summary>
        /// Year suffix for table names, written by both button handlers and read by
        /// B1_SelectionChanged.
        /// </summary>
        protected string CROK;

        public UctyVK()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            D1.SelectedDate = DateTime.Today;
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            // The year picks the yearly table, for example 2024 gives UCTY2024; Zobraz takes it
            // again from the date it shows, and the item query reuses it.
            CROK = (D1.SelectedDate.Value.Year).ToString();
            DataTable DT;
            String DS = Functions.DTOCW(D1.SelectedDate.Value);

            // The connection is shared through Functions.oPG and opened here on first use; the
            // other handlers use it without this check, so they need this handler to have run.
            if (Functions.oPG == null)
            {
                Functions.oPG = new PgSQLSW.PGConnection();
                Functions.oPG.PgConnect();
            }
            DT = Functions.oPG.MSD("SELECT CASNIK FROM UCTY" + CROK + " WHERE DATUM='" + DS + "' ORDER BY CASNIK");
            String pCN="";
            CBCAS.Items.Clear();
            if (DT.Rows.Count > 0)
            {
                pCN = DT.Rows[0]["CASNIK"].ToString().Trim();
                // Rows come sorted, so duplicates are dropped by comparing each value with the
                // previous one. For A, A, B the second A is skipped, A is added on reaching B, and
                // the Add after the loop appends B.
                foreach (DataRow DR in DT.Rows)
                {
                    if (DR["CASNIK"].ToString().Trim() == pCN) //cas
                        continue;
                    CBCAS.Items.Add(pCN);
                    pCN = DR["CASNIK"].ToString().Trim();
                }
                CBCAS.Items.Add(pCN);
                CBCAS.SelectedIndex = 0;
            }
        }

        private void PBOK1_Click(object sender, RoutedEventArgs e)
        {
            if (CBCAS.SelectedValue == null)
                return;
            CROK = (D1.SelectedDate.Value.Year).ToString();
            String DS = Functions.DTOCW(D1.SelectedDate.Value);
            // Doubling quotes keeps an apostrophe from ending the SQL literal; TRIM on the column
            // matches the trimmed names held in CBCAS.
            String Cas = CBCAS.SelectedValue.ToString().Replace("'", "''");
            String SQL = "SELECT ID,DATUM,SUMA,SPUHR FROM UCTY" + CROK + " WHERE DATUM='" + DS + "'";
            SQL += " AND TRIM(CASNIK)='" + Cas + "'";
            DataTable dt = Functions.oPG.MSD(SQL);
            decimal dSUMA;
            dSUMA = 0;
            DataTable dt1= Functions.oPG.MSD("SELECT SUM(SUMA) FROM UCTY" + CROK + " WHERE DATUM='" + DS + "' AND TRIM(CASNIK)='" + Cas + "'");
            // SUM over no rows gives NULL, which Convert.ToDecimal cannot convert from DBNull, so
            // the catch turns that into 0.
            try { dSUMA = Convert.ToDecimal(dt1.Rows[0][0]); }
            catch { dSUMA = 0; }
            SUMA.Content = dSUMA.ToString("F2");
            B1.ItemsSource = dt.DefaultView;
        }

        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn Column = new DataGridTextColumn();
            if (e.PropertyType == typeof(DateTime))
            {
                Column = e.Column as DataGridTextColumn;
                if (Column != null)
                {
                    Column.Binding.StringFormat = "{0:dd/MM/yyyy}";
                }
            }
        }

        private void B1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (B1.Items.Count == 0)
                return;
            // The selected row's ID goes unquoted into the ZOPR query as the DOKLAD number.
            string IDC = Functions.BXSW(B1, "ID");
            if (IDC == string.Empty)
                return;
            DataTable DT = Functions.oPG.MSD("SELECT TOSK,KOD,NAZOV,MNOZ,PREDAJ,DAKO FROM ZOPR" + CROK + " WHERE DOKLAD=" + IDC);
            B2.ItemsSource = DT.DefaultView;
        }
    }
}
