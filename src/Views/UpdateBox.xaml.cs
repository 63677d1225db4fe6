/*
 * A modal dialog with a title, a message and OK/Cancel, whose static Show methods return the
 * user's choice. OK sets DialogResult to true and Cancel sets it to false, which ends ShowDialog
 * with that value. The close button calls Close without a result, so ShowDialog returns false.
 * Dragging the title panel moves the window, and a hyperlink opens its NavigateUri.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace WPF20201123.Views
{
    /// <summary>
    /// UpdateBox.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateBox : Window
    {
        public UpdateBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            // Shadows Window.Title: it reads and writes lblTitle's text, not the window's caption.
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }
        /// <summary>
        /// 消息
        /// </summary>
        public string Message
        {
            get { return lblMsg.Text; }
            set { lblMsg.Text = value; }
        }
        /// <summary>
        /// 弹出对话框
        /// </summary>
        /// <returns></returns>
        public static bool? Show()
        {
            // Shows whatever title and message the XAML supplies.
            return new UpdateBox().ShowDialog();
        }
        public static bool? Show(string title, string msg)
        {
            return new UpdateBox() { Title = title, Message = msg }.ShowDialog();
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
            this.DialogResult = true;
        }

        /// <summary>
        /// 标题栏 - 鼠标左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is held, hence the state check.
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

        /// <summary>
        /// 打开超链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkHelp_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            if (link != null)
            {
                try
                {
                    // Passes the link's absolute URI to Process.Start; any exception is swallowed
                    // and the dialog stays open.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(link.NavigateUri.AbsoluteUri));
                }
                catch
                {
                }
            }
        }
    }
}
