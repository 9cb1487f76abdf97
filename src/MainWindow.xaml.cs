using System.Windows;

namespace RestV25PG
{
    /// <summary>
    /// Start window: sets the program up and opens the windows that nothing else opens.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Functions.InitGlobals();
            PBBI.Visibility = Functions.gBistro == "A" ? Visibility.Visible : Visibility.Collapsed;
            Functions.Init_PG();
            if (!Functions.oPG.Connected)
            {
                MessageBox.Show("Connection ERROR");
                Close();
                return;
            }
            Functions.ZOZGSTest();
            Functions.InitPWD();
            Functions.TestDTSetup();
            if (Functions.oIni.GetString("MAIN", "EKASA", "A") == "A")
            {
                Functions.InitEfoxNet();
            }
        }

        private void PBPR_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            new PredajFP().ShowDialog();
        }

        private void PBBI_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            new Bistro().ShowDialog();
        }

        private void PBSS_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            new SpravcaST().ShowDialog();
        }

        private void PBRZ_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            new ZozGSMob().ShowDialog();
        }

        private void PBER_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            new EfoxEndRec().ShowDialog();
        }

        /// <summary>InfoWin takes a connected printer; it is disconnected after.</summary>
        private void PBIE_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            EFoxSW.EFoxMain oEF = new EFoxSW.EFoxMain();
            oEF.ConnectFP();
            if (oEF.lEFoxConnect)
            {
                new InfoWin(oEF).ShowDialog();
            }
            else
            {
                MessageBox.Show("EFox nie je pripojeny.");
            }
            oEF.EFoxDisconnect();
        }

        private void PBOA_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            new OApp().ShowDialog();
        }
    }
}
