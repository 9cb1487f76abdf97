/*
 * Asks for a quantity for the table item it is given, starting at and capped by one less than the
 * item's current quantity. Plus and minus step the value by one. OK hands the text back through
 * Functions.gMessage with commas turned into dots. Closing any other way leaves gMessage empty, as
 * cleared on load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RestV25PG
{
    public partial class PRMNOZ : Window
    {
        protected decimal nMnozMax;
        protected STOL oSt;

        public PRMNOZ(STOL xSt)
        {
            InitializeComponent();
            oSt = xSt;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            NAZOV.Content = oSt.NAZOV;
            // For example, an item with MNOZ 5 gives a start and cap of 4.
            nMnozMax = oSt.MNOZ - 1M;
            MNOZ.Text = nMnozMax.ToString().Trim();
            Functions.gMessage = "";
        }

        private void MNOZ_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool lChar = false;
            // A dot or comma is accepted only if the box does not already hold one; every other
            // key must be a digit.
            if (e.Text == "." && !((TextBox)sender).Text.Contains(".")) lChar = true;
            if (e.Text == "," && !((TextBox)sender).Text.Contains(",")) lChar = true;
            if (!(char.IsDigit(e.Text, e.Text.Length - 1) | lChar)) e.Handled = true;
        }

        private void PBPL_Click(object sender, RoutedEventArgs e)
        {
            decimal nMnoz;
            // A failed parse leaves 0, so plus then sets 1 whenever the cap is at least 1.
            decimal.TryParse(MNOZ.Text.Replace(".", ","), out nMnoz);
            if (nMnoz < nMnozMax) MNOZ.Text = (nMnoz + 1M).ToString().Replace(",", ".");
        }

        private void PBMI_Click(object sender, RoutedEventArgs e)
        {
            decimal nMnoz;
            decimal.TryParse(MNOZ.Text.Replace(".", ","), out nMnoz);
            // Steps down only from values above 1, so 3 becomes 2 but 1 stays 1.
            if (nMnoz > 1M) MNOZ.Text = (nMnoz - 1).ToString().Replace(",", ".");
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = MNOZ.Text.Trim().Replace(",", ".");
            Close();
        }

        private void PBOK_Click(object sender, TouchEventArgs e) { }
    }
}
