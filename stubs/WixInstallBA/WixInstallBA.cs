// Stand-in for the installer host (assembly WixInstallBA) that loads the LumenRTExtension pages.
// It holds only what the pages call: the installer variables in memory, the list of companion
// products that the host fills, and the page base class. Page navigation and folder browsing are
// the host's own work and are not rebuilt here: their handlers do nothing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace WixInstallBA
{
    public class WixInstallBA
    {
        public static SetupModel SetupModel = new SetupModel();
        public static SetupViewModel SetupViewModel = new SetupViewModel();

        public static bool CheckIfPathIsValid(string path)
        {
            return !string.IsNullOrWhiteSpace(path)
                && path.All(c => char.IsLetterOrDigit(c) || c == ' ' || @"\:._-()".IndexOf(c) >= 0);
        }
    }

    public class SetupModel
    {
        private readonly Dictionary<string, string> _variables = new Dictionary<string, string>();

        public void SetStringVariable(string name, string value)
        {
            _variables[name] = value;
        }

        public string SafeStringVariable(string name)
        {
            string value;
            return _variables.TryGetValue(name, out value) && value != null ? value : "";
        }

        public string ExpandStringVariables(string text)
        {
            return Regex.Replace(text, @"\[(\w+)\]", m => SafeStringVariable(m.Groups[1].Value));
        }
    }

    public class SetupViewModel
    {
        public List<CompanionProductViewModel> CompanionProductsList = new List<CompanionProductViewModel>();
    }

    public class CompanionProductViewModel
    {
        public FeatureViewModel gFeatureViewModel = new FeatureViewModel();
    }

    public class FeatureViewModel
    {
        public string Name;
    }

    public class SetupNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class UserControlBase : UserControl
    {
        protected void ButtonClick_BrowseFolder(object sender, RoutedEventArgs e) { }

        protected void ButtonClick_PageChangeBack(object sender, RoutedEventArgs e) { }

        protected void ButtonClick_PageChangeNext(object sender, RoutedEventArgs e) { }
    }
}
