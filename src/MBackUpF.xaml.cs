/*
 * Edits PostgreSQL connection settings and backup paths, tests the connection and runs a pg_dump
 * backup. On load, Functions.InitGlobals runs first. Connection values then come from
 * PGBCSETUP.INI in the current directory, and backup paths come from the shared Functions.oIni.
 * The test button first writes the form's connection values back to PGBCSETUP.INI, then opens an
 * Npgsql connection. If it opens, the built connection string is stored in Functions.oIni. The OK
 * button saves the backup paths, passes the form's current values to pg_dump as a child process,
 * then closes the window.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Npgsql;

namespace RestV25PG
{
    /// <summary>
    /// Interaction logic for MBackUpF.xaml
    /// </summary>
    public partial class MBackUpF : Window
    {
        public MBackUpF()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs before the Functions.oIni reads at the end of this method, which take the
            // backup paths from that shared object.
            Functions.InitGlobals();

            // The path is built from the process working directory, not the executable's folder,
            // so which file is read depends on where the program was started.
            IniFileXS oInf = new IniFileXS(Directory.GetCurrentDirectory() + "\\PGBCSETUP.INI");

            SERVER.Text = oInf.GetString("MAIN", "SERVER", "localhost");
            DBNAME.Text = oInf.GetString("MAIN", "DBNAME", "postgres");
            USERNAME.Text = oInf.GetString("MAIN", "USERNAME", "postgres");
            PWD.Text = oInf.GetString("MAIN", "PASSWORD", "0000");
            PORT.Text = oInf.GetString("MAIN", "PORT", "5432");
            MAP.Text = oInf.GetString("MAIN", "MAXAP", "0");
            CTO.Text = oInf.GetString("MAIN", "CTIMEOUT", "300");
            // Flags are stored as "A" when set, and any other stored text unchecks the box; SSL
            // defaults to checked and pooling to unchecked when the default is returned.
            string uSSL = oInf.GetString("MAIN", "USESSL", "A");
            CBSSL.IsChecked = (uSSL == "A" ? true : false);
            string POO = oInf.GetString("MAIN", "POOLING", "N");
            CBPOO.IsChecked = (POO == "A" ? true : false);

            // Backup paths are kept in the shared settings object under BACKUP, not in
            // PGBCSETUP.INI, and MBackUpLite reads the same three keys.
            BCUPDIR.Text = Functions.oIni.GetString("BACKUP", "BCUPDIR", "");
            BCFILENAME.Text = Functions.oIni.GetString("BACKUP", "BCFILENAME", "");
            BCCOMDIR.Text = Functions.oIni.GetString("BACKUP", "BCUPCOMDIR", "");

        }

        private void PBTE_Click(object sender, RoutedEventArgs e)
        {
            // Saving happens before the try block, so the typed values are kept even when the
            // connection test below fails.
            SaveToIni();
            try
            {
                NpgsqlConnectionStringBuilder oNpgb = new NpgsqlConnectionStringBuilder();
                oNpgb.Host = SERVER.Text.Trim();
                oNpgb.Database = DBNAME.Text.Trim();
                oNpgb.Username = USERNAME.Text.Trim();
                oNpgb.Password = PWD.Text.Trim();

                // Each numeric field is applied only when it parses as an int; blank or
                // non-numeric text, such as a port of "abc", leaves the builder's own value for
                // that setting instead of raising an error.
                int MPort = 0;
                if (!string.IsNullOrEmpty(PORT.Text.Trim()))
                {
                    if (int.TryParse(PORT.Text.Trim(), out MPort))
                    {
                        oNpgb.Port = MPort;
                    }
                }
                int MMaxAP = 0;
                if (!string.IsNullOrEmpty(MAP.Text.Trim()))
                {
                    if (int.TryParse(MAP.Text.Trim(), out MMaxAP))
                    {
                        oNpgb.MaxAutoPrepare = MMaxAP;
                    }
                }
                // IsChecked.Value throws when the checkbox state is null, and that exception is
                // reported by the catch below.
                oNpgb.UseSslStream = CBSSL.IsChecked.Value;
                // The 300 starting value is overwritten by TryParse, which sets 0 on failure, so
                // it only matters as a name for the default; the timeout is applied only when
                // parsing succeeds.
                int MCTimeout = 300;
                if (!string.IsNullOrEmpty(CTO.Text.Trim()))
                {
                    if (int.TryParse(CTO.Text.Trim(), out MCTimeout))
                    {
                        oNpgb.CommandTimeout = MCTimeout;
                    }
                }
                oNpgb.Pooling = CBPOO.IsChecked.Value;

                String connString = oNpgb.ToString();

                NpgsqlConnection conn = new NpgsqlConnection(connString);

                // Open throws on an unreachable host, bad credentials or a missing database, which
                // goes to the catch and leaves CONNSTR unchanged.
                conn.Open();
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    // Only a connection that actually opened has its string stored in the shared
                    // settings under MAIN/CONNSTR.
                    Functions.oIni.WriteString("MAIN", "CONNSTR", connString);
                    MessageBox.Show("Connection test  succesful.");
                }
                conn.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR");
            }
        }

        /// <summary>
        /// Writes each connection field as typed, untrimmed, to PGBCSETUP.INI; checkboxes become
        /// "A" when checked and "N" when unchecked or null, matching the reads in Window_Loaded.
        /// </summary>
        private void SaveToIni()
        {
            IniFileXS oInf = new IniFileXS(Directory.GetCurrentDirectory() + "\\PGBCSETUP.INI");

            oInf.WriteString("MAIN", "SERVER", SERVER.Text);
            oInf.WriteString("MAIN", "DBNAME", DBNAME.Text);
            oInf.WriteString("MAIN", "USERNAME", USERNAME.Text);
            oInf.WriteString("MAIN", "PASSWORD", PWD.Text);
            oInf.WriteString("MAIN", "PORT", PORT.Text);
            oInf.WriteString("MAIN", "MAXAP", MAP.Text);
            oInf.WriteString("MAIN", "CTIMEOUT", CTO.Text);
            oInf.WriteString("MAIN", "USESSL", CBSSL.IsChecked == true ? "A" : "N");
            oInf.WriteString("MAIN", "POOLING", CBPOO.IsChecked == true ? "A" : "N");
        }

        private void PBHL1_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A trailing backslash is added for the backup folder; Path.Combine in MPGBCUP
                // accepts the folder with or without it.
                BCUPDIR.Text = dialog.SelectedPath + "\\";
            }
        }

        private void PBHL2_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // No trailing backslash here, because MPGBCUP appends "\pg_dump.exe" itself.
                BCCOMDIR.Text = dialog.SelectedPath;
            }
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            // Paths are saved trimmed before the backup runs, so they persist even if pg_dump
            // fails; the backup itself reads the untrimmed text boxes.
            Functions.oIni.WriteString("BACKUP", "BCUPDIR", BCUPDIR.Text.Trim());
            Functions.oIni.WriteString("BACKUP", "BCFILENAME", BCFILENAME.Text.Trim());
            Functions.oIni.WriteString("BACKUP", "BCUPCOMDIR", BCCOMDIR.Text.Trim());

            // Uses the connection values currently shown in the form, whether or not they were
            // tested or saved. An empty result means the error was already shown, so only success
            // is announced; the window closes either way.
            string bckupf = MPGBCUP();
            if (bckupf != string.Empty)
            {
                MessageBox.Show("Databaza zalohovana do suboru " + bckupf);
            }
            this.Close();

        }

        /// <summary>
        /// Runs pg_dump and returns the target file path, or "" if starting or waiting on the
        /// process throws or pg_dump ends with an error.
        /// </summary>
        private string MPGBCUP()
        {
            // All values come straight from the form; PORT is passed as text, so a non-numeric
            // port is left for pg_dump to reject.
            string ARSer = SERVER.Text;
            string ARPort = PORT.Text;
            string ARUser = USERNAME.Text;
            string ARPswd = PWD.Text;
            string ARDbase = DBNAME.Text;

            string ARBDir = BCUPDIR.Text;
            string ARFName = BCFILENAME.Text;
            string ARComdir = BCCOMDIR.Text;

            string Carg1 = "";

            try
            {
                // pg_dump gets the password from the PGPASSWORD environment variable, which the
                // child process inherits from this process, since no password is put on the
                // command line.
                Environment.SetEnvironmentVariable("PGPASSWORD", ARPswd);
                // For example, folder "C:\B", name "pos" at 09:05:30 on 3 March 2024 gives
                // "C:\B\pos_2024_03_03_09_05.backup". This relies on MTime returning at least
                // "HH:mm".
                Carg1 = Path.Combine(ARBDir, ARFName + "_" + DateTime.Now.ToString("yyyy") + "_" + DateTime.Now.ToString("MM") + "_" + DateTime.Now.ToString("dd") + "_" + MTime().Substring(0, 5).Replace(":", "_") + ".backup");
                // Each value goes through QuoteArg, so spaces, quotes and trailing backslashes in
                // paths survive Windows argument parsing.
                string Carg2 = " -U " + QuoteArg(ARUser) + " -d " + QuoteArg(ARDbase) + " -f " + QuoteArg(Carg1) + " -h " + QuoteArg(ARSer) + " -p " + QuoteArg(ARPort);
                var myProgram = new System.Diagnostics.Process();
                // pg_dump.exe is expected directly inside the BCCOMDIR folder.
                myProgram.StartInfo.FileName = ARComdir + "\\pg_dump.exe";
                myProgram.StartInfo.Arguments = Carg2;
                // pg_dump writes the dump to the file; its errors are read before waiting, so a
                // full pipe can't block it.
                myProgram.StartInfo.RedirectStandardOutput = true;
                myProgram.StartInfo.RedirectStandardError = true;
                myProgram.StartInfo.UseShellExecute = false;
                myProgram.StartInfo.CreateNoWindow = true;
                myProgram.Start();
                string cErr = myProgram.StandardError.ReadToEnd();
                myProgram.WaitForExit();
                // Besides an exception, a non-zero exit code is what marks failure, and the stderr
                // text read earlier becomes the message.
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
        /// Quotes one argument for the Windows command-line parser. Backslashes stay literal except
        /// in two places: before a quote they are doubled plus one to escape the quote, and before
        /// the closing quote they are doubled. For example, C:\B\ becomes "C:\B\\" and a"b becomes
        /// "a\"b". Null is treated as empty and gives a pair of quotes.
        /// </summary>
        private static string QuoteArg(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            // Counts the run of backslashes not yet written; it is flushed with the right count
            // once the next character shows whether they precede a quote.
            int slashes = 0;
            foreach (char c in value ?? "")
            {
                if (c == '\\') { slashes++; continue; }
                // For n pending backslashes before a quote this writes 2n+1 (one backslash before
                // a quote gives three); before any other character it writes n unchanged.
                sb.Append('\\', c == '"' ? slashes * 2 + 1 : slashes);
                sb.Append(c);
                slashes = 0;
            }
            // Backslashes at the end sit just before the closing quote, so they are doubled to
            // keep that quote from being escaped.
            sb.Append('\\', slashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Pads a single-digit hour from the culture's long time string, e.g. "9:05:30" becomes
        /// "09:05:30", so the first five characters used in the file name are HH:mm for formats of
        /// that shape.
        /// </summary>
        private string MTime()
        {
            string fres = DateTime.Now.ToLongTimeString();
            if (fres.Length < 8) fres = "0" + fres;
            return fres;
        }
    }
}
