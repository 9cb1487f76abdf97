/*
 * Takes bistro orders: lines collected in this workstation's predaj table (its name is suffixed
 * with Functions.gCPC) are saved under an order number into bistro and bistrobj, and today's
 * orders are listed in B1 for viewing or billing. Window_Loaded creates missing tables, shows the
 * pending total and loads the list. PBOK_Click stores and then empties the pending sale, and
 * PBUC_Click bills a listed order through UkazUcet and marks it in poz1. Static Functions fields
 * such as gMessage, gStol and gSaleOK are set just before a dialog opens and read after it closes.
 * The BISTRO/FILTER ini value, kept by CBFI_Click, decides whether billed orders are hidden.
 */
using PgSQLSW;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace RestV25PG
{
    public partial class Bistro : Window
    {
        public Bistro()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DataTable tabb;
            // Each workstation keeps its pending sale in its own table, predaj plus gCPC, which is
            // created here on first use so the queries below find it.
            if (!Functions.oPG.IsTable("predaj" + Functions.gCPC))
            {
                Functions.oPG.ZalTab("predaj" + Functions.gCPC, Functions.StructOBJ(), true);
            }
            tabb = Functions.oPG.MSD("select id from predaj" + Functions.gCPC);
            decimal nSum;
            string cDt = Functions.DTOCW(DateTime.Today);
            this.Title = this.Title  + "    [ " + cDt + " ]";
            // When pending lines already exist, both buttons start disabled; otherwise only
            // billing does. PBOK is enabled later by CISOBJ_TextChanged, and PBUC by a selection
            // in B1.
            if (tabb.Rows.Count > 0)
            {
                PBUC.IsEnabled = false;
                PBOK.IsEnabled = false;
                
            }
            else
            {
                PBUC.IsEnabled = false;
            }
            tabb = Functions.oPG.MSD("select sum(mnoz*predaj) from predaj" + Functions.gCPC);
            nSum = 0;
            try
            {
                // On an empty table sum() yields NULL, which comes back as DBNull.
                // Convert.ToDecimal throws on it, and the catch leaves 0, shown as 0.00.
                nSum = Convert.ToDecimal(tabb.Rows[0][0]);
            }
            catch
            {
                nSum = 0;
            }
            this.SUMA.Text = nSum.ToString("F2");
            this.CISOBJ.Focus();
            if (!Functions.oPG.IsTable("bistro"))
            {
                Functions.oPG.ZalTab("bistro", Functions.StructBistro(), true);
            }
            // Restores the check box from the saved filter. NacitajB reads the ini value itself,
            // not the check box.
            if (Functions.oIni.GetString("BISTRO", "FILTER", "") == "A") {
                this.CBFI.IsChecked = true;
            }
            NacitajB();
        }

        private void PBUC_Click(object sender, RoutedEventArgs e)
        {
            // Billing works on the order that BXSW gives for the B1 column cisobj; an empty value
            // stops here.
            string cCISOBJ = Functions.BXSW(this.B1, "cisobj");
            if (cCISOBJ == string.Empty)
                return;
            string cPoz = Functions.BXSW(this.B1, "poz1");
            // A non-empty poz1 means the order was billed before, so it is refused rather than
            // charged twice.
            if (cPoz != string.Empty)
            {
                MessageBox.Show("Tato objednavka uz bola vyuctovana, pokladnicny doklad cislo "+cPoz);
                return;
            }
            DataTable tabb = Functions.oPG.MSD("select * from bistrobj where cisobj='" +
                             (cCISOBJ ?? "").Replace("'", "''") + "'");
            // The order's lines are handed to Functions.Ucet2Tab before UkazUcet opens, with
            // gMessage set to "BI" and gStol to "Bistro".
            Functions.Ucet2Tab(tabb);
            UkazUcet wUkUc = new UkazUcet();
            Functions.gMessage = "BI";
            wUkUc.Title = "Bistro";
            Functions.gStol = "Bistro";
            wUkUc.ShowDialog();
            // Only a sale confirmed in gSaleOK marks the order. Whatever gMessage holds when the
            // dialog closes becomes poz1, and a set poz1 hides the order when the filter is on.
            if (Functions.gSaleOK)
            {
                Functions.oPG.MSQ("update bistro set poz1='" + (Functions.gMessage ?? "").Replace("'", "''") + "' where cisobj='" + (cCISOBJ ?? "").Replace("'", "''") + "'");
            }
            NacitajB();
        }

        /// <summary>
        /// Saves the sale waiting in predaj as the order CISOBJ: its row in bistro and its lines in
        /// bistrobj, then empties predaj for the next order.
        /// </summary>
        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            string cCISOBJ = this.CISOBJ.Text.Trim();
            string cCas = Functions.Time();
            if (!Functions.oPG.IsTable("bistrobj"))
            {
                Functions.oPG.ZalTab("bistrobj", Functions.StructBISOBJ(), true);
            }
            // @p0..@p8 take the following values in order. suma is the total that SumaStolu
            // computes from the pending table before that table is emptied.
            Functions.oPG.MSQ("insert into bistro (gcpc,datum,cas,cisobj,suma,zakaznik,adresa,poznamka,telefon) values (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)",
                Functions.gCPC, DateTime.Today, cCas, cCISOBJ, Functions.SumaStolu("predaj" + Functions.gCPC),
                this.ZAKAZNIK.Text.Trim(), this.ADRESA.Text.Trim(), this.POZNAMKA.Text.Trim(), this.TEL.Text.Trim());
            // Copies every pending line under this order number, stamping workstation, date and
            // time. This must run before the drop below, or the lines are lost.
            Functions.oPG.MSQ("insert into bistrobj (cisobj,tosk,kod,nazov,mnoz,predaj,stol,dako,gcpc,datum,cas,meno,mj) select @p0,tosk,kod,nazov,mnoz,predaj,stol,dako,@p1,@p2,@p3,meno,mj from predaj" + Functions.gCPC,
                cCISOBJ, Functions.gCPC, DateTime.Today, cCas);
            // Dropping and recreating the table empties it for the next order.
            Functions.oPG.MSQ("drop table predaj" + Functions.gCPC);
            Functions.oPG.ZalTab("predaj" + Functions.gCPC, Functions.StructOBJ(), true);
            this.CISOBJ.Text = "";
            this.SUMA.Text = 0m.ToString("F2");
            this.ZAKAZNIK.Text = "";
            this.ADRESA.Text = "";
            this.POZNAMKA.Text = "";
            this.TEL.Text = "";
            NacitajB();
        }

        private void NacitajB()
        {
            string cDt = Functions.DTOCW(DateTime.Today);
            string cFilter = Functions.oIni.GetString("BISTRO", "FILTER", "");
            string query1 = "select id,datum,cas,cisobj,suma,zakaznik,adresa,poznamka,telefon,poz1 from bistro " +
                    " where datum='" + cDt + "'order by id";
            if (cFilter == "A")
            {
                query1 = "select id,datum,cas,cisobj,suma,zakaznik,adresa,poznamka,telefon,poz1 from bistro " +
                    " where datum='" + cDt + "' and  poz1 is null order by id";
            }

            DataTable tab1 = Functions.oPG.MSD(query1);
            B1.ItemsSource = tab1.DefaultView;
            Functions.SetHeader(this.B1, 25);
            Functions.SetSelector(this.B1);
            // Column indexes follow the select list (id, datum, cas, cisobj, suma, zakaznik,
            // adresa). Columns from poznamka onward are not sized or renamed here.
            this.B1.Columns[0].Width = 30;
            this.B1.Columns[0].Header = " Id";
            this.B1.Columns[1].Width = 70;
            this.B1.Columns[1].Header = " Datum";
            this.B1.Columns[2].Width = 50;
            this.B1.Columns[2].Header = " Cas";
            this.B1.Columns[3].Width = 90;
            this.B1.Columns[3].Header = " Cislo obj.";
            this.B1.Columns[4].Width = 80;
            this.B1.Columns[4].Header = " Suma";
            this.B1.Columns[5].Width = 130;
            this.B1.Columns[5].Header = " Zakaznik";
            this.B1.Columns[6].Width = 130;
            this.B1.Columns[6].Header = " Adresa";
            return;
        }

        private void B1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // PBUC is enabled once the list has items, and nothing here disables it again.
            if (B1.Items.Count == 0)
                return;
            this.PBUC.IsEnabled = true;
        }

        private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridTextColumn cellTextColumn = new DataGridTextColumn();
            // Date columns are shown as day/month/year. In a .NET format string, "/" prints the
            // current culture's date separator.
            if (e.PropertyType == typeof(DateTime))
            {
                cellTextColumn = e.Column as DataGridTextColumn;
                if (cellTextColumn != null)
                {
                    cellTextColumn.Binding.StringFormat = "{0:dd/MM/yyyy}";
                }
            }
        }

        private void CISOBJ_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Needs at least five characters after trimming: "1234" leaves the button as it was,
            // and "12345" enables it. Shortening the text does not disable it again.
            if (this.CISOBJ.Text.Trim().Length > 4)
            {
                this.PBOK.IsEnabled = true;
            }
        }

        private void PBOO_Click(object sender, RoutedEventArgs e)
        {
            string cCISOBJ = Functions.BXSW(this.B1, "cisobj");
            if (cCISOBJ == string.Empty)
                return;
            new WUkazOBJ(cCISOBJ).ShowDialog();
        }

        private void PBVK_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first, so that a keyboard dialog closed without input puts an empty number
            // into CISOBJ rather than an older message.
            Functions.gMessage = "";
            VKB wKlav = new VKB();
  
            wKlav.ShowDialog();
            // Setting the text raises CISOBJ_TextChanged, which may enable saving.
            this.CISOBJ.Text = Functions.gMessage;
            Functions.DoEvents();
        }

        private void CBFI_MouseUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void CBFI_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            if (cb.IsChecked == true)
            {
                // The choice is written before reloading because NacitajB takes the filter from
                // the ini file.
                Functions.oIni.WriteString("BISTRO", "FILTER", "A");
            }
            else
            {
                Functions.oIni.WriteString("BISTRO", "FILTER", "N");
            }
            Functions.DoEvents();
            NacitajB();



        }
    }
}
