/*
 * Start window of the program. On load it sets up globals, connects to the database and runs the
 * start-up checks, and its buttons open the other windows. Each window opens modally through
 * Otvor, which reconnects first. The setup buttons first ask for the administrator's password
 * through Heslo.
 */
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
            // The Bistro button is shown only when gBistro is "A"; otherwise it is collapsed and
            // takes no space.
            PBBI.Visibility = Functions.gBistro == "A" ? Visibility.Visible : Visibility.Collapsed;
            Functions.Init_PG();
            // Without a connection the window closes at once, and none of the checks below run.
            if (!Functions.oPG.Connected)
            {
                MessageBox.Show("Connection ERROR");
                Close();
                return;
            }
            Functions.ZOZGSTest();
            Functions.InitPWD();
            Functions.TestDTSetup();
            Functions.InitEfoxNet();
        }

        /// <summary>
        /// Opens a window. Some windows close and null the shared connection, so it is made
        /// again first.
        /// </summary>
        private static void Otvor<T>() where T : Window, new()
        {
            Functions.Init_PG();
            new T().ShowDialog();
        }

        /// <summary>
        /// The administrator's password, typed in PWDInput, as GetPWD reads it. GetPWD closes and
        /// nulls the shared connection; Otvor makes it again.
        /// </summary>
        private static bool Heslo()
        {
            // The connection is made before PWDInput opens and before GetPWD reads the stored
            // password.
            Functions.Init_PG();
            new PWDInput().ShowDialog();
            string cPWD = Functions.gMessage;
            // PWDInput leaves the typed password in gMessage. An empty one counts as a cancel: it
            // returns false with no message.
            if (cPWD == string.Empty)
            {
                return false;
            }
            if (cPWD != Functions.GetPWD("ADMIN"))
            {
                MessageBox.Show("Nespravne heslo.");
                return false;
            }
            return true;
        }

        /// <summary>KLSetup's changes take effect after a restart: "RESTART" ends the program.</summary>
        private void PBNS_Click(object sender, RoutedEventArgs e)
        {
            if (!Heslo())
            {
                return;
            }
            Otvor<KLSetup>();
            // KLSetup reports through gMessage, which is read after it closes.
            if (Functions.gMessage == "RESTART")
            {
                Application.Current.Shutdown();
            }
        }

        private void PBKF_Click(object sender, RoutedEventArgs e)
        {
            if (Heslo())
            {
                // ConfigSetup needs a constructor argument (the INI path under gWD), so it cannot
                // go through Otvor, and the reconnect is done here instead.
                Functions.Init_PG();
                new ConfigSetup(Functions.gWD + "RestV25PG.INI").ShowDialog();
            }
        }

        /// <summary>
        /// These setup windows open only after Heslo accepts the password. A wrong or empty
        /// password opens nothing.
        /// </summary>
        private void PBTL_Click(object sender, RoutedEventArgs e) { if (Heslo()) Otvor<NetDTSetup>(); }
        private void PBHS_Click(object sender, RoutedEventArgs e) { if (Heslo()) Otvor<ChangePWD>(); }
        private void PBPZ_Click(object sender, RoutedEventArgs e) { if (Heslo()) Otvor<MBackUpF>(); }
        private void PBFA_Click(object sender, RoutedEventArgs e) { if (Heslo()) Otvor<WColorDlg>(); }

        /// <summary>
        /// The everyday windows open without a password.
        /// </summary>
        private void PBPR_Click(object sender, RoutedEventArgs e) => Otvor<PredajFP>();
        private void PBBI_Click(object sender, RoutedEventArgs e) => Otvor<Bistro>();
        private void PBSS_Click(object sender, RoutedEventArgs e) => Otvor<SpravcaST>();
        private void PBRZ_Click(object sender, RoutedEventArgs e) => Otvor<ZozGSMob>();
        private void PBER_Click(object sender, RoutedEventArgs e) => Otvor<EfoxEndRec>();

        /// <summary>InfoWin takes a connected printer; it is disconnected after.</summary>
        private void PBIE_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            // The printer object is created here and handed to InfoWin already connected.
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
            // Disconnect is called whether or not the connection succeeded.
            oEF.EFoxDisconnect();
        }

        private void PBUC_Click(object sender, RoutedEventArgs e) => Otvor<Ucty>();
        private void PBUV_Click(object sender, RoutedEventArgs e) => Otvor<UctyVK>();
        private void PBKU_Click(object sender, RoutedEventArgs e) => Otvor<Rest24PGBC.UctyK>();
        private void PBDU_Click(object sender, RoutedEventArgs e) => Otvor<DennaUz>();
        private void PBDP_Click(object sender, RoutedEventArgs e) => Otvor<DelPol>();
        private void PBPD_Click(object sender, RoutedEventArgs e) => Otvor<PrhlDokL>();
        private void PBPL_Click(object sender, RoutedEventArgs e) => Otvor<PRHLPLU>();
        private void PBIP_Click(object sender, RoutedEventArgs e) => Otvor<PrhlPlu1>();
        private void PBOU_Click(object sender, RoutedEventArgs e) => Otvor<SpravaOU>();
        private void PBTO_Click(object sender, RoutedEventArgs e) => Otvor<Tovary25>();
        private void PBTS_Click(object sender, RoutedEventArgs e) => Otvor<TovSkup>();
        private void PBZA_Click(object sender, RoutedEventArgs e) => Otvor<MBackUpLite>();
        private void PBOA_Click(object sender, RoutedEventArgs e) => Otvor<OApp>();
    }
}
