using System.Windows.Controls;

namespace WPF20201123.Views
{
    /// <summary>
    /// ToolAssitantsFrm.xaml 的交互逻辑: the five calculators and assistants in tabs.
    /// </summary>
    public partial class ToolAssitantsFrm : UserControl
    {
        public ToolAssitantsFrm()
        {
            InitializeComponent();
        }
    }
}
