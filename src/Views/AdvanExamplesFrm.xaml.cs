using System.Windows;
using System.Windows.Controls;
using WPF20201123.ViewModels;

namespace WPF20201123.Views
{
    /// <summary>
    /// AdvanExamplesFrm.xaml 的交互逻辑: the lists run the view model's commands on a choice.
    /// </summary>
    public partial class AdvanExamplesFrm : UserControl
    {
        public AdvanExamplesFrm()
        {
            InitializeComponent();
        }

        private AdvanExampleViewModel ViewModel
        {
            get { return (AdvanExampleViewModel)DataContext; }
        }

        private void lb_Projects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectAdvanCommand.Execute(lb_Projects.SelectedIndex);
        }

        private void lb_Funcs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectFuncCommand.Execute(lb_Funcs.SelectedIndex);
        }

        private void btn_Back_Click(object sender, RoutedEventArgs e)
        {
            // So that choosing the same project again opens it.
            lb_Projects.SelectedIndex = -1;
        }
    }
}
