#pragma warning disable 1591

namespace RestV25PG
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Net;
    using System.Collections.Generic;
    using System.Xml;
    using System.Data;
    using System.Linq;
    using System.Text;
    using PgSQLSW;
    using Npgsql;
    using EFoxSW;
    using Elcom.FiscalPrinterComm;
    using System.Windows.Media;
    using System.Net.Sockets;
    using ZXing;
    using PayBySquareTextGenerator;
    using ZXing.Common;
    using System.Windows.Controls;
    using System.Management;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using System.Windows.Media.Imaging;
    using System.Globalization;
    
    /// <summary>
    /// Functions
    /// </summary>
    public static partial class Functions
    {

        /// <summary>
        /// gPBDUcetK - string
        /// </summary>
        public static string gPBDUcetK;

        /// <summary>
        /// gSaveIU - bool
        /// </summary>
        public static bool gSaveIU;

        /// <summary>
        /// gEFoxSerial - string
        /// </summary>
        public static string gEFoxSerial;

        /// <summary>
        /// gLicDate - string
        /// </summary>
        public static string gLicDate;

        /// <summary>
        /// oQRIni - IniFileXS
        /// </summary>
        public static IniFileXS oQRIni;

        /// <summary>
        /// gListTl - List of TlOBJ
        /// </summary>
        public static System.Collections.Generic.List<RestV25PG.TlOBJ> gListTl;

        /// <summary>
        /// gEscPos - byte[]
        /// </summary>
        public static byte[] gEscPos;

        /// <summary>
        /// gOBJVP - string
        /// </summary>
        public static string gOBJVP;

        /// <summary>
        /// gTLDk - string
        /// </summary>
        public static string gTLDk;

        /// <summary>
        /// gRawPrinter - string
        /// </summary>
        public static string gRawPrinter;

        /// <summary>
        /// gOBJPosun - string
        /// </summary>
        public static string gOBJPosun;

        /// <summary>
        /// gPosunD - int
        /// </summary>
        public static int gPosunD;

        /// <summary>
        /// gUlozUcetPG - bool
        /// </summary>
        public static bool gUlozUcetPG;

        /// <summary>
        /// oIni - IniFileXS
        /// </summary>
        public static IniFileXS oIni;

        /// <summary>
        /// gWD - string
        /// </summary>
        public static string gWD;

        /// <summary>
        /// oPG - PGConnection
        /// </summary>
        public static PgSQLSW.PGConnection oPG;

        /// <summary>
        /// gMessage - string
        /// </summary>
        public static string gMessage;

        /// <summary>
        /// gPristup - string
        /// </summary>
        public static string gPristup;

        /// <summary>
        /// gServis - string
        /// </summary>
        public static string gServis;

        /// <summary>
        /// gCPC - string
        /// </summary>
        public static string gCPC;

        /// <summary>
        /// gTlObj - string
        /// </summary>
        public static string gTlObj;

        /// <summary>
        /// gTSK4Tl - string
        /// </summary>
        public static string gTSK4Tl;

        /// <summary>
        /// gTlNet - string
        /// </summary>
        public static string gTlNet;

        /// <summary>
        /// gRok - string
        /// </summary>
        public static string gRok;

        /// <summary>
        /// gDelenyUcet - string
        /// </summary>
        public static string gDelenyUcet;

        /// <summary>
        /// gOsobUCty - string
        /// </summary>
        public static string gOsobUCty;

        /// <summary>
        /// gTLPDBUcet - string
        /// </summary>
        public static string gTLPDBUcet;

        /// <summary>
        /// gDPHROZ - decimal
        /// </summary>
        public static decimal gDPHROZ;

        /// <summary>
        /// gDPHRZC - string
        /// </summary>
        public static string gDPHRZC;

        /// <summary>
        /// gMenoC - string
        /// </summary>
        public static string gMenoC;

        /// <summary>
        /// gnKlient - int
        /// </summary>
        public static int gnKlient;

        /// <summary>
        /// gKodk - string
        /// </summary>
        public static string gKodk;

        /// <summary>
        /// gTID - string
        /// </summary>
        public static string gTID;

        /// <summary>
        /// gNaStol - string
        /// </summary>
        public static string gNaStol;

        /// <summary>
        /// gStol2Rec - string
        /// </summary>
        public static string gStol2Rec;

        /// <summary>
        /// gPrnName - string
        /// </summary>
        public static string gPrnName;

        /// <summary>
        /// gcNr - string
        /// </summary>
        public static string gcNr;

        /// <summary>
        /// gBarCode - string
        /// </summary>
        public static string gBarCode;

        /// <summary>
        /// gVratTov - string
        /// </summary>
        public static string gVratTov;

        /// <summary>
        /// gStol - string
        /// </summary>
        public static string gStol;

        /// <summary>
        /// gEkasaON - bool
        /// </summary>
        public static bool gEkasaON;

        /// <summary>
        /// gkasaInfo - string
        /// </summary>
        public static string gkasaInfo;

        /// <summary>
        /// gSaleOK - bool
        /// </summary>
        public static bool gSaleOK;

        /// <summary>
        /// gTaxRates - List of EFoxVatRates
        /// </summary>
        public static System.Collections.Generic.List<EFoxSW.EFoxVatRates> gTaxRates;

        /// <summary>
        /// gDrawNum - string
        /// </summary>
        public static string gDrawNum;

        /// <summary>
        /// gConfirmCredit - string
        /// </summary>
        public static string gConfirmCredit;

        /// <summary>
        /// gConfirmCash - string
        /// </summary>
        public static string gConfirmCash;

        /// <summary>
        /// gZlava - int
        /// </summary>
        public static int gZlava;

        /// <summary>
        /// gBistro - string
        /// </summary>
        public static string gBistro;

        /// <summary>
        /// Identity2IU method
        /// </summary>
        public static void Identity2IU(string xPath)
        {
            RestV25PG.IdentityData iData;
            string cS;
            string cEnter;
            int iLen;
            string cStLine;
            string cStLine2;
            string cStLine3;
            iData = Functions.GetiDataClass(xPath);
            cS = "";
            cEnter = Functions.gcNr;
            cStLine = "";
            cStLine2 = "";
            cStLine3 = "";
            // MENO
            cS = (cEnter + (Functions.Center(iData.MENO, 42) + cEnter));
            // ulica,cislo,psc,mesto,krajina
            iLen = ((((iData.SULICA.Length + 1) 
                        + (iData.SMESTO.Length + 1)) 
                        + iData.SKRAJINA.Length));
            if ((iLen < 43)) {
                cStLine = (Functions.Center((((iData.SULICA + " ") 
                                + (iData.SMESTO + " ")) + iData.SKRAJINA), 42) + cEnter);
                cStLine2 = "";
                cStLine3 = "";
            }
            else {
                // tlac len ulicu
                cStLine = (Functions.Center(iData.SULICA, 42) + cEnter);
                // mesto krajina su podla dlzky pod sebou
                if ((((iData.SMESTO.Length + 1) 
                            + iData.SKRAJINA.Length) > 42)) {
                    cStLine2 = (Functions.Center(iData.SMESTO, 42) + cEnter);
                    cStLine3 = (Functions.Center(iData.SKRAJINA, 42) + cEnter);
                }
                else {
                    cStLine2 = (Functions.Center(((iData.SMESTO + " ") 
                                    + iData.SKRAJINA), 42) + cEnter);
                    // tretiu zlucim
                    cStLine3 = "";
                }
                
            }
            cS = (cS 
                        + (cStLine + ""));
            if ((cStLine2 != string.Empty)) {
                cS = (cS 
                            + (cStLine2 + ""));
            }
            if ((cStLine3 != string.Empty)) {
                cS = (cS 
                            + (cStLine3 + ""));
            }
            // Predajne miesto
            if (((iData.PMESTO.Trim() == string.Empty) 
                        && (iData.PULICA.Trim() == string.Empty))) {
            }
            else {
                cS = (cS + (Functions.Center(("Predajne miesto:"), 42) + cEnter));
                if ((((iData.PULICA.Length + 1) 
                            + iData.PMESTO.Length) > 42)) {
                    cS = (cS 
                                + ((Functions.Center(iData.PULICA, 42) + cEnter) 
                                + (Functions.Center(iData.PMESTO, 42) + cEnter)));
                }
                else {
                    cS = (cS 
                                + (Functions.Center(((iData.PULICA + " ") 
                                        + iData.PMESTO), 42) + cEnter));
                }
                
            }
            // ICDPHICO
            if ((iData.ICDPH.Trim().Length < 10)) {
                cS = (cS + (Functions.Center((iData.DIC + (" " + iData.ICO)), 42) + cEnter));
                cS = (cS + (Functions.Center(("Kód pokladnice: " + iData.KODPOK.Trim().Substring(4)), 42) + cEnter));
            }
            else {
                cS = (cS + (Functions.Center((iData.DIC + iData.ICDPH), 42) + cEnter));
                cS = (cS + (Functions.Center((iData.ICO + iData.KODPOK), 42) + cEnter));
            }
            System.IO.File.WriteAllText((System.IO.Directory.GetCurrentDirectory() + "\\PDBUCETH.TXT"), cS
                    , Encoding.Unicode);
        }

        /// <summary>
        /// GetiDataClass method
        /// </summary>
        public static RestV25PG.IdentityData GetiDataClass(string xPath)
        {
            System.Collections.Generic.List<string> lsData;
            string cSeek;
            string cS;
            // "CorporateBodyFullName"
            cSeek = ("CorporateBodyFullName");
            cS = "";
            RestV25PG.IdentityData iData = new RestV25PG.IdentityData();
            if ((xPath == string.Empty)) {
                lsData = Functions.MyReadXML((System.IO.Directory.GetCurrentDirectory() 
                                + "\\IdentityData.XML"));
            }
            else {
                lsData = Functions.MyReadXML(xPath);
            }
            cS = Functions.GetValue(lsData, cSeek);
            iData.MENO = cS.Trim();
            // ".StreetName:"
            cS = Functions.GetValue(lsData, ".StreetName:");
            cSeek = cS.Trim();
            // ".PropertyRegistrationNumber:"
            cS = Functions.GetValue(lsData, ".PropertyRegistrationNumber:");
            if ((cS == string.Empty)) {
                // ".BuildingNumber:"
                cS = Functions.GetValue(lsData, ".BuildingNumber:");
            }
            cSeek = (cSeek + (" " + cS.Trim()));
            iData.SULICA = cSeek;
            // "..PostalCode:"
            cS = Functions.GetValue(lsData, "..PostalCode:");
            cSeek = cS.Trim();
            // ".Municipality:"
            cS = Functions.GetValue(lsData, ".Municipality:");
            cSeek = (cSeek + (" " + cS.Trim()));
            iData.SMESTO = cSeek;
            // ".Country:"
            cS = Functions.GetValue(lsData, ".Country:");
            iData.SKRAJINA = cS.Trim();
            // "..StreetName:"
            cS = Functions.GetValue(lsData, "..StreetName:");
            cSeek = cS.Trim();
            // "..BuildingNumber:"
            cS = Functions.GetValue(lsData, "..BuildingNumber:").Trim();
            if ((cS.Length < 1)) {
                cS = Functions.GetValue(lsData, "..PropertyRegistrationNumber:");
            }
            cSeek = (cSeek + (" " + cS.Trim()));
            iData.PULICA = cSeek;
            // "...PostalCode:"
            cS = Functions.GetValue(lsData, "...PostalCode:");
            cSeek = cS.Trim();
            // "..Municipality:"
            cS = Functions.GetValue(lsData, "..Municipality:");
            cSeek = (cSeek + (" " + cS.Trim()));
            iData.PMESTO = cSeek;
            // "Dic:"
            cS = Functions.GetValue(lsData, "Dic:");
            cSeek = ("DIČ: " + cS.Trim());
            iData.DIC = cSeek.Trim();
            // "IcDph:"
            cS = Functions.GetValue(lsData, "IcDph:");
            iData.ICDPH = (" IČDPH: " + cS.Trim());
            // "Ico:"
            cS = Functions.GetValue(lsData, "Ico:");
            iData.ICO = ("IČO: " + cS.Trim());
            // ".CashRegisterCode:"
            cS = Functions.GetValue(lsData, ".CashRegisterCode:");
            iData.KODPOK = (" KP: " + cS.Trim());
            return iData;
        }

        /// <summary>
        /// Center method
        /// </summary>
        public static string Center(string xS, int xLen)
        {
            string cS;
            int nFrom;
            cS = xS;
            nFrom = ((xLen 
                        - xS.Trim().Length) / 2);
            if ((nFrom > 1)) {
                string cInfo;
                cInfo = string.Concat(System.Linq.Enumerable.Repeat(" ", nFrom));
                cS = (cInfo + xS);
            }
            return cS;
        }

        /// <summary>
        /// GetValue method
        /// </summary>
        public static string GetValue(System.Collections.Generic.List<string> iD, string cSeek)
        {
            string[] FArr = new string[1];
            string cS;
            int J;
            cS = "";
            J = 0;
            foreach (string ie in iD) {
                J = cSeek.Length;
                if ((ie.Length > J)) {
                    if ((ie.Substring(0, J) == cSeek)) {
                        FArr = ie.Split(new char[] {':'});
                        try {
                            cS = FArr[(ArrayHelper.FirstIndex(FArr) + 1 - 1)].Trim();
                        }
                        catch  {
                            cS = "";
                        }
                        return cS;
                    }
                }
            }
            return cS;
        }

        /// <summary>
        /// Identity2TXT method
        /// </summary>
        public static void Identity2TXT(string xPath)
        {
            Functions.Identity2IU(xPath);
        }

        /// <summary>
        /// Identity2TXT1 method
        /// </summary>
        public static void Identity2TXT1()
        {
            System.Collections.Generic.List<string> lsData;
            string cSeek;
            string cS;
            string cS1;
            string cS2;
            string cEnter;
            cEnter = Functions.gcNr;
            lsData = Functions.MyReadXML((System.IO.Directory.GetCurrentDirectory() 
                            + "\\IdentityData.XML"));
            // "CorporateBodyFullName"
            cSeek = ("CorporateBodyFullName");
            // MENO
            cS = Functions.GetValue(lsData, cSeek);
            cS = (Functions.Center(cS, 42) + cEnter);
            // ulica,cislo,psc,mesto,krajina
            // ".StreetName:"
            cS1 = Functions.GetValue(lsData, ".StreetName:");
            cSeek = cS1;
            // ".PropertyRegistrationNumber:"
            cS1 = Functions.GetValue(lsData, ".PropertyRegistrationNumber:");
            if ((cS1 == string.Empty)) {
                // ".BuildingNumber:"
                cS1 = Functions.GetValue(lsData, ".BuildingNumber:");
            }
            cSeek = (cSeek + (" " + cS1));
            // "..PostalCode:"
            cS1 = Functions.GetValue(lsData, "..PostalCode:");
            cS2 = cS1;
            // ".Municipality:"
            cS1 = Functions.GetValue(lsData, ".Municipality:");
            cS2 = (cS2 + (" " + cS1));
            if (((cSeek.Length + cS2.Length) > 41)) {
                cS = (cS 
                            + (Functions.Center(cSeek, 42) + cEnter));
                cSeek = cS2;
            }
            else {
                cSeek = (cSeek + (" " + cS2));
                cS = (cS 
                            + (Functions.Center(cSeek, 42) + cEnter));
            }
            // ".Country:"
            cS1 = Functions.GetValue(lsData, ".Country:");
            if (((cSeek.Length + cS1.Length) < 41)) {
                cS = (cS 
                            + (Functions.Center(((cSeek + " ") 
                                        + cS1), 42) + cEnter));
            }
            else {
                cS = (cS 
                            + ((Functions.Center(cSeek, 42) + cEnter) 
                            + (Functions.Center(cS1, 42) + cEnter)));
            }
            cS = (cS + (Functions.Center(("Predajné miesto:"), 42) + cEnter));
            // "..StreetName:"
            cS1 = Functions.GetValue(lsData, "..StreetName:");
            cSeek = cS1;
            // "..BuildingNumber:"
            cS1 = Functions.GetValue(lsData, "..BuildingNumber:");
            cSeek = (cSeek + (" " + cS1));
            // "...PostalCode:"
            cS1 = Functions.GetValue(lsData, "...PostalCode:");
            if (((cSeek.Length + cS1.Length) > 41)) {
                cS = (cS 
                            + (Functions.Center(cSeek, 42) + cEnter));
                cSeek = cS1;
            }
            else {
                cSeek = (cSeek + (" " + cS1));
            }
            // "..Municipality:"
            cS1 = Functions.GetValue(lsData, "..Municipality:");
            if (((cSeek.Length + cS1.Length) > 41)) {
                cS = (cS 
                            + ((Functions.Center(cSeek, 42) + (cEnter + (cS1 + cEnter)))));
            }
            else {
                cS = (cS 
                            + (Functions.Center(((cSeek + " ") 
                                        + cS1), 42) + cEnter));
            }
            // "Dic:"
            cS1 = Functions.GetValue(lsData, "Dic:");
            cSeek = ("DIČ: " + cS1);
            // "IcDph:"
            cS1 = Functions.GetValue(lsData, "IcDph:");
            cSeek = (cSeek + (" IČDPH: " + cS1));
            cS = (cS 
                        + (Functions.Center(cSeek, 42) + cEnter));
            // "Ico:"
            cS1 = Functions.GetValue(lsData, "Ico:");
            cSeek = ("IČO: " + cS1);
            // "CashRegisterCode:"
            cS1 = Functions.GetValue(lsData, ".CashRegisterCode:");
            cSeek = (cSeek + (" KP: " + cS1));
            cS = (cS + (Functions.Center(cSeek, 42) + (cEnter + cEnter)));
            System.Windows.MessageBox.Show("Hotovo");
            System.IO.File.WriteAllText((System.IO.Directory.GetCurrentDirectory() + "\\_PDBUCETH.TXT"), cS
                    , Encoding.Unicode);
        }

        /// <summary>
        /// GetValue1 method
        /// </summary>
        public static string GetValue1(System.Collections.Generic.List<string> iD, string cSeek)
        {
            string[] FArr = new string[1];
            string cS;
            int J;
            cS = "";
            J = 0;
            foreach (string ie in iD) {
                J = cSeek.Length;
                if ((ie.Length > J)) {
                    if ((ie.Substring(0, J) == cSeek)) {
                        FArr = ie.Split(new char[] {':'});
                        try {
                            cS = FArr[(ArrayHelper.FirstIndex(FArr) + 1 - 1)].Trim();
                        }
                        catch  {
                            cS = "";
                        }
                        return cS;
                    }
                }
            }
            return cS;
        }

        /// <summary>
        /// _Identity2TXT method
        /// </summary>
        public static void _Identity2TXT()
        {
            string[] lsIData;
            int nP1;
            int nP2;
            int nCount;
            string cLine;
            RestV25PG.IdentityData1 iDataClass = new RestV25PG.IdentityData1();
            if (!System.IO.File.Exists((System.IO.Directory.GetCurrentDirectory() + "\\IdentityData.XML"))) {
                System.Windows.MessageBox.Show(("Nenasiel sa subor " 
                                + (System.IO.Directory.GetCurrentDirectory() + "\\IdentityData.XML")));
            }
            else {
                lsIData = System.IO.File.ReadAllLines((System.IO.Directory.GetCurrentDirectory() + "\\IdentityData.XML"));
                nP1 = 0;
                nP2 = 0;
                nCount = 0;
                foreach (string iD in lsIData) {
                    // tlaceny text
                    cLine = iD.Trim();
                    if ((cLine.IndexOf("<eu:Dic>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:Dic>") + 8);
                        nP2 = cLine.IndexOf("</eu");
                        iDataClass.DIC = cLine.Substring(nP1, (nP2 - nP1));
                    }
                    // "<eu:Ico>"
                    if ((cLine.IndexOf("<eu:Ico>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:Ico>") + 8);
                        nP2 = cLine.IndexOf("</eu");
                        iDataClass.ICO = cLine.Substring(nP1, (nP2 - nP1));
                    }
                    if ((cLine.IndexOf("<eu:IcDph>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:IcDph>") + 10);
                        nP2 = cLine.IndexOf("</eu");
                        iDataClass.ICDPH = cLine.Substring(nP1, (nP2 - nP1));
                    }
                    if ((cLine.IndexOf("<eu:CorporateBodyFullName>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:CorporateBodyFullName>") + 26);
                        nP2 = cLine.IndexOf("</eu");
                        iDataClass.FULLNAME = cLine.Substring(nP1, (nP2 - nP1));
                    }
                    if ((cLine.IndexOf("<eu:OrganizationUnit>") > -1)) {
                        nCount = 0;
                    }
                    if ((cLine.IndexOf("</eu:OrganizationUnit>") > -1)) {
                        nCount = 1;
                    }
                    if ((cLine.IndexOf("<eu:Country>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:Country>") + 12);
                        nP2 = cLine.IndexOf("</eu");
                        // mozno je objekt
                        if ((nCount == 1)) {
                            iDataClass.ADRKIRAJINA = cLine.Substring(nP1, (nP2 - nP1));
                        }
                        else {
                            iDataClass.PREVKIRAJINA = cLine.Substring(nP1, (nP2 - nP1));
                        }
                    }
                    if ((cLine.IndexOf("<eu:Municipality>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:Municipality>") + 17);
                        nP2 = cLine.IndexOf("</eu");
                        // mozno je objekt
                        if ((nCount == 1)) {
                            iDataClass.ADRMESTO = cLine.Substring(nP1, (nP2 - nP1));
                        }
                        else {
                            iDataClass.PREVMESTO = cLine.Substring(nP1, (nP2 - nP1));
                        }
                    }
                    if ((cLine.IndexOf("<eu:StreetName>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:StreetName>") + 15);
                        nP2 = cLine.IndexOf("</eu");
                        // mozno je objekt
                        if ((nCount == 1)) {
                            iDataClass.ADRULICA = cLine.Substring(nP1, (nP2 - nP1));
                        }
                        else {
                            iDataClass.PREVULICA = cLine.Substring(nP1, (nP2 - nP1));
                        }
                    }
                    if ((cLine.IndexOf("<eu:PropertyRegistrationNumber>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:PropertyRegistrationNumber>") + 31);
                        nP2 = cLine.IndexOf("</eu");
                        // mozno je objekt
                        if ((nCount == 1)) {
                            iDataClass.ADRCISLO = cLine.Substring(nP1, (nP2 - nP1));
                        }
                        else {
                            iDataClass.PREVCISLO = cLine.Substring(nP1, (nP2 - nP1));
                        }
                    }
                    if ((cLine.IndexOf("<eu:PostalCode>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:PostalCode>") + 15);
                        nP2 = cLine.IndexOf("</eu");
                        // mozno je objekt
                        if ((nCount == 1)) {
                            iDataClass.ADRPCS = cLine.Substring(nP1, (nP2 - nP1));
                        }
                        else {
                            iDataClass.PREVPCS = cLine.Substring(nP1, (nP2 - nP1));
                        }
                    }
                    if ((cLine.IndexOf("<eu:CashRegisterCode>") > -1)) {
                        nP1 = (cLine.IndexOf("<eu:CashRegisterCode>") + 21);
                        nP2 = cLine.IndexOf("</eu");
                        iDataClass.KODPOK = cLine.Substring(nP1, (nP2 - nP1));
                    }
                }
                string cS = (Functions.gcNr 
                            + "");
                // MENO
                cS = (cS 
                            + (Functions.Center(iDataClass.FULLNAME.Trim(), 42) + Functions.gcNr));
                if (((iDataClass.ADRULICA.Trim() + " " + iDataClass.ADRCISLO.Trim() + " " + iDataClass.ADRPCS.Trim() + " " + iDataClass.ADRMESTO.Trim() + " " + iDataClass.ADRKIRAJINA.Trim()).Length > 41)) {
                    cS = (((cS 
                                + (Functions.Center(((iDataClass.ADRULICA.Trim() + (" " + iDataClass.ADRCISLO.Trim())) 
                                                + (" " 
                                                + (iDataClass.ADRPCS.Trim() + (" " + iDataClass.ADRMESTO.Trim())))), 42) + Functions.gcNr)) 
                                + (Functions.Center(iDataClass.ADRKIRAJINA.Trim(), 42) + Functions.gcNr)));
                }
                else {
                    cS = (cS 
                                + (Functions.Center((((iDataClass.ADRULICA.Trim() + (" " + iDataClass.ADRCISLO.Trim())) + (" " + iDataClass.ADRPCS.Trim())) 
                                        + (" " 
                                        + (iDataClass.ADRMESTO.Trim() + (" " + iDataClass.ADRKIRAJINA.Trim())))), 42) + Functions.gcNr));
                }
                cS = (cS + (Functions.Center("Predajne miesto: ", 42) + Functions.gcNr));
                cS = (cS + (Functions.Center((iDataClass.PREVULICA.Trim() + (" " + iDataClass.PREVCISLO.Trim())) + (" " + (iDataClass.PREVPCS.Trim() + (" " + iDataClass.PREVMESTO.Trim()))), 42) + Functions.gcNr));
                cS = (cS + (Functions.Center("DIC: " + iDataClass.DIC.Trim() + " ICDPH: " + iDataClass.ICDPH.Trim(), 42) + Functions.gcNr));
                cS = (cS + (Functions.Center("ICO: " + iDataClass.ICO.Trim() + " KP: " + iDataClass.KODPOK.Trim(), 42) + Functions.gcNr));
                System.IO.File.WriteAllText((System.IO.Directory.GetCurrentDirectory() + "\\PDBUCETH.TXT"), cS, Encoding.Unicode);
            }
        }

        public static string Center1(string xS, int xLen)
        {
            string cS;
            int nFrom;
            cS = xS;
            nFrom = ((xLen 
                        - xS.Trim().Length) / 2);
            if ((nFrom > 1)) {
                string cInfo;
                cInfo = string.Concat(System.Linq.Enumerable.Repeat(" ", nFrom));
                cS = (cInfo + xS);
            }
            return cS;
        }

        public static DataTable ZalTabINI()
        {
            DataTable oTab;
            oTab = new DataTable("IdentityData");
            oTab.Columns.Add(new DataColumn("SEKCIA", typeof(string)));
            oTab.Columns.Add(new DataColumn("NAZOV", typeof(string)));
            oTab.Columns.Add(new DataColumn("OBSAH", typeof(string)));
            oTab.Columns.Add(new DataColumn("POZ", typeof(string)));
            return oTab;
        }

        public static string Ucet2TXT25(DataTable oDT)
        {
            string cTab;
            string cDPH;
            string cTMP;
            string cNr;
            cNr = Functions.gcNr;
            cTMP = "";
            if (System.IO.File.Exists((Functions.gWD + "PDBUCETH.TXT"))) {
                cTab = System.IO.File.ReadAllText((Functions.gWD + "PDBUCETH.TXT"));
            }
            else {
                DataTable oT;
                string cHR1;
                string cHR2;
                string cHR3;
                if (!Functions.oPG.IsTable("PDBUCET"))
                {
                    Functions.InitPDBUCET();
                }
                oT = Functions.oPG.MSD("SELECT * FROM PDBUCET");
                cHR1 = oT.Rows[0]["HR1"].ToString();
                cHR2 = oT.Rows[0]["HR2"].ToString();
                cHR3 = oT.Rows[0]["HR3"].ToString();
                cTab = (Functions.UniTo852(((cHR1 + (cNr + cHR2)) 
                                + (cNr + cHR3))) 
                            + (cNr + Functions.gcNr));
            }
            string cTID;
            cTID = Functions.GetCTID();
            cTab = ((cTab + (cNr + "             ")) 
                        + (cTID + cNr));
            decimal nSuma;
            nSuma = new decimal(0, 0, 0, false, 2);
            string cRowP;
            cRowP = "******************************************";
            decimal nSumAll;
            nSumAll = new decimal(0, 0, 0, false, 2);
            string cTlacKARTOU;
            cTlacKARTOU = "H";
            cDPH = "C";
            decimal nAC;
            nAC = new decimal(0, 0, 0, false, 2);
            decimal nDPH;
            nDPH = new decimal(0, 0, 0, false, 2);
            decimal SDPHA = decimal.Zero;
            decimal SDPHB = decimal.Zero;
            decimal SDPHC = decimal.Zero;
            decimal SDPHD = decimal.Zero;
            decimal SDPHE = decimal.Zero;
            decimal SDPHF = decimal.Zero;
            decimal SDPHG = decimal.Zero;
            decimal SDPHH = decimal.Zero;
            decimal PDPHA = decimal.Zero;
            decimal PDPHB = decimal.Zero;
            decimal PDPHC = decimal.Zero;
            decimal PDPHD = decimal.Zero;
            decimal PDPHE = decimal.Zero;
            decimal PDPHF = decimal.Zero;
            decimal PDPHG = decimal.Zero;
            decimal PDPHH = decimal.Zero;
            decimal nDPHC;
            nDPHC = new decimal(0, 0, 0, false, 2);
            decimal nDPHS;
            nDPHS = new decimal(0, 0, 0, false, 2);
            DateTime dDat;
            dDat = DateTime.Today;
            string cDate;
            cDate = Functions.DTOCW(dDat);
            string cNUc;
            cNUc = "0";
            string cTime;
            cTime = Functions.Time();
            string cNazT;
            cNazT = "";
            System.Collections.Generic.List<EFoxSW.EFoxVatRates> oTaxes = Functions.PDBUcetVR();
            int nPerc;
            nPerc = 0;
            foreach (DataRow Ie in oDT.Rows) {
                nPerc = Functions.GetPercDPH25((double)(System.Convert.ToDecimal(Ie["DAKO"])));
                if ((oTaxes.Count == 0)) {
                    switch (nPerc) {
                        case 23:
                            cDPH = "A";
                            break;
                        case 5:
                            cDPH = "B";
                            break;
                        case 0:
                            cDPH = "C";
                            break;
                        case 19:
                            cDPH = "F";
                            break;
                    }
                }
                else {
                    foreach (EFoxSW.EFoxVatRates Ie1 in oTaxes) {
                        if ((nPerc == (int)(System.Convert.ToDecimal(Ie1.VATRATE.Replace(".", ","))))) {
                            cDPH = Ie1.ID;
                        }
                    }
                }
                // for oraz
                if ((Ie["MJ"].ToString() == "VRO")) {
                    cDPH = "D";
                    nPerc = 0;
                }
                nSuma = (System.Convert.ToDecimal(Ie["MNOZ"]) * System.Convert.ToDecimal(Ie["PREDAJ"]));
                cNazT = Ie["NAZOV"].ToString().Trim();
                if ((cNazT.Length > 41)) {
                    cNazT = cNazT.Substring(0, 41);
                }
                cTab = (cTab 
                            + (cNazT + cNr) 
                            + System.Convert.ToDecimal(Ie["MNOZ"]).ToString("F3").PadLeft(10) 
                            + ("* " + System.Convert.ToDecimal(Ie["PREDAJ"]).ToString("F3")).PadLeft(16) 
                            + ("=" + nSuma.ToString("F2") + " " + cDPH).PadLeft(16) + cNr);
                switch (cDPH) {
                    case "A":
                        SDPHA = (SDPHA + nSuma);
                        PDPHA = nPerc;
                        break;
                    case "B":
                        SDPHB = (SDPHB + nSuma);
                        PDPHB = nPerc;
                        break;
                    case "C":
                        SDPHC = (SDPHC + nSuma);
                        PDPHC = nPerc;
                        break;
                    case "D":
                        SDPHD = (SDPHD + nSuma);
                        PDPHD = nPerc;
                        break;
                    case "E":
                        SDPHE = (SDPHE + nSuma);
                        PDPHE = nPerc;
                        break;
                    case "F":
                        SDPHF = (SDPHF + nSuma);
                        PDPHF = nPerc;
                        break;
                    case "G":
                        SDPHG = (SDPHG + nSuma);
                        PDPHG = nPerc;
                        break;
                    case "H":
                        SDPHH = (SDPHH + nSuma);
                        PDPHH = nPerc;
                        break;
                }
                nSumAll = (nSumAll + nSuma);
            }
            cTab = (cTab 
                        + "Medzisúčet" + nSumAll.ToString("F2").PadLeft(30) + cNr 
                        + cRowP + cNr + "Celkom" + nSumAll.ToString("F2").PadLeft(32) + " EUR" + cNr);
            if ((cTlacKARTOU == "K")) {
                cTMP = ("Kredit" + nSumAll.ToString("F2").PadLeft(32) + " EUR");
            }
            else {
                cTMP = ("Hotovosť" + nSumAll.ToString("F2").PadLeft(30) + " EUR");
            }
            cTab = (cTab 
                        + cTMP + cNr + cRowP + cNr + "Sadzba       Bez DPH        DPH      s DPH" + cNr);
            if ((SDPHA != decimal.Zero)) {
                nAC = (SDPHA / ((new decimal(100) + PDPHA) / new decimal(100)));
                nDPH = (SDPHA - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab + "A " + PDPHA.ToString().PadLeft(2) + ".00%" + nAC.ToString("F2").PadLeft(12) + nDPH.ToString("F2").PadLeft(11) + SDPHA.ToString("F2").PadLeft(11) + cNr);
            }
            if ((SDPHB != decimal.Zero)) {
                nAC = (SDPHB / ((new decimal(100) + PDPHB) / new decimal(100)));
                nDPH = (SDPHB - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab + "B " + PDPHB.ToString().PadLeft(2) + ".00%" + nAC.ToString("F2").PadLeft(12) + nDPH.ToString("F2").PadLeft(11) + SDPHB.ToString("F2").PadLeft(11) + cNr);
            }
            if ((SDPHC != decimal.Zero)) {
                nAC = (SDPHC / ((new decimal(100) + PDPHC) / new decimal(100)));
                nDPH = (SDPHC - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab + "C " + PDPHC.ToString().PadLeft(2) + ".00%" + nAC.ToString("F2").PadLeft(12) + nDPH.ToString("F2").PadLeft(11) + SDPHC.ToString("F2").PadLeft(11) + cNr);
            }
            if ((SDPHD != decimal.Zero)) {
                nAC = (SDPHD / ((new decimal(100) + PDPHD) / new decimal(100)));
                nDPH = (SDPHD - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab + "D " + PDPHD.ToString().PadLeft(2) + ".00%" + nAC.ToString("F2").PadLeft(12) + nDPH.ToString("F2").PadLeft(11) + SDPHD.ToString("F2").PadLeft(11) + cNr);
            }
            if ((SDPHE != decimal.Zero)) {
                nAC = (SDPHE / ((new decimal(100) + PDPHE) / new decimal(100)));
                nDPH = (SDPHE - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab + "E " + PDPHE.ToString().PadLeft(2) + ".00%" + nAC.ToString("F2").PadLeft(12) + nDPH.ToString("F2").PadLeft(11) + SDPHE.ToString("F2").PadLeft(11) + cNr);
            }
            if ((SDPHF != decimal.Zero)) {
                nAC = (SDPHF / ((new decimal(100) + PDPHF) / new decimal(100)));
                nDPH = (SDPHF - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab + "F " + PDPHF.ToString().PadLeft(2) + ".00%" + nAC.ToString("F2").PadLeft(12) + nDPH.ToString("F2").PadLeft(11) + SDPHF.ToString("F2").PadLeft(11) + cNr);
            }
            if ((SDPHG != decimal.Zero)) {
                nAC = (SDPHG / ((new decimal(100) + PDPHG) / new decimal(100)));
                nDPH = (SDPHG - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab + "G " + PDPHG.ToString().PadLeft(2) + ".00%" + nAC.ToString("F2").PadLeft(12) + nDPH.ToString("F2").PadLeft(11) + SDPHG.ToString("F2").PadLeft(11) + cNr);
            }
            if ((SDPHH != decimal.Zero)) {
                nAC = (SDPHH / ((new decimal(100) + PDPHH) / new decimal(100)));
                nDPH = (SDPHH - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab + "H " + PDPHH.ToString().PadLeft(2) + ".00%" + nAC.ToString("F2").PadLeft(12) + nDPH.ToString("F2").PadLeft(11) + SDPHH.ToString("F2").PadLeft(11) + cNr);
            }
            cTab = (cTab 
                        + "Celkom" + nDPHC.ToString("F2").PadLeft(14) + nDPHS.ToString("F2").PadLeft(11) + nSumAll.ToString("F2").PadLeft(11) 
                        + cNr + cRowP + cNr + "Poradove číslo:" + cNUc.PadLeft(27));
            cTab = (cTab 
                        + (cDate + (cTime.PadLeft(32) + cNr)));
            System.IO.File.WriteAllText((Functions.gWD + "KUCET.TXT"), Functions.UniTo852(cTab)
                    , Encoding.Unicode);
            return cTab;
        }

        public static int GetPercDPH25(double nDako)
        {
            int nPerc;
            nPerc = 0;
            if ((nDako == 0)) {
                nPerc = 0;
            }
            else {
                if ((nDako == 1)) {
                    nPerc = 0;
                }
                else {
                    if ((nDako == 5)) {
                        nPerc = 5;
                    }
                    else {
                        if ((nDako == 1.05)) {
                            nPerc = 5;
                        }
                        else {
                            if ((nDako == 1.19)) {
                                nPerc = 19;
                            }
                            else {
                                if ((nDako == 19)) {
                                    nPerc = 19;
                                }
                                else {
                                    if ((nDako == 1.23)) {
                                        nPerc = 23;
                                    }
                                    else {
                                        if ((nDako == 23)) {
                                            nPerc = 23;
                                        }
                                        else {
                                            nPerc = 23;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return nPerc;
        }

        /// <summary>
        /// MyReadXML method
        /// </summary>
        public static System.Collections.Generic.List<string> MyReadXML(string cXMLPath)
        {
            string cS;
            XmlDocument iDoc;
            string sparova;
            string durova;
            string troyova;
            sparova = ".";
            durova = "..";
            troyova = "...";
            cS = "";
            System.Collections.Generic.List<string> lsData = new System.Collections.Generic.List<string>();
            try {
                iDoc = new XmlDocument();
                iDoc.XmlResolver = null;
                iDoc.Load(cXMLPath);
                // Display the contents of the child nodes.
                foreach (System.Xml.XmlNode iN in iDoc.DocumentElement.ChildNodes) {
                    // CorporateBody...
                    if ((iN.ChildNodes.Count > 0)) {
                        // MENO
                        cS = (cS 
                                    + (iN.LocalName + (": " + (iN.InnerText + Functions.gcNr))));
                        lsData.Add((iN.LocalName + (": " + iN.InnerText)));
                    }
                    else {
                        cS = (cS + (iN.LocalName + Functions.gcNr));
                        lsData.Add(iN.LocalName);
                    }
                    if ((iN.ChildNodes.Count > 0)) {
                        foreach (System.Xml.XmlNode iU in iN) {
                            if ((iU.LocalName.Substring(0, 1) != "#")) {
                                cS = (cS 
                                            + (sparova + (iU.LocalName + (": " + (iU.InnerText + Functions.gcNr)))));
                                lsData.Add((sparova + (iU.LocalName + (": " + iU.InnerText))));
                            }
                            // tri bodky
                            if ((iU.ChildNodes.Count > 0)) {
                                foreach (System.Xml.XmlNode iY in iU) {
                                    if ((iY.LocalName.Substring(0, 1) != "#")) {
                                        cS = (cS 
                                                    + (durova + (iY.LocalName + (": " + (iY.InnerText + Functions.gcNr)))));
                                        lsData.Add((durova + (iY.LocalName + (": " + iY.InnerText))));
                                    }
                                    if ((iY.ChildNodes.Count > 0)) {
                                        foreach (System.Xml.XmlNode iZ in iY) {
                                            if ((iZ.LocalName.Substring(0, 1) != "#")) {
                                                cS = (cS 
                                                            + (troyova + (iZ.LocalName + (": " + (iZ.InnerText + Functions.gcNr)))));
                                                lsData.Add((troyova + (iZ.LocalName + (": " + iZ.InnerText))));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception eX) {
                System.Windows.MessageBox.Show(eX.ToString());
            }
            System.IO.File.WriteAllText((System.IO.Directory.GetCurrentDirectory() + "\\_contentXML.txt"), cS);
            return lsData;
        }

        /// <summary>
        /// PDBUcet method
        /// </summary>
        public static void PDBUcet()
        {
            Functions.PDBUcet("");
        }

        /// <summary>
        /// PDBUcet method
        /// </summary>
        public static void PDBUcet(string xNazOU)
        {
            DataTable oT = null;
            string cDate;
            decimal nSuma;
            cDate = Functions.DTOCW(DateTime.Today);
            nSuma = new decimal(0, 0, 0, false, 2);
            if ((Functions.TextBoxAN("", "Vytlačiť nefiškálny doklad?") != "Ano")) {
                Functions.gSaleOK = false;
            }
            else {
                string cStol;
                if (!System.IO.File.Exists((Functions.gWD + "PDBUCETD.TXT"))) {
                    string cInfo;
                    cInfo = (Functions.UniTo852(("  QR kod obsahuje interne informacie " + Functions.gcNr + "    o doklade generovane programom   ")) 
                                + Functions.gcNr + Functions.gcNr + Functions.gcNr);
                    System.IO.File.WriteAllText((Functions.gWD + "PDBUCETD.TXT"), cInfo, Encoding.Unicode);
                }
                oT = Functions.oPG.MSD(("SELECT STOL FROM PUCET" + Functions.gnKlient.ToString().Trim()));
                if ((oT.Rows.Count == 0)) {
                    System.Windows.MessageBox.Show("Ziadne polozky pre tlac.");
                    Functions.gSaleOK = false;
                }
                else {
                    cStol = oT.Rows[0]["STOL"].ToString();
                    oT = Functions.oPG.MSD(("SELECT SUM(MNOZ*PREDAJ) FROM PUCET" + Functions.gnKlient.ToString().Trim()));
                    if ((cStol == string.Empty)) {
                        cStol = Functions.gStol;
                    }
                    try {
                        nSuma = System.Convert.ToDecimal(oT.Rows[0][0]);
                    }
                    catch  {
                        nSuma = new decimal(0, 0, 0, false, 2);
                    }
                    Functions.PDBUcetQR();
                    try {
                        if ((Functions.oIni.GetString("PDBUCET", "OTAZKA", "A") == "A")) {
                            if ((Functions.TextBoxAN("Blocek..", "Ulozit do archivu ?") == "Ano")) {
                                Functions.gSaleOK = true;
                                Functions.gSaveIU = true;
                            }
                            else {
                                Functions.gSaleOK = false;
                                Functions.gSaveIU = false;
                            }
                        }
                        else {
                            Functions.gSaleOK = true;
                            Functions.gSaveIU = true;
                        }
                        if (Functions.gSaleOK) {
                            RestV25PG.EFoxNetLRInfo oLRI = new RestV25PG.EFoxNetLRInfo(cDate, 0, 0, "UID", "OKP", "PKP", 0, "", nSuma, Functions.gTID);
                            oLRI.DATUM = cDate;
                            oLRI.SUMA = nSuma;
                            oLRI.IDTRANSAC = Functions.gTID;
                            if ((Functions.gMessage == "OU")) {
                                cStol = xNazOU;
                                if ((Functions.TextBoxAN("Osobny ucet..", "Ulozit do zoznamu uctov?") == "Ano")) {
                                    Functions.UlozUcetPGOU(cStol, Functions.gZlava, "X", oLRI);
                                }
                            }
                            else if ((cStol == "Bistro")) {
                                Functions.BUlozUcetPG("X", oLRI);
                            }
                            else {
                                Functions.UlozUcetPG(cStol, Functions.gZlava, "X", oLRI);
                            }
                        }
                        Functions.gZlava = 0;
                    }
                    catch  {
                        Functions.gSaleOK = false;
                    }
                }
            }
        }

        /// <summary>
        /// PDBUcetTl method
        /// </summary>
        public static string PDBUcetTl(DataTable oDt, string xDat, string xCas)
        {
            string cEnter;
            string cTab;
            string cN;
            string cS1;
            string cPrice;
            string cLine;
            string cPol;
            decimal nSum;
            string cStol;
            cEnter = Functions.gcNr;
            cS1 = "----------------------------------------" + cEnter;
            cN = "";
            cLine = "";
            cPol = "";
            cEnter = Functions.gcNr;
            xDat = xDat.Replace("/", "-");
            nSum = new decimal(0, 0, 0, false, 2);
            cStol = Functions.gStol;
            if (!Functions.oPG.IsTable("PDBUCET"))
            {
                Functions.InitPDBUCET();
            }
            if (System.IO.File.Exists((Functions.gWD + "PDBUCETH.TXT"))) {
                string cTab1;
                cTab1 = System.IO.File.ReadAllText((Functions.gWD + "PDBUCETH.TXT"), Encoding.UTF8);
                Functions.gTID = Functions.GetCTID();
                cTab = (Functions.UniTo852(cTab1) + (Functions.gcNr + (Functions.gTID.PadLeft(28) + Functions.gcNr)));
            }
            else {
                DataTable oT;
                string cHR1;
                string cHR2;
                string cHR3;
                oT = Functions.oPG.MSD("SELECT * FROM PDBUCET");
                cHR1 = oT.Rows[0]["HR1"].ToString();
                cHR2 = oT.Rows[0]["HR2"].ToString();
                cHR3 = oT.Rows[0]["HR3"].ToString();
                cTab = (Functions.UniTo852(((cHR1 + (cEnter + cHR2)) 
                                + (cEnter + cHR3))) 
                            + (cEnter + cS1));
            }
            if ((Functions.gStol == string.Empty)) {
                try {
                    Functions.gStol = oDt.Rows[0]["STOL"].ToString().Trim();
                }
                catch  {
                    Functions.gStol = "";
                }
            }
            foreach (System.Data.DataRow oR in oDt.Rows) {
                cN = System.Convert.ToDecimal(oR["MNOZ"]).ToString("F3").PadLeft(10);
                cPrice = System.Convert.ToDecimal(oR["PREDAJ"]).ToString("F2").PadLeft(9);
                cLine = ("=" + (System.Convert.ToDecimal(oR["MNOZ"]) * System.Convert.ToDecimal(oR["PREDAJ"])).ToString("F2").PadLeft(12));
                cPol = (cPol 
                            + (Functions.UniTo852(oR["NAZOV"].ToString().Trim()).PadRight(40) + cEnter));
                cPol = (cPol 
                            + (cN + ("* " + cPrice).PadLeft(14)));
                cPol = (cPol 
                            + (cLine.PadLeft(9) + (" " + cEnter)));
                nSum = (nSum + (System.Convert.ToDecimal(oR["MNOZ"]) * System.Convert.ToDecimal(oR["PREDAJ"])));
            }
            if ((Functions.gStol2Rec == "A")) {
                try {
                    cStol = ("STOL-" + Functions.gStol.Trim()).PadLeft(21);
                }
                catch  {
                    cStol = "";
                }
            }
            else {
                cStol = "";
            }
            cLine = (cTab + cPol 
                        + cEnter + Functions.UniTo852("Medzisúčet") + "                " + nSum.ToString("F2").PadLeft(12) 
                        + cEnter + cS1 + "Celkom                  " + nSum.ToString("F2").PadLeft(12) + " EUR" 
                        + cEnter + Functions.UniTo852("Hotovosť") + "                " + nSum.ToString("F2").PadLeft(12) + " EUR" 
                        + cEnter + cS1 + xDat + " " + xCas + cStol + cEnter);
            cLine = (cLine 
                        + cEnter);
            System.IO.File.WriteAllText((Functions.gWD + "PDBUCET.TXT"), cLine, Encoding.Unicode);
            return cLine;
        }

        /// <summary>
        /// InitPDBUCET method
        /// </summary>
        public static void InitPDBUCET()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "HR1", "C", 42, 0);
            Functions.Faadd(oTab, "HR2", "C", 42, 0);
            Functions.Faadd(oTab, "HR3", "C", 42, 0);
            Functions.oPG.ZalTab("PDBUCET", oTab, true);
            Functions.oPG.MSQ("INSERT INTO PDBUCET (HR1,HR2,HR3) VALUES (\' \',\'       P r e d b e ž n ý   ú č e t      \',\'      N E D A Ň O V Ý   D O K L A D     \')");
        }

        /// <summary>
        /// PDBUcetVR method
        /// </summary>
        public static System.Collections.Generic.List<EFoxSW.EFoxVatRates> PDBUcetVR()
        {
            string[] VArr = new string[1];
            int I;
            System.Collections.Generic.List<EFoxSW.EFoxVatRates> oTaxes = new System.Collections.Generic.List<EFoxSW.EFoxVatRates>();
            string cRates;
            cRates = Functions.oIni.GetString("EFOX", "VATRATES", "");
            if ((cRates == string.Empty)) {
                return oTaxes;
            }
            else {
                I = 0;
                VArr = cRates.Split(new char[] {';'});
                string[] hPB;
                hPB = new string[] {"A", "B", "C", "D", "E", "F", "G", "H"};
                EFoxVatRates Obj;
                foreach (string ieV in VArr) {
                    if ((ieV != string.Empty)) {
                        Obj = new EFoxVatRates();
                        Obj.ID = hPB[(I + 1 - 1)];
                        Obj.VATRATE = VArr[(I + 1 - 1)];
                        oTaxes.Add(Obj);
                    }
                    I = (I + 1);
                }
                return oTaxes;
            }
        }

        /// <summary>
        /// PDBUcetQR method
        /// </summary>
        public static void PDBUcetQR()
        {
            Functions.InfoUcet25();
        }

        /// <summary>
        /// InfoUcet25 method
        /// </summary>
        public static void InfoUcet25()
        {
            DataTable oT;
            DataTable oTS;
            string cTab;
            decimal nSuma;
            string cPrn;
            oT = Functions.oPG.MSD(("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM PUCET" + Functions.gnKlient.ToString().Trim()));
            oTS = Functions.oPG.MSD(("SELECT SUM(MNOZ*PREDAJ) FROM PUCET" + Functions.gnKlient.ToString().Trim()));
            cTab = Functions.Ucet2TXT25(oT);
            nSuma = System.Convert.ToDecimal(oTS.Rows[0][0]);
            System.IO.File.WriteAllText((Functions.gWD + "PDBUCET.TXT"), Functions.UniTo852(cTab), Encoding.Unicode);
            cPrn = Functions.oIni.GetString("MAIN", "PRNNAME", "");
            if ((cPrn == string.Empty)) {
                System.Windows.MessageBox.Show("Nie je nastavená tlačiareň pre informačný účet.");
            }
            else {
                if ((Functions.oIni.GetString("MAIN", "PRMCP", "") == "A")) {
                    RawPrinterHelper.SendFileToPrinter(cPrn, (Functions.gWD + "InitPDB.TXT"));
                }
                if ((Functions.gTLPDBUcet == "A")) {
                    RawPrinterHelper.SendFileToPrinter(cPrn, (Functions.gWD + "PDBUCET.TXT"));
                }
                string cDate = Functions.DTOCW(DateTime.Today);
                string cTime = Functions.Time();
                string cSum = ("          " + nSuma.ToString("F2"));
                string cQRData = (cDate + cTime.Substring(0, 5) + Functions.Right(cSum, 8) + Functions.gcNr + " InfDoklad" + Functions.gcNr);
                Functions.gTID = Functions.GetCTID();
                string cESC = "\u001B";
                string cCut = (Functions.gcNr + Functions.gcNr + Functions.gcNr + Functions.gcNr + cESC + "i");
                string cQR;
                if ((Functions.oIni.GetString("MAIN", "PRMCUT", "") == "A")) {
                    cQR = (Functions.PrintQRC(cQRData, ("OKP-" + Functions.gTID), (cDate + cTime)) + cCut);
                }
                else {
                    cQR = Functions.PrintQRC(cQRData, ("OKP-" + Functions.gTID), (cDate + cTime));
                }
                if ((Functions.gTLPDBUcet == "A")) {
                    RawPrinterHelper.SendStringToPrinter(cPrn, cQR);
                }
            }
        }

        /// <summary>
        /// InfoUcet24 method
        /// </summary>
        public static void InfoUcet24()
        {
            DataTable oT;
            DataTable oTS;
            string cTab;
            decimal nSuma;
            string cPrn;
            oT = Functions.oPG.MSD(("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM PUCET" + Functions.gnKlient.ToString().Trim()));
            oTS = Functions.oPG.MSD(("SELECT SUM(MNOZ*PREDAJ) FROM PUCET" + Functions.gnKlient.ToString().Trim()));
            cTab = Functions.Ucet2TXT(oT);
            nSuma = System.Convert.ToDecimal(oTS.Rows[0][0]);
            System.IO.File.WriteAllText((Functions.gWD + "PDBUCET.TXT"), Functions.UniTo852(cTab), Encoding.Unicode);
            cPrn = Functions.oIni.GetString("MAIN", "PRNNAME", "");
            if ((cPrn == string.Empty)) {
                System.Windows.MessageBox.Show("Nie je nastavená tlačiareň pre informačný účet.");
            }
            else {
                if ((Functions.oIni.GetString("MAIN", "PRMCP", "") == "A")) {
                    RawPrinterHelper.SendFileToPrinter(cPrn, (Functions.gWD + "InitPDB.TXT"));
                }
                if ((Functions.gTLPDBUcet == "A")) {
                    RawPrinterHelper.SendFileToPrinter(cPrn, (Functions.gWD + "PDBUCET.TXT"));
                }
                string cDate = Functions.DTOCW(DateTime.Today);
                string cTime = Functions.Time();
                string cSum = ("          " + nSuma.ToString("F2"));
                string cQRData = (cDate + cTime.Substring(0, 5) + Functions.Right(cSum, 8) + Functions.gcNr + " InfDoklad" + Functions.gcNr);
                Functions.gTID = Functions.GetCTID();
                string cESC = "\u001B";
                string cCut = (Functions.gcNr + Functions.gcNr + Functions.gcNr + Functions.gcNr + cESC + "i");
                string cQR;
                if ((Functions.oIni.GetString("MAIN", "PRMCUT", "") == "A")) {
                    cQR = (Functions.PrintQRC(cQRData, ("OKP-" + Functions.gTID), (cDate + cTime)) + cCut);
                }
                else {
                    cQR = Functions.PrintQRC(cQRData, ("OKP-" + Functions.gTID), (cDate + cTime));
                }
                if ((Functions.gTLPDBUcet == "A")) {
                    RawPrinterHelper.SendStringToPrinter(cPrn, cQR);
                }
            }
        }

        /// <summary>
        /// PDBUcetQR method
        /// </summary>
        public static void PDBUcetQR(DataTable oDt)
        {
            string cEnter = Functions.gcNr;
            string cDate = Functions.DTOCW(DateTime.Today);
            string cTime = Functions.Time();
            string cTab;
            string cOut = "";
            string cSep = ("****************************************" + cEnter);
            string cN = "";
            string cLine = "";
            string cPol = "";
            decimal nSum = new decimal(0, 0, 0, false, 2);
            string cStol = Functions.gStol;
            string cPrice;
            string cESC = "\u001B";
            string cInit = (cESC + "@");
            string cLatin2 = (cESC + "t\u0012");
            string cBold = (cESC + "E\u0001");
            string cCut = (cEnter + cEnter + cEnter + cEnter + cESC + "i");
            cDate = cDate.Replace("/", "-");
            if (!Functions.oPG.IsTable("PDBUCET")) {
                Functions.InitPDBUCET();
            }
            Functions.gTID = Functions.GetCTID();
            string cTID = Functions.gTID.PadLeft(26);
            decimal nRound;
            string cPrn;
            string cSumS;
            string cQRData;
            string cOKP;
            string cQR;
            if (System.IO.File.Exists((Functions.gWD + "PDBUCETH.TXT"))) {
                string cTab1 = System.IO.File.ReadAllText((Functions.gWD + "PDBUCETH.TXT"));
                cTab = (Functions.UniTo852(cTab1) + Functions.gcNr + cTID + Functions.gcNr);
            }
            else {
                DataTable oT = Functions.oPG.MSD("SELECT * FROM PDBUCET");
                string cHR1 = oT.Rows[0]["HR1"].ToString();
                string cHR2 = oT.Rows[0]["HR2"].ToString();
                string cHR3 = oT.Rows[0]["HR3"].ToString();
                cTab = (Functions.UniTo852((cHR1 + cEnter + cHR2 + cEnter + cHR3)) + cEnter + cTID + Functions.gcNr);
            }
            if ((Functions.gStol == string.Empty)) {
                try {
                    Functions.gStol = oDt.Rows[0]["STOL"].ToString().Trim();
                }
                catch  {
                    Functions.gStol = "";
                }
            }
            if ((Functions.gStol2Rec == "A")) {
                if ((cStol == string.Empty)) {
                    try {
                        cStol = ("STOL-" + Functions.gStol.Trim()).PadLeft(21);
                    }
                    catch  {
                        cStol = "";
                    }
                }
                else {
                    cStol = ("STOL-" + Functions.gStol).PadLeft(21);
                }
            }
            else {
                cStol = "";
            }
            foreach (System.Data.DataRow oR in oDt.Rows) {
                cN = System.Convert.ToDecimal(oR["MNOZ"]).ToString("F3").PadLeft(10);
                cPrice = System.Convert.ToDecimal(oR["PREDAJ"]).ToString("F2").PadLeft(9);
                string cItem = (System.Convert.ToDecimal(oR["MNOZ"]) * System.Convert.ToDecimal(oR["PREDAJ"])).ToString("F2").Trim();
                cLine = ("=" + cItem).PadLeft(13);
                cPol = (cPol + Functions.UniTo852(oR["NAZOV"].ToString().Trim()).PadRight(40) + cEnter);
                cPol = (cPol + cN + ("* " + cPrice).PadLeft(14));
                cPol = (cPol + cLine.PadLeft(9) + " " + cEnter);
                nSum = (nSum + (System.Convert.ToDecimal(oR["MNOZ"]) * System.Convert.ToDecimal(oR["PREDAJ"])));
            }
            System.IO.File.WriteAllText((Functions.gWD + "InitPDB.TXT"), (cInit + cLatin2 + cBold));
            System.IO.File.WriteAllText((Functions.gWD + "InitPOL.TXT"), (cInit + cLatin2 + cBold));
            cOut = cLatin2;
            cOut += cTab;
            cOut = (cOut + cPol + cEnter);
            cOut = (cOut + Functions.UniTo852("Medzisúčet") + "                " + nSum.ToString("F2").PadLeft(12) + cEnter 
                        + cSep + "Celkom                  " + nSum.ToString("F2").PadLeft(12) + " EUR" + cEnter);
            nRound = Functions.EkasaRound(nSum);
            if ((nSum != nRound)) {
                cOut = (cOut + "Zaokruhlenie            " + (nRound - nSum).ToString("F2").PadLeft(12) + cEnter 
                            + Functions.UniTo852("Hotovosť") + "                " + nRound.ToString("F2").PadLeft(12) + " EUR" + cEnter 
                            + cSep + cDate + " " + cTime + cStol + cEnter);
            }
            else {
                cOut = (cOut + Functions.UniTo852("Hotovosť") + "                " + nSum.ToString("F2").PadLeft(12) + " EUR" + cEnter 
                            + cSep + cDate + " " + cTime + cStol + cEnter);
            }
            cOut += cEnter;
            System.IO.File.WriteAllText((Functions.gWD + "PDBUCET.TXT"), cOut, Encoding.Unicode);
            cPrn = Functions.oIni.GetString("MAIN", "PRNNAME", "");
            if ((cPrn == string.Empty)) {
                System.Windows.MessageBox.Show("Nie je nastavená tlačiareň pre informačný účet.");
            }
            else {
                if ((Functions.oIni.GetString("MAIN", "PRMCP", "") == "A")) {
                    if ((Functions.gTLPDBUcet == "A")) {
                        RawPrinterHelper.SendFileToPrinter(cPrn, (Functions.gWD + "InitPDB.TXT"));
                    }
                }
                if ((Functions.gTLPDBUcet == "A")) {
                    RawPrinterHelper.SendFileToPrinter(cPrn, (Functions.gWD + "PDBUCET.TXT"));
                }
                cSumS = ("          " + nSum.ToString("F2"));
                cQRData = (cDate + cTime.Substring(0, 5) + Functions.Right(cSumS, 8) + cEnter + " InfDoklad" + cEnter);
                cOKP = Functions.GetCTID();
                if ((Functions.oIni.GetString("MAIN", "PRMCUT", "") == "A")) {
                    cQR = (Functions.PrintQRC(cQRData, ("OKP-" + cOKP), (cDate + cTime)) + cCut);
                }
                else {
                    cQR = Functions.PrintQRC(cQRData, ("OKP-" + cOKP), (cDate + cTime));
                }
                if ((Functions.gTLPDBUcet == "A")) {
                    RawPrinterHelper.SendStringToPrinter(cPrn, cQR);
                }
            }
        }

        /// <summary>
        /// EkasaRound method
        /// </summary>
        public static decimal EkasaRound(decimal xDec)
        {
            decimal nVal;
            nVal = new decimal(0, 0, 0, false, 2);
            string cStrDec;
            cStrDec = xDec.ToString("F2").Trim();
            int nLen;
            nLen = (cStrDec.Length - 1);
            int nR5;
            // decimalpart
            nR5 = System.Convert.ToInt16(cStrDec.Substring(nLen));
            if (((nR5 == 5) 
                        || (nR5 == 0))) {
                return xDec;
            }
            else {
                if ((nR5 < 3)) {
                    nVal = (((xDec * 100) - nR5) / new decimal(100));
                }
                else {
                    if (((nR5 > 2) 
                                && (nR5 < 5))) {
                        nVal = (((xDec * 100) + 5 - nR5) / new decimal(100));
                    }
                    else {
                        if (((nR5 > 5) 
                                    && (nR5 < 8))) {
                            nVal = (((xDec * 100) - (nR5 - 5)) / new decimal(100));
                        }
                        else {
                            if ((nR5 > 7)) {
                                nVal = (((xDec * 100) + (10 - nR5)) / new decimal(100));
                            }
                            else {
                                nVal = xDec;
                            }
                        }
                    }
                }
            }
            return nVal;
        }

        /// <summary>
        /// Convert2ASCI method
        /// </summary>
        public static string Convert2ASCI(string unicodestring)
        {
            byte[] asciiBytes;
            char[] asciiChars;
            string asciiString;
            asciiBytes = System.Text.Encoding.ASCII.GetBytes(unicodestring);
            asciiChars = System.Text.Encoding.ASCII.GetChars(asciiBytes);
            asciiString = new string(asciiChars);
            return asciiString;
        }

        /// <summary>
        /// PrintQRC method
        /// </summary>
        public static string PrintQRC(string QRData, string cOKP, string cDatD)
        {
            string cESC;
            string cCenter;
            string cOB;
            string cCB;
            string cQR;
            string cEnter;
            string cPOSPrinter;
            int n;
            byte pL;
            byte pH1;
            cESC = "\u001B";
            cCenter = (cESC + "a\u0001");
            cOB = (cESC + "!(");
            cCB = (cESC + "@");
            cQR = "";
            cEnter = Functions.gcNr;
            cPOSPrinter = "EPSON";
            cQR += QRData;
            cQR += cCB;
            cQR = (cQR + cOB + " INFORMACNY DOKLAD" + cEnter);
            cQR += cCB;
            cQR = (cQR + "QRData:" + QRData + cEnter);
            System.Text.Encoding enc;
            enc = Encoding.GetEncoding("iso-8859-1");
            n = (QRData.Length + 3);
            pL = (byte)(n % 256);
            pH1 = (byte)(n / 256);
            cQR += cCB;
            cQR += cCenter;
            if ((cPOSPrinter == "EPSON")) {
                cQR += enc.GetString(new byte[] {29, 40, 107, 4, 0, 49, 65, 41, 0});
                cQR += enc.GetString(new byte[] {29, 40, 107, 3, 0, 49, 67, 7});
                cQR += enc.GetString(new byte[] {29, 40, 107, 3, 0, 49, 69, 48});
                cQR += enc.GetString(new byte[] {29, 40, 107, pL, pH1, 49, 80, 48});
            }
            else {
                cQR += enc.GetString(new byte[] {29, 40, 107, 48, 103, 8});
                cQR += enc.GetString(new byte[] {29, 40, 107, 48, 105, 48});
                cQR += enc.GetString(new byte[] {29, 40, 107, 48, 103, pL, pH1});
            }
            cQR = (cQR + QRData + cEnter);
            if ((cPOSPrinter == "EPSON")) {
                cQR += enc.GetString(new byte[] {29, 40, 107, 3, 0, 49, 81, 48});
            }
            else {
                cQR += enc.GetString(new byte[] {29, 40, 107, 48, 129});
            }
            cQR = (cQR + cEnter + "Interny kod dokladu" + cEnter + System.IO.File.ReadAllText((Functions.gWD + "PDBUCETD.TXT")));
            cQR += cCB;
            return cQR;
        }

        /// <summary>
        /// Ucet2TXT method
        /// </summary>
        public static string Ucet2TXT(DataTable oDT)
        {
            string cTab;
            string cDPH;
            string cTMP;
            string cNr;
            cNr = Functions.gcNr;
            cTMP = "";
            if (System.IO.File.Exists((Functions.gWD + "PDBUCETH.TXT"))) {
                cTab = System.IO.File.ReadAllText((Functions.gWD + "PDBUCETH.TXT"));
            }
            else {
                DataTable oT;
                string cHR1;
                string cHR2;
                string cHR3;
                oT = Functions.oPG.MSD("SELECT * FROM PDBUCET");
                cHR1 = oT.Rows[0]["HR1"].ToString();
                cHR2 = oT.Rows[0]["HR2"].ToString();
                cHR3 = oT.Rows[0]["HR3"].ToString();
                cTab = (Functions.UniTo852(((cHR1 + (cNr + cHR2)) 
                                + (cNr + cHR3))) 
                            + (cNr + Functions.gcNr));
            }
            string cTID;
            cTID = Functions.GetCTID();
            cTab = ((cTab + (cNr + "             ")) 
                        + (cTID + cNr));
            decimal nSuma;
            nSuma = new decimal(0, 0, 0, false, 2);
            string cRowP;
            cRowP = "******************************************";
            decimal nSumAll;
            nSumAll = new decimal(0, 0, 0, false, 2);
            string cTlacKARTOU;
            cTlacKARTOU = "H";
            cDPH = "C";
            decimal nAC;
            nAC = new decimal(0, 0, 0, false, 2);
            decimal nDPH;
            nDPH = new decimal(0, 0, 0, false, 2);
            decimal SDPH20;
            SDPH20 = new decimal(0, 0, 0, false, 2);
            decimal SDPH10;
            SDPH10 = new decimal(0, 0, 0, false, 2);
            decimal SDPH0;
            SDPH0 = new decimal(0, 0, 0, false, 2);
            decimal SDPH0o;
            SDPH0o = new decimal(0, 0, 0, false, 2);
            decimal SDPH19;
            SDPH19 = new decimal(0, 0, 0, false, 2);
            decimal nDPHC;
            nDPHC = new decimal(0, 0, 0, false, 2);
            decimal nDPHS;
            nDPHS = new decimal(0, 0, 0, false, 2);
            DateTime dDat;
            dDat = DateTime.Today;
            string cDate;
            cDate = Functions.DTOCW(dDat);
            string cNUc;
            cNUc = "0";
            string cTime;
            cTime = Functions.Time();
            string cNazT;
            cNazT = "";
            int nPerc;
            nPerc = 20;
            foreach (DataRow Ie in oDT.Rows) {
                nPerc = Functions.GetPercDPH((double)(System.Convert.ToDecimal(Ie["DAKO"])));
                switch (nPerc) {
                    case 20:
                        cDPH = "A";
                        break;
                    case 10:
                        cDPH = "B";
                        break;
                    case 0:
                        cDPH = "C";
                        break;
                    case 19:
                        cDPH = "F";
                        break;
                }
                // for oraz
                if ((Ie["MJ"].ToString() == "VRO")) {
                    cDPH = "D";
                    nPerc = 0;
                }
                nSuma = (System.Convert.ToDecimal(Ie["MNOZ"]) * System.Convert.ToDecimal(Ie["PREDAJ"]));
                cNazT = Ie["NAZOV"].ToString().Trim();
                if ((cNazT.Length > 41)) {
                    cNazT = cNazT.Substring(0, 41);
                }
                cTab = (cTab 
                            + (cNazT + cNr) 
                            + System.Convert.ToDecimal(Ie["MNOZ"]).ToString("F3").PadLeft(10) 
                            + ("* " + System.Convert.ToDecimal(Ie["PREDAJ"]).ToString("F3")).PadLeft(16) 
                            + ("=" + nSuma.ToString("F2") + " " + cDPH).PadLeft(16) + cNr);
                switch (cDPH) {
                    case "A":
                        SDPH20 = (SDPH20 + nSuma);
                        break;
                    case "B":
                        SDPH10 = (SDPH10 + nSuma);
                        break;
                    case "C":
                        SDPH0 = (SDPH0 + nSuma);
                        break;
                    case "D":
                        SDPH0o = (SDPH0o + nSuma);
                        break;
                    case "F":
                        SDPH19 = (SDPH19 + nSuma);
                        break;
                }
                nSumAll = (nSumAll + nSuma);
            }
            cTab = (cTab 
                        + "Medzisúčet" + nSumAll.ToString("F2").PadLeft(30) + cNr 
                        + cRowP + cNr + "Celkom" + nSumAll.ToString("F2").PadLeft(32) + " EUR" + cNr);
            if ((cTlacKARTOU == "K")) {
                cTMP = ("Kredit" + nSumAll.ToString("F2").PadLeft(32) + " EUR");
            }
            else {
                cTMP = ("Hotovosť" + nSumAll.ToString("F2").PadLeft(30) + " EUR");
            }
            cTab = (cTab 
                        + cTMP + cNr + cRowP + cNr + "Sadzba       Bez DPH        DPH      s DPH" + cNr);
            if ((SDPH20 != decimal.Zero)) {
                nAC = (SDPH20 / new decimal(12, 0, 0, false, 1));
                nDPH = (SDPH20 - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab 
                            + ("A 20.00%" + (nAC.ToString("F2").PadLeft(12) + (nDPH.ToString("F2").PadLeft(11) + (SDPH20.ToString("F2").PadLeft(11) + cNr)))));
            }
            if ((SDPH10 != decimal.Zero)) {
                nAC = (SDPH10 / new decimal(11, 0, 0, false, 1));
                nDPH = (SDPH10 - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab 
                            + ("B 10.00%" + (nAC.ToString("F2").PadLeft(12) + (nDPH.ToString("F2").PadLeft(11) + (SDPH10.ToString("F2").PadLeft(11) + cNr)))));
            }
            if ((SDPH0 != decimal.Zero)) {
                nAC = (SDPH0);
                nDPH = new decimal(0, 0, 0, false, 2);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab 
                            + ("C  0.00%" + (nAC.ToString("F2").PadLeft(12) + (nDPH.ToString("F2").PadLeft(11) + (SDPH0.ToString("F2").PadLeft(11) + cNr)))));
            }
            if ((SDPH0o != decimal.Zero)) {
                nAC = (SDPH0o);
                nDPH = new decimal(0, 0, 0, false, 2);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab 
                            + ("D  0.00%" + (nAC.ToString("F2").PadLeft(12) + (nDPH.ToString("F2").PadLeft(11) + (SDPH0o.ToString("F2").PadLeft(11) + cNr)))));
            }
            if ((SDPH19 != decimal.Zero)) {
                nAC = (SDPH19 / new decimal(119, 0, 0, false, 2));
                nDPH = (SDPH19 - nAC);
                nDPHC = (nDPHC + nAC);
                nDPHS = (nDPHS + nDPH);
                cTab = (cTab 
                            + ("F 19.00%" + (nAC.ToString("F2").PadLeft(12) + (nDPH.ToString("F2").PadLeft(11) + (SDPH19.ToString("F2").PadLeft(11) + cNr)))));
            }
            cTab = (cTab 
                        + "Celkom" + nDPHC.ToString("F2").PadLeft(14) + nDPHS.ToString("F2").PadLeft(11) + nSumAll.ToString("F2").PadLeft(11) 
                        + cNr + cRowP + cNr + "Poradove číslo:" + cNUc.PadLeft(27));
            cTab = (cTab 
                        + (cDate + (cTime.PadLeft(32) + cNr)));
            System.IO.File.WriteAllText((Functions.gWD + "KUCET.TXT"), Functions.UniTo852(cTab)
                    , Encoding.Unicode);
            return cTab;
        }

        public static int GetPercDPH(double nDako)
        {
            int nPerc;
            nPerc = 0;
            if ((nDako == 0)) {
                nPerc = 0;
            }
            else {
                if ((nDako == 1)) {
                    nPerc = 0;
                }
                else {
                    if ((nDako == 1.1)) {
                        nPerc = 10;
                    }
                    else {
                        if ((nDako == 10)) {
                            nPerc = 10;
                        }
                        else {
                            if ((nDako == 1.2)) {
                                nPerc = 20;
                            }
                            else {
                                if ((nDako == 20)) {
                                    nPerc = 20;
                                }
                                else {
                                    nPerc = 20;
                                }
                            }
                        }
                    }
                }
            }
            return nPerc;
        }

        /// <summary>
        /// InitEfoxNet method
        /// </summary>
        public static void InitEfoxNet()
        {
            EFoxSW.EFoxMain oEX = new EFoxSW.EFoxMain();
            oEX.ConnectFP();
            if (oEX.lEFoxConnect) {
                Functions.gEkasaON = true;
                Functions.gTaxRates = oEX.EFoxGetVatRate();
                System.Nullable<System.DateTime> dPokDate;
                dPokDate = default(System.Nullable<System.DateTime>);
                oEX.oFP.GetDate(Elcom.FiscalPrinterComm.EFoxDate.CashRegisterDate, ref dPokDate);
                Functions.gEkasaON = Functions.CheckLicence(Functions.DTOCW(dPokDate.Value), oEX.EFoxGetSerial());
                if ((Functions.oIni.GetString("EFOX", "VATRATES", "") == string.Empty)) 
                {
                    System.Collections.Generic.List<EFoxVatRates> lR;
                    string cR;
                    lR = oEX.EFoxGetVatRate();
                    cR = "";
                    foreach (EFoxVatRates ieR in lR) {
                        cR = (cR 
                                    + (ieR.VATRATE + ";"));
                    }
                    Functions.oIni.WriteString("EFOX", "VATRATES", cR);
                }
            }
            else {
                Functions.gEkasaON = false;
                if ((Functions.oIni.GetString("EFOX", "VATRATES", "") != string.Empty)) 
                {
                    string[] v;
                    v = Functions.oIni.GetString("EFOX", "VATRATES", "").Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                    Functions.gTaxRates = new System.Collections.Generic.List<EFoxVatRates>();
                    foreach (string VArr in v) {
                        Functions.gTaxRates.Add(new EFoxVatRates("", "", VArr));
                    }
                }
            }
            oEX.EFoxDisconnect();
        }

        public static bool CheckLicence(string xDate, string cSerialN)
        {
            System.Collections.Generic.List<string> cLic;
            bool lLic;
            string cM;
            System.DateTime dLIC;
            System.DateTime dDate;
            int nSpan;
            lLic = true;
            if (!System.IO.File.Exists((System.IO.Directory.GetCurrentDirectory() + "\\ECRSLKEY.lic")))
            {
                System.Windows.MessageBox.Show("V pracovnom priečinku nie je súbor s licenčným kľúčom. ", "Neplatná licencia.");
                lLic = false;
                return lLic;
            }
            cLic = Functions.LCTest();
            Functions.gLicDate = cLic[1];
            Functions.gEFoxSerial = cLic[0];
            Functions.gkasaInfo = (Functions.gkasaInfo 
                        + (Functions.gcNr 
                        + (Functions.gcNr + (" Licencia do:" + cLic[1].ToString().Trim()))));
            if ((cSerialN.ToUpper().Trim() != cLic[0].ToUpper().Trim())) {
                System.Windows.MessageBox.Show(("Nesúhlasí výrobne číslo v eKase s ličeným kľučom. Tlač bločkov bude blokovaná." 
                                    + (cSerialN.ToUpper() + ("  <>  " + cLic[0].ToUpper()))), "Neplatná licencia.");
                lLic = false;
                return lLic;
            }
            string cDat;
            cDat = xDate;
            dLIC = Functions.CTODW(cLic[1]);
            dDate = Functions.CTODW(cDat);
            nSpan = System.Convert.ToInt16((dLIC - dDate).TotalDays);
            if ((nSpan <= 0)) {
                cM = "Platnost licencie skončila.";
                lLic = false;
            }
            else {
                if ((nSpan < 30)) {
                    cM = ("Platnosti licencie končí o " 
                                + (nSpan.ToString() + " dní."));
                    lLic = true;
                }
                else {
                    cM = "";
                    lLic = true;
                }
            }
            Functions.gMessage = cM;
            if ((cM == string.Empty)) {
            }
            else {
                System.Windows.MessageBox.Show(cM);
            }
            return lLic;
        }

        /// <summary>
        /// GetCTID method
        /// </summary>
        public static string GetCTID()
        {
            System.DateTime dD;
            string cS;
            string cTime;
            string cMo;
            string cDy;
            dD = DateTime.Today;
            cS = "";
            cTime = System.DateTime.Now.ToString("HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            cMo = Functions.Right(("0" + dD.Month.ToString()), 2);
            cDy = Functions.Right(("0" + dD.Day.ToString()), 2);
            string cH;
            string cM;
            string cR;
            cH = cTime.Substring(0, 2);
            cM = cTime.Substring(3, 2);
            cR = cTime.Substring(6, 2);
            cS = ((((dD.Year.ToString().Substring(2, 2) + cMo) 
                        + cDy) 
                        + cH) 
                        + (cM + cR));
            return cS;
        }

        /// <summary>
        /// LCDekoduj method
        /// </summary>
        public static string LCDekoduj(string cipherText)
        {
            string cPass;
            byte[] salt;
            byte[] cipherBytes;
            System.Security.Cryptography.Rfc2898DeriveBytes pdb;
            byte[] decryptedData = null;
            cPass = "<LICENCE_PASSWORD>";
            salt = Encoding.ASCII.GetBytes("<LICENCE_SALT>");
            cipherBytes = Convert.FromBase64String(cipherText);
            pdb = new System.Security.Cryptography.Rfc2898DeriveBytes(cPass, salt);
            decryptedData = Functions.LCDecrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return Encoding.Unicode.GetString(decryptedData);
        }

        public static byte[] LCDecrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            System.IO.MemoryStream ms;
            System.Security.Cryptography.CryptoStream cs = null;
            System.Security.Cryptography.Rijndael alg;
            ms = new System.IO.MemoryStream();
            try {
                alg = System.Security.Cryptography.Rijndael.Create();
                alg.Key = Key;
                alg.IV = IV;
                cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
                cs.Write(cipherData, 0, cipherData.Length);
                cs.FlushFinalBlock();
                return ms.ToArray();
            }
            catch  {
                return null;
            }
            finally {
                cs.Close();
            }
        }

        /// <summary>
        /// LCTest method
        /// </summary>
        public static System.Collections.Generic.List<string> LCTest()
        {
            string cEncData;
            string cLCE;
            int nW;
            int nLen;
            string cLCText;
            string cLCData;
            int kR;
            int kM;
            int kD;
            System.Collections.Generic.List<string> ls = new System.Collections.Generic.List<string>();
            cEncData = System.IO.File.ReadAllText((System.IO.Directory.GetCurrentDirectory() + "\\ECRSLKEY.lic"), System.Text.Encoding.Default);
            nW = (cEncData.IndexOf("123") + 3);
            nLen = System.Convert.ToInt16(cEncData.Substring(nW, 2));
            cLCData = cEncData.Substring((nW + 2), nLen);
            cLCText = cEncData.Substring(((nW + 2) + nLen), 3);
            cLCE = Functions.LCDekoduj(cLCData);
            kR = ((Functions.Asc(cLCText.Substring(0, 1)) - 49) + 2000);
            kM = (Functions.Asc(cLCText.Substring(1, 1)) - 49);
            kD = (Functions.Asc(cLCText.Substring(2, 1)) - 49);
            cLCText = (Functions.StrZero(kD, 2) + "/" + Functions.StrZero(kM, 2) + "/" + kR.ToString());
            ls.Add(cLCE);
            ls.Add(cLCText);
            return ls;
        }

        /// <summary>
        /// EfoxOpenDrw method
        /// </summary>
        public static void EfoxOpenDrw()
        {
            EFoxSW.EFoxMain oEX = new EFoxSW.EFoxMain();
            oEX.ConnectFP();
            if (oEX.lEFoxConnect) {
                int nD;
                nD = 1;
                try {
                    nD = System.Convert.ToInt32(Functions.gDrawNum);
                }
                catch  {
                    nD = 1;
                }
                oEX.oFP.OpenDrawer(nD);
            }
            oEX.EFoxDisconnect();
        }

        /// <summary>
        /// ElcomRLI2MRLI method
        /// </summary>
        public static RestV25PG.EFoxNetLRInfo ElcomRLI2MRLI(EFoxRegisteredReceiptInfo oLrx, string xIDT, decimal xSuma)
        {
            RestV25PG.EFoxNetLRInfo lR = new RestV25PG.EFoxNetLRInfo();
            if ((oLrx == null)) {
                return lR;
            }
            lR.DOKLAD = oLrx.MonthlyNumber;
            lR.RECUID = oLrx.Uid.ToString();
            lR.OKP = oLrx.Okp.ToString();
            lR.PKP = oLrx.Pkp.ToString();
            lR.DATUM = oLrx.CreatedDateTime.ToString();
            lR.IDTRANSAC = xIDT;
            lR.SUMA = xSuma;
            return lR;
        }

        /// <summary>
        /// PripravOU method
        /// </summary>
        public static DataTable PripravOU(string cTable)
        {
            DataTable oTUcet;
            DataTable oT;
            string cTosk;
            string cKod;
            string cNaz;
            string cMeno;
            decimal nDAK;
            decimal nZLava;
            decimal nPD;
            decimal nMNOZ;
            string cMJ;
            System.DateTime dDatum;
            string cCas;
            string cStol;
            oTUcet = Functions.ZalPUCET();
            oT = null;
            cTosk = "";
            cKod = "";
            cNaz = "";
            cMeno = "";
            nDAK = new decimal(0, 0, 0, false, 2);
            nZLava = new decimal(0, 0, 0, false, 2);
            nPD = new decimal(0, 0, 0, false, 2);
            cMJ = "";
            dDatum = DateTime.Today;
            cCas = "";
            System.Data.DataRow oRow;
            nMNOZ = new decimal(0, 0, 0, false, 2);
            cStol = "";
            oT = Functions.oPG.MSD(("SELECT DATUM,CAS,TOSK,KOD,NAZOV,MNOZ,PREDAJ,DAKO,MJ,MENO,STOL FROM " 
                            + (cTable + " ORDER BY TOSK,KOD,PREDAJ")));
            if ((oT.Rows.Count > 0)) {
                cTosk = oT.Rows[0]["TOSK"].ToString();
                cKod = oT.Rows[0]["KOD"].ToString();
                cNaz = oT.Rows[0]["NAZOV"].ToString();
                cMeno = oT.Rows[0]["MENO"].ToString();
                nDAK = System.Convert.ToDecimal(oT.Rows[0]["DAKO"]);
                nZLava = (((nDAK > new decimal(19, 0, 0, false, 1)) || (nDAK == decimal.Zero)) ? nDAK : ((nDAK * 100) 
                            - new decimal(100)));
                nPD = System.Convert.ToDecimal(oT.Rows[0]["PREDAJ"]);
                cMJ = oT.Rows[0]["MJ"].ToString();
                dDatum = System.Convert.ToDateTime(oT.Rows[0]["DATUM"]);
                cCas = oT.Rows[0]["CAS"].ToString();
                cStol = oT.Rows[0]["STOL"].ToString();
                nMNOZ = new decimal(0, 0, 0, false, 2);
                foreach (DataRow Ie in oT.Rows) {
                    if (((Ie["TOSK"].ToString() == cTosk) 
                                && ((Ie["KOD"].ToString() == cKod) 
                                && (System.Convert.ToDecimal(Ie["PREDAJ"]) == nPD)))) {
                        nMNOZ = (nMNOZ + System.Convert.ToDecimal(Ie["MNOZ"]));
                    }
                    else {
                        oRow = oTUcet.NewRow();
                        oRow["TOSK"] = cTosk;
                        oRow["KOD"] = cKod;
                        oRow["NAZOV"] = cNaz;
                        oRow["MNOZ"] = nMNOZ;
                        oRow["PREDAJ"] = nPD;
                        oRow["DAKO"] = nZLava;
                        oRow["MJ"] = cMJ;
                        oRow["DATUM"] = dDatum;
                        oRow["CAS"] = cCas;
                        oRow["MENO"] = cMeno;
                        oRow["STOL"] = cStol;
                        oTUcet.Rows.Add(oRow);
                        nDAK = System.Convert.ToDecimal(Ie["DAKO"]);
                        nZLava = (((nDAK > new decimal(19, 0, 0, false, 1)) || (nDAK == decimal.Zero)) ? nDAK : ((nDAK * 100) 
                                    - new decimal(100)));
                        cTosk = Ie["TOSK"].ToString();
                        cKod = Ie["KOD"].ToString();
                        cNaz = Ie["NAZOV"].ToString();
                        nPD = System.Convert.ToDecimal(Ie["PREDAJ"]);
                        nMNOZ = System.Convert.ToDecimal(Ie["MNOZ"]);
                        cMJ = Ie["MJ"].ToString();
                        dDatum = System.Convert.ToDateTime(Ie["DATUM"]);
                        cCas = Ie["CAS"].ToString();
                        cMeno = Ie["MENO"].ToString();
                    }
                }
                oRow = oTUcet.NewRow();
                oRow["TOSK"] = cTosk;
                oRow["KOD"] = cKod;
                oRow["NAZOV"] = cNaz;
                oRow["MNOZ"] = nMNOZ;
                oRow["PREDAJ"] = nPD;
                oRow["DAKO"] = nZLava;
                oRow["MJ"] = cMJ;
                oRow["DATUM"] = dDatum;
                oRow["CAS"] = cCas;
                oRow["MENO"] = cMeno;
                oRow["STOL"] = cStol;
                oTUcet.Rows.Add(oRow);
            }
            Functions.Ucet2Tab(oTUcet);
            return oTUcet;
        }

        public static void UlozPR2OU()
        {
        }

        public static bool Uloz2OsUc(string cNazTab, string cSuma)
        {
            string[] aArr;
            bool lOK;
            lOK = false;
            new RestV25PG.VyberOU().ShowDialog();
            if ((Functions.gMessage.Trim().Length == 0)) {
                return false;
            }
            aArr = Functions.gMessage.Split(new char[] {';'});
            string cOU;
            cOU = aArr[(ArrayHelper.FirstIndex(aArr) + 1 - 1)];
            string cNazOU;
            cNazOU = aArr[(ArrayHelper.FirstIndex(aArr) - 1)];
            if ((Functions.TextBoxAN(("Osobný účet..." + cOU), ("Skutočne chcete obsah stolu uložit na osobný účet " + (cNazOU + "?"))) 
                        == "Ano")) {
                lOK = Functions.UlozNaOU(cNazTab, cOU, cNazOU, cSuma);
            }
            else {
                return false;
            }
            return lOK;
        }

        /// <summary>
        /// UlozNaOU method
        /// </summary>
        public static bool UlozNaOU(string cStol, string cOsUc, string cName, string cSuma)
        {
            string cSql;
            bool lOK;
            string cPrn;
            string cPom;
            cSql = "";
            lOK = true;
            cPrn = Functions.oIni.GetString("MAIN", "PRNNAME", "");
            cPom = "";
            if (!Functions.oPG.IsTable(cOsUc)) {
                Functions.oPG.ZalTab(cOsUc, Functions.StructPredaj(), true);
            }
            string cDate;
            cDate = Functions.DTOCW(DateTime.Today);
            string cCas;
            cCas = System.DateTime.Now.ToLongTimeString();
            cSql = ("UPDATE " + Functions.GetNazST(cStol) + " SET  EAN=\'" + cStol + "\', KODKL=\'" + Functions.gCPC 
                        + "\', PSTOL=\'OU\', CPRESUN=\'" + cCas + "\', MENO=\'" + Functions.gMenoC.Trim().Replace("'", "''") 
                        + "\' ,OSUCET=\'" + cOsUc + "\'");
            try {
                if (!Functions.oPG.MSQ(cSql)) {
                    throw new System.Exception();
                }
            }
            catch  {
                lOK = false;
                System.Windows.MessageBox.Show("Chyba pri priprave dat pre zapis na osobny ucet."); 
                return false;
            }
            cPom = ("KODKL,MENO,TOSK,KOD,NAZOV,PREDAJ,MNOZ,DATUM,CAS,STOL,DAKO,EAN,CPRESUN,PSTOL");
            cSql = ("INSERT INTO " + cOsUc + " (" + cPom + ") SELECT " + cPom + " FROM  " + Functions.GetNazST(cStol));
            try {
                if (!Functions.oPG.MSQ(cSql)) {
                    throw new System.Exception();
                }
            }
            catch  {
                lOK = false;
                System.Windows.MessageBox.Show("Chyba pri zapise na osobny ucet."); 
                return false;
            }
            if (Functions.oPG.IsTable("TMPOU")) {
                Functions.oPG.MSQ("DROP TABLE TMPOU");
            }
            Functions.oPG.ZalTab("TMPOU", Functions.StructPredaj(), true);
            cPom = " KODKL,MENO,TOSK,KOD,NAZOV,PREDAJ,MNOZ,DATUM,CAS,STOL,DAKO,EAN,CPRESUN,PSTOL,OSUCET";
            cSql = ("INSERT INTO TMPOU (" + (cPom + (") SELECT " + (cPom + (" FROM  " + Functions.GetNazST(cStol)))))); 
            try {
                if (!Functions.oPG.MSQ(cSql)) {
                    return false;
                }
            }
            catch  {
            }
            // Updatuj cas a datum uctenia
            cSql = ("UPDATE TMPOU SET CASUCT=\'" + cCas + "\',DATUCT=\'" + cDate + "\'");
            Functions.oPG.MSQ(cSql);
            if (!Functions.oPG.IsTable(("ZOOU" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZOOU" + Functions.gRok), Functions.StructPredaj(), true);
            }
            cPom = " KODKL,MENO,TOSK,KOD,NAZOV,PREDAJ,MNOZ,DATUM,CAS,STOL,DAKO,EAN,CPRESUN,PSTOL,OSUCET,DATUCT,CASUCT";
            cSql = ("INSERT INTO ZOOU" + Functions.gRok + " (" + cPom + ") SELECT " + cPom + " FROM  TMPOU"); 
            try {
                if (!Functions.oPG.MSQ(cSql)) {
                    return false;
                }
            }
            catch  {
                lOK = false;
                return false;
            }
            if ((Functions.gTlObj == "A")) {
                if ((Functions.TextBoxAN("Potvrdenie..", "Vytlačiť potvrdenku?") == "Ano")) {
                    if ((cPrn.Length < 4)) {
                        System.Windows.MessageBox.Show("Nie je nastavený tlačový port pre tlač potvdenia [MAIN PUCET ].");
                    }
                    else {
                        try {
                            DataTable otmp;
                            otmp = Functions.oPG.MSD(("SELECT NAZOV,MNOZ,PREDAJ,DAKO, MJ FROM " + Functions.GetNazST(cStol)));
                            string cUcet;
                            cUcet = Functions.PDBUcetTl(otmp, cDate, cCas);
                            string cTabletest;
                            cTabletest = ("Osobny ucet: " + cOsUc + Functions.gcNr + cUcet);
                            System.IO.File.WriteAllText((Functions.gWD + "PDBUCET1.TXT"), cTabletest, System.Text.Encoding.Unicode);
                        }
                        catch (System.Exception eX) {
                            System.Windows.MessageBox.Show(eX.ToString(), "Tl na os.ucet");
                        }
                        try {
                            if (((cPrn.Substring(0, 3) == "LPT") 
                                        || (cPrn.Substring(0, 3) == "COM"))) {
                                System.IO.File.Copy((Functions.gWD + "NORMAL.TXT"), cPrn);
                                System.IO.File.Copy((Functions.gWD + "Latin2.TXT"), cPrn);
                                System.IO.File.Copy((Functions.gWD + "PDBUCET1.TXT"), cPrn);
                                System.IO.File.Copy((Functions.gWD + "STRIH.TXT"), cPrn);
                            }
                            else {
                                RawPrinterHelper.SendFileToPrinter(cPrn, (Functions.gWD + "InitPDB.TXT"));
                                RawPrinterHelper.SendFileToPrinter(cPrn, (Functions.gWD + "PDBUCET1.TXT"));
                                string cE;
                                cE = Functions.gcNr;
                                string cL;
                                cL = "\u001B";
                                string cEE;
                                cEE = (cE + cE + cE + cE + cL + "i");
                                string cSumS;
                                cSumS = ("          " + cSuma);
                                string cQRData;
                                cQRData = (cDate + cCas.Substring(0, 5) + Functions.Right(cSumS, 8) + " InfDoklad");
                                string cQR;
                                cQR = (Functions.PrintQRC(cQRData, ("OKP-" + cName), (cDate + cCas)) + cEE);
                                RawPrinterHelper.SendStringToPrinter(cPrn, cQR);
                            }
                        }
                        catch (System.Exception eX) {
                            System.Windows.MessageBox.Show(eX.ToString(), "Tl na os.ucet");
                        }
                    }
                }
            }
            // ------ vymaz stol ----------------------------------
            Functions.oPG.MSQ(("DROP TABLE " + Functions.GetNazST(cStol))); 
            if ((cStol.Substring(0, 2) == "PP")) {
                // PPxx
            }
            else {
                string cCh;
                cCh = cStol.Substring(0, 1).ToUpper();
                string cNum;
                cNum = System.Convert.ToInt16(cStol.Substring(1, 2)).ToString();
                Functions.oPG.MSQ((("UPDATE ZOZGS SET SUMA=0 WHERE NAZCHAR=\'" 
                                + (cCh + ("\' AND NAZNUM=" + cNum)))));
            }
            Functions.gMessage = "A";
            return lOK;
        }

        /// <summary>
        /// UpravOU method
        /// </summary>
        public static void UpravOU(string xNazOU)
        {
            DataTable oT;
            oT = Functions.oPG.MSD("SELECT * FROM PUCET" + Functions.gnKlient.ToString().Trim());
            decimal nCELKUZ;
            nCELKUZ = new decimal(0, 0, 0, false, 2);
            foreach (DataRow oRow in oT.Rows) {
                try {
                    nCELKUZ = System.Convert.ToDecimal(oRow["CELKUZ"].ToString().Replace(".", ","));
                }
                catch  {
                    nCELKUZ = 1;
                }
                if ((System.Convert.ToDecimal(oRow["MNOZ"]) == nCELKUZ)) {
                    Functions.oPG.MSQ(("DELETE FROM " 
                                    + (xNazOU + (" WHERE ID=" 
                                    + oRow["KODKL"].ToString()))));
                }
                else {
                    Functions.oPG.MSQ(("UPDATE " 
                                    + (xNazOU + (" SET MNOZ=" 
                                    + ((nCELKUZ - System.Convert.ToDecimal(oRow["MNOZ"])).ToString().Replace(",", ".") + (" WHERE ID=" + oRow["KODKL"].ToString()))))));
                }
            }
        }

        /// <summary>
        /// PBSInit method
        /// </summary>
        public static void PBSInit()
        {
            Functions.oQRIni = new IniFileXS((System.IO.Directory.GetCurrentDirectory() + "\\QRGenV25.ini"));
            Functions.oQRIni.GetString("PBS", "IBAN", "SK00 0000 0000 0000 0000 0000");
            Functions.oQRIni.GetString("PBS", "BIC", "GIBASKBX");
            Functions.oQRIni.GetString("PBS", "SUMA", "1");
            Functions.oQRIni.GetString("PBS", "MENA", "EUR");
            Functions.oQRIni.GetString("PBS", "VS", "1111");
            Functions.oQRIni.GetString("PBS", "KS", "0558");
            Functions.oQRIni.GetString("PBS", "POZN", "");
            Functions.oQRIni.GetString("PBS", "SPLATNOST", "0");
            Functions.oQRIni.GetString("PBS", "HEIGHT", "150");
            Functions.oQRIni.GetString("PBS", "WIDTH", "160");
            Functions.oQRIni.GetString("PBS", "MARGIN", "10");
        }

        /// <summary>
        /// PrintQRPay method
        /// </summary>
        public static void PrintQRPay(decimal nSuma, string cPrn)
        {
            Functions.PBSInit();
            string cSpl;
            cSpl = Functions.oQRIni.GetString("PBS", "SPLATNOST", "1");
            int nS;
            nS = 0;
            try {
                nS = System.Convert.ToInt32(cSpl);
            }
            catch  {
                nS = 0;
            }
            string cPayT;
            cPayT = Functions.GenerateText(nSuma, Functions.GetCTID().Substring(0, 10), nS, "");
            if ((cPayT == string.Empty)) {
                System.Windows.MessageBox.Show("Chyba pri generovani QR kodu.");
            }
            else {
                Functions.GenerateQR(cPayT);
                if (System.IO.File.Exists((Functions.gWD + "QRInfo.txt"))) {
                }
                else {
                    System.IO.File.WriteAllText((Functions.gWD + "QRInfo.txt"), "");
                }
                if (System.IO.File.Exists((Functions.gWD + "PBSQR.bmp"))) {
                    Send2Pos sPOS = new Send2Pos((Functions.gWD 
                                    + "PBSQR.bmp"), (Functions.gWD + "QRInfo.txt"), cPrn);
                    sPOS.Print2Pos();
                }
            }
        }

        /// <summary>
        /// GenerateText method
        /// </summary>
        public static string GenerateText(decimal nSuma, string xVS, int xSplatnost, string xPoz)
        {
            PayBySquareTextGenerator.Payment pr;
            PayBySquareTextGenerator.PayBySquareOverkill oPBS;
            string cInfo;
            pr = new PayBySquareTextGenerator.Payment();
            pr.Amount = nSuma;
            pr.CurrencyCode = Functions.oQRIni.GetString("PBS", "MENA", "Euro");
            pr.BankAccounts.Add(new PayBySquareTextGenerator.BankAccount(Functions.oQRIni.GetString("PBS", "IBAN", ""), Functions.oQRIni.GetString("PBS", "BIC", "")));
            if ((xVS == string.Empty)) {
                pr.VariableSymbol = Functions.oQRIni.GetString("PBS", "VS", "");
            }
            else {
                pr.VariableSymbol = xVS;
            }
            pr.ConstantSymbol = Functions.oQRIni.GetString("PBS", "KS", "2222");
            pr.PaymentNote = xPoz;
            if ((xSplatnost == 0)) {
                pr.PaymentDueDate = DateTime.Today;
            }
            else {
                pr.PaymentDueDate = DateTime.Today.AddDays(xSplatnost);
            }
            oPBS = new PayBySquareTextGenerator.PayBySquareOverkill(pr);
            cInfo = ((("IBAN:     " 
                        + (Functions.oQRIni.GetString("PBS", "IBAN", "") + ("" 
                        + (Functions.gcNr + "Suma:     ")))) 
                        + (nSuma.ToString("F2") 
                        + (Functions.gcNr + ("VS:       " 
                        + (xVS + (Functions.gcNr + ("Dat.spl.: " 
                        + (Functions.DTOCW(DateTime.Today.AddDays(xSplatnost)) + (Functions.gcNr + (Functions.gcNr + string.Empty)))))))))));
            System.IO.File.WriteAllText((System.IO.Directory.GetCurrentDirectory() + "\\QRInfo.txt"), cInfo, System.Text.Encoding.Default);
            return oPBS.GeneratePayBySquareOverkillString();
        }

        /// <summary>
        /// GenerateQR method
        /// </summary>
        public static void GenerateQR(string xQRText)
        {
            ZXing.Presentation.BarcodeWriter oWriter;
            ZXing.Common.EncodingOptions oOptions;
            oWriter = new ZXing.Presentation.BarcodeWriter();
            oWriter.Format = ZXing.BarcodeFormat.QR_CODE;
            oOptions = new ZXing.Common.EncodingOptions();
            string cW;
            cW = oQRIni.GetString("PBS", "HEIGHT", "150");
            int nW;
            nW = 0;
            try {
                nW = System.Convert.ToInt32(cW);
            }
            catch  {
                nW = 150;
            }
            oOptions.Height = nW;
            cW = oQRIni.GetString("PBS", "WIDTH", "160");
            try {
                nW = System.Convert.ToInt32(cW);
            }
            catch  {
                nW = 160;
            }
            oOptions.Width = nW;
            cW = oQRIni.GetString("PBS", "MARGIN", "10");
            try {
                nW = System.Convert.ToInt32(cW);
            }
            catch  {
                nW = 10;
            }
            oOptions.Margin = nW;
            oWriter.Options = oOptions;
            System.Windows.Media.Imaging.WriteableBitmap WB;
            WB = null;
            try {
                WB = oWriter.Write(xQRText);
                Functions.MSaveImage(WB, (Functions.gWD + "PBSQR.bmp"), ".bmp");
            }
            catch (System.Exception eX) {
                System.Windows.MessageBox.Show(eX.Message);
            }
        }

        public static void MSaveImage(System.Windows.Media.Imaging.WriteableBitmap WB, string xFileName, string xFileFormat)
        {
            System.IO.FileStream outF;
            bool lWork;
            outF = null;
            lWork = true;
            if (System.IO.File.Exists(xFileName)) {
                while (lWork) {
                    try {
                        System.IO.File.Delete(xFileName);
                        lWork = false;
                    }
                    catch  {
                    }
                }
            }
            switch (xFileFormat) {
                case ".png":
                    using (outF = new System.IO.FileStream(xFileName, System.IO.FileMode.Create)) {
                        System.Windows.Media.Imaging.PngBitmapEncoder enc = new System.Windows.Media.Imaging.PngBitmapEncoder();
                        enc.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(WB));
                        enc.Save(outF);
                        enc = null;
                    }
                    break;
                case ".bmp":
                    using (outF = new System.IO.FileStream(xFileName, System.IO.FileMode.Create)) {
                        System.Windows.Media.Imaging.BmpBitmapEncoder enc_1 = new System.Windows.Media.Imaging.BmpBitmapEncoder();
                        enc_1.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(WB));
                        enc_1.Save(outF);
                    }
                    break;
                case ".jpeg":
                    using (outF = new System.IO.FileStream(xFileName, System.IO.FileMode.Create)) {
                        System.Windows.Media.Imaging.JpegBitmapEncoder enc_2 = new System.Windows.Media.Imaging.JpegBitmapEncoder();
                        enc_2.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(WB));
                        enc_2.Save(outF);
                    }
                    break;
                case ".gif":
                    using (outF = new System.IO.FileStream(xFileName, System.IO.FileMode.Create)) {
                        System.Windows.Media.Imaging.GifBitmapEncoder enc_3 = new System.Windows.Media.Imaging.GifBitmapEncoder();
                        enc_3.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(WB));
                        enc_3.Save(outF);
                    }
                    break;
                case ".tiff":
                    using (outF = new System.IO.FileStream(xFileName, System.IO.FileMode.Create)) {
                        System.Windows.Media.Imaging.TiffBitmapEncoder enc_4 = new System.Windows.Media.Imaging.TiffBitmapEncoder();
                        enc_4.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(WB));
                        enc_4.Save(outF);
                    }
                    break;
                default:
                    break;
            }
            outF.Close();
            outF = null;
        }

        /// <summary>
        /// InitPredaj method
        /// </summary>
        public static void InitPredaj()
        {
        }

        /// <summary>
        /// PBSEPF method
        /// </summary>
        public static void PBSEPF(string cSep, string cTsk)
        {
            string cSql;
            string[] aArr;
            string cS;
            cSql = "";
            cS = "";
            if ((cSep == string.Empty)) {
                if ((Functions.TextBoxAN("", "Vlozit oddelovac ?") == "Ano")) {
                    cSql = ("INSERT INTO PREDAJ" + Functions.gCPC + " (TOSK,KOD,NAZOV,MNOZ,PREDAJ) VALUES (\'" + cTsk + "\',\'00\',\'****************************************\',0,0)");
                    Functions.oPG.MSQ(cSql);
                }
            }
            else {
                cS = cSep.Replace(Functions.gcNr, "\\");
                aArr = cS.Split(new char[] {'\\'});
                foreach (string cRow in aArr) {
                    cSep = (cRow + " ******************************************");
                    cSql = ("INSERT INTO PREDAJ" + Functions.gCPC + " (TOSK,KOD,NAZOV,MNOZ,PREDAJ) VALUES (\'" + cTsk + "\',\'00\',\'" + cSep.Substring(0, 42).Replace("'", "''") + "\',0,0)");
                    Functions.oPG.MSQ(cSql);
                }
            }
        }

        /// <summary>
        /// PredajUlozNaStol method
        /// </summary>
        public static void PredajUlozNaStol(string xStol, string xMeno)
        {
            Functions.PredajUlozNaStol(xStol, xMeno, "");
        }

        /// <summary>
        /// PredajUlozNaStol method: appends the stamped sale lines of PREDAJ&lt;gCPC&gt; to the table's
        /// items and to the year's order log ZOBJ&lt;gRok&gt;, then shows the table's sum on the floor plan.
        /// </summary>
        public static void PredajUlozNaStol(string xNazStol, string xMeno, string x3)
        {
            string cFields = "TOSK,KOD,NAZOV,MNOZ,PREDAJ,STOL,DAKO,TLAC,GCPC,DATUM,CAS,MENO,MJ,UZAVER";
            if (!Functions.oPG.IsTable(xNazStol)) {
                Functions.oPG.ZalTab(xNazStol, Functions.StructPredaj(), true);
            }
            if (!Functions.oPG.IsTable(("ZOBJ" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZOBJ" + Functions.gRok), Functions.StructPredaj(), true);
            }
            Functions.oPG.MSQ(("INSERT INTO " + xNazStol + " (" + cFields + ") SELECT " + cFields + " FROM PREDAJ" + Functions.gCPC));
            Functions.oPG.MSQ(("INSERT INTO ZOBJ" + Functions.gRok + " (" + cFields + ") SELECT " + cFields + " FROM PREDAJ" + Functions.gCPC));
            Functions.SumaNaStol(xNazStol);
        }

        /// <summary>
        /// UcetNaStol method: puts a paid bill's lines back on its (empty) table, with the bill's
        /// date and time, and shows the table's sum on the floor plan.
        /// </summary>
        public static void UcetNaStol(DataTable xDt, string xStol, string xDatum, string xCas)
        {
            string cNazStol = Functions.GetNazST(xStol);
            foreach (DataRow Ie in xDt.Rows) {
                Functions.oPG.MSQ("INSERT INTO " + cNazStol + " (DATUM,CAS,STOL,GCPC,NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                    Functions.CTODW(xDatum), xCas, xStol, Functions.gCPC, Ie["NAZOV"], Ie["MNOZ"], Ie["PREDAJ"], Ie["DAKO"], Ie["MJ"], Ie["TOSK"], Ie["KOD"]);
            }
            Functions.SumaNaStol(cNazStol);
        }

        /// <summary>
        /// SumaNaStol method: puts the sum of a table's items (xNazStol = GetNazST(table)) on its ZOZGS
        /// row, 0 and no POPIS when the table has none, as UpravStol's tail does.
        /// </summary>
        public static void SumaNaStol(string xNazStol)
        {
            decimal nSuma = Functions.SumaStolu(xNazStol);
            Functions.oPG.MSQ("UPDATE ZOZGS SET SUMA=@p0, POPIS=CASE WHEN @p0=0 THEN '' ELSE POPIS END WHERE UPPER(TRIM(NAZCHAR)) || LPAD(NAZNUM::text, 2, '0') = UPPER(@p1)",
                nSuma, xNazStol.Substring(5));
        }

        /// <summary>
        /// SumaStolu method
        /// </summary>
        public static decimal SumaStolu(string cNaztab)
        {
            decimal nS;
            nS = new decimal(0, 0, 0, false, 2);
            try {
                DataTable otmp;
                otmp = Functions.oPG.MSD(("SELECT SUM(MNOZ*PREDAJ) FROM " + cNaztab));
                if ((otmp.Rows.Count > 0)) {
                    nS = System.Convert.ToDecimal(otmp.Rows[0][0]);
                }
                else {
                    nS = new decimal(0, 0, 0, false, 2);
                }
            }
            catch  {
                nS = new decimal(0, 0, 0, false, 2);
            }
            return nS;
        }

        /// <summary>
        /// UlozNastol method
        /// </summary>
        public static void UlozNastol()
        {
        }

        /// <summary>
        /// StructPresunID method
        /// </summary>
        public static DataTable StructPresunID()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "IDPRESUN", "N", 6, 0);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 10, 0);
            return oTab;
        }

        public static string MyCrypt(string cPWD)
        {
            string cS;
            int nP;
            string cChar;
            cS = "";
            nP = 0;
            cChar = Functions.CHR(20);
            foreach (char Ie in cPWD) {
                nP = (nP + 1);
                cS = (cS + ((Ie + nP).ToString() + cChar));
            }
            return cS;
        }

        public static string MyDecrypt(string cPWD)
        {
            string cS;
            int nP;
            cS = "";
            nP = 0;
            foreach (string Ie in cPWD.Split(new char[] {System.Convert.ToChar(Functions.CHR(20))})) {
                if ((Ie != string.Empty)) {
                    nP = (nP + 1);
                    cS = (cS 
                                + Functions.CHR((System.Convert.ToInt16(Ie) - nP)));
                }
            }
            return cS;
        }

        /// <summary>
        /// GetPWD method
        /// </summary>
        public static string GetPWD(string xUser)
        {
            string cPWD;
            bool lOpen = (Functions.oPG == null);
            if (lOpen) {
                Functions.oPG = new PgSQLSW.PGConnection();
                Functions.oPG.PgConnect();
                if (!Functions.oPG.Connected) {
                    System.Windows.MessageBox.Show("Connection ERROR");
                    Functions.oPG.Close();
                    Functions.oPG = null;
                    return "";
                }
            }
            cPWD = xUser.Trim().ToUpper();
            DataTable oT;
            oT = Functions.oPG.MSD("SELECT * FROM PWDS WHERE TRIM(USNAME)=\'ADMIN\'");
            string cS;
            cS = "";
            string cAdminPWD;
            string cZlavaPWD;
            string cObslPWD;
            cAdminPWD = Functions.MyDecrypt(oT.Rows[0]["PWD"].ToString().Trim());
            oT = Functions.oPG.MSD("SELECT * FROM PWDS WHERE TRIM(USNAME)=\'ZLAVY\'");
            cZlavaPWD = Functions.MyDecrypt(oT.Rows[0]["PWD"].ToString().Trim());
            oT = Functions.oPG.MSD("SELECT * FROM PWDS WHERE TRIM(USNAME)=\'OBSLUHA\'");
            cObslPWD = Functions.MyDecrypt(oT.Rows[0]["PWD"].ToString().Trim());
            switch (cPWD) {
                case "ADMIN":
                    cS = cAdminPWD;
                    break;
                case "ZLAVY":
                    cS = cZlavaPWD;
                    break;
                case "OBSLUHA":
                    cS = cObslPWD;
                    break;
            }
            // Only a connection opened here is closed again; the program's own stays open.
            if (lOpen) {
                Functions.oPG.Close();
                Functions.oPG = null;
            }
            return cS;
        }

        /// <summary>
        /// GetNazST method
        /// </summary>
        public static string GetNazST(string cNaz)
        {
            string f1;
            string tSK;
            if (((cNaz == null) 
                        || (cNaz == string.Empty))) {
                f1 = "";
            }
            else {
                tSK = "01";
                f1 = ("COS" + (tSK + cNaz.Trim()));
                if ((cNaz.Trim().Length == 0)) {
                    System.Windows.MessageBox.Show("Chyba pri vybere stolu.");
                    f1 = "";
                }
            }
            return f1;
        }

        /// <summary>
        /// InitTLOBJ method
        /// </summary>
        public static System.Collections.Generic.List<RestV25PG.TlOBJ> InitTLOBJ()
        {
            DataTable oDT;
            System.Collections.Generic.List<RestV25PG.TlOBJ> lsT = new System.Collections.Generic.List<RestV25PG.TlOBJ>();
            string cTSK;
            bool lDocasnyZap;
            Functions.InitESCPOS();
            if (!Functions.oPG.IsTable(("ZTOBJ" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZTOBJ" + Functions.gRok), Functions.StructZTOBJ(), true);
            }
            if (!Functions.oPG.IsTable(("OBJPOZ" + Functions.gCPC))) {
                Functions.oPG.ZalTab(("OBJPOZ" + Functions.gCPC), Functions.StructObjPoz(), true);
            }
            Functions.gTSK4Tl = "";
            oDT = Functions.oPG.MSD("SELECT * FROM DTSETUP" + Functions.gCPC + " ORDER BY ID");
            if ((oDT == null)) {
                return lsT;
            }
            cTSK = "";
            lDocasnyZap = true;
            foreach (DataRow oRow in oDT.Rows) {
                cTSK = oRow["TLTOSK"].ToString().Trim();
                Functions.gTSK4Tl = (Functions.gTSK4Tl + ("," + cTSK));
                lDocasnyZap = true;
                if (lDocasnyZap) {
                    lsT.Add(new RestV25PG.TlOBJ(oRow["NAZOV"].ToString().Trim(), oRow["PORT"].ToString().Trim(), oRow["TCPIP"].ToString().Trim(), cTSK, oRow["STRIH"].ToString().Trim(), "", "", "A", oRow["POZ"].ToString().Trim(), oRow["OWIDTH"].ToString().Trim(), System.Convert.ToInt32(oRow["POSUND"]), System.Convert.ToInt32(oRow["POSUNH"]), oRow["POZ1"].ToString()));
                }
                else {
                    lsT.Add(new RestV25PG.TlOBJ(oRow["NAZOV"].ToString().Trim(), oRow["PORT"].ToString().Trim(), oRow["TCPIP"].ToString().Trim(), cTSK, oRow["STRIH"].ToString().Trim(), "", "", "N", oRow["POZ"].ToString().Trim(), oRow["OWIDTH"].ToString().Trim(), System.Convert.ToInt32(oRow["POSUND"]), System.Convert.ToInt32(oRow["POSUNH"]), oRow["POZ1"].ToString()));
                }
                DataTable oDT1;
                string cNPos;
                cNPos = oRow["NAZOV"].ToString().Trim();
                oDT1 = Functions.oPG.MSD("SELECT NAZOV FROM OBJPOZ" + Functions.gCPC + " WHERE NAZOV=\'" + cNPos.Replace("'", "''") + "\'");
                if ((oDT1.Rows.Count == 0)) {
                    Functions.oPG.MSQ("INSERT INTO OBJPOZ" + Functions.gCPC + " (NAZOV) VALUES (\'" + cNPos.Replace("'", "''") + "\')");
                }
            }
            return lsT;
        }

        public static void InitESCPOS()
        {
            string cEnter;
            string cCut;
            byte[] DoubleSize;
            byte[] NormalSize;
            byte[] Latin2;
            byte[] BoldOn;
            byte[] cBeep;
            string cDir;
            cEnter = Functions.gcNr;
            cDir = System.IO.Directory.GetCurrentDirectory();
            cCut = (cEnter + cEnter + "\u001Bi" + cEnter + cEnter);
            DoubleSize = System.Text.Encoding.ASCII.GetBytes("\u001D!\u0011");
            NormalSize = System.Text.Encoding.ASCII.GetBytes("\u001B@");
            Latin2 = System.Text.Encoding.ASCII.GetBytes("\u001Bt\u0012");
            BoldOn = System.Text.Encoding.ASCII.GetBytes("\u001BE\u0001");
            cBeep = System.Text.Encoding.ASCII.GetBytes("\u0007");
            int nD;
            Functions.gEscPos = System.Text.Encoding.ASCII.GetBytes("\u001B@\u001Bt\u0012\u001BE\u0001");
            nD = 1;
            while ((nD <= Functions.gPosunD)) {
                cCut = (cEnter + cCut);
                nD = (nD + 1);
            }
            Functions.gOBJPosun = "6";
            if (!System.IO.File.Exists((cDir + "\\POSUN.TXT")))
            {
                System.IO.File.WriteAllText((cDir + "\\POSUN.TXT"), Functions.gOBJPosun);
            }
            else
            {
                Functions.gOBJPosun = System.IO.File.ReadAllText((cDir + "\\POSUN.TXT"));
            }
            cCut = (cCut + "\u0007" + cEnter);
            System.IO.File.WriteAllBytes((cDir + "\\BEEP.TXT"), cBeep);
            if (!System.IO.File.Exists((cDir + "\\STRIH.TXT")))
            {
                System.IO.File.WriteAllText((cDir + "\\STRIH.TXT"), cCut);
            }
            //  ckeck if exist all files
            if (!System.IO.File.Exists((cDir + "\\DOUBLE.TXT")))
            {
                System.IO.File.WriteAllBytes((cDir + "\\DOUBLE.TXT"), DoubleSize);
            }
            if (!System.IO.File.Exists((cDir + "\\NORMAL.TXT")))
            {
                System.IO.File.WriteAllBytes((cDir + "\\NORMAL.TXT"), NormalSize);
            }
            if (!System.IO.File.Exists((cDir + "\\LATIN2.TXT")))
            {
                System.IO.File.WriteAllBytes((cDir + "\\LATIN2.TXT"), Latin2);
            }
            if (!System.IO.File.Exists((cDir + "\\BOLDON.TXT")))
            {
                System.IO.File.WriteAllBytes((cDir + "\\BOLDON.TXT"), BoldOn);
            }
        }

        /// <summary>
        /// TestTlTsk method
        /// </summary>
        /// <remarks>
        /// predaj do docasneho stola
        /// nie sme iba v tlaci pokladnicneho
        /// ukladanie samostatnych OBJ
        /// </remarks>
        public static bool TestTlTsk()
        {
            bool lRet;
            DataTable oTab;
            string cTsk;
            lRet = false;
            oTab = Functions.oPG.MSD("SELECT TOSK FROM PREDAJ" + Functions.gCPC);
            if ((oTab.Rows.Count == 0)) {
                return false;
            }
            cTsk = "";
            foreach (DataRow Ie in oTab.Rows) {
                cTsk = Ie["TOSK"].ToString().Trim();
                if ((Functions.gTSK4Tl.IndexOf(cTsk) > -1)) {
                    lRet = true;
                    break;
                }
            }
            return lRet;
        }

        public static DataTable StructZTOBJ()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 10, 0);
            Functions.Faadd(oTab, "CASNIK", "C", 20, 0);
            Functions.Faadd(oTab, "OBSAH", "M", 10, 0);
            Functions.Faadd(oTab, "PORT", "C", 25, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 20, 0);
            Functions.Faadd(oTab, "DW", "C", 10, 0);
            return oTab;
        }

        public static DataTable StructObjPoz()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 20, 0);
            Functions.Faadd(oTab, "POZ", "M", 8, 0);
            return oTab;
        }

        /// <summary>
        /// UniTo852 method
        /// </summary>
        public static string UniTo852(string pText)
        {
            int nI;
            string cNovy;
            string cLetter;
            cNovy = pText;
            int nL;
            nL = (cNovy.Length - 1);
            string cChar;
            cChar = "";
            nI = 0;
            while ((nI <= nL)) {
                cLetter = cNovy.Substring(nI, 1);
                if ((cLetter == "ľ")) {
                    cChar = (cChar + Functions.CHR(150));
                }
                else {
                    if ((cLetter == "š")) {
                        cChar = (cChar + Functions.CHR(231));
                    }
                    else {
                        if ((cLetter == "č")) {
                            cChar = (cChar + Functions.CHR(159));
                        }
                        else {
                            if ((cLetter == "ť")) {
                                cChar = (cChar + Functions.CHR(156));
                            }
                            else {
                                if ((cLetter == "ž")) {
                                    cChar = (cChar + Functions.CHR(167));
                                }
                                else {
                                    if ((cLetter == "ý")) {
                                        cChar = (cChar + Functions.CHR(236));
                                    }
                                    else {
                                        if ((cLetter == "á")) {
                                            cChar = (cChar + Functions.CHR(160));
                                        }
                                        else {
                                            if ((cLetter == "í")) {
                                                cChar = (cChar + Functions.CHR(161));
                                            }
                                            else {
                                                if ((cLetter == "é")) {
                                                    cChar = (cChar + Functions.CHR(130));
                                                }
                                                else {
                                                    if ((cLetter == "ň")) {
                                                        cChar = (cChar + Functions.CHR(229));
                                                    }
                                                    else {
                                                        if ((cLetter == "ô")) {
                                                            cChar = (cChar + Functions.CHR(147));
                                                        }
                                                        else {
                                                            if ((cLetter == "ú")) {
                                                                cChar = (cChar + Functions.CHR(163));
                                                            }
                                                            else {
                                                                if ((cLetter == "ä")) {
                                                                    cChar = (cChar + Functions.CHR(132));
                                                                }
                                                                else {
                                                                    if ((cLetter == "ó")) {
                                                                        cChar = (cChar + Functions.CHR(162));
                                                                    }
                                                                    else {
                                                                        if ((cLetter == "ď")) {
                                                                            cChar = (cChar + Functions.CHR(212));
                                                                        }
                                                                        else {
                                                                            if ((cLetter == "Ľ")) {
                                                                                cChar = (cChar + Functions.CHR(149));
                                                                            }
                                                                            else {
                                                                                if ((cLetter == "Š")) {
                                                                                    cChar = (cChar + Functions.CHR(230));
                                                                                }
                                                                                else {
                                                                                    if ((cLetter == "Č")) {
                                                                                        cChar = (cChar + Functions.CHR(172));
                                                                                    }
                                                                                    else {
                                                                                        if ((cLetter == "Ť")) {
                                                                                            cChar = (cChar + Functions.CHR(155));
                                                                                        }
                                                                                        else {
                                                                                            if ((cLetter == "Ž")) {
                                                                                                cChar = (cChar + Functions.CHR(166));
                                                                                            }
                                                                                            else {
                                                                                                if ((cLetter == "Ý")) {
                                                                                                    cChar = (cChar + Functions.CHR(237));
                                                                                                }
                                                                                                else {
                                                                                                    if ((cLetter == "Á")) {
                                                                                                        cChar = (cChar + Functions.CHR(181));
                                                                                                    }
                                                                                                    else {
                                                                                                        if ((cLetter == "Í")) {
                                                                                                            cChar = (cChar + Functions.CHR(214));
                                                                                                        }
                                                                                                        else {
                                                                                                            if ((cLetter == "É")) {
                                                                                                                cChar = (cChar + Functions.CHR(144));
                                                                                                            }
                                                                                                            else {
                                                                                                                if ((cLetter == "Ň")) {
                                                                                                                    cChar = (cChar + Functions.CHR(213));
                                                                                                                }
                                                                                                                else {
                                                                                                                    if ((cLetter == "Ú")) {
                                                                                                                        cChar = (cChar + Functions.CHR(233));
                                                                                                                    }
                                                                                                                    else {
                                                                                                                        if ((cLetter == "Ď")) {
                                                                                                                            cChar = (cChar + Functions.CHR(210));
                                                                                                                        }
                                                                                                                        else {
                                                                                                                            if ((cLetter == "Ó")) {
                                                                                                                                cChar = (cChar + Functions.CHR(224));
                                                                                                                            }
                                                                                                                            else {
                                                                                                                                cChar = (cChar + cLetter);
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                nI = (nI + 1);
            }
            return cChar;
        }

        /// <summary>
        /// TlacRawPring method
        /// </summary>
        public static void TlacRawPring()
        {
        }

        /// <summary>
        /// TlObjRawPrint method
        /// </summary>
        public static void TlObjRawPrint()
        {
        }

        /// <summary>
        /// TlacRawDW method
        /// </summary>
        public static void TlacRawDW(string cPrinter)
        {
            string cTMP;
            string cE;
            string cDW;
            string cInit;
            cTMP = "";
            cE = "\u001B";
            cDW = (cE + "!(");
            cInit = (cE + "@");
            cTMP = (cInit + cDW);
            RawPrinterHelper.SendStringToPrinter(cPrinter, cTMP);
        }

        /// <summary>
        /// CreateListTRaw method
        /// </summary>
        public static void CreateListTRaw(DataTable oDt, string xStol)
        {
            string cT;
            string cOBJ;
            int nP1;
            int nP2;
            string cEnter;
            string cPoz;
            int nLPoz;
            string cTOfor;
            cT = "";
            cOBJ = "";
            nP1 = 0;
            nP2 = 0;
            nLPoz = 0;
            cEnter = Functions.gcNr;
            cPoz = "";
            cTOfor = "";
            foreach (TlOBJ I1 in Functions.gListTl) {
                I1.OBSAH = "";
                I1.POZ = "";
            }
            foreach (DataRow Ie2 in oDt.Rows) {
                cT = Ie2["TOSK"].ToString().Trim();
                foreach (TlOBJ I2 in Functions.gListTl) {
                    cTOfor = I2.TLTOSK;
                    nP1 = cTOfor.IndexOf(cT);
                    if ((nP1 > -1)) {
                        cOBJ = (Functions.UniTo852(Ie2["NAZOV"].ToString().Trim()) 
                                    + "                                        ");
                        if ((System.Convert.ToDecimal(Ie2["MNOZ"]) > decimal.Zero)) {
                            I2.OBSAH = (I2.OBSAH 
                                        + cOBJ.Substring(0, 35) + " " 
                                        + Ie2["MNOZ"].ToString().PadLeft(5) + "x" + cEnter);
                        }
                        else {
                            string cFILLC;
                            cFILLC = "";
                            if ((I2.DW == string.Empty)) {
                                cFILLC = cOBJ.Substring(0, 41);
                            }
                            else {
                                if (System.Text.RegularExpressions.Regex.IsMatch(cOBJ, ".*?[a-zA-Z].*?")) 
                                {
                                    cFILLC = cOBJ;
                                }
                                else {
                                    cFILLC = (cFILLC 
                                                + "*********************").Substring(0, 20);
                                }
                            }
                            I2.OBSAH = (I2.OBSAH 
                                        + ("#" + (cFILLC 
                                        + (cEnter + cEnter))));
                        }
                    }
                }
            }
            DataTable oDr;
            foreach (TlOBJ I3 in Functions.gListTl) {
                oDr = Functions.oPG.MSD(("SELECT * FROM OBJPOZ"
                                + (Functions.gCPC + (" WHERE NAZOV=\'" + I3.NAZOV.Trim().Replace("'", "''") + "\'"))));
                if ((oDr.Rows.Count > 0)) {
                    cT = oDr.Rows[0]["POZ"].ToString().Trim();
                }
                else {
                    cT = "";
                }
                cPoz = "";
                if ((cT != string.Empty))
                {
                    nP2 = 0;
                    nLPoz = 0;
                    while ((nLPoz <= (cT.Length - 1))) {
                        cPoz = (cPoz + cT.Substring(nLPoz, 1));
                        nP2 = (nP2 + 1);
                        if ((nP2 == 41)) {
                            cPoz = (cPoz + Functions.gcNr);
                            nP2 = 0;
                        }
                        nLPoz = (nLPoz + 1);
                    }
                }
                I3.POZ = Functions.UniTo852(cPoz);
            }
        }

        /// <summary>
        /// NetPrint method
        /// </summary>
        public static void NetPrint(string cIP, int nPort, string cFilePath, bool lRemove0D, bool lCut)
        {
            byte[] bytesToSend;
            System.Net.Sockets.Socket sender = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            sender.NoDelay = true;
            IPAddress ipAdd = IPAddress.Parse(cIP);
            IPEndPoint remoteEP = new IPEndPoint(ipAdd, nPort);
            sender.Connect(remoteEP);
            if (lRemove0D) {
                string[] cLines;
                cLines = System.IO.File.ReadAllLines(cFilePath, System.Text.Encoding.GetEncoding(28591));
                string ctmp;
                ctmp = "";
                foreach (string Ie in cLines) {
                    ctmp = (ctmp + (Ie + "\n"));
                }
                System.IO.File.WriteAllText("TMP.TXT", ctmp, System.Text.Encoding.GetEncoding(28591));
                bytesToSend = System.IO.File.ReadAllBytes("TMP.txt");
            }
            else {
                bytesToSend = System.IO.File.ReadAllBytes(cFilePath);
            }
            sender.Send(System.Text.Encoding.ASCII.GetBytes("\u001Bt\u0012"));
            sender.Send(bytesToSend);
            if (lCut) {
                sender.Send(System.Text.Encoding.ASCII.GetBytes("\u001Bi"));
            }
            sender.Close();
        }

        /// <summary>
        /// FunTlacUcet method
        /// </summary>
        public static void FunTlacUcet()
        {
        }

        /// <summary>
        /// PripravUcet method
        /// </summary>
        public static DataTable PripravUcet(string cTable)
        {
            DataTable oTUcet;
            DataTable oT;
            string cTosk;
            string cKod;
            string cNaz;
            string cMeno;
            decimal nDAK;
            decimal nZLava;
            decimal nPD;
            decimal nMNOZ;
            string cMJ;
            System.DateTime dDatum;
            string cCas;
            string cStol;
            oTUcet = Functions.ZalPUCET();
            oT = null;
            cTosk = "";
            cKod = "";
            cNaz = "";
            cMeno = "";
            nDAK = new decimal(0, 0, 0, false, 2);
            nZLava = new decimal(0, 0, 0, false, 2);
            nPD = new decimal(0, 0, 0, false, 2);
            cMJ = "";
            dDatum = DateTime.Today;
            cCas = "";
            System.Data.DataRow oRow;
            nMNOZ = new decimal(0, 0, 0, false, 2);
            cStol = "";
            oT = Functions.oPG.MSD(("SELECT DATUM,CAS,TOSK,KOD,NAZOV,MNOZ,PREDAJ,DAKO,MJ,MENO,STOL FROM " 
                            + (cTable + " ORDER BY TOSK,KOD,PREDAJ")));
            if ((oT.Rows.Count > 0)) {
                cTosk = oT.Rows[0]["TOSK"].ToString();
                cKod = oT.Rows[0]["KOD"].ToString();
                cNaz = oT.Rows[0]["NAZOV"].ToString();
                cMeno = oT.Rows[0]["MENO"].ToString();
                nDAK = System.Convert.ToDecimal(oT.Rows[0]["DAKO"]);
                if ((nDAK > new decimal(19, 0, 0, false, 1))) {
                    nZLava = nDAK;
                }
                else {
                    if ((nDAK == decimal.Zero)) {
                        nZLava = nDAK;
                    }
                    else {
                        nZLava = ((nDAK * 100) 
                                    - new decimal(100));
                        if ((nDAK == decimal.One)) {
                            nZLava = new decimal(0, 0, 0, false, 2);
                        }
                    }
                }
                nPD = System.Convert.ToDecimal(oT.Rows[0]["PREDAJ"]);
                cMJ = oT.Rows[0]["MJ"].ToString();
                dDatum = System.Convert.ToDateTime(oT.Rows[0]["DATUM"]);
                cCas = oT.Rows[0]["CAS"].ToString();
                cStol = oT.Rows[0]["STOL"].ToString();
                nMNOZ = new decimal(0, 0, 0, false, 2);
                foreach (DataRow Ie in oT.Rows) {
                    if (((Ie["TOSK"].ToString() == cTosk) 
                                && ((Ie["KOD"].ToString() == cKod) 
                                && (System.Convert.ToDecimal(Ie["PREDAJ"]) == nPD)))) {
                        nMNOZ = (nMNOZ + System.Convert.ToDecimal(Ie["MNOZ"]));
                    }
                    else {
                        oRow = oTUcet.NewRow();
                        oRow["TOSK"] = cTosk;
                        oRow["KOD"] = cKod;
                        oRow["NAZOV"] = cNaz;
                        oRow["MNOZ"] = nMNOZ;
                        oRow["PREDAJ"] = nPD;
                        oRow["DAKO"] = nZLava;
                        oRow["MJ"] = cMJ;
                        oRow["DATUM"] = dDatum;
                        oRow["CAS"] = cCas;
                        oRow["MENO"] = cMeno;
                        oRow["STOL"] = cStol;
                        oTUcet.Rows.Add(oRow);
                        nDAK = System.Convert.ToDecimal(Ie["DAKO"]);
                        if ((nDAK > new decimal(19, 0, 0, false, 1))) {
                            nZLava = nDAK;
                        }
                        else {
                            if ((nDAK == decimal.Zero)) {
                                nZLava = nDAK;
                            }
                            else {
                                nZLava = ((nDAK * 100) 
                                            - new decimal(100));
                                if ((nDAK == decimal.Zero)) {
                                    nZLava = new decimal(0, 0, 0, false, 2);
                                }
                            }
                        }
                        cTosk = Ie["TOSK"].ToString();
                        cKod = Ie["KOD"].ToString();
                        cNaz = Ie["NAZOV"].ToString();
                        nPD = System.Convert.ToDecimal(Ie["PREDAJ"]);
                        nMNOZ = System.Convert.ToDecimal(Ie["MNOZ"]);
                        cMJ = Ie["MJ"].ToString();
                        dDatum = System.Convert.ToDateTime(Ie["DATUM"]);
                        cCas = Ie["CAS"].ToString();
                        cMeno = Ie["MENO"].ToString();
                    }
                }
                oRow = oTUcet.NewRow();
                oRow["TOSK"] = cTosk;
                oRow["KOD"] = cKod;
                oRow["NAZOV"] = cNaz;
                oRow["MNOZ"] = nMNOZ;
                oRow["PREDAJ"] = nPD;
                oRow["DAKO"] = nZLava;
                oRow["MJ"] = cMJ;
                oRow["DATUM"] = dDatum;
                oRow["CAS"] = cCas;
                oRow["MENO"] = cMeno;
                oRow["STOL"] = cStol;
                oTUcet.Rows.Add(oRow);
            }
            Functions.Ucet2Tab(oTUcet);
            return oTUcet;
        }

        /// <summary>
        /// Ucet2Tab method
        /// </summary>
        public static void Ucet2Tab(DataTable oUc)
        {
            string cSql;
            string cTab;
            string cDat;
            cSql = "";
            cTab = ("PUCET" + Functions.gnKlient.ToString().Trim());
            cDat = "";
            if (Functions.oPG.IsTable(cTab)) {
                Functions.oPG.MSQ(("DROP TABLE " + cTab));
            }
            Functions.oPG.ZalTab(cTab, Functions.StructPredaj(), true);
            foreach (DataRow oR in oUc.Rows) {
                cDat = Functions.DTOCW(System.Convert.ToDateTime(oR["DATUM"]));
                cSql = ("INSERT INTO " + cTab + " (DATUM,CAS,TOSK,KOD,NAZOV,MNOZ,PREDAJ,PPREDAJ,DAKO,MJ,MENO,STOL) VALUES (\'" 
                            + cDat + "\',\'" + oR["CAS"].ToString().Trim() + "\',\'" + oR["TOSK"].ToString().Trim() + "\',\'" 
                            + oR["KOD"].ToString().Trim() + "\',\'" + oR["NAZOV"].ToString().Trim().Replace("'", "''") + "\'," 
                            + oR["MNOZ"].ToString().Replace(",", ".") + "," + oR["PREDAJ"].ToString().Replace(",", ".") + ",0," 
                            + oR["DAKO"].ToString().Replace(",", ".") + ",\'" + oR["MJ"].ToString() + "\',\'" 
                            + oR["MENO"].ToString().Trim().Replace("'", "''") + "\',\'" + oR["STOL"].ToString().Trim() + "\')");
                Functions.oPG.MSQ(cSql);
            }
        }

        /// <summary>
        /// ZalPUCET method
        /// </summary>
        public static DataTable ZalPUCET()
        {
            DataTable oTab;
            oTab = new DataTable("PUCET");
            oTab.Columns.Add(new DataColumn("TOSK", typeof(string)));
            oTab.Columns.Add(new DataColumn("KOD", typeof(string)));
            oTab.Columns.Add(new DataColumn("NAZOV", typeof(string)));
            oTab.Columns.Add(new DataColumn("MNOZ", typeof(decimal)));
            oTab.Columns.Add(new DataColumn("PREDAJ", typeof(decimal)));
            oTab.Columns.Add(new DataColumn("PPREDAJ", typeof(decimal)));
            oTab.Columns.Add(new DataColumn("DAKO", typeof(decimal)));
            oTab.Columns.Add(new DataColumn("MJ", typeof(string)));
            oTab.Columns.Add(new DataColumn("DATUM", typeof(System.DateTime)));
            oTab.Columns.Add(new DataColumn("CAS", typeof(string)));
            oTab.Columns.Add(new DataColumn("MENO", typeof(string)));
            oTab.Columns.Add(new DataColumn("STOL", typeof(string)));
            return oTab;
        }

        /// <summary>
        /// KontrolaDaKo method
        /// </summary>
        public static bool KontrolaDaKo()
        {
            DataTable oT;
            oT = Functions.oPG.MSD(("select id,tosk,kod,nazov,dako from pucet" + (Functions.gnKlient.ToString().Trim() + " order by tosk,kod")));
            if ((oT.Rows.Count == 0)) {
                return true;
            }
            decimal nPR;
            nPR = new decimal(0, 0, 0, false, 2);
            decimal nProc;
            nProc = new decimal(0, 0, 0, false, 2);
            bool lFind;
            lFind = false;
            string cMSG;
            string cDph;
            cMSG = "";
            foreach (DataRow Ie in oT.Rows) {
                nProc = System.Convert.ToDecimal(Ie["dako"]);
                if (((nProc > new decimal(0, 0, 0, false, 2)) 
                            && (nProc < new decimal(2)))) {
                    nPR = ((nProc * 100) 
                                - new decimal(100));
                }
                else {
                    nPR = nProc;
                }
                lFind = false;
                foreach (EFoxSW.EFoxVatRates ieR in Functions.gTaxRates) {
                    cDph = ieR.VATRATE.Replace(".", ",");
                    if ((nPR == System.Convert.ToDecimal(cDph))) {
                        lFind = true;
                        break;
                    }
                }
                if (((nPR == new decimal(10)) 
                            || (nPR == new decimal(20)))) {
                    lFind = false;
                }
                if ((lFind == false)) {
                    cMSG = (cMSG 
                                + (Ie["tosk"].ToString().Trim() + ("  " + (Ie["kod"].ToString().Trim() + ("   " 
                                + (Ie["nazov"].ToString().PadRight(30) + ("   Dako = " + (Ie["dako"].ToString() + Environment.NewLine))))))));
                }
            }
            if ((cMSG != string.Empty)) {
                System.Windows.MessageBox.Show(cMSG);
                lFind = false;
            }
            else {
                lFind = true;
            }
            return lFind;
        }

        /// <summary>
        /// UlozUcetPG method
        /// </summary>
        public static void UlozUcetPG(string xStol, decimal xZlava, string xSpu, RestV25PG.EFoxNetLRInfo xLRI, string xTab = null)
        {
            string cDok = xLRI.DOKLAD.ToString();
            string cUid = xLRI.RECUID.Trim();
            string cPkp = xLRI.PKP.Trim();
            string cOkp = xLRI.OKP.Trim();
            string cEkDat = xLRI.DATUM.Trim();
            string cIdT = xLRI.IDTRANSAC.Trim();
            string cDat = ("\'" + Functions.DTOCW(DateTime.Today) + "\'");
            string cCas = Functions.Time();
            string cSuma = xLRI.SUMA.ToString("F2").Replace(",", ".");
            string cSql = "";
            string cStol = xStol;
            string cZlava = xZlava.ToString().Replace(",", ".");
            Functions.Init_PG();
            if ((cUid.Length < 30)) {
                cUid = cDok;
            }
            if (!Functions.oPG.IsTable(("UCTY" + Functions.gRok))) {
                Functions.oPG.ZalTab(("UCTY" + Functions.gRok), Functions.StructUcty(), true);
            }
            if (!Functions.oPG.IsTable(("ZOPR" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZOPR" + Functions.gRok), Functions.StructPredaj(), true);
            }
            if (!Functions.oPG.IsTable(("ZUCT" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZUCT" + Functions.gRok), Functions.StructPredaj(), true);
            }
            if ((xStol.Substring(0, 2).ToUpper() == "PP")) {
                xStol = ("PP" + Functions.gnKlient.ToString());
            }
            cSql = ("INSERT INTO UCTY" + Functions.gRok + " (DATUM,CAS,SUMA,STOL,SPUHR,CASNIK,ZLAVA,FISDOK,FISUID,FISPKP,FISOKP,EKASADAT,IDTRANSAC,POZ) VALUES (" 
                        + cDat + ",\'" + cCas + "\'," + cSuma + ",\'" + cStol + "\',\'" + xSpu + "\',\'" + Functions.gCPC + " " + Functions.gMenoC.Replace("'", "''") 
                        + "\',\'" + cZlava + "\',\'" + cDok + "\',\'" + cUid + "\',\'" + cPkp + "\',\'" + cOkp + "\',\'" + cEkDat + "\',\'" + cIdT 
                        + "\',\'" + Functions.gnKlient.ToString() + "\')");
            Functions.oPG.MSQ(cSql);
            DataTable oT = Functions.oPG.MSD(("SELECT MAX(ID) FROM UCTY" + Functions.gRok));
            string cId = oT.Rows[0][0].ToString().Trim();
            string cFields = "DOKLAD,DATUM,CAS,KODKL,MENO,TOSK,KOD,NAZOV,MNOZ,PREDAJ,PPREDAJ,STOL,SPUHR,UZAVER,DAKO,CELKUZ,EAN,PSTOL,CPRESUN,CUCTU,DATUCT,CASUCT,CSTORNA,MJ,ZLAVA,ZLAVKAR,FISDOK,OBJROZ,FISUID,FISPKP,FISOKP,IDTRANSAC,GCPC";
            string cTab = xTab ?? Functions.GetNazST(xStol);
            if ((Functions.gDelenyUcet == "A")) {
                cTab = ("PUCET" + Functions.gnKlient.ToString());
            }
            cSql = ("UPDATE " + cTab + " SET DOKLAD=" + cId + ",DATUCT=" + cDat + ",CASUCT=\'" + cCas + "\',SPUHR=\'" + xSpu 
                        + "\',FISDOK=\'" + cDok + "\',ZLAVA=\'" + cZlava + "\', ZLAVKAR=\'" + Functions.gKodk + "\',STOL=\'" + xStol 
                        + "\',FISUID=\'" + cUid + "\',FISPKP=\'" + cPkp + "\',FISOKP=\'" + cOkp + "\',IDTRANSAC=\'" + cIdT + "\',GCPC=\'" + Functions.gCPC + "\'");
            Functions.oPG.MSQ(cSql);
            cSql = ("INSERT INTO ZOPR" + Functions.gRok + " (" + cFields + ") SELECT " + cFields + " FROM " + cTab);
            Functions.oPG.MSQ(cSql);
            cTab = ("PUCET" + Functions.gnKlient.ToString());
            cSql = ("UPDATE " + cTab + " SET DOKLAD=" + cId + ",DATUCT=" + cDat + ",CASUCT=\'" + cCas + "\',SPUHR=\'" + xSpu 
                        + "\',FISDOK=\'" + cDok + "\',ZLAVA=\'" + cZlava + "\', ZLAVKAR=\'" + Functions.gKodk + "\',STOL=\'" + xStol 
                        + "\',FISUID=\'" + cUid + "\',FISPKP=\'" + cPkp + "\',FISOKP=\'" + cOkp + "\',IDTRANSAC=\'" + cIdT + "\',GCPC=\'" + Functions.gCPC + "\'");
            Functions.oPG.MSQ(cSql);
            cSql = ("INSERT INTO ZUCT" + Functions.gRok + " (" + cFields + ") SELECT " + cFields + " FROM  " + cTab);
            Functions.oPG.MSQ(cSql);
            Functions.gUlozUcetPG = true;
        }

        /// <summary>
        /// UlozUcetPGOU method: stores a paid personal-account bill as UlozUcetPG stores a table's,
        /// with the account's own item table, which stays in place.
        /// </summary>
        public static void UlozUcetPGOU(string xNazOU, decimal xZlava, string xSpu, RestV25PG.EFoxNetLRInfo xLRI)
        {
            Functions.UlozUcetPG(("OU" + Functions.gnKlient.ToString()), xZlava, xSpu, xLRI, xNazOU);
        }

        /// <summary>
        /// UlozUcetPGStorno method
        /// </summary>
        public static void UlozUcetPGStorno(DataTable xDt, string xStol, decimal xZlava, string xSpu, RestV25PG.EFoxNetLRInfo xLRI)
        {
            string cDok = xLRI.DOKLAD.ToString();
            string cUid = xLRI.RECUID.Trim();
            string cPkp = xLRI.PKP.Trim();
            string cOkp = xLRI.OKP.Trim();
            string cEkDat = xLRI.DATUM.Trim();
            string cIdT = xLRI.IDTRANSAC.Trim();
            string cDat = ("\'" + Functions.DTOCW(DateTime.Today) + "\'");
            string cCas = Functions.Time();
            string cSuma = xLRI.SUMA.ToString("F2").Replace(",", ".");
            string cSql = "";
            string cStol = xStol;
            string cZlava = xZlava.ToString().Replace(",", ".");
            if (!Functions.oPG.IsTable(("UCTY" + Functions.gRok))) {
                Functions.oPG.ZalTab(("UCTY" + Functions.gRok), Functions.StructUcty(), true);
            }
            if (!Functions.oPG.IsTable(("ZOPR" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZOPR" + Functions.gRok), Functions.StructPredaj(), true);
            }
            if (!Functions.oPG.IsTable(("ZUCT" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZUCT" + Functions.gRok), Functions.StructPredaj(), true);
            }
            if ((xStol.Substring(0, 2).ToUpper() == "PP")) {
                xStol = ("PP" + Functions.gnKlient.ToString());
            }
            cSql = ("INSERT INTO UCTY" + Functions.gRok + " (DATUM,CAS,SUMA,STOL,SPUHR,CASNIK,ZLAVA,FISDOK,FISUID,FISPKP,FISOKP,EKASADAT,IDTRANSAC,POZ) VALUES (" 
                        + cDat + ",\'" + cCas + "\'," + cSuma + ",\'" + cStol + "\',\'" + xSpu + "\',\'" + Functions.gCPC + " " + Functions.gMenoC.Replace("'", "''") 
                        + "\',\'" + cZlava + "\',\'" + cDok + "\',\'" + cUid + "\',\'" + cPkp + "\',\'" + cOkp + "\',\'" + cEkDat + "\',\'" + cIdT 
                        + "\',\'" + Functions.gnKlient.ToString() + "\')");
            System.IO.File.WriteAllText((System.IO.Directory.GetCurrentDirectory() + "\\__ulozSTM.TXT"), cSql);
            Functions.oPG.MSQ(cSql);
            DataTable oT = Functions.oPG.MSD(("SELECT MAX(ID) FROM UCTY" + Functions.gRok));
            string cId = oT.Rows[0][0].ToString().Trim();
            string cFields = "DOKLAD,DATUM,CAS,KODKL,MENO,TOSK,KOD,NAZOV,MNOZ,PREDAJ,PPREDAJ,STOL,SPUHR,UZAVER,DAKO,CELKUZ,EAN,PSTOL,CPRESUN,CUCTU,DATUCT,CASUCT,CSTORNA,MJ,ZLAVA,ZLAVKAR,FISDOK,OBJROZ,FISUID,FISPKP,FISOKP,IDTRANSAC,GCPC";
            Functions.VytvorStorno(xDt);
            string cTab = "STORNO";
            cSql = ("UPDATE " + cTab + " SET DOKLAD=" + cId + ",DATUCT=" + cDat + ",CASUCT=\'" + cCas + "\',SPUHR=\'" + xSpu 
                        + "\',FISDOK=\'" + cDok + "\',ZLAVA=\'" + cZlava + "\', ZLAVKAR=\'" + Functions.gKodk + "\',STOL=\'" + xStol 
                        + "\',FISUID=\'" + cUid + "\',FISPKP=\'" + cPkp + "\',FISOKP=\'" + cOkp + "\',IDTRANSAC=\'" + cIdT + "\',GCPC=\'" + Functions.gCPC + "\'");
            Functions.oPG.MSQ(cSql);
            cSql = ("INSERT INTO ZOPR" + Functions.gRok + " (" + cFields + ") SELECT " + cFields + " FROM " + cTab);
            Functions.oPG.MSQ(cSql);
            cSql = ("INSERT INTO ZUCT" + Functions.gRok + " (" + cFields + ") SELECT " + cFields + " FROM  " + cTab);
            Functions.oPG.MSQ(cSql);
            Functions.gUlozUcetPG = true;
        }

        /// <summary>
        /// VytvorStorno method: makes table STORNO afresh from the refunded lines, quantities
        /// negated, dated now.
        /// </summary>
        public static void VytvorStorno(DataTable xDt)
        {
            if (Functions.oPG.IsTable("STORNO")) {
                Functions.oPG.MSQ("DROP TABLE STORNO");
            }
            Functions.oPG.ZalTab("STORNO", Functions.StructPredaj(), true);
            foreach (DataRow Ie in xDt.Rows) {
                Functions.oPG.MSQ("INSERT INTO STORNO (DATUM,CAS,NAZOV,MNOZ,PREDAJ,DAKO,MJ,TOSK,KOD) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)",
                    DateTime.Today, Functions.Time(), Ie["NAZOV"], -System.Convert.ToDecimal(Ie["MNOZ"]), Ie["PREDAJ"], Ie["DAKO"], Ie["MJ"], Ie["TOSK"], Ie["KOD"]);
            }
        }

        /// <summary>
        /// EfoxLastRec method: keeps the bill's lines, the ones last sent to the register, in
        /// EFOXLR with the kind of payment.
        /// </summary>
        public static void EfoxLastRec(string xSpu)
        {
            if (Functions.oPG.IsTable("EFOXLR")) {
                Functions.oPG.MSQ("DROP TABLE EFOXLR");
            }
            Functions.oPG.ZalTab("EFOXLR", Functions.StructPredaj(), true);
            Functions.oPG.MSQ(("INSERT INTO EFOXLR SELECT * FROM PUCET" + Functions.gnKlient.ToString().Trim()));
            Functions.oPG.MSQ("UPDATE EFOXLR SET SPUHR=@p0", xSpu);
        }

        /// <summary>
        /// UpravStol method
        /// </summary>
        public static void UpravStol(string vStol)
        {
            DataTable oT;
            oT = Functions.oPG.MSD(("SELECT * FROM PUCET" + Functions.gnKlient.ToString().Trim()));
            decimal nMNOZ;
            nMNOZ = new decimal(0, 0, 0, false, 2);
            string cTable;
            int n;
            string cRecId;
            foreach (DataRow r in oT.Rows) {
                try {
                    nMNOZ = System.Convert.ToDecimal(r["CELKUZ"].ToString().Replace(".", ","));
                }
                catch  {
                    nMNOZ = 1;
                }
                if ((System.Convert.ToDecimal(r["MNOZ"]) == nMNOZ)) {
                    Functions.oPG.MSQ(("DELETE FROM "
                                    + (Functions.GetNazST(vStol) + (" WHERE ID=" 
                                    + r["KODKL"].ToString()))));
                }
                else {
                    Functions.oPG.MSQ(("UPDATE "
                                    + (Functions.GetNazST(vStol) + (" SET MNOZ=" 
                                    + ((nMNOZ - System.Convert.ToDecimal(r["MNOZ"])).ToString().Replace(",", ".") + (" WHERE ID=" + r["KODKL"].ToString()))))));
                }
            }
            decimal nSuma;
            nSuma = new decimal(0, 0, 0, false, 2);
            cTable = Functions.GetNazST(vStol);
            if (Functions.oPG.IsTable(cTable)) {
                DataTable oT1;
                oT1 = Functions.oPG.MSD(("SELECT SUM(MNOZ*PREDAJ) FROM " + cTable)); 
                try {
                    nSuma = System.Convert.ToDecimal(oT1.Rows[0][0]);
                }
                catch  {
                    nSuma = new decimal(0, 0, 0, false, 2);
                }
            }
            else {
                nSuma = new decimal(0, 0, 0, false, 2);
            }
            n = System.Convert.ToInt32(vStol.Substring(1));
            cRecId = "";
            oT = Functions.oPG.MSD(("SELECT ID,SUMA FROM ZOZGS WHERE NAZCHAR=\'" 
                            + (vStol.Substring(0, 1).ToUpper() + ("\' AND NAZNUM=" 
                            + n.ToString()))));
            cRecId = oT.Rows[0]["ID"].ToString();
            if ((nSuma == decimal.Zero)) {
                Functions.oPG.MSQ(("UPDATE ZOZGS SET POPIS=\'\'  WHERE ID=" + cRecId)); 
            }
            // Pripad, ze nie je rozdielny stol nie je potrebne updejtovat suMA
            if ((System.Convert.ToDecimal(oT.Rows[0]["SUMA"]) == nSuma)) {
            }
            else {
                Functions.oPG.MSQ(("UPDATE ZOZGS SET SUMA=" 
                                + (nSuma.ToString("F2").Replace(",", ".") + (" WHERE ID=" + cRecId)))); 
            }
        }

        /// <summary>
        /// VymazStol method
        /// </summary>
        public static void VymazStol(string xstol)
        {
            try {
                // pokus o vymazanie starej tabulky
                if (Functions.oPG.IsTable(Functions.GetNazST(xstol))) {
                    Functions.oPG.MSQ("DROP TABLE " + Functions.GetNazST(xstol));
                }
            }
            catch (System.Exception eX) {
                System.Windows.MessageBox.Show("Nepodarilo sa uvolnit stol " + xstol + ".  " + eX.ToString());
            }
            if (Functions.oPG.IsTable("ZOZGS")) {
                string cSql;
                string cTch;
                string cNum;
                cSql = "";
                try {
                    cTch = xstol.Substring(0, 1);
                    cNum = xstol.Substring(1, 2);
                    short nNUm;
                    nNUm = System.Convert.ToInt16(cNum);
                    cSql = ("UPDATE ZOZGS SET SUMA=0, POPIS=\'\' WHERE NAZNUM=" + nNUm.ToString().Trim() + (" AND NAZCHAR=\'" + cTch + "\'"));
                    Functions.oPG.MSQ(cSql);
                }
                catch (System.Exception eX) {
                    System.Windows.MessageBox.Show("Chyba pri nulovani stolu. ERROR " + eX.ToString());
                }
            }
        }

        /// <summary>
        /// BistroTable method
        /// </summary>
        public static void BistroTable()
        {
        }

        public static DataTable StructBistro()
        {
            DataTable oT;
            oT = Functions.GetStructTable();
            Functions.Faadd(oT, "ID", "N", 6, 0);
            Functions.Faadd(oT, "GCPC", "C", 5, 0);
            Functions.Faadd(oT, "DATUM", "D", 8, 0);
            Functions.Faadd(oT, "CAS", "C", 8, 0);
            Functions.Faadd(oT, "CISOBJ", "C", 15, 0);
            Functions.Faadd(oT, "SUMA", "N", 12, 2);
            Functions.Faadd(oT, "ZAKAZNIK", "C", 50, 0);
            Functions.Faadd(oT, "ADRESA", "C", 50, 0);
            Functions.Faadd(oT, "POZNAMKA", "C", 50, 0);
            Functions.Faadd(oT, "TELEFON", "C", 15, 0);
            Functions.Faadd(oT, "PLATBA", "C", 15, 0);
            Functions.Faadd(oT, "POZ1", "C", 15, 0);
            Functions.Faadd(oT, "POZ2", "C", 15, 0);
            return oT;
        }

        public static DataTable StructBISOBJ()
        {
            DataTable oT;
            oT = Functions.GetStructTable();
            Functions.Faadd(oT, "ID", "N", 6, 0);
            Functions.Faadd(oT, "CISOBJ", "C", 15, 0);
            Functions.Faadd(oT, "TOSK", "C", 3, 0);
            Functions.Faadd(oT, "KOD", "C", 3, 0);
            Functions.Faadd(oT, "NAZOV", "C", 50, 0);
            Functions.Faadd(oT, "MNOZ", "N", 10, 3);
            Functions.Faadd(oT, "PREDAJ", "N", 10, 2);
            Functions.Faadd(oT, "STOL", "C", 3, 0);
            Functions.Faadd(oT, "DAKO", "N", 6, 2);
            Functions.Faadd(oT, "TLAC", "C", 1, 0);
            Functions.Faadd(oT, "GCPC", "C", 5, 0);
            Functions.Faadd(oT, "DATUM", "D", 8, 0);
            Functions.Faadd(oT, "CAS", "C", 8, 0);
            Functions.Faadd(oT, "MENO", "C", 30, 0);
            Functions.Faadd(oT, "MJ", "C", 5, 0);
            Functions.Faadd(oT, "UZAVER", "C", 5, 0);
            return oT;
        }

        /// <summary>
        /// GetStructTable method
        /// </summary>
        /// <remarks>
        /// Tvorba pomocnych tabuliek pre mastqer tabulky a prevody.
        /// </remarks>
        public static DataTable GetStructTable()
        {
            DataTable oT;
            System.Data.DataColumn rT;
            oT = new DataTable();
            rT = new DataColumn("ID", typeof(int));
            oT.Columns.Add(rT);
            // NAZOV
            rT = new DataColumn("NAZOV", typeof(string));
            oT.Columns.Add(rT);
            // TYP
            rT = new DataColumn("TYP", typeof(string));
            oT.Columns.Add(rT);
            // LEN
            rT = new DataColumn("LEN", typeof(int));
            oT.Columns.Add(rT);
            // DEC
            rT = new DataColumn("DEC", typeof(int));
            oT.Columns.Add(rT);
            return oT;
        }

        /// <summary>
        /// Faadd method
        /// </summary>
        public static void Faadd(DataTable oDt, string cNaz, string cTyp, int nLen, int nDec)
        {
            System.Data.DataRow oRow;
            oRow = oDt.NewRow();
            oRow[1] = cNaz;
            oRow[2] = cTyp;
            oRow[3] = nLen;
            oRow[4] = nDec;
            oDt.Rows.Add(oRow);
        }

        public static void InitPWD()
        {
            if (!Functions.oPG.IsTable("PWDS"))
            {
                Functions.oPG.ZalTab("PWDS", Functions.StructPWDS(), true);
                Functions.oPG.MSQ("INSERT INTO PWDS (USNAME,PWD,POZ) VALUES (\'ADMIN\',\'" + Functions.MyCrypt("9999") + "\',\'ALL\')");
                Functions.oPG.MSQ("INSERT INTO PWDS (USNAME,PWD,POZ) VALUES (\'ZLAVY\',\'" + Functions.MyCrypt("1111") + "\',\'\')");
                Functions.oPG.MSQ("INSERT INTO PWDS (USNAME,PWD,POZ) VALUES (\'OBSLUHA\',\'" + Functions.MyCrypt("0000") + "\',\'\')");
            }
        }

        public static DataTable StructPWDS()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "USNAME", "C", 30, 0);
            Functions.Faadd(oTab, "PWD", "C", 250, 0);
            Functions.Faadd(oTab, "POZ", "C", 30, 0);
            return oTab;
        }

        public static DataTable StructTSK()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "KOD", "C", 3, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 50, 0);
            Functions.Faadd(oTab, "TLOBJ", "C", 2, 0);
            Functions.Faadd(oTab, "POZ1", "C", 20, 0);
            Functions.Faadd(oTab, "POZ2", "C", 20, 0);
            Functions.Faadd(oTab, "NADISP", "C", 2, 0);
            Functions.Faadd(oTab, "NAMESYM", "C", 20, 0);
            return oTab;
        }

        public static DataTable StructTovar()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "TOSK", "C", 3, 0);
            Functions.Faadd(oTab, "KOD", "C", 3, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 50, 0);
            Functions.Faadd(oTab, "MNOZ", "N", 10, 2);
            Functions.Faadd(oTab, "PREDAJ", "N", 10, 2);
            Functions.Faadd(oTab, "DAKO", "N", 6, 2);
            Functions.Faadd(oTab, "ZLAVA", "C", 3, 0);
            Functions.Faadd(oTab, "TLOBJ", "C", 3, 0);
            Functions.Faadd(oTab, "POZ1", "C", 20, 0);
            Functions.Faadd(oTab, "POZ2", "C", 20, 0);
            Functions.Faadd(oTab, "NADISP", "C", 2, 0);
            Functions.Faadd(oTab, "PKOD", "C", 20, 0);
            Functions.Faadd(oTab, "KODPROD", "C", 20, 0);
            Functions.Faadd(oTab, "MJ", "C", 10, 0);
            Functions.Faadd(oTab, "RECEPT", "C", 20, 0);
            return oTab;
        }

        public static DataTable StructPredaj()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "DOKLAD", "N", 6, 0);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 8, 0);
            Functions.Faadd(oTab, "KODKL", "C", 20, 0);
            Functions.Faadd(oTab, "MENO", "C", 30, 0);
            Functions.Faadd(oTab, "TOSK", "C", 4, 0);
            Functions.Faadd(oTab, "KOD", "C", 15, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 50, 0);
            Functions.Faadd(oTab, "MNOZ", "N", 10, 3);
            Functions.Faadd(oTab, "PREDAJ", "N", 10, 2);
            Functions.Faadd(oTab, "PPREDAJ", "N", 10, 2);
            Functions.Faadd(oTab, "STOL", "C", 3, 0);
            Functions.Faadd(oTab, "SPUHR", "C", 1, 0);
            Functions.Faadd(oTab, "UZAVER", "C", 5, 0);
            Functions.Faadd(oTab, "CELKUZ", "C", 9, 0);
            Functions.Faadd(oTab, "DAKO", "N", 6, 2);
            Functions.Faadd(oTab, "EAN", "C", 29, 0);
            Functions.Faadd(oTab, "PSTOL", "C", 3, 0);
            Functions.Faadd(oTab, "CPRESUN", "C", 8, 0);
            Functions.Faadd(oTab, "CUCTU", "C", 8, 0);
            Functions.Faadd(oTab, "DATUCT", "D", 8, 0);
            Functions.Faadd(oTab, "CASUCT", "C", 8, 0);
            Functions.Faadd(oTab, "CSTORNA", "C", 8, 0);
            Functions.Faadd(oTab, "MJ", "C", 5, 0);
            Functions.Faadd(oTab, "ZLAVA", "C", 10, 0);
            Functions.Faadd(oTab, "ZLAVKAR", "C", 15, 0);
            Functions.Faadd(oTab, "FISDOK", "C", 15, 0);
            Functions.Faadd(oTab, "FISUID", "C", 40, 0);
            Functions.Faadd(oTab, "FISPKP", "M", 8, 0);
            Functions.Faadd(oTab, "FISOKP", "C", 50, 0);
            Functions.Faadd(oTab, "IDTRANSAC", "C", 20, 0);
            Functions.Faadd(oTab, "OBJROZ", "N", 6, 0);
            Functions.Faadd(oTab, "TLAC", "C", 1, 0);
            Functions.Faadd(oTab, "GCPC", "C", 5, 0);
            Functions.Faadd(oTab, "OSUCET", "C", 15, 0);
            return oTab;
        }

        public static DataTable StructOBJ()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "TOSK", "C", 3, 0);
            Functions.Faadd(oTab, "KOD", "C", 3, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 50, 0);
            Functions.Faadd(oTab, "MNOZ", "N", 10, 3);
            Functions.Faadd(oTab, "PREDAJ", "N", 10, 2);
            Functions.Faadd(oTab, "STOL", "C", 3, 0);
            Functions.Faadd(oTab, "DAKO", "N", 6, 2);
            Functions.Faadd(oTab, "TLAC", "C", 1, 0);
            Functions.Faadd(oTab, "GCPC", "C", 5, 0);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 8, 0);
            Functions.Faadd(oTab, "MENO", "C", 30, 0);
            Functions.Faadd(oTab, "MJ", "C", 5, 0);
            Functions.Faadd(oTab, "UZAVER", "C", 5, 0);
            return oTab;
        }

        public static DataTable StructDT()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 20, 0);
            Functions.Faadd(oTab, "PORT", "C", 5, 0);
            Functions.Faadd(oTab, "TLTOSK", "C", 240, 0);
            Functions.Faadd(oTab, "STRIH", "C", 5, 0);
            Functions.Faadd(oTab, "TCPIP", "C", 15, 0);
            Functions.Faadd(oTab, "POZ", "C", 50, 0);
            Functions.Faadd(oTab, "POSUNH", "C", 3, 0);
            Functions.Faadd(oTab, "POSUND", "C", 3, 0);
            Functions.Faadd(oTab, "POLPOR", "C", 3, 0);
            Functions.Faadd(oTab, "POZ1", "C", 20, 0);
            Functions.Faadd(oTab, "POZ2", "C", 20, 0);
            Functions.Faadd(oTab, "POZ3", "C", 20, 0);
            Functions.Faadd(oTab, "OWIDTH", "C", 20, 0);
            return oTab;
        }

        public static DataTable StructDTA()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 20, 0);
            Functions.Faadd(oTab, "PORT", "C", 5, 0);
            Functions.Faadd(oTab, "TLTOSK", "C", 240, 0);
            Functions.Faadd(oTab, "STRIH", "C", 5, 0);
            Functions.Faadd(oTab, "TCPIP", "C", 15, 0);
            Functions.Faadd(oTab, "POZ", "C", 50, 0);
            Functions.Faadd(oTab, "POSUNH", "C", 3, 0);
            Functions.Faadd(oTab, "POSUND", "C", 3, 0);
            Functions.Faadd(oTab, "POLPOR", "C", 3, 0);
            Functions.Faadd(oTab, "POZ1", "C", 20, 0);
            Functions.Faadd(oTab, "POZ2", "C", 20, 0);
            Functions.Faadd(oTab, "POZ3", "C", 20, 0);
            Functions.Faadd(oTab, "OWIDTH", "C", 20, 0);
            return oTab;
        }

        public static DataTable StructZOZGS()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 8, 0);
            Functions.Faadd(oTab, "NAZITEM", "C", 9, 0);
            // ST-S01,FS-S01
            Functions.Faadd(oTab, "DRUH", "C", 2, 0);
            Functions.Faadd(oTab, "NAZCHAR", "C", 2, 0);
            Functions.Faadd(oTab, "NAZNUM", "N", 2, 0);
            Functions.Faadd(oTab, "POZX", "N", 5, 0);
            Functions.Faadd(oTab, "POZY", "N", 5, 0);
            Functions.Faadd(oTab, "SIRKA", "N", 5, 0);
            Functions.Faadd(oTab, "VYSKA", "N", 5, 0);
            Functions.Faadd(oTab, "SUMA", "N", 9, 2);
            Functions.Faadd(oTab, "POPIS", "C", 90, 0);
            Functions.Faadd(oTab, "ZAMOK", "C", 20, 0);
            return oTab;
        }

        public static DataTable StructPUcet()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "TOSK", "C", 3, 0);
            Functions.Faadd(oTab, "KOD", "C", 3, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 50, 0);
            Functions.Faadd(oTab, "MNOZ", "N", 10, 2);
            Functions.Faadd(oTab, "PREDAJ", "N", 10, 2);
            Functions.Faadd(oTab, "PPREDAJ", "N", 10, 2);
            Functions.Faadd(oTab, "DAKO", "N", 6, 2);
            Functions.Faadd(oTab, "MJ", "C", 10, 0);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 10, 0);
            Functions.Faadd(oTab, "STOL", "C", 3, 0);
            Functions.Faadd(oTab, "TLAC", "C", 1, 0);
            Functions.Faadd(oTab, "GCPC", "C", 5, 0);
            Functions.Faadd(oTab, "MENO", "C", 30, 0);
            return oTab;
        }

        public static DataTable StructUcty()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "DOKLAD", "N", 6, 0);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 8, 0);
            Functions.Faadd(oTab, "SUMA", "N", 12, 2);
            Functions.Faadd(oTab, "STOL", "C", 3, 0);
            Functions.Faadd(oTab, "SPUHR", "C", 1, 0);
            Functions.Faadd(oTab, "CASNIK", "C", 20, 0);
            Functions.Faadd(oTab, "ZLAVA", "C", 10, 0);
            Functions.Faadd(oTab, "ZLAVKAR", "C", 15, 0);
            Functions.Faadd(oTab, "HOTOVOST", "N", 12, 2);
            Functions.Faadd(oTab, "KREDIT", "N", 12, 2);
            Functions.Faadd(oTab, "SEK", "N", 12, 2);
            Functions.Faadd(oTab, "POZ", "C", 30, 0);
            Functions.Faadd(oTab, "FISDOK", "C", 15, 0);
            Functions.Faadd(oTab, "FISUID", "C", 40, 0);
            Functions.Faadd(oTab, "FISPKP", "M", 8, 0);
            Functions.Faadd(oTab, "FISOKP", "C", 50, 0);
            Functions.Faadd(oTab, "EKASADAT", "C", 20, 0);
            Functions.Faadd(oTab, "IDTRANSAC", "C", 20, 0);
            return oTab;
        }

        public static DataTable StructZozOU()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 25, 0);
            Functions.Faadd(oTab, "DATOTV", "D", 8, 0);
            // Otvorenia
            Functions.Faadd(oTab, "SUMA", "N", 12, 2);
            Functions.Faadd(oTab, "DATUCT", "D", 8, 0);
            // pouzitia
            Functions.Faadd(oTab, "SUMAUCT", "N", 12, 2);
            // Suma pouzitia
            Functions.Faadd(oTab, "NAZTAB", "C", 25, 0);
            Functions.Faadd(oTab, "MAXSUMA", "N", 12, 2);
            Functions.Faadd(oTab, "POZ", "C", 80, 0);
            return oTab;
        }

        public static DataTable StructDelPol()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "TOSK", "C", 3, 0);
            Functions.Faadd(oTab, "KOD", "C", 3, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 50, 0);
            Functions.Faadd(oTab, "MNOZ", "N", 10, 2);
            Functions.Faadd(oTab, "PREDAJ", "N", 10, 2);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 10, 0);
            Functions.Faadd(oTab, "STOL", "C", 3, 0);
            Functions.Faadd(oTab, "MJ", "C", 10, 0);
            return oTab;
        }

        public static DataTable StructINVZOPR()
        {
            DataTable oTab;
            oTab = Functions.GetStructTable();
            Functions.Faadd(oTab, "ID", "N", 6, 0);
            Functions.Faadd(oTab, "DOKLAD", "N", 6, 0);
            Functions.Faadd(oTab, "DATUM", "D", 8, 0);
            Functions.Faadd(oTab, "CAS", "C", 8, 0);
            Functions.Faadd(oTab, "TOSK", "C", 4, 0);
            Functions.Faadd(oTab, "KOD", "C", 15, 0);
            Functions.Faadd(oTab, "NAZOV", "C", 50, 0);
            Functions.Faadd(oTab, "MNOZ", "N", 10, 2);
            Functions.Faadd(oTab, "PREDAJ", "N", 10, 2);
            Functions.Faadd(oTab, "STOL", "C", 3, 0);
            Functions.Faadd(oTab, "SPUHR", "C", 1, 0);
            Functions.Faadd(oTab, "OSUCET", "C", 20, 0);
            Functions.Faadd(oTab, "DATUCT", "D", 8, 0);
            Functions.Faadd(oTab, "CASUCT", "C", 8, 0);
            return oTab;
        }

        public static string GetPrinters()
        {
            string cS;
            System.Management.ManagementScope scope;
            ManagementObjectSearcher searcher;
            cS = "";
            scope = new System.Management.ManagementScope("\\root\\cimv2");
            scope.Connect();
            searcher = new ManagementObjectSearcher("Select * from Win32_Printer");
            foreach (ManagementObject I in searcher.Get()) {
                cS = (cS 
                            + (I["NAME"].ToString() + ";"));
            }
            return cS;
        }

        /// <summary>
        /// BistroFunc method
        /// </summary>
        public static void BistroFunc()
        {
        }

        /// <summary>
        /// BUlozUcetPG method
        /// </summary>
        public static void BUlozUcetPG(string xSpu, RestV25PG.EFoxNetLRInfo xLRI)
        {
            string cDok = xLRI.DOKLAD.ToString();
            string cUid = xLRI.RECUID.Trim();
            string cPkp = xLRI.PKP.Trim();
            string cOkp = xLRI.OKP.Trim();
            string cEkDat = xLRI.DATUM.Trim();
            string cIdT = xLRI.IDTRANSAC.Trim();
            string cDat = ("\'" + Functions.DTOCW(DateTime.Today) + "\'");
            string cCas = Functions.Time();
            string cSuma = xLRI.SUMA.ToString("F2").Replace(",", ".");
            string cSql = "";
            string cStol = "BIS";
            string cZlava = "0";
            if ((cUid.Length < 30)) {
                cUid = cDok;
            }
            if (!Functions.oPG.IsTable(("UCTY" + Functions.gRok))) {
                Functions.oPG.ZalTab(("UCTY" + Functions.gRok), Functions.StructUcty(), true);
            }
            if (!Functions.oPG.IsTable(("ZOPR" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZOPR" + Functions.gRok), Functions.StructPredaj(), true);
            }
            if (!Functions.oPG.IsTable(("ZUCT" + Functions.gRok))) {
                Functions.oPG.ZalTab(("ZUCT" + Functions.gRok), Functions.StructPredaj(), true);
            }
            cSql = ("INSERT INTO UCTY" + Functions.gRok + " (DATUM,CAS,SUMA,STOL,SPUHR,CASNIK,ZLAVA,FISDOK,FISUID,FISPKP,FISOKP,EKASADAT,IDTRANSAC,POZ) VALUES (" 
                        + cDat + ",\'" + cCas + "\'," + cSuma + ",\'" + cStol + "\',\'" + xSpu + "\',\'" + Functions.gCPC + " " + Functions.gMenoC.Replace("'", "''") 
                        + "\',\'" + cZlava + "\',\'" + cDok + "\',\'" + cUid + "\',\'" + cPkp + "\',\'" + cOkp + "\',\'" + cEkDat + "\',\'" + cIdT 
                        + "\',\'" + Functions.gnKlient.ToString() + "\')");
            Functions.oPG.MSQ(cSql);
            DataTable oT = Functions.oPG.MSD(("SELECT MAX(ID) FROM UCTY" + Functions.gRok));
            string cId = oT.Rows[0][0].ToString().Trim();
            string cFields = "DOKLAD,DATUM,CAS,KODKL,MENO,TOSK,KOD,NAZOV,MNOZ,PREDAJ,STOL,SPUHR,DAKO,DATUCT,CASUCT,FISDOK,OBJROZ,FISUID,FISPKP,FISOKP,IDTRANSAC,GCPC";
            string cTab = ("PUCET" + Functions.gnKlient.ToString());
            cSql = ("UPDATE " + cTab + " SET DOKLAD=" + cId + ",DATUCT=" + cDat + ",CASUCT=\'" + cCas + "\',SPUHR=\'" + xSpu 
                        + "\',FISDOK=\'" + cDok + "\',ZLAVA=\'" + cZlava + "\', ZLAVKAR=\'" + Functions.gKodk + "\',STOL=\'BIS\',FISUID=\'" + cUid 
                        + "\',FISPKP=\'" + cPkp + "\',FISOKP=\'" + cOkp + "\',IDTRANSAC=\'" + cIdT + "\',GCPC=\'" + Functions.gCPC + "\'");
            Functions.oPG.MSQ(cSql);
            cSql = ("INSERT INTO ZOPR" + Functions.gRok + " (" + cFields + ") SELECT " + cFields + " FROM " + cTab);
            Functions.oPG.MSQ(cSql);
            cSql = ("INSERT INTO ZUCT" + Functions.gRok + " (" + cFields + ") SELECT " + cFields + " FROM  " + cTab);
            Functions.oPG.MSQ(cSql);
            Functions.gUlozUcetPG = true;
            Functions.gMessage = cDok;
        }

        /// <summary>
        /// BUcet2Tab method
        /// </summary>
        public static void BUcet2Tab(DataTable oUc)
        {
            string cSql;
            string cTab;
            string cDat;
            cSql = "";
            cTab = ("PUCET" + Functions.gnKlient.ToString().Trim());
            cDat = "";
            if (Functions.oPG.IsTable(cTab)) {
                Functions.oPG.MSQ(("DROP TABLE " + cTab));
            }
            Functions.oPG.ZalTab(cTab, Functions.StructPredaj(), true);
            foreach (DataRow oR in oUc.Rows) {
                cDat = Functions.DTOCW(System.Convert.ToDateTime(oR["DATUM"]));
                cSql = ("INSERT INTO " + cTab + " (DATUM,CAS,TOSK,KOD,NAZOV,MNOZ,PREDAJ,PPREDAJ,DAKO,MJ,MENO,STOL) VALUES (\'" 
                            + cDat + "\',\'" + oR["CAS"].ToString().Trim() + "\',\'" + oR["TOSK"].ToString().Trim() + "\',\'" 
                            + oR["KOD"].ToString().Trim() + "\',\'" + oR["NAZOV"].ToString().Trim().Replace("'", "''") + "\'," 
                            + oR["MNOZ"].ToString().Replace(",", ".") + "," + oR["PREDAJ"].ToString().Replace(",", ".") + ",0," 
                            + oR["DAKO"].ToString().Replace(",", ".") + ",\'" + oR["MJ"].ToString() + "\',\'" 
                            + oR["MENO"].ToString().Trim().Replace("'", "''") + "\',\'" + oR["STOL"].ToString().Trim() + "\')");
                Functions.oPG.MSQ(cSql);
            }
        }

        /// <summary>
        /// InitGlobals method
        /// </summary>
        /// <remarks>
        /// Nastavi sa podla ini a pgsetup.ini
        /// </remarks>
        public static void InitGlobals()
        {
            Functions.oIni = new IniFileXS((System.IO.Directory.GetCurrentDirectory() 
                            + "\\RestV25PG.INI"));
            Functions.gWD = (System.IO.Directory.GetCurrentDirectory() 
                        + "\\");
            if (!System.IO.File.Exists((System.IO.Directory.GetCurrentDirectory() + "\\PGSETUP.INI"))) {
            }
            Functions.gCPC = Functions.Right(("0" + Functions.oIni.GetString("MAIN", "NKLIENT", "1")), 2);
            Functions.gPristup = Functions.oIni.GetString("MAIN", "PRISTUP", "N");
            Functions.gRok = System.DateTime.Today.Year.ToString();
            Functions.gServis = Functions.oIni.GetString("MAIN", "SERVIS", "N");
            Functions.gnKlient = System.Convert.ToInt32(Functions.oIni.GetString("MAIN", "NKLIENT", "1"));
            Functions.gCPC = Functions.StrZero(Functions.gnKlient, 2);
            Functions.gTlObj = Functions.oIni.GetString("MAIN", "TLOBJ", "N");
            Functions.gTlNet = Functions.oIni.GetString("MAIN", "TLNET", "N");
            Functions.gDPHROZ = System.Convert.ToDecimal(Functions.oIni.GetString("MAIN", "DPHROZ", "0").Replace(".", ","));
            Functions.gDPHRZC = Functions.oIni.GetString("MAIN", "DPHRZC", "");
            Functions.gConfirmCredit = Functions.oIni.GetString("UCET", "CONFIRMCR", "N");
            Functions.gConfirmCash = Functions.oIni.GetString("UCET", "CONFIRMCASH", "N");
            Functions.gPrnName = Functions.oIni.GetString("MAIN", "PRNNAME", "");
            Functions.gTLPDBUcet = Functions.oIni.GetString("MAIN", "TLPDBUCET", "A");
            Functions.gBarCode = Functions.oIni.GetString("MAIN", "BARCODE", "");
            Functions.gVratTov = Functions.oIni.GetString("MAIN", "VRATTOV", "");
            Functions.gNaStol = Functions.oIni.GetString("PREDAJ", "NASTOL", "A");
            Functions.gDrawNum = Functions.oIni.GetString("EFOX", "DRAWNUM", "");
            Functions.gBistro = Functions.oIni.GetString("MAIN", "BISTRO", "N");
            Functions.oIni.GetString("UCTY", "UCTYVK", "N");
            Functions.oIni.GetString("MAIN", "NEWLINE", "");
            Functions.oIni.GetString("MAIN", "VERZIABC", "");
            Functions.oIni.GetString("MAIN", "TLACQR", "");
            Functions.gcNr = Environment.NewLine;
            Functions.gDelenyUcet = "N";
            Functions.gMenoC = "";
            Functions.gKodk = "";
            Functions.gEkasaON = false;
            Functions.gkasaInfo = "";
            Functions.gZlava = 0;
            Functions.InitESCPOS();
            string cE;
            string cLine1;
            string cLine2;
            string cLine3;
            cE = "\u001B";
            // INIT
            cLine1 = (cE + "@");
            cLine2 = (cE + "t\u0012");
            // BOLD
            cLine3 = (cE + "E\u0001");
            System.IO.File.WriteAllText((Functions.gWD + "InitPDB.TXT"), (cLine1 + cLine2 + cLine3));
            System.IO.File.WriteAllText((Functions.gWD + "InitPOL.TXT"), (cLine1 + cLine2 + cLine3));
        }

        /// <summary>
        /// Init_PG method
        /// </summary>
        public static void Init_PG()
        {
            if ((Functions.oPG == null) || !Functions.oPG.Connected) {
                Functions.oPG = new PgSQLSW.PGConnection();
                Functions.oPG.PgConnect();
            }
        }

        public static void TestDTSetup()
        {
            string cTabDt;
            DataTable oT;
            string cFieldList;
            cTabDt = "dtsetup" + Functions.StrZero(Functions.gnKlient, 2);
            string cSQL;
            cSQL = "";
            cFieldList = "NAZOV,PORT,TLTOSK,STRIH,TCPIP,POZ,OWIDTH";
            if (Functions.oPG.IsTable(cTabDt)) {
                oT = Functions.oPG.MSD(("SELECT * FROM " + cTabDt));
                if ((oT.Columns.Count < 14)) {
                    cSQL = ("ALTER TABLE IF EXISTS " + cTabDt + " RENAME TO dtsetuptmp");
                    Functions.oPG.MSQ(cSQL);
                    Functions.oPG.ZalTab(cTabDt, Functions.StructDT(), true);
                    cSQL = ("INSERT INTO " 
                                + (cTabDt + (" (" 
                                + (cFieldList + (") SELECT " 
                                + (cFieldList + " FROM dtsetuptmp")))))); 
                    Functions.oPG.MSQ(cSQL);
                    Functions.oPG.MSQ(("UPDATE " + (cTabDt + " SET posunh=0, posund=0")));
                    Functions.oPG.MSQ("DROP TABLE dtsetuptmp");
                }
            }
            Functions.oPG.MSQ("update zozgs set suma=0");
        }

        public static void ZOZGSTest()
        {
            if (!Functions.oPG.IsTable("ZOZGS")) {
                Functions.oPG.ZalTab("ZOZGS", Functions.StructZOZGS(), true);
                Functions.oPG.MSQ("insert into zozgs (nazitem,druh,nazchar,naznum,pozx,pozy,sirka,vyska,suma) values (\'ST-S01\',\'ST\',\'S\',1,300,300,100,100,0 )");
            }
        }

        /// <summary>
        /// GetHFromTS method
        /// </summary>
        public static int GetHFromTS(string xTime)
        {
            int nRetInt;
            nRetInt = -1;
            if ((xTime.Trim().Length == 7)) {
                nRetInt = System.Convert.ToInt16(xTime.Substring(0, 1));
            }
            if ((xTime.Trim().Length == 8)) {
                nRetInt = System.Convert.ToInt16(xTime.Substring(0, 2));
            }
            if ((nRetInt < 0)) {
                System.Windows.MessageBox.Show("Bad time string [" + xTime + "].");
            }
            return nRetInt;
        }

        /// <summary>
        /// InitBarCode method
        /// </summary>
        public static void InitBarCode()
        {
            if ((Functions.oIni.GetString("MAIN", "BARCODE", "") != "A")) {
                return;
            }
            if (!System.IO.File.Exists((Functions.gWD + "BC.Txt"))) {
                return;
            }
        }

        /// <summary>
        /// FWriteErrorLog method
        /// </summary>
        /// <remarks>
        /// Error Logging on delete tax
        /// </remarks>
        public static void FWriteErrorLog(string xStm)
        {
            string cFile;
            System.Text.StringBuilder sb;
            cFile = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SpravaD.log");
            sb = new System.Text.StringBuilder(string.Format("Tax change {0} at {1}", xStm, DateTime.Now.ToString()));
            sb.AppendLine("");
            System.IO.File.AppendAllText(cFile, sb.ToString());
        }

        /// <summary>
        /// DoEvents method
        /// </summary>
        public static void DoEvents()
        {
            System.Windows.Threading.DispatcherFrame oFrame = new System.Windows.Threading.DispatcherFrame();
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Windows.Threading.DispatcherOperationCallback(Functions.ExitFrames), oFrame);
            System.Windows.Threading.Dispatcher.PushFrame(oFrame);
        }

        /// <summary>
        /// ExitFrames method
        /// </summary>
        public static object ExitFrames(object f)
        {
            ((System.Windows.Threading.DispatcherFrame)(f)).Continue = false;
            return null;
        }

        /// <summary>
        /// BXSave method
        /// </summary>
        public static void BXSave(System.Windows.Controls.DataGrid oDg, string cFieldName, string cValue)
        {
            System.Data.DataRowView oDrw;
            oDrw = ((System.Data.DataRowView)(oDg.SelectedItem));
            if ((oDrw[cFieldName].GetType() == typeof(DateTime))) {
            }
            else {
                if ((oDrw[cFieldName].GetType() == typeof(decimal))) {
                    oDrw[cFieldName] = System.Convert.ToDecimal(cValue.Replace(".", ","));
                }
                else {
                    if ((oDrw[cFieldName].GetType() == typeof(string))) {
                        oDrw[cFieldName] = cValue;
                    }
                    else {
                    }
                }
            }
        }

        /// <summary>
        /// BXSW method
        /// </summary>
        public static string BXSW(System.Windows.Controls.DataGrid oDg, string cFieldName)
        {
            System.Data.DataRowView oDrw;
            string cRetStr;
            oDrw = ((System.Data.DataRowView)(oDg.SelectedItem));
            cRetStr = "";
            System.DateTime dDat;
            string cR;
            if ((oDrw == null)) {
                System.Windows.MessageBox.Show("Nie je vybrany riadok tabulky.");
            }
            else {
                if ((oDrw[cFieldName].GetType() == typeof(DateTime))) {
                    dDat = System.Convert.ToDateTime(oDrw[cFieldName]);
                    cR = dDat.Day.ToString().Trim();
                    if ((cR.Length == 1)) {
                        cRetStr = "0" + cR;
                    }
                    else {
                        cRetStr = cR;
                    }
                    cR = dDat.Month.ToString().Trim();
                    if ((cR.Length == 1)) {
                        cRetStr = cRetStr 
                                    + ".0" + cR;
                    }
                    else {
                        cRetStr = (cRetStr 
                                    + "." + cR);
                    }
                    cRetStr = (cRetStr 
                                + "." + dDat.Year.ToString().Trim());
                }
                else {
                    cRetStr = oDrw[cFieldName].ToString().Trim();
                }
            }
            return cRetStr;
        }

        public static string BXSW(System.Windows.Controls.DataGrid oDg, int nIndex)
        {
            System.Data.DataRowView oDrw;
            string cRetStr;
            oDrw = ((System.Data.DataRowView)(oDg.SelectedItem));
            cRetStr = "";
            System.DateTime dDat;
            string cR;
            if ((oDrw == null)) {
                System.Windows.MessageBox.Show("Nie je vybrany riadok tabulky.");
            }
            else {
                if ((oDrw[nIndex].GetType() == typeof(DateTime))) {
                    dDat = System.Convert.ToDateTime(oDrw[nIndex]);
                    cR = dDat.Day.ToString().Trim();
                    if ((cR.Length == 1)) {
                        cRetStr = "0" + cR;
                    }
                    else {
                        cRetStr = cR;
                    }
                    cR = dDat.Month.ToString().Trim();
                    if ((cR.Length == 1)) {
                        cRetStr = cRetStr 
                                    + ".0" + cR;
                    }
                    else {
                        cRetStr = (cRetStr 
                                    + "." + cR);
                    }
                    cRetStr = (cRetStr 
                                + "." + dDat.Year.ToString().Trim());
                }
                else {
                    cRetStr = oDrw[nIndex].ToString().Trim();
                }
            }
            return cRetStr;
        }

        public static void MCompress(System.IO.FileInfo FI)
        {
            System.IO.FileStream sourceFile;
            System.IO.FileStream destinationFile;
            System.IO.Compression.GZipStream compressionStream;
            string nameFile;
            nameFile = FI.Name.Substring(0, (FI.Name.Length - 4));
            string dirF;
            dirF = FI.DirectoryName;
            string destFile;
            destFile = System.IO.Path.Combine(dirF, (nameFile + ".gz"));
            sourceFile = FI.OpenRead();
            try {
                if ((((System.IO.File.GetAttributes(FI.FullName) & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden) 
                            & FI.Extension != ".gz")) {
                    destinationFile = System.IO.File.Create(destFile);
                    try {
                        using (compressionStream = new System.IO.Compression.GZipStream(destinationFile, System.IO.Compression.CompressionMode.Compress)) {
                            sourceFile.CopyTo(compressionStream);
                        }
                    }
                    finally {
                        if ((destinationFile != null)) destinationFile.Dispose();
                    }
                }
            }
            finally {
                if ((sourceFile != null)) sourceFile.Dispose();
            }
        }

        public static string MyCrypt1(string cPWD)
        {
            string cS;
            int nP;
            string cChar;
            cS = "";
            nP = 0;
            cChar = Functions.CHR(20);
            foreach (char Ie in cPWD) {
                nP = (nP + 1);
                cS = (cS + ((Ie + nP).ToString() + cChar));
            }
            return cS;
        }

        public static string MyDecrypt1(string cPWD)
        {
            string cS;
            int nP;
            cS = "";
            nP = 0;
            foreach (string Ie in cPWD.Split(new char[] {System.Convert.ToChar(Functions.CHR(20))})) {
                if ((Ie != string.Empty)) {
                    nP = (nP + 1);
                    cS = (cS 
                                + Functions.CHR((System.Convert.ToInt16(Ie) - nP)));
                }
            }
            return cS;
        }

        public static void SetHeader(System.Windows.Controls.DataGrid oDG)
        {
            System.Windows.Style hStyle;
            hStyle = new System.Windows.Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.ForegroundProperty, System.Windows.Media.Brushes.Yellow));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.BackgroundProperty, System.Windows.Media.Brushes.Gray));
            oDG.ColumnHeaderStyle = hStyle;
            oDG.ColumnHeaderHeight = 23;
        }

        public static void SetHeader(System.Windows.Controls.DataGrid oDg, int HeaderHeight)
        {
            System.Windows.Style hStyle;
            hStyle = new System.Windows.Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.ForegroundProperty, System.Windows.Media.Brushes.Yellow));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.BackgroundProperty, System.Windows.Media.Brushes.Gray));
            oDg.ColumnHeaderStyle = hStyle;
            oDg.ColumnHeaderHeight = HeaderHeight;
        }

        public static System.Windows.Style SetHeader2Right()
        {
            System.Windows.Style hStyle;
            hStyle = new System.Windows.Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.ForegroundProperty, System.Windows.Media.Brushes.Yellow));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.BackgroundProperty, System.Windows.Media.Brushes.Gray));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.HorizontalContentAlignmentProperty, System.Windows.HorizontalAlignment.Right));
            return hStyle;
        }

        public static System.Windows.Style SetHeader2Center()
        {
            System.Windows.Style hStyle;
            hStyle = new System.Windows.Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.ForegroundProperty, System.Windows.Media.Brushes.Yellow));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.BackgroundProperty, System.Windows.Media.Brushes.Gray));
            hStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.HorizontalContentAlignmentProperty, System.Windows.HorizontalAlignment.Center));
            return hStyle;
        }

        public static System.Windows.Style DataGridCellCenter()
        {
            System.Windows.Style cStyle;
            cStyle = new System.Windows.Style(typeof(System.Windows.Controls.DataGridCell));
            cStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.TextBlock.TextAlignmentProperty, System.Windows.TextAlignment.Center));
            return cStyle;
        }

        public static System.Windows.Style DataGridCellRight()
        {
            System.Windows.Style cStyle;
            cStyle = new System.Windows.Style(typeof(System.Windows.Controls.DataGridCell));
            cStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.TextBlock.TextAlignmentProperty, System.Windows.TextAlignment.Right));
            cStyle.Setters.Add(new System.Windows.Setter(System.Windows.FrameworkElement.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center));
            cStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.TextBlock.BackgroundProperty, System.Windows.Media.Brushes.Green));
            return cStyle;
        }

        public static void SetSelector(System.Windows.Controls.DataGrid oDG)
        {
            oDG.RowHeaderStyle = Functions.SelectorStyle(false);
        }

        public static void SetSelector(System.Windows.Controls.DataGrid oDg, bool lColor)
        {
            oDg.RowHeaderStyle = Functions.SelectorStyle(lColor);
        }

        public static System.Windows.Style SelectorStyle(bool lColor)
        {
            System.Windows.Style rStyle;
            System.Windows.Trigger sTrigger;
            rStyle = new System.Windows.Style(typeof(System.Windows.Controls.Primitives.DataGridRowHeader));
            if (lColor) {
                rStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.BackgroundProperty, System.Windows.Media.Brushes.Gray));
            }
            rStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.FontFamilyProperty, new System.Windows.Media.FontFamily("Wingdings 3")));
            rStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.ContentControl.ContentProperty, " "));
            sTrigger = new System.Windows.Trigger();
            sTrigger.Property = System.Windows.Controls.Primitives.DataGridRowHeader.IsRowSelectedProperty;
            sTrigger.Value = true;
            sTrigger.Setters.Add(new System.Windows.Setter(System.Windows.Controls.ContentControl.ContentProperty, "u"));
            sTrigger.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.ForegroundProperty, System.Windows.Media.Brushes.Yellow));
            sTrigger.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.BackgroundProperty, System.Windows.Media.Brushes.Red));
            rStyle.Triggers.Add(sTrigger);
            return rStyle;
        }

        public static int CBFind(System.Windows.Controls.ComboBox oCB, string cItem)
        {
            int nI;
            int nItems;
            string cLine;
            int nRet;
            nRet = -1;
            nI = 0;
            nItems = oCB.Items.Count;
            for (nI = 0; (nI < nItems); nI++) {
                oCB.SelectedIndex = nI;
                cLine = oCB.SelectedValue.ToString();
                if ((cLine.IndexOf(cItem) > -1)) {
                    nRet = nI;
                    break;
                }
            }
            return nRet;
        }

        public static int CBFindW(System.Windows.Controls.ComboBox oCB, string cItem)
        {
            int nI;
            nI = 0;
            for (nI = 0; (nI <= (oCB.Items.Count - 1)); nI++) {
                if ((oCB.Items[nI].ToString().Substring(0, 2).Trim() == cItem.Trim())) {
                    oCB.SelectedIndex = nI;
                    break;
                }
            }
            return nI;
        }

        /// <summary>
        /// TextBoxAN method
        /// </summary>
        /// <remarks>
        /// Ano Nie
        /// </remarks>
        public static string TextBoxAN(string cCaption, string cMessage)
        {
            string cRet;
            if ((System.Windows.MessageBox.Show(cMessage, cCaption, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.Yes)) {
                cRet = "Ano";
            }
            else {
                cRet = "Nie";
            }
            return cRet;
        }

        /// <summary>
        /// Right method
        /// </summary>
        public static string Right(string cText, int nPoc)
        {
            return cText.Substring((cText.Length - nPoc), nPoc);
        }

        /// <summary>
        /// Asc method
        /// </summary>
        public static int Asc(string xChar)
        {
            int nVal;
            nVal = System.Convert.ToChar(xChar);
            return nVal;
        }

        /// <summary>
        /// CHR method
        /// </summary>
        public static string CHR(int nVal)
        {
            string cNew;
            byte nBVal;
            cNew = "";
            nBVal = System.Convert.ToByte(nVal);
            cNew = System.Convert.ToChar(nBVal).ToString();
            return cNew;
        }

        /// <summary>
        /// StrZero method
        /// </summary>
        public static string StrZero(int nNumber, int nSize)
        {
            string cFormat = "D";
            cFormat += (nSize.ToString());
            return nNumber.ToString(cFormat);
        }

        /// <summary>
        /// Integer method
        /// </summary>
        public static int Integer(int nValue)
        {
            return (nValue);
        }

        /// <summary>
        /// DTOCW method
        /// </summary>
        public static string DTOCW(System.DateTime dDat)
        {
            string cDen;
            string cMon;
            cDen = dDat.Day.ToString().Trim();
            cDen = ((("00" + cDen)).Substring(cDen.Length));
            cMon = dDat.Month.ToString().Trim();
            cMon = ((("00" + cMon)).Substring(cMon.Length));
            string cRok;
            cRok = dDat.Year.ToString();
            string cDatOut;
            cDatOut = ((cDen + ("/" + (cMon + ("/" + cRok)))));
            return cDatOut;
        }

        /// <summary>
        /// Time method
        /// </summary>
        public static string Time()
        {
            string cTime;
            cTime = System.DateTime.Now.ToLongTimeString();
            if ((cTime.Length < 8)) {
                cTime = ("0" + cTime);
            }
            return cTime;
        }

        /// <summary>
        /// CTODW method
        /// </summary>
        public static System.DateTime CTODW(string cDat)
        {
            int nL;
            int nC;
            int nI;
            string cX;
            System.DateTime date;
            int nDen;
            int nMes;
            int nRok;
            nDen = 0;
            nMes = 0;
            nRok = 0;
            nL = cDat.Length;
            nC = 0;
            cX = "";
            if ((nL == 10)) {
                nDen = System.Convert.ToInt16(cDat.Substring(0, 2));
                nMes = System.Convert.ToInt16(cDat.Substring(3, 2));
                nRok = System.Convert.ToInt16(cDat.Substring(6, 4));
                date = new DateTime(nRok, nMes, nDen);
            }
            else {
                if ((nL > 10)) {
                    for (nI = 0; (nI <= (nL - 1)); nI++) {
                        string cChar;
                        cChar = cDat.Substring(nI, 1);
                        if ((cChar != "."))
                        {
                            if (char.IsDigit(cChar, (cChar.Length - 1))) 
                            {
                                cX = (cX + cChar);
                            }
                        }
                        else {
                            nC = (nC + 1);
                            if ((nC == 1)) {
                                nDen = System.Convert.ToInt16(cX);
                                cX = "";
                            }
                            else {
                                if ((nC == 2)) {
                                    nMes = System.Convert.ToInt16(cX);
                                    cX = "";
                                }
                            }
                        }
                    }
                    nRok = System.Convert.ToInt16(cX.Substring(0, 4));
                    date = new DateTime(nRok, nMes, nDen);
                }
                else {
                    date = new DateTime();
                }
            }
            return date;
        }

        public static void WPFColorFunc()
        {
        }

        public static bool IsColorLight(string xColor)
        {
            bool lRetTrue;
            string cColors;
            lRetTrue = false;
            cColors = "AliceBlue;AntiqueWhite;Cyan;Aquamarine;Azure;Beige;Bisque;BlanchedAlmond;Cornsilk;Cyan;FloralWhite;Gainsboro;GhostWhite;Gold;GreenYellow;Honeydew;Ivory;Khaki;Lavender;LavenderBlush;LemonChiffon;LightBlue;LightCyan;LightGoldenrodYellow;LightGray;LightGreen;LightPink;LightYellow;Linen;MintCream;MistyRose;Moccasin;NavajoWhite;OldLace;PaleGoldenrod;PaleGreen;PaleTurquoise;PapayaWhip;PeachPuff;Pink;PowderBlue;SeaShell;Snow;Transparent;Wheat;White;WhiteSmoke;Yellow;YellowGreen";
            if ((cColors.IndexOf(xColor) > -1)) {
                lRetTrue = true;
            }
            return lRetTrue;
        }

        /// <summary>
        /// Hex2Color method
        /// </summary>
        public static string Hex2Color(string cHex)
        {
            string cColor;
            cColor = "Black";
            switch (cHex) {
                case "#FFF0F8FF":
                    cColor = "AliceBlue";
                    break;
                case "#FFFAEBD7":
                    cColor = "AntiqueWhite";
                    break;
                case "#FF01FFFF":
                    cColor = "Aqua";
                    break;
                case "#FF7FFFD4":
                    cColor = "Aquamarine";
                    break;
                case "#FFF0FFFF":
                    cColor = "Azure";
                    break;
                case "#FFF5F5DC":
                    cColor = "Beige";
                    break;
                case "#FFFFE4C4":
                    cColor = "Bisque";
                    break;
                case "#FF000000":
                    cColor = "Black";
                    break;
                case "#FFFFEBCD":
                    cColor = "BlanchedAlmond";
                    break;
                case "#FF0000FF":
                    cColor = "Blue";
                    break;
                case "#FF8A2BE2":
                    cColor = "BlueViolet";
                    break;
                case "#FFA52A2A":
                    cColor = "Brown";
                    break;
                case "#FFDEB887":
                    cColor = "BurlyWood";
                    break;
                case "#FF5F9EA0":
                    cColor = "CadetBlue";
                    break;
                case "#FF7FFF00":
                    cColor = "Chartreuse";
                    break;
                case "#FFD2691E":
                    cColor = "Chocolate";
                    break;
                case "#FFFF7F50":
                    cColor = "Coral";
                    break;
                case "#FF6495ED":
                    cColor = "CornflowerBlue";
                    break;
                case "#FFFFF8DC":
                    cColor = "Cornsilk";
                    break;
                case "#FFDC143C":
                    cColor = "Crimson";
                    break;
                case "#FF00FFFF":
                    cColor = "Cyan";
                    break;
                case "#FF00008B":
                    cColor = "DarkBlue";
                    break;
                case "#FF008B8B":
                    cColor = "DarkCyan";
                    break;
                case "#FFB8860B":
                    cColor = "DarkGoldenrod";
                    break;
                case "#FFA9A9A9":
                    cColor = "DarkGray";
                    break;
                case "#FF006400":
                    cColor = "DarkGreen";
                    break;
                case "#FFBDB76B":
                    cColor = "DarkKhaki";
                    break;
                case "#FF8B008B":
                    cColor = "DarkMagenta";
                    break;
                case "#FF556B2F":
                    cColor = "DarkOliveGreen";
                    break;
                case "#FFFF8C00":
                    cColor = "DarkOrange";
                    break;
                case "#FF9932CC":
                    cColor = "DarkOrchid";
                    break;
                case "#FF8B0000":
                    cColor = "DarkRed";
                    break;
                case "#FFE9967A":
                    cColor = "DarkSalmon";
                    break;
                case "#FF8FBC8F":
                    cColor = "DarkSeaGreen";
                    break;
                case "#FF483D8B":
                    cColor = "DarkSlateBlue";
                    break;
                case "#FF2F4F4F":
                    cColor = "DarkSlateGray";
                    break;
                case "#FF00CED1":
                    cColor = "DarkTurquoise";
                    break;
                case "#FF9400D3":
                    cColor = "DarkViolet";
                    break;
                case "#FFFF1493":
                    cColor = "DeepPink";
                    break;
                case "#FF00BFFF":
                    cColor = "DeepSkyBlue";
                    break;
                case "#FF696969":
                    cColor = "DimGray";
                    break;
                case "#FF1E90FF":
                    cColor = "DodgerBlue";
                    break;
                case "#FFB22222":
                    cColor = "Firebrick";
                    break;
                case "#FFFFFAF0":
                    cColor = "FloralWhite";
                    break;
                case "#FF228B22":
                    cColor = "ForestGreen";
                    break;
                case "#FFFF01FF":
                    cColor = "Fuchsia";
                    break;
                case "#FFDCDCDC":
                    cColor = "Gainsboro";
                    break;
                case "#FFF8F8FF":
                    cColor = "GhostWhite";
                    break;
                case "#FFFFD700":
                    cColor = "Gold";
                    break;
                case "#FFDAA520":
                    cColor = "Goldenrod";
                    break;
                case "#FF808080":
                    cColor = "Gray";
                    break;
                case "#FF008000":
                    cColor = "Green";
                    break;
                case "#FFADFF2F":
                    cColor = "GreenYellow";
                    break;
                case "#FFF0FFF0":
                    cColor = "Honeydew";
                    break;
                case "#FFFF69B4":
                    cColor = "HotPink";
                    break;
                case "#FFCD5C5C":
                    cColor = "IndianRed";
                    break;
                case "#FF4B0082":
                    cColor = "Indigo";
                    break;
                case "#FFFFFFF0":
                    cColor = "Ivory";
                    break;
                case "#FFF0E68C":
                    cColor = "Khaki";
                    break;
                case "#FFE6E6FA":
                    cColor = "Lavender";
                    break;
                case "#FFFFF0F5":
                    cColor = "LavenderBlush";
                    break;
                case "#FF7CFC00":
                    cColor = "LawnGreen";
                    break;
                case "#FFFFFACD":
                    cColor = "LemonChiffon";
                    break;
                case "#FFADD8E6":
                    cColor = "LightBlue";
                    break;
                case "#FFF08080":
                    cColor = "LightCoral";
                    break;
                case "#FFE0FFFF":
                    cColor = "LightCyan";
                    break;
                case "#FFFAFAD2":
                    cColor = "LightGoldenrodYellow";
                    break;
                case "#FFD3D3D3":
                    cColor = "LightGray";
                    break;
                case "#FF90EE90":
                    cColor = "LightGreen";
                    break;
                case "#FFFFB6C1":
                    cColor = "LightPink";
                    break;
                case "#FFFFA07A":
                    cColor = "LightSalmon";
                    break;
                case "#FF20B2AA":
                    cColor = "LightSeaGreen";
                    break;
                case "#FF87CEFA":
                    cColor = "LightSkyBlue";
                    break;
                case "#FF778899":
                    cColor = "LightSlateGray";
                    break;
                case "#FFB0C4DE":
                    cColor = "LightSteelBlue";
                    break;
                case "#FFFFFFE0":
                    cColor = "LightYellow";
                    break;
                case "#FF00FF00":
                    cColor = "Lime";
                    break;
                case "#FF32CD32":
                    cColor = "LimeGreen";
                    break;
                case "#FFFAF0E6":
                    cColor = "Linen";
                    break;
                case "#FFFF00FF":
                    cColor = "Magenta";
                    break;
                case "#FF800000":
                    cColor = "Maroon";
                    break;
                case "#FF66CDAA":
                    cColor = "MediumAquamarine";
                    break;
                case "#FF0000CD":
                    cColor = "MediumBlue";
                    break;
                case "#FFBA55D3":
                    cColor = "MediumOrchid";
                    break;
                case "#FF9370DB":
                    cColor = "MediumPurple";
                    break;
                case "#FF3CB371":
                    cColor = "MediumSeaGreen";
                    break;
                case "#FF7B68EE":
                    cColor = "MediumSlateBlue";
                    break;
                case "#FF00FA9A":
                    cColor = "MediumSpringGreen";
                    break;
                case "#FF48D1CC":
                    cColor = "MediumTurquoise";
                    break;
                case "#FFC71585":
                    cColor = "MediumVioletRed";
                    break;
                case "#FF191970":
                    cColor = "MidnightBlue";
                    break;
                case "#FFF5FFFA":
                    cColor = "MintCream";
                    break;
                case "#FFFFE4E1":
                    cColor = "MistyRose";
                    break;
                case "#FFFFE4B5":
                    cColor = "Moccasin";
                    break;
                case "#FFFFDEAD":
                    cColor = "NavajoWhite";
                    break;
                case "#FF000080":
                    cColor = "Navy";
                    break;
                case "#FFFDF5E6":
                    cColor = "OldLace";
                    break;
                case "#FF808000":
                    cColor = "Olive";
                    break;
                case "#FF6B8E23":
                    cColor = "OliveDrab";
                    break;
                case "#FFFFA500":
                    cColor = "Orange";
                    break;
                case "#FFFF4500":
                    cColor = "OrangeRed";
                    break;
                case "#FFDA70D6":
                    cColor = "Orchid";
                    break;
                case "#FFEEE8AA":
                    cColor = "PaleGoldenrod";
                    break;
                case "#FF98FB98":
                    cColor = "PaleGreen";
                    break;
                case "#FFAFEEEE":
                    cColor = "PaleTurquoise";
                    break;
                case "#FFDB7093":
                    cColor = "PaleVioletRed";
                    break;
                case "#FFFFEFD5":
                    cColor = "PapayaWhip";
                    break;
                case "#FFFFDAB9":
                    cColor = "PeachPuff";
                    break;
                case "#FFCD853F":
                    cColor = "Peru";
                    break;
                case "#FFFFC0CB":
                    cColor = "Pink";
                    break;
                case "#FFDDA0DD":
                    cColor = "Plum";
                    break;
                case "#FFB0E0E6":
                    cColor = "PowderBlue";
                    break;
                case "#FF800080":
                    cColor = "Purple";
                    break;
                case "#FFFF0000":
                    cColor = "Red";
                    break;
                case "#FFBC8F8F":
                    cColor = "RosyBrown";
                    break;
                case "#FF4169E1":
                    cColor = "RoyalBlue";
                    break;
                case "#FF8B4513":
                    cColor = "SaddleBrown";
                    break;
                case "#FFFA8072":
                    cColor = "Salmon";
                    break;
                case "#FFF4A460":
                    cColor = "SandyBrown";
                    break;
                case "#FF2E8B57":
                    cColor = "SeaGreen";
                    break;
                case "#FFFFF5EE":
                    cColor = "SeaShell";
                    break;
                case "#FFA0522D":
                    cColor = "Sienna";
                    break;
                case "#FFC0C0C0":
                    cColor = "Silver";
                    break;
                case "#FF87CEEB":
                    cColor = "SkyBlue";
                    break;
                case "#FF6A5ACD":
                    cColor = "SlateBlue";
                    break;
                case "#FF708090":
                    cColor = "SlateGray";
                    break;
                case "#FFFFFAFA":
                    cColor = "Snow";
                    break;
                case "#FF00FF7F":
                    cColor = "SpringGreen";
                    break;
                case "#FF4682B4":
                    cColor = "SteelBlue";
                    break;
                case "#FFD2B48C":
                    cColor = "Tan";
                    break;
                case "#FF008080":
                    cColor = "Teal";
                    break;
                case "#FFD8BFD8":
                    cColor = "Thistle";
                    break;
                case "#FFFF6347":
                    cColor = "Tomato";
                    break;
                case "#00FFFFFF":
                    cColor = "Transparent";
                    break;
                case "#FF40E0D0":
                    cColor = "Turquoise";
                    break;
                case "#FFEE82EE":
                    cColor = "Violet";
                    break;
                case "#FFF5DEB3":
                    cColor = "Wheat";
                    break;
                case "#FFFFFFFF":
                    cColor = "White";
                    break;
                case "#FFF5F5F5":
                    cColor = "WhiteSmoke";
                    break;
                case "#FFFFFF00":
                    cColor = "Yellow";
                    break;
                case "#FF9ACD32":
                    cColor = "YellowGreen";
                    break;
                default:
                    cColor = "Black";
                    break;
            }
            return cColor;
        }

        public static System.Windows.Media.SolidColorBrush Text2Brushes(string cColor)
        {
            System.Windows.Media.SolidColorBrush oBrush;
            oBrush = System.Windows.Media.Brushes.Black;
            switch (cColor) {
                case "AliceBlue":
                    oBrush = System.Windows.Media.Brushes.AliceBlue;
                    break;
                case "AntiqueWhite":
                    oBrush = System.Windows.Media.Brushes.AntiqueWhite;
                    break;
                case "Aqua":
                    oBrush = System.Windows.Media.Brushes.Aqua;
                    break;
                case "Aquamarine":
                    oBrush = System.Windows.Media.Brushes.Aquamarine;
                    break;
                case "Azure":
                    oBrush = System.Windows.Media.Brushes.Azure;
                    break;
                case "Beige":
                    oBrush = System.Windows.Media.Brushes.Beige;
                    break;
                case "Bisque":
                    oBrush = System.Windows.Media.Brushes.Bisque;
                    break;
                case "Black":
                    oBrush = System.Windows.Media.Brushes.Black;
                    break;
                case "BlanchedAlmond":
                    oBrush = System.Windows.Media.Brushes.BlanchedAlmond;
                    break;
                case "Blue":
                    oBrush = System.Windows.Media.Brushes.Blue;
                    break;
                case "BlueViolet":
                    oBrush = System.Windows.Media.Brushes.BlueViolet;
                    break;
                case "Brown":
                    oBrush = System.Windows.Media.Brushes.Brown;
                    break;
                case "BurlyWood":
                    oBrush = System.Windows.Media.Brushes.BurlyWood;
                    break;
                case "CadetBlue":
                    oBrush = System.Windows.Media.Brushes.CadetBlue;
                    break;
                case "Chartreuse":
                    oBrush = System.Windows.Media.Brushes.Chartreuse;
                    break;
                case "Chocolate":
                    oBrush = System.Windows.Media.Brushes.Chocolate;
                    break;
                case "Coral":
                    oBrush = System.Windows.Media.Brushes.Coral;
                    break;
                case "CornflowerBlue":
                    oBrush = System.Windows.Media.Brushes.CornflowerBlue;
                    break;
                case "Cornsilk":
                    oBrush = System.Windows.Media.Brushes.Cornsilk;
                    break;
                case "Crimson":
                    oBrush = System.Windows.Media.Brushes.Crimson;
                    break;
                case "Cyan":
                    oBrush = System.Windows.Media.Brushes.Cyan;
                    break;
                case "DarkBlue":
                    oBrush = System.Windows.Media.Brushes.DarkBlue;
                    break;
                case "DarkCyan":
                    oBrush = System.Windows.Media.Brushes.DarkCyan;
                    break;
                case "DarkGoldenrod":
                    oBrush = System.Windows.Media.Brushes.DarkGoldenrod;
                    break;
                case "DarkGray":
                    oBrush = System.Windows.Media.Brushes.DarkGray;
                    break;
                case "DarkGreen":
                    oBrush = System.Windows.Media.Brushes.DarkGreen;
                    break;
                case "DarkKhaki":
                    oBrush = System.Windows.Media.Brushes.DarkKhaki;
                    break;
                case "DarkMagenta":
                    oBrush = System.Windows.Media.Brushes.DarkMagenta;
                    break;
                case "DarkOliveGreen":
                    oBrush = System.Windows.Media.Brushes.DarkOliveGreen;
                    break;
                case "DarkOrange":
                    oBrush = System.Windows.Media.Brushes.DarkOrange;
                    break;
                case "DarkOrchid":
                    oBrush = System.Windows.Media.Brushes.DarkOrchid;
                    break;
                case "DarkRed":
                    oBrush = System.Windows.Media.Brushes.DarkRed;
                    break;
                case "DarkSalmon":
                    oBrush = System.Windows.Media.Brushes.DarkSalmon;
                    break;
                case "DarkSeaGreen":
                    oBrush = System.Windows.Media.Brushes.DarkSeaGreen;
                    break;
                case "DarkSlateBlue":
                    oBrush = System.Windows.Media.Brushes.DarkSlateBlue;
                    break;
                case "DarkSlateGray":
                    oBrush = System.Windows.Media.Brushes.DarkSlateGray;
                    break;
                case "DarkTurquoise":
                    oBrush = System.Windows.Media.Brushes.DarkTurquoise;
                    break;
                case "DarkViolet":
                    oBrush = System.Windows.Media.Brushes.DarkViolet;
                    break;
                case "DeepPink":
                    oBrush = System.Windows.Media.Brushes.DeepPink;
                    break;
                case "DeepSkyBlue":
                    oBrush = System.Windows.Media.Brushes.DeepSkyBlue;
                    break;
                case "DimGray":
                    oBrush = System.Windows.Media.Brushes.DimGray;
                    break;
                case "DodgerBlue":
                    oBrush = System.Windows.Media.Brushes.DodgerBlue;
                    break;
                case "Firebrick":
                    oBrush = System.Windows.Media.Brushes.Firebrick;
                    break;
                case "FloralWhite":
                    oBrush = System.Windows.Media.Brushes.FloralWhite;
                    break;
                case "ForestGreen":
                    oBrush = System.Windows.Media.Brushes.ForestGreen;
                    break;
                case "Fuchsia":
                    oBrush = System.Windows.Media.Brushes.Fuchsia;
                    break;
                case "Gainsboro":
                    oBrush = System.Windows.Media.Brushes.Gainsboro;
                    break;
                case "GhostWhite":
                    oBrush = System.Windows.Media.Brushes.GhostWhite;
                    break;
                case "Gold":
                    oBrush = System.Windows.Media.Brushes.Gold;
                    break;
                case "Goldenrod":
                    oBrush = System.Windows.Media.Brushes.Goldenrod;
                    break;
                case "Gray":
                    oBrush = System.Windows.Media.Brushes.Gray;
                    break;
                case "Green":
                    oBrush = System.Windows.Media.Brushes.Green;
                    break;
                case "GreenYellow":
                    oBrush = System.Windows.Media.Brushes.GreenYellow;
                    break;
                case "Honeydew":
                    oBrush = System.Windows.Media.Brushes.Honeydew;
                    break;
                case "HotPink":
                    oBrush = System.Windows.Media.Brushes.HotPink;
                    break;
                case "IndianRed":
                    oBrush = System.Windows.Media.Brushes.IndianRed;
                    break;
                case "Indigo":
                    oBrush = System.Windows.Media.Brushes.Indigo;
                    break;
                case "Ivory":
                    oBrush = System.Windows.Media.Brushes.Ivory;
                    break;
                case "Khaki":
                    oBrush = System.Windows.Media.Brushes.Khaki;
                    break;
                case "Lavender":
                    oBrush = System.Windows.Media.Brushes.Lavender;
                    break;
                case "LavenderBlush":
                    oBrush = System.Windows.Media.Brushes.LavenderBlush;
                    break;
                case "LawnGreen":
                    oBrush = System.Windows.Media.Brushes.LawnGreen;
                    break;
                case "LemonChiffon":
                    oBrush = System.Windows.Media.Brushes.LemonChiffon;
                    break;
                case "LightBlue":
                    oBrush = System.Windows.Media.Brushes.LightBlue;
                    break;
                case "LightCoral":
                    oBrush = System.Windows.Media.Brushes.LightCoral;
                    break;
                case "LightCyan":
                    oBrush = System.Windows.Media.Brushes.LightCyan;
                    break;
                case "LightGoldenrodYellow":
                    oBrush = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case "LightGray":
                    oBrush = System.Windows.Media.Brushes.LightGray;
                    break;
                case "LightGreen":
                    oBrush = System.Windows.Media.Brushes.LightGreen;
                    break;
                case "LightPink":
                    oBrush = System.Windows.Media.Brushes.LightPink;
                    break;
                case "LightSalmon":
                    oBrush = System.Windows.Media.Brushes.LightSalmon;
                    break;
                case "LightSeaGreen":
                    oBrush = System.Windows.Media.Brushes.LightSeaGreen;
                    break;
                case "LightSkyBlue":
                    oBrush = System.Windows.Media.Brushes.LightSkyBlue;
                    break;
                case "LightSlateGray":
                    oBrush = System.Windows.Media.Brushes.LightSlateGray;
                    break;
                case "LightSteelBlue":
                    oBrush = System.Windows.Media.Brushes.LightSteelBlue;
                    break;
                case "LightYellow":
                    oBrush = System.Windows.Media.Brushes.LightYellow;
                    break;
                case "Lime":
                    oBrush = System.Windows.Media.Brushes.Lime;
                    break;
                case "LimeGreen":
                    oBrush = System.Windows.Media.Brushes.LimeGreen;
                    break;
                case "Linen":
                    oBrush = System.Windows.Media.Brushes.Linen;
                    break;
                case "Magenta":
                    oBrush = System.Windows.Media.Brushes.Magenta;
                    break;
                case "Maroon":
                    oBrush = System.Windows.Media.Brushes.Maroon;
                    break;
                case "MediumAquamarine":
                    oBrush = System.Windows.Media.Brushes.MediumAquamarine;
                    break;
                case "MediumBlue":
                    oBrush = System.Windows.Media.Brushes.MediumBlue;
                    break;
                case "MediumOrchid":
                    oBrush = System.Windows.Media.Brushes.MediumOrchid;
                    break;
                case "MediumPurple":
                    oBrush = System.Windows.Media.Brushes.MediumPurple;
                    break;
                case "MediumSeaGreen":
                    oBrush = System.Windows.Media.Brushes.MediumSeaGreen;
                    break;
                case "MediumSlateBlue":
                    oBrush = System.Windows.Media.Brushes.MediumSlateBlue;
                    break;
                case "MediumSpringGreen":
                    oBrush = System.Windows.Media.Brushes.MediumSpringGreen;
                    break;
                case "MediumTurquoise":
                    oBrush = System.Windows.Media.Brushes.MediumTurquoise;
                    break;
                case "MediumVioletRed":
                    oBrush = System.Windows.Media.Brushes.MediumVioletRed;
                    break;
                case "MidnightBlue":
                    oBrush = System.Windows.Media.Brushes.MidnightBlue;
                    break;
                case "MintCream":
                    oBrush = System.Windows.Media.Brushes.MintCream;
                    break;
                case "MistyRose":
                    oBrush = System.Windows.Media.Brushes.MistyRose;
                    break;
                case "Moccasin":
                    oBrush = System.Windows.Media.Brushes.Moccasin;
                    break;
                case "NavajoWhite":
                    oBrush = System.Windows.Media.Brushes.NavajoWhite;
                    break;
                case "Navy":
                    oBrush = System.Windows.Media.Brushes.Navy;
                    break;
                case "OldLace":
                    oBrush = System.Windows.Media.Brushes.OldLace;
                    break;
                case "Olive":
                    oBrush = System.Windows.Media.Brushes.Olive;
                    break;
                case "OliveDrab":
                    oBrush = System.Windows.Media.Brushes.OliveDrab;
                    break;
                case "Orange":
                    oBrush = System.Windows.Media.Brushes.Orange;
                    break;
                case "OrangeRed":
                    oBrush = System.Windows.Media.Brushes.OrangeRed;
                    break;
                case "Orchid":
                    oBrush = System.Windows.Media.Brushes.Orchid;
                    break;
                case "PaleGoldenrod":
                    oBrush = System.Windows.Media.Brushes.PaleGoldenrod;
                    break;
                case "PaleGreen":
                    oBrush = System.Windows.Media.Brushes.PaleGreen;
                    break;
                case "PaleTurquoise":
                    oBrush = System.Windows.Media.Brushes.PaleTurquoise;
                    break;
                case "PaleVioletRed":
                    oBrush = System.Windows.Media.Brushes.PaleVioletRed;
                    break;
                case "PapayaWhip":
                    oBrush = System.Windows.Media.Brushes.PapayaWhip;
                    break;
                case "PeachPuff":
                    oBrush = System.Windows.Media.Brushes.PeachPuff;
                    break;
                case "Peru":
                    oBrush = System.Windows.Media.Brushes.Peru;
                    break;
                case "Pink":
                    oBrush = System.Windows.Media.Brushes.Pink;
                    break;
                case "Plum":
                    oBrush = System.Windows.Media.Brushes.Plum;
                    break;
                case "PowderBlue":
                    oBrush = System.Windows.Media.Brushes.PowderBlue;
                    break;
                case "Purple":
                    oBrush = System.Windows.Media.Brushes.Purple;
                    break;
                case "Red":
                    oBrush = System.Windows.Media.Brushes.Red;
                    break;
                case "RosyBrown":
                    oBrush = System.Windows.Media.Brushes.RosyBrown;
                    break;
                case "RoyalBlue":
                    oBrush = System.Windows.Media.Brushes.RoyalBlue;
                    break;
                case "SaddleBrown":
                    oBrush = System.Windows.Media.Brushes.SaddleBrown;
                    break;
                case "Salmon":
                    oBrush = System.Windows.Media.Brushes.Salmon;
                    break;
                case "SandyBrown":
                    oBrush = System.Windows.Media.Brushes.SandyBrown;
                    break;
                case "SeaGreen":
                    oBrush = System.Windows.Media.Brushes.SeaGreen;
                    break;
                case "SeaShell":
                    oBrush = System.Windows.Media.Brushes.SeaShell;
                    break;
                case "Sienna":
                    oBrush = System.Windows.Media.Brushes.Sienna;
                    break;
                case "Silver":
                    oBrush = System.Windows.Media.Brushes.Silver;
                    break;
                case "SkyBlue":
                    oBrush = System.Windows.Media.Brushes.SkyBlue;
                    break;
                case "SlateBlue":
                    oBrush = System.Windows.Media.Brushes.SlateBlue;
                    break;
                case "SlateGray":
                    oBrush = System.Windows.Media.Brushes.SlateGray;
                    break;
                case "Snow":
                    oBrush = System.Windows.Media.Brushes.Snow;
                    break;
                case "SpringGreen":
                    oBrush = System.Windows.Media.Brushes.SpringGreen;
                    break;
                case "SteelBlue":
                    oBrush = System.Windows.Media.Brushes.SteelBlue;
                    break;
                case "Tan":
                    oBrush = System.Windows.Media.Brushes.Tan;
                    break;
                case "Teal":
                    oBrush = System.Windows.Media.Brushes.Teal;
                    break;
                case "Thistle":
                    oBrush = System.Windows.Media.Brushes.Thistle;
                    break;
                case "Tomato":
                    oBrush = System.Windows.Media.Brushes.Tomato;
                    break;
                case "Transparent":
                    oBrush = System.Windows.Media.Brushes.Transparent;
                    break;
                case "Turquoise":
                    oBrush = System.Windows.Media.Brushes.Turquoise;
                    break;
                case "Violet":
                    oBrush = System.Windows.Media.Brushes.Violet;
                    break;
                case "Wheat":
                    oBrush = System.Windows.Media.Brushes.Wheat;
                    break;
                case "White":
                    oBrush = System.Windows.Media.Brushes.White;
                    break;
                case "WhiteSmoke":
                    oBrush = System.Windows.Media.Brushes.WhiteSmoke;
                    break;
                case "Yellow":
                    oBrush = System.Windows.Media.Brushes.Yellow;
                    break;
                case "YellowGreen":
                    oBrush = System.Windows.Media.Brushes.YellowGreen;
                    break;
                default:
                    oBrush = System.Windows.Media.Brushes.Black;
                    break;
            }
            return oBrush;
        }

        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Start()
        {
            RestV25PG.App app = new RestV25PG.App();
            app.@InitializeComponent();
            app.@Run();
        }
    }
}
