/*
 * Drives the main window: it swaps the central view by creating a view class from its name, holds
 * the theme brush, and offers a language choice, keeping colour and language in an ini file under
 * section Theme with keys Color and Language. The constructor reads both keys before any command
 * runs and then shows BaseExamplesFrm. A language choice that changes the stored value restarts
 * the application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using WPF20201123.Common;

namespace WPF20201123.ViewModels
{

    public class MainViewModel : NotifyBase
    {
        private FrameworkElement _mainContent;
        private Brush _themesColor;
        private string _setLang;
        private string versionNum;

        private List<string> _setLangList = new List<string> { "简体中文", "English" };

        private IniFiles ini = new IniFiles();

        public MainViewModel()
        {
            VersionNum = "Version:" + System.Windows.Application.ResourceAssembly.GetName().Version.ToString();

            NavChangedCommand = new CommandBase();
            NavChangedCommand.DoExecute = new Action<object>(DoNavChanged);
            NavChangedCommand.DoCanExecute = (o) => true;

            ThemesChangedCommand = new CommandBase();
            ThemesChangedCommand.DoExecute = new Action<object>(ThemesChanged);
            ThemesChangedCommand.DoCanExecute = (o) => true;

            LangSelectCommand = new CommandBase();
            LangSelectCommand.DoExecute = new Action<object>(LangSelectFunction);
            LangSelectCommand.DoCanExecute = (o) => true;

            // Only the exact English resource path selects English; any other value selects the
            // first list entry.
            if (ini.IniReadValue("Theme", "Language") == "Language/en-us.xaml")
                SetLang = _setLangList[1];
            else
                SetLang = _setLangList[0];

            string color = ini.IniReadValue("Theme", "Color");
            if (ini.ExistINIFile() && color != "")
            {//  初始主题色
                // Without an ini file or a colour in it, the fallback colour below is used.
                ThemesColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            }
            else
            {
                ThemesColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#073154"));
            }

            DoNavChanged("BaseExamplesFrm");
        }
        private void DoNavChanged(object obj)
        {
            // Windows titled DiagramFrm are closed before the view is swapped. They are copied to
            // an array first because closing a window removes it from Application.Current.Windows,
            // which would otherwise change while being walked.
            Window[] windows = Application.Current.Windows.Cast<Window>().ToArray();
            int i = windows.Length;
            while (i-- > 0)
            {
                Window window = windows[i];
                if (window.Title == "DiagramFrm")
                    window.Close();
            }

            // The parameter is a bare class name: "BaseExamplesFrm" becomes
            // WPF20201123.Views.BaseExamplesFrm. Type.GetType without an assembly name searches
            // only the calling assembly and mscorlib, GetConstructor(Type.EmptyTypes) needs a
            // public parameterless constructor, and the instance must be a FrameworkElement for
            // the cast.
            Type type = Type.GetType("WPF20201123.Views." + obj.ToString());
            ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);

            MainContent = (FrameworkElement)ci.Invoke(null);
        }

        public FrameworkElement MainContent
        {
            get { return _mainContent; }
            set { _mainContent = value; DoNotify(); }
        }

        public CommandBase NavChangedCommand { get; set; }

        public Brush ThemesColor
        {
            get { return _themesColor; }
            set { _themesColor = value; DoNotify(); }
        }

        public CommandBase ThemesChangedCommand { get; set; }

        /// <summary>
        /// The parameter is a colour string ColorConverter accepts, such as "#073154"; it is
        /// applied first and then stored under Theme/Color for the next start.
        /// </summary>
        private void ThemesChanged(object obj)
        {
            ThemesColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(obj.ToString()));
            ini.IniWriteValue("Theme", "Color", obj.ToString());
        }
        public CommandBase LangSelectCommand { get; set; }

        /// <summary>
        /// Writes the resource path for the language in SetLang, then compares it with the value
        /// read before writing; only a real change starts a new instance through the Windows Forms
        /// Restart and shuts this one down.
        /// </summary>
        private void LangSelectFunction(object obj)
        {
            string lang = ini.IniReadValue("Theme", "Language");
            if (SetLang == SetLangList[1])
                ini.IniWriteValue("Theme", "Language", "Language/en-us.xaml");
            else
                ini.IniWriteValue("Theme", "Language", "Language/zh-sc.xaml");

            if (lang != ini.IniReadValue("Theme", "Language"))
            {
                System.Windows.Forms.Application.Restart();
                System.Windows.Application.Current.Shutdown();
            }

        }
        public List<string> SetLangList
        {
            get { return _setLangList; }
            set
            {
                _setLangList = value;
                DoNotify("SetLangList");
            }
        }
        public string SetLang
        {
            get { return _setLang; }
            set { _setLang = value; DoNotify("SetLang"); }
        }

        public string VersionNum
        {
            get { return versionNum; }
            set { versionNum = value; DoNotify("VersionNum"); }
        }
    }
}
