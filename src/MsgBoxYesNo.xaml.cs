/*
 * Modal yes/no prompt that shows the given message; Yes sets DialogResult true and No false, which
 * closes the window and becomes ShowDialog's return value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RestV25PG
{
	public partial class MsgBoxYesNo : Window
	{
		public MsgBoxYesNo(string xMessage)
		{
			this.InitializeComponent();
			txtMessage.Text = xMessage;			
		}
		private void Yes_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}
		private void No_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
