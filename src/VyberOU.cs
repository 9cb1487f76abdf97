/*
 * Lists the records of OSUCTYZ whose SUMAUCT is 0, after recomputing each record's SUMA from its
 * own item table. The selection is returned to the caller through the shared Functions.gMessage as
 * "name;table". A new record is created through the NovyOU dialog. gMessage is also how NovyOU
 * reports back, so it is cleared around each use.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
  /// <summary>
  /// Interaction logic for VyberOU.xaml
  /// </summary>
  public partial class VyberOU : Window
  {
    protected string Vyber;

    public VyberOU()
    {
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // The incoming gMessage is kept in Vyber and cleared, so a stale value cannot be read as a
      // selection.
      Vyber = Functions.gMessage;
      Functions.gMessage = "";

      // The table is created if missing before NacitajOU queries it.
      OsUctInit();

      NacitajOU();
    }

    private void PBVY_Click(object sender, RoutedEventArgs e)
    {
      string cNazTab = Functions.BXSW(B1, "NAZTAB");
      string cNazOU = Functions.BXSW(B1, "NAZOV");

      Functions.gMessage = "";

      // An empty table name leaves gMessage empty and the window open.
      if (cNazTab.Trim().Length == 0)
      {
      }
      else
      {
        // For example, the name A with the table T1 returns "A;T1".
        Functions.gMessage = cNazOU + ";" + cNazTab;
        Close();
      } 
    }

    private void PBNO_Click(object sender, RoutedEventArgs e)
    {
      Functions.gMessage = "";
      NovyOU NNU = new NovyOU("");
      NNU.ShowDialog();
      // NovyOU signals success with a leading "A". The list is then reloaded so the new record
      // appears. gMessage is cleared afterwards so the dialog's reply is not taken as a selection.
      if (Functions.gMessage.Substring(0, 1) == "A")
      {
        NacitajOU();
        Functions.DoEvents();
      }
      Functions.gMessage = "";
    }

    /// <summary>
    /// Every record in OSUCTYZ is updated, whatever its SUMAUCT. A record whose item table is
    /// missing, or whose table has no items, gets a SUMA of 0.
    /// </summary>
    private void NacitajOU()
    {
      System.Data.DataTable SqTable = Functions.oPG.MSD("SELECT ID,NAZTAB FROM OSUCTYZ");
      System.Data.DataTable SqTab;
      string cNazTab;
      decimal nSuma;
      foreach (System.Data.DataRow SqRow in SqTable.Rows)
      {
        cNazTab = SqRow["NAZTAB"].ToString().Trim();
        if (Functions.oPG.IsTable(cNazTab))
        {
          SqTab = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM " + cNazTab);
          if (SqTab.Rows[0][0].ToString().Length > 0)
          {
            nSuma = Convert.ToDecimal(SqTab.Rows[0][0]);
          }
          else
          {
            nSuma = 0;
          }
        }
        else
        {
          nSuma = 0;
        }
        // The decimal comma is replaced with a point so the SQL literal parses. For example,
        // 1234.5 formatted with F2 in a Slovak culture gives "1234,50", which becomes "1234.50".
        Functions.oPG.MSQ("UPDATE OSUCTYZ SET SUMA=" + nSuma.ToString("F2").Replace(",",".") + " WHERE NAZTAB='" + cNazTab + "'");
      }

      // The column indices follow this SELECT order, from ID at 0 to MAXSUMA at 5.
      B1.ItemsSource = Functions.oPG.MSD("SELECT ID,NAZOV,SUMA,NAZTAB,DATOTV,MAXSUMA FROM OSUCTYZ WHERE SUMAUCT=0 ORDER BY ID").DefaultView;
      B1.Columns[0].Header = "ID";
      B1.Columns[0].Width = 40;
      B1.Columns[1].Header = "Nazov";
      B1.Columns[1].Width = 140;
      B1.Columns[2].Header = "Suma";
      B1.Columns[2].Width = 70;
      B1.Columns[3].Header = "Ucet";
      B1.Columns[3].Width = 80;
      B1.Columns[4].Header = "Datum";
      B1.Columns[4].Width = 80;
      B1.Columns[5].Header = " Max.suma";
      B1.Columns[5].Width = 70;
    }

    private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
    {
      DataGridTextColumn c = new DataGridTextColumn();
      if (e.PropertyType == typeof(DateTime))
      {
        c = e.Column as DataGridTextColumn;
        if (c != null)
        {
          c.Binding.StringFormat = "{0:dd/MM/yyyy}";
        }
      }
      if (e.PropertyType == typeof(int))
      {
        c = e.Column as DataGridTextColumn;
        if (c != null)
        {
          c.Binding.StringFormat = "F0";
        }
      }
      if (e.PropertyType == typeof(double))
      {
        c = e.Column as DataGridTextColumn;
        if (c != null)
        {
          // "{0,12:F2}" right-aligns two decimals in a field twelve characters wide.
          c.Binding.StringFormat = "{0,12:F2}";
          c.HeaderStyle = Functions.SetHeader2Center();

        }
      }
      if (e.PropertyType == typeof(Decimal))
      {
        c = e.Column as DataGridTextColumn;
        if (c != null)
        {
          c.Binding.StringFormat = "{0,12:F2}";
        }
      }
    }

    private void OsUctInit()
    {
      if (Functions.oPG.IsTable("OSUCTYZ") == false)
      {
        // The table is built from the structure returned by StructZozOU.
        Functions.oPG.ZalTab("OSUCTYZ", Functions.StructZozOU(),true);
      }
    }
  }
}
