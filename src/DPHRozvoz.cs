using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using EFoxSW;

namespace RestV25PG
{
  /// <summary>
  /// Interaction logic for DPHRozvoz.xaml
  /// </summary>
  public partial class DPHRozvoz : Window
  {
    public bool lOK;

    /// <summary>
    /// Switches a bill's VAT rate to the delivery rate gDPHROZ, or restores the original rates. lOK
    /// is true whenever OK was pressed, even when nothing was changed.
    /// </summary>
    public DPHRozvoz()
    {
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      RB2.Content = RB2.Content.ToString() + " " + Functions.gDPHROZ.ToString("F0") + " %";
      DPHR.Content = Functions.gDPHROZ.ToString("F0");
      RB1.IsChecked = true;
      lOK = false;
      if (Functions.gDelenyUcet == "A")
      {
        RB3.IsEnabled = false;
        RB3.Visibility = Visibility.Hidden;
      }
    }

    private void PBOK_Click(object sender, RoutedEventArgs e)
    {
      lOK = true;
      if (RB1.IsChecked == true)
      {
        // nenastala zmena
        Close();
        return;
      }
      string cNazTab;
      cNazTab = "";
      string cUctRozvoz;
      // Reduced rates stored as 1.x are compared against "1." plus the delivery rate in two digits.
      // For example, a rate of 10 gives a threshold of 1.10, and a rate of 5 gives 1.05.
      cUctRozvoz = "1." + DPHR.Content.ToString().PadLeft(2, '0');

      if (STOL.Text.Trim() == "PP")
      {
        cNazTab = "PREDAJ" + Functions.gCPC;
      }
      else
      {
        cNazTab = Functions.GetNazST(STOL.Text.Trim());
      }
      // A split bill always uses the personal tab table, overriding the table chosen above.
      if (Functions.gDelenyUcet == "A")
      {
        cNazTab = "PUCET" + Functions.gnKlient.ToString().Trim();
      }

      if (RB2.IsChecked == true)
      { 
        System.Data.DataTable STb = Functions.oPG.MSD("SELECT UZAVER FROM " + cNazTab);
        // Only the first row's UZAVER is checked, as a marker that the switch was already done.
        // An empty table has no marker and nothing to switch.
        if (STb.Rows.Count > 0 && STb.Rows[0]["UZAVER"].ToString() != string.Empty)
        {
          MessageBox.Show("Zmena DPH uz bola realizovana.");
          Close();
          return;
        }

        if (Functions.gDelenyUcet == "A")
        {
        }
        else
        { 
          // UZAVER stores the original rate, so RB3 can restore it. This copy is skipped for split
          // bills.
          Functions.oPG.MSQ("UPDATE " + cNazTab + " set UZAVER=cast(DAKO as varchar)");
        }

        System.Data.DataTable TBLX = Functions.oPG.MSD("select * from " + cNazTab);

        decimal nDPHOZ;
        nDPHOZ = 0;
        bool lZmen = false;
        foreach (DataRow SRow in TBLX.Rows)
        {
          // A split bill has no copy in UZAVER, so its current DAKO is compared instead.
          nDPHOZ = Convert.ToDecimal(SRow[Functions.gDelenyUcet == "A" ? "dako" : "uzaver"].ToString().Replace(".",","));
          lZmen = false;
          // Values between 1 and 2 use the 1.x encoding. Other values are compared directly with
          // gDPHROZ, and only rates lower than the target are raised.
          if (nDPHOZ > 1 && nDPHOZ < 2)
          {
            if (nDPHOZ < Convert.ToDecimal(cUctRozvoz.Replace(".", ",")))
            {
              lZmen = true;
            }
          }
          else
          {
            if (nDPHOZ < Functions.gDPHROZ)
            {
              lZmen = true;
            }
          } 
          if (lZmen)
          {
            Functions.oPG.MSQ("update " + cNazTab + " set dako=" + Functions.gDPHROZ.ToString().Replace(",",".") + " where id=" + SRow["id"].ToString());
          }
        }
      }

      if (RB3.IsChecked == true)
      { 
        System.Data.DataTable STb = Functions.oPG.MSD("SELECT UZAVER FROM " + cNazTab);
        if (STb.Rows.Count == 0 || STb.Rows[0]["UZAVER"].ToString() == string.Empty)
        {
          MessageBox.Show("Zmena DPH nebola realizovana.");
          Close();
          return;
        }
        // Rows with DAKO of 1 or less, and rows added after the switch (no UZAVER), keep their
        // current value. UZAVER is then cleared so the change can be applied again.
        Functions.oPG.MSQ("update " + cNazTab + " set DAKO= cast(UZAVER as Real) WHERE DAKO>1 AND UZAVER<>''");
        Functions.oPG.MSQ("update " + cNazTab + " set UZAVER=''");
      }    

      Close();
    }
  }
}
