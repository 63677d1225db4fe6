/*
 * Converts a whole number between bases: the user types it, picks its base in cb_frontScale and a
 * target base in cb_backScale, and the button writes the result to tb_backNum. Combo item order
 * fixes the base by index: 0 binary, 1 octal, 2 decimal, 3 hex. The item labels are the same texts
 * ShowConverter matches, and calculation is refused while the marker tb_Vali is visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPF20201123.ToolAssitants.Scale_Cal
{
    /// <summary>
    /// UC_Scale.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Scale : UserControl
    {
        public UC_Scale()
        {
            InitializeComponent();
            // Both combos get the same four labels in the same order, because btn_Cal_Click maps
            // SelectedIndex to a base and never reads the label.
            if (App.lang == Languages.EnUs)
            {
                cb_frontScale.Items.Add("Binary");
                cb_frontScale.Items.Add("Octonary");
                cb_frontScale.Items.Add("Decimal");
                cb_frontScale.Items.Add("Hexadecimal");
                cb_frontScale.SelectedIndex = 2;
                cb_backScale.Items.Add("Binary");
                cb_backScale.Items.Add("Octonary");
                cb_backScale.Items.Add("Decimal");
                cb_backScale.Items.Add("Hexadecimal");
            }
            else
            {
                cb_frontScale.Items.Add("2进制");
                cb_frontScale.Items.Add("8进制");
                cb_frontScale.Items.Add("10进制");
                cb_frontScale.Items.Add("16进制");
                cb_frontScale.SelectedIndex = 2;
                cb_backScale.Items.Add("2进制");
                cb_backScale.Items.Add("8进制");
                cb_backScale.Items.Add("10进制");
                cb_backScale.Items.Add("16进制");
            }
            // This is set for both languages, and with the front combo also at index 2 both start
            // on decimal.
            cb_backScale.SelectedIndex = 2;
        }

        private void btn_Cal_Click(object sender, RoutedEventArgs e)
        {
            // The method skips on a visible marker or empty input. The parse calls below therefore
            // only see text already judged to be a non-negative Int32 in the chosen base.
            if (tb_Vali.Visibility == Visibility.Visible || string.IsNullOrEmpty(tb_frontNum.Text))
            {
                return;
            }
            int CalNum;
            if (cb_frontScale.SelectedIndex == 0)
            {
                CalNum = Convert.ToInt32(tb_frontNum.Text, 2);
            }
            else if (cb_frontScale.SelectedIndex == 1)
            {
                CalNum = Convert.ToInt32(tb_frontNum.Text, 8);
            }
            else if (cb_frontScale.SelectedIndex == 2)
            {
                // Parsed as ShowConverter validates it, so surrounding spaces and a '+' pass.
                CalNum = int.Parse(tb_frontNum.Text);
            }
            else
            {
                CalNum = Convert.ToInt32(tb_frontNum.Text, 16);
            }
            // Convert.ToString with a base writes lowercase digits with no padding. For example,
            // 255 typed in decimal gives "ff" in hex and "11111111" in binary. An index outside 0
            // to 3 leaves tb_backNum unchanged.
            if (cb_backScale.SelectedIndex == 0)
            {
                tb_backNum.Text = Convert.ToString(CalNum, 2);
            }
            else if (cb_backScale.SelectedIndex == 1)
            {
                tb_backNum.Text = Convert.ToString(CalNum, 8);
            }
            else if (cb_backScale.SelectedIndex == 2)
            {
                tb_backNum.Text = Convert.ToString(CalNum, 10);
            }
            else if (cb_backScale.SelectedIndex == 3)
            {
                tb_backNum.Text = Convert.ToString(CalNum, 16);
            }
        }

        private void cb_backScale_DropDownClosed(object sender, EventArgs e)
        {
            // Clearing the result when the target base changes keeps an old result from being read
            // as a value in the new base.
            tb_backNum.Text = "";
        }

        private void cb_frontScale_DropDownClosed(object sender, EventArgs e)
        {
        }
    }
}
