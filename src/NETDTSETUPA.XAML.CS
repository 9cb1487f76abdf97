using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.ComponentModel;

namespace RestV25PG
{
    public partial class NetDTSetupA : Window
    {
        protected bool lDisconnect;
        protected String cAdd;
        protected string xTMP;
        protected bool lEdit;
        public NetDTSetupA()
        {
            InitializeComponent();
        }
        private static string SqlText(string cText)
        {
            return cText == null ? "" : cText.Replace("'", "''");
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lEdit = false;
            DataTable dt;
            String cSql = "";

            if (Functions.oPG == null)
            {
                Functions.oPG = new PgSQLSW.PGConnection();
                Functions.oPG.PgConnect();
                if (Functions.oPG.Connected)
                {
                    this.Close();
                    return;
                }
            }
            if (!Functions.oPG.IsTable("DTSETUPA"))
            {
                Functions.oPG.ZalTab("DTSETUPA", Functions.StructDTA(), true);
            }
            else
            {
                dt = Functions.oPG.MSD("SELECT * FROM DTSETUPA");
                if (dt.Columns.Count < 14)
                {
                    cSql = "ALTER TABLE IF EXISTS dtsetupa RENAME TO dtsetupatmp";
                    Functions.oPG.MSQ(cSql);
                    Functions.oPG.ZalTab("dtsetupa", Functions.StructDTA(), true);
                    cSql = "INSERT INTO dtsetupa SELECT * FROM dtsetupatmp";
                    Functions.oPG.MSQ(cSql);
                    Functions.oPG.MSQ("DROP TABLE dtsetupatmp");
                }
            }
            NacitajDT();
            MDisable();
        }
        private void NacitajDT()
        {
            DataTable oDr;
            oDr = Functions.oPG.MSD("SELECT *" +
                             "  FROM DTSETUPA" +
                             "  ORDER BY ID");
            B1.ItemsSource = oDr.DefaultView;
            UprColl();
        }
        private void PBAD_Click(object sender, RoutedEventArgs e)
        {
            ID.Text = "";
            MEnable();
            ID.Text = "";
            NAZOV.Text = "";
            TCPIP.Text = "";
            PORT.Text = "";
            VTSK.Text = "";
            POSUNH.Text = "0";
            POSUND.Text = "0";
            POLPOR.Text = "N";
            NAZOV.Focus();
            cAdd = "A";
        }

        private void PBOP_Click(object sender, RoutedEventArgs e)
        {
            String cID = "";

            cID = Functions.BXSW(B1, "ID");
            if (cID.Length == 0)
            {
                return;
            }
            MEnable();
            ID.Text = cID;
            NAZOV.Text = Functions.BXSW(B1, "NAZOV");
            PORT.Text = Functions.BXSW(B1, "PORT");
            TCPIP.Text = Functions.BXSW(B1, "TCPIP");
            VTSK.Text = Functions.BXSW(B1, "TLTOSK");
            OWIDTH.Text = Functions.BXSW(B1, "OWIDTH");
            POSUNH.Text = Functions.BXSW(B1, "POSUNH");
            POSUND.Text = Functions.BXSW(B1, "POSUND");
            POLPOR.Text = Functions.BXSW(B1, "POLPOR");
            if (Functions.BXSW(B1, "STRIH") == "A")
            {
                CBCUT.IsChecked = true;
            }
            else
            {
                CBCUT.IsChecked = false;
            }
            if (Functions.BXSW(B1, "POZ").Length > 1)
            {
                String cEd;
                cEd = Functions.BXSW(B1, "POZ").Substring(0, 2).ToUpper();
                if (cEd == "DW")
                {
                    CBDW.IsChecked = true;
                }
                else
                {
                    CBDW.IsChecked = false;
                }
            }
            NAZOV.Focus();
            cAdd = "N";
        }
        private void PBDE_Click(object sender, RoutedEventArgs e)
        {
            String cID = "";

            cID = Functions.BXSW(B1, "ID");
            if (cID.Length == 0)
            {
                return;
            }
            if (Functions.TextBoxAN("Tlac...", "Skutocne chcete vymazat " + Functions.BXSW(B1, "NAZOV").Trim() + " zo zoznamu tlace?") == "Ano")
            {
                Functions.oPG.MSQ("DELETE FROM DTSETUPA" +
                                               "  WHERE ID='" + SqlText(cID) + "'");
                Functions.oPG.MSQ("DROP TABLE OBJPOZ" + Functions.gCPC);
                NacitajDT();
                lEdit = true;
            }
        }
        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            String cStrih = "N";
            String cDW = "";
            String cOW = "42";
            String cPOSUNH = "4";
            String cPOSUND = "4";
            String cPOLPOR = "N";

