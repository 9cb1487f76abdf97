/*
 * On-screen keyboard search window: every change to the text in MT runs a case-insensitive
 * substring query on TOVAR names, limited to rows with NADISP 'A', and binds the result to grid
 * B1. Functions.gMessage carries data both ways: on load it seeds the search text and is then
 * cleared, and OK writes the chosen row back into it before closing. Key buttons feed characters
 * through InsertText. Shift swaps the letter captions between cases, and the hide checkbox paints
 * the text in its background colour.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RestV25PG
{
	/// <summary>
	/// Interaction logic for FindTovBC.xaml
	/// </summary>
	public partial class FindTovBC : Window
	{
		/// <summary>
		/// Foreground captured on load so the hide checkbox can restore it.
		/// </summary>
		private Brush bForeColor;
		public FindTovBC()
		{
			this.InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			MT.Text = Functions.gMessage;
			MT.Focus();
			// Cleared here, so a window closed without a selection leaves gMessage empty for the
			// caller.
			Functions.gMessage = "";
			bForeColor = MT.Foreground;
		}

		private void KLOK_Click(object sender, RoutedEventArgs e)
		{
			string sID = "";
			// A single result row is selected automatically, so OK works without tapping it.
			if (B1.Items.Count == 1)
			{
				B1.SelectedItems.Clear();
				B1.SelectedItem = B1.Items[0];
			}
			sID = "";
			sID = Functions.BXSW(B1, "ID");
			// An empty ID means no row was picked, and the window stays open.
			if (sID != string.Empty)
			{
				// Fields are joined with ';' in this fixed order for the caller to split.
				Functions.gMessage = Functions.BXSW(B1, "TOSK") + ";" + Functions.BXSW(B1, "KOD") + ";" + Functions.BXSW(B1, "NAZOV") + ";" + Functions.BXSW(B1, "PREDAJ") + ";" + Functions.BXSW(B1, "DAKO");
				this.Close();
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			Button oButton = (Button)sender;
			// The key's caption is the text to type; Medzera becomes a space, BackSpace an empty
			// string that InsertText treats as delete, and Enter the value of Functions.gcNr.
			string sNR = oButton.Content.ToString();
			if (sNR == "Medzera")
			{
				sNR = " ";
			}
			if (sNR == "BackSpace")
			{
				// BackSpace on empty text does nothing.
				if (MT.Text == string.Empty) { return; }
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
					sNR = Functions.gcNr;
				}
				InsertText(sNR);
				MT.Focus();
				Functions.DoEvents();
			}
		}

		/// <summary>
		/// An empty string deletes the character before the caret, e.g. "abc" with caret 2 becomes
		/// "ac" with caret 1; otherwise the text replaces the selection and the caret moves one
		/// past its old index, which suits single-character keys.
		/// </summary>
		private void InsertText(string sTextToInsert)
		{//Function for Insert - Delete text in TextBox
			int selectionIndex = MT.CaretIndex;
			int selectionLength = MT.SelectionLength;

			if (sTextToInsert.Length == 0)
			{
				// Caret at the start leaves nothing to delete.
				if (selectionIndex == 0) { return; }
				string sbefore = MT.Text.Substring(0, selectionIndex - 1);
				string safter = MT.Text.Substring(selectionIndex);

				MT.Text = sbefore + safter;
				MT.CaretIndex = selectionIndex - 1;
				MT.Cursor = System.Windows.Input.Cursors.AppStarting;
			}
			else
			{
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
			// The SHIFT caption doubles as the state: "off" means lowercase keys are showing.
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
				// Same colour as the background makes the text invisible while it still drives the
				// search.
				MT.Foreground = MT.Background;
			}
			else
			{
				MT.Foreground = bForeColor;
			}
		}

		private void MT_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Whitespace-only text leaves the previous results in the grid.
			if (MT.Text.Trim() != string.Empty)
			{
				// Lowercased to match Lower(NAZOV) and wrapped in % for a substring match, e.g.
				// "Čaj" gives "%čaj%"; backslashes are doubled for the E'' literal and quotes
				// doubled to stay inside it.
				string sText = "%" + MT.Text.Trim().ToLower().Replace("\\", "\\\\").Replace("'", "''") + "%";
				DataTable dt;
				dt = Functions.oPG.MSD("SELECT ID,TOSK,KOD,NAZOV,PREDAJ,DAKO FROM TOVAR WHERE Lower(NAZOV) LIKE E'" + sText + "' AND NADISP='A'");
				B1.ItemsSource = dt.DefaultView;
			}
		}
	}
}
