/*
 * Runs the login dialog. On load it reads saved account records from a local database file and
 * fills the account combo box. It also presets the status, the remember-password box and the
 * stored password from the chosen record. On login it validates the account and password, refuses
 * an account already listed under a registry key, and loads shared default images from a resource
 * file. It then copies the user's identity, password bytes, remember flag and status into
 * AppStaticData.CurrentUserInfo and closes with a true DialogResult. A gray placeholder TextBox
 * stands in for the PasswordBox while it is empty, and the IsPasswordTyped flag decides whether
 * the password is encrypted at login or passed on as stored bytes.
 */
using Solredex.CC.AppStaticHelper;
using Solredex.CC.DigitalHelper;
using Solredex.CC.LoginModel;
using Solredex.CC.LoginService;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Solredex.CC.PromptAppWindow;
using Solredex.CC.RegistryHelper;
using Solredex.CC.WindowHelper;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Solredex.CC.LoginWindow
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : System.Windows.Window
    {
        /// <summary>
        /// Data access object for the saved login records. It is created in LoadLoginRecord and
        /// reused by the delete handler, so it is null until the window has loaded.
        /// </summary>
        private LoginRecordDAL lrdal;
        /// <summary>
        /// Records shown in the account combo box. Deleting an entry removes it here first, so the
        /// drop-down updates, and then from the store.
        /// </summary>
        private ObservableCollection<AccountInfoModel> LoginRecordList;
        /// <summary>
        /// Set when the PasswordBox gets focus, which also clears the box. True therefore means the
        /// box holds text typed by the user rather than a stored password; nothing in this class
        /// sets it back to false.
        /// </summary>
        private bool IsPasswordTyped;
        /// <summary>
        /// 配置文件的获取与设置
        /// </summary>
        public System.Collections.Specialized.HybridDictionary config = new System.Collections.Specialized.HybridDictionary();
        /// <summary>
        /// 构造
        /// </summary>
        public LoginWindow()
        {
            // InitializeComponent creates the named controls, so it must run before the handlers
            // below are attached to them.
            this.InitializeComponent();
            this.Loaded += LoginWindow_Loaded;
            this.MouseDown += Window_MouseDown;
            bnt_Login.Click += bnt_Login_Click;
            bnt_Quit.Click += bnt_Quit_Click;
            bnt_Minimize.Click += bnt_Minimize_Click;
            // The close button shares the quit handler, so both end the dialog with a false
            // result.
            bnt_Close.Click += bnt_Quit_Click;
            // The shared status list is cleared before it is refilled, so opening the window more
            // than once still leaves exactly two entries. Index 0 is the online status, which the
            // combo box selects by default.
            AppStaticData.LoginStatusList.Clear();
            AppStaticData.LoginStatusList.Add(new LoginStatus() { Loginstatus = Protocols.ActiveStates.OnLine, LoginStatusName = "在线", LoginStatusBrush = Resources["OnlineBrush"] as ImageBrush });
            AppStaticData.LoginStatusList.Add(new LoginStatus() { Loginstatus = Protocols.ActiveStates.Hidden, LoginStatusName = "隐身", LoginStatusBrush = Resources["StealthBrush"] as ImageBrush });
            cbox_State.ItemsSource = AppStaticData.LoginStatusList;
            cbox_State.SelectedIndex = 0;
        }
        /// <summary>
        /// 鼠标选中窗体时,并拖动，跟随鼠标移动的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, so the check keeps other buttons from
            // starting a drag.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        /// <summary>
        /// 窗体载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The logo resource is written into a memory stream, which is then passed to the icon
            // helper.
            MemoryStream memoryStream = new MemoryStream();
            Solredex.CC.AppResource.Properties.Resources.Logo.Save(memoryStream);
            ImageConvert.SetWindowIcon(this, memoryStream);
            // Reads the ApplicationDocumentPath entry of config, so the caller must set that entry
            // before the window loads.
            LoginRecordList = LoadLoginRecord((string)config["ApplicationDocumentPath"]);
            cbox_Account.ItemsSource = LoginRecordList;
            // With saved records, the first one is preselected, its status and remember flag are
            // applied, and the real PasswordBox is shown.
            if (LoginRecordList.Count > 0)
            {
                cbox_Account.SelectedIndex = 0;
                LoginStatusShow(LoginRecordList[0].ActiveState);
                ckBox_RememberPassWord.IsChecked = LoginRecordList[0].Isrp == 1;
                cbox_Account.Foreground = new SolidColorBrush(Colors.Black);
                passwordBox.Visibility = System.Windows.Visibility.Visible;
                txt_passwordBox.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // Without records, the status falls back to the first entry and the gray
                // placeholder text takes the place of the empty PasswordBox.
                cbox_State.SelectedIndex = 0;
                passwordBox.Visibility = System.Windows.Visibility.Collapsed;
                txt_passwordBox.Visibility = System.Windows.Visibility.Visible;
                txt_passwordBox.Text = "请输入密码";
                txt_passwordBox.Foreground = new SolidColorBrush(Colors.Gray);
            }
        }
        /// <summary>
        /// 登录按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Login_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in order and stop at the first failure, each showing its message beside
            // the field. They catch a placeholder or blank account, then a trimmed account under
            // five characters ("abcd" has four and is rejected), then an empty password, then one
            // under six characters.
            if (cbox_Account.Text.Trim() == "请输入账号" || string.IsNullOrEmpty(cbox_Account.Text.Trim()))
            {
                grid_accountMes.Visibility = System.Windows.Visibility.Visible;
                txt_accountMes.Text = "请输入账号";
                return;
            }
            else if (cbox_Account.Text.Trim().Length < 5)
            {
                grid_accountMes.Visibility = System.Windows.Visibility.Visible;
                txt_accountMes.Text = "请输入正确的账号";
                return;
            }
            if (string.IsNullOrEmpty(passwordBox.Password.Trim()))
            {
                grid_accountPas.Visibility = System.Windows.Visibility.Visible;
                txt_accountPas.Text = "密码不能为空";
                return;
            }
            else if (passwordBox.Password.Trim().Length < 6)
            {
                grid_accountPas.Visibility = System.Windows.Visibility.Visible;
                txt_accountPas.Text = "密码长度不正确！";
                return;
            }
            else
            {
                // A value named after the account under this registry key counts as an existing
                // session, so login stops with a warning.
                RegistryProvider MyLocal = new RegistryProvider();
                if (MyLocal.GetRegValue(@"SOFTWARE\Mycc\Record", cbox_Account.Text.Trim()) != null)
                {
                    WarningWindow warning = new WarningWindow();
                    warning.Owner = this;
                    warning.SetWarningText("账号 " + cbox_Account.Text.Trim() + "重复登录！");
                    warning.ShowDialog();
                    return;
                }
                // Default images come from pcg.dll in the application base folder. On an empty
                // list the warning is queued on the dispatcher and the handler returns at once
                // without setting DialogResult, so the window stays open.
                ProjectCacheGifDAL pcgdal = new ProjectCacheGifDAL(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "pcg.dll");
                AppStaticData.ProjectCacheGifList = pcgdal.GetListArray(string.Empty);
                if (AppStaticData.ProjectCacheGifList.Count == 0)
                {
                    Action action = () =>
                    {
                        WarningWindow warning1 = new WarningWindow();
                        warning1.Owner = this;
                        warning1.SetWarningText("Mycc丢失文件,请重新安装！");
                        warning1.ShowDialog();
                        return;
                    };
                    this.Dispatcher.BeginInvoke(action);
                    return;
                }
                // Entries at positions 3, 4 and 5 become the default avatar, logo and card images,
                // so the list needs at least six entries.
                AppStaticData.DefaultAvatorImage = AppStaticData.ProjectCacheGifList[3].Binarys;
                AppStaticData.DefaultLogoImage = AppStaticData.ProjectCacheGifList[4].Binarys;
                AppStaticData.DefaultCardImage = AppStaticData.ProjectCacheGifList[5].Binarys;
                // Display fields are copied only when a saved record is selected. For a newly
                // typed account, CurrentUserInfo keeps whatever those fields already held.
                if (cbox_Account.SelectedItem!=null)
                {
                    AccountInfoModel model =(AccountInfoModel)cbox_Account.SelectedItem;
                    if (model != null)
                    {
                        AppStaticData.CurrentUserInfo.RealName = model.RealName;
                        AppStaticData.CurrentUserInfo.AvatorImage = model.AvatorImage;
                        AppStaticData.CurrentUserInfo.LogoImage = model.LogoImage;
                        AppStaticData.CurrentUserInfo.CardImage = model.CardImage;
                    }
                }
                // The identity always comes from the trimmed combo box text, even when it differs
                // from the selected record.
                AppStaticData.CurrentUserInfo.UserIdentity = cbox_Account.Text.Trim();
                // A typed password is passed with the account to Cryptography.Encrypt, and the
                // ASCII bytes of the result are kept. Otherwise the box holds a stored record's
                // bytes decoded as ASCII, and these are re-encoded unchanged.
                if (IsPasswordTyped)
                {
                    AppStaticData.CurrentUserInfo.Password =  Encoding.ASCII.GetBytes(Cryptography.Encrypt(cbox_Account.Text.Trim(), passwordBox.Password.Trim()));
                }
                else
                {
                    AppStaticData.CurrentUserInfo.Password = Encoding.ASCII.GetBytes(passwordBox.Password.Trim());
                }
                // Only a checked box gives 1; unchecked or indeterminate gives 0.
                AppStaticData.CurrentUserInfo.Isrp = ckBox_RememberPassWord.IsChecked == true ? 1 : 0;
                AppStaticData.CurrentUserInfo.ActiveState = (cbox_State.SelectedItem as LoginStatus).Loginstatus;
                // Setting DialogResult closes a window shown with ShowDialog and hands true back
                // to its caller.
                this.DialogResult = true;
            }
        }
        /// <summary>
        /// 退出按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Quit_Click(object sender, RoutedEventArgs e)
        {
            // False tells the caller that the user quit instead of logging in.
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
        /// <summary>
        /// 加载登录账号
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns>ObservableCollection<AccountInfoModel>()</returns>
        private ObservableCollection<AccountInfoModel> LoadLoginRecord(string path)
        {
            // The store lives at the given path plus \Mycc Files\All\UserRecord.db. The folder is
            // created first and the table only when the file does not yet exist. The records
            // returned for an empty argument are then wrapped in an observable collection.
            lrdal = new LoginRecordDAL(path + @"\Mycc Files\All\UserRecord.db");
            if (!Directory.Exists(path + @"\Mycc Files\All"))
            {
                Directory.CreateDirectory(path + @"\Mycc Files\All");
            }
            if (!File.Exists(path + @"\Mycc Files\All\UserRecord.db"))
            {
                lrdal.CreateTable();
            }
            return new ObservableCollection<AccountInfoModel>(lrdal.GetListArray(string.Empty));
        }
        #region 忘记密码
        /// <summary>
        /// 忘记密码超链接事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtblock_ForgetPassWord_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the retrieve-password page under the configured web address.
            WindowEffectHelper.openUrl(AppStaticData.WebAddress + "/Account/RetrievePassword");
        }
        #endregion
        #region 用户注册
        /// <summary>
        /// 用户注册事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtblock_RegAcc_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowEffectHelper.openUrl(AppStaticData.WebAddress + "/Register");
        }
        #endregion
        #region
        /// <summary>
        /// comboBoxChange事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbox_Account_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected record is looked up again in LoginRecordList by UserIdentity, taking
            // the first match. Its status and remember flag are then applied.
            AccountInfoModel AccRecord =(AccountInfoModel)cbox_Account.SelectedItem;
            if (AccRecord != null)
            {
                AccRecord = LoginRecordList.FirstOrDefault(l => l.UserIdentity == AccRecord.UserIdentity);
                if (AccRecord != null)
                {
                    LoginStatusShow(AccRecord.ActiveState);
                    ckBox_RememberPassWord.IsChecked = AccRecord.Isrp == 1;
                    // A record with no stored password clears the box, hides both error panels and
                    // resets the placeholder text. Otherwise the stored bytes are decoded as ASCII
                    // into the PasswordBox, which leaves IsPasswordTyped unchanged.
                    if (AccRecord.Password.Length <= 0)
                    {
                        grid_accountMes.Visibility =System.Windows.Visibility.Collapsed;
                        grid_accountPas.Visibility = System.Windows.Visibility.Collapsed;
                        txt_passwordBox.Text = "请输入密码";
                        passwordBox.Password = "";
                        txt_passwordBox.Foreground = new SolidColorBrush(Colors.Gray);
                    
                    }
                    else
                    {
                        passwordBox.Password = Encoding.ASCII.GetString(AccRecord.Password);
                    }
                }
            }
            else
            {
                // With nothing selected, the password is cleared and the status and remember flag
                // return to online and unchecked.
                passwordBox.Password = "";
                LoginStatusShow(Protocols.ActiveStates.OnLine);
                ckBox_RememberPassWord.IsChecked = false;
            }
        }
        #endregion
        #region 删除登录账号记录
        /// <summary>
        /// 删除登录账号记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_LoginRecordDel(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's Tag carries the account, and the record is removed from the list
                // before the store. Any exception, such as a null Tag or no record matching the
                // account, is caught and ignored.
                string account = (sender as Button).Tag.ToString();
              AccountInfoModel model=  LoginRecordList.FirstOrDefault(m=>m.UserIdentity==account);
                LoginRecordList.Remove(model);
                lrdal.Delete(model.UserIdentity);
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 账号焦点输入事件
        /// <summary>
        /// 账号操作之获取焦点事件
        /// </summary>
        private void cbox_Account_GotFocus(object sender, RoutedEventArgs e)
        {
            // The placeholder is cleared only when no record is selected, so choosing a saved
            // account keeps its text.
            grid_accountMes.Visibility = System.Windows.Visibility.Collapsed;
            grid_accountPas.Visibility = System.Windows.Visibility.Collapsed;
            if (cbox_Account.Text == "请输入账号" || cbox_Account.Text.Length <= 0)
            {
                if (cbox_Account.SelectedIndex == -1)
                {
                    cbox_Account.Text = "";
                    cbox_Account.Foreground = new SolidColorBrush(Colors.Black);
                }
            }
        }
        /// <summary>
        /// 账号操作之失去焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbox_Account_LostFocus(object sender, RoutedEventArgs e)
        {
            // The gray placeholder returns only when the text is empty and no record is selected.
            if (cbox_Account.Text.Length <= 0 && cbox_Account.SelectedIndex ==-1)
            {
                cbox_Account.Text = "请输入账号";
                cbox_Account.Foreground = new SolidColorBrush(Colors.Gray);
            }
        }
        #endregion
        #region 密码框事件
        /// <summary>
        /// 密码操作之获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The placeholder TextBox gives way to the real PasswordBox. Moving focus there runs
            // passwordBox_GotFocus, which marks the password as typed.
            grid_accountMes.Visibility = System.Windows.Visibility.Collapsed;
            grid_accountPas.Visibility = System.Windows.Visibility.Collapsed;
            passwordBox.Visibility = System.Windows.Visibility.Visible;
            passwordBox.Password = "";
            txt_passwordBox.Visibility = System.Windows.Visibility.Collapsed;
            passwordBox.Focus();
        }
        /// <summary>
        /// 密码操作之失去焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void passwordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty PasswordBox is swapped back for the gray placeholder text.
            if (passwordBox.Password.Length <= 0)
            {
                passwordBox.Visibility = System.Windows.Visibility.Collapsed;
                txt_passwordBox.Visibility = System.Windows.Visibility.Visible;
                txt_passwordBox.Text = "请输入密码";
                txt_passwordBox.Foreground = new SolidColorBrush(Colors.Gray);
            }
        }
        /// <summary>
        /// 密码操作之获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clearing on focus means a stored password can only be replaced, not edited. The flag
            // then makes the login handler encrypt whatever is typed.
            passwordBox.Password = "";
            IsPasswordTyped = true;
            grid_accountMes.Visibility =System.Windows.Visibility.Collapsed;
            grid_accountPas.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// 状态显示
        /// </summary>
        /// <param name="status"></param>
        private void LoginStatusShow(int status)
        {
            // Every item is checked, so with duplicates the last match wins. A status with no
            // match leaves the selection unchanged.
            foreach (LoginStatus item in cbox_State.Items)
            {
                if (item.Loginstatus == status)
                {
                    cbox_State.SelectedItem = item;
                }
            }
        }
        #endregion
    }
}
