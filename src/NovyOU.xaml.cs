using System;
using System.Windows;

namespace RestV25PG
{
    /// <summary>
    /// Name and limit of a personal account. OK adds its OSUCTYZ row and its item table and leaves
    /// "A;" + the table's name in Functions.gMessage; cancel leaves "N". With a name given it is a
    /// rename: the caller removes the old row and moves the items.
    /// </summary>
    public partial class NovyOU : Window
    {
        protected string cNazov;

        public NovyOU(string xNazov)
        {
            InitializeComponent();
            cNazov = xNazov;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            NAZOV.Text = cNazov;
            Functions.gMessage = "N";
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            decimal nMaxSuma;
            if (NAZOV.Text.Trim().Length == 0)
            { MessageBox.Show("Nie je zadany nazov."); return; }
            try
            { nMaxSuma = Convert.ToDecimal(MAXSUMA.Text.Trim().Replace(".", ",")); }
            catch
            { MessageBox.Show("Nespravna max. suma."); return; }
            // OSUCET is C15: "OU" and the time to the second make a new name of 14 characters.
            string cNazTab = "OU" + DateTime.Now.ToString("yyMMddHHmmss");
            Functions.oPG.MSQ("INSERT INTO OSUCTYZ (NAZOV,DATOTV,SUMA,SUMAUCT,NAZTAB,MAXSUMA) VALUES (@p0,@p1,0,0,@p2,@p3)",
                NAZOV.Text.Trim(), DateTime.Today, cNazTab, nMaxSuma);
            Functions.oPG.ZalTab(cNazTab, Functions.StructPredaj(), true);
            Functions.gMessage = "A;" + cNazTab;
            Close();
        }

        private void PBNO_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "N";
            Close();
        }
    }
}
