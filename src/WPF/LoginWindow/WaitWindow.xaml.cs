/*
 * Shows a wait window with the application logo as its icon. Holding the left button anywhere
 * drags it, the minimize button minimizes it, and the close button ends it with a false
 * DialogResult.
 */
using Solredex.CC.DigitalHelper;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace Solredex.CC.LoginWindow
{
    /// <summary>
    /// WaitWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WaitWindow : System.Windows.Window
    {
        public WaitWindow()
        {
            this.InitializeComponent();
            // The logo resource is written into a memory stream, which is passed to the icon
            // helper to set the window icon.
            MemoryStream memoryStream = new MemoryStream();
            Solredex.CC.AppResource.Properties.Resources.Logo.Save(memoryStream);
            ImageConvert.SetWindowIcon(this, memoryStream);
            this.MouseDown += WaitWindow_MouseDown;
            bnt_Minimize.Click += bnt_Minimize_Click;
            bnt_Close.Click += bnt_Quit_Click;
        }
        private void WaitWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, so presses of other buttons are ignored.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        /// <summary>
        /// 退出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Quit_Click(object sender, RoutedEventArgs e)
        {
            // The false result closes a window shown with ShowDialog and tells its caller the user
            // quit.
            this.DialogResult = false;

        }
        /// <summary>
        /// 窗体最小化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Minimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
    }
}
