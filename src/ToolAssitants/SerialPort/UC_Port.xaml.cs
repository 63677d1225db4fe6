/*
 * Works as a serial terminal: the user picks port settings from combo boxes, opens one SerialPort,
 * and sends either text or space-separated hex bytes by button or on a DispatcherTimer. SetCOM
 * copies the combo texts onto the shared serialPort before each open. The button caption decides
 * whether a click opens or closes the port. Incoming bytes are read on the serial port's event
 * thread, then formatted and appended to the receive box on the UI thread through the Dispatcher.
 * Timed sending starts when ck_Time_Send is checked and stops when it is unchecked, which the tick
 * handler also does itself after a send failure.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using WPF20201123.Views;

namespace WPF20201123.ToolAssitants.SerialPort
{
    /// <summary>
    /// UC_Port.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Port : UserControl
    {
        /// <summary>
        /// This is the one port object the control opens, closes and writes to. SetCOM reconfigures
        /// it before each open, and its DataReceived handler is attached once in the constructor.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort = new System.IO.Ports.SerialPort();              //声明串口对象
        /// <summary>
        /// Set true while SerialPort_DataReceived reads the buffer, and set false again in its
        /// finally block.
        /// </summary>
        private bool Listening = false;                             //是否正在接收数据
        /// <summary>
        /// Set true around serialPort.Close(), so that a DataReceived call arriving meanwhile
        /// returns without reading.
        /// </summary>
        private bool Closing = false;
        /// <summary>
        /// Adds the byte count of every buffer read in SerialPort_DataReceived.
        /// </summary>
        private long received_count;                                //接收计数
        /// <summary>
        /// Adds the count from each manual or timed send. In text mode this is a count of
        /// characters, not of encoded bytes.
        /// </summary>
        private long send_count;                                    //发送计数
        public static int dflag;
        /// <summary>
        /// A DispatcherTimer ticks on the UI thread, so timer1_Tick can read the controls directly.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// One builder is shared by all receive events. It is cleared and filled inside the
        /// dispatched callback, so only the UI thread touches it.
        /// </summary>
        StringBuilder builder = new StringBuilder();                //避免多数据导致紊乱

        public UC_Port()
        {
            InitializeComponent();
            // The open/close handler reads the English captions in English.
            if (App.lang == Languages.EnUs)
                bt_Open_Com.Content = "Open";
            // CheckPort, called at the end of the constructor, clears this list and refills it.
            cbx_Port.Items.Add("COM1");
            cbx_Port.Items.Add("COM2");
            cbx_Port.Items.Add("COM3");
            cbx_Port.Items.Add("COM4");
            cbx_Port.Items.Add("COM5");
            cbx_Port.Items.Add("COM6");
            cbx_Port.Items.Add("COM7");
            cbx_Port.Items.Add("COM8");
            cbx_Port.Items.Add("COM9");
            cbx_Port.Items.Add("COM10");
            cbx_Port.SelectedIndex = 0;
            cbx_Baud.Items.Add("300");
            cbx_Baud.Items.Add("600");
            cbx_Baud.Items.Add("900");
            cbx_Baud.Items.Add("1200");
            cbx_Baud.Items.Add("1800");
            cbx_Baud.Items.Add("2400");
            cbx_Baud.Items.Add("4800");
            cbx_Baud.Items.Add("7200");
            cbx_Baud.Items.Add("9600");
            cbx_Baud.Items.Add("14400");
            cbx_Baud.Items.Add("19200");
            cbx_Baud.Items.Add("28800");
            cbx_Baud.Items.Add("38400");
            cbx_Baud.Items.Add("56000");
            cbx_Baud.Items.Add("76800");
            cbx_Baud.Items.Add("115200");
            cbx_Baud.Items.Add("230400");
            cbx_Baud.Items.Add("460800");
            cbx_Baud.Items.Add("921600");
            // Index 8 selects "9600". SetCOM parses the displayed text, so list order only matters
            // for the default.
            cbx_Baud.SelectedIndex = 8;
            cbx_DataBits.Items.Add("6");
            cbx_DataBits.Items.Add("7");
            cbx_DataBits.Items.Add("8");
            // Index 2 is "8" data bits.
            cbx_DataBits.SelectedIndex = 2;
            cbx_Parity.Items.Add("None");
            cbx_Parity.Items.Add("Even");
            cbx_Parity.Items.Add("Odd");
            cbx_Parity.SelectedIndex = 0;
            cbx_StopBits.Items.Add("1");
            cbx_StopBits.Items.Add("1.5");
            cbx_StopBits.Items.Add("2");
            cbx_StopBits.SelectedIndex = 0;
            CheckPort();
            // The timed-send interval is in milliseconds. ck_Time_Send_Checked refuses anything
            // but a whole, non-negative number.
            tb_Time.Text = 1000.ToString();
            // DataReceived is raised on a thread other than the UI thread, which is why the
            // handler passes display work to the Dispatcher.
            serialPort.DataReceived += SerialPort_DataReceived;
            timer.Tick += timer1_Tick;
        }
        /// <summary>
        /// 检查端口
        /// </summary>
        private void CheckPort()
        {
            // Each port name is opened and closed once, and only names that open without an
            // exception are listed, so a port already in use is left out. If none open, or
            // GetPortNames returns null, COM1 to COM10 are listed instead. The first entry is
            // selected in every case.
            cbx_Port.Items.Clear();
            bool isfinded = false;
            string[] sPort = System.IO.Ports.SerialPort.GetPortNames();
            if (sPort == null)
            {
                isfinded = false;
                cbx_Port.Items.Add("COM1");
                cbx_Port.Items.Add("COM2");
                cbx_Port.Items.Add("COM3");
                cbx_Port.Items.Add("COM4");
                cbx_Port.Items.Add("COM5");
                cbx_Port.Items.Add("COM6");
                cbx_Port.Items.Add("COM7");
                cbx_Port.Items.Add("COM8");
                cbx_Port.Items.Add("COM9");
                cbx_Port.Items.Add("COM10");
            }
            else
            {
                foreach (string sDataPort in sPort)
                {
                    bool isCheck = false;
                    try
                    {
                        System.IO.Ports.SerialPort sp = new System.IO.Ports.SerialPort(sDataPort);
                        sp.Open();
                        sp.Close();
                        isCheck = true;
                    }
                    catch
                    {
                        isCheck = false;
                    }
                    if (isCheck)
                    {
                        cbx_Port.Items.Add(sDataPort);
                        isfinded = true;
                    }
                }
            }
            if (isfinded == true)
            {
                cbx_Port.SelectedIndex = 0;
            }
            else
            {
                cbx_Port.Items.Add("COM1");
                cbx_Port.Items.Add("COM2");
                cbx_Port.Items.Add("COM3");
                cbx_Port.Items.Add("COM4");
                cbx_Port.Items.Add("COM5");
                cbx_Port.Items.Add("COM6");
                cbx_Port.Items.Add("COM7");
                cbx_Port.Items.Add("COM8");
                cbx_Port.Items.Add("COM9");
                cbx_Port.Items.Add("COM10");
                cbx_Port.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// 设置串口信息全局变量
        /// </summary>
        private bool SetCOM()
        {
            // Copies the combo texts onto serialPort. Any exception, such as a non-numeric baud
            // text or a rejected port name, shows one message and returns false, so the caller
            // does not open the port.
            try
            {
                serialPort.PortName = (cbx_Port.Text.Trim());           //设置串口名
                serialPort.BaudRate = Convert.ToInt32(cbx_Baud.Text.Trim());        //设置串口波特率
                // Parity text other than "Odd" or "Even" means None. Stop-bit text other than
                // "1.5" or "2" means One.
                if (cbx_Parity.Text.Trim() == "Odd")                   //设置奇偶校验
                    serialPort.Parity = (Parity.Odd);           //Odd 奇校验
                else if (cbx_Parity.Text.Trim() == "Even")              //Even 偶校验
                {
                    serialPort.Parity = (Parity.Even);
                }
                else
                {
                    serialPort.Parity = (Parity.None);      //None 无校验
                }
                if (cbx_StopBits.Text.Trim() == "1.5")                                  //设置停止位
                    serialPort.StopBits = (StopBits.OnePointFive);              //1.5
                else if (cbx_StopBits.Text.Trim() == "2")
                    serialPort.StopBits = (StopBits.Two);                       //2
                else
                    serialPort.StopBits = (StopBits.One);                       //1
                serialPort.DataBits = Convert.ToInt16(cbx_DataBits.Text.Trim());//设置数据位
                // This encoding decides how Write(string) in the send paths turns text into bytes.
                serialPort.Encoding = Encoding.UTF8;
                return true;
            }
            catch
            {
                if (App.lang == Languages.EnUs)
                {
                    EMessageBox.Show("Message:", "Incorrect setting of communication information!");
                }
                else
                {
                    UMessageBox.Show("提示：", "通讯口信息设置有误！");
                }
                return false;

            }
        }
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Skips the read while bt_Open_Com_Click is closing the port.
            if (Closing)
                return;
            try
            {
                Listening = true;
                // Reads exactly the bytes buffered at this moment, and later bytes raise another
                // event. buf is a new array for each call and is captured by the lambda, so each
                // event displays its own data.
                int n = serialPort.BytesToRead;
                byte[] buf = new byte[n];                   //声明一个临时数组存储当前来的串口数据
                received_count += n;                        //增加接收计数 
                serialPort.Read(buf, 0, n);                 //读取缓冲数据

                // BeginInvoke queues the formatting on the UI thread and returns at once, so
                // Listening is reset before the text is displayed. Queued calls run in order,
                // which lets them share builder.
                this.Dispatcher.BeginInvoke(new Action(() =>            //因为要访问ui资源，所以需要使用invoke方式同步ui
                {
                    builder.Clear();                            //清除字符串构造器的内容
                    if ((bool)ck_ShowTime.IsChecked)      //判断输出时间及换行情况
                    {
                        builder.Append(DateTime.Now.ToLocalTime() + "    ");       //时间显示单位
                    }
                    if ((bool)ck_HexShow.IsChecked)                   //判断是否按16进制接收
                    {
                        // Hex display writes each byte as two uppercase digits followed by a
                        // space: bytes 0x0A and 0xFF show as "0A FF ".
                        foreach (byte b in buf)                 //十六进制显示（id一个为两个位）
                        {
                            builder.Append(b.ToString("X2") + " ");          //2表示，两位，用0补充不足两位的哈！
                        }
                    }
                    else
                    {
                        // Encoding.ASCII turns bytes above 0x7F into '?'. This is separate from
                        // the UTF-8 encoding used for sending.
                        builder.Append(Encoding.ASCII.GetString(buf));      //ASCII格式（直接转换显示）
                    }
                    if ((bool)ck_AutoNewLine.IsChecked)
                    {
                        builder.Append("\r\n");
                    }
                    // With auto-clear on, the box is emptied once it has 100 or more lines, before
                    // the new text is added, so the new chunk starts an empty box.
                    if ((bool)ck_AutoClear.IsChecked && rtb_ReceiveArea.LineCount >= 100)
                    {
                        rtb_ReceiveArea.Clear();
                    }
                    rtb_ReceiveArea.AppendText(builder.ToString());       //处理好的内容，通过文本框，显示出来
                }));
            }
            finally
            {
                Listening = false;                                          //重置接收标志
            }
        }

        /// <summary>
        /// The caption text decides between open and close, so the captions set here must stay
        /// exactly the strings compared. These are "Open"/"Close" in English and "打开串口"/"关闭串口"
        /// otherwise.
        /// </summary>
        private void bt_Open_Com_Click(object sender, RoutedEventArgs e)            //打开（关闭）按钮按下
        {
            if (App.lang == Languages.EnUs)
            {
                if (bt_Open_Com.Content.ToString() == "Open")
                {
                    // SetCOM runs first and reports its own settings errors. An already open port
                    // skips this branch.
                    if (SetCOM() && !(serialPort.IsOpen))                 //判断是否打开，如果没打开，打开串口；同理亦然！
                    {
                        try
                        {
                            serialPort.Open();
                            // The settings and the port refresh stay locked while the port is
                            // open, so neither SetCOM nor CheckPort is reachable from the UI
                            // against the open port.
                            cbx_Port.IsEnabled = false;         //设置相应界面
                            cbx_Baud.IsEnabled = false;
                            cbx_Parity.IsEnabled = false;
                            cbx_StopBits.IsEnabled = false;
                            cbx_DataBits.IsEnabled = false;
                            btn_UpdatePort.IsEnabled = false;
                            bt_Open_Com.Content = "Close";
                            pb_status.Fill = new SolidColorBrush(Colors.Green);
                        }
                        catch (Exception)                       //显示异常信息！
                        {

                            EMessageBox.Show("Message:", "Port" + cbx_Port.Text + "open failure!");
                        }
                    }
                }
                else
                {
                    if (serialPort.IsOpen)
                    {
                        try
                        {
                            // Closing stays true only for the duration of Close.
                            Closing = true;
                            serialPort.Close();                     //关闭串口
                            Closing = false;
                            cbx_Port.IsEnabled = true;              //设置相应界面
                            cbx_Baud.IsEnabled = true;
                            cbx_Parity.IsEnabled = true;
                            cbx_StopBits.IsEnabled = true;
                            cbx_DataBits.IsEnabled = true;
                            btn_UpdatePort.IsEnabled = true;
                            bt_Open_Com.Content = "Open";
                            pb_status.Fill = new SolidColorBrush(Colors.DimGray);

                        }
                        catch (Exception)                      //显示异常信息！
                        {

                            UMessageBox.Show("Message:", "Port" + cbx_Port.Text + "close failure!");
                        }
                    }
                    else                                                    //没打开就无法关闭！
                    {
                        // The caption said close but the port is not open, so the UI is reset to
                        // its closed state and the user is told.
                        cbx_Port.IsEnabled = true;                      //相应界面
                        cbx_Baud.IsEnabled = true;
                        cbx_Parity.IsEnabled = true;
                        cbx_StopBits.IsEnabled = true;
                        cbx_DataBits.IsEnabled = true;
                        btn_UpdatePort.IsEnabled = true;
                        bt_Open_Com.Content = "Open";
                        EMessageBox.Show("Message:", "Serial port not open, cannot close!");
                    }
                }
            }
            else
            {
                if (bt_Open_Com.Content.ToString() == "打开串口")
                {
                    if (SetCOM() && !(serialPort.IsOpen))                 //判断是否打开，如果没打开，打开串口；同理亦然！
                    {
                        try
                        {
                            serialPort.Open();
                            cbx_Port.IsEnabled = false;         //设置相应界面
                            cbx_Baud.IsEnabled = false;
                            cbx_Parity.IsEnabled = false;
                            cbx_StopBits.IsEnabled = false;
                            cbx_DataBits.IsEnabled = false;
                            btn_UpdatePort.IsEnabled = false;
                            bt_Open_Com.Content = "关闭串口";
                            pb_status.Fill = new SolidColorBrush(Colors.Green);
                        }
                        catch (Exception err)                       //显示异常信息！
                        {

                            UMessageBox.Show("提示：", "串口" + cbx_Port.Text + "打开失败,失败原因：" + err.Message);
                        }
                    }
                }
                else
                {
                    if (serialPort.IsOpen)
                    {
                        try
                        {
                            Closing = true;
                            serialPort.Close();                     //关闭串口
                            Closing = false;
                            cbx_Port.IsEnabled = true;              //设置相应界面
                            cbx_Baud.IsEnabled = true;
                            cbx_Parity.IsEnabled = true;
                            cbx_StopBits.IsEnabled = true;
                            cbx_DataBits.IsEnabled = true;
                            btn_UpdatePort.IsEnabled = true;
                            bt_Open_Com.Content = "打开串口";
                            pb_status.Fill = new SolidColorBrush(Colors.DimGray);

                        }
                        catch (Exception err)                      //显示异常信息！
                        {

                            UMessageBox.Show("提示：", "串口" + cbx_Port.Text + "关闭失败,错误提示：" + err.Message);
                        }
                    }
                    else                                                    //没打开就无法关闭！
                    {
                        cbx_Port.IsEnabled = true;                      //相应界面
                        cbx_Baud.IsEnabled = true;
                        cbx_Parity.IsEnabled = true;
                        cbx_StopBits.IsEnabled = true;
                        cbx_DataBits.IsEnabled = true;
                        btn_UpdatePort.IsEnabled = true;
                        bt_Open_Com.Content = "打开串口";
                        UMessageBox.Show("提示：", "串口未打开，无法关闭！");
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while the port is closed.
        /// </summary>
        private void btn_Send_Click(object sender, RoutedEventArgs e)
        {
            if (serialPort.IsOpen)
            {
                int s_count = 0;
                if ((bool)ck_HexSend.IsChecked)
                {
                    try
                    {
                        string str1 = tb_SendArea.Text;
                        // One trailing space is dropped so that "01 ab " does not leave an empty
                        // last token. Empty text makes this Substring throw, which lands in the
                        // catch below and shows the format message.
                        if (str1.Substring(str1.Length - 1, 1) == " ")    //判断整个字符串是否以空格结尾
                        {
                            str1 = str1.Substring(0, str1.Length - 1);          //记录下最后结尾的字符串但不包含空格结尾
                        }
                        string[] str = str1.Split(' ');
                        byte[] byteArray = new byte[str.Length];
                        // Each space-separated token is parsed as a base-16 byte, so "01 ab" sends
                        // 0x01 and 0xAB. A token above "FF" or with a non-hex character throws.
                        for (int i = 0; i < str.Length; i++)
                            byteArray[i] = Convert.ToByte(str[i], 16);
                        serialPort.Write(byteArray, 0, byteArray.Length);
                        s_count = byteArray.Length;
                    }
                    catch
                    {
                        // This bare catch also takes a failure of Write itself and reports it as a
                        // format error.
                        if (App.lang == Languages.EnUs)
                        {
                            EMessageBox.Show("Message:", "Incorrect hexadecimal format for input!");  //格式不正确 
                        }
                        else
                        {

                            UMessageBox.Show("提示：", "输入的十六进制格式不正确！");  //格式不正确 
                        }
                    }
                }
                else
                {
                    try
                    {
                        // If Write throws here, s_count stays 0 and the failure is shown.
                        serialPort.Write(tb_SendArea.Text);
                        // Counts characters. With the UTF-8 encoding set in SetCOM, a non-ASCII
                        // character takes more than one byte.
                        s_count = tb_SendArea.Text.Length;
                    }
                    catch (Exception err)
                    {
                        if (App.lang == Languages.EnUs)
                            EMessageBox.Show("Message:", "Port" + cbx_Port.Text + "send failure!");
                        else
                            UMessageBox.Show("提示：", "串口" + cbx_Port.Text + "发送失败,失败原因：" + err.Message);
                    }

                }

                send_count += s_count;
                // The send area is cleared whether or not the send succeeded.
                if ((bool)ck_AutoSendClear.IsChecked)
                {
                    tb_SendArea.Clear();
                }
            }
        }

        private void lb_ClearReceiveData_Click(object sender, RoutedEventArgs e)
        {
            rtb_ReceiveArea.Clear();
        }

        private void lb_ClearSendData_Click(object sender, RoutedEventArgs e)
        {
            tb_SendArea.Clear();
        }

        private void btn_UpdatePort_Click(object sender, RoutedEventArgs e)
        {
            // Only reachable while the port is closed, since opening disables btn_UpdatePort.
            CheckPort();
        }

        private void ck_Time_Send_Checked(object sender, RoutedEventArgs e)
        {
            if ((bool)ck_Time_Send.IsChecked)
            {
                // Locking the box keeps the interval fixed while the timer runs.
                tb_Time.IsEnabled = false;
                if (!int.TryParse(tb_Time.Text, out int interval) || interval < 0)
                {
                    // Unchecking raises ck_Time_Send_Unchecked, which unlocks the box again.
                    ck_Time_Send.IsChecked = false;
                    if (App.lang == Languages.EnUs)
                        EMessageBox.Show("Message:", "Please check the timed send interval!");
                    else
                        UMessageBox.Show("提示：", "请检查定时发送的时间间隔！");
                    return;
                }
                // For example, "1000" gives one send per second.
                timer.Interval = TimeSpan.FromMilliseconds(interval);
                timer.Start();
            }
        }

        private void ck_Time_Send_Unchecked(object sender, RoutedEventArgs e)
        {
            if ((bool)!ck_Time_Send.IsChecked)
            {
                timer.Stop();
                tb_Time.IsEnabled = true;
            }
        }

        private void ck_HexShow_Unchecked(object sender, RoutedEventArgs e)
        {
            // This tests ck_Time_Send, not ck_HexShow. Turning off hex display stops the timer and
            // unlocks the interval box only when timed sending is already off.
            if ((bool)!ck_Time_Send.IsChecked)
            {
                timer.Stop();
                tb_Time.IsEnabled = true;
            }
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            // With the port closed a tick sends nothing, but the timer keeps running.
            if (serialPort.IsOpen)
            {
                int s_count = 0;
                if ((bool)ck_HexSend.IsChecked)
                {
                    try
                    {
                        string str1 = tb_SendArea.Text;
                        // Unlike btn_Send_Click, empty text is skipped here rather than reported
                        // as a format error.
                        if (str1 != string.Empty)
                        {
                            if (str1.Substring(str1.Length - 1, 1) == " ")    //判断整个字符串是否以空格结尾
                            {
                                str1 = str1.Substring(0, str1.Length - 1);          //记录下最后结尾的字符串但不包含空格结尾
                            }
                            string[] str = str1.Split(' ');
                            byte[] byteArray = new byte[str.Length];
                            for (int i = 0; i < str.Length; i++)
                                byteArray[i] = Convert.ToByte(str[i], 16);
                            serialPort.Write(byteArray, 0, byteArray.Length);
                            s_count = byteArray.Length;
                        }
                    }
                    catch
                    {
                        if (App.lang == Languages.EnUs)
                        {
                            EMessageBox.Show("Message:", "Incorrect hexadecimal format for input!");  //格式不正确 
                        }
                        else
                        {
                            UMessageBox.Show("提示：", "输入的十六进制格式不正确！");  //格式不正确 
                        }
                        // Unchecking raises ck_Time_Send_Unchecked, which stops the timer so that
                        // bad hex text is reported once.
                        if ((bool)ck_Time_Send.IsChecked)
                        {
                            ck_Time_Send.IsChecked = false;
                        }

                    }
                }
                else
                {
                    try
                    {
                        serialPort.Write(tb_SendArea.Text);
                        s_count = tb_SendArea.Text.Length;
                    }
                    catch (Exception err)
                    {
                        // Timing is stopped first, so no further tick fails while the message is
                        // open.
                        ck_Time_Send.IsChecked = false;
                        if (App.lang == Languages.EnUs)
                            EMessageBox.Show("Message:", "Port" + cbx_Port.Text + "send failure!");
                        else
                            UMessageBox.Show("提示：", "串口" + cbx_Port.Text + "发送失败,失败原因：" + err.Message);
                    }
                }

                // Unlike the send button, a tick never clears the send area, so the same text goes
                // out on every tick.
                send_count += s_count;
            }
        }

        private void tb_Time_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        private void tb_Time_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text with any character other than digits, '.' or '-' is rejected. "1.5" or
            // "-1" can still be typed, and ck_Time_Send_Checked then refuses them.
            var regex = new Regex("[^0-9.-]+");
            e.Handled = regex.IsMatch(e.Text);
        }


        private void ck_HexSend_Checked(object sender, RoutedEventArgs e)
        {
            // Switching to hex send keeps only hex digit characters and the spaces that separate
            // the bytes. For example, "01 ab!" becomes "01 ab".
            if ((bool)ck_HexSend.IsChecked)
            {
                string str = tb_SendArea.Text;
                string pattern = @"[A-Fa-f0-9 ]";
                string hexText = "";
                MatchCollection mc = Regex.Matches(str, pattern);
                foreach (var m in mc)
                {
                    // Each Match converts to its matched text, so the kept characters join in
                    // their original order.
                    hexText += m;
                }
                tb_SendArea.Text = hexText;
            }
        }
    }

}
