/*
 * Decides whether an input-check marker is shown for a number typed in a base chosen by name.
 * values[0] is the typed text and values[1] is the base label. The result is Visibility.Hidden
 * when the text is a non-negative Int32 in that base and Visibility.Visible otherwise. Null or
 * empty text also gives Hidden.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPF20201123.ToolAssitants.Scale_Cal
{
    internal class ShowConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Missing or empty input hides the marker, so a blank box is not flagged.
            if (values[0] == null)
            {
                return Visibility.Hidden;
            }
            if (values[0].ToString() == string.Empty)
            {
                return Visibility.Hidden;
            }
            try
            {
                // The base is chosen by a substring of the label, in Chinese or English, and hex
                // is tested first. Any label that matches none of hex, decimal or octal falls to
                // the binary branch, and that includes "Binary" and "2进制".
                if (values[1].ToString().Contains("16进制") || values[1].ToString().Contains("Hexadecimal"))
                {
                    // The regex admits only hex digits, so signs, spaces and a "0x" prefix are
                    // flagged before any parsing.
                    if (Regex.IsMatch(values[0].ToString(), @"^[0-9A-Fa-f]+$"))
                    {
                        int n = System.Convert.ToInt32(values[0].ToString(), 16);
                        // Convert.ToInt32 with base 16 reads a full eight digits as two's
                        // complement. "7FFFFFFF" gives 2147483647 and stays hidden, while
                        // "80000000" gives a negative number and is flagged.
                        if (n < 0)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Hidden;
                        }
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
                else if (values[1].ToString().Contains("10进制") || values[1].ToString().Contains("Decimal"))
                {
                    int ss;
                    // A "-5" parses but fails the ss >= 0 test. A value too large for Int32, such
                    // as "3000000000", makes TryParse return false rather than throw.
                    bool judge = int.TryParse(values[0].ToString(), out ss);
                    if (judge && ss >= 0)
                    {
                        return Visibility.Hidden;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
                else if (values[1].ToString().Contains("8进制") || values[1].ToString().Contains("Octonary"))
                {
                    if (Regex.IsMatch(values[0].ToString(), @"^[0-7]+$"))
                    {
                        int n = System.Convert.ToInt32(values[0].ToString(), 8);
                        // As with hex, a full eleven octal digits can give a negative
                        // two's-complement value: "37777777777" is -1 and is flagged.
                        if (n >= 0)
                        {
                            return Visibility.Hidden;
                        }
                        else
                        {
                            return Visibility.Visible;
                        }
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
                else
                {
                    if (Regex.IsMatch(values[0].ToString(), @"^[0-1]+$"))
                    {
                        int n = System.Convert.ToInt32(values[0].ToString(), 2);
                        // Thirty-two binary digits starting with 1 parse as a negative number and
                        // are flagged.
                        if (n >= 0)
                        {
                            return Visibility.Hidden;
                        }
                        else
                        {
                            return Visibility.Visible;
                        }
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
            }
            catch (OverflowException)
            {
                // Octal, binary or hex text too large for 32 bits ends here and flags the input.
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// The binding is one-way, and turning a Visibility back into text is refused.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
