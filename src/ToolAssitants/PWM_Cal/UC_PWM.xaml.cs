/*
 * Turns a chosen clock source, counter, pin, target duty and target frequency into counter
 * register values and generated setup text for two PWM blocks: the TMX counters (TM2/TM3) and the
 * PWMG generators (PWMG0 to PWMG2). Both blocks follow the same path. Their combo boxes are filled
 * at construction and rebuilt when the system clock source or the external-oscillator checkbox
 * changes. The calculate handler then validates the inputs and turns the selected combo index into
 * a counter clock in hertz. It passes that clock to the TMXPWM or PWMGXPWM calculator and shows
 * the real values, percentage errors and code. The index-to-divisor mappings in the calculate
 * handlers depend on the exact item order that the initializers and drop-down handlers add.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WPF20201123.Views;

namespace WPF20201123.ToolAssitants.PWM_Cal
{
    /// <summary>
    /// UC_PWM.xaml 的交互逻辑
    /// </summary>
    public partial class UC_PWM : UserControl
    {
        /// <summary>
        /// TMX calculator, created once in the constructor and reused by every TMX calculation; it
        /// returns the register values (TMB, S1, S2) and the real duty and frequency they give.
        /// </summary>
        TMXPWM objTMXPWM;
        /// <summary>
        /// PWMG calculator, created once in the constructor; it returns P, K, CB10_1, DB0 and
        /// DB10_1 and the real frequency and duty those values produce.
        /// </summary>
        PWMGXPWM objPWMGXPWM;
        public UC_PWM()
        {
            InitializeComponent();
            string name;
            // The explanation text comes from an embedded resource whose name is the assembly name
            // plus a namespace path; TextFile2 is used for English and TextFile1 for every other
            // language.
            if (App.lang == Languages.EnUs)
            {
                name = Assembly.GetExecutingAssembly().GetName().Name + ".ToolAssitants.PWM_Cal.TextFile2.txt";
            }
            else
            {
                name = Assembly.GetExecutingAssembly().GetName().Name + ".ToolAssitants.PWM_Cal.TextFile1.txt";
            }
            // If the built name does not match an embedded resource, GetManifestResourceStream
            // returns null and the reader below cannot be created, so the resource names must stay
            // in step with the project layout.
            Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
            // The resource is decoded as GB2312, so the embedded text files must be stored in that
            // encoding or characters come out garbled.
            StreamReader txt = new StreamReader(s, Encoding.GetEncoding("GB2312"));
            rtb_Explain.AppendText(txt.ReadToEnd());
            txt.Close();
            s.Close();
            // The calculators must exist and the combos must be filled before any click handler
            // runs, because the handlers index into the combo items and call these objects without
            // null checks.
            objTMXPWM = new TMXPWM();
            objPWMGXPWM = new PWMGXPWM();
            Combo_TMX_Initialization();
            Combo_PWMGX_Initialization();
        }
        #region TMX区域
        #region TMX区域 系统时钟源选择事件
        /// <summary>
        /// Rebuilds the counter clock list after the system clock source changes. The item order
        /// here is a contract with btn_Cal_TMXPWM_Click, which maps SelectedIndex straight to a
        /// divisor, so reordering items changes the computed clock. Clearing the list also drops
        /// the current selection, so the user must pick a clock again.
        /// </summary>
        private void cb_TMX_SysclkSource_DropDownClosed(object sender, EventArgs e)
        {
            if (cb_TMX_SysclkSource.Text == "IHRC")
            {
                cb_TMX_ClockSource.Items.Clear();
                cb_TMX_ClockSource.Items.Add("IHRC");

                cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/2）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/4）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/8）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/16）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/32）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/64）");
                // With IHRC as the system clock, the direct EOSC entry goes last, at index 8, and
                // only when the external oscillator is enabled; the calculate handler treats any
                // index past 7 as this entry.
                if(ck_TMX_EOSC_Enable.IsChecked == true)
                {
                    cb_TMX_ClockSource.Items.Add("EOSC");
                }
            }
            else
            {
                // With EOSC as the system clock the list has six items: index 0 is IHRC, 1 is
                // EOSC, and 2 to 5 are SYSCLK divided by 1, 2, 4 and 8.
                cb_TMX_ClockSource.Items.Clear();
                cb_TMX_ClockSource.Items.Add("IHRC");
                cb_TMX_ClockSource.Items.Add("EOSC");
                cb_TMX_ClockSource.Items.Add("SYSCLK（EOSC）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（EOSC/2）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（EOSC/4）");
                cb_TMX_ClockSource.Items.Add("SYSCLK（EOSC/8）");
            }
        }
        #endregion
        #region TMX区域 使用外部振荡器复选框选择事件
        /// <summary>
        /// Makes EOSC selectable both as the system clock and as a direct counter clock, and shows
        /// the radio buttons that set whether EOSC runs at 32 kHz, 1 MHz or 4 MHz.
        /// </summary>
        private void ck_TMX_EOSC_Enable_Checked(object sender, RoutedEventArgs e)
        {
            panel_TMX_EOSC.Visibility = Visibility.Visible;
            cb_TMX_SysclkSource.Items.Add("EOSC");
            cb_TMX_ClockSource.Items.Add("EOSC");
        }

        /// <summary>
        /// Removes EOSC from both lists and forces the system clock back to IHRC. Calling the
        /// drop-down handler afterwards rebuilds the counter clock list for IHRC, so no
        /// EOSC-derived entry is left. The handler does not use its arguments, which is why passing
        /// nulls works.
        /// </summary>
        private void ck_TMX_EOSC_Enable_Unchecked(object sender, RoutedEventArgs e)
        {
            panel_TMX_EOSC.Visibility = Visibility.Collapsed;
            cb_TMX_SysclkSource.Items.Remove("EOSC");
            cb_TMX_ClockSource.Items.Remove("EOSC");
            cb_TMX_SysclkSource.SelectedIndex = 0;
            cb_TMX_SysclkSource_DropDownClosed(null, null);
        }
        #endregion
        #region TMX初始化计算 计算按钮事件
        /// <summary>
        /// Validates every TMX input and derives the counter clock frequency. It then runs the PWM
        /// calculation, or the period calculation when ck_Period is checked, and fills the result
        /// boxes and the generated code. Outputs are cleared first, so a failed check never leaves
        /// results from an earlier run on screen.
        /// </summary>
        private void btn_Cal_TMXPWM_Click(object sender, RoutedEventArgs e)
        {
            ClearTMXContent();
            // K and M are expanded as text before parsing: "16M" becomes "16000000", and "16000k"
            // becomes "16000000" as well.
            string ihrc = tb_TMX_IHRC.Text.ToUpper().Replace("K", "000").Replace("M", "000000");
            // The system clock must lie between 15 MHz and 17 MHz inclusive: the default "16M"
            // passes, while "14M" and "18M" are rejected. The empty test comes first, so the
            // conversions are never reached for blank text.
            if (tb_TMX_IHRC.Text.Trim() == string.Empty || Convert.ToDouble(ihrc) > 17000000 || Convert.ToDouble(ihrc) < 15000000)
            {

                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:","Please check the system clock source frequency!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查系统时钟源频率！");
                }
                
                tb_TMX_IHRC.Focus();
                return;
            }


            // Only emptiness is checked here; the index mapping further down assumes the selection
            // came from the list built by the drop-down handler.
            if (cb_TMX_ClockSource.Text.Trim() == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the counter clock source frequency!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查计数器时钟源频率！");
                }
                cb_TMX_ClockSource.Focus();
                return;
            }

            if (cb_TMX_PIN.Text.Trim() == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the output pin!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查输出脚位！");
                }
                ClearTMXContent();
                cb_TMX_PIN.Focus();
                return;
            }

            if (cb_TMX_Timer.Text.Trim() == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the counter!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查计数器！");
                }
                ClearTMXContent();
                cb_TMX_Timer.Focus();
                return;
            }


            if (cb_TMX_PWM_Ratio.Text.Trim() == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the PWM resolution!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查PWM分辨率！");
                }

                ClearTMXContent();
                cb_TMX_PWM_Ratio.Focus();
                return;
            }


            // The duty must be above 0 and below 100 percent, so both 0 and 100 are rejected.
            // Period mode writes 50 into this box, so the check also passes in that mode.
            if (cb_TMX_PWMDuty.Text.Trim() == string.Empty || Convert.ToDouble(cb_TMX_PWMDuty.Text) == 0 || Convert.ToDouble(cb_TMX_PWMDuty.Text) >= 100)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the output PWM duty cycle!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查输出PWM占空比！");
                }
                ClearTMXContent();
                cb_TMX_PWMDuty.Focus();
                return;
            }

            // Only emptiness is checked here; the value is parsed later by TryParse in whichever
            // mode branch runs.
            if (tb_TMX_Frequency.Text.Trim() == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the output PWM frequency!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查输出PWM频率！");
                }
                ClearTMXContent();
                tb_TMX_Frequency.Focus();
                return;
            }

            // From here on every input is present; the counter clock in hertz is derived from the
            // system clock choice and the clock-source index.
            double SysClkSourceHZ = Convert.ToDouble(ihrc);
            double clkSourceHZ;
            Timer timer;
            //计算时钟源频率
            if (cb_TMX_SysclkSource.Text == "IHRC")
            {
                // Indices 0 and 1 both give the full IHRC, and indices 2 to 7 divide it by 2, 4,
                // 8, 16, 32 and 64. Example: 16M at index 5 (SYSCLK（IHRC/16）) gives 16000000 / 16
                // = 1000000 Hz.
                if (cb_TMX_ClockSource.SelectedIndex == 0)
                {
                    //IHRC
                    clkSourceHZ = SysClkSourceHZ;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 1)
                {
                    //SYSCLK（IHRC）
                    clkSourceHZ = SysClkSourceHZ;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 2)
                {
                    //SYSCLK（IHRC/2）
                    clkSourceHZ = SysClkSourceHZ / 2;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 3)
                {
                    //SYSCLK（IHRC/4）
                    clkSourceHZ = SysClkSourceHZ / 4;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 4)
                {
                    //SYSCLK（IHRC/8）
                    clkSourceHZ = SysClkSourceHZ / 8;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 5)
                {
                    //SYSCLK（IHRC/16）
                    clkSourceHZ = SysClkSourceHZ / 16;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 6)
                {
                    //SYSCLK（IHRC/32）
                    clkSourceHZ = SysClkSourceHZ / 32;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 7)
                {
                    //SYSCLK（IHRC/64）
                    clkSourceHZ = SysClkSourceHZ / 64;
                }
                else
                {
                    //EOSC
                    if (ck_TMX_EOSC_Enable.IsChecked==true)
                    {
                        // Any index past 7 is the direct EOSC entry. Its frequency follows the
                        // radio buttons: 32 kHz, 1 MHz, or 4 MHz when neither of the first two is
                        // checked.
                        if (rd_TMX_EOSC32K.IsChecked == true)
                        {
                            clkSourceHZ = 32 * 1000;
                        }
                        else if (rd_TMX_EOSC1M.IsChecked == true)
                        {
                            clkSourceHZ = 1000000;
                        }
                        else
                        {
                            clkSourceHZ = 4000000;
                        }
                    }
                    else
                    {
                        // Reached when an index past 7 is selected while the external oscillator
                        // is disabled; the calculation stops with a generic message.
                        if(App.lang==Languages.EnUs)
                            EMessageBox.Show("Message:","Unknown error occurred!");
                        else
                            UMessageBox.Show("提示：", "发生未知错误！");
                        return;
                    }
                }
            }
            else
            {
                // With EOSC as the system clock, the oscillator frequency is fixed first and then
                // divided by the clock-source index: 0 uses IHRC, 1 and 2 the full EOSC, 3 halves
                // it, 4 quarters it, and any higher index divides by 8. Example: 4 MHz at index 4
                // gives 1000000 Hz.
                double clk;
                if (rd_TMX_EOSC32K.IsChecked == true)
                {
                    clk = 32 * 1000;
                }
                else if (rd_TMX_EOSC1M.IsChecked == true)
                {
                    clk = 1 * 1000000;
                }
                else
                {
                    clk = 4 * 1000000;
                }
                if (cb_TMX_ClockSource.SelectedIndex == 0)
                {
                    //IHRC
                        clkSourceHZ = SysClkSourceHZ;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 1)
                {
                    //EOSC
                    clkSourceHZ = clk;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 2)
                {
                    //SYSCLK（EOSC）
                    clkSourceHZ = clk;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 3)
                {
                    //SYSCLK（EOSC/2）
                    clkSourceHZ = clk / 2 ;
                }
                else if (cb_TMX_ClockSource.SelectedIndex == 4)
                {
                    //SYSCLK（EOSC/4）
                    clkSourceHZ = clk / 4;
                }
                else
                {
                    //SYSCLK（EOSC/8）
                    clkSourceHZ = clk / 8;
                }
            }
            // Index 0 selects TM2; any other index selects TM3.
            if (cb_TMX_Timer.SelectedIndex == 0)
            {
                timer = Timer.TM2;
            }
            else
            {
                timer = Timer.TM3;
            }
            // PWM mode: the resolution in bits (6, 7 or 8), the duty as a fraction (30 becomes
            // 0.3) and the target frequency in hertz are passed to Cal_TMXB_TMXS.
            if (ck_Period.IsChecked == false)
            {
                double TMXSRatio = Convert.ToDouble(cb_TMX_PWM_Ratio.Text);
                double PWMDuty = Convert.ToDouble(cb_TMX_PWMDuty.Text) / 100;
                // The frequency box has no input filter, so this TryParse is its only check. "2k"
                // becomes "2000" and parses; any letter other than K or M makes parsing fail and
                // stops the calculation.
                if (!double.TryParse(tb_TMX_Frequency.Text.ToUpper().Replace("K", "000").Replace("M", "000000"), out double Frequency_Out))
                {
                    if (App.lang == Languages.EnUs)
                        EMessageBox.Show("Message:", "Incorrect input of output PWM frequency value!");
                    else
                        UMessageBox.Show("提示：", "输出PWM频率的值输入有误！");
                    return;
                }
                // A null result means the calculator found no register values for this
                // combination; the else branch reports that.
                TMX objTMX = objTMXPWM.Cal_TMXB_TMXS(clkSourceHZ, timer, TMXSRatio, PWMDuty, Frequency_Out);
                if (objTMX != null)
                {
                    tb_TMXB.Text = objTMX.TMB.ToString();
                    tb_TMX_S1.Text = objTMX.S1.ToString();
                    tb_TMX_S2.Text = objTMX.S2.ToString();
                    // The real duty is computed back from the resolution and TMB. Its error is
                    // relative to the requested duty, in percent, and is read from the text box,
                    // so it uses the digits the user sees. Example: requested 30 and real 29.7
                    // give |29.7 - 30| / 30 * 100 = 1.0, which is not above 1, so the normal
                    // colours stay.
                    tb_TMX_RealPWMDuty.Text = objTMXPWM.Cal_Duty(TMXSRatio, objTMX.TMB).ToString();
                    double duty_err = Math.Abs(Convert.ToDouble(tb_TMX_RealPWMDuty.Text) - Convert.ToDouble(cb_TMX_PWMDuty.Text)) / Convert.ToDouble(cb_TMX_PWMDuty.Text) * 100;
                    tb_TMX_PWMDuty_err.Text = Math.Round(duty_err, 2, MidpointRounding.AwayFromZero).ToString();
                    // Errors above 1 percent turn both boxes yellow with red text. Otherwise the
                    // boxes get the white background and the text colour that ClearTMXContent also
                    // sets.
                    if (duty_err > 1)
                    {
                        tb_TMX_RealPWMDuty.Background = new SolidColorBrush(Colors.Yellow);
                        tb_TMX_RealPWMDuty.Foreground = new SolidColorBrush(Colors.Red);
                        tb_TMX_PWMDuty_err.Background = new SolidColorBrush(Colors.Yellow);
                        tb_TMX_PWMDuty_err.Foreground = new SolidColorBrush(Colors.Red);
                    }
                    else
                    {
                        tb_TMX_RealPWMDuty.Background = new SolidColorBrush(Colors.White);
                        tb_TMX_RealPWMDuty.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                        tb_TMX_PWMDuty_err.Background = new SolidColorBrush(Colors.White);
                        tb_TMX_PWMDuty_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                    }

                    // The real frequency comes from the counter clock, the resolution and the two
                    // dividers S1 and S2 that the calculator chose. Its error is relative to the
                    // requested frequency, in percent, with the same 1 percent threshold.
                    tb_TMX_RealFrequency.Text = objTMXPWM.Cal_Frequency(clkSourceHZ, TMXSRatio, objTMX.S1, objTMX.S2).ToString();
                    double frequency_err = Math.Abs(Convert.ToDouble(tb_TMX_RealFrequency.Text) - Frequency_Out) / Frequency_Out * 100;
                    tb_TMX_Frequency_err.Text = Math.Round(frequency_err, 2, MidpointRounding.AwayFromZero).ToString();
                    if (frequency_err > 1)
                    {
                        tb_TMX_RealFrequency.Background = new SolidColorBrush(Colors.Yellow);
                        tb_TMX_RealFrequency.Foreground = new SolidColorBrush(Colors.Red);
                        tb_TMX_Frequency_err.Background = new SolidColorBrush(Colors.Yellow);
                        tb_TMX_Frequency_err.Foreground = new SolidColorBrush(Colors.Red);
                    }
                    else
                    {
                        tb_TMX_RealFrequency.Background = new SolidColorBrush(Colors.White);
                        tb_TMX_RealFrequency.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                        tb_TMX_Frequency_err.Background = new SolidColorBrush(Colors.White);
                        tb_TMX_Frequency_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                    }
                    // Builds the setup text in three parts: the TMxB value, a TMxS line with the
                    // resolution and both dividers, and a TMxC line with clock keyword, pin and
                    // PWM mode. Items starting with IHRC or SYSCLK use those keywords. Only the
                    // direct EOSC entry reaches the last branch, which adds an EOSCR line with the
                    // oscillator frequency.
                    StringBuilder s = new StringBuilder();
                    if (cb_TMX_Timer.SelectedIndex == 0)
                    {
                        // Example: TM2 with TMB 128, resolution 8, S1 1, S2 1, IHRC and pin PA3
                        // gives "TM2B = 128;", "$ TM2S 8BIT,/1,/1;" and "$ TM2C IHRC,PA3,PWM;" on
                        // separate lines; the last line has no line break.
                        s.Append("TM2B = " + tb_TMXB.Text + ";\r\n");
                        s.Append("$ TM2S " + cb_TMX_PWM_Ratio.Text + "BIT,/" + tb_TMX_S1.Text + ",/" + tb_TMX_S2.Text + ";\r\n");
                        if (cb_TMX_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ TM2C IHRC," + cb_TMX_PIN.Text + ",PWM;");
                        }
                        else if (cb_TMX_ClockSource.Text.StartsWith("SYSCLK"))
                        {
                            s.Append("$ TM2C SYSCLK," + cb_TMX_PIN.Text + ",PWM;");
                        }
                        else
                        {
                            
                            if(rd_TMX_EOSC32K.IsChecked==true)
                                s.Append("$ EOSCR Enable,32KHz;\r\n");
                            else if(rd_TMX_EOSC1M.IsChecked==true)
                                s.Append("$ EOSCR Enable,1MHz;\r\n");
                            else
                                s.Append("$ EOSCR Enable,4MHz;\r\n");
                            s.Append("$ TM2C EOSC," + cb_TMX_PIN.Text + ",PWM;");
                        }
                    }
                    else
                    {
                        // Same layout for TM3; the two branches differ only in the register
                        // prefix.
                        s.Append("TM3B = " + tb_TMXB.Text + ";\r\n");
                        s.Append("$ TM3S " + cb_TMX_PWM_Ratio.Text + "BIT,/" + tb_TMX_S1.Text + ",/" + tb_TMX_S2.Text + ";\r\n");
                        if (cb_TMX_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ TM3C IHRC," + cb_TMX_PIN.Text + ",PWM;");
                        }
                        else if (cb_TMX_ClockSource.Text.StartsWith("SYSCLK"))
                        {
                            s.Append("$ TM3C SYSCLK," + cb_TMX_PIN.Text + ",PWM;");
                        }
                        else
                        {
                            if(rd_TMX_EOSC32K.IsChecked==true)
                                s.Append("$ EOSCR Enable,32KHz;\r\n");
                            else if(rd_TMX_EOSC1M.IsChecked==true)
                                s.Append("$ EOSCR Enable,1MHz;\r\n");
                            else
                                s.Append("$ EOSCR Enable,4MHz;\r\n");
                            s.Append("$ TM3C EOSC," + cb_TMX_PIN.Text + ",PWM;");
                        }
                    }
                    tb_TMX_Code.Text = s.ToString();
                }
                else
                {
                    if (App.lang == Languages.EnUs)
                        EMessageBox.Show("Message:", "Unable to get the required value!");
                    else
                        UMessageBox.Show("提示：", "无法取到符合要求的值！");
                }
            }
            else
            {
                // Period mode fixes the duty at 50 percent and passes only the counter clock and
                // the target value to Cal_TMXB_TMFC. The resolution is read only for the TMxS line
                // of the generated code.
                double TMXSRatio = Convert.ToDouble(cb_TMX_PWM_Ratio.Text);
                // The period text gets the same K and M expansion as the PWM frequency. The
                // expanded string is parsed here and again below when the error is computed.
                string period = tb_TMX_Frequency.Text.ToUpper().Replace("K", "000").Replace("M", "000000");
                if (!double.TryParse(period, out double Period_Out))
                {
                    if (App.lang == Languages.EnUs)
                        EMessageBox.Show("Message:", "Incorrect input of value of output PERIOD frequency!");
                    else
                        UMessageBox.Show("提示：", "输出Period频率的值输入有误！");
                    return;
                }
                TMX objTMX = objTMXPWM.Cal_TMXB_TMFC(clkSourceHZ, Period_Out);
                if (objTMX != null)
                {
                    tb_TMXB.Text = objTMX.TMB.ToString();
                    tb_TMX_S1.Text = objTMX.S1.ToString();
                    tb_TMX_S2.Text = objTMX.S2.ToString();
                    // Duty is shown as 50 with zero error without any calculation, because this
                    // mode fixes the duty at 50.
                    tb_TMX_RealPWMDuty.Text = "50";
                    tb_TMX_PWMDuty_err.Text = "0";
                    // Cal_TMFC_Real takes the whole TMX result rather than single fields. The
                    // error against the requested value follows the same relative-percent rule and
                    // 1 percent threshold as PWM mode.
                    tb_TMX_RealFrequency.Text = objTMXPWM.Cal_TMFC_Real(clkSourceHZ, objTMX).ToString();
                    double frequency_err = Math.Abs(Convert.ToDouble(tb_TMX_RealFrequency.Text) - Convert.ToDouble(period)) / Convert.ToDouble(period) * 100;
                    tb_TMX_Frequency_err.Text = Math.Round(frequency_err, 2, MidpointRounding.AwayFromZero).ToString();
                    if (frequency_err > 1)
                    {
                        tb_TMX_RealFrequency.Background = new SolidColorBrush(Colors.Yellow);
                        tb_TMX_RealFrequency.Foreground = new SolidColorBrush(Colors.Red);
                        tb_TMX_Frequency_err.Background = new SolidColorBrush(Colors.Yellow);
                        tb_TMX_Frequency_err.Foreground = new SolidColorBrush(Colors.Red);
                    }
                    else
                    {
                        tb_TMX_RealFrequency.Background = new SolidColorBrush(Colors.White);
                        tb_TMX_RealFrequency.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                        tb_TMX_Frequency_err.Background = new SolidColorBrush(Colors.White);
                        tb_TMX_Frequency_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                    }
                    // The generated text matches the PWM branch, except that the TMxC line ends
                    // with Period instead of PWM.
                    StringBuilder s = new StringBuilder();
                    if (cb_TMX_Timer.SelectedIndex == 0)
                    {
                        s.Append("TM2B = " + tb_TMXB.Text + ";\r\n");
                        s.Append("$ TM2S " + cb_TMX_PWM_Ratio.Text + "BIT,/" + tb_TMX_S1.Text + ",/" + tb_TMX_S2.Text + ";\r\n");
                        if (cb_TMX_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ TM2C IHRC," + cb_TMX_PIN.Text + ",Period;");
                        }
                        else if (cb_TMX_ClockSource.Text.StartsWith("SYSCLK"))
                        {
                            s.Append("$ TM2C SYSCLK," + cb_TMX_PIN.Text + ",Period;");
                        }
                        else
                        {
                            if (rd_TMX_EOSC32K.IsChecked == true)
                                s.Append("$ EOSCR Enable,32KHz;\r\n");
                            else if (rd_TMX_EOSC1M.IsChecked == true)
                                s.Append("$ EOSCR Enable,1MHz;\r\n");
                            else
                                s.Append("$ EOSCR Enable,4MHz;\r\n");
                            s.Append("$ TM2C EOSC," + cb_TMX_PIN.Text + ",Period;");
                        }
                    }
                    else
                    {
                        s.Append("TM3B = " + tb_TMXB.Text + ";\r\n");
                        s.Append("$ TM3S " + cb_TMX_PWM_Ratio.Text + "BIT,/" + tb_TMX_S1.Text + ",/" + tb_TMX_S2.Text + ";\r\n");
                        if (cb_TMX_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ TM3C IHRC," + cb_TMX_PIN.Text + ",Period;");
                        }
                        else if (cb_TMX_ClockSource.Text.StartsWith("SYSCLK"))
                        {
                            s.Append("$ TM3C SYSCLK," + cb_TMX_PIN.Text + ",Period;");
                        }
                        else
                        {
                            if (rd_TMX_EOSC32K.IsChecked == true)
                                s.Append("$ EOSCR Enable,32KHz;\r\n");
                            else if (rd_TMX_EOSC1M.IsChecked == true)
                                s.Append("$ EOSCR Enable,1MHz;\r\n");
                            else
                                s.Append("$ EOSCR Enable,4MHz;\r\n");
                            s.Append("$ TM3C EOSC," + cb_TMX_PIN.Text + ",Period;");
                        }
                    }
                    tb_TMX_Code.Text = s.ToString();
                }
                else
                {
                    if (App.lang == Languages.EnUs)
                        EMessageBox.Show("Message:", "Cannot get the required value!");
                    else
                        UMessageBox.Show("提示：", "无法取到符合要求的值！");
                }
            }
        }
        #endregion
        #region TMX初始化计算 清除按钮事件
        /// <summary>
        /// Empties every TMX result box and resets both highlighted pairs to the normal look. It is
        /// called at the start of each calculation, again on several failed checks, and by the
        /// clear button.
        /// </summary>
        private void ClearTMXContent()
        {
            tb_TMXB.Clear();
            tb_TMX_S1.Clear();
            tb_TMX_S2.Clear();
            tb_TMX_RealPWMDuty.Clear();
            tb_TMX_PWMDuty_err.Clear();
            tb_TMX_RealFrequency.Clear();
            tb_TMX_Frequency_err.Clear();
            tb_TMX_Code.Clear();
            tb_TMX_RealPWMDuty.Background = new SolidColorBrush(Colors.White);
            tb_TMX_RealPWMDuty.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
            tb_TMX_PWMDuty_err.Background = new SolidColorBrush(Colors.White);
            tb_TMX_PWMDuty_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
            tb_TMX_RealFrequency.Background = new SolidColorBrush(Colors.White);
            tb_TMX_RealFrequency.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
            tb_TMX_Frequency_err.Background = new SolidColorBrush(Colors.White);
            tb_TMX_Frequency_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
        }
        private void btn_Clear_TMXPWM_Click(object sender, RoutedEventArgs e)
        {
            ClearTMXContent();
        }
        #endregion
        #region TMX初始化计算 period复选框选择事件
        /// <summary>
        /// Entering period mode relabels the fields, writes 50 into the duty box and disables it.
        /// The duty check in the calculate handler then passes, and the user cannot change the
        /// value.
        /// </summary>
        private void ck_Period_Checked(object sender, RoutedEventArgs e)
        {
            if (App.lang == Languages.EnUs)
            {
                lb_TMX_PWMDuty.Text = "Output Period duty:";
                cb_TMX_PWMDuty.Text = "50";
                cb_TMX_PWMDuty.IsEnabled = false;
                lb_TMX_Frequency.Text = "Output Period frequency:";
                lb_TMX_RealPWMDuty.Text = "Actual output Period duty ";
                lb_TMX_RealFrequency.Text = "Actual output Period frequency";
            }
            else
            {
                lb_TMX_PWMDuty.Text = "输出Period占空比：";
                cb_TMX_PWMDuty.Text = "50";
                cb_TMX_PWMDuty.IsEnabled = false;
                lb_TMX_Frequency.Text = "输出Period频率：";
                lb_TMX_RealPWMDuty.Text = "实际输出Period占空比";
                lb_TMX_RealFrequency.Text = "实际输出Period频率";
            }

        }

        /// <summary>
        /// Leaving period mode empties the duty box and enables it again, so the user must enter a
        /// duty before the next calculation passes validation.
        /// </summary>
        private void ck_Period_Unchecked(object sender, RoutedEventArgs e)
        {
            if (App.lang == Languages.EnUs)
            {
                lb_TMX_PWMDuty.Text = "Output PWM duty:";
                cb_TMX_PWMDuty.Text = "";
                cb_TMX_PWMDuty.IsEnabled = true;
                lb_TMX_Frequency.Text = "Output PWM frequency:";
                lb_TMX_RealPWMDuty.Text = "Actual output PWM duty";
                lb_TMX_RealFrequency.Text = "Actual output PWM frequency";
            }
            else
            {
                lb_TMX_PWMDuty.Text = "输出PWM占空比：";
                cb_TMX_PWMDuty.Text = "";
                cb_TMX_PWMDuty.IsEnabled = true;
                lb_TMX_Frequency.Text = "输出PWM频率：";
                lb_TMX_RealPWMDuty.Text = "实际输出PWM占空比";
                lb_TMX_RealFrequency.Text = "实际输出PWM频率";
            }

        }
        #endregion
        #region TMX初始化计算 只允许输入正整数
        /// <summary>
        /// Accepts a typed chunk only if it is all digits or all K/M letters; a chunk mixing the
        /// two, or containing a point or any other sign, is blocked. "^[0-9]*$" also matches an
        /// empty chunk, so an empty chunk is let through.
        /// </summary>
        private void tb_TMX_IHRC_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("^[kKmM]+$");
            Regex re1 = new Regex("^[0-9]*$");
            if (!re.IsMatch(e.Text) && !re1.IsMatch(e.Text))
            {
                e.Handled = true;
                return;
            }
            e.Handled = false;
        }
        /// <summary>
        /// Only digits pass, so a typed duty is always a whole percent; the range is checked in the
        /// calculate handler.
        /// </summary>
        private void cb_TMX_PWMDuty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("^[0-9]*$");//是数字
            e.Handled = !re.IsMatch(e.Text);
        }
        /// <summary>
        /// No filter is applied, so any text can be typed; the calculate handler's TryParse rejects
        /// values that do not parse.
        /// </summary>
        private void tb_TMX_Frequency_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }
        #endregion
        #endregion
        #region PWMGX区域
        #region TMX初始化计算 组合框初始化
        /// <summary>
        /// Sets the start state of the TMX block: a default 16M system clock, IHRC as the only
        /// system clock, and a counter clock list in the same order as the IHRC branch of the
        /// drop-down handler. The EOSC checkbox adds EOSC later. Resolutions 6, 7 and 8 are the bit
        /// counts used by the calculator and the TMxS line.
        /// </summary>
        private void Combo_TMX_Initialization()
        {
            
            tb_TMX_IHRC.Text = "16M";
            cb_TMX_SysclkSource.Items.Add("IHRC");
            // These eight items must keep the same order as in cb_TMX_SysclkSource_DropDownClosed,
            // because the calculation maps indices 0 to 7 to IHRC and its divisions.
            cb_TMX_ClockSource.Items.Add("IHRC");
            cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC）");
            cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/2）");
            cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/4）");
            cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/8）");
            cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/16）");
            cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/32）");
            cb_TMX_ClockSource.Items.Add("SYSCLK（IHRC/64）");
            panel_TMX_EOSC.Visibility = Visibility.Collapsed;
            // Index 0 preselects IHRC before the user opens the list. The 32 kHz radio button is
            // preselected, so that frequency is used when EOSC is enabled later.
            cb_TMX_SysclkSource.SelectedIndex = 0;
            rd_TMX_EOSC32K.IsChecked=true;
            cb_TMX_Timer.Items.Add("TM2");
            cb_TMX_Timer.Items.Add("TM3");
            cb_TMX_PIN.Items.Add("PA0");
            cb_TMX_PIN.Items.Add("PA1");
            cb_TMX_PIN.Items.Add("PA2");
            cb_TMX_PIN.Items.Add("PA3");
            cb_TMX_PIN.Items.Add("PA4");
            cb_TMX_PIN.Items.Add("PA5");
            cb_TMX_PIN.Items.Add("PA6");
            cb_TMX_PIN.Items.Add("PA7");
            cb_TMX_PIN.Items.Add("PB0");
            cb_TMX_PIN.Items.Add("PB1");
            cb_TMX_PIN.Items.Add("PB2");
            cb_TMX_PIN.Items.Add("PB3");
            cb_TMX_PIN.Items.Add("PB4");
            cb_TMX_PIN.Items.Add("PB5");
            cb_TMX_PIN.Items.Add("PB6");
            cb_TMX_PIN.Items.Add("PB7");
            cb_TMX_PWM_Ratio.Items.Add("6");
            cb_TMX_PWM_Ratio.Items.Add("7");
            cb_TMX_PWM_Ratio.Items.Add("8");
        }
        #endregion
        #region PWMGX初始化计算 组合框初始化
        /// <summary>
        /// Sets the same start state for the PWMG block: 16M, IHRC only, the eight IHRC-based clock
        /// items, generators PWMG0 to PWMG2, and the sixteen pins. Series3 is the default series.
        /// </summary>
        private void Combo_PWMGX_Initialization()
        {
            tb_PWMG_IHRC.Text = "16M";
            cb_PWMG_SysclkSource.Items.Add("IHRC");
            cb_PWMG_SysclkSource.SelectedIndex = 0;
            cb_PWMG_ClockSource.Items.Add("IHRC");
            cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC）");
            cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/2）");
            cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/4）");
            cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/8）");
            cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/16）");
            cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/32）");
            cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/64）");
            cb_PWMGX_Timer.Items.Add("PWMG0");
            cb_PWMGX_Timer.Items.Add("PWMG1");
            cb_PWMGX_Timer.Items.Add("PWMG2");
            cb_PWMGX_PIN.Items.Add("PA0");
            cb_PWMGX_PIN.Items.Add("PA1");
            cb_PWMGX_PIN.Items.Add("PA2");
            cb_PWMGX_PIN.Items.Add("PA3");
            cb_PWMGX_PIN.Items.Add("PA4");
            cb_PWMGX_PIN.Items.Add("PA5");
            cb_PWMGX_PIN.Items.Add("PA6");
            cb_PWMGX_PIN.Items.Add("PA7");
            cb_PWMGX_PIN.Items.Add("PB0");
            cb_PWMGX_PIN.Items.Add("PB1");
            cb_PWMGX_PIN.Items.Add("PB2");
            cb_PWMGX_PIN.Items.Add("PB3");
            cb_PWMGX_PIN.Items.Add("PB4");
            cb_PWMGX_PIN.Items.Add("PB5");
            cb_PWMGX_PIN.Items.Add("PB6");
            cb_PWMGX_PIN.Items.Add("PB7");
            panel_PWMG_EOSC.Visibility = Visibility.Collapsed;
            rd_PWMG_EOSC32K.IsChecked = true;
            rd_Series3.IsChecked = true;
        }
        #endregion
        #region PWMGX区域 系统时钟源选择事件
        /// <summary>
        /// Rebuilds the PWMG counter clock list. Unlike the TMX version, the IHRC branch never
        /// offers a direct EOSC entry, so its indices stop at 7. The order must match the index
        /// mapping in btn_Cal_PWMGXPWM_Click.
        /// </summary>
        private void cb_PWMG_SysclkSource_DropDownClosed(object sender, EventArgs e)
        {
            if (cb_PWMG_SysclkSource.Text == "IHRC")
            {
                cb_PWMG_ClockSource.Items.Clear();
                cb_PWMG_ClockSource.Items.Add("IHRC");

                cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/2）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/4）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/8）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/16）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/32）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（IHRC/64）");
            }
            else
            {
                cb_PWMG_ClockSource.Items.Clear();
                cb_PWMG_ClockSource.Items.Add("IHRC");
                cb_PWMG_ClockSource.Items.Add("EOSC");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（EOSC）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（EOSC/2）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（EOSC/4）");
                cb_PWMG_ClockSource.Items.Add("SYSCLK（EOSC/8）");
            }
        }
        #endregion
        #region PWMGX区域 使用外部振荡器复选框选择事件
        /// <summary>
        /// Adds EOSC only to the system clock list and shows the oscillator frequency choice. The
        /// counter clock list gains EOSC items only after EOSC is picked as the system clock.
        /// </summary>
        private void ck_PWMG_EOSC_Enable_Checked(object sender, RoutedEventArgs e)
        {
            panel_PWMG_EOSC.Visibility = Visibility.Visible;
            cb_PWMG_SysclkSource.Items.Add("EOSC");
        }

        /// <summary>
        /// Removes EOSC, returns the system clock to IHRC, and rebuilds the counter clock list
        /// through the drop-down handler, which does not use its null arguments.
        /// </summary>
        private void ck_PWMG_EOSC_Enable_Unchecked(object sender, RoutedEventArgs e)
        {
            panel_PWMG_EOSC.Visibility = Visibility.Collapsed;
            cb_PWMG_SysclkSource.Items.Remove("EOSC");
            cb_PWMG_SysclkSource.SelectedIndex = 0;
            cb_PWMG_SysclkSource_DropDownClosed(null, null);
        }
        #endregion
        #region PWMGX初始化计算 计算按钮事件
        /// <summary>
        /// Validates the PWMG inputs in the same order as the TMX handler and derives the clock fed
        /// to the generator. It asks PWMGXPWM for P, K, CB10_1, DB0 and DB10_1, then shows real
        /// values with errors. Finally it writes register setup text for the chosen generator and
        /// series.
        /// </summary>
        private void btn_Cal_PWMGXPWM_Click(object sender, RoutedEventArgs e)
        {
            Clear_PWMGX();
            // Same K/M expansion and the same inclusive 15 to 17 MHz range as the TMX block.
            string ihrc = tb_PWMG_IHRC.Text.ToUpper().Replace("K", "000").Replace("M", "000000");
            if (tb_PWMG_IHRC.Text.Trim() == string.Empty || Convert.ToDouble(ihrc) > 17000000 || Convert.ToDouble(ihrc) < 15000000)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the system clock source frequency!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查系统时钟源频率！");
                }

                Clear_PWMGX();
                tb_PWMG_IHRC.Focus();
                return;
            }

            
            if (cb_PWMG_ClockSource.Text == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the counter clock source!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查计数器时钟源！");
                }

                cb_PWMG_ClockSource.Focus();
                return;
            }

            if (cb_PWMGX_PIN.Text.Trim() == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the output pin!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查输出脚位！");
                }
                Clear_PWMGX();
                cb_PWMGX_PIN.Focus();
                return;
            }

            if (cb_PWMGX_Timer.Text.Trim() == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the counter!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查计数器...！");
                }
                Clear_PWMGX();
                cb_PWMGX_Timer.Focus();
                return;
            }

            // The duty must be above 0 and below 100 percent.
            if (tb_PWMG_PWMDuty.Text.Trim() == string.Empty || Convert.ToDouble(tb_PWMG_PWMDuty.Text) == 0 || Convert.ToDouble(tb_PWMG_PWMDuty.Text) >= 100)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the output PWM duty cycle!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查输出PWM占空比...！");
                }
                Clear_PWMGX();
                tb_PWMG_PWMDuty.Focus();
                return;
            }

            if (tb_PWMG_Frequency.Text.Trim() == string.Empty)
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Please check the output PWM frequency!");
                }
                else
                {
                    UMessageBox.Show("提示：", "请检查输出PWM频率...！");
                }
                Clear_PWMGX();
                tb_PWMG_Frequency.Focus();
                return;
            }
            double ihrcSourceHZ = Convert.ToDouble(ihrc);
            double sclkDouble=1;

            //计算系统时钟源频率
            if (cb_PWMG_SysclkSource.Text == "IHRC")
            {
                // IHRC branch: indices 0 and 1 give the full IHRC, and 2 to 6 divide it by 2, 4,
                // 8, 16 and 32; index 7, or any other index, divides by 64. Example: 16M at index
                // 3 gives 4000000 Hz.
                if (cb_PWMG_ClockSource.SelectedIndex == 0)
                {
                    //IHRC
                    sclkDouble = ihrcSourceHZ;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 1)
                {
                    //SYSCLK（IHRC）
                    sclkDouble = ihrcSourceHZ;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 2)
                {
                    //SYSCLK（IHRC/2）
                    sclkDouble = ihrcSourceHZ / 2;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 3)
                {
                    //SYSCLK（IHRC/4）
                    sclkDouble = ihrcSourceHZ / 4;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 4)
                {
                    //SYSCLK（IHRC/8）
                    sclkDouble = ihrcSourceHZ / 8;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 5)
                {
                    //SYSCLK（IHRC/16）
                    sclkDouble = ihrcSourceHZ / 16;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 6)
                {
                    //SYSCLK（IHRC/32）
                    sclkDouble = ihrcSourceHZ / 32;
                }
                else
                {
                    //SYSCLK（IHRC/64）
                    sclkDouble = ihrcSourceHZ / 64;
                }
            }
            else
            {
                // EOSC branch: the oscillator frequency comes from the radio buttons (32 kHz, 1
                // MHz, otherwise 4 MHz) and is divided as in the TMX block. Index 0 uses IHRC, 1
                // and 2 the full EOSC, 3 divides by 2, 4 by 4, and higher indices by 8. Example:
                // 32 kHz at index 3 gives 16000 Hz.
                double oscHZ;
                if (rd_PWMG_EOSC32K.IsChecked == true)
                {
                    oscHZ = 32 * 1000;
                }
                else if (rd_PWMG_EOSC1M.IsChecked == true)
                {
                    oscHZ = 1 * 1000000;
                }
                else
                {
                    oscHZ = 4 * 1000000;
                }
                if (cb_PWMG_ClockSource.SelectedIndex == 0)
                {
                    //IHRC
                    sclkDouble = ihrcSourceHZ;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 1)
                {
                    //EOSC
                    sclkDouble = oscHZ;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 2)
                {
                    //SYSCLK（EOSC）
                    sclkDouble = oscHZ;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 3)
                {
                    //SYSCLK（EOSC/2）
                    sclkDouble = oscHZ / 2;
                }
                else if (cb_PWMG_ClockSource.SelectedIndex == 4)
                {
                    //SYSCLK（EOSC/4）
                    sclkDouble = oscHZ / 4;
                }
                else
                {
                    //SYSCLK（EOSC/8）
                    sclkDouble = oscHZ / 8;
                }
            }


            // The target frequency gets K/M expansion and TryParse, because its box has no input
            // filter.
            string sgpwmHZText =  tb_PWMG_Frequency.Text.ToUpper().Replace("K", "000").Replace("M", "000000");
            if (!double.TryParse(sgpwmHZText, out double sgpwmOutputHz))
            {
                if (App.lang == Languages.EnUs)
                    EMessageBox.Show("Message:", "Incorrect input of output PWM frequency value!");
                else
                    UMessageBox.Show("提示：", "输出PWM频率的值输入有误...！");
                return;
            }
            // The calculation always runs with TimerE.PWMG0; the generator chosen in
            // cb_PWMGX_Timer only decides the register names in the generated text.
            TimerE timer = TimerE.PWMG0;
            // The duty is passed as a fraction: 25 becomes 0.25.
            double pwmg = Convert.ToDouble(tb_PWMG_PWMDuty.Text) / 100;
            Series series;
            // Radio buttons map to the calculator's series: rd_Series1 to Series1_4, rd_Series2 to
            // Series2, and anything else to Series3.
            if (rd_Series1.IsChecked == true)
            {
                series = Series.Series1_4;
            }
            else if (rd_Series2.IsChecked == true)
            {
                series = Series.Series2;
            }
            else
            {
                series = Series.Series3;
            }
            // A null result means no register values met the request; the else branch at the end
            // reports that.
            var objPWMGX = objPWMGXPWM.Cal_PWMGCUB(sclkDouble, sgpwmOutputHz, timer, series, pwmg);
            if (objPWMGX != null)
            {
                tb_PWMG_P.Text = objPWMGX.P.ToString();
                tb_PWMG_K.Text = objPWMGX.K.ToString();
                tb_PWMG_CB10_1.Text = objPWMGX.CB10_1.ToString();
                tb_PWMG_DB0.Text = objPWMGX.DB0.ToString();
                tb_PWMG_DB10_1.Text = objPWMGX.DB10_1.ToString();
                // The real frequency uses the clock, the series and the chosen P, K and CB10_1.
                // The error is |real - target| / target * 100 and is flagged above 1 percent.
                // Example: target 1000 and real 1012 give 1.2, which turns both boxes yellow with
                // red text.
                tb_PWMG_RealFrequency.Text = objPWMGXPWM.Cal_RealFrequency(sclkDouble, timer, series, objPWMGX.P, objPWMGX.K, objPWMGX.CB10_1).ToString();
                double frequency_err = Math.Abs(Convert.ToDouble(tb_PWMG_RealFrequency.Text) - Convert.ToDouble(sgpwmHZText)) / Convert.ToDouble(sgpwmHZText) * 100;
                tb_PWMG_Frequency_err.Text = Math.Round(frequency_err, 2, MidpointRounding.AwayFromZero).ToString();
                if (frequency_err > 1)
                {
                    tb_PWMG_RealFrequency.Background = new SolidColorBrush(Colors.Yellow);
                    tb_PWMG_RealFrequency.Foreground = new SolidColorBrush(Colors.Red);
                    tb_PWMG_Frequency_err.Background = new SolidColorBrush(Colors.Yellow);
                    tb_PWMG_Frequency_err.Foreground = new SolidColorBrush(Colors.Red);
                }
                else
                {
                    tb_PWMG_RealFrequency.Background = new SolidColorBrush(Colors.White);
                    tb_PWMG_RealFrequency.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                    tb_PWMG_Frequency_err.Background = new SolidColorBrush(Colors.White);
                    tb_PWMG_Frequency_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                }
                // The real duty comes from DB10_1, DB0 and CB10_1. Its error is relative to the
                // requested duty and uses the same 1 percent threshold.
                tb_PWMG_RealPWMDuty.Text = objPWMGXPWM.Cal_RealDuty(objPWMGX.DB10_1, objPWMGX.DB0, objPWMGX.CB10_1).ToString();
                double duty_err = Math.Abs(Convert.ToDouble(tb_PWMG_RealPWMDuty.Text) - Convert.ToDouble(tb_PWMG_PWMDuty.Text)) / Convert.ToDouble(tb_PWMG_PWMDuty.Text) * 100;
                tb_PWMG_PWMDuty_err.Text = Math.Round(duty_err, 2, MidpointRounding.AwayFromZero).ToString();
                if (duty_err > 1)
                {
                    tb_PWMG_RealPWMDuty.Background = new SolidColorBrush(Colors.Yellow);
                    tb_PWMG_RealPWMDuty.Foreground = new SolidColorBrush(Colors.Red);
                    tb_PWMG_PWMDuty_err.Background = new SolidColorBrush(Colors.Yellow);
                    tb_PWMG_PWMDuty_err.Foreground = new SolidColorBrush(Colors.Red);
                }
                else
                {
                    tb_PWMG_RealPWMDuty.Background = new SolidColorBrush(Colors.White);
                    tb_PWMG_RealPWMDuty.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                    tb_PWMG_PWMDuty_err.Background = new SolidColorBrush(Colors.White);
                    tb_PWMG_PWMDuty_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
                }


                // Collects the setup text; lines are joined with \r\n, and the last line written
                // has none.
                StringBuilder s = new StringBuilder();
                // dtl and cubl are templates edited by character index, where index 2 is the
                // first bit after "0b". Changing their layout moves every Remove/Insert position
                // below.
                string dtl = "0b000_00000", dth = "0b", cubl = "0b00_000000", cubh = "0b";
                // Series1 and Series2 write a shared PWMGCLK prescaler line and the shared
                // PWMGCUBL/PWMGCUBH pair. Series3 instead writes a per-generator PWMGxS line with
                // P and K, and per-generator CUB registers, so K appears only in Series3 text.
                if (rd_Series1.IsChecked == true || rd_Series2.IsChecked == true)
                {
                    if (cb_PWMGX_Timer.SelectedIndex == 0)
                    {
                        // Items starting with IHRC give the IHRC keyword; every other item,
                        // including the direct EOSC entry, gives SYSCLK. Any item whose text
                        // contains EOSC also adds an EOSCR line with the oscillator frequency,
                        // including the divided SYSCLK（EOSC/n） items.
                        if (cb_PWMG_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ PWMGCLK Enable,/" + tb_PWMG_P.Text + ",IHRC;\r\n");
                        }
                        else
                        {
                            if (cb_PWMG_ClockSource.Text.Contains("EOSC"))
                            {
                                if (rd_PWMG_EOSC32K.IsChecked == true)
                                    s.Append("$ EOSCR Enable,32KHz;\r\n");
                                else if (rd_PWMG_EOSC1M.IsChecked == true)
                                    s.Append("$ EOSCR Enable,1MHz;\r\n");
                                else
                                    s.Append("$ EOSCR Enable,4MHz;\r\n");
                            }
                            s.Append("$ PWMGCLK Enable,/" + tb_PWMG_P.Text + ",SYSCLK;\r\n");
                        }

                        // Series1 writes the PWMGxC line without the word Enable; Series2 includes
                        // it.
                        if (rd_Series1.IsChecked == true)
                        {
                            s.Append("$ PWMG0C PWMG0," + cb_PWMGX_PIN.Text + ";\r\n");
                        }
                        else
                        {
                            s.Append("$ PWMG0C Enable,PWMG0," + cb_PWMGX_PIN.Text + ";\r\n");
                        }

                        //PWMGXDT(10bit) 系统时钟周期个数

                        if (tb_PWMG_DB0.Text == "1")
                        {
                            // DB0 is written at index 4 of dtl, the third bit after "0b", before
                            // the low bits are placed; the Remove/Insert at indices 2 and 3 that
                            // follows leaves index 4 untouched. Example: DB0 = 1 turns
                            // "0b000_00000" into "0b001_00000".
                            dtl = dtl.Remove(4, 1).Insert(4, "1");
                        }
                        // DB10_1 is split into two parts. Its low two bits go to dtl indices 2 and
                        // 3, and the remaining high bits are padded to eight with an underscore
                        // after four. Example: DB10_1 = 150 is "10010110": dtl becomes
                        // "0b101_00000" when DB0 is 1, and the high part "100101" becomes
                        // "0b0010_0101" for dth.
                        string DB10_1Bin = Convert.ToString(Convert.ToInt32(tb_PWMG_DB10_1.Text), 2).PadLeft(8, '0');
                        dtl = dtl.Remove(2, 2).Insert(2, DB10_1Bin.Substring(DB10_1Bin.Length - 2, 2));
                        dth = dth + DB10_1Bin.Substring(0, DB10_1Bin.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMG0DTL = " + dtl + ";\r\n");
                        s.Append("PWMG0DTH = " + dth + ";\r\n");
                        //PWMGXCUB(10bit)  系统时钟周期个数
                        string CB10_1 = Convert.ToString(Convert.ToInt32(tb_PWMG_CB10_1.Text), 2).PadLeft(8, '0');
                        // CB10_1 is split the same way, with the low two bits at cubl indices 2
                        // and 3 and the high bits in cubh. Example: 1023 gives "0b11_000000" and
                        // "0b1111_1111"; 0 gives "0b00_000000" and "0b0000_0000".
                        cubl = cubl.Remove(2, 2).Insert(2, CB10_1.Substring(CB10_1.Length - 2, 2));
                        cubh = cubh + CB10_1.Substring(0, CB10_1.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMGCUBL = " + cubl + ";\r\n");
                        s.Append("PWMGCUBH = " + cubh + ";");
                        tb_PWMGX_Code.Text = s.ToString();
                    }
                    else if (cb_PWMGX_Timer.SelectedIndex == 1)
                    {
                        // Same as the PWMG0 branch, with PWMG1 in the PWMGxC line and the DT
                        // register names; CUBL and CUBH stay shared.
                        if (cb_PWMG_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ PWMGCLK Enable,/" + tb_PWMG_P.Text + ",IHRC;\r\n");
                        }
                        else
                        {
                            if (cb_PWMG_ClockSource.Text.Contains("EOSC"))
                            {
                                if (rd_PWMG_EOSC32K.IsChecked == true)
                                    s.Append("$ EOSCR Enable,32KHz;\r\n");
                                else if (rd_PWMG_EOSC1M.IsChecked == true)
                                    s.Append("$ EOSCR Enable,1MHz;\r\n");
                                else
                                    s.Append("$ EOSCR Enable,4MHz;\r\n");
                            }
                            s.Append("$ PWMGCLK Enable,/" + tb_PWMG_P.Text + ",SYSCLK;\r\n");
                        }


                        if (rd_Series1.IsChecked == true)
                        {
                            s.Append("$ PWMG1C PWMG1," + cb_PWMGX_PIN.Text + ";\r\n");
                        }
                        else
                        {
                            s.Append("$ PWMG1C Enable,PWMG1," + cb_PWMGX_PIN.Text + ";\r\n");
                        }



                        //PWMGXDT(10bit) 系统时钟周期个数
                        if (tb_PWMG_DB0.Text == "1")
                        {
                            dtl = dtl.Remove(4, 1).Insert(4, "1");
                        }
                        string DB10_1Bin = Convert.ToString(Convert.ToInt32(tb_PWMG_DB10_1.Text), 2).PadLeft(8, '0');
                        dtl = dtl.Remove(2, 2).Insert(2, DB10_1Bin.Substring(DB10_1Bin.Length - 2, 2));
                        dth = dth + DB10_1Bin.Substring(0, DB10_1Bin.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMG1DTL = " + dtl + ";\r\n");
                        s.Append("PWMG1DTH = " + dth + ";\r\n");
                        //PWMGXCUB(10bit)  系统时钟周期个数
                        string CB10_1 = Convert.ToString(Convert.ToInt32(tb_PWMG_CB10_1.Text), 2).PadLeft(8, '0');
                        cubl = cubl.Remove(2, 2).Insert(2, CB10_1.Substring(CB10_1.Length - 2, 2));
                        cubh = cubh + CB10_1.Substring(0, CB10_1.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMGCUBL = " + cubl + ";\r\n");
                        s.Append("PWMGCUBH = " + cubh + ";");

                        tb_PWMGX_Code.Text = s.ToString();
                    }
                    else
                    {
                        // Same as the PWMG0 branch, with PWMG2 in the PWMGxC line and the DT
                        // register names.
                        if (cb_PWMG_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ PWMGCLK Enable,/" + tb_PWMG_P.Text + ",IHRC;\r\n");
                        }
                        else
                        {
                            if (cb_PWMG_ClockSource.Text.Contains("EOSC"))
                            {
                                if (rd_PWMG_EOSC32K.IsChecked == true)
                                    s.Append("$ EOSCR Enable,32KHz;\r\n");
                                else if (rd_PWMG_EOSC1M.IsChecked == true)
                                    s.Append("$ EOSCR Enable,1MHz;\r\n");
                                else
                                    s.Append("$ EOSCR Enable,4MHz;\r\n");
                            }
                            s.Append("$ PWMGCLK Enable,/" + tb_PWMG_P.Text + ",SYSCLK;\r\n");
                        }
                        if (rd_Series1.IsChecked == true)
                        {
                            s.Append("$ PWMG2C PWMG2," + cb_PWMGX_PIN.Text + ";\r\n");
                        }
                        else
                        {
                            s.Append("$ PWMG2C Enable,PWMG2," + cb_PWMGX_PIN.Text + ";\r\n");
                        }
                        //PWMGXDT(10bit) 系统时钟周期个数
                        if (tb_PWMG_DB0.Text == "1")
                        {
                            dtl = dtl.Remove(4, 1).Insert(4, "1");
                        }
                        string DB10_1Bin = Convert.ToString(Convert.ToInt32(tb_PWMG_DB10_1.Text), 2).PadLeft(8, '0');
                        dtl = dtl.Remove(2, 2).Insert(2, DB10_1Bin.Substring(DB10_1Bin.Length - 2, 2));
                        dth = dth + DB10_1Bin.Substring(0, DB10_1Bin.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMG2DTL = " + dtl + ";\r\n");
                        s.Append("PWMG2DTH = " + dth + ";\r\n");
                        //PWMGXCUB(10bit)  系统时钟周期个数
                        string CB10_1 = Convert.ToString(Convert.ToInt32(tb_PWMG_CB10_1.Text), 2).PadLeft(8, '0');
                        cubl = cubl.Remove(2, 2).Insert(2, CB10_1.Substring(CB10_1.Length - 2, 2));
                        cubh = cubh + CB10_1.Substring(0, CB10_1.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMGCUBL = " + cubl + ";\r\n");
                        s.Append("PWMGCUBH = " + cubh + ";");

                        tb_PWMGX_Code.Text = s.ToString();
                    }

                }
                else
                {
                    // Series3: the PWMGxC line itself carries pin and clock keyword, so no PWMGCLK
                    // line is written; the EOSCR rule is the same as above.
                    if (cb_PWMGX_Timer.SelectedIndex == 0)
                    {
                        if (cb_PWMG_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ PWMG0C Enable," + cb_PWMGX_PIN.Text + ",IHRC;\r\n");
                        }
                        else
                        {
                            if (cb_PWMG_ClockSource.Text.Contains("EOSC"))
                            {
                                if (rd_PWMG_EOSC32K.IsChecked == true)
                                    s.Append("$ EOSCR Enable,32KHz;\r\n");
                                else if (rd_PWMG_EOSC1M.IsChecked == true)
                                    s.Append("$ EOSCR Enable,1MHz;\r\n");
                                else
                                    s.Append("$ EOSCR Enable,4MHz;\r\n");
                            }
                            s.Append("$ PWMG0C Enable," + cb_PWMGX_PIN.Text + ",SYSCLK;\r\n");
                        }

                        // The PWMGxS line carries both dividers, P and K; this is the only place
                        // the generated text uses K.
                        s.Append("$ PWMG0S /" + tb_PWMG_P.Text + ",/" + tb_PWMG_K.Text + ";\r\n");
                        //PWMGXDT(10bit) 系统时钟周期个数
                        if (tb_PWMG_DB0.Text == "1")
                        {
                            dtl = dtl.Remove(4, 1).Insert(4, "1");
                        }
                        string DB10_1Bin = Convert.ToString(Convert.ToInt32(tb_PWMG_DB10_1.Text), 2).PadLeft(8, '0');
                        dtl = dtl.Remove(2, 2).Insert(2, DB10_1Bin.Substring(DB10_1Bin.Length - 2, 2));
                        dth = dth + DB10_1Bin.Substring(0, DB10_1Bin.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMG0DTL = " + dtl + ";\r\n");
                        s.Append("PWMG0DTH = " + dth + ";\r\n");
                        //PWMGXCUB(10bit)  系统时钟周期个数
                        string CB10_1 = Convert.ToString(Convert.ToInt32(tb_PWMG_CB10_1.Text), 2).PadLeft(8, '0');
                        cubl = cubl.Remove(2, 2).Insert(2, CB10_1.Substring(CB10_1.Length - 2, 2));
                        cubh = cubh + CB10_1.Substring(0, CB10_1.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        // Series3 writes per-generator CUB register names, such as PWMG0CUBL and
                        // PWMG0CUBH, instead of the shared pair.
                        s.Append("PWMG0CUBL = " + cubl + ";\r\n");
                        s.Append("PWMG0CUBH = " + cubh + ";");
                        tb_PWMGX_Code.Text = s.ToString();
                    }
                    else if (cb_PWMGX_Timer.SelectedIndex == 1)
                    {
                        // Same as the Series3 PWMG0 branch, with PWMG1 names throughout.
                        if (cb_PWMG_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ PWMG1C Enable," + cb_PWMGX_PIN.Text + ",IHRC;\r\n");
                        }
                        else
                        {
                            if (cb_PWMG_ClockSource.Text.Contains("EOSC"))
                            {
                                if (rd_PWMG_EOSC32K.IsChecked == true)
                                    s.Append("$ EOSCR Enable,32KHz;\r\n");
                                else if (rd_PWMG_EOSC1M.IsChecked == true)
                                    s.Append("$ EOSCR Enable,1MHz;\r\n");
                                else
                                    s.Append("$ EOSCR Enable,4MHz;\r\n");
                            }
                            s.Append("$ PWMG1C Enable," + cb_PWMGX_PIN.Text + ",SYSCLK;\r\n");
                        }
                            s.Append("$ PWMG1S /" + tb_PWMG_P.Text + ",/" + tb_PWMG_K.Text + ";\r\n");
                        //PWMGXDT(10bit) 系统时钟周期个数
                                            
                        if (tb_PWMG_DB0.Text == "1")
                        {
                            dtl = dtl.Remove(4, 1).Insert(4, "1");
                        }
                        string DB10_1Bin = Convert.ToString(Convert.ToInt32(tb_PWMG_DB10_1.Text), 2).PadLeft(8, '0');
                        dtl = dtl.Remove(2, 2).Insert(2, DB10_1Bin.Substring(DB10_1Bin.Length - 2, 2));
                        dth = dth + DB10_1Bin.Substring(0, DB10_1Bin.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMG1DTL = " + dtl + ";\r\n");
                        s.Append("PWMG1DTH = " + dth + ";\r\n");
                        //PWMGXCUB(10bit)  系统时钟周期个数
                        string CB10_1 = Convert.ToString(Convert.ToInt32(tb_PWMG_CB10_1.Text), 2).PadLeft(8, '0');
                        cubl = cubl.Remove(2, 2).Insert(2, CB10_1.Substring(CB10_1.Length - 2, 2));
                        cubh = cubh + CB10_1.Substring(0, CB10_1.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMG1CUBL = " + cubl + ";\r\n");
                        s.Append("PWMG1CUBH = " + cubh + ";");
                        tb_PWMGX_Code.Text = s.ToString();
                    }
                    else
                    {
                        // Same as the Series3 PWMG0 branch, with PWMG2 names throughout.
                        if (cb_PWMG_ClockSource.Text.StartsWith("IHRC"))
                        {
                            s.Append("$ PWMG2C Enable," + cb_PWMGX_PIN.Text + ",IHRC;\r\n");
                        }
                        else
                        {
                            if (cb_PWMG_ClockSource.Text.Contains("EOSC"))
                            {
                                if (rd_PWMG_EOSC32K.IsChecked == true)
                                    s.Append("$ EOSCR Enable,32KHz;\r\n");
                                else if (rd_PWMG_EOSC1M.IsChecked == true)
                                    s.Append("$ EOSCR Enable,1MHz;\r\n");
                                else
                                    s.Append("$ EOSCR Enable,4MHz;\r\n");
                            }
                            s.Append("$ PWMG2C Enable," + cb_PWMGX_PIN.Text + ",SYSCLK;\r\n");
                        }
                        s.Append("$ PWMG2S /" + tb_PWMG_P.Text + ",/" + tb_PWMG_K.Text + ";\r\n");
                        //PWMGXDT(10bit) 系统时钟周期个数
                        
                        if (tb_PWMG_DB0.Text == "1")
                        {
                            dtl = dtl.Remove(4, 1).Insert(4, "1");
                        }
                        string DB10_1Bin = Convert.ToString(Convert.ToInt32(tb_PWMG_DB10_1.Text), 2).PadLeft(8, '0');
                        dtl = dtl.Remove(2, 2).Insert(2, DB10_1Bin.Substring(DB10_1Bin.Length - 2, 2));
                        dth = dth + DB10_1Bin.Substring(0, DB10_1Bin.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMG2DTL = " + dtl + ";\r\n");
                        s.Append("PWMG2DTH = " + dth + ";\r\n");
                        //PWMGXCUB(10bit)  系统时钟周期个数
                        string CB10_1 = Convert.ToString(Convert.ToInt32(tb_PWMG_CB10_1.Text), 2).PadLeft(8, '0');
                        cubl = cubl.Remove(2, 2).Insert(2, CB10_1.Substring(CB10_1.Length - 2, 2));
                        cubh = cubh + CB10_1.Substring(0, CB10_1.Length - 2).PadLeft(8, '0').Insert(4, "_");
                        s.Append("PWMG2CUBL = " + cubl + ";\r\n");
                        s.Append("PWMG2CUBH = " + cubh + ";");
                        tb_PWMGX_Code.Text = s.ToString();
                    }
                }
            }
            else
            {
                // Reached when Cal_PWMGCUB returns null; the result boxes stay empty because
                // Clear_PWMGX ran at the start.
                if (App.lang == Languages.EnUs)
                    EMessageBox.Show("Message:", "Unable to get the required value!");
                else
                    UMessageBox.Show("提示：", "无法取到符合要求的值...！");
            }
        }
        #endregion
        #region PWMGX初始化计算 清除按钮事件
        /// <summary>
        /// Empties every PWMG result box, including the DB and CB fields that the code generator
        /// reads back, and resets both highlighted pairs. It is called at the start of each
        /// calculation, on several failed checks, and by the clear button.
        /// </summary>
        private void Clear_PWMGX()
        {
            tb_PWMG_DB0.Clear();
            tb_PWMG_DB10_1.Clear();
            tb_PWMG_RealPWMDuty.Clear();
            tb_PWMG_PWMDuty_err.Clear();
            tb_PWMG_P.Clear();
            tb_PWMG_K.Clear();
            tb_PWMG_CB10_1.Clear();
            tb_PWMG_RealFrequency.Clear();
            tb_PWMG_Frequency_err.Clear();
            tb_PWMGX_Code.Clear();
            tb_PWMG_RealFrequency.Background = new SolidColorBrush(Colors.White);
            tb_PWMG_RealFrequency.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
            tb_PWMG_Frequency_err.Background = new SolidColorBrush(Colors.White);
            tb_PWMG_Frequency_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
            tb_PWMG_RealPWMDuty.Background = new SolidColorBrush(Colors.White);
            tb_PWMG_RealPWMDuty.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
            tb_PWMG_PWMDuty_err.Background = new SolidColorBrush(Colors.White);
            tb_PWMG_PWMDuty_err.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 86, 111));
        }
        private void btn_Clear_PWMGXPWM_Click(object sender, RoutedEventArgs e)
        {
            Clear_PWMGX();
        }
        #endregion
        #region PWMGX初始化计算 只允许输入正整数
        /// <summary>
        /// Same filter as the TMX clock box: a typed chunk passes only if it is all digits or all
        /// K/M letters.
        /// </summary>
        private void tb_PWMG_IHRC_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("^[kKmM]+$");
            Regex re1 = new Regex("^[0-9]*$");
            if (!re.IsMatch(e.Text) && !re1.IsMatch(e.Text))
            {
                e.Handled = true;
                return;
            }
            e.Handled = false;
        }
        /// <summary>
        /// Only digits pass, so a typed duty is always a whole percent.
        /// </summary>
        private void tb_PWMG_PWMDuty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex re = new Regex("^[0-9]*$");//是数字
            e.Handled = !re.IsMatch(e.Text);
        }
        /// <summary>
        /// No filter is applied; the calculate handler's TryParse checks the value.
        /// </summary>
        private void tb_PWMG_Frequency_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }
        #endregion

        #endregion
        /// <summary>
        /// Switches to the explanation tab, whose text box was filled from the embedded resource in
        /// the constructor.
        /// </summary>
        private void btn_Explain_Click(object sender, RoutedEventArgs e)
        {
            tab_Explain.IsSelected = true;
        }

        
        /// <summary>
        /// K is shown only for Series3, the only series whose generated text uses K.
        /// </summary>
        private void rd_Series3_Checked(object sender, RoutedEventArgs e)
        {
            if(rd_Series3.IsChecked==true)
            {
                tb_K.Visibility = Visibility.Visible;
                tb_PWMG_K.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Series1 hides K, because its generated text has no PWMGxS line.
        /// </summary>
        private void rd_Series1_Checked(object sender, RoutedEventArgs e)
        {
            if (rd_Series1.IsChecked == true)
            {
                tb_K.Visibility = Visibility.Collapsed;
                tb_PWMG_K.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Series2 hides K for the same reason as Series1.
        /// </summary>
        private void rd_Series2_Checked(object sender, RoutedEventArgs e)
        {
            if (rd_Series2.IsChecked == true)
            {
                tb_K.Visibility = Visibility.Collapsed;
                tb_PWMG_K.Visibility = Visibility.Collapsed;
            }
        }
    }
}
