/*
 * A WPF user control that splits up to seven integers into a high part (value divided by 256) and
 * a low part (value modulo 256). It shows both parts in the number base picked with three radio
 * buttons: hex, decimal or binary. The cb_number combo box sets how many input rows are active
 * through OrigNumber, and the handlers only touch rows 1 to OrigNumber. The scale field records
 * the base the inputs are currently written in. Each radio handler reads scale to parse the
 * existing text, rewrites it in the new base, then updates scale. btn_Cal_Click reads the radio
 * buttons directly rather than scale.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace WPF20201123.ToolAssitants.Table_Cal
{
    /// <summary>
    /// UC_Table.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Table : UserControl
    {
        #region 全局变量

        /// <summary>
        /// Count of active input rows, from 1 to 7. It starts at 1 to match SelectedIndex 0 ("1")
        /// set in the constructor. Only cb_number_DropDownClosed changes it, and every handler uses
        /// it as the upper bound of the rows it touches.
        /// </summary>
        private int OrigNumber = 1;

        /// <summary>
        /// Base the text in the input boxes is currently written in. It is assigned only at the end
        /// of the three radio Checked handlers, so until one of them runs it holds the enum's
        /// default value. The handlers compare it with the newly chosen base to know which radix to
        /// parse the old text with.
        /// </summary>
        private Scale scale;

        #endregion

        #region 构造函数
        /// <summary>
        /// Builds the control and sets hex as the starting base. It fills cb_number with the row
        /// counts "1" to "7" and selects the first, which matches OrigNumber's initial value of 1.
        /// </summary>
        public UC_Table()
        {
            InitializeComponent();
            //设置默认状态
            rd_Hex.IsChecked = true;
            // These strings are parsed back with Convert.ToInt32 in cb_number_DropDownClosed, so
            // each item must be a plain integer from 1 to 7 for the row logic to hold.
            cb_number.Items.Add("1");
            cb_number.Items.Add("2");
            cb_number.Items.Add("3");
            cb_number.Items.Add("4");
            cb_number.Items.Add("5");
            cb_number.Items.Add("6");
            cb_number.Items.Add("7");
            // Selecting index 0 keeps the combo box showing "1", consistent with OrigNumber = 1,
            // before the user ever opens the drop-down.
            cb_number.SelectedIndex = 0;
        }

        #endregion

        #region 事件
        /// <summary>
        /// Splits each active row's input into a high and a low part in whichever base radio button
        /// is checked. It uses integer division and remainder by 256, so the low part is the
        /// value's lowest eight bits and the high part is everything above. A row is computed only
        /// if its index is within OrigNumber, its _Veri element is collapsed, and its input is not
        /// empty. Other rows keep whatever high/low text they had. If none of the radio buttons is
        /// checked, nothing happens.
        /// </summary>
        private void btn_Cal_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true treats both false and null as
            // not selected.
            if (rd_Dec.IsChecked == true)
            {
                // All three conditions must hold. The row must be active, its companion _Veri
                // element must be collapsed, and the input must hold some text. Only then does the
                // row get new high/low values.
                if (OrigNumber >= 1 && tb_Orig001_Veri.Visibility == Visibility.Collapsed && tb_Orig001.Text != string.Empty)
                { 
                    // Decimal example: input "1000" parses to 1000, and 1000 / 256 = 3, so the
                    // high box shows "3". Values above 65535 give a high part above 255, e.g.
                    // 70000 / 256 = 273.
                    tb_Orig001_high.Text =(Convert.ToInt32(tb_Orig001.Text) / 256).ToString();
                    // Same value modulo 256: 1000 % 256 = 232. In the 70000 example the low box
                    // shows 112, since 273 * 256 + 112 = 70000.
                    tb_Orig001_low.Text = (Convert.ToInt32(tb_Orig001.Text) % 256).ToString();
                }
                // Rows 2 to 7 repeat row 1's logic on their own boxes. Each needs OrigNumber to be
                // at least its row index.
                if (OrigNumber >= 2 && tb_Orig002_Veri.Visibility == Visibility.Collapsed && tb_Orig002.Text != string.Empty)
                {
                    tb_Orig002_high.Text = (Convert.ToInt32(tb_Orig002.Text) / 256).ToString();
                    tb_Orig002_low.Text = (Convert.ToInt32(tb_Orig002.Text) % 256).ToString();
                }
                if (OrigNumber >= 3 && tb_Orig003_Veri.Visibility == Visibility.Collapsed && tb_Orig003.Text != string.Empty)
                {
                    tb_Orig003_high.Text = (Convert.ToInt32(tb_Orig003.Text) / 256).ToString();
                    tb_Orig003_low.Text = (Convert.ToInt32(tb_Orig003.Text) % 256).ToString();
                }
                if (OrigNumber >= 4 && tb_Orig004_Veri.Visibility == Visibility.Collapsed && tb_Orig004.Text != string.Empty)
                {
                    tb_Orig004_high.Text = (Convert.ToInt32(tb_Orig004.Text) / 256).ToString();
                    tb_Orig004_low.Text = (Convert.ToInt32(tb_Orig004.Text) % 256).ToString();
                }
                if (OrigNumber >= 5 && tb_Orig005_Veri.Visibility == Visibility.Collapsed && tb_Orig005.Text != string.Empty)
                {
                    tb_Orig005_high.Text = (Convert.ToInt32(tb_Orig005.Text) / 256).ToString();
                    tb_Orig005_low.Text = (Convert.ToInt32(tb_Orig005.Text) % 256).ToString();
                }
                if (OrigNumber >= 6 && tb_Orig006_Veri.Visibility == Visibility.Collapsed && tb_Orig006.Text != string.Empty)
                {
                    tb_Orig006_high.Text = (Convert.ToInt32(tb_Orig006.Text) / 256).ToString();
                    tb_Orig006_low.Text = (Convert.ToInt32(tb_Orig006.Text) % 256).ToString();
                }
                if (OrigNumber >= 7 && tb_Orig007_Veri.Visibility == Visibility.Collapsed && tb_Orig007.Text != string.Empty)
                {
                    tb_Orig007_high.Text = (Convert.ToInt32(tb_Orig007.Text) / 256).ToString();
                    tb_Orig007_low.Text = (Convert.ToInt32(tb_Orig007.Text) % 256).ToString();
                }
            }
            else if (rd_Hex.IsChecked == true)
            {
                // Hex branch: input is parsed with radix 16 and both parts are written back in
                // radix 16. Convert.ToString gives lowercase digits with no leading zeros.
                if (OrigNumber >= 1 && tb_Orig001_Veri.Visibility == Visibility.Collapsed && tb_Orig001.Text != string.Empty)
                { 
                    // Hex example: "1234" parses to 4660, and 4660 / 256 = 18, written as "12". An
                    // input of "0105" (261) gives a high part of just "1", since no padding is
                    // applied in this base.
                    tb_Orig001_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 16) / 256, 16);
                    // 4660 % 256 = 52, written as "34". For "0105" the low part is 5, shown as "5"
                    // rather than "05".
                    tb_Orig001_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 16) % 256, 16);
                }
                if (OrigNumber >= 2 && tb_Orig002_Veri.Visibility == Visibility.Collapsed && tb_Orig002.Text != string.Empty)
                {
                    tb_Orig002_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 16) / 256, 16);
                    tb_Orig002_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 16) % 256, 16);
                }
                if (OrigNumber >= 3 && tb_Orig003_Veri.Visibility == Visibility.Collapsed && tb_Orig003.Text != string.Empty)
                {
                    tb_Orig003_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 16) / 256, 16);
                    tb_Orig003_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 16) % 256, 16);
                }
                if (OrigNumber >= 4 && tb_Orig004_Veri.Visibility == Visibility.Collapsed && tb_Orig004.Text != string.Empty)
                {
                    tb_Orig004_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 16) / 256, 16);
                    tb_Orig004_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 16) % 256, 16);
                }
                if (OrigNumber >= 5 && tb_Orig005_Veri.Visibility == Visibility.Collapsed && tb_Orig005.Text != string.Empty)
                {
                    tb_Orig005_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 16) / 256, 16);
                    tb_Orig005_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 16) % 256, 16);
                }
                if (OrigNumber >= 6 && tb_Orig006_Veri.Visibility == Visibility.Collapsed && tb_Orig006.Text != string.Empty)
                {
                    tb_Orig006_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 16) / 256, 16);
                    tb_Orig006_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 16) % 256, 16);
                }
                if (OrigNumber >= 7 && tb_Orig007_Veri.Visibility == Visibility.Collapsed && tb_Orig007.Text != string.Empty)
                {
                    tb_Orig007_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 16) / 256, 16);
                    tb_Orig007_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 16) % 256, 16);
                }
            }
            else if (rd_Bin.IsChecked == true)
            {
                // Binary branch: unlike hex and decimal, both results are left-padded with zeros
                // to at least eight digits.
                if (OrigNumber >= 1 && tb_Orig001_Veri.Visibility == Visibility.Collapsed && tb_Orig001.Text != string.Empty)
                {
                    // Binary example: "1000000001" parses to 513, and 513 / 256 = 2, which is "10"
                    // padded to "00000010". PadLeft never truncates, so a high part above 255
                    // keeps all its digits.
                    tb_Orig001_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 2) / 256, 2).PadLeft(8, '0');
                    // 513 % 256 = 1, giving "00000001". A low part from a non-negative input
                    // always fits in eight binary digits because it is below 256.
                    tb_Orig001_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 2) % 256, 2).PadLeft(8, '0');
                }
                if (OrigNumber >= 2 && tb_Orig002_Veri.Visibility == Visibility.Collapsed && tb_Orig002.Text != string.Empty)
                {
                    tb_Orig002_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 2) / 256, 2).PadLeft(8, '0');
                    tb_Orig002_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 2) % 256, 2).PadLeft(8, '0');
                }
                if (OrigNumber >= 3 && tb_Orig003_Veri.Visibility == Visibility.Collapsed && tb_Orig003.Text != string.Empty)
                {
                    tb_Orig003_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 2) / 256, 2).PadLeft(8, '0');
                    tb_Orig003_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 2) % 256, 2).PadLeft(8, '0');
                }
                if (OrigNumber >= 4 && tb_Orig004_Veri.Visibility == Visibility.Collapsed && tb_Orig004.Text != string.Empty)
                {
                    tb_Orig004_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 2) / 256, 2).PadLeft(8, '0');
                    tb_Orig004_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 2) % 256, 2).PadLeft(8, '0');
                }
                if (OrigNumber >= 5 && tb_Orig005_Veri.Visibility == Visibility.Collapsed && tb_Orig005.Text != string.Empty)
                {
                    tb_Orig005_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 2) / 256, 2).PadLeft(8, '0');
                    tb_Orig005_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 2) % 256, 2).PadLeft(8, '0');
                }
                if (OrigNumber >= 6 && tb_Orig006_Veri.Visibility == Visibility.Collapsed && tb_Orig006.Text != string.Empty)
                {
                    tb_Orig006_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 2) / 256, 2).PadLeft(8, '0');
                    tb_Orig006_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 2) % 256, 2).PadLeft(8, '0');
                }
                if (OrigNumber >= 7 && tb_Orig007_Veri.Visibility == Visibility.Collapsed && tb_Orig007.Text != string.Empty)
                {
                    tb_Orig007_high.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 2) / 256, 2).PadLeft(8, '0');
                    tb_Orig007_low.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 2) % 256, 2).PadLeft(8, '0');
                }
            }
        }

        /// <summary>
        /// Runs when the hex radio button becomes checked. It rewrites every active, non-blank
        /// input from the previous base (scale) into hex and empties its high/low boxes. An input
        /// whose _Veri element is visible is emptied instead of converted. After that, the base
        /// label is set for the current language and scale becomes hex. If scale is neither dec nor
        /// bin, no text is converted and only the label and scale change.
        /// </summary>
        private void rd_Hex_Checked(object sender, RoutedEventArgs e)
        {
            if (rd_Hex.IsChecked == true)
            {
                // Coming from decimal, the old text is parsed with radix 10 before being written
                // in radix 16.
                if (this.scale == Scale.dec)
                {
                    // Trim means an input of only spaces counts as empty, so the row is skipped
                    // and its text is left as is.
                    if (OrigNumber >= 1 && tb_Orig001.Text.Trim() != string.Empty)
                    {
                        // With _Veri collapsed the text is converted in place. Otherwise the input
                        // is cleared rather than converted, and its high/low boxes are left
                        // untouched.
                        if (tb_Orig001_Veri.Visibility == Visibility.Collapsed)
                        {
                            // Example: "255" becomes "ff" and "4660" becomes "1234", keeping the
                            // same numeric value in the new base.
                            tb_Orig001.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 10), 16);
                            // High and low are cleared because they were computed in the old base.
                            // They stay empty until btn_Cal_Click runs again.
                            tb_Orig001_high.Text = "";
                            tb_Orig001_low.Text = "";
                        }
                        else { tb_Orig001.Text = ""; }
                    }
                    if (OrigNumber >= 2 && tb_Orig002.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig002_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig002.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 10), 16);
                            tb_Orig002_high.Text = "";
                            tb_Orig002_low.Text = "";
                        }
                        else { tb_Orig002.Text = ""; }
                    }
                    if (OrigNumber >= 3 && tb_Orig003.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig003_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig003.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 10), 16);
                            tb_Orig003_high.Text = "";
                            tb_Orig003_low.Text = "";
                        }
                        else { tb_Orig003.Text = ""; }
                    }
                    if (OrigNumber >= 4 && tb_Orig004.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig004_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig004.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 10), 16);
                            tb_Orig004_high.Text = "";
                            tb_Orig004_low.Text = "";
                        }
                        else { tb_Orig004.Text = ""; }
                    }
                    if (OrigNumber >= 5 && tb_Orig005.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig005_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig005.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 10), 16);
                            tb_Orig005_high.Text = "";
                            tb_Orig005_low.Text = "";
                        }
                        else { tb_Orig005.Text = ""; }
                    }
                    if (OrigNumber >= 6 && tb_Orig006.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig006_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig006.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 10), 16);
                            tb_Orig006_high.Text = "";
                            tb_Orig006_low.Text = "";
                        }
                        else { tb_Orig006.Text = ""; }
                    }
                    if (OrigNumber >= 7 && tb_Orig007.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig007_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig007.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 10), 16);
                            tb_Orig007_high.Text = "";
                            tb_Orig007_low.Text = "";
                        }
                        else { tb_Orig007.Text = ""; }
                    }
                }
                else if (this.scale == Scale.bin)
                {
                    // Coming from binary, the old text is parsed with radix 2. For example, "1010"
                    // becomes "a" and "00000010" becomes "2".
                    if (OrigNumber >= 1 && tb_Orig001.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig001_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig001.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 2), 16);
                            tb_Orig001_high.Text = "";
                            tb_Orig001_low.Text = "";
                        }
                        else { tb_Orig001.Text = ""; }
                    }
                    if (OrigNumber >= 2 && tb_Orig002.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig002_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig002.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 2), 16);
                            tb_Orig002_high.Text = "";
                            tb_Orig002_low.Text = "";
                        }
                        else { tb_Orig002.Text = ""; }
                    }
                    if (OrigNumber >= 3 && tb_Orig003.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig003_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig003.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 2), 16);
                            tb_Orig003_high.Text = "";
                            tb_Orig003_low.Text = "";
                        }
                        else { tb_Orig003.Text = ""; }
                    }
                    if (OrigNumber >= 4 && tb_Orig004.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig004_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig004.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 2), 16);
                            tb_Orig004_high.Text = "";
                            tb_Orig004_low.Text = "";
                        }
                        else { tb_Orig004.Text = ""; }
                    }
                    if (OrigNumber >= 5 && tb_Orig005.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig005_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig005.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 2), 16);
                            tb_Orig005_high.Text = "";
                            tb_Orig005_low.Text = "";
                        }
                        else { tb_Orig005.Text = ""; }
                    }
                    if (OrigNumber >= 6 && tb_Orig006.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig006_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig006.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 2), 16);
                            tb_Orig006_high.Text = "";
                            tb_Orig006_low.Text = "";
                        }
                        else { tb_Orig006.Text = ""; }
                    }
                    if (OrigNumber >= 7 && tb_Orig007.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig007_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig007.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 2), 16);
                            tb_Orig007_high.Text = "";
                            tb_Orig007_low.Text = "";
                        }
                        else { tb_Orig007.Text = ""; }
                    }
                }
                // The base label follows App.lang: the English form only for EnUs, the Chinese
                // form for any other language value.
                if (App.lang == Languages.EnUs)
                {
                    tb_flag.Text = "(Hex)";
                }
                else
                {
                    tb_flag.Text = "（十六进制）";
                }
                // scale is updated last because every conversion above needs the previous base to
                // parse the existing text. Moving this line earlier would make the branch tests
                // see hex and skip the conversion.
                this.scale = Scale.hex;
            }
        }

        /// <summary>
        /// Runs when the decimal radio button becomes checked. It mirrors rd_Hex_Checked: active,
        /// non-blank inputs are converted from the previous base into decimal, or emptied if their
        /// _Veri element is visible. High/low boxes of converted rows are cleared, then the label
        /// is updated and scale becomes dec.
        /// </summary>
        private void rd_Dec_Checked(object sender, RoutedEventArgs e)
        {
            if (rd_Dec.IsChecked == true)
            {
                // Coming from hex: the old text is read with radix 16.
                if (this.scale == Scale.hex)
                {
                    if (OrigNumber >= 1 && tb_Orig001.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig001_Veri.Visibility == Visibility.Collapsed)
                        {
                            // Example: "ff" becomes "255" and "1234" becomes "4660".
                            tb_Orig001.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 16), 10);
                            tb_Orig001_high.Text = "";
                            tb_Orig001_low.Text = "";
                        }
                        else { tb_Orig001.Text = ""; }
                    }
                    if (OrigNumber >= 2 && tb_Orig002.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig002_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig002.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 16), 10);
                            tb_Orig002_high.Text = "";
                            tb_Orig002_low.Text = "";
                        }else { tb_Orig002.Text = ""; }
                    }
                    if (OrigNumber >= 3 && tb_Orig003.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig003_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig003.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 16), 10);
                            tb_Orig003_high.Text = "";
                            tb_Orig003_low.Text = "";
                        }else { tb_Orig003.Text = ""; }
                    }
                    if (OrigNumber >= 4 && tb_Orig004.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig004_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig004.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 16), 10);
                            tb_Orig004_high.Text = "";
                            tb_Orig004_low.Text = "";
                        }else { tb_Orig004.Text = ""; }
                    }
                    if (OrigNumber >= 5 && tb_Orig005.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig005_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig005.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 16), 10);
                            tb_Orig005_high.Text = "";
                            tb_Orig005_low.Text = "";
                        }else { tb_Orig005.Text = ""; }
                    }
                    if (OrigNumber >= 6 && tb_Orig006.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig006_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig006.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 16), 10);
                            tb_Orig006_high.Text = "";
                            tb_Orig006_low.Text = "";
                        }else { tb_Orig006.Text = ""; }
                    }
                    if (OrigNumber >= 7 && tb_Orig007.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig007_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig007.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 16), 10);
                            tb_Orig007_high.Text = "";
                            tb_Orig007_low.Text = "";
                        }else { tb_Orig007.Text = ""; }
                    }
                }
                else if (this.scale == Scale.bin)
                {
                    // Coming from binary: the old text is read with radix 2.
                    if (OrigNumber >= 1 && tb_Orig001.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig001_Veri.Visibility == Visibility.Collapsed)
                        {
                            // Example: "1000000001" becomes "513". Leading zeros such as in
                            // "00000011" disappear, giving "3".
                            tb_Orig001.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 2), 10);
                            tb_Orig001_high.Text = "";
                            tb_Orig001_low.Text = "";
                        }else{ tb_Orig001.Text = ""; }
                    }
                    if (OrigNumber >= 2 && tb_Orig002.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig002_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig002.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 2), 10);
                            tb_Orig002_high.Text = "";
                            tb_Orig002_low.Text = "";
                        }else { tb_Orig002.Text = ""; }
                    }
                    if (OrigNumber >= 3 && tb_Orig003.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig003_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig003.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 2), 10);
                            tb_Orig003_high.Text = "";
                            tb_Orig003_low.Text = "";
                        }else { tb_Orig003.Text = ""; }
                    }
                    if (OrigNumber >= 4 && tb_Orig004.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig004_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig004.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 2), 10);
                            tb_Orig004_high.Text = "";
                            tb_Orig004_low.Text = "";
                        }else { tb_Orig004.Text = ""; }
                    }
                    if (OrigNumber >= 5 && tb_Orig005.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig005_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig005.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 2), 10);
                            tb_Orig005_high.Text = "";
                            tb_Orig005_low.Text = "";
                        }else { tb_Orig005.Text = ""; }
                    }
                    if (OrigNumber >= 6 && tb_Orig006.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig006_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig006.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 2), 10);
                            tb_Orig006_high.Text = "";
                            tb_Orig006_low.Text = "";
                        }else { tb_Orig006.Text = ""; }
                    }
                    if (OrigNumber >= 7 && tb_Orig007.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig007_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig007.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 2), 10);
                            tb_Orig007_high.Text = "";
                            tb_Orig007_low.Text = "";
                        }else { tb_Orig007.Text = ""; }
                    }
                }
                if (App.lang == Languages.EnUs)
                {
                    tb_flag.Text = "(Dec)";
                }
                else
                {
                    tb_flag.Text = "（十进制）";
                }
                // Set after the conversions for the same reason as in rd_Hex_Checked: the branch
                // tests above must still see the old base.
                this.scale = Scale.dec;
            }
        }

        /// <summary>
        /// Runs when the binary radio button becomes checked. Active, non-blank inputs are
        /// rewritten from the previous base into binary, or emptied if their _Veri element is
        /// visible. High/low boxes of converted rows are cleared, then the label is set and scale
        /// becomes bin.
        /// </summary>
        private void rd_Bin_Checked(object sender, RoutedEventArgs e)
        {
            if (rd_Bin.IsChecked == true)
            {
                // Coming from hex: the old text is parsed with radix 16 and written in radix 2.
                if (this.scale==Scale.hex)
                {
                    if (OrigNumber >= 1 && tb_Orig001.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig001_Veri.Visibility==Visibility.Collapsed)
                        {
                            // Example: "ff" becomes "11111111" and "a" becomes "1010". Unlike
                            // btn_Cal_Click's binary output, the converted input is not padded to
                            // eight digits.
                            tb_Orig001.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 16), 2);
                            tb_Orig001_high.Text = "";
                            tb_Orig001_low.Text = "";
                        }
                        else { tb_Orig001.Text = ""; }
                    }
                    if (OrigNumber >= 2 && tb_Orig002.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig002_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig002.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 16), 2);
                            tb_Orig002_high.Text = "";
                            tb_Orig002_low.Text = "";
                        }else { tb_Orig002.Text = ""; }
                    }
                    if (OrigNumber >= 3 && tb_Orig003.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig003_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig003.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 16), 2);
                            tb_Orig003_high.Text = "";
                            tb_Orig003_low.Text = "";
                        }else { tb_Orig003.Text = ""; }
                    }
                    if (OrigNumber >= 4 && tb_Orig004.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig004_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig004.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 16), 2);
                            tb_Orig004_high.Text = "";
                            tb_Orig004_low.Text = "";
                        }else { tb_Orig004.Text = ""; }
                    }
                    if (OrigNumber >= 5 && tb_Orig005.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig005_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig005.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 16), 2);
                            tb_Orig005_high.Text = "";
                            tb_Orig005_low.Text = "";
                        }else { tb_Orig005.Text = ""; }
                    }
                    if (OrigNumber >= 6 && tb_Orig006.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig006_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig006.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 16), 2);
                            tb_Orig006_high.Text = "";
                            tb_Orig006_low.Text = "";
                        }else { tb_Orig006.Text = ""; }
                    }
                    if (OrigNumber >= 7 && tb_Orig007.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig007_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig007.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 16), 2);
                            tb_Orig007_high.Text = "";
                            tb_Orig007_low.Text = "";
                        }else { tb_Orig007.Text = ""; }
                    }
                }
                else if (this.scale == Scale.dec)
                {
                    // Coming from decimal: the old text is parsed with radix 10 and written in
                    // radix 2.
                    if (OrigNumber >= 1 && tb_Orig001.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig001_Veri.Visibility == Visibility.Collapsed)
                        {
                            // Example: "5" becomes "101" and "513" becomes "1000000001".
                            tb_Orig001.Text = Convert.ToString(Convert.ToInt32(tb_Orig001.Text, 10), 2);
                            tb_Orig001_high.Text = "";
                            tb_Orig001_low.Text = "";
                        }else { tb_Orig001.Text = ""; }
                    }
                    if (OrigNumber >= 2 && tb_Orig002.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig002_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig002.Text = Convert.ToString(Convert.ToInt32(tb_Orig002.Text, 10), 2);
                            tb_Orig002_high.Text = "";
                            tb_Orig002_low.Text = "";
                        }else { tb_Orig002.Text = ""; }
                    }
                    if (OrigNumber >= 3 && tb_Orig003.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig003_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig003.Text = Convert.ToString(Convert.ToInt32(tb_Orig003.Text, 10), 2);
                            tb_Orig003_high.Text = "";
                            tb_Orig003_low.Text = "";
                        }else { tb_Orig003.Text = ""; }
                    }
                    if (OrigNumber >= 4 && tb_Orig004.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig004_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig004.Text = Convert.ToString(Convert.ToInt32(tb_Orig004.Text, 10), 2);
                            tb_Orig004_high.Text = "";
                            tb_Orig004_low.Text = "";
                        }else { tb_Orig004.Text = ""; }
                    }
                    if (OrigNumber >= 5 && tb_Orig005.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig005_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig005.Text = Convert.ToString(Convert.ToInt32(tb_Orig005.Text, 10), 2);
                            tb_Orig005_high.Text = "";
                            tb_Orig005_low.Text = "";
                        }else { tb_Orig005.Text = ""; }
                    }
                    if (OrigNumber >= 6 && tb_Orig006.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig006_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig006.Text = Convert.ToString(Convert.ToInt32(tb_Orig006.Text, 10), 2);
                            tb_Orig006_high.Text = "";
                            tb_Orig006_low.Text = "";
                        }else { tb_Orig006.Text = ""; }
                    }
                    if (OrigNumber >= 7 && tb_Orig007.Text.Trim() != string.Empty)
                    {
                        if (tb_Orig007_Veri.Visibility == Visibility.Collapsed)
                        {
                            tb_Orig007.Text = Convert.ToString(Convert.ToInt32(tb_Orig007.Text, 10), 2);
                            tb_Orig007_high.Text = "";
                            tb_Orig007_low.Text = "";
                        }else { tb_Orig007.Text = ""; }
                    }
                }
                if (App.lang == Languages.EnUs)
                {
                    tb_flag.Text = "(Bin)";
                }
                else
                {
                    tb_flag.Text = "（二进制）";
                }
                // Recorded after the conversions so the checks above compare against the base the
                // text was actually written in.
                this.scale = Scale.bin;
            }
        }


        /// <summary>
        /// Applies the row count chosen in cb_number. It stores the new OrigNumber, resizes
        /// grid_Number, and empties the input, high and low boxes of every row above the new count.
        /// Rows that leave the active range therefore carry no stale text back if the count is
        /// raised again. Rows within the count keep their contents.
        /// </summary>
        private void cb_number_DropDownClosed(object sender, EventArgs e)
        {
            // Reads the combo box's text rather than SelectedIndex. With the items added in the
            // constructor this is a string from "1" to "7".
            OrigNumber = Convert.ToInt32(cb_number.Text);
            // Height is 35 pixels per active row plus one extra 35-pixel row. For example, 3 rows
            // give 35 * 4 = 140 pixels and 7 rows give 280.
            grid_Number.Height=new GridLength(35*(OrigNumber+1), GridUnitType.Pixel);
            // The checks run from row 7 down, and each one fires for every row above OrigNumber.
            // Choosing 4, for example, clears rows 7, 6 and 5 and leaves rows 1 to 4 alone.
            if (OrigNumber<7)
            {
                tb_Orig007.Text = "";
                tb_Orig007_high.Text = "";
                tb_Orig007_low.Text = "";
            }
            if (OrigNumber < 6)
            {
                tb_Orig006.Text = "";
                tb_Orig006_high.Text = "";
                tb_Orig006_low.Text = "";
            }
            if (OrigNumber < 5)
            {
                tb_Orig005.Text = "";
                tb_Orig005_high.Text = "";
                tb_Orig005_low.Text = "";
            }
            if (OrigNumber < 4)
            {
                tb_Orig004.Text = "";
                tb_Orig004_high.Text = "";
                tb_Orig004_low.Text = "";
            }
            if (OrigNumber < 3)
            {
                tb_Orig003.Text = "";
                tb_Orig003_high.Text = "";
                tb_Orig003_low.Text = "";
            }
            if (OrigNumber < 2)
            {
                tb_Orig002.Text = "";
                tb_Orig002_high.Text = "";
                tb_Orig002_low.Text = "";
            }
            // With the items "1" to "7" added in the constructor, OrigNumber is at least 1 here,
            // so this branch is not reached with them.
            if (OrigNumber < 1)
            {
                tb_Orig001.Text = "";
                tb_Orig001_high.Text = "";
                tb_Orig001_low.Text = "";
            }
        }

        /// <summary>
        /// Empties the input, high and low boxes of the active rows only, 1 through OrigNumber.
        /// Rows above the count are not touched here; cb_number_DropDownClosed already empties them
        /// when the count is lowered. The scale field and the base label keep their values.
        /// </summary>
        private void btn_Clear_Click(object sender, RoutedEventArgs e)
        {
            // Each block needs OrigNumber to be at least its row index, the same bound
            // btn_Cal_Click and the radio handlers use.
            if (OrigNumber >= 1)
            {
                this.tb_Orig001.Text = "";
                this.tb_Orig001_high.Text = "";
                this.tb_Orig001_low.Text = "";
            }
            if (OrigNumber >= 2)
            {
                this.tb_Orig002.Text = "";
                this.tb_Orig002_high.Text = "";
                this.tb_Orig002_low.Text = "";
            }
            if (OrigNumber >= 3)
            {
                this.tb_Orig003.Text = "";
                this.tb_Orig003_high.Text = "";
                this.tb_Orig003_low.Text = "";
            }
            if (OrigNumber >= 4)
            {
                this.tb_Orig004.Text = "";
                this.tb_Orig004_high.Text = "";
                this.tb_Orig004_low.Text = "";
            }
            if (OrigNumber >= 5)
            {
                this.tb_Orig005.Text = "";
                this.tb_Orig005_high.Text = "";
                this.tb_Orig005_low.Text = "";
            }
            if (OrigNumber >= 6)
            {
                this.tb_Orig006.Text = "";
                this.tb_Orig006_high.Text = "";
                this.tb_Orig006_low.Text = "";
            }
            if (OrigNumber >= 7)
            {
                this.tb_Orig007.Text = "";
                this.tb_Orig007_high.Text = "";
                this.tb_Orig007_low.Text = "";
            }
        }


        private void btn_Select_Click(object sender, RoutedEventArgs e)
        {

        }

        private void tb_GeneCode_Click(object sender, RoutedEventArgs e)
        {
            
        }
        #endregion


    }
}
