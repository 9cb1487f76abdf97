using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
  /// <summary>
  /// Interaction logic for DelenyUcetOU.xaml
  /// </summary>
  public partial class DelenyUcetOU : Window
  {
    protected string cNazTab;
    protected string cPucet;

    /// <summary>
    /// Settles part of the personal account whose lines are in the table xNazTab. The chosen part
    /// is built in PUCET followed by Functions.gnKlient: one row per chosen line, KODKL = the
    /// line's ID, CELKUZ = its whole quantity, MNOZ = the part, as Functions.UpravOU reads it.
    /// </summary>
    public DelenyUcetOU(string xNazTab)
    {
      InitializeComponent();
      cNazTab = xNazTab.Trim();
      cPucet = "PUCET" + Functions.gnKlient.ToString().Trim();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // The part starts empty.
      if (Functions.oPG.IsTable(cPucet))
      {
        Functions.oPG.MSQ("DROP TABLE " + cPucet);
      }
      Functions.oPG.ZalTab(cPucet, Functions.StructPredaj(), true);
      NacitajB1();
      NacitajB2();
    }

    private void NacitajB1()
    {
      DataTable oT = Functions.oPG.MSD("SELECT ID,NAZOV,MNOZ,PREDAJ FROM " + cNazTab + " ORDER BY ID");
      if (oT == null)
      { MessageBox.Show("Osobny ucet " + cNazTab + " sa nepodarilo nacitat."); return; }
      B1.ItemsSource = oT.DefaultView;
      B1.Columns[0].Header = "Id";
      B1.Columns[0].Width = 40;
      B1.Columns[1].Header = "Nazov";
      B1.Columns[1].Width = 200;
      B1.Columns[2].Header = "Mnoz";
      B1.Columns[2].Width = 60;
      B1.Columns[3].Header = "Cena";
      B1.Columns[3].Width = 70;
    }

    private void NacitajB2()
    {
      DataTable oT = Functions.oPG.MSD("SELECT KODKL,NAZOV,MNOZ,PREDAJ FROM " + cPucet + " ORDER BY ID");
      if (oT == null)
      { return; }
      B2.ItemsSource = oT.DefaultView;
      B2.Columns[0].Header = "Id";
      B2.Columns[0].Width = 40;
      B2.Columns[1].Header = "Nazov";
      B2.Columns[1].Width = 200;
      B2.Columns[2].Header = "Mnoz";
      B2.Columns[2].Width = 60;
      B2.Columns[3].Header = "Cena";
      B2.Columns[3].Width = 70;
      decimal nSuma = 0.00m;
      foreach (DataRow oRw in oT.Rows)
      {
        if (oRw["PREDAJ"] != DBNull.Value)
        { nSuma += Convert.ToDecimal(oRw["MNOZ"]) * Convert.ToDecimal(oRw["PREDAJ"]); }
      }
      CSUMA.Content = nSuma.ToString("N2");
    }

    private void PBPR_Click(object sender, RoutedEventArgs e)
    {
      string cId = Functions.BXSW(B1, "ID").Trim();
      if (cId.Length == 0)
      { return; }
      int nId = Convert.ToInt32(cId);
      // A line is taken at most once.
      DataTable oT = Functions.oPG.MSD("SELECT ID FROM " + cPucet + " WHERE KODKL=@p0", cId);
      if (oT == null)
      { return; }
      if (oT.Rows.Count > 0)
      { MessageBox.Show("Polozka uz je vybrana."); return; }
      oT = Functions.oPG.MSD("SELECT NAZOV,MNOZ FROM " + cNazTab + " WHERE ID=@p0", nId);
      if (oT == null || oT.Rows.Count == 0 || oT.Rows[0]["MNOZ"] == DBNull.Value)
      { MessageBox.Show("Polozku sa nepodarilo nacitat."); return; }
      decimal nMnoz = Convert.ToDecimal(oT.Rows[0]["MNOZ"]);
      decimal nCast = nMnoz;
      if (nMnoz > 1)
      {
        // PRMNOZ offers 1 to MNOZ-1 and returns the number in gMessage with a dot; empty when
        // the window was closed without OK.
        Functions.gMessage = "";
        PRMNOZ oPM = new PRMNOZ(new STOL(oT.Rows[0]["NAZOV"].ToString(), nMnoz));
        oPM.ShowDialog();
        string cMnoz = (Functions.gMessage ?? "").Trim();
        Functions.gMessage = "";
        if (cMnoz.Length == 0)
        { return; }
        if (!decimal.TryParse(cMnoz, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out nCast)
            || nCast <= 0 || nCast > nMnoz)
        { MessageBox.Show("Nespravne mnozstvo."); return; }
      }
      // The row is laid out as PripravOU + Ucet2Tab lay out a whole bill (DAKO as PripravOU turns
      // it into a percentage, PPREDAJ 0), so a partial bill prints and is stored like a full one.
      string cSql = "INSERT INTO " + cPucet
        + " (DATUM,CAS,KODKL,MENO,TOSK,KOD,NAZOV,MNOZ,PREDAJ,PPREDAJ,STOL,CELKUZ,DAKO,MJ,EAN,PSTOL,CPRESUN)"
        + " SELECT DATUM,CAS,CAST(ID AS TEXT),MENO,TOSK,KOD,NAZOV,@p0,PREDAJ,0,STOL,@p1,CASE WHEN DAKO > 1.9 OR DAKO = 0 THEN DAKO ELSE DAKO*100-100 END,MJ,EAN,PSTOL,CPRESUN"
        + " FROM " + cNazTab + " WHERE ID=@p2";
      if (!Functions.oPG.MSQ(cSql, nCast, nMnoz.ToString("0.###", CultureInfo.InvariantCulture), nId))
      { MessageBox.Show("Polozku sa nepodarilo zapisat."); return; }
      NacitajB2();
    }

    private void PBZA_Click(object sender, RoutedEventArgs e)
    {
      if (B2.Items.Count == 0)
      { MessageBox.Show("Nie je vybrana ziadna polozka."); return; }
      // UkazUcetOU takes the payment from PUCET and, with gDelenyUcet "A", lowers the account by
      // the paid part through UpravOU. "OU" makes PDBUcet store it as a personal-account bill.
      Functions.gMessage = "OU";
      Functions.gDelenyUcet = "A";
      try
      {
        UkazUcetOU oUOU = new UkazUcetOU(cNazTab);
        oUOU.ShowDialog();
      }
      finally
      {
        Functions.gDelenyUcet = "N";
      }
      Close();
    }

    private void PBZR_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void B_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
    {
      DataGridTextColumn c = e.Column as DataGridTextColumn;
      if (c == null)
      { return; }
      if (e.PropertyType == typeof(int))
      {
        c.Binding.StringFormat = "F0";
      }
      if (e.PropertyType == typeof(double) || e.PropertyType == typeof(decimal))
      {
        c.Binding.StringFormat = "{0,12:F2}";
      }
    }
  }
}
