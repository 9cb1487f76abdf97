/*
 * Lets the user tick product groups from table TSK. On load it reads the preselected codes from
 * Functions.gMessage and then clears it. It lists each TSK row as a check box tagged with its
 * code, and ticks those whose code is in the incoming set. OK writes the ticked codes back to
 * gMessage. Closing any other way leaves gMessage empty, because Window_Closing clears it unless
 * OK has set lOK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    /// <summary>
    /// Picker of product groups (table TSK). The current list comes in through Functions.gMessage
    /// and the chosen one goes out the same way: TSK codes joined with "," and ended with ","
    /// (e.g. "01,02,"), or "" when cancelled.
    /// </summary>
    public partial class WVybTSK : Window
    {
        /// <summary>
        /// Set only by OK; Window_Closing reads it to decide whether gMessage keeps the result.
        /// </summary>
        protected bool lOK;

        public WVybTSK()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string cIn = Functions.gMessage;
            // Cleared, so closing without OK returns "" (cancelled).
            Functions.gMessage = "";
            lOK = false;

            // Codes are compared whole, so "1" is not pre-checked by "10".
            HashSet<string> oIn = new HashSet<string>();
            // Accepts ';' as well as ',', so "01;02" also preselects both codes; empty and blank
            // entries are dropped.
            foreach (string c in (cIn ?? "").Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (c.Trim().Length > 0) oIn.Add(c.Trim());
            }

            LB.Items.Clear();
            DataTable oDT = null;
            if (Functions.oPG.IsTable("TSK"))
            {
                oDT = Functions.oPG.MSD("SELECT KOD,NAZOV FROM TSK ORDER BY KOD");
            }
            // With no TSK table or a null query result the list stays empty, so OK then returns
            // "".
            if (oDT == null) return;
            foreach (DataRow oR in oDT.Rows)
            {
                string cKod = oR["KOD"].ToString().Trim();
                if (cKod.Length == 0) continue;
                CheckBox oCB = new CheckBox();
                // PadRight(4) lines the names up for codes of up to four characters; longer codes
                // push the name right.
                oCB.Content = cKod.PadRight(4) + oR["NAZOV"].ToString().Trim();
                oCB.Tag = cKod;
                oCB.IsChecked = oIn.Contains(cKod);
                oCB.Margin = new Thickness(2);
                LB.Items.Add(oCB);
            }
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            string cRet = "";
            foreach (object o in LB.Items)
            {
                CheckBox oCB = o as CheckBox;
                if (oCB != null && oCB.IsChecked == true)
                {
                    cRet = cRet + oCB.Tag.ToString() + ",";
                }
            }
            // Nothing ticked gives "", the same as a cancel.
            Functions.gMessage = cRet;
            lOK = true;
            Close();
        }

        private void PBST_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void PBVS_Click(object sender, RoutedEventArgs e)
        {
            SetAll(true);
        }

        private void PBZI_Click(object sender, RoutedEventArgs e)
        {
            SetAll(false);
        }

        private void SetAll(bool lVal)
        {
            foreach (object o in LB.Items)
            {
                CheckBox oCB = o as CheckBox;
                if (oCB != null) oCB.IsChecked = lVal;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!lOK) Functions.gMessage = "";
        }

    }
}
