/*
 * Provides the directory-selection page of the installer, whose data context is an
 * InstallDirectorySettings that exposes three directories (program files, document, user document)
 * for binding. Each directory property has no stored value: its getter reads the installer string
 * variable from the shared WixInstallBA.SetupModel on every read and expands it, and its setter
 * either writes the variable back or leaves it unchanged. Each directory has a matching error-text
 * property, which the setter fills when the entered path is rejected and empties when it is
 * accepted. CompanyProduct_Title works out a product name from the install directory variable.
 */
using System;
using System.Linq;
using WixInstallBA;
using LumenRTExtension.Properties;
using System.Windows;
using System.Windows.Controls;
namespace LumenRTExtension
{
    /// <summary>
    /// Interaction logic for InstallDirSelection.xaml
    /// </summary>
    public partial class CompanionProducts : UserControlBase
    {
        public CompanionProducts()
        {
            InitializeComponent();
            // A new settings object is made per control, but it only holds the error texts, so
            // directory values set elsewhere in setup still show here.
            this.DataContext = new InstallDirectorySettings();
        }
    }

    public class InstallDirectorySettings : SetupNotifyPropertyChanged
    {
        public InstallDirectorySettings()
        {

        }
        /// <summary>
        /// Null until the setter first runs; it is emptied on valid input, so a null or empty value
        /// means no error is shown for the program directory.
        /// </summary>
        private string _invalidInstallProgramFilesDirectoryText;
        public string InvalidInstallProgramFilesDirectoryText
        { 
            get
            {
                return _invalidInstallProgramFilesDirectoryText;
            }

            set
            {
                _invalidInstallProgramFilesDirectoryText = value;
                OnPropertyChanged("InvalidInstallProgramFilesDirectoryText");
            }
        }

        private string _invalidInstallDocDirectoryText;
        public string InvalidInstallDocDirectoryText
        {
            get
            {
                return _invalidInstallDocDirectoryText;
            }

            set
            {
                _invalidInstallDocDirectoryText = value;
                OnPropertyChanged("InvalidInstallDocDirectoryText");
            }
        }
        private string _invalidInstallUserDocDirectoryText;
        public string InvalidInstallUserDocDirectoryText
        {
            get
            {
                return _invalidInstallUserDocDirectoryText;
            }

            set
            {
                _invalidInstallUserDocDirectoryText = value;
                OnPropertyChanged("InvalidInstallUserDocDirectoryText");
            }
        }

        public string InstallDirectoryText
        {
            
            get
            {
                // Expands variables referenced inside the raw value, so the text shown is the
                // resolved path rather than the stored pattern.
                string dir = WixInstallBA.WixInstallBA.SetupModel.ExpandStringVariables(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("LumenRTInstallDirectory"));
                // TrimEnd removes every trailing backslash, so "C:\Dir\\" becomes "C:\Dir"; a
                // drive root such as "C:\" becomes "C:".
                if (dir.EndsWith(@"\"))
                    dir = dir.TrimEnd(new char[] { '\\' }).Trim();
                return dir;
            }
            set
            {
                // A trailing backslash is rejected instead of trimmed; in both rejected cases the
                // installer variable keeps its previous value and no change is raised for this
                // property.
                if (value.EndsWith(@"\"))
                {
                    InvalidInstallProgramFilesDirectoryText = LumenRTExtension.Properties.Resources.InvalidPath;
                }
                else if (!WixInstallBA.WixInstallBA.CheckIfPathIsValid(value))
                {
                    InvalidInstallProgramFilesDirectoryText = LumenRTExtension.Properties.Resources.Error_SpecialCharactersNotAllowed;
                }
                else
                {  
                     // Cleared before storing, so an earlier error message goes away once a valid
                     // path is entered.
                     InvalidInstallProgramFilesDirectoryText = string.Empty;
                    WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("LumenRTInstallDirectory", value);
                    // Listeners read the getter again and get the expanded, trimmed form of what
                    // was stored.
                    OnPropertyChanged("InstallDirectoryText");

                }
            }
                            
        }

        public string DocPathDirectoryText
        {

            get
            {
                // Same read, expand and trim steps as InstallDirectoryText, for the document
                // directory variable.
                string dir = WixInstallBA.WixInstallBA.SetupModel.ExpandStringVariables(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("LumenRTDocumentDirectory"));
               
                if (dir.EndsWith(@"\"))
                    dir = dir.TrimEnd(new char[] { '\\' }).Trim();
                
                return dir;
            }
            set
            {
                // Same checks as the program directory setter, with messages going to
                // InvalidInstallDocDirectoryText.
                if (value.EndsWith(@"\"))
                {
                    InvalidInstallDocDirectoryText = LumenRTExtension.Properties.Resources.InvalidPath;
                }
                else if (!WixInstallBA.WixInstallBA.CheckIfPathIsValid(value))
                {
                    InvalidInstallDocDirectoryText = LumenRTExtension.Properties.Resources.Error_SpecialCharactersNotAllowed;
                }
                else
                {
                    InvalidInstallDocDirectoryText = string.Empty;
                    WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("LumenRTDocumentDirectory", value);
                    OnPropertyChanged("DocPathDirectoryText");

                }
            }

        }

        public string UserDocPathDirectoryText
        {

            get
            {
                // Same pattern again for the user document directory variable.
                string dir = WixInstallBA.WixInstallBA.SetupModel.ExpandStringVariables(WixInstallBA.WixInstallBA.SetupModel.SafeStringVariable("LumenRTUserDocumentDirectory"));

                if (dir.EndsWith(@"\"))
                    dir = dir.TrimEnd(new char[] { '\\' }).Trim();

                return dir;
            }
            set
            {
                if (value.EndsWith(@"\"))
                {
                    InvalidInstallUserDocDirectoryText = LumenRTExtension.Properties.Resources.InvalidPath;
                }
                else if (!WixInstallBA.WixInstallBA.CheckIfPathIsValid(value))
                {
                    InvalidInstallUserDocDirectoryText = LumenRTExtension.Properties.Resources.Error_SpecialCharactersNotAllowed;
                }
                else
                {
                    InvalidInstallUserDocDirectoryText = string.Empty;
                    WixInstallBA.WixInstallBA.SetupModel.SetStringVariable("LumenRTUserDocumentDirectory", value);
                    OnPropertyChanged("UserDocPathDirectoryText");

                }
            }

        }

        /// <summary>
        /// Returns the name of the first companion product that occurs as a case-sensitive
        /// substring of the expanded install directory, so list order decides when several match.
        /// Example: directory "C:\Apps\Foo Bar" with products "Bar" then "Foo" gives "Bar". An
        /// empty directory or no match gives "". The value is worked out on each read and raises no
        /// change notification.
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
