/*
 * Prints to a named raw printer: first the info file as is, then a bitmap turned into an ESC/POS
 * raster string. GetBitmapData scales the picture to 570 dots wide and thresholds it into a
 * row-major bit array. GetQR cuts that array into 24-dot stripes, each sent as an ESC * command.
 * The cut sequence Prt is sent only after a non-empty image.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections;
using RestV25PG;


public class Send2Pos
{
  protected string QRName;
  protected string InfoName;
  protected string PrnName;

  public Send2Pos(string QRBitMap, string InfoText, string xPrnName)
  {
    QRName   = QRBitMap;
    InfoName = InfoText;
    PrnName  = xPrnName; 
  }

  public void Print2Pos()
  {

    string Memo;
    // Built from Functions.gcNr around the ESC i command and sent after the image.
    string Prt       = Functions.gcNr + Functions.gcNr + "\x001Bi" + Functions.gcNr + Functions.gcNr;
    Memo             = GetQR(QRName);  // returns null if the picture is missing

    if (File.Exists(InfoName))
    {
      RawPrinterHelper.SendFileToPrinter(PrnName, InfoName);
    }
    else
    {
      MessageBox.Show("File not found "+InfoName);
    }

    // A missing picture makes GetQR return null, so neither the image nor the trailing sequence is
    // sent. The info file is still printed.
    if (!string.IsNullOrEmpty(Memo))
    {
      RawPrinterHelper.SendStringToPrinter(PrnName, Memo);
      RawPrinterHelper.SendStringToPrinter(PrnName, Prt);
    }
  }

  public string  GetQR(string FileName)
  {
    string Memo = "";
    if (!File.Exists(FileName))
    {
      MessageBox.Show("File not found "+FileName);
      return null; //No Picture !!!
    }

    else
    {
      BitmapData dt             = GetBitmapData(FileName);
      BitArray dots             = dt.dots;
      byte[]   width            = BitConverter.GetBytes(dt.width);
      int      offset           = 0;
      MemoryStream stream       = new MemoryStream();
      BinaryWriter  bw          = new BinaryWriter(stream); 
      // ESC @ resets the printer. ESC 3 24 sets the line spacing to 24 dots, so the 24-dot stripes
      // touch without gaps.
      bw.Write((char)0x1B);
      bw.Write('@');
      bw.Write((char)0x1B);
      bw.Write('3');
      bw.Write((byte)24);
      while (offset < dt.Height) 
      {
         bw.Write((char)0x1B);
         bw.Write('*'); 
         // Mode 33 is 24-dot double density: each column takes three bytes.
         bw.Write((byte)33); 
         // Little-endian width split into nL and nH. For example, 570 = 0x023A gives 0x3A, then
         // 0x02.
         bw.Write(width[0]); 
         bw.Write(width[1]);
         for (int x = 0; x < dt.width; ++x) 
         {
           for (int k = 0; k < 3; ++k)
           {
             byte slice = 0;
             for (int b = 0; b < 8; ++b) 
             {
                // Row of bit b in byte k of the current stripe. For example, offset 24, k 1 and b
                // 2 give y = (3+1)*8+2 = 34.
                int y = ((offset / 8 + k) * 8 + b);
                int i = (y * dt.width) + x;
                bool v = false;
                // Bits below the last image row, in the final partial stripe, stay white.
                if (i < dots.Length) 
                {
                  v = dots[i];
                }
                // The top dot of each byte goes into the most significant bit.
                slice |= (byte)((v ? 1 : 0) << (7 - b));
             }
             bw.Write(slice);
           }
         }
         offset += 24;
         bw.Write((char)0x0A);
      }
      // ESC 3 30 sets the line spacing to 30 dots after the image.
      bw.Write((char)0x1B);
      bw.Write('3');
      bw.Write((byte)30);
      bw.Flush();
      byte[] bytes = stream.ToArray(); 
      Memo = Memo + System.Text.Encoding.Default.GetString(bytes);
      return (Memo);
    }
  }

  private BitmapData GetBitmapData(string bmpFileName)
  {
    BitmapData    result;
    using (System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)System.Drawing.Bitmap.FromFile(bmpFileName))
    {
        int threshold = 127;
        int index = 0;
        double multiplier = 570;
        // Scales any width to 570 dots. For example, a 285x285 bitmap gives scale 2 and 570x570
        // dots, each source pixel sampled for a 2x2 block.
        double scale = (multiplier / bitmap.Width);
        int xheight = (int)(bitmap.Height * scale);
        int xwidth = (int)(bitmap.Width * scale);
        int dimensions = xwidth * xheight;
        BitArray dots = new BitArray(dimensions);

        for (int y = 0; y < xheight; y++)
        {
            for (int x = 0; x < xwidth; x++)
            {
                int _x = (int)(x / scale);
                int _y = (int)(y / scale);
                System.Drawing.Color color = bitmap.GetPixel(_x, _y);
                // Weighted grey level from 0 to 255. Anything below 127 counts as a black dot.
                int luminance = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
                // The index runs row by row, matching i = y*width + x in GetQR.
                dots[index] = (luminance < threshold);
                index++;
            }
        }

        result               = new BitmapData();
        result.dots          = dots;
        result.Height        = (int)(bitmap.Height * scale);
        result.width         = (int)(bitmap.Width * scale);
    }
    return result;
  }
}

/// <summary>
/// Result of GetBitmapData: row-major dots (true = black) with their dot height and width.
/// </summary>
public class BitmapData
{
  public BitArray dots {get;set;}
  public int      Height {get;set;}
  public int      width {get;set;}

}
