/*
 * Works out timer settings for a chosen timer, clock source and delay, then shows an analysis and
 * generated MiniC setup and interrupt code in two text boxes. Window_Init fills the combo boxes
 * and text panels, and the calculate button drives the work. Handle_CLK turns the frequency text
 * into CLK in Hz, and Handle_Timer turns the delay text into Timer_xus in microseconds. Then
 * handle_Timer16 or handle_Timer2 searches for a divider and count whose period Timer_Base,
 * repeated Timer_loop times, comes close to the delay. The helpers pass results through the shared
 * fields CLK, Timer_xus, Timer_Base, Timer_loop and error_flag, so on each click they must run in
 * that order. handle_Timer2 serves both the Timer2 and Timer3 choices and hands its result to
 * Timer2_Display or Timer3_Display, which emit matching code for their own registers.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace WPF20201123.ToolAssitants.Timer_Cal
{
    /// <summary>
    /// UC_Timer.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Timer : UserControl
    {
        #region 窗体初始化
        /// <summary>
        /// Puts the whole form back to its starting state, including Timer_Base and Timer_xus at
        /// 10us. The constructor and the clear button both call it, so any new control default
        /// belongs here.
        /// </summary>
        private void Window_Init()
        {
            Timer_Base = 10;
            Timer_xus = 10;
            cb_Times.Items.Clear();
            // Builds the delay list in rising order: 10-99us in steps of 1, 100-900us, 1-99ms,
            // 100-900ms, 1-59s, 1-59min and 1-24h. Each entry ends in a suffix that Handle_Timer
            // parses back, so new entries must use us, ms, s, min or h or they will be refused.
            for (int i = 10; i < 100; i++)
            {
                cb_Times.Items.Add(i.ToString() + "us");
            }
            for (int i = 100; i < 1000; i += 100)
            {
                cb_Times.Items.Add(i.ToString() + "us");
            }
            for (int i = 1; i < 100; i++)
            {
                cb_Times.Items.Add(i.ToString() + "ms");
            }
            for (int i = 100; i < 1000; i += 100)
            {
                cb_Times.Items.Add(i.ToString() + "ms");
            }
            for (int i = 1; i < 60; i++)
            {
                cb_Times.Items.Add(i.ToString() + "s");
            }
            for (int i = 1; i < 60; i++)
            {
                cb_Times.Items.Add(i.ToString() + "min");
            }
            for (int i = 1; i <= 24; i++)
            {
                cb_Times.Items.Add(i.ToString() + "h");
            }
            // Sets the text rather than an index, because later code only reads cb_Times.Text.
            cb_Times.Text = "1ms";

            // The click handler and handle_Timer2 match these three names literally, so renaming
            // an entry changes which calculation runs.
            cb_TimerSelector.Items.Clear();
            cb_TimerSelector.Items.Add("Timer16");
            cb_TimerSelector.Items.Add("Timer2");
            cb_TimerSelector.Items.Add("Timer3");
            cb_TimerSelector.SelectedIndex = 0;

            // Source names go into the generated code unchanged, except the crystal entry, which
            // each code generator replaces with EOSC. Handle_CLK also compares against "IHRC" by
            // name.
            cb_SourceSelector.Items.Clear();
            cb_SourceSelector.Items.Add("IHRC");
            cb_SourceSelector.Items.Add("SYSCLK");
            cb_SourceSelector.Items.Add("ILRC");
            cb_SourceSelector.Items.Add("XTL(晶振)");
            cb_SourceSelector.SelectedIndex = 0;

            // Same IHRC list that cb_SourceSelector_SelectionChanged builds, with 16M selected.
            cb_SourceFrequency.Items.Clear();
            cb_SourceFrequency.Items.Add("15M");
            cb_SourceFrequency.Items.Add("16M");
            cb_SourceFrequency.Items.Add("17M");
            cb_SourceFrequency.SelectedIndex = 1;

            // Restores the normal look, because the error paths turn this box red and raise the
            // font to 20.
            tb_Analyze.FontSize = 14;
            if (App.lang == Languages.EnUs)
            {
                tb_Analyze.Text = "Analysis:\n";
            }
            else
            {
                tb_Analyze.Text = "参数分析：\n";
            }
            tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

            if (App.lang == Languages.EnUs)
            {
                tb_Code.Text = "MiniC Code:\n";
            }
            else
            {
                tb_Code.Text = "MinC代码段：\n";
            }
        }
        #endregion

        /// <summary>
        /// Clock frequency in Hz written by Handle_CLK. It stays -1 when the last text had no
        /// recognised suffix or failed to parse.
        /// </summary>
        double CLK = -1;
        /// <summary>
        /// Period of one timer interrupt in microseconds, as chosen by the last calculation. The
        /// display code shows it in ms once it reaches 1000.
        /// </summary>
        double Timer_Base = 10;
        /// <summary>
        /// Requested delay in microseconds, written by Handle_Timer and read by the click handler.
        /// </summary>
        double Timer_xus = 10;
        /// <summary>
        /// How many interrupts of Timer_Base make up the delay, rounded to nearest and at least 1
        /// after each plan. Above 1, the generated code counts interrupts in a variable sized to
        /// hold this value.
        /// </summary>
        long Timer_loop;
        

        public UC_Timer()
        {
            // The controls must exist before Window_Init fills them.
            InitializeComponent();
            // 窗体初始化
            Window_Init();
        }

        #region 选择改变时
        /// <summary>
        /// Writes the chosen entry's name back into Text, because the click handler and
        /// handle_Timer2 branch on cb_TimerSelector.Text, not on the index.
        /// </summary>
        private void cb_TimerSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (cb_TimerSelector.SelectedIndex)
            {
                case 0:
                    cb_TimerSelector.Text = "Timer16";
                    break;

                case 1:
                    cb_TimerSelector.Text = "Timer2";
                    break;

                case 2:
                    cb_TimerSelector.Text = "Timer3";
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the frequency list for the chosen clock source and selects a default, so the
        /// list only offers frequencies for that source.
        /// </summary>
        private void cb_SourceSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = cb_SourceSelector.SelectedIndex;
            switch (index)
            {
                case 0:
                    cb_SourceFrequency.Items.Clear();
                    cb_SourceFrequency.Items.Add("15M");
                    cb_SourceFrequency.Items.Add("16M");
                    cb_SourceFrequency.Items.Add("17M");
                    cb_SourceFrequency.SelectedIndex = 1;
                    break;

                // SYSCLK list from 8M down to 250K, with 8M selected.
                case 1:
                    cb_SourceFrequency.Items.Clear();
                    cb_SourceFrequency.Items.Add("8M");
                    cb_SourceFrequency.Items.Add("4M");
                    cb_SourceFrequency.Items.Add("2M");
                    cb_SourceFrequency.Items.Add("1M");
                    cb_SourceFrequency.Items.Add("500K");
                    cb_SourceFrequency.Items.Add("250K");
                    cb_SourceFrequency.SelectedIndex = 0;
                    break;

                // ILRC offers 30K to 120K in 1K steps, which is 91 entries; index 20 selects 50K.
                case 2:
                    cb_SourceFrequency.Items.Clear();
                    for (int i = 0; i <= 90; i++)
                    {
                        cb_SourceFrequency.Items.Add((30 + i).ToString() + "K");
                    }
                    cb_SourceFrequency.SelectedIndex = 20;
                    break;

                // Crystal choices. Index 0 is 32.768K, which Handle_CLK reads as 32768 Hz and
                // which falls in the low-drive EOSCR band of the code generators.
                case 3:
                    cb_SourceFrequency.Items.Clear();
                    cb_SourceFrequency.Items.Add("32.768K");
                    cb_SourceFrequency.Items.Add("1M");
                    cb_SourceFrequency.Items.Add("4M");
                    cb_SourceFrequency.SelectedIndex = 0;
                    break;
            }
        }
        /// <summary>
        /// Set by Handle_CLK, Handle_Timer and their error paths. The click handler clears it
        /// before each run and stops as soon as it becomes true.
        /// </summary>
        bool error_flag = false;
        /// <summary>
        /// Parses a frequency text such as "16M", "500K" or "32.768K" into Hz, stores it in CLK and
        /// returns it. M multiplies by 1,000,000, K by 1,000 and HZ by 1, so "500K" gives 500,000.
        /// Text that matches none of them leaves CLK at -1 without an error.
        /// </summary>
        private double Handle_CLK(string e)//获取时钟源时钟
        {

            try
            {
                // Cleared first, so a failed parse leaves -1 instead of the previous run's
                // frequency.
                CLK = -1;

                if (e.ToUpper().Contains("M"))
                {
                    // Upper-casing first lets "16m" and "16M" parse alike.
                    e = e.ToUpper().Replace("M", "");
                    CLK = Convert.ToDouble(e) * 1000000;
                }
                // Tested on the text as already stripped of M, so each check sees what the earlier
                // ones left.
                if (e.ToUpper().Contains("K"))
                {
                    e = e.ToUpper().Replace("K", "");
                    CLK = Convert.ToDouble(e) * 1000;
                }
                if (e.ToUpper().Contains("HZ"))
                {
                    e = e.ToUpper().Replace("HZ", "");
                    CLK = Convert.ToDouble(e);
                }
            }
            catch
            {
                tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                if (App.lang == Languages.EnUs)
                {
                    tb_Analyze.Text = "Clock source frequency unrecognized!!!\n";
                }
                else
                {
                    tb_Analyze.Text = "时钟源频率无法识别!!!\n";
                }
                error_flag = true;
            }

            // IHRC is range-checked after parsing, from 15,000,000 to 17,000,000 Hz inclusive. A
            // -1 from a failed parse is also outside this range, so with IHRC selected this
            // message replaces the parse message.
            if (cb_SourceSelector.Text == "IHRC")
            {
                if ((CLK > 17000000) || (CLK < 15000000))
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "Error: The clock source IHRC frequency cannot be " + cb_SourceFrequency.Text + " !!!\n";
                        tb_Analyze.Text += "IHRC frequency must be between 15-17M !!!\n";
                    }
                    else
                    {
                        tb_Analyze.Text = "ERROR：时钟源IHRC的频率不能是 " + cb_SourceFrequency.Text + " !!!\n";
                        tb_Analyze.Text += "IHRC的频率必须在15-17M之间 !!!\n";
                    }
                    error_flag = true;
                }
            }
            // The click handler does not use this return value; it reads CLK and error_flag
            // instead.
            return CLK;
        }//end 获取时钟源频率

        /// <summary>
        /// 分析Timer周期
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private double Handle_Timer(string e)//获取定时时间周期
        {
            // Converts a delay text with a unit suffix into microseconds in Timer_xus. On failure
            // it sets error_flag, shows a red message and returns 0. The field is reset first so
            // that a value from the last run is not reused.
            Timer_xus = 10;
            string text = e;
            // Suffixes that overlap are tested longest first: US and MS come before S, because
            // "10US" and "5MS" both end in S. MIN ends in N, so its place after S does no harm.
            if (text.ToUpper().EndsWith("US"))
            {

                // Replace removes every occurrence, not only the trailing one, before the number
                // is parsed.
                text = text.ToUpper().Replace("US", "");
                // TryParse writes 0 to Timer_xus on failure, but the method returns before that
                // value is used.
                if (double.TryParse(text, out Timer_xus) == false)
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "The timing time is incorrect, or the timing unit cannot be identified!!!\n";
                    }
                    else
                    {
                        tb_Analyze.Text = "定时时间有误，或定时单位无法识别!!!\n";
                    }
                    error_flag = true;
                    return 0;
                }

            }
            else if (text.ToUpper().EndsWith("MS"))
            {
                // The number is scaled after parsing, so "5ms" and "0.5ms" give 5000us and 500us.
                text = text.ToUpper().Replace("MS", "");
                if (double.TryParse(text, out Timer_xus) == false)
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "Timing time is wrong, or the timing unit cannot be identified!!!\n";
                    }
                    else
                    {
                        tb_Analyze.Text = "定时时间有误，或定时单位无法识别!!!\n";
                    }
                    error_flag = true;
                    return 0;
                }
                Timer_xus = Timer_xus * 1000;
            }
            else if (text.ToUpper().EndsWith("S"))
            {
                text = text.ToUpper().Replace("S", "");
                if (double.TryParse(text, out Timer_xus) == false)
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "Timing time is wrong, or the timing unit cannot be identified!!!\n";
                    }
                    else
                    {
                        tb_Analyze.Text = "定时时间有误，或定时单位无法识别!!!\n";
                    }
                    error_flag = true;
                    return 0;
                }
                // Seconds: 2s gives 2,000,000us.
                Timer_xus = Timer_xus * 1000000;
            }
            else if (text.ToUpper().EndsWith("MIN"))
            {
                text = text.ToUpper().Replace("MIN", "");
                if (double.TryParse(text, out Timer_xus) == false)
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "The timing time is incorrect, or the timing unit cannot be identified!!!\n";
                    }
                    else
                    {
                        tb_Analyze.Text = "定时时间有误，或定时单位无法识别!!!\n";
                    }
                    error_flag = true;
                    return 0;
                }
                // Minutes: 1min gives 60,000,000us.
                Timer_xus = Timer_xus * 1000000 * 60;

            }
            else if (text.ToUpper().EndsWith("H"))
            {
                text = text.ToUpper().Replace("H", "");
                if (double.TryParse(text, out Timer_xus) == false)
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "The timing time is incorrect, or the timing unit cannot be identified!!!\n";
                    }
                    else
                    {
                        tb_Analyze.Text = "定时时间有误，或定时单位无法识别!!!\n";
                    }
                    error_flag = true;
                    return 0;
                }
                // Hours: 24h gives 86,400,000,000us, which a double still holds exactly.
                Timer_xus = Timer_xus * 1000 * 60 * 60 * 1000;
            }
            else
            {
                // No known unit: the time is refused rather than read as the 10us default.
                tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                if (App.lang == Languages.EnUs)
                {
                    tb_Analyze.Text = "The timing time is incorrect, or the timing unit cannot be identified!!!\n";
                }
                else
                {
                    tb_Analyze.Text = "定时时间有误，或定时单位无法识别!!!\n";
                }
                error_flag = true;
                return 0;
            }

            // On success the analysis text is replaced with a heading such as "Timer16 timing
            // 1ms:", and the click handler appends to it.
            if (App.lang == Languages.EnUs)
            {
                tb_Analyze.Text = cb_TimerSelector.Text + " timing " + cb_Times.Text + ":\n";
            }
            else
            {
                tb_Analyze.Text = cb_TimerSelector.Text + "定时" + cb_Times.Text + ":\n";
            }

            return Timer_xus;
        }//end 获取定时时间周期


        /// <summary>
        /// Plans Timer16 for the delay Timering_xus (in us) at Source_CLK (in Hz). It picks a clock
        /// divider of 1, 4, 16 or 64 and a tick count so that Timer_Base times Timer_loop comes
        /// close to the delay, then writes the setup and interrupt code to tb_Code. Each tier
        /// treats 32768 divided ticks as the longest single period.
        /// </summary>
        private void handle_Timer16(double Timering_xus, double Source_CLK)
        {

            // Microseconds per source clock tick; 16MHz gives 0.0625us. Every period below is a
            // whole number of ticks times the divider.
            double xus_value = 1000000 / Source_CLK;
            string str = null;

            // Timer_M starts as the 1000us limit on the remainder that the long-delay search will
            // accept, and afterwards holds the best remainder found.
            double Timer_divider = 1, Timer_M = 1000;
            double TM16_M = 1;
            Timer_Base = 10;
            // Clears the placeholder the click handler put there; everything below appends.
            tb_Code.Text = "";


            // The crystal entry is written as EOSC in the generated code; other source names go in
            // unchanged.
            if (cb_SourceSelector.Text == "XTL(晶振)")
            {
                str = "EOSC";
            }
            else
            {
                str = cb_SourceSelector.Text;
            }

            // A delay that fits in one period uses the smallest divider that can reach it. At
            // 16MHz the limits are 2048us for /1, 8192us for /4, 32768us for /16 and 131072us for
            // /64. For example, 1ms at 16MHz takes divider 1 with def = 1000 / 0.0625 = 16000
            // ticks.
            if (Timering_xus <= 32768 * xus_value)
            {
                Timer_divider = 1;
                // Convert.ToInt64 rounds the tick count to nearest with ties to even, and a count
                // under one tick is raised to 1. For example, 30us on ILRC at 50K is 20us per
                // tick, so 1.5 ticks rounds to 2 and Timer_Base becomes 40us.
                long def = Convert.ToInt64(Timering_xus / (xus_value * Timer_divider));
                if (def < 1)
                {
                    def = 1;
                }
                // Converts the rounded ticks back to us: 16000 ticks * 1 / 16MHz = 1000us.
                Timer_Base = (1000000 * Timer_divider * def) / Source_CLK;
            }
            else if (Timering_xus <= 4 * 32768 * xus_value)
            {
                // Same rounding as the /1 tier, with each counted step worth 4 source ticks.
                Timer_divider = 4;
                long def = Convert.ToInt64((Timering_xus) / (xus_value * Timer_divider));
                if (def < 1)
                {
                    def = 1;
                }
                Timer_Base = (1000000 * Timer_divider * def) / Source_CLK;
            }
            else if (Timering_xus <= 16 * 32768 * xus_value)
            {
                Timer_divider = 16;
                long def = Convert.ToInt64((Timering_xus) / (xus_value * Timer_divider));
                if (def < 1)
                {
                    def = 1;
                }
                Timer_Base = (1000000 * Timer_divider * def) / Source_CLK;
            }
            else if (Timering_xus <= 64 * 32768 * xus_value)
            {
                Timer_divider = 64;
                long def = Convert.ToInt64((Timering_xus) / (xus_value * Timer_divider));
                if (def < 1)
                {
                    def = 1;
                }
                Timer_Base = (1000000 * Timer_divider * def) / Source_CLK;
            }
            else
            {
                // A delay longer than one /64 period is split into repeated interrupts. The loop
                // tries every period from 64*32768 ticks down to 10us in one-tick steps, about 2.1
                // million candidates at 16MHz. It keeps the period that leaves the smallest
                // remainder of the delay, under 1000us, and stops early on an exact fit.
                for (double Timer_x = 64 * 32768 * xus_value; Timer_x >= 10; Timer_x -= xus_value)
                {
                    double Error_s = Timering_xus % Timer_x;
                    if (Error_s < Timer_M)
                    {
                        // Picks the smallest divider whose span holds the candidate and snaps the
                        // candidate to a whole number of divided steps before testing it again.
                        // The very first candidate, exactly 64*32768 ticks, fails every strict <
                        // test and is passed over.
                        if (Timer_x < (xus_value * 32768))
                        {
                            // Rounds the candidate to the nearest multiple of one divided step.
                            TM16_M = (xus_value * 1) * Convert.ToInt64(Timer_x / (xus_value * 1));
                            Error_s = Timering_xus % TM16_M;
                            if (Error_s < Timer_M)
                            {
                                Timer_Base = TM16_M;
                                Timer_divider = 1;
                                Timer_M = Error_s;
                                // A zero remainder cannot be beaten, so the search ends here.
                                if (Error_s == 0)
                                {
                                    break;
                                }
                            }
                        }
                        else if (Timer_x < (xus_value * 32768 * 4))
                        {
                            TM16_M = (xus_value * 4) * Convert.ToInt64(Timer_x / (xus_value * 4));
                            Error_s = Timering_xus % TM16_M;
                            if (Error_s < Timer_M)
                            {
                                Timer_Base = TM16_M;
                                Timer_divider = 4;
                                Timer_M = Error_s;
                                if (Error_s == 0)
                                {
                                    break;
                                }
                            }
                        }
                        else if (Timer_x < (xus_value * 32768 * 16))
                        {
                            TM16_M = (xus_value * 16) * Convert.ToInt64(Timer_x / (xus_value * 16));
                            Error_s = Timering_xus % TM16_M;
                            if (Error_s < Timer_M)
                            {
                                Timer_Base = TM16_M;
                                Timer_divider = 16;
                                Timer_M = Error_s;
                                if (Error_s == 0)
                                {
                                    break;
                                }
                            }
                        }
                        else if (Timer_x < (xus_value * 32768 * 64))
                        {
                            // For example, 1s at 16MHz: the first candidate that leaves under
                            // 1000us is 125000us, which lies in this tier. 125000 / 4us gives
                            // 31250 steps with remainder 0, so Timer_Base is 125000us with divider
                            // 64 and the search ends.
                            TM16_M = (xus_value * 64) * Convert.ToInt64(Timer_x / (xus_value * 64));
                            Error_s = Timering_xus % TM16_M;
                            if (Error_s < Timer_M)
                            {
                                Timer_Base = TM16_M;
                                Timer_divider = 64;
                                Timer_M = Error_s;
                                if (Error_s == 0)
                                {
                                    break;
                                }
                            }
                        }

                    }

                }
            }

            tb_Code.Text += "//----------------------------------------------\n";
            // Interrupts per delay, rounded to nearest. The 1s example gives 1,000,000 / 125,000 =
            // 8, and the 1ms example gives 1.
            Timer_loop = Convert.ToInt64(Timering_xus / Timer_Base);
            if (Timer_loop < 1)
            {
                Timer_loop = 1;
            }
            // A counter variable is only declared when more than one interrupt is needed. Its type
            // is picked by the thresholds 256, 65536, 2^24 and 2^32.
            if (Timer_loop > 1)
            {
                if (Timer_loop < 256)
                {
                    tb_Code.Text += "Byte\tTimer_loop;\n";
                }
                else if (Timer_loop < (256 * 256))
                {
                    tb_Code.Text += "Word\tTimer_loop;\n";
                }
                else if (Timer_loop < (256 * 256 * 256))
                {
                    tb_Code.Text += "Eword\tTimer_loop;\n";
                }
                else if (Timer_loop < (256L * 256 * 256 * 256))
                {
                    tb_Code.Text += "Dword\tTimer_loop;\n";
                }
                else
                {
                    // A count of 2^32 or more stops code generation with a red message, and
                    // tb_Code keeps only the opening separator.
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    tb_Analyze.FontSize = 20;
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "The calculation is wrong and cannot meet the requirement!";
                    }
                    else
                    {
                        tb_Analyze.Text = "计算有误,无法满足要求!";
                    }
                    return;
                }
            }

            if (Timer_divider == 0)
            {
                tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                tb_Analyze.FontSize = 20;
                if (App.lang == Languages.EnUs)
                {
                    tb_Analyze.Text = "Calculation is wrong!";
                }
                else
                {
                    tb_Analyze.Text = "计算有误!";
                }
                return;
            }
            // Reload_T16 is declared in every case: the init routine fills it and the interrupt
            // handler reuses it.
            tb_Code.Text += "Word\tReload_T16;\n";
            tb_Code.Text += "Void   Timer16_Init(void)\n{\n";

            if (Timer_loop > 1)
            {
                tb_Code.Text += "\tTimer_loop = 0;\n";
            }

            // The reload value is 32768 minus the divided ticks in one period, Timer_Base /
            // Timer_divider / xus_value. 1ms at 16MHz gives 32768 - 16000 = 16768. The 1s example
            // gives 32768 - 125000/64/0.0625 = 32768 - 31250 = 1518.
            tb_Code.Text += "\tReload_T16 = 32768 - " + Convert.ToInt32(Timer_Base / Timer_divider / xus_value).ToString() + ";\n";

            tb_Code.Text += "\tSTT16\tReload_T16;\n";

            // For a crystal source, an EOSCR line chooses the drive setting from the frequency:
            // 32KHZ up to 500kHz, 1MHZ up to 2MHz, and 4MHZ above that. 32.768K falls in the first
            // band and 4M in the last.
            if (str == "EOSC")
            {
                if (Source_CLK <= 500000)
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,32KHZ; //Low current drive, suitable for lower frequency crystals, such as 32 kHz\n";
                    }
                    else
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,32KHZ; //低电流驱动，适用于较低频率晶体，如32KHZ\n";
                    }
                }
                else if (Source_CLK <= 2000000)
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,1MHZ; //Medium current drive, suitable for medium frequency crystal, such as 1MHz\n";
                    }
                    else
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,1MHZ; //中电流驱动，适用于中等频率晶体，如1MHZ\n";
                    }
                }
                else
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,4MHZ; //High current drive, suitable for high frequency crystal, such as 4MHz\n";
                    }
                    else
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,4MHZ; //高电流驱动，适用于较高频率晶体，如4MHZ\n";
                    }
                }
            }

            // Names the source, the chosen divider and BIT15; the 1s example on IHRC gives "$ T16M
            // IHRC,/64,BIT15;".
            tb_Code.Text += "\t$ T16M\t" + str + ",/" + Timer_divider.ToString() + ",BIT15;\n";
            // The generated init clears the T16 request flag before enabling its interrupt and
            // then global interrupts, so a flag left over from before init does not fire at once.
            tb_Code.Text += "\tINTRQ.T16 = 0;\n";
            tb_Code.Text += "\tINTEN.T16 = 1;\n";
            tb_Code.Text += "\tEngint;\n";
            tb_Code.Text += "}\n";
            tb_Code.Text += "//----------------------------------------------\n";
            // The generated interrupt routine wraps the T16 block in pushaf and popaf.
            tb_Code.Text += "void Interrupt(void)\n{\n";
            tb_Code.Text += "\tpushaf;\n";
            tb_Code.Text += "\t//----------------------------------------------\n";

            // The period note in the generated interrupt uses ms from 1000us up, so 125000us
            // prints as 125ms.
            if (Timer_Base >= 1000)
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\tif(Intrq.T16)\n\t{\t//T16 Trig cycle:" + (Timer_Base / 1000).ToString() + "ms\n";
                }
                else
                {
                    tb_Code.Text += "\tif(Intrq.T16)\n\t{\t//T16 Trig 周期：" + (Timer_Base / 1000).ToString() + "ms\n";
                }
            }
            else
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\tif(Intrq.T16)\n\t{\t//T16 Trig cycle:" + Timer_Base.ToString() + "us\n";
                }
                else
                {
                    tb_Code.Text += "\tif(Intrq.T16)\n\t{\t//T16 Trig 周期：" + Timer_Base.ToString() + "us\n";
                }
            }
            // The generated handler reloads the counter on each interrupt so that every period has
            // the same length, then clears the request.
            tb_Code.Text += "\t\tSTT16\tReload_T16;\n";
            tb_Code.Text += "\t\tIntrq.T16 = 0;\n";

            // With more than one interrupt per delay, the handler counts interrupts, runs the user
            // block only when the count reaches Timer_loop, and then resets the count. With a
            // single interrupt, the user block runs on every interrupt.
            if (Timer_loop > 1)
            {
                tb_Code.Text += "\t\tTimer_loop++;\n";
                tb_Code.Text += "\t\tif(Timer_loop>=" + Timer_loop.ToString() + ")\n";
                tb_Code.Text += "\t\t{\n";
                tb_Code.Text += "\t\t\tTimer_loop = 0;\n";

                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\t\t\t//Timing Times:" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t\t//$ T16M\tStop;\t//Close Timer16\n";
                }
                else
                {
                    tb_Code.Text += "\t\t\t//定时时间到：" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t\t//$ T16M\tStop;\t//关闭Timer16\n";
                }

                tb_Code.Text += "\t\t\t//User can add code\n";
                tb_Code.Text += "\t\t}\n";
            }
            else
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\t\t//Timing Times:" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t//$ T16M\tStop;\t//Close Timer16\n";
                }
                else
                {
                    tb_Code.Text += "\t\t//定时时间到：" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t//$ T16M\tStop;\t//关闭Timer16\n";
                }

                tb_Code.Text += "\t\t//User can add code\n";
            }

            tb_Code.Text += "\t}\n";
            tb_Code.Text += "\t//----------------------------------------------\n";
            tb_Code.Text += "\tpopaf;\n";
            tb_Code.Text += "}\n";
            tb_Code.Text += "//----------------------------------------------\n";

        }
        /// <summary>
        /// Appends Timer2 setup and interrupt code to tb_Code for settings chosen by handle_Timer2.
        /// 预分频 receives the divider (64, 16, 4 or 1), 分频 the factor from 1 to 32, and TM2_Count the
        /// count from 2 to 256. It reads Timer_Base and Timer_loop from the fields, so it must run
        /// after handle_Timer2 has set them.
        /// </summary>
        private void Timer2_Display(double 预分频, double 分频, double TM2_Count, double Source_CLK)
        {
            string str = null;
            if (cb_SourceSelector.Text == "XTL(晶振)")
            {
                str = "EOSC";
            }
            else
            {
                str = cb_SourceSelector.Text;
            }


            tb_Code.Text += "//----------------------------------------------\n";
            // Same counter-type choice as in handle_Timer16. At 2^32 or more it stops with only
            // the separator in tb_Code.
            if (Timer_loop > 1)//定时时间超出最小定时时间。
            {

                if (Timer_loop < 256)
                {
                    tb_Code.Text += "Byte\tTimer_loop;\n";
                }
                else if (Timer_loop < (256 * 256))
                {
                    tb_Code.Text += "Word\tTimer_loop;\n";
                }
                else if (Timer_loop < (256 * 256 * 256))
                {
                    tb_Code.Text += "Eword\tTimer_loop;\n";
                }
                else if (Timer_loop < (256L * 256 * 256 * 256))
                {
                    tb_Code.Text += "Dword\tTimer_loop;\n";
                }
                else
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    tb_Analyze.FontSize = 20;
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "The calculation is wrong and cannot meet the requirement!";
                    }
                    else
                    {
                        tb_Analyze.Text = "计算有误,无法满足要求!";
                    }
                    return;
                }
            }


            tb_Code.Text += "Void   Timer2_Init(void)\n{\n";
            if (Timer_loop > 1)
            {
                tb_Code.Text += "\tTimer_loop = 0;\n";
            }

            // The counter starts at 0 and TM2B holds the count minus one, so a count of 10 writes
            // TM2B = 9.
            tb_Code.Text += "\tTM2CT = 0;\n";
            tb_Code.Text += "\tTM2B = " + Convert.ToInt64(TM2_Count - 1).ToString() + ";\n";
            // Same crystal drive bands as in handle_Timer16.
            if (str == "EOSC")
            {
                if (Source_CLK <= 500000)
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,32KHZ; //Low current drive, suitable for lower frequency crystals, such as 32 kHz\n";
                    }
                    else
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,32KHZ; //低电流驱动，适用于较低频率晶体，如32KHZ\n";
                    }
                }
                else if (Source_CLK <= 2000000)
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,1MHZ; //Medium current drive, suitable for medium frequency crystal, such as 1MHz\n";
                    }
                    else
                    { 
                        tb_Code.Text += "\t$ EOSCR\tEnable,1MHZ; //中电流驱动，适用于中等频率晶体，如1MHZ\n";
                    }
                }
                else
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,4MHZ; //High current drive, suitable for high frequency crystal, such as 4MHz\n";
                    }
                    else
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,4MHZ; //高电流驱动，适用于较高频率晶体，如4MHZ\n";
                    }
                }
            }

            // TM2C selects the source in period mode, and TM2S carries both divider values; for
            // example, 1ms at 16MHz gives "$ TM2S 8BIT,/64,/25;".
            tb_Code.Text += "\t$ TM2C\t" + str + ",Period;\n";
            tb_Code.Text += "\t$ TM2S\t8BIT,/" + 预分频.ToString() + ",/" + 分频.ToString() + ";\n";
            tb_Code.Text += "\tINTRQ.TM2 = 0;\n";
            tb_Code.Text += "\tINTEN.TM2 = 1;\n";
            tb_Code.Text += "\tEngint;\n";
            tb_Code.Text += "}\n";
            tb_Code.Text += "//----------------------------------------------\n";
            tb_Code.Text += "void Interrupt(void)\n{\n";
            tb_Code.Text += "\tpushaf;\n";
            tb_Code.Text += "\t//----------------------------------------------\n";
            if (Timer_Base >= 1000)
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\tif(Intrq.TM2)\n\t{\t//TM2 Trig cycle:" + (Timer_Base / 1000).ToString() + "ms\n";
                }
                else
                {
                    tb_Code.Text += "\tif(Intrq.TM2)\n\t{\t//TM2 Trig 周期：" + (Timer_Base / 1000).ToString() + "ms\n";
                }
            }
            else
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\tif(Intrq.TM2)\n\t{\t//TM2 Trig cycle:" + Timer_Base.ToString() + "us\n";
                }
                else
                {
                    tb_Code.Text += "\tif(Intrq.TM2)\n\t{\t//TM2 Trig 周期：" + Timer_Base.ToString() + "us\n";
                }
            }

            // Unlike Timer16, nothing is reloaded here; only the request flag is cleared.
            tb_Code.Text += "\t\tIntrq.TM2 = 0;\n";


            // Interrupt counting works as in handle_Timer16's output.
            if (Timer_loop > 1)
            {
                tb_Code.Text += "\t\tTimer_loop++;\n";
                tb_Code.Text += "\t\tif(Timer_loop>=" + Timer_loop.ToString() + ")\n";
                tb_Code.Text += "\t\t{\n";
                tb_Code.Text += "\t\t\tTimer_loop = 0;\n";
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\t\t\t//Timing Times:" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t\t//User can add code\n";
                    tb_Code.Text += "\t\t\t//$ TM2C\tStop;\t//Close Timer2\n";
                }
                else
                {
                    tb_Code.Text += "\t\t\t//定时时间到：" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t\t//User can add code\n";
                    tb_Code.Text += "\t\t\t//$ TM2C\tStop;\t//关闭Timer2\n";
                }
                tb_Code.Text += "\t\t}\n";
            }
            else
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\t\t//Timing Times:" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t//$ TM2C\tStop;\t//Close Timer2\n";
                }
                else
                {
                    tb_Code.Text += "\t\t//定时时间到：" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t//$ TM2C\tStop;\t//关闭Timer2\n";
                }

                tb_Code.Text += "\t\t//User can add code\n";
            }
            tb_Code.Text += "\t}\n";
            tb_Code.Text += "\t//----------------------------------------------\n";
            tb_Code.Text += "\tpopaf;\n";
            tb_Code.Text += "}\n";
            tb_Code.Text += "//----------------------------------------------\n";
        }
        /// <summary>
        /// Same output as Timer2_Display, using the TM3 registers.
        /// </summary>
        private void Timer3_Display(double 预分频, double 分频, double TM3_Count, double Source_CLK)
        {
            string str = null;
            if (cb_SourceSelector.Text == "XTL(晶振)")
            {
                str = "EOSC";
            }
            else
            {
                str = cb_SourceSelector.Text;
            }


            tb_Code.Text += "//----------------------------------------------\n";
            if (Timer_loop > 1)//定时时间超出最小定时时间。
            {

                if (Timer_loop < 256)
                {
                    tb_Code.Text += "Byte\tTimer_loop;\n";
                }
                else if (Timer_loop < (256 * 256))
                {
                    tb_Code.Text += "Word\tTimer_loop;\n";
                }
                else if (Timer_loop < (256 * 256 * 256))
                {
                    tb_Code.Text += "Eword\tTimer_loop;\n";
                }
                else if (Timer_loop < (256L * 256 * 256 * 256))
                {
                    tb_Code.Text += "Dword\tTimer_loop;\n";
                }
                else
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    tb_Analyze.FontSize = 20;
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text = "The calculation is wrong and cannot meet the requirement!";
                    }
                    else
                    {
                        tb_Analyze.Text = "计算有误,无法满足要求!";
                    }
                    return;
                }
            }


            tb_Code.Text += "Void   Timer3_Init(void)\n{\n";
            if (Timer_loop > 1)
            {
                tb_Code.Text += "\tTimer_loop = 0;\n";
            }
            tb_Code.Text += "\tTM3CT = 0;\n";
            // TM3B holds the count minus one, as in Timer2_Display. The count passed in comes from
            // handle_Timer2's search.
            tb_Code.Text += "\tTM3B = " + Convert.ToInt64(TM3_Count - 1).ToString() + ";\n";
            if (str == "EOSC")
            {
                if (Source_CLK <= 500000)
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,32KHZ; //Low current drive, suitable for lower frequency crystals, such as 32 kHz\n";
                    }
                    else
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,32KHZ; //低电流驱动，适用于较低频率晶体，如32KHZ\n";
                    }
                }
                else if (Source_CLK <= 2000000)
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,1MHZ; //Medium current drive, suitable for medium frequency crystal, such as 1MHz\n";
                    }
                    else
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,1MHZ; //中电流驱动，适用于中等频率晶体，如1MHZ\n";
                    }
                }
                else
                {
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,4MHZ; //High current drive, suitable for high frequency crystal, such as 4MHz\n";
                    }
                    else
                    {
                        tb_Code.Text += "\t$ EOSCR\tEnable,4MHZ; //高电流驱动，适用于较高频率晶体，如4MHZ\n";
                    }
                }
            }

            tb_Code.Text += "\t$ TM3C\t" + str + ",Period;\n";
            tb_Code.Text += "\t$ TM3S\t8BIT,/" + 预分频.ToString() + ",/" + 分频.ToString() + ";\n";
            tb_Code.Text += "\tINTRQ.TM3 = 0;\n";
            tb_Code.Text += "\tINTEN.TM3 = 1;\n";
            tb_Code.Text += "\tEngint;\n";
            tb_Code.Text += "}\n";
            tb_Code.Text += "//----------------------------------------------\n";
            tb_Code.Text += "void Interrupt(void)\n{\n";
            tb_Code.Text += "\tpushaf;\n";
            tb_Code.Text += "\t//----------------------------------------------\n";
            if (Timer_Base >= 1000)
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\tif(Intrq.TM3)\n\t{\t//TM3 Trig cycle:" + (Timer_Base / 1000).ToString() + "ms\n";
                }
                else
                {
                    tb_Code.Text += "\tif(Intrq.TM3)\n\t{\t//TM3 Trig 周期：" + (Timer_Base / 1000).ToString() + "ms\n";
                }
            }
            else
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\tif(Intrq.TM3)\n\t{\t//TM3 Trig cycle:" + Timer_Base.ToString() + "us\n";
                }
                else
                {
                    tb_Code.Text += "\tif(Intrq.TM3)\n\t{\t//TM3 Trig 周期：" + Timer_Base.ToString() + "us\n";
                }
            }

            tb_Code.Text += "\t\tIntrq.TM3 = 0;\n";

            if (Timer_loop > 1)
            {
                tb_Code.Text += "\t\tTimer_loop++;\n";
                tb_Code.Text += "\t\tif(Timer_loop>=" + Timer_loop.ToString() + ")\n";
                tb_Code.Text += "\t\t{\n";
                tb_Code.Text += "\t\t\tTimer_loop = 0;\n";
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\t\t\t//Timing Times:" + cb_Times.Text + "\n";
                    // Here the stop hint comes before the user-code line, the reverse of the order
                    // in Timer2_Display.
                    tb_Code.Text += "\t\t\t//$ TM3C\tStop;\t//Close Timer3\n";
                }
                else
                {
                    tb_Code.Text += "\t\t\t//定时时间到：" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t\t//$ TM3C\tStop;\t//关闭Timer3\n";
                }
                tb_Code.Text += "\t\t\t//User can add code\n";
                tb_Code.Text += "\t\t}\n";
            }
            else
            {
                if (App.lang == Languages.EnUs)
                {
                    tb_Code.Text += "\t\t//Timing Times:" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t//$ TM3C\tStop;\t//Close Timer3\n";
                }
                else
                {
                    tb_Code.Text += "\t\t//定时时间到：" + cb_Times.Text + "\n";
                    tb_Code.Text += "\t\t//$ TM3C\tStop;\t//关闭Timer3\n";
                }

                tb_Code.Text += "\t\t//User can add code\n";
            }
            tb_Code.Text += "\t}\n";
            tb_Code.Text += "\t//----------------------------------------------\n";
            tb_Code.Text += "\tpopaf;\n";
            tb_Code.Text += "}\n";
            tb_Code.Text += "//----------------------------------------------\n";
        }

        /// <summary>
        /// Searches Timer2/Timer3 settings for the delay Timering_xus: divider 64, 16, 4 and 1,
        /// factor 32 down to 1, and count 256 down to 2. Each combination gives a period of
        /// divider*factor*count source ticks. It keeps an exact divisor of the delay if one
        /// appears, otherwise the closest period within 1000us, then hands the result to the
        /// display routine for the selected timer.
        /// </summary>
        private void handle_Timer2(double Timering_xus, double Source_CLK)
        {
            double Timer_divider = 1, Timer_argument = 1;
            long TM2_Count = 2;
            double Timer_M = 1000;
            Timer_Base = 10;
            tb_Code.Text = "";
            bool found = false;

            // Dividing by 4 gives 64, 16, 4 and 1, then 0.25, which ends the loop.
            for (double divider = 64; divider >= 1; divider = divider / 4)
            {
                for (double argument = 32; argument >= 1; argument--)
                {
                    for (int counter = 256; counter > 1; counter--)
                    {
                        // Period in us for this combination; 64*32*256 ticks at 16MHz is 32768us.
                        double Current_base = 1000000 * divider * argument * counter / Source_CLK;
                        // The error is the remainder of the delay, or the overshoot when the
                        // period is longer than the delay; 1000us against 1100us gives 100.
                        double Current_M = Timering_xus % Current_base;
                        if (Timering_xus < Current_base)
                        {
                            Current_M = Current_base - Timering_xus;
                        }

                        // This writes the shared field during the search; the final value is
                        // recomputed once the search ends.
                        Timer_loop = Convert.ToInt64(Timering_xus / Current_base);

                        // Counts only fall from here, so once a period drops under 10us the rest
                        // of this factor's counts are skipped.
                        if (Current_base < 10)
                        {
                            break;
                        }
                        // The rounded interrupt count must be at least one, which rules out
                        // periods of twice the delay or more. For example, 1ms at 16MHz: factors
                        // 32 to 26 have no exact fit. Factor 25 with count 10 gives 64*25*10 =
                        // 16000 ticks, which is 1000us with remainder 0, and this ends all three
                        // loops.
                        if ((Current_M == 0) && (Timer_loop >= 1))
                        {
                            Timer_divider = divider;
                            Timer_argument = argument;
                            TM2_Count = counter;
                            Timer_Base = Current_base;
                            found = true;
                            break;
                        }
                        else
                        {
                            // Otherwise the closest period so far is kept. Because the test is
                            // strict, a tie keeps the combination found first.
                            if ((Current_M < Timer_M) && (Timer_loop >= 1))
                            {
                                Timer_M = Current_M;
                                Timer_divider = divider;
                                Timer_argument = argument;
                                TM2_Count = counter;
                                Timer_Base = Current_base;
                            }
                        }
                    }
                    // Carries the exact-fit break out of the factor and divider loops.
                    if (found)
                    {
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }

            // Recomputed from the chosen settings. If no combination beat 1000us, the starting
            // values of divider 1, factor 1 and count 2 remain and give a two-tick period.
            Timer_Base = (1000000 * Timer_divider * Timer_argument * TM2_Count) / Source_CLK;
            Timer_loop = Convert.ToInt64(Timering_xus / Timer_Base);
            if (Timer_loop < 1)
            {
                Timer_loop = 1;
            }
            // Timer3 also reaches this method, and the selector text decides which registers the
            // code names.
            if (cb_TimerSelector.Text == "Timer2")
            {
                Timer2_Display(Timer_divider, Timer_argument, TM2_Count, Source_CLK);
            }
            else if (cb_TimerSelector.Text == "Timer3")
            {
                // The TM2_Count value is passed on as Timer3's count.
                Timer3_Display(Timer_divider, Timer_argument, TM2_Count, Source_CLK);
            }
        }
        #endregion

        /// <summary>
        /// Runs one full calculation, and the order matters. Handle_CLK sets CLK, Handle_Timer sets
        /// Timer_xus and the analysis heading, the timer planner sets Timer_Base, Timer_loop and
        /// tb_Code, and the summary below reads those fields. Any exception inside becomes a single
        /// red parameter-error message.
        /// </summary>
        private void btn_Calculator_Click(object sender, RoutedEventArgs e)
        {
            // Placeholder code text that stays visible when a step below stops early.
            if (App.lang == Languages.EnUs)
            {
                tb_Code.Text = "MinC Code:\nNULL";
            }
            else
            {
                tb_Code.Text = "MinC指令代码:\nNULL";
            }
            // Cleared on every click because the helpers only ever set it.
            error_flag = false;
            try
            {
                Handle_CLK(cb_SourceFrequency.Text);
                if (error_flag)
                {
                    return;
                }
                Handle_Timer(cb_Times.Text);
                if (error_flag)
                {
                    return;
                }
                // Delays under 10us are refused; this message is added after the heading that
                // Handle_Timer wrote.
                if (Timer_xus < 10)
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                    tb_Analyze.FontSize = 20;
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text += "Error: Timing time is too short!!!";
                    }
                    else
                    {
                        tb_Analyze.Text += "Error：定时时间太短！！！";
                    }
                    return;
                }
                else
                {
                    tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
                    tb_Analyze.FontSize = 14;
                    // Routes by the visible text. Both Timer2 and Timer3 go through handle_Timer2,
                    // which chooses the display routine by the same text.
                    switch (cb_TimerSelector.Text)
                    {
                        case "Timer16":
                            handle_Timer16(Timer_xus, CLK);
                            break;

                        case "Timer2":
                            handle_Timer2(Timer_xus, CLK);
                            break;

                        case "Timer3":
                            handle_Timer2(Timer_xus, CLK);
                            break;
                    }
                    // The summary shows the interrupt period, in ms from 1000us up.
                    if (Timer_Base >= 1000)
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            tb_Analyze.Text += "Timing Base:" + (Timer_Base / 1000).ToString() + "ms.\n";
                        }
                        else
                        {
                            tb_Analyze.Text += "定时基数：" + (Timer_Base / 1000).ToString() + "ms.\n";
                        }
                    }
                    else
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            tb_Analyze.Text += "Timing Base:" + Timer_Base.ToString() + "us.\n";
                        }
                        else
                        {
                            tb_Analyze.Text += "定时基数：" + Timer_Base.ToString() + "us.\n";
                        }
                    }

                    // The interrupt count is listed only when the delay spans more than one
                    // interrupt.
                    if (Timer_loop > 1)
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            tb_Analyze.Text += "Number of polls:" + Timer_loop.ToString() + "次.\n";
                        }
                        else
                        {
                            tb_Analyze.Text += "轮询次数：" + Timer_loop.ToString() + "次.\n";
                        }
                    }
                    // Achieved delay in us; 1s at 16MHz on Timer16 gives 125000 * 8 = 1,000,000us.
                    double real_time = Timer_Base * Timer_loop;
                    // The summary unit follows the delay text. The us and ms forms are tested
                    // before the bare s test because both contain an s, and "min" has no s, so it
                    // reaches its own branch.
                    if (cb_Times.Text.Contains("us") | cb_Times.Text.Contains("Us") | cb_Times.Text.Contains("uS") | cb_Times.Text.Contains("US"))
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            tb_Analyze.Text += "Actual timing time:" + real_time.ToString() + "us.\n";
                        }
                        else
                        {
                            tb_Analyze.Text += "实际定时时间：" + real_time.ToString() + "us.\n";
                        }
                    }
                    else if (cb_Times.Text.Contains("ms") | cb_Times.Text.Contains("Ms") | cb_Times.Text.Contains("mS") | cb_Times.Text.Contains("MS"))
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            tb_Analyze.Text += "Actual timing time:" + (real_time / 1000).ToString() + "ms.\n";
                        }
                        else
                        {
                            tb_Analyze.Text += "实际定时时间：" + (real_time / 1000).ToString() + "ms.\n";
                        }
                    }
                    else if (cb_Times.Text.Contains("s") | cb_Times.Text.Contains("S"))
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            tb_Analyze.Text += "Actual timing time:" + (real_time / 1000000).ToString() + "s.\n";
                        }
                        else
                        {
                            tb_Analyze.Text += "实际定时时间：" + (real_time / 1000000).ToString() + "s.\n";
                        }
                    }
                    else if (cb_Times.Text.Contains("min") | cb_Times.Text.Contains("Min") | cb_Times.Text.Contains("MIN"))
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            tb_Analyze.Text += "Actual timing time:" + (real_time / 60000000).ToString() + "min.\n";
                        }
                        else
                        {
                            tb_Analyze.Text += "实际定时时间：" + (real_time / 60000000).ToString() + "min.\n";
                        }
                    }
                    else if (cb_Times.Text.Contains("h") | cb_Times.Text.Contains("H"))
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            tb_Analyze.Text += "Actual timing time:" + (real_time / 3600000000).ToString() + "h.\n";
                        }
                        else
                        {
                            tb_Analyze.Text += "实际定时时间：" + (real_time / 3600000000).ToString() + "h.\n";
                        }
                    }

                    // Difference between the achieved and requested delay in us, where a positive
                    // value means the timer runs long. The 1ms Timer2 example reports 0.
                    if (App.lang == Languages.EnUs)
                    {
                        tb_Analyze.Text += "Calculation error time: " + (real_time - Timer_xus).ToString() + "us.\n";
                    }
                    else
                    {
                        tb_Analyze.Text += "计算误差时间：" + (real_time - Timer_xus).ToString() + "us.\n";
                    }
                }
            }
            catch
            {
                // Any exception from the steps above ends up here and replaces the analysis text.
                tb_Analyze.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
                tb_Analyze.FontSize = 20;
                if (App.lang == Languages.EnUs)
                {
                    tb_Analyze.Text = "Parameter error, unable to regularly meet the required time!!!";
                }
                else
                {
                    tb_Analyze.Text = "参数有误,无法定时满足要求的时间！！！";
                }
            }
        }

        /// <summary>
        /// Restores all defaults by running Window_Init again. CLK and Timer_loop are not reset
        /// there, but each calculation sets them afresh.
        /// </summary>
        private void btn_Clear_Click(object sender, RoutedEventArgs e)
        {
            Window_Init();
        }


    }
}
