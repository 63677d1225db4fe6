/*
 * Forwards the series combo box's choice to the view model's series command.
 */
using System.Windows.Controls;
using WPF20201123.ViewModels;

namespace WPF20201123.Views
{
    /// <summary>
    /// GuideSelectionFrm.xaml 的交互逻辑
    /// </summary>
    public partial class GuideSelectionFrm : UserControl
    {
        public GuideSelectionFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts DataContext without a check, so it must already be a GuideSelectionViewModel when
        /// the first selection change fires.
        /// </summary>
        private void cb_Series_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((GuideSelectionViewModel)DataContext).SeriesSelectCommand.Execute(cb_Series.SelectedItem);
        }
    }
}
