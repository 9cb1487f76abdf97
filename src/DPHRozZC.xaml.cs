/*
 * Dialog that appends the whole-number rate from Functions.gDPHROZ to the second option's caption,
 * shows it on a label, preselects the first option and closes with DialogResult true on OK.
 */
using Npgsql;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
	/// <summary>
	/// Interaction logic for DPHRozZC.xaml
	/// </summary>
	public partial class DPHRozZC : Window
	{
		public Boolean lOK = false;
		public DPHRozZC()
		{
			this.InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			RB2.Content = RB2.Content.ToString() + " " + Functions.gDPHROZ.ToString("F0") + " %";
			DPHR.Content = Functions.gDPHROZ.ToString("F0");
			RB1.IsChecked = true;
			lOK = false;
			// With gDelenyUcet "A" the third option is disabled and hidden; Hidden still keeps its
			// layout space.
			if (Functions.gDelenyUcet == "A")
			{
				RB3.IsEnabled = false;
				RB3.Visibility = Visibility.Hidden;
			}
		}

		private void PBOK_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}
	}
}
