/*
 * Shows a Yes/No prompt with the given title and message. Each button sets DialogResult to true or
 * false, which closes the window and becomes the return value of ShowDialog.
 */
using System.Windows;


namespace RestV25PG
{
    public partial class TextBoxANB : Window
    {
        //Constructor
        public TextBoxANB(string xTitle, string xMessage)
        {
            InitializeComponent();
            Title = xTitle;
            txtMessage.Text = xMessage;
        }

        //Event handlers

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
