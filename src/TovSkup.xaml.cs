/*
 * Maintains product groups in the TSK table. The list in B1 is reloaded after every change; the
 * edit fields are unlocked by add or edit and are cleared and locked by cancel or save. An empty
 * ID field means a new group, and a filled one means an update of that row. Saving also copies the
 * group's NADISP flag to every TOVAR row whose TOSK equals the group code. The window opens its
 * own database connection when none exists yet.
 */
using PgSQLSW;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RestV25PG
{
    public partial class TovSkup : Window
    {
        public TovSkup()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Connects only if no other window has done so. On failure, oPG is set back to null so
            // a later window tries again, and this one closes.
            if (Functions.oPG == null)
            {
                Functions.oPG = new PGConnection();
                Functions.oPG.PgConnect();
                if (!Functions.oPG.Connected)
                {
                    MessageBox.Show("Connection ERROR");
                    Functions.oPG = null;
                    this.Close();
                    return;
                }
            }
            this.Title += "    Provider [ PG ]";
            if (!Functions.oPG.IsTable("tsk"))
            {
                Functions.oPG.ZalTab("TSK", Functions.StructTSK(), true);
            }
            NacitajTsk();
            MDisable();
        }

        private void PBAD_Click(object sender, RoutedEventArgs e)
        {
            this.ID.Text = "";
            Menable();
            this.KOD.Focus();
        }

        private void PBOP_Click(object sender, RoutedEventArgs e)
        {
            // Editing keeps the code locked, because saving matches goods in TOVAR by this code
            // and the update statement never changes KOD.
            string lID = Functions.BXSW(this.B1, "ID");
            if (lID.Length == 0)
                return;
            Menable();
            this.KOD.IsEnabled = false;
            this.ID.Text = lID;
            this.KOD.Text = Functions.BXSW(this.B1, "KOD");
            this.NAZOV.Text = Functions.BXSW(this.B1, "NAZOV");
            // NADISP holds "A" or "N"; only "A" ticks the box.
            if (Functions.BXSW(this.B1, "NADISP") == "A")
                this.CBNADISP.IsChecked = true;
            else
                this.CBNADISP.IsChecked = false;
            this.NAZOV.Focus();
        }

        private void PBDE_Click(object sender, RoutedEventArgs e)
        {
            string lID = Functions.BXSW(this.B1, "ID");
            string lQry = "";
            if (lID.Length == 0)
                return;
            // Deletes only after TextBoxAN answers "Ano"; any other answer leaves the group in
            // place.
            if (Functions.TextBoxAN("Vyradenie..",
                "Skutočne chcete vyradiť skupinu " + Functions.BXSW(this.B1, "NAZOV") + "?") != "Ano")
                return;
            lQry = "DELETE FROM TSK WHERE ID=" + lID;
            Functions.oPG.MSQ(lQry);
            NacitajTsk();
        }

        private void PBST_Click(object sender, RoutedEventArgs e)
        {
            MDisable();
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            string lQry = "";
            string lNadisp = "N";
            if (this.KOD.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Nie je zadany KOD skupiny.");
                return;
            }
            // Codes "0" and "00" are refused. KOD_PreviewTextInput already limits typing to
            // digits.
            if ((this.KOD.Text.Trim() == "0") || (this.KOD.Text.Trim() == "00"))
            {
                MessageBox.Show("KOD nemoze byt 0 albo 00.");
                return;
            }
            if (this.CBNADISP.IsChecked == true)
                lNadisp = "A";
            else
                lNadisp = "N";
            // A new group is inserted only when its code is not yet in TSK. An existing group,
            // found by ID, changes only its name and flag.
            if (this.ID.Text.Trim().Length == 0)
            {
                DataTable tab1 = Functions.oPG.MSD("SELECT KOD FROM TSK WHERE KOD='" +
                   this.KOD.Text.Trim().Replace("'", "''") + "'");
                if (tab1.Rows.Count > 0)
                {
                    MessageBox.Show("Kod " + this.KOD.Text.Trim() + " je uz zaradeny.");
                    return;
                }
                lQry = "INSERT INTO TSK (KOD,NAZOV,NADISP) VALUES ('" +
                       this.KOD.Text.Trim().Replace("'", "''") + "','" +
                       this.NAZOV.Text.Trim().Replace("'", "''") + "','" +
                       lNadisp + "')";
            }
            else
            {
                lQry = "UPDATE TSK SET NAZOV='" +
                       this.NAZOV.Text.Trim().Replace("'", "''") + "', NADISP='" +
                       lNadisp + "' WHERE ID=" + this.ID.Text.Trim();
            }
            Functions.oPG.MSQ(lQry);
            // Runs for both add and edit, so every good in the group follows the group's flag. For
            // example, ticking the box sets NADISP='A' on all TOVAR rows with that TOSK.
            lQry = "UPDATE TOVAR SET NADISP='" +
                   lNadisp + "' WHERE TOSK='" +
                   this.KOD.Text.Trim().Replace("'", "''") + "'";
            Functions.oPG.MSQ(lQry);
            NacitajTsk();
            MDisable();
        }

        private void NacitajTsk()
        {
            this.B1.ItemsSource = Functions.oPG.MSD("SELECT ID,KOD,NAZOV,NADISP FROM TSK " +
                "ORDER BY KOD").DefaultView;
            Functions.SetHeader(this.B1);
        }

        private void MDisable()
        {
            // Clearing ID returns the form to add mode for the next save.
            this.ID.Text = "";
            this.KOD.Text = "";
            this.NAZOV.Text = "";
            this.CBNADISP.IsChecked = false;
            this.KOD.IsEnabled = false;
            this.NAZOV.IsEnabled = false;
            this.CBNADISP.IsEnabled = false;
            this.PBST.IsEnabled = false;
            this.PBOK.IsEnabled = false;
        }

        private void Menable()
        {
            this.KOD.IsEnabled = true;
            this.NAZOV.IsEnabled = true;
            this.CBNADISP.IsEnabled = true;
            this.PBST.IsEnabled = true;
            this.PBOK.IsEnabled = true;
        }

        private void KOD_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the last character of the input is checked: "7" passes, and "a" is swallowed by
            // setting Handled.
            if (char.IsDigit(e.Text, e.Text.Length - 1))
                return;
            e.Handled = true;
        }

        private void PBIM_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
