using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace WPF20201123.Views
{
    /// <summary>
    /// DevelopToolFrm.xaml 的交互逻辑
    /// </summary>
    public partial class DevelopToolFrm : UserControl
    {
        public DevelopToolFrm()
        {
            InitializeComponent();
        }

        private void Tool_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the entry's Path with the shell; a failure is swallowed, as in UpdateBox.
                Process.Start(new ProcessStartInfo(((Button)sender).Tag.ToString()));
            }
            catch
            {
            }
        }
    }
}
