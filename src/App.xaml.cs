/*
 * Picks the UI language at startup: it reads the Language key of the Theme section from the ini
 * file, and loads the English resource dictionary only for that exact English value, falling back
 * to Chinese. It merges the chosen dictionary into application resources before base startup runs.
 */
using System;
using System.Windows;
using WPF20201123.Common;

namespace WPF20201123
{
    public enum Languages { ZhSc, EnUs }

    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Stays ZhSc, the enum's default value, unless OnStartup finds the exact English setting.
        /// </summary>
        public static Languages lang;

        protected override void OnStartup(StartupEventArgs e)
        {
            // Only the exact English value selects English, as in MainViewModel.
            string dictionary = "Language/zh-sc.xaml";
            if (new IniFiles().IniReadValue("Theme", "Language") == "Language/en-us.xaml")
            {
                lang = Languages.EnUs;
                dictionary = "Language/en-us.xaml";
            }
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(dictionary, UriKind.Relative) });
            base.OnStartup(e);
        }
    }
}
