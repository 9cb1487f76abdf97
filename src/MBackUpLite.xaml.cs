/*
 * Runs a pg_dump backup using connection values from PGSETUP.INI and backup paths entered in the
 * window. On load, the three path fields are filled from the shared Functions.oIni. The OK button
 * requires all three fields to be non-blank, saves them back, and runs the backup only if
 * PGSETUP.INI exists in the current directory. MBackUp builds a dated file name, starts pg_dump
 * with quoted arguments, and shows either the file path or the error text. Once the fields pass
 * validation, the window closes whether or not the backup succeeded.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    /// <summary>
    /// Interaction logic for MBackUpLite.xaml
    /// </summary>
    public partial class MBackUpLite : Window
    {
        public MBackUpLite()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Same keys as MBackUpF uses, so paths saved in either window appear in the other.
            BCUPDIR.Text = Functions.oIni.GetString("BACKUP", "BCUPDIR", "");
            BCFILENAME.Text = Functions.oIni.GetString("BACKUP", "BCFILENAME", "");
            BCCOMDIR.Text = Functions.oIni.GetString("BACKUP", "BCUPCOMDIR", "");

        }

        private void PBHL1_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The trailing backslash is added only for the backup folder; MBackUp appends
                // "\pg_dump.exe" to the tool folder itself.
                BCUPDIR.Text = dialog.SelectedPath + "\\";
            }
        }

        private void PBHL2_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BCCOMDIR.Text = dialog.SelectedPath;
            }
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            // Each blank field stops with a message and leaves the window open; nothing is saved
            // until all three are filled.
            if (BCUPDIR.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Nie je nastaveny adresar pre ulozenie zaloh.");
                return;
            }
            if (BCFILENAME.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Nie je nastaveny nazov suboru pre ulozenie zaloh.");
                return;
            }
            if (BCCOMDIR.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Nie je nastaveny adresar obsahujuci subor pg_dump.exe.");
                return;
            }
            Functions.oIni.WriteString("BACKUP", "BCUPDIR", BCUPDIR.Text.Trim());
            Functions.oIni.WriteString("BACKUP", "BCFILENAME", BCFILENAME.Text.Trim());
            Functions.oIni.WriteString("BACKUP", "BCUPCOMDIR", BCCOMDIR.Text.Trim());

            // The existence check uses the same working-directory path that MBackUp opens, so
            // missing configuration is reported instead of running the backup.
            if (File.Exists(Directory.GetCurrentDirectory() + "\\PGSETUP.INI"))
            {
                string bckupf = MBackUp();
                if (bckupf != string.Empty)
                {
                    MessageBox.Show("Databaza zalohovana do suboru " + bckupf);
                }
            }
            else
            {
                MessageBox.Show("Nenajdeny subor s configuraciou pripojenia. [ PGSETUP.INI ]");
            }
            // Reached after either branch, so the window closes on success, on backup failure and
            // on missing configuration.
            this.Close();

        }

        /// <summary>
        /// Same backup steps as MBackUpF.MPGBCUP, but the connection values are read from
        /// PGSETUP.INI instead of the form. The result is the file path, or "" on exception or when
        /// pg_dump ends with an error.
        /// </summary>
        private string MBackUp()

        {
            // This is a different file from the PGBCSETUP.INI that MBackUpF writes, so settings
            // tested there are not used here.
            IniFileXS oInf = new IniFileXS(Directory.GetCurrentDirectory() + "\\PGSETUP.INI");

            string ARSer = oInf.GetString("MAIN", "SERVER", "localhost");
            string ARPort = oInf.GetString("MAIN", "PORT", "5432");
            string ARUser = oInf.GetString("MAIN", "USERNAME", "postgres");
            string ARPswd = oInf.GetString("MAIN", "PASSWORD", "0000");
            string ARDbase = oInf.GetString("MAIN", "DBNAME", "postgres");

            string ARBDir = BCUPDIR.Text;
            string ARFName = BCFILENAME.Text;
            string ARComdir = BCCOMDIR.Text;

            string Carg1 = "";
            string Carg2 = "";

            try
            {
                // pg_dump reads the password from PGPASSWORD, which the child process inherits
                // from this process.
                Environment.SetEnvironmentVariable("PGPASSWORD", ARPswd);
                // The name is folder, base name, _yyyy_MM_dd_HH_mm and .backup; e.g. base "pos" at
                // 14:07 gives pos_yyyy_MM_dd_14_07.backup, so backups started within the same
                // minute share one name.
                Carg1 = Path.Combine(ARBDir, ARFName + "_" + DateTime.Now.ToString("yyyy") + "_" + DateTime.Now.ToString("MM") + "_" + DateTime.Now.ToString("dd") + "_" + MTime().Substring(0, 5).Replace(":", "_") + ".backup");
                Carg2 = " -U " + QuoteArg(ARUser) + " -d " + QuoteArg(ARDbase) + " -f " + QuoteArg(Carg1) + " -h " + QuoteArg(ARSer) + " -p " + QuoteArg(ARPort);
                var myProgram = new System.Diagnostics.Process();
                myProgram.StartInfo.FileName = ARComdir + "\\pg_dump.exe";
                myProgram.StartInfo.Arguments = Carg2;
                myProgram.StartInfo.RedirectStandardOutput = true;
                myProgram.StartInfo.RedirectStandardError = true;
                myProgram.StartInfo.UseShellExecute = false;
                myProgram.StartInfo.CreateNoWindow = true;
                myProgram.Start();
                // stderr is read to the end before WaitForExit so pg_dump cannot stall on a full
                // error pipe; stdout is redirected but not read, as the dump goes to the -f file.
                string cErr = myProgram.StandardError.ReadToEnd();
                myProgram.WaitForExit();
                int nExit = myProgram.ExitCode;
                myProgram.Close();
                if (nExit != 0)
                {
                    MessageBox.Show("BackUp Error: " + cErr);
                    return "";
                }
                return Carg1;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("BackUp Error: " + Ex.ToString());
                return "";
            }

        }

        /// <summary>
        /// Wraps a value in double quotes for Windows argument parsing, escaping embedded quotes
        /// and doubling backslashes that precede a quote or the closing quote; e.g. D:\Z\ becomes
        /// "D:\Z\\" so the final quote is not escaped.
        /// </summary>
        private static string QuoteArg(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int slashes = 0;
            foreach (char c in value ?? "")
            {
                if (c == '\\') { slashes++; continue; }
                sb.Append('\\', c == '"' ? slashes * 2 + 1 : slashes);
                sb.Append(c);
                slashes = 0;
            }
            sb.Append('\\', slashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        private string MTime()
        {
            // ToLongTimeString follows the current culture; a seven-character result such as
            // 9:05:30 gets a leading zero so Substring(0, 5) in MBackUp yields HH:mm.
            string fres = DateTime.Now.ToLongTimeString();
            if (fres.Length < 8) fres = "0" + fres;
            return fres;
        }
    }
}
