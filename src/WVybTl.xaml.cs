using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RestV25PG
{
    /// <summary>
    /// Picker of an installed Windows printer (Functions.GetPrinters). The caller reads the choice
    /// from PRNNAME after ShowDialog; a cancel leaves PRNNAME empty.
    /// </summary>
    public partial class WVybTl : Window
    {
        protected bool lOK;

        public WVybTl()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string cPrn = "";
            lOK = false;
            PRNNAME.Text = "";
            LB.Items.Clear();
            try
            {
                cPrn = Functions.GetPrinters();
            }
            catch (Exception)
            {
                cPrn = "";
            }
            // GetPrinters returns the names joined with ";" and ended with ";".
            foreach (string c in cPrn.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (c.Trim().Length > 0) LB.Items.Add(c.Trim());
            }
        }

        private void LB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LB.SelectedIndex > -1) PRNNAME.Text = LB.SelectedItem.ToString();
        }

        private void LB_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (LB.SelectedIndex > -1) Vyber();
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            Vyber();
        }

        private void PBST_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Vyber()
        {
            if (PRNNAME.Text.Trim().Length == 0) return;
            lOK = true;
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel or the window's close box: nothing chosen.
            if (!lOK) PRNNAME.Text = "";
        }

    }
}
