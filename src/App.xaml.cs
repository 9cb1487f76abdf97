/*
 * Entry point that runs Functions.Start on a single-threaded apartment thread, which WPF requires.
 */
using System.Windows;

namespace RestV25PG
{
    public partial class App : Application
    {
        [System.STAThread]
        public static void Main()
        {
            Functions.Start();
        }
    }
}
