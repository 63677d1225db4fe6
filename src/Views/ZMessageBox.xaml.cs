/*
 * A window with no behavior of its own beyond loading its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPF20201123.Views
{
    /// <summary>
    /// ZMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class ZMessageBox : Window
    {
        public ZMessageBox()
        {
            InitializeComponent();
        }
    }
}
