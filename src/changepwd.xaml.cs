/*
 * Shows and saves the passwords of three fixed accounts, ADMIN, ZLAVY and OBSLUHA, kept in the
 * PWDS table. Loading reads each row and shows its decrypted text, and OK encrypts each box,
 * writes it back and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
    public partial class ChangePWD : Window
    {
        public ChangePWD()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Functions.Init_PG();
            // Only the ADMIN box can be edited; the other two show their passwords but are locked.
            PWDZLAVY.IsEnabled = false;
            PWDOBSLUHA.IsEnabled = false;

            var t = Functions.oPG.MSD("SELECT * FROM PWDS WHERE USNAME='ADMIN'");
            // Rows[0] needs the account row to exist, and an empty result throws here.
            PWDADMIN.Text = Functions.MyDecrypt(t.Rows[0]["PWD"].ToString().Trim());

            t = Functions.oPG.MSD("SELECT * FROM PWDS WHERE USNAME='ZLAVY'");
            PWDZLAVY.Text = Functions.MyDecrypt(t.Rows[0]["PWD"].ToString().Trim());

            t = Functions.oPG.MSD("SELECT * FROM PWDS WHERE USNAME='OBSLUHA'");
            PWDOBSLUHA.Text = Functions.MyDecrypt(t.Rows[0]["PWD"].ToString().Trim());
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            // All three rows are rewritten, including the two locked ones, which keep the text
            // loaded at start.
            Functions.oPG.MSQ("UPDATE PWDS SET PWD='" + Functions.MyCrypt(PWDADMIN.Text.Trim()).Replace("'", "''") + "' WHERE USNAME='ADMIN'");
            Functions.oPG.MSQ("UPDATE PWDS SET PWD='" + Functions.MyCrypt(PWDZLAVY.Text.Trim()).Replace("'", "''") + "' WHERE USNAME='ZLAVY'");
            Functions.oPG.MSQ("UPDATE PWDS SET PWD='" + Functions.MyCrypt(PWDOBSLUHA.Text.Trim()).Replace("'", "''") + "' WHERE USNAME='OBSLUHA'");
            Close();
        }
    }
}
