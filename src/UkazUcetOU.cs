/*
 * Shows the items of the PUCET table for the current gnKlient with their total, and settles that
 * bill. There are two EFox receipt paths and a PDBUcet path. The constructor prepares the database
 * connection, and Window_Loaded checks that the table exists before loading it. A bill is saved
 * only after a successful print. When gDelenyUcet is "A", UpravOU runs afterwards. The shared
 * flags gSaleOK and gUlozUcetPG, set by Functions, decide whether the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using EFoxSW;

namespace RestV25PG
{
  /// <summary>
  /// Interaction logic for UkazUcetOU.xaml
  /// </summary>
  public partial class UkazUcetOU : Window
  {
    protected string NazOU;
    protected string cNazTab;

    public UkazUcetOU(String xNazOU)
    {
      InitializeComponent();
      STOL.Content = xNazOU;

      // Init_PG runs in the constructor, so oPG is ready before Window_Loaded queries it.
      Functions.Init_PG();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // The table label is also copied to the shared gStol, so later Functions calls see this
      // table.
      Functions.gStol = STOL.Content.ToString().Trim();
      if (Functions.oPG.IsTable("PUCET" + Functions.gnKlient.ToString().Trim()))
      {
        cNazTab = "PUCET" + Functions.gnKlient.ToString().Trim();
      }
      else
      {
        // The window closes and returns before NacitajPUCET, so the grid never queries a missing
        // table.
        MessageBox.Show("Nebol vytvoreny subor PUCET s polozkami uctu.");
        this.Close();
        return;
      }
      NacitajPUCET();
      // Without eKasa both receipt buttons stay disabled. PBPU and PBEX remain usable.
      if (Functions.gEkasaON == false)
      {
        PBHT.IsEnabled = false;
        PBKA.IsEnabled = false;
      }
    }

    private void NacitajPUCET()
    {
      DataTable SqTable;
      decimal SK;
      SK = 0;
      decimal SS;
      SS = 0;
      SqTable = Functions.oPG.MSD("SELECT SUM(MNOZ * PREDAJ) FROM  PUCET" + Functions.gnKlient.ToString().Trim());
      // SUM over an empty table gives NULL, which reads as an empty string, so the total shows "0"
      // instead of failing the conversion.
      if (SqTable.Rows[0][0].ToString().Trim().Length > 0)
      {
        SS = Convert.ToDecimal(SqTable.Rows[0][0]);
        CSUMA.Content = SS.ToString("N2");
      }
      else
      {
        CSUMA.Content = "0";
        SS = 0;
      }
              
      SqTable = Functions.oPG.MSD("SELECT TOSK,KOD,NAZOV,MNOZ,PREDAJ,MNOZ*PREDAJ AS SPOLU,DAKO,STOL FROM PUCET" + Functions.gnKlient.ToString().Trim());

      // The column indices below follow the SELECT order, from TOSK at 0 to DAKO at 6. STOL, at 7,
      // keeps its generated header and width.
      B1.ItemsSource = SqTable.DefaultView;
      Functions.SetHeader(B1);
      B1.Columns[0].Header = " Tosk";
      B1.Columns[0].Width = 40;
      B1.Columns[1].Header = " Kod";
      B1.Columns[1].Width = 40;
      B1.Columns[2].Header = " Nazov";
      B1.Columns[2].Width = 200;
      B1.Columns[3].Header = " Mnoz";
      B1.Columns[3].Width = 70;
      B1.Columns[4].Header = " Predaj";
      B1.Columns[4].Width = 70;
      B1.Columns[5].Header = " Spolu";
      B1.Columns[5].Width = 90;
      B1.Columns[6].Header = " DaKo";
      B1.Columns[6].Width = 70;

      foreach (DataRow SqRow in SqTable.Rows)
      {
        decimal mnoz = Convert.ToDecimal(SqRow["MNOZ"]);
        decimal predaj = Convert.ToDecimal(SqRow["PREDAJ"]);
        SK = SK + (mnoz * predaj);
      }
    }

    private void PBHT_Click(object sender, RoutedEventArgs e)
    {
      // All buttons are disabled before printing so a second click cannot print the receipt twice.
      // When the print itself fails only PBEX is re-enabled, so the user can only close the window.
      MDisable();
      System.Data.DataTable SqTable = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,STOL FROM PUCET" + Functions.gnKlient.ToString().Trim());

      // gSaleOK is reset first, so a failed or refused print leaves it false.
      Functions.gSaleOK = false;
      EFoxSW.EFoxMain EFox = new EFoxSW.EFoxMain();
      EFox.ConnectFP();
      // A printer state other than 1 blocks printing. The connection is still released and the
      // buttons are enabled again before leaving.
      if (EFox.GetFPStateNum() != 1)
      {
        MessageBox.Show("Súčasný stav EFox-u neumožnuje tlač dokladu.");
        EFox.EFoxDisconnect();
        MEnable();
      }
      else
      {
        // "H" is passed as the receipt type. PBKA_Click is the same path but passes "K".
        Functions.gSaleOK = EFox.PrintReceipt(SqTable, "H", "SALE");
        EFoxNetLRInfo RLI = Functions.ElcomRLI2MRLI(EFox.LastRecInfo, EFox.TCID, EFox.LastSum);
        EFox.EFoxDisconnect();
        if (Functions.gSaleOK)
        {
          // The bill is saved with the receipt info only after PrintReceipt succeeded. The window
          // then closes only if UlozUcetPGOU reports success through gUlozUcetPG.
          Functions.UlozUcetPGOU(STOL.Content.ToString(), 0, "H", RLI);
          if (Functions.gUlozUcetPG)
          {
            if (Functions.gDelenyUcet == "A")
            {
              Functions.UpravOU(STOL.Content.ToString());
            }
            this.Close();
          }
        }
        else
        {
          MessageBox.Show("Chyba pri tlaci uctu.");
          PBEX.IsEnabled = true;
        }
      }
    }

    private void PBKA_Click(object sender, RoutedEventArgs e)
    {
      MDisable();
      System.Data.DataTable SqTable = Functions.oPG.MSD("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ,STOL FROM PUCET" + Functions.gnKlient.ToString().Trim());

      Functions.gSaleOK = false;
      // The buttons are already disabled, so declining this confirmation enables them again.
      if (Functions.gConfirmCredit == "A")
      {
        // Any answer other than "Ano" cancels before the EFox connection is opened.
        if (Functions.TextBoxAN("Kredit..", "Skutočne chcete zvoliť platbu kartou?") != "Ano")
        {
          MEnable();
          return;
        }
      }
      EFoxSW.EFoxMain EFox = new EFoxSW.EFoxMain();
      EFox.ConnectFP();
      if (EFox.GetFPStateNum() != 1)
      {
        MessageBox.Show("Súčasný stav EFox-u neumožnuje tlač dokladu.");
        EFox.EFoxDisconnect();
        MEnable();
      }
      else
      {
        Functions.gSaleOK = EFox.PrintReceipt(SqTable, "K", "SALE");
        EFoxNetLRInfo RLI = Functions.ElcomRLI2MRLI(EFox.LastRecInfo, EFox.TCID, EFox.LastSum);
        EFox.EFoxDisconnect();
        if (Functions.gSaleOK)
        {
          Functions.UlozUcetPGOU(STOL.Content.ToString(), 0, "K", RLI);
          if (Functions.gUlozUcetPG)
          {
            if (Functions.gDelenyUcet == "A")
            {
              Functions.UpravOU(STOL.Content.ToString());
            }
            this.Close();
          }
        }
        else
        {
          MessageBox.Show("Chyba pri tlaci uctu.");
          PBEX.IsEnabled = true;
        }
      }
    }

    private void PBPU_Click(object sender, RoutedEventArgs e)
    {
      // PDBUcet reports through gSaleOK. If it is false, the window stays open with the bill
      // unchanged.
      Functions.PDBUcet(STOL.Content.ToString());
      if (Functions.gSaleOK)
      {
        if (Functions.gDelenyUcet == "A")
        {
          Functions.UpravOU(STOL.Content.ToString());
        }
        Close();
      }
    }

    private void PBEX_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void PBNA_Click(object sender, RoutedEventArgs e)
    {
      // Reloads the grid and total from the table.
      NacitajPUCET();
    }

    private void MDisable()
    {
      PBHT.IsEnabled = false;
      PBKA.IsEnabled = false;
      PBPU.IsEnabled = false;
      PBEX.IsEnabled = false;
    }

    private void MEnable()
    {
      PBHT.IsEnabled = true;
      PBKA.IsEnabled = true;
      PBPU.IsEnabled = true;
      PBEX.IsEnabled = true;
    }

    /// <summary>
    /// Runs for each generated column. Only text columns of date, int, double or decimal type get a
    /// format. The first column object is discarded whenever a type matches.
    /// </summary>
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
          // "{0,10:F2}" right-aligns two decimals in a field ten characters wide, so 3.5 shows as
          // "      3.50".
          c.Binding.StringFormat = "{0,10:F2}";
          c.HeaderStyle = Functions.SetHeader2Center();
          c.Width = 70;
        }
      }
      if (e.PropertyType == typeof(Decimal))
      {
        c = e.Column as DataGridTextColumn;
        if (c != null)
        {
          c.Binding.StringFormat = "{0,10:F2}";
          c.HeaderStyle = Functions.SetHeader2Center();
          c.Width = 70;
        }
      }
    }
  }
}
