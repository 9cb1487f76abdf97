using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RestV25PG
{
    public partial class RefreshStolov : Window
    {
        protected DispatcherTimer mTimer;

        public RefreshStolov()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            mTimer = new DispatcherTimer();
            mTimer.Tick += MTimer_Tick;
            mTimer.Interval = new TimeSpan(0, 0, 0);
            mTimer.Start();
        }

        private void MTimer_Tick(object sender, EventArgs e)
        {
            SumaST();
            mTimer.Stop();
            mTimer = null;
        }
    }
}
