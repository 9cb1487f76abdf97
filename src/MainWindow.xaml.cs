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

        private void PBOA_Click(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            new OApp().ShowDialog();
        }
    }
}
