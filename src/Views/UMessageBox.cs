namespace WPF20201123.Views
{
    /// <summary>
    /// The Chinese message box: UpdateBox's window (title bar, close button, message, 确定).
    /// </summary>
    public class UMessageBox : UpdateBox
    {
        public static new bool? Show(string title, string msg)
        {
            return new UMessageBox() { Title = title, Message = msg }.ShowDialog();
        }
    }

    /// <summary>
    /// The English message box: the same window with its OK button captioned OK.
    /// </summary>
    public class EMessageBox : UpdateBox
    {
        public EMessageBox()
        {
            btn_OK.Content = "OK";
        }

        public static new bool? Show(string title, string msg)
        {
            return new EMessageBox() { Title = title, Message = msg }.ShowDialog();
        }
    }
}
