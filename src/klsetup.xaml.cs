/*
 * Edits the program's settings in RestV25PG.INI in the current directory, plus a few e-kasa flags
 * kept in the shared Functions.oIni. Window_Loaded must run first, because it creates apIni and
 * fills the controls. PBOK_Click writes every control back, sets Functions.gMessage to "RESTART"
 * and closes the window. Yes/no settings are stored as "A" or "N". Other buttons pick a printer
 * from the installed list, send a test print and open helper dialogs, and a Shift press just
 * before a click decides which dialog PBHL_Click opens.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace RestV25PG {
    /// <summary>
    /// Interaction logic for KLSetup.xaml
    /// </summary>
    public partial class KLSetup : Window {
        public KLSetup() {
            InitializeComponent();
        }
        /// <summary>
        /// Settings file handle, created in Window_Loaded; the handlers that write through it
        /// assume the window has already loaded.
        /// </summary>
        protected IniFileXS apIni;
        /// <summary>
        /// Current directory with a trailing backslash, captured at load.
        /// </summary>
        protected string xWD;
        protected bool shiftPress;

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            string lcVal = String.Empty;
            xWD = Directory.GetCurrentDirectory() + "\\";
            apIni = new IniFileXS(xWD + "RestV25PG.INI");
            // Cleared on every open, so that only a confirmed save leaves "RESTART" behind.
            Functions.gMessage = "";
            shiftPress = false;
            PRNNAME.Text = apIni.GetString("MAIN", "PRNNAME", "");
            lcVal = apIni.GetString("MAIN", "PRMCUT", "");
            // Only "A" ticks a box. Boxes are never unticked here, so any other value keeps the
            // state set in XAML.
            if (lcVal == "A") { CBCUT.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "PRMCP", "");
            if (lcVal == "A") { CBCP.IsChecked = true; }
            KLIENTID.Text = apIni.GetString("MAIN", "NKLIENT", "");
            // A missing EKASA key counts as on. The three receipt options are read from
            // Functions.oIni, not apIni, and only when e-kasa is on.
            if (apIni.GetString("MAIN", "EKASA", "A") == "A") {
                CBEKASA.IsChecked = true;
                lcVal = Functions.oIni.GetString("EKASA", "HOTOVOST", "A");       // v hotovost
                if (lcVal == "A") { CBEKASAH.IsChecked = true; };
                lcVal = Functions.oIni.GetString("EKASA", "KREDIT", "N");       // v kredit
                if (lcVal == "A") { CBEKASAK.IsChecked = true; };
                lcVal = Functions.oIni.GetString("EKASA", "SEKY", "N");       // sukromny
                if (lcVal == "A") { CBEKASAS.IsChecked = true; };
            } else {
                CBEKASA.IsChecked = false;
            }
            lcVal = apIni.GetString("MAIN", "MONITOR43", "");
            if (lcVal == "A") { CB43.IsChecked = true; }
            // The size fields load as raw text, with defaults of 50, 300 and 50 when the keys are
            // missing.
            lcVal = apIni.GetString("PREDAJ", "LVTSKHEIGHT", "50");
            TSKSIZE.Text = lcVal;
            lcVal = apIni.GetString("PREDAJ", "G1C1W", "300");
            TSKWIDTH.Text = lcVal;
            lcVal = apIni.GetString("PREDAJ", "LVTOVSIZE", "50");
            TOVSIZE.Text = lcVal;
            lcVal = apIni.GetString("MAIN", "PBDUCET", "");
            if (lcVal == "A") { CBIU.IsChecked = true; }
            lcVal = apIni.GetString("PDBUCET", "OTAZKA", "");
            if (lcVal == "A") { CBOT.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "PLATIDLA", "");
            if (lcVal == "A") { CBPL.IsChecked = true; }
            lcVal = apIni.GetString("UCET", "CONFIRMCR", "");
            if (lcVal == "A") { CBCC.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "ZLAVY", "");
            if (lcVal == "A") { CBZL.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "TLOBJ", "N");
            if (lcVal == "A") { CBTL.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "TLNET", "N");
            if (lcVal == "A") { CBTN.IsChecked = true; }
            // Functions.gNaStol comes from the shared ini, while the CBSTOLY box comes from apIni,
            // so the two can differ if the files hold different values.
            Functions.gNaStol = Functions.oIni.GetString("PREDAJ", "NASTOL", "");
            lcVal = apIni.GetString("PREDAJ", "NASTOL", "N");
            if (lcVal == "A") { CBSTOLY.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "OSOBUCTY", "");
            if (lcVal == "A") { CBOU.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "DPHROZ", "0");
            DPHROZ.Text = lcVal;
            lcVal = apIni.GetString("MAIN", "DPHRZC", "");
            if (lcVal == "A") { ROZZC.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "BARCODE", "");
            if (lcVal == "A") { CBBC.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "BCAUTO", "");
            if (lcVal == "A") { CBBCAUTO.IsChecked = true; }
            lcVal = apIni.GetString("MAIN", "VAHA", "");
            if (lcVal == "A") { CBVAHA.IsChecked = true;  }
        }

        private void PBVT_Click(object sender, RoutedEventArgs e) {
            string lcVal = Functions.GetPrinters();
            // Printer names arrive as one semicolon-separated string; for example, "P1;P2" adds
            // two items and selects "P1". Items are added without clearing, so each click appends
            // the list again, and an empty string still adds one empty item.
            string[] lcT = lcVal.Split(';');
            foreach (var lcItem in lcT) {
                CBPRN.Items.Add(lcItem);
            }
            if (CBPRN.Items.Count > 0) { CBPRN.SelectedIndex = 0; }
        }

        private void CBPRN_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            // SelectedIndex is -1 when nothing is selected, which avoids reading a null
            // SelectedValue.
            if (CBPRN.SelectedIndex > -1) {
                PRNNAME.Text = CBPRN.SelectedValue.ToString();
            }
        }

        private void PBOK_Click(object sender, RoutedEventArgs e) {
            string lc;
            // Text values are trimmed but otherwise stored as typed.
            apIni.WriteString("MAIN", "PRNNAME", PRNNAME.Text.Trim());
            // IsChecked is a nullable bool, so an indeterminate box is saved as "N", the same as
            // an unticked one.
            if (CBCUT.IsChecked == true) {
                apIni.WriteString("MAIN", "PRMCUT", "A");
            } else {
                apIni.WriteString("MAIN", "PRMCUT", "N");
            }
            if (CBCP.IsChecked == true) {
                apIni.WriteString("MAIN", "PRMCP", "A");
            } else {
                apIni.WriteString("MAIN", "PRMCP", "N");
            }
            apIni.WriteString("MAIN", "NKLIENT", KLIENTID.Text.Trim());
            if (CBEKASA.IsChecked == true) {
                apIni.WriteString("MAIN", "EKASA", "A");
            } else {
                apIni.WriteString("MAIN", "EKASA", "N");
            }
            // The three receipt options are saved to Functions.oIni even when e-kasa is switched
            // off, keeping whatever ticks the boxes had.
            if (CBEKASAH.IsChecked == true) { lc = "A"; } else { lc = "N"; };                // Poskytovat E Kasa Potvrdenky - v hotovosti
            Functions.oIni.WriteString("EKASA", "HOTOVOST", lc);
            if (CBEKASAK.IsChecked == true) { lc = "A"; } else { lc = "N"; };                // Poskytovat E Kasa Potvrdenky - v kredit
            Functions.oIni.WriteString("EKASA", "KREDIT", lc);
            if (CBEKASAS.IsChecked == true) { lc = "A"; } else { lc = "N"; };                // Poskytovat E Kasa Potvrdenky - sukromny ucet
            Functions.oIni.WriteString("EKASA", "SEKY", lc);
            if (CB43.IsChecked == true) {
                apIni.WriteString("MAIN", "MONITOR43", "A");
            } else {
                apIni.WriteString("MAIN", "MONITOR43", "N");
            }
            // Sizes are written as text without any numeric check.
            lc = TSKSIZE.Text.Trim();
            apIni.WriteString("PREDAJ", "LVTSKHEIGHT", lc);
            lc = TSKWIDTH.Text.Trim();
            apIni.WriteString("PREDAJ", "G1C1W", lc);
            lc = TOVSIZE.Text.Trim();
            apIni.WriteString("PREDAJ", "LVTOVSIZE", lc);
            if (CBIU.IsChecked == true) {
                apIni.WriteString("MAIN", "PBDUCET", "A");
            } else {
                apIni.WriteString("MAIN", "PBDUCET", "N");
            }
            if (CBOT.IsChecked == true) {
                apIni.WriteString("PDBUCET", "OTAZKA", "A");
            } else {
                apIni.WriteString("PDBUCET", "OTAZKA", "N");
            }
            if (CBPL.IsChecked == true) {
                apIni.WriteString("MAIN", "PLATIDLA", "A");
            } else {
                apIni.WriteString("MAIN", "PLATIDLA", "N");
            }
            if (CBCC.IsChecked == true) {
                apIni.WriteString("UCET", "CONFIRMCR", "A");
            } else {
                apIni.WriteString("UCET", "CONFIRMCR", "N");
            }
            if (CBZL.IsChecked == true) {
                apIni.WriteString("MAIN", "ZLAVY", "A");
            } else {
                apIni.WriteString("MAIN", "ZLAVY", "N");
            }
            if (CBTL.IsChecked == true) {
                apIni.WriteString("MAIN", "TLOBJ", "A");
            } else {
                apIni.WriteString("MAIN", "TLOBJ", "N");
            }
            if (CBTN.IsChecked == true) {
                apIni.WriteString("MAIN", "TLNET", "A");
            } else {
                apIni.WriteString("MAIN", "TLNET", "N");
            }
            if (CBSTOLY.IsChecked == true) {
                apIni.WriteString("PREDAJ", "NASTOL", "A");
            } else {
                apIni.WriteString("PREDAJ", "NASTOL", "N");
            }
            if (CBOU.IsChecked == true) {
                apIni.WriteString("MAIN", "OSOBUCTY", "A");
            } else {
                apIni.WriteString("MAIN", "OSOBUCTY", "N");
            }
            // Typed non-digits are blocked by DPHROZ_PreviewTextInput. An empty field is stored as
            // an empty value rather than the load default of 0.
            apIni.WriteString("MAIN", "DPHROZ", DPHROZ.Text.Trim());
            if (ROZZC.IsChecked == true) {
                apIni.WriteString("MAIN", "DPHRZC", "A");
            } else {
                apIni.WriteString("MAIN", "DPHRZC", "N");
            }
            if (CBBC.IsChecked == true) {
                apIni.WriteString("MAIN", "BARCODE", "A");
            } else {
                apIni.WriteString("MAIN", "BARCODE", "N");
            }
            if (CBBCAUTO.IsChecked == true) {
                apIni.WriteString("MAIN", "BCAUTO", "A");
            } else {
                apIni.WriteString("MAIN", "BCAUTO", "N");
            }
            if (CBVAHA.IsChecked == true) {
                apIni.WriteString("MAIN", "VAHA", "A");
            } else {
                apIni.WriteString("MAIN", "VAHA", "N");
            }
            // The message says the changes take effect on the next start and that the program now
            // ends. Functions.gMessage is left as "RESTART" only on this save path, because
            // Window_Loaded cleared it.
            MessageBox.Show("Urobene zminy sa prejavia pri dalsom spusteni programu. Program sa teraz ukonci.", "Oznam..", MessageBoxButton.OK, MessageBoxImage.Information);
            Functions.gMessage = "RESTART";
            this.Close();
        }

        /// <summary>
        /// shiftPress is set by a Shift key press in the window and cleared by any other key. It is
        /// cleared after the Ident2IU branch runs.
        /// </summary>
        private void PBHL_Click(object sender, RoutedEventArgs e) {
            // The Shift branch opens Ident2IU modally; otherwise Functions.Identity2TXT is called
            // with an empty argument.
            if (shiftPress) {
                new Ident2IU().ShowDialog();
                shiftPress = false;
            } else {
                Functions.Identity2TXT("");
            }
        }

        private void PBCD_Click(object sender, RoutedEventArgs e) {
            // PBSParam opens modally with -1 as its argument.
            new PBSParam(-1).ShowDialog();
        }

        private void PBTT_Click(object sender, RoutedEventArgs e) {
            string lcPRN = PRNNAME.Text.Trim();
            // Without a chosen printer name there is nowhere to send the test, so it stops with a
            // message.
            if (lcPRN == string.Empty) {
                MessageBox.Show("Nie je vybrana tlaciaren.");
                return;
            }
            string lc1;
            // The test page is five identical lines naming the printer, followed by four extra
            // line breaks.
            lc1 = "Skuska tlace na tlaciarni " + lcPRN + Functions.gcNr;
            lc1 = lc1 + "Skuska tlace na tlaciarni " + lcPRN + Functions.gcNr;
            lc1 = lc1 + "Skuska tlace na tlaciarni " + lcPRN + Functions.gcNr;
            lc1 = lc1 + "Skuska tlace na tlaciarni " + lcPRN + Functions.gcNr;
            lc1 = lc1 + "Skuska tlace na tlaciarni " + lcPRN + Functions.gcNr;
            lc1 = lc1 + Functions.gcNr + Functions.gcNr + Functions.gcNr + Functions.gcNr;
            // TestTlace.TXT in the current directory is overwritten on each test and sent raw to
            // the printer, followed by STRIH.TXT from the same directory.
            File.WriteAllText(Directory.GetCurrentDirectory() + "\\TestTlace.TXT", lc1);
            RawPrinterHelper.SendFileToPrinter(lcPRN, Directory.GetCurrentDirectory() + "\\TestTlace.TXT");
            RawPrinterHelper.SendFileToPrinter(lcPRN, Directory.GetCurrentDirectory() + "\\STRIH.TXT");
            MessageBox.Show("Do tlaciarne " + lcPRN + " bol odostany test.");
        }

        private void Window_KeyDown(object sender, KeyEventArgs e) {
            // Holding Shift with key repeat keeps the flag true; pressing Shift and then any other
            // key clears it before the click.
            shiftPress = (e.Key == Key.LeftShift || e.Key == Key.RightShift);
        }

        private void RBPG_Checked(object sender, RoutedEventArgs e) {

        }

        private void DPHROZ_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            // The pattern matches any run of non-digits, so input such as "5" passes, while "," or
            // "-" is rejected by marking the event handled.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
    }
}
