/*
 * Stores the DataTable passed to the constructor and binds its DefaultView as the item source when
 * the window loads. DateTime columns are formatted as day/month/year, and all other columns keep
 * their generated format.
 */
using System.Data;
using System.Windows;

namespace RestV25PG
{
    public partial class WShowData : Window
    {
        protected System.Data.DataTable xDt;

        #region InitializeComponent
        public WShowData()
        {
            InitializeComponent();
            xDt = null;
        }
        public WShowData(DataTable oDt)
        {
            InitializeComponent();
            xDt = oDt;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A null table, as left by the parameterless constructor, leaves the window empty.
            if (xDt == null) { return; }
            B1.ItemsSource = xDt.DefaultView;
        }


        private void B1_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            System.Windows.Controls.DataGridTextColumn textColumn = new System.Windows.Controls.DataGridTextColumn();

            if (e.PropertyType == typeof(System.DateTime))
            {
                textColumn = e.Column as System.Windows.Controls.DataGridTextColumn;
                if (textColumn != null)
                {
                    // '/' in this custom format becomes the current culture's date separator.
                    textColumn.Binding.StringFormat = "{0:dd/MM/yyyy}";
                }
            }
        }

        #endregion
    }
}
