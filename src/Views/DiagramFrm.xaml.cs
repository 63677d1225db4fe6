using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace WPF20201123.Views
{
    /// <summary>
    /// DiagramFrm.xaml 的交互逻辑: shows a function's diagram. MainViewModel closes it by its Title.
    /// </summary>
    public partial class DiagramFrm : Window
    {
        public DiagramFrm(string imgPath)
        {
            InitializeComponent();
            // imgPath is relative to the application folder; an empty or missing one shows nothing.
            string path = AppDomain.CurrentDomain.BaseDirectory + imgPath;
            if (imgPath != "" && File.Exists(path))
            {
                img_Diagram.Source = new BitmapImage(new Uri(path));
            }
        }
    }
}
