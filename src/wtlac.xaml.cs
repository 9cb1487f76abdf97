/*
 * Shows a text in a window and prints it on request: the constructor keeps the text, loading puts
 * it into the RE control, and the print button either opens a WVybTl dialog when no printer name
 * is configured or writes the text to a file and sends it raw to that printer.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace RestV25PG
{
    public partial class WTlac : Window
    {
        public string TlFile;               
        protected string cText;

        public WTlac(string xText)                         
        {
            InitializeComponent();

            TlFile= " ";
            cText= xText;
        }
                     
      
        
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {   
            RE.Text= cText;
            Functions.DoEvents();
        }

        private void PBTL_Click(object sender, RoutedEventArgs e)
        {
            string PrinterName= Functions.oIni.GetString("MAIN", "PRNNAME", "");   //Win Printer Name  
            // A missing key also yields the empty default, so the dialog opens and nothing is
            // printed on this click.
            if(PrinterName == string.Empty)
            {
                WVybTl wvybtl= new WVybTl();    
                wvybtl.ShowDialog();            
            }
            else
            {   
                // The path is plain concatenation, so gWD must end with a separator; the file is
                // overwritten on every click.
                System.IO.File.WriteAllText(Functions.gWD + "TMPTL.TXT", Functions.UniTo852(cText), Encoding.Unicode);                                                     
                RawPrinterHelper.SendFileToPrinter(PrinterName, Functions.gWD + "TMPTL.TXT");                                       
            }           
        }
        
   }
}
