/*
 * Fills the shared SetupModel with folder variables and with three directory templates that name
 * those folders in brackets. It then adds two companion products to the shared SetupViewModel list
 * and runs a WPF window whose tab control holds both pages. All values are written into the static
 * instances before either page is created.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LumenRTExtension;
using WixInstallBA;

namespace LumenRTSetup
{
    /// <summary>
    /// Does the installer host's part: sets the variables the pages read, fills the companion
    /// products and shows both pages in one window.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF requires its UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            SetupModel model = WixInstallBA.WixInstallBA.SetupModel;
            model.SetStringVariable("ProgramFiles64Folder", Folder(Environment.SpecialFolder.ProgramFiles));
            model.SetStringVariable("CommonDocumentsFolder", Folder(Environment.SpecialFolder.CommonDocuments));
            model.SetStringVariable("PersonalFolder", Folder(Environment.SpecialFolder.MyDocuments));
            // ExpandStringVariables replaces each bracketed name when it is called, so with
            // Program Files at C:\Program Files this becomes C:\Program Files\DesignSuite\Render\.
            model.SetStringVariable("LumenRTInstallDirectory", @"[ProgramFiles64Folder]DesignSuite\Render\");
            model.SetStringVariable("LumenRTDocumentDirectory", @"[CommonDocumentsFolder]DesignSuite\Render\");
            model.SetStringVariable("LumenRTUserDocumentDirectory", @"[PersonalFolder]DesignSuite\Render\");
            foreach (string name in new[] { "PlantModeler", "DesignSuite" })
            {
                CompanionProductViewModel product = new CompanionProductViewModel();
                product.gFeatureViewModel.Name = name;
                WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductsList.Add(product);
            }

            TabControl pages = new TabControl();
            pages.Items.Add(new TabItem { Header = "Folders", Content = new CompanionProducts() });
            pages.Items.Add(new TabItem { Header = "User", Content = new LumenRTUserInformation() });
            new Application().Run(new Window { Title = "Setup", Width = 640, Height = 520, Content = pages });
        }

        private static string Folder(Environment.SpecialFolder folder)
        {
            // Trimming and then appending gives exactly one trailing backslash, so a template such
            // as [PersonalFolder]DesignSuite needs no separator of its own.
            return Environment.GetFolderPath(folder).TrimEnd('\\') + @"\";
        }
    }
}
