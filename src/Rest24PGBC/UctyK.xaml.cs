/*
 * Window for browsing one day's receipts stored in tables whose names carry the year. OK resolves
 * the year's table names into three fields and then loads the day's receipt headers into grid B1,
 * keeps them in vData, and rebuilds the position filter. Selecting a header loads its item rows
 * from the two item tables into B2 and B21 and shows their sums. The filter button narrows B1 to
 * one POZ from vData without querying again. The NDD label toggles between "*" and blank to decide
 * whether rows with SPUHR 'X' are included.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Win32;
using RestV25PG;


namespace Rest24PGBC
{
  /// <summary>
  /// Interaction logic for UctyK.xaml
  /// </summary>
  public partial class UctyK : Window
  {
    /// <summary>
    /// Last loaded header rows, the source for the POZ filter and its "00" reset.
    /// </summary>
    protected DataTable vData;
    /// <summary>
    /// Header table name chosen in PBOK_Click, either UCTY or UCTYK followed by the year.
    /// </summary>
    protected string    xUcty;
    /// <summary>
    /// Second item table for the same year, shown in B21.
    /// </summary>
    protected string    xZopr;
    /// <summary>
    /// First item table for the same year, shown in B2.
    /// </summary>
    protected string    xZuct;

    /// <summary>
    /// Initializes a new instance of the <see cref="UctyK"/> class.
    /// </summary>
    public UctyK()
    {
      InitializeComponent();
    }




    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Blank means rows with SPUHR 'X' are excluded on the next load.
      NDD.Content = " ";
      D1.SelectedDate = DateTime.Today;
   }

    /// <summary>
    /// Proceeds OK button event object.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">RoutedEventArgs.</param>
    private void PBOK_Click(object sender, RoutedEventArgs e)
    {
      string cRok;
      // SelectedDate.Value throws if the picker holds no date.
      cRok        = D1.SelectedDate.Value.Year.ToString();
      DataTable D = Functions.oPG.MSD("SELECT ID FROM UCTY"+cRok);
      xUcty       = "UCTY"+cRok;  
      xZopr       = "ZOPR"+cRok;
      xZuct       = "ZUCT"+cRok;
      // The K tables are used only when UCTY plus the year has no rows and UCTYK plus the year
      // exists; otherwise the plain names stay.
      if (D.Rows.Count == 0)
      {
         if (Functions.oPG.IsTable("UCTYK"+cRok))
         {
           xUcty = "UCTYK"+cRok;  
           xZopr = "ZOPRK"+cRok;
           xZuct = "ZUCTK"+cRok;
         }
      }
      D = null;
      // The label shows which header table was chosen.
      UctName.Content = xUcty;
      NacitajU();
    }

    /// <summary>
    /// Loads the receipts of the selected day.
    /// </summary>
    private void NacitajU()
    {
     // The date is converted by Functions.DTOCW and wrapped in quotes for use as an SQL literal.
     string mDAT = "'"+Functions.DTOCW(D1.SelectedDate.Value)+"'";

      DataTable xODT;
      string    Pole2Stav   = "ID,DATUM,CAS,SUMA,SPUHR,STOL,FISDOK,POZ,FISUID,FISPKP,FISOKP,IDTRANSAC";

      // "*" loads every row of the day; otherwise SPUHR 'X' rows are left out. Both lists are
      // ordered newest ID first.
      if (NDD.Content.ToString().Trim() == "*")
      { xODT = Functions.oPG.MSD("SELECT "+Pole2Stav+" FROM "+xUcty+" WHERE DATUM="+mDAT+" ORDER BY ID DESC");
      }  
      else
      { xODT =Functions.oPG.MSD("SELECT "+Pole2Stav+" FROM "+xUcty+" WHERE DATUM="+mDAT+" AND SPUHR<>'X' ORDER BY ID DESC");
      }
      vData  = xODT;
      // NacitajU reads xUcty, so PBOK_Click must have set the table names before this runs.
      B1.ItemsSource = xODT.DefaultView;


      NacitajEK(xODT);
    }

    /// <summary>
    /// Fills the position filter CBVK: "00" (all, and an empty POZ) and each POZ once, sorted.
    /// </summary>
    private void  NacitajEK(DataTable oDt)
    {
      string cEK = "";
      string cVKOld = "00";
      System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
      list.Add("00");
      foreach (DataRow rR in oDt.Rows)
      {
        if (rR["POZ"].ToString().Trim() == string.Empty) cEK = "00"; else cEK = rR["POZ"].ToString().Trim();
        list.Add(cEK);
      }
      // Sorting puts equal keys together, so adding only keys greater than the last one added
      // drops duplicates. For example, POZ values "03", "", "01", "03" give the list 00, 00, 01,
      // 03, 03 and the items 00, 01, 03.
      list.Sort();
      CBVK.Items.Clear();
      CBVK.Items.Add(cVKOld);
      foreach (string cKey in list)
      {
        if (string.Compare(cKey, cVKOld) > 0)
        {
          CBVK.Items.Add(cKey);
          cVKOld = cKey;
        }
      }
      // Index 0 is "00", so a reload leaves the filter on "all".
      CBVK.SelectedIndex = 0;
    }

    /// <summary>
    /// Handles the SelectionChanged event of the B1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
    private void B1_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      string     xDokl          = "";
      DataTable  xODT;
      string     cUID           = "";
      string     Fld            = "";

      // Reached with no selection, for instance after ItemsSource is replaced, so nothing is
      // looked up.
      if (B1.SelectedIndex < 0)
      {
        return;              
      }
      // The detail grids are cleared before the ID check, so an empty ID leaves them blank.
      B2.ItemsSource = null;
      B21.ItemsSource = null;
      xDokl  = Functions.BXSW(B1, "ID");
      if (xDokl.Trim().Length == 0)
      {
         return;              
      }

      string DatUct = Functions.BXSW(B1, "DATUM");
      // Doubled quotes keep the date literal intact. The ID is placed unquoted.
      string WhereC = " WHERE DOKLAD="+ xDokl + " AND DATUCT='"+DatUct.Replace("'", "''")+"'";
      SUM1.Text = "0";
      SUM2.Text = "0";

      // SPUHR 'X' headers are matched to items by document number and date; other headers are
      // matched by a transaction identifier.
      if (Functions.BXSW(B1, "SPUHR").Trim() == "X")
      {
        xODT = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM "+xZuct + WhereC);
        // The SUM query runs only when items exist; otherwise the sum stays at the "0" set above.
        if (xODT.Rows.Count > 0)
        {
         B2.ItemsSource = xODT.DefaultView;
         DataTable DA = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM "+xZuct + WhereC);
         SUM1.Text = DA.Rows[0][0].ToString().Trim();
        }

        xODT = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM "+xZopr + WhereC);
        if (xODT.Rows.Count > 0)
        {
         B21.ItemsSource = xODT.DefaultView;
         DataTable DA = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM "+xZopr + WhereC);
         SUM2.Text = DA.Rows[0][0].ToString().Trim();
        }
        // No identifier applies to this branch, so CUID shows "NUL".
        CUID.Text = "NUL";
      }
      else
      {
        cUID = Functions.BXSW(B1, "FISUID");  
        // A FISUID shorter than 30 characters, empty for example, is replaced by IDTRANSAC and the
        // items are matched on that column instead.
        if (cUID.Length < 30)
        {
          cUID = Functions.BXSW(B1, "IDTRANSAC");  
          Fld = " IDTRANSAC="; 
        }
        else
        Fld = " FISUID="; 
        // The identifier is quote-escaped once and reused in all four queries below.
        string cUIDSql = cUID.Replace("'", "''");
        xODT = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM "+xZuct +" WHERE "+Fld+ "'"+cUIDSql+"'");
        if (xODT.Rows.Count > 0)
        {
         B2.ItemsSource = xODT.DefaultView;
         DataTable DA = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM "+xZuct +" WHERE "+Fld+ "'"+cUIDSql+"'");
         SUM1.Text = DA.Rows[0][0].ToString().Trim();
        }
        xODT = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD FROM "+xZopr +" WHERE "+Fld+ "'"+cUIDSql+"'");
        if (xODT.Rows.Count > 0)
        {
         B21.ItemsSource = xODT.DefaultView;
         DataTable DA = Functions.oPG.MSD("SELECT SUM(MNOZ*PREDAJ) FROM "+xZopr +" WHERE "+Fld+ "'"+cUIDSql+"'");
         SUM2.Text = DA.Rows[0][0].ToString().Trim();
        }
        // Shows whichever identifier was used for the match.
        CUID.Text = cUID;
      }
    }


    /// <summary>
    /// Filters the loaded receipts by the selected position.
    /// </summary>
    private void PBFI_Click(object sender, RoutedEventArgs e)
    {
      DataTable  xSelDt;
      if (CBVK.SelectedValue == null) return;
      string     xPOZ = CBVK.SelectedValue.ToString();

      // "00" restores the full list. Rows with an empty POZ are listed under "00", so they appear
      // only here.
      if (xPOZ == "00")
      {
         B1.ItemsSource = vData.DefaultView;
      }
      else
      {
        try
        {
          // CopyToDataTable throws InvalidOperationException when no row matches, and the catch
          // below reports it.
          xSelDt = vData.Select("POZ = '"+xPOZ+"'").CopyToDataTable();  
          B1.ItemsSource = xSelDt.DefaultView;
        }
        catch (Exception XX)
        {
        MessageBox.Show(XX.ToString());
        }
      }
    }

    /// <summary>
    /// Handles the AutoGeneratingColumn event of the B1 control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs"/> instance containing the event data.</param>
    private void B1_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
    {
      DataGridTextColumn textColumn = new DataGridTextColumn();
      // Only DateTime columns are changed, and their display format becomes day/month/year.
      if (e.PropertyType == typeof(DateTime))
      {
        textColumn = e.Column as DataGridTextColumn;
         
       if (textColumn != null)
       {
          textColumn.Binding.StringFormat = "{0:dd/MM/yyyy}";
       }
      }
    }

    /// <summary>
    /// Handles the MouseDown event of the NDD control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
    private void NDD_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // The toggle only changes the label; the list changes when OK reloads it.
      if (NDD.Content.ToString().Trim() == "*") NDD.Content = " ";
      else NDD.Content = "*";
      Functions.DoEvents();
      
    }

    private void PB2S_Click(object sender, RoutedEventArgs e)
    {
    }

   }      
}
