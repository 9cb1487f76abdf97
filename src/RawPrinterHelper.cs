using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Sends raw bytes (ESC/POS receipts, files) to a Windows printer through winspool. Strings carry
/// byte values as chars, so each char is sent as one byte.
/// </summary>
public class RawPrinterHelper
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private class DOCINFO
    {
        public string pDocName = "RestV25PG";
        public string pOutputFile = null;
        public string pDataType = "RAW";
    }

    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool OpenPrinter(string szPrinter, out IntPtr hPrinter, IntPtr pd);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool ClosePrinter(IntPtr hPrinter);

    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFO di);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool EndDocPrinter(IntPtr hPrinter);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool StartPagePrinter(IntPtr hPrinter);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool EndPagePrinter(IntPtr hPrinter);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

    public static bool SendBytesToPrinter(string szPrinterName, byte[] aBytes)
    {
        bool lOK = false;
        if (OpenPrinter(szPrinterName.Normalize(), out IntPtr hPrinter, IntPtr.Zero))
        {
            if (StartDocPrinter(hPrinter, 1, new DOCINFO()))
            {
                if (StartPagePrinter(hPrinter))
                {
                    lOK = WritePrinter(hPrinter, aBytes, aBytes.Length, out int nWritten) && nWritten == aBytes.Length;
                    EndPagePrinter(hPrinter);
                }
                EndDocPrinter(hPrinter);
            }
            ClosePrinter(hPrinter);
        }
        return lOK;
    }

    public static bool SendFileToPrinter(string szPrinterName, string szFileName)
    {
        byte[] aBytes = File.ReadAllBytes(szFileName);
        // The program writes its print files as UTF-16 text whose chars carry the printer's bytes
        // (UniTo852 output): such a file is sent as one byte a char, others as they are.
        if (aBytes.Length > 1 && aBytes[0] == 0xFF && aBytes[1] == 0xFE)
        {
            return SendStringToPrinter(szPrinterName, System.Text.Encoding.Unicode.GetString(aBytes, 2, aBytes.Length - 2));
        }
        return SendBytesToPrinter(szPrinterName, aBytes);
    }

    public static bool SendStringToPrinter(string szPrinterName, string szString)
    {
        byte[] aBytes = new byte[szString.Length];
        for (int n = 0; n < szString.Length; n++)
        {
            aBytes[n] = (byte)szString[n];
        }
        return SendBytesToPrinter(szPrinterName, aBytes);
    }
}
