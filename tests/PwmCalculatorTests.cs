/*
 * Checks the two PWM calculators against hand-worked 16 MHz cases. Each solve call returns a
 * register set, or null when the clock-to-frequency ratio is out of reach. The read-back calls
 * must turn those registers back into the requested frequency and duty.
 */
using WPF20201123.ToolAssitants.PWM_Cal;
using Xunit;

namespace WPF20201123.Tests
{
    public class PwmCalculatorTests
    {
        private readonly PWMGXPWM pwmg = new PWMGXPWM();
        private readonly TMXPWM tmx = new TMXPWM();

        [Fact]
        public void PwmgSeries1HalvesThePrescalerAndReadsBackTheRequest()
        {
            // 16 MHz / 1 kHz = 16000: P=16, CB10_1=999; 30% of 1000 counts is DB10_1=299, DB0=1.
            PWMGX dat = pwmg.Cal_PWMGCUB(16000000, 1000, TimerE.PWMG0, Series.Series1_4, 0.3);
            Assert.Equal(new double[] { 16, 1, 999, 1, 299 }, new[] { dat.P, dat.K, dat.CB10_1, dat.DB0, dat.DB10_1 });
            Assert.Equal(1000, pwmg.Cal_RealFrequency(16000000, TimerE.PWMG0, Series.Series1_4, dat.P, dat.K, dat.CB10_1));
            Assert.Equal(30, pwmg.Cal_RealDuty(dat.DB10_1, dat.DB0, dat.CB10_1));
        }

        [Fact]
        public void PwmgSeries3UsesQuarteringsAndTheKDivider()
        {
            // 16 MHz / 80 Hz = 200000: P=64 leaves 3125, K=4 leaves 781.25; a half-way duty keeps DB0=0.
            PWMGX dat = pwmg.Cal_PWMGCUB(16000000, 80, TimerE.PWMG0, Series.Series3, 0.5);
            Assert.Equal(new double[] { 64, 4, 780, 0, 390 }, new[] { dat.P, dat.K, dat.CB10_1, dat.DB0, dat.DB10_1 });
            // 16e6 / (64 · 4 · 781) is 80.02561…, so the exact match shows the real frequency
            // comes back rounded to four places.
            Assert.Equal(80.0256, pwmg.Cal_RealFrequency(16000000, TimerE.PWMG0, Series.Series3, dat.P, dat.K, dat.CB10_1));
            Assert.Equal(50, pwmg.Cal_RealDuty(dat.DB10_1, dat.DB0, dat.CB10_1));
            // The same ratio is out of reach of Series1's seven halvings.
            Assert.Null(pwmg.Cal_PWMGCUB(16000000, 80, TimerE.PWMG0, Series.Series1_4, 0.5));
        }

        [Fact]
        public void PwmgRejectsRatiosOutOfReachAndClampsATinyDuty()
        {
            // A ratio of only 1.67 is too small, and 3.2 million is too large even for Series3, so
            // both give null.
            Assert.Null(pwmg.Cal_PWMGCUB(1000, 600, TimerE.PWMG0, Series.Series1_4, 0.5));
            Assert.Null(pwmg.Cal_PWMGCUB(16000000, 5, TimerE.PWMG0, Series.Series3, 0.5));
            PWMGX dat = pwmg.Cal_PWMGCUB(16000000, 1000, TimerE.PWMG0, Series.Series1_4, 0.0001);
            Assert.Equal(0, dat.DB0);
            Assert.Equal(0, dat.DB10_1);
        }

        /// <summary>
        /// Each note is 16e6 / (frequency · 256). S1 is the first of 1, 4, 16, 64 that brings it
        /// low enough, and S2 is the rounded quotient, e.g. 62.5 / 4 = 15.625 → 16. TMB depends
        /// only on resolution and duty, so it is 76 in every row.
        /// </summary>
        [Theory]
        [InlineData(10000, 1, 6)]   // 6.25
        [InlineData(1000, 4, 16)]   // 62.5
        [InlineData(250, 16, 16)]   // 250
        [InlineData(50, 64, 20)]    // 1250
        public void TmxPwmPicksTheFirstPrescalerThatFits(double frequency, double s1, double s2)
        {
            TMX dat = tmx.Cal_TMXB_TMXS(16000000, Timer.TM2, 8, 0.3, frequency);
            Assert.Equal(new double[] { 76, s1, s2 }, new[] { dat.TMB, dat.S1, dat.S2 });
        }

        [Fact]
        public void TmxPwmReadsBackDutyAndFrequencyAndRejectsRatiosOutOfReach()
        {
            Assert.Equal(30.08, tmx.Cal_Duty(8, 76), 10);
            // 16e6 / (256 · 4 · 16) = 976.5625.
            Assert.Equal(976.5625, tmx.Cal_Frequency(16000000, 8, 4, 16));
            Assert.Null(tmx.Cal_TMXB_TMXS(16000000, Timer.TM3, 8, 0.3, 100000));
            Assert.Null(tmx.Cal_TMXB_TMXS(16000000, Timer.TM3, 8, 0.3, 10));
        }

        /// <summary>
        /// TMFC is 16e6 / (2 · frequency), and each band equals S1 · S2 · 250 with TMB fixed at
        /// 249. For example, 8000 = 1 · 32 · 250 and 400000 = 64 · 25 · 250.
        /// </summary>
        [Theory]
        [InlineData(1000, 1, 32)]   // TMFC 8000
        [InlineData(500, 4, 16)]    // 16000
        [InlineData(100, 16, 20)]   // 80000
        [InlineData(20, 64, 25)]    // 400000
        public void TmxPeriodScalesEachBandBackToTheSameSearch(double frequency, double s1, double s2)
        {
            TMX dat = tmx.Cal_TMXB_TMFC(16000000, frequency);
            Assert.Equal(new double[] { 249, s1, s2 }, new[] { dat.TMB, dat.S1, dat.S2 });
            Assert.Equal(frequency, tmx.Cal_TMFC_Real(16000000, dat));
        }

        [Fact]
        public void TmxPeriodRejectsFrequenciesOutOfReach()
        {
            // A frequency equal to the clock gives TMFC 0.5, too small, while 10 Hz gives 800000,
            // too large.
            Assert.Null(tmx.Cal_TMXB_TMFC(16000000, 16000000));
            Assert.Null(tmx.Cal_TMXB_TMFC(16000000, 10));
        }
    }
}
