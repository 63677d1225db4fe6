using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPF20201123.Views
{
    /// <summary>
    /// URenameFrm.xaml 的交互逻辑
    /// </summary>
    public partial class URenameFrm : Window
    {
        public URenameFrm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }
        /// <summary>
        /// 返回文件名
        /// </summary>
        public static string ProgramName
        {
            // Static, so the accepted name can be read after Show returns. It keeps the last
            // accepted name across dialogs.
            get;
            set;
        }
        /// <summary>
        /// 弹出对话框
        /// </summary>
        /// <returns></returns>
        public static bool? Show(string title)
        {
            // Returns true only after a non-blank name was accepted.
            return new URenameFrm() { Title = title }.ShowDialog();
        }

        /// <summary>
        /// 【取消】按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        /// <summary>
        /// 【确认】按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            // Blank or whitespace-only input is ignored and the dialog stays open. The untrimmed
            // text is stored, so surrounding spaces are kept.
            if (tb_Name.Text.Trim() != "")
            {
                ProgramName = tb_Name.Text;
                this.DialogResult = true;
            }
        }

        /// <summary>
        /// 标题栏 - 鼠标左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so it is only called while pressed.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
