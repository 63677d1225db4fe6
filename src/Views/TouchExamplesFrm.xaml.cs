/*
 * Forwards each choice in the touch examples view to the matching command of the
 * TouchExampleViewModel in DataContext, passing the selected index. The back button clears the
 * item grid's selection.
 */
using System.Windows;
using System.Windows.Controls;
using WPF20201123.ViewModels;

namespace WPF20201123.Views
{
    /// <summary>
    /// TouchExamplesFrm.xaml 的交互逻辑: the lists run the view model's commands on a choice.
    /// </summary>
    public partial class TouchExamplesFrm : UserControl
    {
        public TouchExamplesFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts DataContext on every use, so it must hold a TouchExampleViewModel before any
        /// handler runs.
        /// </summary>
        private TouchExampleViewModel ViewModel
        {
            get { return (TouchExampleViewModel)DataContext; }
        }

        private void dg_Items_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectTouchCommand.Execute(dg_Items.SelectedIndex);
        }

        private void lb_Funcs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectFuncCommand.Execute(lb_Funcs.SelectedIndex);
        }

        private void lb_Files_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.CodeSelectCommand.Execute(((ListBox)sender).SelectedIndex);
        }

        /// <summary>
        /// Clearing a selection raises dg_Items_SelectionChanged, which sends index -1 to
        /// SelectTouchCommand.
        /// </summary>
        private void btn_Back_Click(object sender, RoutedEventArgs e)
        {
            // So that choosing the same item again opens it.
            dg_Items.SelectedIndex = -1;
        }
    }
}
