/*
 * Dialog that lets the user browse for an XML file and confirm it. On OK it stores the trimmed
 * path in Functions.gMessage, passes the untrimmed text to Functions.Identity2TXT and closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
  public partial class Ident2IU : Window
  {
    public Ident2IU()
    {
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
     // Cleared on load, so gMessage stays empty if the dialog is closed without pressing OK.
     Functions.gMessage = "";
    }

    private void PBHL_Click(object sender, RoutedEventArgs e)
    {
     Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
     dlg.Filter = "XML File (.XML)|*.XML";
     bool? result = dlg.ShowDialog();
     if (result == true)
     {
      IDPATH.Text = dlg.FileName;
     }
    }
  
    private void PBOK_Click(object sender, RoutedEventArgs e)
    {
      Functions.gMessage = IDPATH.Text.Trim();
      Functions.Identity2TXT(IDPATH.Text);
     this.Close(); 
    }
  }
}
