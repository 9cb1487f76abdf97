/*
 * Finds an article of TOVAR by part of its name and returns the chosen row in Functions.gMessage
 * as TOSK;KOD;NAZOV;PREDAJ;DAKO. If the window closes without a choice, gMessage is left empty.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{

    /// Interaction logic for FindTov.xaml
    public partial class FindTov : Window
    {
        public FindTov()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "";
            HL.Focus();
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            string x;

            // With a single match, OK takes it without a click.
            if (B1.Items.Count == 1)
            {
                B1.SelectedItems.Clear();
                B1.SelectedItem = B1.Items[0];
            }

            x = "";
            x = Functions.BXSW(B1, "ID");
            // An empty ID means no row is selected, and the window then stays open.
            if (x != string.Empty)
            {
                Functions.gMessage = Functions.BXSW(B1, "TOSK") + ";" +
                Functions.BXSW(B1, "KOD") + ";" +
                Functions.BXSW(B1, "NAZOV") + ";" +
                Functions.BXSW(B1, "PREDAJ") + ";" +
                Functions.BXSW(B1, "DAKO");
                Close();
            }
        }

        private void HL_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (HL.Text.Trim() != string.Empty)
            {
                // The text is lowercased and matched against lowercase NAZOV with % on both sides.
                // Backslashes are doubled for the E'' literal and quotes are doubled. Only rows
                // with NADISP 'A' are listed.
                string x1 = "%" + HL.Text.Trim().ToLower().Replace("\\", "\\\\").Replace("'", "''") + "%";

                DataTable X;
                X = Functions.oPG.MSD("SELECT ID,TOSK,KOD,NAZOV,PREDAJ,DAKO FROM TOVAR WHERE Lower(NAZOV) LIKE " +
                "E'" + x1 + "' AND NADISP='A'");
                B1.ItemsSource = X.DefaultView;
            }
        }

        private void PBKL_Click(object sender, RoutedEventArgs e)
        {
            // VKB starts from the text in gMessage, so this makes it start empty. Setting HL.Text
            // afterwards runs the search.
            Functions.gMessage = "";
            new VKB().ShowDialog();
            HL.Text = Functions.gMessage;
            Functions.gMessage = "";
        }
    }
}