            if (CBCUT.IsChecked == true)
            {
                cStrih = "A";
            }
            if (CBDW.IsChecked == true)
            {
                cDW = "DW";
            }
            if (OWIDTH.Text.Trim().Length > 1)
            {
                cOW = OWIDTH.Text.Trim();
            }
            cPOSUNH = POSUNH.Text.Trim();
            cPOSUND = POSUND.Text.Trim();
            cPOLPOR = POLPOR.Text.Trim();
            if (ID.Text.Trim().Length == 0)
            {
                //Add
                Functions.oPG.MSQ("INSERT INTO DTSETUPA (NAZOV,PORT,TCPIP,TLTOSK,STRIH,POZ,OWIDTH,POSUNH,POSUND,POLPOR)" +
                                         " VALUES ('" + SqlText(NAZOV.Text.Trim()) + "','" + SqlText(PORT.Text.Trim()) + "','" +
                                                        SqlText(TCPIP.Text.Trim()) + "','" + SqlText(VTSK.Text.Trim()) + "','" +
                                                        cStrih + "','" + cDW + "','" + SqlText(cOW) + "','" +
                                                        SqlText(cPOSUNH) + "','" + SqlText(cPOSUND) + "','" + SqlText(cPOLPOR) + "')");
            }
            else
            {
                //Edit
                Functions.oPG.MSQ("UPDATE DTSETUPA SET NAZOV='" + SqlText(NAZOV.Text.Trim()) +
                                                        "',TCPIP='" + SqlText(TCPIP.Text.Trim()) +
                                                        "', PORT='" + SqlText(PORT.Text.Trim()) +
                                                        "',TLTOSK='" + SqlText(VTSK.Text.Trim()) +
                                                        "',STRIH='" + cStrih +
                                                        "', POZ='" + cDW +
                                                        "', OWIDTH='" + SqlText(cOW) + "'" +
                                  "  WHERE ID='" + SqlText(ID.Text.Trim()) + "'");
                Functions.oPG.MSQ("UPDATE DTSETUPA" +
                                        " SET POSUNH='" + SqlText(cPOSUNH) +
                                        "',POSUND='" + SqlText(cPOSUND) +
                                        "', POLPOR='" + SqlText(cPOLPOR) + "'" +
                                      "    WHERE ID='" + SqlText(ID.Text.Trim()) + "'");
            }
            NacitajDT();
            MDisable();
            Functions.oIni.WriteString("MAIN", "TLOBJ", "A");
            lEdit = true;
        }
        private void PBVT_Click(object sender, RoutedEventArgs e)
        {
            WVybTl tl = new WVybTl();

            tl.ShowDialog();
            PORT.Text = tl.PRNNAME.Text.Trim();
        }
        private void PBST_Click(object sender, RoutedEventArgs e)
        {
            MDisable();
        }
        private void UprColl()
        {
            Functions.SetHeader(B1);
            B1.Columns[0].Width = 50;
            B1.Columns[0].Header = " Id";
            B1.Columns[1].Width = 100;
            B1.Columns[1].Header = " Nazov";
            B1.Columns[2].Width = 80;
            B1.Columns[2].Header = " IP adr.";
            B1.Columns[3].Width = 100;
            B1.Columns[3].Header = " Port";
            B1.Columns[4].Width = 50;
            B1.Columns[4].Header = " Strih";
            B1.Columns[5].Width = 90;
            B1.Columns[5].Header = " Tlacit ";
            B1.Columns[6].Width = 40;
            B1.Columns[6].Header = " Poz. ";
        }
        private void MDisable()
        {
            ID.Text = "";
            NAZOV.Text = "";
            PORT.Text = "";
            TCPIP.Text = "";
            VTSK.Text = "";
            OWIDTH.Text = "";
            POSUNH.Text = "0";
            POSUND.Text = "0";
            POLPOR.Text = "N";
            NAZOV.IsEnabled = false;
            PORT.IsEnabled = false;
            VTSK.IsEnabled = false;
            PBOK.IsEnabled = false;
            PBST.IsEnabled = false;
            CBCUT.IsEnabled = false;
            OWIDTH.IsEnabled = false;
        }
        private void MEnable()
        {
            NAZOV.IsEnabled = true;
            PORT.IsEnabled = true;
            VTSK.IsEnabled = true;
            PBOK.IsEnabled = true;
            PBST.IsEnabled = true;
            CBCUT.IsEnabled = true;
            OWIDTH.IsEnabled = true;
        }

        private void PBVTSK_Click(object sender, RoutedEventArgs e)
        {
            Functions.gMessage = VTSK.Text.Trim();
            WVybTSK tsk = new WVybTSK();
            tsk.ShowDialog();
            if (Functions.gMessage != string.Empty)
            {
                VTSK.Text = Functions.gMessage;
                Functions.DoEvents();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        private void PBTT_Click(object sender, RoutedEventArgs e)
        {
            string cIP;
            string cTlac;

            cIP = Functions.BXSW(B1, "ID");
            if (cIP == string.Empty)
            {
                MessageBox.Show("Nie je vybrana polozka obsahujuca tlaciaren pre tlac.");
                return;
            }
            cIP = Functions.BXSW(B1, "TCPIP");
            cTlac = "";
            cTlac = "Skuska tlace na tlaciarni " + cIP + Functions.gcNr +
                            "Skuska tlace na tlaciarni " + cIP + Functions.gcNr +
                            "Skuska tlace na tlaciarni " + cIP + Functions.gcNr +
                            "Skuska tlace na tlaciarni " + cIP + Functions.gcNr +
                            "Skuska tlace na tlaciarni " + cIP + Functions.gcNr +
                            Functions.gcNr +
                            Functions.gcNr +
                            Functions.gcNr;

            System.IO.File.WriteAllText(System.IO.Directory.GetCurrentDirectory() + @"\TestTlace.TXT", cTlac);
            RawPrinterHelper.SendFileToPrinter(cIP, System.IO.Directory.GetCurrentDirectory() + @"\TestTlace.TXT");
            RawPrinterHelper.SendFileToPrinter(cIP, System.IO.Directory.GetCurrentDirectory() + @"\STRIH.TXT");

            MessageBox.Show("Do tlaciarne " + cIP + " bol odostany test.");
        }
    }
}
