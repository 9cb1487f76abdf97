using System.Windows;

namespace RestV25PG
{
    public partial class App1 : Application
    {
    }
}
