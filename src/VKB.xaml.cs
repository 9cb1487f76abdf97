/*
 * On-screen keyboard that edits the text box MT. It starts from the text in Functions.gMessage and
 * clears it. OK puts the edited text back, while closing any other way leaves gMessage empty. Each
 * key inserts its caption at the caret through InsertText, so shift only has to swap the letter
 * captions; a few captions are commands instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RestV25PG
{
	/// <summary>
	/// Interaction logic for VKB.xaml - on-screen keyboard
	/// </summary>
	public partial class VKB : Window
	{
		private Brush bForeColor;
		public VKB()
		{
			this.InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			MT.Text = Functions.gMessage;
			MT.Focus();
			Functions.gMessage = "";
			// Keeps the original text color, which is restored when the hide box is cleared.
			bForeColor = MT.Foreground;
		}

		private void KLOK_Click(object sender, RoutedEventArgs e)
		{
			// The typed text is returned in gMessage.
			Functions.gMessage = MT.Text;
			this.Close();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			Button oButton = (Button)sender;
			// The key's caption is what gets typed, so the case shown after shift is the case
			// inserted.
			string sNR = oButton.Content.ToString();
			if (sNR == "Medzera")
			{
				sNR = " ";
			}
			if (sNR == "BackSpace")
			{
				// Backspace does nothing when the box is empty or holds only spaces. Otherwise the
				// empty string tells InsertText to delete.
				if (MT.Text.Trim() == string.Empty) { return; }
				sNR = "";
			}
			if (sNR == "Reset")
			{
				MT.Clear();
			}
			else
			{
				if (sNR == "Enter")
				{
					// Enter inserts Functions.gcNr as the line break.
					sNR = Functions.gcNr;
				}
				InsertText(sNR);
				MT.Focus();
				Functions.DoEvents();
			}
		}

		private void InsertText(string sTextToInsert)
		{//Function for Insert - Delete text in TextBox
			int selectionIndex = MT.CaretIndex;
			int selectionLength = MT.SelectionLength;

			if (sTextToInsert.Length == 0)
			{
				// Deletes the one character before the caret, ignoring any selection; nothing
				// happens at the start. Example: "abc" with caret 2 becomes "ac" with caret 1.
				if (selectionIndex == 0) { return; }
				string sbefore = MT.Text.Substring(0, selectionIndex - 1);
				string safter = MT.Text.Substring(selectionIndex);

				MT.Text = sbefore + safter;
				MT.CaretIndex = selectionIndex - 1;
				MT.Cursor = System.Windows.Input.Cursors.AppStarting;
			}
			else
			{
				// Replaces the selection, or inserts at the caret, then moves the caret one past
				// its old place. Example: "abc" with caret 1 and "x" gives "axbc" with caret 2.
				MT.SelectedText = sTextToInsert;
				if (selectionLength > 0)
				{
					MT.SelectionLength = 0;
				}
				MT.CaretIndex = (selectionIndex + 1);
			}
		}

		private void KLSHIFT_Click(object sender, RoutedEventArgs e)
		{
			// SHIFT's caption, "off" or "on", holds the shift state.
			if (SHIFT.Content.ToString() == "off")
			{
				ShiftUpper();
				SHIFT.Content = "on";
			}
			else
			{
				ShiftLow();
				SHIFT.Content = "off";
			}
			Functions.DoEvents();
		}

		private void ShiftLow()
		{
			KLľ.Content = "ľ";
			KLš.Content = "š";
			KLč.Content = "č";
			KLť.Content = "ť";
			KLž.Content = "ž";
			KLý.Content = "ý";
			KLá.Content = "á";
			KLí.Content = "í";
			KLé.Content = "é";
			KLq.Content = "q";
			KLw.Content = "w";
			KLe.Content = "e";
			KLr.Content = "r";
			KLt.Content = "t";
			KLz.Content = "z";
			KLu.Content = "u";
			KLi.Content = "i";
			KLo.Content = "o";
			KLp.Content = "p";
			KLa.Content = "a";
			KLs.Content = "s";
			KLd.Content = "d";
			KLf.Content = "f";
			KLg.Content = "g";
			KLh.Content = "h";
			KLj.Content = "j";
			KLk.Content = "k";
			KLl.Content = "l";
			KLy.Content = "y";
			KLx.Content = "x";
			KLc.Content = "c";
			KLv.Content = "v";
			KLb.Content = "b";
			KLn.Content = "n";
			KLm.Content = "m";
		}

		private void ShiftUpper()
		{
			KLľ.Content = "Ľ";
			KLš.Content = "Š";
			KLč.Content = "Č";
			KLť.Content = "Ť";
			KLž.Content = "Ž";
			KLý.Content = "Ý";
			KLá.Content = "Á";
			KLí.Content = "Í";
			KLé.Content = "É";
			KLq.Content = "Q";
			KLw.Content = "W";
			KLe.Content = "E";
			KLr.Content = "R";
			KLt.Content = "T";
			KLz.Content = "Z";
			KLu.Content = "U";
			KLi.Content = "I";
			KLo.Content = "O";
			KLp.Content = "P";
			KLa.Content = "A";
			KLs.Content = "S";
			KLd.Content = "D";
			KLf.Content = "F";
			KLg.Content = "G";
			KLh.Content = "H";
			KLj.Content = "J";
			KLk.Content = "K";
			KLl.Content = "L";
			KLy.Content = "Y";
			KLx.Content = "X";
			KLc.Content = "C";
			KLv.Content = "V";
			KLb.Content = "B";
			KLn.Content = "N";
			KLm.Content = "M";
		}

		private void CBHID_Click(object sender, RoutedEventArgs e)
		{
			if (CBHID.IsChecked == true)
			{
				// Hiding sets the text color to the background, so the text stays in MT and is
				// still returned.
				MT.Foreground = MT.Background;
			}
			else
			{
				MT.Foreground = bForeColor;
			}
		}
	}
}
