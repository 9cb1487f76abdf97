/*
 * Reads an INI file into a four-column table shown in grid B1, lets the user edit only the value
 * column, and writes back the entries that changed. NacitajIni runs on window load and reads the
 * path given to the constructor. Each name=value line becomes one row holding its section, its
 * name, its value, and a second copy of the value in the hidden TEST column. On PBSA the grid's
 * rows are compared with that copy, only the rows whose value changed are written through
 * IniFileXS, and the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.IO;

namespace RestV25PG
{
    /// <summary>
    /// Interaction logic for ConfigSetup.xaml
    /// </summary>
    public partial class ConfigSetup : Window
    {
        protected string NameIniFile = "";
        public ConfigSetup(string _NameIniFile)
        {
            InitializeComponent();
            NameIniFile = _NameIniFile;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            NacitajIni();
        }

        private void NacitajIni()
        {
            // A "[section]" header names the section of the name=value lines below it;
            // blank lines and any other line without "=" are skipped.
            string[] lines1 = System.IO.File.ReadAllLines(NameIniFile);
            DataTable dt = new DataTable("MyINI");
            dt.Columns.Add(new DataColumn("SEKCIA", typeof(String)));
            dt.Columns.Add(new DataColumn("NAZOV", typeof(string)));
            dt.Columns.Add(new DataColumn("OBSAH", typeof(string)));
            dt.Columns.Add(new DataColumn("TEST", typeof(string)));
            DataRow row;
            string cNazov = "";
            string[] pole = null;

            foreach (string lines in lines1)
            {
                // The blank check comes first, so Substring(0,1) never runs on an empty line. A
                // line starting with spaces before "[" is not treated as a header, and without "="
                // it is skipped.
                if (lines.Trim().Length == 0 || (lines.Substring(0,1) != "[" && lines.IndexOf("=") < 0))
                {
                    continue;
                }
                if (lines.Substring(0,1) == "[")
                {
                    // All square brackets are removed, so "[MAIN]" gives the section MAIN; entries
                    // above any header get an empty section.
                    cNazov = lines.Replace("[", "");
                    cNazov = cNazov.Replace("]", "");
                }
                else
                {
                    // Only the first "=" separates the name; a value may contain "=" itself.
                    pole = lines.Split(new char[] { '=' }, 2);
                    row = dt.NewRow();
                    row["SEKCIA"] = cNazov;
                    row["NAZOV"] = pole[0];
                    row["OBSAH"] = pole[1];
                    // TEST keeps the value as it was read, and PBSA compares against it to find
                    // edits.
                    row["TEST"] = pole[1];
                    dt.Rows.Add(row);
                }
            }
            
            // The column indices below follow the DataTable column order SEKCIA, NAZOV, OBSAH,
            // TEST, so only OBSAH stays editable.
            this.B1.ItemsSource = dt.DefaultView;
            this.B1.Columns[0].Header = " Skupia";
            this.B1.Columns[0].Width = 130;
            this.B1.Columns[0].IsReadOnly = true;
            this.B1.Columns[1].Header = " Vlastnost";
            this.B1.Columns[1].Width = 180;
            this.B1.Columns[1].IsReadOnly = true;
            this.B1.Columns[2].Header = " Hodnota";
            this.B1.Columns[2].Width = 220;
            this.B1.Columns[3].Header = " Test";
            this.B1.Columns[3].Width = 50;
            this.B1.Columns[3].IsReadOnly = true;
            this.B1.Columns[3].Visibility = System.Windows.Visibility.Hidden;
        }

        private void PBSA_Click(object sender, RoutedEventArgs e)
        {
            DataTable dt = ((DataView)this.B1.ItemsSource).ToTable();
            var iniFile = new IniFileXS(NameIniFile);
            foreach(DataRow row in dt.Rows)
            {
                // Values are compared after trimming, so an edit that only adds or removes spaces
                // is not written. Section, name and value are all written trimmed.
                if (row["OBSAH"].ToString().Trim() != row["TEST"].ToString().Trim())
                {
                    iniFile.WriteString(row["SEKCIA"].ToString().Trim(), row["NAZOV"].ToString().Trim(), row["OBSAH"].ToString().Trim());
                }
            }
            this.Close();
        }
    }
}
