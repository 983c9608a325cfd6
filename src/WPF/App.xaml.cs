/*
 * Shows the login dialog with the user's Documents folder stored under ApplicationDocumentPath,
 * and shows the wait dialog only when login returns true.
 */
using System;
using System.Windows;

namespace Solredex.CC
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 程序启动:登录窗体,登录成功后显示等待窗体
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            LoginWindow.LoginWindow login = new LoginWindow.LoginWindow();
            login.config["ApplicationDocumentPath"] = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            if (login.ShowDialog() == true)
            {
                new LoginWindow.WaitWindow().ShowDialog();
            }
            // Ends the application once the modal dialogs return, whatever the login result.
            this.Shutdown();
        }
    }
}
