/*
 * Turns a string into bytes by reading it as hex text. Characters with codes 1 to 126 are kept as
 * they are and spaces are dropped. Other characters are either written out as their four-digit
 * UTF-16 code in hex or removed, depending on the overload. Each remaining pair of characters then
 * becomes one byte.
 */
using System;
using System.Linq;
using System.Text;

namespace WPF20201123.ToolAssitants.SerialPort
{
    public class CRC
    {
        /// <summary>
        /// 将字符串编码，生成新字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string ConvertChinese(string str)//字符串编码
        {
            StringBuilder result = new StringBuilder();
            foreach (char item in str.ToCharArray())//将每个字符接收之后，循环判定，如果0<c<127是 英文、数字、符号 就原样输出，否则为汉字，并转换16进制字符串
            {
                short shortValue = (short)item;
                // For example, '中' (U+4E2D) becomes "4E2D" while 'A' stays 'A', so "A中" becomes
                // "A4E2D".
                if (shortValue <= 0 || shortValue >= 127)
                {
                    result.Append(shortValue.ToString("X4"));
                }
                else
                {
                    result.Append((char)shortValue);
                }
            }
            return result.ToString();
        }
        /// <summary>
        /// 过滤掉汉字和空格
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string FilterChinese(string str)//过滤汉字
        {
            StringBuilder result = new StringBuilder();
            foreach (char item in str.ToCharArray())//将每个字符接收之后，循环判定，如果0<c<127是 英文、数字、符号 就原样输出
            {
                short shortValue = (short)item;
                if (shortValue > 0 && shortValue < 127)
                {
                    result.Append((char)shortValue);
                }
            }
            return result.ToString();
        }
        public static byte[] StringToHexByte(string str)// 将汉字转换为Hex编码后返回Byte数组
        {
            // The default keeps non-ASCII characters by encoding them, rather than removing them.
            return StringToHexByte(str, false);
        }

        public static byte[] StringToHexByte(string str, bool isFilterChinese)//是否过滤汉字
        {
            string hexString = isFilterChinese ? FilterChinese(str) : ConvertChinese(str);
            hexString = hexString.Replace(" ", "");
            // An odd count is padded with a trailing "0": "1A 2" becomes "1A2" and then "1A20",
            // giving bytes 0x1A and 0x20.
            if ((hexString.Length % 2) != 0)
            {
                hexString += "0";
            }
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                // A kept character that is not a hex digit, such as 'G' or ',', makes
                // Convert.ToByte throw a FormatException.
                returnBytes[i] = System.Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return returnBytes;
        }
    }
}
