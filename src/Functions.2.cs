using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RestV25PG
{

    public partial class WNumKl1 : Window
    {
        public WNumKl1()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = SUMA.Text.Trim().Replace(".", ",");
            Close();
        }

        private void NX_Click(object sender, RoutedEventArgs e)
        {
            Button vButton;

            string cB1 = SUMA.Text.Trim();

            vButton = (Button)sender;
            string x1 = vButton.Content.ToString();

            if (x1 == "C")
            {
                SUMA.Text = "";
                SUMA.Focus();
                Functions.DoEvents();
            }
            else if (x1 == "Del")
            {
                if (cB1.Length > 0)
                {
                    SUMA.Text = cB1.Substring(0, cB1.Length - 1);
                }
                SUMA.Select(SUMA.Text.Length, 0);
                SUMA.Focus();
                Functions.DoEvents();
            }
            else
            {
                if (x1 == ".")
                {
                    if (cB1.IndexOf(".") == -1)
                    {
                        InsertText(x1);
                    }
                }
                else
                {
                    InsertText(x1);
                }

                SUMA.Focus();
                Functions.DoEvents();
            }
        }

        private void InsertText(string sTextToInsert)
        {
            int newPos = SUMA.CaretIndex;
            int x = SUMA.SelectionLength;

            if (sTextToInsert.Length == 0)
            {
                string strNew1 = SUMA.Text.Substring(0, newPos - 1);
                string strNew2 = SUMA.Text.Substring(newPos);
                SUMA.Text = strNew1 + strNew2;
                SUMA.CaretIndex = newPos - 1;
                SUMA.Cursor = Cursors.AppStarting;
                return;
            }

            SUMA.SelectedText = sTextToInsert;

            if (x > 0)
            {
                SUMA.SelectionLength = 0;
            }

            SUMA.CaretIndex = newPos + 1;
            return;
        }
    }

    /// Interaction logic for FindTov.xaml
    public partial class FindTov : Window
    {
        public FindTov()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "";
            HL.Focus();
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            string x;

            if (B1.Items.Count == 1)
            {
                B1.SelectedItems.Clear();
                object asdf = B1.Items[0];
                B1.SelectedItem = asdf;
            }

            x = "";
            x = Functions.BXSW(B1, "ID");
            if (x != string.Empty)
            {
                Functions.gMessage = Functions.BXSW(B1, "TOSK") + ";" +
                Functions.BXSW(B1, "KOD") + ";" +
                Functions.BXSW(B1, "NAZOV") + ";" +
                Functions.BXSW(B1, "PREDAJ") + ";" +
                Functions.BXSW(B1, "DAKO");
                Close();
            }
        }

        private void HL_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (HL.Text.Trim() != string.Empty)
            {
                string x1 = "%" + HL.Text.Trim().ToLower().Replace("\\", "\\\\").Replace("'", "''") + "%";

                DataTable X;
                X = Functions.oPG.MSD("SELECT ID,TOSK,KOD,NAZOV,PREDAJ,DAKO FROM TOVAR WHERE Lower(NAZOV) LIKE " +
                "E'" + x1 + "' AND NADISP='A'");
                B1.ItemsSource = X.DefaultView;
            }
        }

        private void PBKL_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = "";
            VKB aa = new VKB();
            aa.ShowDialog();
            HL.Text = Functions.gMessage;
            Functions.gMessage = "";
        }
    }
}
