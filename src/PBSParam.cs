/*
 * Edits the payment parameters kept in the PBS section of QRGenV25.ini in the working directory
 * and, unless opened in setup mode, prints a QR payment for the amount passed in. A negative
 * amount selects setup mode, in which the button only saves the fields and closes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace RestV25PG
{
  public partial class PBSParam : Window
  {
    protected string CSUMA;
    protected IniFileXS oQRIni;
    protected bool lSetup;

    /// <summary>
    /// A negative nSuma sets lSetup and leaves CSUMA unset. Any other value is stored as text with
    /// two decimals, so 12.5 becomes "12.50" (or "12,50" in a culture with a decimal comma).
    /// </summary>
    public PBSParam(decimal nSuma)
    {
      InitializeComponent();
      if (nSuma < 0)
      {
        lSetup = true;
      }
      else
      {
        CSUMA = nSuma.ToString("F2");
      }
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // The ini object is created here and reused by PBTL_Click, which writes back to the same
      // file.
      oQRIni = new IniFileXS(Directory.GetCurrentDirectory() + "\\QRGenV25.ini");

      IBAN.Text = oQRIni.GetString("PBS", "IBAN", "SK00 0000 0000 0000 0000 0000");
      BIC.Text = oQRIni.GetString("PBS", "BIC", "GIBASKBX");
      // Setup mode shows the stored SUMA, which defaults to "1". A print run shows the amount
      // given to the constructor.
      if (lSetup)
      {
        SUMA.Text = oQRIni.GetString("PBS", "SUMA", "1");
      }
      else
      {
        SUMA.Text = CSUMA;
      }
      MENA.Text = oQRIni.GetString("PBS", "MENA", "EUR");
      VS.Text = oQRIni.GetString("PBS", "VS", "1111");
      KS.Text = oQRIni.GetString("PBS", "KS", "0558");
      POZN.Text = oQRIni.GetString("PBS", "POZN", "");
      SPLAT.Text = oQRIni.GetString("PBS", "SPLATNOST", "0");
      // The printer name is only displayed here. PBTL_Click reads it again from the main ini file.
      PRN.Content = Functions.oIni.GetString("MAIN", "PRNNAME", "");
      if (lSetup)
      {
        PBTL.Content = "Ulozit";
      }
    }

    private void PBTL_Click(object sender, RoutedEventArgs e)
    {
      // The fields are saved in both modes and before printing, so edits are kept even if printing
      // is refused or fails.
      oQRIni.WriteString("PBS", "IBAN", IBAN.Text.Trim());
      oQRIni.WriteString("PBS", "BIC", BIC.Text.Trim());
      oQRIni.WriteString("PBS", "SUMA", SUMA.Text.Trim());
      oQRIni.WriteString("PBS", "MENA", MENA.Text.Trim());
      oQRIni.WriteString("PBS", "VS", VS.Text.Trim());
      oQRIni.WriteString("PBS", "KS", KS.Text.Trim());
      oQRIni.WriteString("PBS", "SPLATNOST", SPLAT.Text.Trim());
      oQRIni.WriteString("PBS", "POZN", POZN.Text.Trim());
      // Setup mode returns here, before CSUMA is parsed, so its unset value is never read.
      if (lSetup)
      {
        Close();
        return;
      }

      string cPRN = Functions.oIni.GetString("MAIN", "PRNNAME", "");

      // With no printer configured, a message is shown and the window stays open.
      if (cPRN == string.Empty)
      {
        MessageBox.Show("Nie je nastavena tlaciaren pre tlac QR kodu.");
      }
      else
      { 
        decimal nSuma;
        nSuma = 0;
        try
        {
          // CSUMA was formatted in the current culture, so it is read back in the same culture.
          // The amount printed comes from the constructor's value, not from the edited SUMA box.
          nSuma = Convert.ToDecimal(CSUMA.Trim());
        }
        catch (Exception ex)
        {
          MessageBox.Show("Chyba pri vypocte sumu pre QR kod. " + ex.Message);
          return;
        }
        Functions.PrintQRPay(nSuma, cPRN);
      }
    }
  }
}
