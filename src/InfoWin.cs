/*
 * Code-built information window for a fiscal printer reached through an EFoxMain instance. The
 * constructor first builds a single wrapping TextBlock inside a grid, then stores the printer
 * object, then PostInit fills the text. PostInit writes five status lines from EFoxMain getters, a
 * blank line, and then counters read from EFPR.oFP through GetData and GetProperty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using EFoxSW;
using Elcom.FiscalPrinterComm;

public class InfoWin: Window
{
  protected TextBlock  oTxb;
  protected EFoxMain   EFPR;

  public InfoWin(EFoxMain xEFPR)
  {
   InitializeComponents();
   EFPR = xEFPR;
   // PostInit must run last: it writes into oTxb, created by InitializeComponents, and reads
   // through EFPR, assigned on the line above.
   PostInit();
  }

  private void InitializeComponents()
  {
    Height = 320;
    Width = 350;
    this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
    Title="EFox Info...";
    this.Background = new SolidColorBrush(Colors.LightBlue);
    Grid MainGrid = new Grid();   
    MainGrid.Name = "MainGrid";
    MainGrid.Margin = new System.Windows.Thickness(10,10,10,10);
    TextBlock xTXB = new TextBlock();
    xTXB.TextWrapping = TextWrapping.Wrap;
    xTXB.FontSize = 16;
    xTXB.FontWeight = FontWeights.Bold;
    xTXB.FontFamily = new FontFamily("Courier New");
    xTXB.HorizontalAlignment = HorizontalAlignment.Stretch;
    xTXB.VerticalAlignment = VerticalAlignment.Stretch;
    // NaN size lets the TextBlock size to its content and stretch within the grid margin.
    xTXB.Height = double.NaN;
    xTXB.Width = double.NaN;
    oTxb = xTXB;
    MainGrid.Children.Add(xTXB);
    Content = MainGrid;
  }

  private void PostInit()
  {
   string CRLF = Environment.NewLine;
   // A single buffer is passed by ref to every GetData and GetProperty call below, so each label
   // shows whatever the buffer holds after the call just before it.
   string xStr = "";

   oTxb.Inlines.Add("Vyrobne cislo  : "+EFPR.EFoxGetSerial()+CRLF); 
   oTxb.Inlines.Add("Stav FP        : "+EFPR.EFoxGetState()+CRLF);
   oTxb.Inlines.Add("IP adresa      : "+EFPR.EFoxGetIP()+CRLF);
   oTxb.Inlines.Add("SSID siete     : "+EFPR.EFoxGetSSID()+CRLF);
   // The doubled CRLF leaves a blank line between the status block and the counters.
   oTxb.Inlines.Add("Sila signalu   : "+EFPR.EFoxGetSignal()+CRLF+CRLF);
   EFPR.oFP.GetData(EFoxData.CONST_DAYS_COUNT,0, ref xStr);
   oTxb.Inlines.Add("Pocet dokladov : "+xStr.Trim()+CRLF);
   EFPR.oFP.GetData(EFoxData.CONST_DAY_SALE_POG,0, ref xStr);
   oTxb.Inlines.Add("Denny obrat    : "+xStr.Trim()+CRLF);
   EFPR.oFP.GetData(EFoxData.CONST_TOTAL_SALE_POG,0, ref xStr);
   oTxb.Inlines.Add("Celkovy obrat  : "+xStr.Trim()+CRLF);
   EFPR.oFP.GetData(EFoxData.CONST_TOTAL_DEPOSIT,0, ref xStr);
   oTxb.Inlines.Add("Vklad          : "+xStr.Trim()+CRLF);
   EFPR.oFP.GetData(EFoxData.CONST_TOTAL_WITHDRAWAL,0, ref xStr);
   oTxb.Inlines.Add("Vyber          : "+xStr.Trim()+CRLF);
   // The second GetData argument selects an entry of CONST_PAYMENTS_SALE: 1 here and 3 on the next
   // call, while the other counters pass 0.
   EFPR.oFP.GetData(EFoxData.CONST_PAYMENTS_SALE,1, ref xStr);
   oTxb.Inlines.Add("Hotovost       : "+xStr.Trim()+CRLF);
   EFPR.oFP.GetData(EFoxData.CONST_PAYMENTS_SALE,3, ref xStr);
   oTxb.Inlines.Add("Kartou         : "+xStr.Trim()+CRLF);
   EFPR.oFP.GetProperty(EFoxProperty.CONST_ID_UDP_PING_INTERVAL,ref xStr);
   oTxb.Inlines.Add("Poc.neodoslan. : "+xStr.Trim()+CRLF);
  }
  

}
