/*
 * A numeric keypad window for typing an amount into the SUMA text box, one button press at a time.
 * Every keypad button goes to one click handler, which clears, deletes or inserts based on the
 * button's caption. The OK button hands the text back through Functions.gMessage and closes the
 * window.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RestV25PG
{

    public partial class WNumKl1 : Window
    {
        public WNumKl1()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            // The amount is trimmed and its dots become commas, so "3.5" is returned as "3,5".
            Functions.gMessage = SUMA.Text.Trim().Replace(".", ",");
            Close();
        }

        private void NX_Click(object sender, RoutedEventArgs e)
        {
            Button vButton;

            string cB1 = SUMA.Text.Trim();

            vButton = (Button)sender;
            // The button's caption decides the action, which lets one handler serve the whole
            // keypad.
            string x1 = vButton.Content.ToString();

            if (x1 == "C")
            {
                SUMA.Text = "";
                SUMA.Focus();
                Functions.DoEvents();
            }
            else if (x1 == "Del")
            {
                // Del drops the last character, not the one at the caret, so "123" becomes "12",
                // and then the caret moves to the end.
                if (cB1.Length > 0)
                {
                    SUMA.Text = cB1.Substring(0, cB1.Length - 1);
                }
                SUMA.Select(SUMA.Text.Length, 0);
                SUMA.Focus();
                Functions.DoEvents();
            }
            else
            {
                if (x1 == ".")
                {
                    // A decimal point is added only while the text has none yet.
                    if (cB1.IndexOf(".") == -1)
                    {
                        InsertText(x1);
                    }
                }
                else
                {
                    InsertText(x1);
                }

                SUMA.Focus();
                Functions.DoEvents();
            }
        }

        private void InsertText(string sTextToInsert)
        {
            int newPos = SUMA.CaretIndex;
            int x = SUMA.SelectionLength;

            if (sTextToInsert.Length == 0)
            {
                string strNew1 = SUMA.Text.Substring(0, newPos - 1);
                string strNew2 = SUMA.Text.Substring(newPos);
                SUMA.Text = strNew1 + strNew2;
                SUMA.CaretIndex = newPos - 1;
                SUMA.Cursor = Cursors.AppStarting;
                return;
            }

            // Setting SelectedText replaces any selected text, or inserts at the caret when
            // nothing is selected.
            SUMA.SelectedText = sTextToInsert;

            if (x > 0)
            {
                SUMA.SelectionLength = 0;
            }

            // The caret is put one past its old position, so "12" with the caret at 1 plus "5"
            // gives "152" with the caret at 2.
            SUMA.CaretIndex = newPos + 1;
            return;
        }
    }
}
