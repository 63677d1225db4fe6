using System.Windows;
using System.Windows.Controls;
using WPF20201123.Models;
using WPF20201123.ViewModels;

namespace WPF20201123.Views
{
    /// <summary>
    /// BaseExamplesFrm.xaml 的交互逻辑: the lists run the view model's commands on a choice.
    /// </summary>
    public partial class BaseExamplesFrm : UserControl
    {
        public BaseExamplesFrm()
        {
            InitializeComponent();
        }

        private BaseExampleViewModel ViewModel
        {
            get { return (BaseExampleViewModel)DataContext; }
        }

        private void tb_Search_Changed(object sender, RoutedEventArgs e)
        {
            ViewModel.TextChangedCommand.Execute(null);
        }

        private void lb_Series_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectModelCommand.Execute(lb_Series.SelectedIndex);
        }

        private void lb_Chips_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectChipCommand.Execute(lb_Chips.SelectedIndex);
        }

        private void lb_Funcs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A chip's first function is already loaded by SelectChipCommand when the list marks it.
            if (lb_Funcs.SelectedItem is BaseFuncModel func && func.Name != ViewModel.CurrentFunction)
                ViewModel.CategoryCommand.Execute(func.Name);
        }

        private void btn_Back_Click(object sender, RoutedEventArgs e)
        {
            // So that choosing the same series again opens it.
            lb_Series.SelectedIndex = -1;
        }
    }
}
