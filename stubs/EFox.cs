// Stand-in for the eFox fiscal printer device and its driver library (EFoxSW / Elcom.FiscalPrinterComm),
// written for this project so the program's code runs without the device. It behaves as a connected,
// ready printer. One simulated device per process: its state lives in static fields of EFoxDevice.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Elcom.FiscalPrinterComm
{
    public enum EFoxDate { CashRegisterDate }

    /// <summary>FinishReceipt ends an open receipt (state FISCAL_RECEIPT_ENDING) and registers it.</summary>
    public enum SimpleCommand { Cancel, RegisterCashReceipt, FinishReceipt }

    public enum EFoxData { CONST_DAYS_COUNT, CONST_DAY_SALE_POG, CONST_TOTAL_SALE_POG, CONST_TOTAL_DEPOSIT, CONST_TOTAL_WITHDRAWAL, CONST_PAYMENTS_SALE }

    public enum EFoxProperty { CONST_ID_UDP_PING_INTERVAL }

    public class EFoxRegisteredReceiptInfo
    {
        public int MonthlyNumber { get; set; }
        public string Uid { get; set; }
        public string Okp { get; set; }
        public string Pkp { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public string RegistrationStatus { get; set; }
    }

    /// <summary>The simulated device (one per process).</summary>
    internal static class EFoxDevice
    {
        internal static readonly object Lock = new object();
        internal static string State = "READY";
        internal static EFoxRegisteredReceiptInfo LastReceipt;
        internal static int MonthlyNumber, DayCount, Month, Year;
        internal static DateTime Day = DateTime.Today;
        internal static decimal DaySale, TotalSale;
        internal static readonly Dictionary<int, decimal> Payments = new Dictionary<int, decimal>();

        /// <summary>Registers a receipt; caller holds Lock. Payment line: H=1 (cash), S=2 (vouchers), K=3 (card).</summary>
        internal static EFoxRegisteredReceiptInfo Register(string content, decimal sum, string spu)
        {
            DateTime now = DateTime.Now;
            if (now.Month != Month || now.Year != Year) { MonthlyNumber = 0; Month = now.Month; Year = now.Year; }
            if (now.Date != Day) { Day = now.Date; DayCount = 0; DaySale = 0; Payments.Clear(); }
            MonthlyNumber++; DayCount++; DaySale += sum; TotalSale += sum;
            int line = spu == "K" ? 3 : spu == "S" ? 2 : 1;
            Payments[line] = (Payments.TryGetValue(line, out decimal p) ? p : 0) + sum;
            var r = new EFoxRegisteredReceiptInfo
            {
                MonthlyNumber = MonthlyNumber,
                Uid = "O-" + Guid.NewGuid().ToString("N").ToUpperInvariant(),
                CreatedDateTime = now,
                RegistrationStatus = "REGISTERED"
            };
            string full = r.Uid + "|" + now.ToString("o") + "|" + r.MonthlyNumber + "|" + content;
            string okp;
            using (var sha1 = SHA1.Create()) okp = BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(full))).Replace("-", "");
            r.Okp = string.Join("-", okp.Substring(0, 8), okp.Substring(8, 8), okp.Substring(16, 8), okp.Substring(24, 8), okp.Substring(32, 8));
            using (var sha512 = SHA512.Create()) r.Pkp = Convert.ToBase64String(sha512.ComputeHash(Encoding.UTF8.GetBytes(okp + "|" + full)));
            LastReceipt = r;
            return r;
        }
    }

    /// <summary>The driver object that EFoxMain.oFP is. Methods return 0 = OK, non-zero = error (not connected).</summary>
    public class EFoxFiscalPrinter
    {
        internal bool Connected;

        public int GetDate(EFoxDate which, ref DateTime? value)
        {
            if (!Connected) return 1;
            value = DateTime.Now;
            return 0;
        }

        public int OpenDrawer(int drawer) { return Connected ? 0 : 1; }

        public int GetLastRegisteredReceiptInfo(out EFoxRegisteredReceiptInfo info)
        {
            lock (EFoxDevice.Lock) info = Connected ? EFoxDevice.LastReceipt : null;
            return info == null ? 1 : 0;
        }

        /// <summary>Answers from the device's own running totals; amounts as invariant "0.00".</summary>
        public int GetData(EFoxData what, int index, ref string value)
        {
            if (!Connected) return 1;
            lock (EFoxDevice.Lock)
            {
                bool today = EFoxDevice.Day == DateTime.Today;
                decimal d = 0;
                switch (what)
                {
                    case EFoxData.CONST_DAYS_COUNT: value = (today ? EFoxDevice.DayCount : 0).ToString(CultureInfo.InvariantCulture); return 0;
                    case EFoxData.CONST_DAY_SALE_POG: d = today ? EFoxDevice.DaySale : 0; break;
                    case EFoxData.CONST_TOTAL_SALE_POG: d = EFoxDevice.TotalSale; break;
                    case EFoxData.CONST_PAYMENTS_SALE: if (today) EFoxDevice.Payments.TryGetValue(index, out d); break;
                    default: d = 0; break; // deposits/withdrawals: the stand-in has no commands for them
                }
                value = d.ToString("F2", CultureInfo.InvariantCulture);
            }
            return 0;
        }

        /// <summary>The caller shows this as the count of unsent receipts: the stand-in has none.</summary>
        public int GetProperty(EFoxProperty what, ref string value)
        {
            if (!Connected) return 1;
            value = "0";
            return 0;
        }
    }
}

