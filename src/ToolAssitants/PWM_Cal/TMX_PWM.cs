/*
 * Computes timer settings for two PWM modes, plus their inverses. Cal_TMXB_TMXS fixes the period
 * at 2^ratio counts, sets TMB from the duty, and picks prescaler S1 from 1, 4, 16 or 64 and
 * divider S2 up to 32; Cal_Duty and Cal_Frequency reverse it. Cal_TMXB_TMFC sets TMB, S1 and S2
 * from a half-period count, and Cal_TMFC_Real reverses that.
 */
using System;

namespace WPF20201123.ToolAssitants.PWM_Cal
{
    class TMXPWM
	{
		public TMX Cal_TMXB_TMXS(double Clock/*MHz*/, Timer TM, double ratio, double Duty, double Frequency)
		{
			TMX tmx = new TMX();
			double TMRC1_3 = Math.Pow(2, ratio); //计算8,9,10位模式常数
			// Example: duty 0.5 with ratio 8 gives 128-1=127.
			tmx.TMB = Math.Round((Duty * TMRC1_3) - 1);
			double TMXS1 = Clock / TMRC1_3 / Frequency;//计算频率比例常数 TMXS1*TMXS2=TMFC/2；相当于PWM-G系列的base_freq
			#region 判断频率比例常数满足条件
			if (TMXS1 < 1)
			{
				return null;
			}
			// Chooses the smallest S1 for which the ratio divided by S1 is at most 32. Example:
			// clock 16, ratio 8 and frequency 0.001 give 62.5, so S1=4 and S2=round(15.625)=16.
			// Above 64*32=2048, null is returned.
			if (1 <= TMXS1 && TMXS1 <= 32)
			{
				tmx.S1 = 1;
				tmx.S2 = Math.Round(TMXS1);
				return tmx;
			}
			if (32 < TMXS1 && TMXS1 / 4 <= 32)
			{
				tmx.S1 = 4;
				tmx.S2 = Math.Round(TMXS1 / 4);
				return tmx;
			}
			if (32 < TMXS1 / 4 && TMXS1 / 16 <= 32)
			{
				tmx.S1 = 16;
				tmx.S2 = Math.Round(TMXS1 / 16);
				return tmx;
			}
			if (32 < TMXS1 / 16 && TMXS1 / 64 <= 32)
			{
				tmx.S1 = 64;
				tmx.S2 = Math.Round(TMXS1 / 64);
				return tmx;
			}
			tmx = null;
			#endregion
			return tmx;
		}
		public TMX Cal_TMXB_TMFC(double Clock/*MHz*/, double Frequency)
		{
			TMX tmx = new TMX();
			tmx.S1 = 1; tmx.S2 = 0;//TMFC 这个值有多个，任意一个都符合，所以初始化指定
			// Each range below picks S1 so that TMFC/S1 is under 8192, then the smallest S2 from 1
			// to 32 that brings it under 256. Example: clock 16 and frequency 0.001 give 8000, so
			// S1=1, S2=32 and TMB=round(250)-1=249.
			double TMFC = Clock / Frequency / 2;//计算TMXB
			if (TMFC < 1)
			{
				return null;
			}
			Byte RS = 1;//预分频值，预初始化
			//判断0~8192
			if (TMFC < 8192)//第一个条件
			{
				RS = 1;
				for (int p2 = 1; p2 <= 32; p2++)
				{
					if (TMFC / p2 < 256)
					{
						tmx.S1 = RS; tmx.S2 = p2;
						tmx.TMB = Math.Round(TMFC / p2) - 1;
						break;
					}
				}

			}

			//判断8192~32768
			else if (TMFC < 32768)
			{
				RS = 4;
				TMFC = TMFC / 4;
				for (int p2 = 1; p2 <= 32; p2++)
				{
					if (TMFC / p2 < 256)
					{
						tmx.S1 = RS; tmx.S2 = p2;
						tmx.TMB = Math.Round(TMFC / p2) - 1;
						break;
					}
				}
			}
			//判断32768~131072
			else if (TMFC < 131072)
			{
				RS = 16;
				TMFC = TMFC / 16;
				for (int p2 = 1; p2 <= 32; p2++)
				{
					if (TMFC / p2 < 256)
					{
						tmx.S1 = RS; tmx.S2 = p2;
						tmx.TMB = Math.Round(TMFC / p2) - 1;
						break;
					}
				}
			}
			//判断131072~524288
			else if (TMFC < 524288)
			{
				RS = 64;
				TMFC = TMFC / 64;
				for (int p2 = 1; p2 <= 32; p2++)
				{
					if (TMFC / p2 < 256)
					{
						tmx.S1 = RS; tmx.S2 = p2;
						tmx.TMB = Math.Round(TMFC / p2) - 1;
						break;
					}
				}
			}
			else
			{
				tmx = null;
			}
			return tmx;
		}
		public double Cal_TMFC_Real(double Clock/*MHz*/, TMX tmx)
		{
			// With the example above: 16/(2*250*1*32)=0.001.
			return Clock / (2 * (tmx.TMB + 1) * tmx.S1 * tmx.S2);
		}
		public double Cal_Duty(double ratio, double tmxb)
		{
			double TMRC1_3 = Math.Pow(2, ratio);
			// Inverse of TMB in Cal_TMXB_TMXS: 127 with ratio 8 gives 50%.
			double Duty = (tmxb + 1) / TMRC1_3;
			Duty = Math.Round(Duty, 4, MidpointRounding.AwayFromZero);
			Duty = Duty * 100;
			return Duty;
		}
		public double Cal_Frequency(double Clock/*MHz*/, double Ratio, double S1, double S2)
		{
			double realfrequency;
			double TMRC1_3 = Math.Pow(2, Ratio);
			realfrequency = Clock / (TMRC1_3 * S1 * S2);
			realfrequency = Math.Round(realfrequency, 4, MidpointRounding.AwayFromZero);
			return realfrequency;
		}

	}


	class TMX
	{
		public double TMB { get; set; }     //频率分频值
		public double S1 { get; set; }      //频率分频值
		public double S2 { get; set; }      //频率分频值
	}
}
