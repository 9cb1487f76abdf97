/*
 * Shows the sales lines stored in the yearly delpol table for a chosen date range, with the sum of
 * quantity times price shown in SUMA. Both date pickers start at today, and the PostgreSQL
 * connection is set up on load. Pressing OK runs two queries over the same date range: one fills
 * grid B1 and the other computes the sum. When the grid gets its rows, B1_AutoGeneratingColumn
 * formats each new column by its data type, and PBOK_Click then renames and resizes the columns by
 * position.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System.Printing;


namespace RestV25PG
{
    public partial class DelPol : Window
    {
        public DelPol()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            D1.SelectedDate = DateTime.Today;
            D2.SelectedDate = DateTime.Today;
            Functions.Init_PG();
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            string D1s = Functions.DTOCW(D1.SelectedDate.Value);
            string D2s = Functions.DTOCW(D2.SelectedDate.Value);
            // The table name takes its year suffix from the start date only, so a range is read
            // from that one year's table.
            string tabx = D1.SelectedDate.Value.Year.ToString();
            DataTable oDt = new DataTable();
            DataTable oDtm = new DataTable();
            oDt = Functions.oPG.MSD("select * from delpol" + tabx + " where datum>='" + D1s + "' and datum<='" + D2s + "'");
            oDtm = Functions.oPG.MSD("select sum(mnoz*predaj) from delpol" + tabx +
                                       " where datum>='" + D1s + "' and datum<='" + D2s + "'");
            decimal Sucet = 0;
            // An empty range makes the SUM return NULL, which Convert.ToDecimal rejects, and a
            // missing row throws on Rows[0]; the catch turns both cases into 0.00.
            try { Sucet = Convert.ToDecimal(oDtm.Rows[0][0]); } catch { Sucet = 0; }
            SUMA.Text = Sucet.ToString("F2");
            B1.ItemsSource = oDt.DefaultView;
            Functions.SetHeader(B1, 30);
            Functions.SetSelector(B1, true);
            // Headers are set by position, so this assumes the delpol table has at least nine
            // columns in this order. The widths set here replace the widths of 70 given to numeric
            // columns during auto-generation.
            B1.Columns[0].Header = " Id"; B1.Columns[0].Width = 50;
            B1.Columns[1].Header = " Tsk"; B1.Columns[1].Width = 40;
            B1.Columns[2].Header = " Kod"; B1.Columns[2].Width = 40;
            B1.Columns[3].Header = " Nazov"; B1.Columns[3].Width = 230;
            B1.Columns[4].Header = " Mnoz"; B1.Columns[4].Width = 90;
            B1.Columns[5].Header = " Cena"; B1.Columns[5].Width = 90;
            B1.Columns[6].Header = " Datum"; B1.Columns[6].Width = 70;
            B1.Columns[7].Header = " Cas"; B1.Columns[7].Width = 60;
            B1.Columns[8].Header = " Stol"; B1.Columns[8].Width = 30; 
        }

        /// <summary>
        /// Runs once for each column the grid generates from the DataTable. Only text columns of
        /// the four listed types get a format; other columns keep the grid's defaults.
        /// </summary>
        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn oColumnDate = new DataGridTextColumn();
            if (e.PropertyType == typeof(System.DateTime))
            {
                oColumnDate = e.Column as DataGridTextColumn;
                // In a custom date format, "/" is replaced by the current culture's date
                // separator.
                if (oColumnDate != null) { oColumnDate.Binding.StringFormat = "{0:dd/MM/yyyy}"; }
            }
            if (e.PropertyType == typeof(System.Int32))
            {
                oColumnDate = e.Column as DataGridTextColumn;
                if (oColumnDate != null) { oColumnDate.Binding.StringFormat = "F0"; }
            }

            if (e.PropertyType == typeof(System.Double))
            {
                oColumnDate = e.Column as DataGridTextColumn;
                // "{0,10:F3}" right-aligns the value in 10 characters with three decimals, so 2.5
                // shows as "     2.500".
                if (oColumnDate != null) { oColumnDate.Binding.StringFormat = "{0,10:F3}"; oColumnDate.HeaderStyle = Functions.SetHeader2Center(); oColumnDate.Width = 70; }
            }
            if (e.PropertyType == typeof(System.Decimal))
            {
                oColumnDate = e.Column as DataGridTextColumn;
                if (oColumnDate != null) { oColumnDate.Binding.StringFormat = "{0,10:F3}"; oColumnDate.HeaderStyle = Functions.SetHeader2Center(); oColumnDate.Width = 70; }
            }

        }
    }
}