namespace EFoxSW
{
    using Elcom.FiscalPrinterComm;

    public class EFoxVatRates
    {
        public string ID { get; set; }
        public string NAME { get; set; }
        public string VATRATE { get; set; }
        public EFoxVatRates() { ID = ""; NAME = ""; VATRATE = ""; }
        public EFoxVatRates(string id, string name, string rate) { ID = id; NAME = name; VATRATE = rate; }
    }

    public class EFoxMain
    {
        private const string Serial = "EFOX-SIM-0001";
        public EFoxFiscalPrinter oFP = new EFoxFiscalPrinter();
        public bool lEFoxConnect;
        /// <summary>Result of this object's last PrintReceipt; null/""/0 when none or when it failed.</summary>
        public EFoxRegisteredReceiptInfo LastRecInfo;
        public string TCID = "";
        public decimal LastSum;

        public string FPState { get { lock (EFoxDevice.Lock) return lEFoxConnect ? EFoxDevice.State : "DISCONNECTED"; } }

        public void ConnectFP() { lEFoxConnect = true; oFP.Connected = true; }

        public void EFoxDisconnect() { lEFoxConnect = false; oFP.Connected = false; }

        /// <summary>1 = READY (may print), 2 = FISCAL_RECEIPT_ENDING, 0 = not connected.</summary>
        public int GetFPStateNum()
        {
            string s = FPState;
            return s == "READY" ? 1 : s == "FISCAL_RECEIPT_ENDING" ? 2 : 0;
        }

        public bool PrintReceipt(DataTable rows, string spu, string kind) { return PrintReceipt(rows, spu, kind, null); }

        /// <summary>
        /// kind "SALE" or "REFUND" (REFUND needs origUid). LastSum = sum of MNOZ*PREDAJ rounded to cents;
        /// for REFUND it is -|sum|, because Ucty passes the original receipt's rows with positive quantities.
        /// </summary>
        public bool PrintReceipt(DataTable rows, string spu, string kind, string origUid)
        {
            LastRecInfo = null; TCID = ""; LastSum = 0;
            bool refund = kind == "REFUND";
            if (rows == null || rows.Rows.Count == 0 || (!refund && kind != "SALE")) return false;
            if (refund && string.IsNullOrWhiteSpace(origUid)) return false;
            var content = new StringBuilder(kind + "|" + spu + "|" + origUid);
            decimal sum = 0;
            try
            {
                foreach (DataRow r in rows.Rows)
                {
                    decimal q = Convert.ToDecimal(r["MNOZ"]), price = Convert.ToDecimal(r["PREDAJ"]);
                    sum += q * price;
                    content.Append("|" + r["NAZOV"] + ";" + q.ToString(CultureInfo.InvariantCulture) + ";" + price.ToString(CultureInfo.InvariantCulture)
                        + ";" + (rows.Columns.Contains("DAKO") ? r["DAKO"] : "") + ";" + (rows.Columns.Contains("MJ") ? r["MJ"] : ""));
                }
            }
            catch (Exception) { return false; } // missing column or a value that is not a number
            sum = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
            if (refund) sum = -Math.Abs(sum);
            lock (EFoxDevice.Lock)
            {
                if (!lEFoxConnect || EFoxDevice.State != "READY") return false;
                LastRecInfo = EFoxDevice.Register(content.ToString(), sum, spu);
                TCID = LastRecInfo.CreatedDateTime.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + LastRecInfo.MonthlyNumber.ToString("D4");
            }
            LastSum = sum;
            return true;
        }

        /// <summary>RegisterCashReceipt opens a receipt (READY -> FISCAL_RECEIPT_ENDING); FinishReceipt
        /// registers it (an empty receipt, sum 0) and returns to READY; Cancel drops it. 0 = OK.</summary>
        public int SendSC(SimpleCommand cmd)
        {
            lock (EFoxDevice.Lock)
            {
                if (!lEFoxConnect) return 1;
                string s = EFoxDevice.State;
                if (cmd == SimpleCommand.Cancel) { EFoxDevice.State = "READY"; return 0; }
                if (cmd == SimpleCommand.RegisterCashReceipt && s == "READY") { EFoxDevice.State = "FISCAL_RECEIPT_ENDING"; return 0; }
                if (cmd == SimpleCommand.FinishReceipt && s == "FISCAL_RECEIPT_ENDING")
                {
                    EFoxDevice.Register("FINISH", 0, "H");
                    EFoxDevice.State = "READY";
                    return 0;
                }
                return 2; // command not valid in the current state
            }
        }

        /// <summary>IDs A, B, C, D in list order, matching how Functions.PDBUcetVR re-letters the ini list.</summary>
        public List<EFoxVatRates> EFoxGetVatRate()
        {
            return new List<EFoxVatRates>
            {
                new EFoxVatRates("A", "DPH 23%", "23.00"), new EFoxVatRates("B", "DPH 5%", "5.00"),
                new EFoxVatRates("C", "DPH 0%", "0.00"), new EFoxVatRates("D", "DPH 19%", "19.00")
            };
        }

        public string EFoxGetSerial() { return Serial; }
        public string EFoxGetState() { return FPState; }
        public string EFoxGetIP() { return "127.0.0.1"; }
        public string EFoxGetSSID() { return "EFOX-SIM"; }
        public string EFoxGetSignal() { return "100%"; }
    }
}
