/*
 * Decides whether a hint is shown for a number typed in a chosen base: values[0] is the entered
 * text and values[1] names the base. It returns Collapsed for empty input or a value from 0 to
 * 0xFFFF, and Visible otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace WPF20201123.ToolAssitants.Table_Cal
{
  class ShowConverter : IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      if (values[0] == null || values[0].ToString() == string.Empty)
      {
        return Visibility.Collapsed;
      }
      else
      {
        // Mode text that names neither hex nor decimal falls through to the binary branch.
        if (values[1].ToString().Contains("十六进制") || values[1].ToString().Contains("Hex"))
        {
          if (Regex.IsMatch(values[0].ToString(), "^[0-9A-Fa-f]{1,8}$"))
          {
            // Up to eight hex digits parse as a signed 32-bit value, so "FFFFFFFF" becomes -1 and
            // fails the lower bound, while "FFFF" is 65535 and passes.
            if ((System.Convert.ToInt32(values[0].ToString(), 16) >= 0) && (System.Convert.ToInt32(values[0].ToString(), 16) <= 0xFFFF))
            {
              return Visibility.Collapsed;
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
        else if (values[1].ToString().Contains("十进制") || values[1].ToString().Contains("Dec"))
        {
          int tmp;
          // Text that fails to parse, such as "1.5" or an out-of-range value, shows the hint.
          if (System.Int32.TryParse(values[0].ToString(), out tmp) && (tmp >= 0 && tmp <= 0xFFFF))
          {
            return Visibility.Collapsed;
          }
          else
          {
            return Visibility.Visible;
          }
        }
        else
        {
          if (Regex.IsMatch(values[0].ToString(), "^[0-1]{1,32}$"))
          {
            // A 32-digit input starting with 1 parses as negative and shows the hint.
            if ((System.Convert.ToInt32(values[0].ToString(), 2) >= 0) && (System.Convert.ToInt32(values[0].ToString(), 2) <= 0xFFFF))
            {
              return Visibility.Collapsed;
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
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      // Only one-way conversion is supported.
      throw new NotSupportedException();
    }
  }
}
