/*
 * Recomputes the stored sum of every table listed in ZOZGS while showing progress, then closes.
 * Loading starts a zero-interval timer, so the work runs on a later dispatcher tick after the
 * window is shown, and that tick runs SumaST and stops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RestV25PG
{
    public partial class RefreshStolov : Window
    {
        protected DispatcherTimer mTimer;

        public RefreshStolov()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            mTimer = new DispatcherTimer();
            mTimer.Tick += MTimer_Tick;
            mTimer.Interval = new TimeSpan(0, 0, 0);
            mTimer.Start();
        }

        private void MTimer_Tick(object sender, EventArgs e)
        {
            SumaST();
            mTimer.Stop();
            mTimer = null;
        }

        /// <summary>
        /// Puts every table's sum on the floor plan (ZOZGS), then closes.
        /// </summary>
        private void SumaST()
        {
            System.Data.DataTable oT = Functions.oPG.MSD("SELECT NAZCHAR,NAZNUM FROM ZOZGS WHERE DRUH='ST'");
            PB1.Maximum = oT.Rows.Count;
            foreach (System.Data.DataRow oR in oT.Rows)
            {
                // The table code is the NAZCHAR letter followed by NAZNUM passed through StrZero
                // with width 2, the same shape RefreshStolu in SpravcaST parses back.
                string cStol = oR["NAZCHAR"].ToString().Trim() + Functions.StrZero(Convert.ToInt32(oR["NAZNUM"]), 2);
                POP.Content = cStol;
                Functions.SumaNaStol(Functions.GetNazST(cStol));
                PB1.Value = PB1.Value + 1;
                // Called after each table so the label and progress bar changes can show while the
                // loop runs.
                Functions.DoEvents();
            }
            Close();
        }
    }
}
