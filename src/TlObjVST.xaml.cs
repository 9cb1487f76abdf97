using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;

namespace RestV25PG
{
    /// <summary>
    /// Kitchen and bar tickets of the order in PREDAJ&lt;gCPC&gt;, before PredajFP parks it on the
    /// table (gMessage = the table's item table, GetNazST). Lists the printers of gListTl that have
    /// lines, each with a note. "Tlač" stores the notes in OBJPOZ&lt;gCPC&gt;, where CreateListTRaw
    /// reads them, prints one ticket per printer and logs it in ZTOBJ&lt;gRok&gt;. "Bez tlače" closes
    /// without printing; the order is parked either way.
    /// </summary>
    public partial class TlObjVST : Window
    {
        /// <summary>One row of the list: a printer and the note typed for it.</summary>
        public class TlObjPoz
        {
            public string NAZOV { get; set; }
            public string POZ { get; set; }
        }

        protected string cNazStol = "";
        protected string cStol = "";
        protected List<TlObjPoz> aPoz = new List<TlObjPoz>();

        public TlObjVST()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // COS01 + table, as GetNazST makes it; the ticket shows the table.
            cNazStol = (Functions.gMessage ?? "").Trim();
            cStol = (cNazStol.StartsWith("COS") && cNazStol.Length > 5) ? cNazStol.Substring(5) : cNazStol;
            STOL.Content = "Stôl: " + cStol;
            try
            {
                NacitajTl();
            }
            catch (Exception eX)
            {
                MessageBox.Show(eX.Message, "Tlač objednávky");
                Close();
                return;
            }
            // The notes start empty: what is typed now replaces what OBJPOZ kept from the last order.
            foreach (TlOBJ oT in Functions.gListTl)
            {
                if (MaTlac(oT))
                {
                    aPoz.Add(new TlObjPoz { NAZOV = oT.NAZOV, POZ = "" });
                }
            }
            if (aPoz.Count == 0)
            {
                Close();
                return;
            }
            B1.ItemsSource = aPoz;
        }

        private void PBOK_Click(object sender, RoutedEventArgs e)
        {
            PBOK.IsEnabled = false;
            PBKO.IsEnabled = false;
            string cChyby = "";
            string cCas = Functions.Time();
            try
            {
                UlozPoz();
                NacitajTl();
                if (!File.Exists(Functions.gWD + "STRIH.TXT")) { Functions.InitESCPOS(); }
                if (!Functions.oPG.IsTable("ZTOBJ" + Functions.gRok))
                {
                    Functions.oPG.ZalTab("ZTOBJ" + Functions.gRok, Functions.StructZTOBJ(), true);
                }
                foreach (TlOBJ oT in Functions.gListTl)
                {
                    if (!MaTlac(oT)) { continue; }
                    try
                    {
                        string cText = Listok(oT, cCas);
                        if (Posli(oT, cText))
                        {
                            Functions.oPG.MSQ("INSERT INTO ZTOBJ" + Functions.gRok + " (DATUM,CAS,CASNIK,OBSAH,PORT,NAZOV,DW) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6)",
                                DateTime.Today, cCas, (Functions.gCPC + " " + (Functions.gMenoC ?? "")).Trim(), cText, oT.TCPIP, oT.NAZOV, oT.DW);
                        }
                        else
                        {
                            cChyby = cChyby + oT.NAZOV + " (" + oT.TCPIP + ")" + Functions.gcNr;
                        }
                    }
                    catch (Exception eX)
                    {
                        cChyby = cChyby + oT.NAZOV + " (" + oT.TCPIP + "): " + eX.Message + Functions.gcNr;
                    }
                }
            }
            catch (Exception eX)
            {
                cChyby = cChyby + eX.Message + Functions.gcNr;
            }
            if (cChyby != string.Empty)
            {
                MessageBox.Show("Objednávka sa nevytlačila:" + Functions.gcNr + cChyby, "Tlač objednávky");
            }
            Close();
        }

        private void PBKO_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills OBSAH and POZ of every printer in gListTl from the order's lines and OBJPOZ.
        /// </summary>
        private void NacitajTl()
        {
            if (Functions.gListTl == null)
            {
                Functions.gListTl = Functions.InitTLOBJ();
            }
            // NetDTSetup drops OBJPOZ when a printer is deleted; CreateListTRaw needs it.
            if (!Functions.oPG.IsTable("OBJPOZ" + Functions.gCPC))
            {
                Functions.oPG.ZalTab("OBJPOZ" + Functions.gCPC, Functions.StructObjPoz(), true);
            }
            DataTable oDt = Functions.oPG.MSD("SELECT TOSK,NAZOV,MNOZ FROM PREDAJ" + Functions.gCPC + " ORDER BY ID");
            if (oDt == null)
            {
                throw new InvalidOperationException("Nepodarilo sa načítať položky objednávky.");
            }
            Functions.CreateListTRaw(oDt, cNazStol);
        }

