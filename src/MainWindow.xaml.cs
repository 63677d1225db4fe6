using System;
using System.Windows;
using WPF20201123.ViewModels;

namespace WPF20201123
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void cb_Lang_DropDownClosed(object sender, EventArgs e)
        {
            // Run on a user's choice only, so that setting SetLang at start-up restarts nothing.
            ((MainViewModel)DataContext).LangSelectCommand.Execute(null);
        }
    }
}
