/*
 * Colour picker listing every static property of Brushes through reflection. A selection fills the
 * preview rectangle, shows the brush text beside Functions.Hex2Color of it, and stores the text in
 * SelColor. SelColor stays null if nothing is chosen. OK only closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RestV25PG;
using System.Reflection;
using Microsoft.Win32;


  public partial class WColorDlg : Window
  {
    public string SelColor;

    public WColorDlg()
    {
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      colorList.ItemsSource = (typeof(Brushes)).GetProperties();
    }
    private void colorList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Items are PropertyInfo objects, and static properties are read with a null target.
      var propertyInfo = (PropertyInfo)e.AddedItems[0];
      var brush = (Brush)propertyInfo.GetValue(null, null);
      rtlfill.Fill = brush;
      TColor.Content = brush.ToString() + "   " +Functions.Hex2Color(brush.ToString());
      SelColor       = brush.ToString();
    }


    private void PBOK_Click(object sender, RoutedEventArgs e)
    {
     this.Close();
    }

  }
