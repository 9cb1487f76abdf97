/*
 * Shows the items of one table, whose name comes from the window Title, with each row's line
 * total, and reports the user's choice in cUloz. Loading fills the grid or shows an empty-table
 * notice. The save button sets cUloz to "A" and the close button sets it to "N" before closing.
 * Closing any other way leaves cUloz empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    public partial class UkazOS : Window
    {
        public string cUloz;

        public UkazOS()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the first eight characters of the trimmed title name the table, and a trimmed
            // title shorter than eight characters throws here.
            string cStol = Title.Trim().Substring(0, 8);
            cUloz = "";

            if (cStol.Length > 0)
            {
                if (Functions.oPG.IsTable(cStol))
                {
                    // SPOLU is computed per row as MNOZ*PREDAJ, so a quantity of 2 at 1.50 gives
                    // 3.00.
                    B1.ItemsSource = Functions.oPG.MSD("SELECT ID,DATUM,CAS,TOSK,KOD,NAZOV,MNOZ,PREDAJ,MNOZ*PREDAJ AS SPOLU FROM " + cStol + " ORDER BY ID").DefaultView;
                    Functions.SetHeader(B1);

                    // Headers and widths are set by position after SetHeader, following the SELECT
                    // order; SPOLU keeps its generated header.
                    B1.Columns[0].Header = " Id"; B1.Columns[0].Width = 35;
                    B1.Columns[1].Header = " Datum"; B1.Columns[1].Width = 80;
                    B1.Columns[2].Header = " Cas"; B1.Columns[2].Width = 50;
                    B1.Columns[3].Header = " Tosk"; B1.Columns[3].Width = 35;
                    B1.Columns[4].Header = " Kod"; B1.Columns[4].Width = 35;
                    B1.Columns[5].Header = " Nazov"; B1.Columns[5].Width = 190;
                    B1.Columns[6].Header = " Mnoz"; B1.Columns[6].Width = 65;
                    B1.Columns[7].Header = " Predaj"; B1.Columns[7].Width = 65;

                    // A table that exists but has no rows gets the same notice as a missing one.
                    if (B1.Items.Count == 0)
                    {
                        OZNAM.Content = "Stôl je prázdny.";
                        Functions.DoEvents();
                    }
                }
                else
                {
                    OZNAM.Content = "Stôl je prázdny.";
                    Functions.DoEvents();
                }
            }
        }

        private void PBSA_Click(object sender, RoutedEventArgs e)
        {
            // Uses the whole trimmed title, unlike the load, so any nonempty title lets the save
            // choice through.
            string cStol = Title.Trim();
            if (cStol.Length > 0)
            {
                cUloz = "A";
                Close();
            }
        }

        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn textColumn = new DataGridTextColumn();
            if (e.PropertyType == typeof(DateTime))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                    textColumn.Binding.StringFormat = "{0:dd/MM/yyyy}";
            }

            // Integer columns are shown with no decimals.
            if (e.PropertyType == typeof(int))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                    textColumn.Binding.StringFormat = "F0";
            }

            if (e.PropertyType == typeof(Double))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                {
                    // The alignment 10 pads each value on the left to ten characters, so 3.5 shows
                    // as "      3.50".
                    textColumn.Binding.StringFormat = "{0,10:F2}";
                    textColumn.HeaderStyle = Functions.SetHeader2Center();
                    textColumn.Width = 70;
                }
            }

            if (e.PropertyType == typeof(Decimal))
            {
                textColumn = e.Column as DataGridTextColumn;
                if (textColumn != null)
                {
                    // Decimal values, such as the SPOLU totals, get the same padded two-decimal
                    // format and width as Double ones.
                    textColumn.Binding.StringFormat = "{0,10:F2}";
                    textColumn.HeaderStyle = Functions.SetHeader2Center();
                    textColumn.Width = 70;
                }
            }
        }

        private void PBCL_Click(object sender, RoutedEventArgs e)
        {
            // "N" tells a caller the close button was used, as opposed to "A" from PBSA_Click or
            // an empty value.
            cUloz = "N";
            Close();
        }
    }
}
