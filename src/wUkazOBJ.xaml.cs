/*
 * Shows the lines stored in bistrobj for one order number, which is passed to the constructor and
 * queried when the window loads; a Close button dismisses the window.
 */
using PgSQLSW;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    public partial class WUkazOBJ : Window
    {
        /// <summary>
        /// Order number from the constructor; it is trimmed and quote-escaped when it goes into the
        /// query.
        /// </summary>
        protected string cCisO;
        public WUkazOBJ(string xCisObj)
        {
            InitializeComponent();
            cCisO = xCisObj;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DataTable tabb = Functions.oPG.MSD("select id,cisobj,tosk,kod,nazov,mnoz,predaj,dako from " +
                            "bistrobj where cisobj='" + cCisO.Trim().Replace("'", "''") + "'");
            // A null result counts as an empty order: a message is shown and the window closes.
            if (tabb != null)
            {
                this.B1.ItemsSource = tabb.DefaultView;
                Functions.SetHeader(this.B1, 20);
                Functions.DoEvents();
            }
            else
            {
                MessageBox.Show("Prazdna objednavka.");
                this.Close();
            }
        }

        private void PBCL_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
