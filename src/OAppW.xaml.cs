/*
 * Shows an about window with version, runtime and e-kasa licence details, and lets the user switch
 * the SERVIS flag in the MAIN section between "A" (on) and "N" (off). Window_Loaded reads the flag
 * from the shared Functions.oIni and shows its state in the title. Image_MouseDown flips the flag
 * in that same ini and in Functions.gServis. DoSet flips it in SQLKLPG.INI under Functions.gWD and
 * then closes the window.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace RestV25PG {

    /// <summary>
    /// Interaction logic for OApp.xaml
    /// </summary>
    public partial class OApp : Window {
 
        public OApp() {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            string lc = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string lc1 = Functions.oIni.GetString("MAIN", "SERVIS", "N");
            string lc2 = DateTime.Today.ToShortDateString();
            // An empty licence date or serial is replaced in the shared globals themselves, so any
            // later reader of those globals also sees "Nezistene".
            if (Functions.gLicDate == string.Empty) { Functions.gLicDate = "Nezistene"; }
            if (Functions.gEFoxSerial == string.Empty) { Functions.gEFoxSerial = "Nezistene"; }
            // A SERVIS value other than "A" or "N" leaves the title as it was defined in XAML.
            if (lc1 == "A") { this.Title = "O aplikacii     Servisny mod [ ON ]"; }
            if (lc1 == "N") { this.Title = "O aplikacii     Servisny mod [ OFF ]"; }
            Functions.DoEvents();
            VER.Content = "Ver: [" + lc + "]   Last build: " + lc2 + "   " + Functions.Time();
            SysInfo.Content = "Spustene v    : " + Directory.GetCurrentDirectory() + Functions.gcNr
                            + "Net verzia    : " + Environment.Version.ToString() + Functions.gcNr
                            + "XSharp verzia  : 2.14.1.1" + Functions.gcNr
                            + "Dialect       : Core" + Functions.gcNr
                            + "EKasa vyr.cis : " + Functions.gEFoxSerial + Functions.gcNr
                            + "licencia do   : " + Functions.gLicDate;
            Functions.DoEvents();
        }

        private void DoSet(object sender, RoutedEventArgs e) {
            IniFileXS xIni = new IniFileXS(Functions.gWD + "SQLKLPG.INI");
            string lc1 = xIni.GetString("MAIN", "SERVIS", "N");
            // Any value except "A" is switched to "A", including a missing key, which reads as
            // "N".
            if (lc1 == "A") {
                xIni.WriteString("MAIN", "SERVIS", "N");
                lc1 = "N";
            } else {
                xIni.WriteString("MAIN", "SERVIS", "A");
                lc1 = "A";
            }
            Close();
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e) {
            string lc = Functions.oIni.GetString("MAIN", "SERVIS", "");
            // A missing key reads as empty, and nothing is toggled; values other than "A" or "N"
            // are also left unchanged.
            if (lc == string.Empty) { return; }
            if (lc == "A") {
                Functions.oIni.WriteString("MAIN", "SERVIS", "N");
                Functions.gServis = "N";
                this.Title = "O aplikacii     Servisny mod [ OFF ]";
            }
            if (lc == "N") {
                Functions.oIni.WriteString("MAIN", "SERVIS", "A");
                Functions.gServis = "A";
                this.Title = "O aplikacii     Servisny mod [ ON ]";
            }
            Functions.DoEvents();
        }
    }
}
