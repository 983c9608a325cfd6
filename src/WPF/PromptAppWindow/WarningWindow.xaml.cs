using System.Windows;

namespace Solredex.CC.PromptAppWindow
{
    /// <summary>
    /// WarningWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WarningWindow : System.Windows.Window
    {
        /// <summary>
        /// 构造
        /// </summary>
        public WarningWindow()
        {
            // The OK click handler is attached here; callers set the text with SetWarningText
            // before ShowDialog.
            this.InitializeComponent();
            bnt_Ok.Click += bnt_Ok_Click;
        }
        /// <summary>
        /// 设置提示文字
        /// </summary>
        /// <param name="text">提示文字</param>
        public void SetWarningText(string text)
        {
            txt_Warning.Text = text;
        }
        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Ok_Click(object sender, RoutedEventArgs e)
        {
            // Closing leaves DialogResult unset, so ShowDialog returns false.
            this.Close();
        }
    }
}