        /// <summary>
        /// Stores the typed notes in OBJPOZ&lt;gCPC&gt; as CreateListTRaw reads them: POZ of the row
        /// whose NAZOV is the printer's name, as typed (CreateListTRaw wraps it and converts it to 852).
        /// </summary>
        private void UlozPoz()
        {
            string cTab = "OBJPOZ" + Functions.gCPC;
            foreach (TlObjPoz oP in aPoz)
            {
                string cPoz = (oP.POZ ?? "").Trim();
                DataTable oDt = Functions.oPG.MSD("SELECT ID FROM " + cTab + " WHERE NAZOV=@p0", oP.NAZOV);
                if (oDt != null && oDt.Rows.Count > 0)
                {
                    Functions.oPG.MSQ("UPDATE " + cTab + " SET POZ=@p0 WHERE NAZOV=@p1", cPoz, oP.NAZOV);
                }
                else
                {
                    Functions.oPG.MSQ("INSERT INTO " + cTab + " (NAZOV,POZ) VALUES (@p0,@p1)", oP.NAZOV, cPoz);
                }
            }
        }

        private static bool MaTlac(TlOBJ oT)
        {
            return !string.IsNullOrEmpty(oT.OBSAH) && oT.ONLINE != "N";
        }

        /// <summary>
        /// The ticket of one printer, already in code page 852 (OBSAH and POZ come so from
        /// CreateListTRaw): POSUNH blank lines, table, date and time, the lines, the note, POSUND
        /// blank lines.
        /// </summary>
        private string Listok(TlOBJ oT, string cCas)
        {
            string cNr = Functions.gcNr;
            StringBuilder sb = new StringBuilder();
            for (int n = 0; n < oT.POSUNH; n++) { sb.Append(cNr); }
            sb.Append(Functions.UniTo852("Stôl: " + cStol)).Append(cNr);
            sb.Append(Functions.DTOCW(DateTime.Today)).Append(" ").Append(cCas).Append(cNr);
            sb.Append(new string('-', 41)).Append(cNr);
            sb.Append(oT.OBSAH);
            if (!string.IsNullOrEmpty(oT.POZ))
            {
                sb.Append(cNr).Append(oT.POZ).Append(cNr);
            }
            for (int n = 0; n < oT.POSUND; n++) { sb.Append(cNr); }
            return sb.ToString();
        }

        /// <summary>
        /// Sends a ticket through gWD\TLOBJ.TXT: with NetPrint when TCPIP is an IPv4 address
        /// (optionally :port, else 9100), otherwise to the Windows printer of that name. STRIH.TXT
        /// follows when the printer is set to cut (STRIH = "A"). False when the Windows printer
        /// refused it; a network error throws.
        /// </summary>
        private bool Posli(TlOBJ oT, string cText)
        {
            string cFile = Functions.gWD + "TLOBJ.TXT";
            // The text holds code page 852 bytes as chars 0-255: Latin-1 writes them one byte each.
            Encoding oLatin1 = Encoding.GetEncoding(28591);
            string cIP;
            int nPort;
            if (JeAdresa(oT.TCPIP, out cIP, out nPort))
            {
                // NetPrint sends ESC t 18 (852) first; the DW start of TlacRawDW (ESC @, ESC ! 40)
                // resets it, so it is sent again after it.
                string cInit = (oT.DW != string.Empty) ? "\u001B@\u001B!(\u001Bt\u0012" : "";
                File.WriteAllText(cFile, cInit + cText, oLatin1);
                Functions.NetPrint(cIP, nPort, cFile, false, false);
                if (oT.STRIH == "A")
                {
                    Functions.NetPrint(cIP, nPort, Functions.gWD + "STRIH.TXT", false, false);
                }
                return true;
            }
            if (oT.TCPIP.Trim() == string.Empty)
            {
                return false;
            }
            File.WriteAllText(cFile, cText, oLatin1);
            if (oT.DW != string.Empty)
            {
                Functions.TlacRawDW(oT.TCPIP);
            }
            if (!RawPrinterHelper.SendFileToPrinter(oT.TCPIP, cFile))
            {
                return false;
            }
            if (oT.STRIH == "A")
            {
                RawPrinterHelper.SendFileToPrinter(oT.TCPIP, Functions.gWD + "STRIH.TXT");
            }
            return true;
        }

        /// <summary>Whether TCPIP is an IPv4 address, "a.b.c.d" or "a.b.c.d:port".</summary>
        private static bool JeAdresa(string cTCPIP, out string cIP, out int nPort)
        {
            cIP = "";
            nPort = 9100;
            Match oM = Regex.Match((cTCPIP ?? "").Trim(), @"^(\d{1,3}(\.\d{1,3}){3})(:(\d{1,5}))?$");
            if (!oM.Success || !IPAddress.TryParse(oM.Groups[1].Value, out _))
            {
                return false;
            }
            cIP = oM.Groups[1].Value;
            if (oM.Groups[4].Success)
            {
                nPort = Convert.ToInt32(oM.Groups[4].Value);
            }
            return true;
        }
    }
}
