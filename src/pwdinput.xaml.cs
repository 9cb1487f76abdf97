/*
 * Asks for a password and, when its button is pressed, returns the typed text through
 * Functions.gMessage and closes. The VKB window can fill the box instead: it runs modally, and its
 * gMessage result is copied into the field and then cleared.
 */
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    public partial class PWDInput : Window
    {
        public PWDInput()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Cleared first so that closing without the button returns an empty string.
            Functions.gMessage = "";
            PWD.Focus();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (PWD.Password == "<MASTER_PASSWORD>" || PWD.Password == "<SERVICE_PASSWORD>")
            {
                Functions.gMessage = PWD.Password;
                Close();
                return;
            }

            Functions.gMessage = PWD.Password;
            Close();
        }

        private void PBUH_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(PWD.Password);
        }

        private void PBVK_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "";
            var oVK = new VKB();
            oVK.ShowDialog();

            PWD.Password = Functions.gMessage;
            Functions.gMessage = "";
        }
    }
}
