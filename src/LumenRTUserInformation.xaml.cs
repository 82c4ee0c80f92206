/*
 * Provides the user-information page of the installer, whose data context is a UserInfoViewModel
 * holding the user and company names. The names start from environment variables and are kept in
 * fields; the setters copy each new value into the installer variables LumenRTUserName and
 * LumenRTCompanyName. CompanyProduct_Title repeats the product lookup used by the directory page.
 */
using System;
using System.Linq;
using WixInstallBA;
using LumenRTExtension.Properties;
using System.Windows.Controls;
using System.Windows;
namespace LumenRTExtension
{
    /// <summary>
    /// Interaction logic for LumenRTUserInformation.xaml
    /// </summary>
    public partial class LumenRTUserInformation : UserControlBase
    {
        UserInfoViewModel _userInfoViewModel;
        public LumenRTUserInformation()
        {
            // The view model exists before InitializeComponent runs, but it only becomes the data
            // context afterwards.
            _userInfoViewModel = new UserInfoViewModel();
            InitializeComponent();
            this.DataContext = _userInfoViewModel;
            
        }
    }

    public class UserInfoViewModel : SetupNotifyPropertyChanged
    {
        /// <summary>
        /// Both defaults are read once, when the view model is built.
        /// </summary>
        private string _userName = Environment.GetEnvironmentVariable("UserName");
        private string _companyName = Environment.GetEnvironmentVariable("USERDOMAIN");

        public UserInfoViewModel()
        {
        }

        public string UserName
        {
            // Starts as the UserName environment variable (null when it is undefined), then holds what
            // the user typed. The installer variable is written only when the setter runs.
            get
            {
                return _userName;
            }
            set
            {
                // The installer variable is updated before the field, so it already holds the new
                // name when listeners are told of the change.
                WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("LumenRTUserName", value);
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }

        public string CompanyName
        {
            // Same as UserName, but starts as USERDOMAIN.
            get
            {
                return _companyName;
            }
            set
            {
                WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("LumenRTCompanyName", value);
                _companyName = value;
                OnPropertyChanged("CompanyName");
            }
        }

        /// <summary>
        /// Same lookup as InstallDirectorySettings.CompanyProduct_Title: the first companion
        /// product whose name is in the install directory, or "" when there is none.
        /// </summary>
        public string CompanyProduct_Title
        {
            get
            {
                string dir = WixInstallBA.WixInstallBA.SetupModel.ExpandStringVariables(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("LumenRTInstallDirectory"));
                foreach (var item in WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductsList)
                {
                    if (!string.IsNullOrEmpty(dir) && dir.Contains(item.gFeatureViewModel.Name))
                    {
                        return item.gFeatureViewModel.Name;
                    }
                }
                return "";
            }

        }
    }
}
