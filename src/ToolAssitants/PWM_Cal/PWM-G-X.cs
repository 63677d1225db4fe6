/*
 * Turns a clock and a wanted PWM frequency and duty into prescaler P, divider K, period count
 * CB10_1 and duty counts DB10_1/DB0, and turns such values back into real frequency and duty.
 * Cal_PWMGCUB scales the clock-to-frequency ratio until it fits a 1024-count period, then splits
 * the duty into whole counts plus a half-count flag. Cal_RealFrequency and Cal_RealDuty apply the
 * inverse formulas to its output. Series1_4 and Series2 use power-of-two prescaling only; every
 * other series also uses the K divider.
 */
using System;


namespace WPF20201123.ToolAssitants.PWM_Cal
{
    class PWMGXPWM
    {
        /// <summary>
        /// 计算三种PWM输出数据
        /// </summary>
        /// <param name="clock">系统时钟频率(MHz)</param>
        /// <param name="frequency">需要生成的频率</param>
        /// <param name="duty">占空比</param>
        public PWMGX Cal_PWMGCUB(double clock/*MHz*/, double frequency ,TimerE TM, Series serie, double duty )
        {
            // P and K start at 1, so a ratio that already fits keeps no division.
            PWMGX dat = new PWMGX();
            #region 初始化分频值，里面的值是经过算法得到的最佳分频数
            dat.P = 1;
            dat.K = 1;
            dat.CB10_1 = 0;
            #endregion

            double base_freq = clock / frequency;//计算出的基准频率
            // For example, clock 16 with frequency 10 gives 1.6, so null is returned.
            if (base_freq < 2)//基准频率=1表示实际频率=系统时钟频率，实际频率支持的最大值，所以基准频率至少为2
            {
                return null;
            }
            else
            {
                if (serie == Series.Series1_4 | serie == Series.Series2)//TM1,TM2 16位计数器，预分频表示可选择8个值为：1,2,4,8,16,32,64,128
                {//小于等于1024满足计算条件，不能超过,所以要用这个方法进行筛选最佳
                    // Halves the ratio up to seven times and doubles P each time, so P ends
                    // between 1 and 128. Example: 16000 becomes 1000 with P=16, then CB10_1=999.
                    for (int i = 0; i < 7; i++)
                    {
                        if (base_freq > 1024)
                        {
                            dat.P = dat.P * 2;
                            base_freq = base_freq / 2;
                        }
                    }
                    // If the ratio is still above 1024 at P=128, null is returned. base_freq also
                    // stays above 1024, so the duty step below is skipped for that null result.
                    if (base_freq > 1024)
                    {
                        dat = null;
                    }
                    else
                    {
                        dat.CB10_1 = Math.Round(base_freq) - 1;//计算周期计数寄存器,基准频率
                    }
                }
                else//TM5 18位计数器，预分频表示可选择8个值为：1,4,16,64 分频表示可选择32个值为：1-32
                {
                    // Divides by 4 up to three times (P up to 64), then raises K by one, up to 32,
                    // until base_freq/K fits. Example: 200000 gives P=64 and 3125, then K=4 and
                    // 781.25, so CB10_1=780.
                    for (int i = 0; i < 3; i++)//TM5 16位计数器，预分频表示可选择8个值为：1,4,16,64,
                    {
                        if (base_freq > 1024)
                        {
                            dat.P = dat.P * 4;
                            base_freq = base_freq / 4;
                        }
                    }
                    for (int i = 0; i < 31; i++)
                    {
                        if (base_freq / dat.K > 1024)
                        {
                            dat.K = dat.K + 1;
                        }
                    }
                    base_freq = base_freq / dat.K;
                    if (base_freq > 1024)
                    {
                        dat = null;
                    }
                    else
                    {
                        dat.CB10_1 = Math.Round(base_freq) - 1;//计算周期计数寄存器,基准频率
                    }

                }
            }
            if (base_freq <= 1024)//计算占空比
            {
                // Splits the duty into whole counts plus a half-count flag DB0, which matches
                // Cal_RealDuty's (DB10_1+DB0*0.5+0.5)/(CB10_1+1). Example: 1000*0.3=300 has
                // fraction 0, so DB0=1 and DB10_1=299, giving 300/1000.
                double buf_duty = base_freq * duty;
                double temp = buf_duty % 1;
                if (0.25 < temp && temp < 0.75)
                {
                    dat.DB0 = 0;
                    dat.DB10_1 = (int)buf_duty;
                }
                else
                {
                    dat.DB0 = 1;
                    if (temp <= 0.25)
                    {
                        dat.DB10_1 = (int)buf_duty - 1;
                    }
                    else
                    {
                        dat.DB10_1 = (int)buf_duty;
                    }

                }
                // A tiny duty such as 0.1 counts gives -1 here, so it is clamped to 0 with DB0=0.
                if (dat.DB10_1 < 0)
                {
                    dat.DB0 = 0;
                    dat.DB10_1 = 0;
                }
            }

            return dat;
        }
        /// <summary>
        /// 计算实际频率
        /// </summary>
        /// <param name="clock">系统时钟频率(MHz)</param>
        /// <param name="P">频率分频值</param>
        /// <param name="K">频率分频值</param>
        /// <param name="CB">频率分频值</param>
        public double Cal_RealFrequency(double clock/*MHz*/, TimerE TM, Series serie, double P, double K, double CB)
        {
            double realfrequency;
            if (serie == Series.Series1_4 | serie == Series.Series2)
            {
                // Inverse of Cal_PWMGCUB: P=16 and CB=999 with clock 16 give 0.001, rounded to 4
                // decimals.
                realfrequency = clock / (P * (CB + 1));
            }
            else
            {
                realfrequency = clock / (P * K * (CB + 1));
            }
            realfrequency = Math.Round(realfrequency, 4, MidpointRounding.AwayFromZero);
            return realfrequency;
        }
        public double Cal_RealDuty(int DB10_1, double DB0, double CB10_1)//计算实际占空比，百分比formatString="Duty:.00\\%"
        {
            // Rounds the fraction to 4 places and then scales it to a percent, so 0.30046 becomes
            // 30.05.
            double duty = (DB10_1 + DB0 * 0.5 + 0.5) / (CB10_1 + 1);
            duty = Math.Round(duty, 4, MidpointRounding.AwayFromZero);
            duty = duty * 100;
            return duty;
        }
    }
    /// <summary>
    /// Result of Cal_PWMGCUB: CB10_1 is the period count minus one, and DB10_1 with DB0 hold the
    /// duty in half counts.
    /// </summary>
    class PWMGX
    {
        public double P { get; set; }   //频率分频值
        public double K { get; set; }   //频率分频值
        public double CB10_1 { get; set; }   //频率分频值
        public double DB0 { get; set; }   //占空比分频值
        public int DB10_1 { get; set; }
    }
}
