/*
 * Tests the folder and user view models against the host's static SetupModel and companion product
 * list. Each test writes the variables it needs and builds a fresh view model. It then changes
 * properties and checks the stored variables, the error text and the PropertyChanged names raised.
 */
using System;
using System.Collections.Generic;
using LumenRTExtension;
using LumenRTExtension.Properties;
using WixInstallBA;
using Xunit;

namespace LumenRTExtension.Tests
{
    // The host's model is static, so every test here runs in this one class, one at a time.
    public class PageViewModelTests
    {
        /// <summary>
        /// Values left by one test remain for the next, so each test sets what it reads first.
        /// </summary>
        private static SetupModel Model => WixInstallBA.WixInstallBA.SetupModel;

        [Theory]
        [InlineData("InstallDirectoryText", "LumenRTInstallDirectory", "InvalidInstallProgramFilesDirectoryText")]
        [InlineData("DocPathDirectoryText", "LumenRTDocumentDirectory", "InvalidInstallDocDirectoryText")]
        [InlineData("UserDocPathDirectoryText", "LumenRTUserDocumentDirectory", "InvalidInstallUserDocDirectoryText")]
        public void FolderIsCheckedAndStoredInItsVariable(string property, string variable, string errorProperty)
        {
            Model.SetStringVariable("ProgramFiles64Folder", @"C:\Program Files\");
            Model.SetStringVariable(variable, @"[ProgramFiles64Folder]Suite\Render\");
            var settings = new InstallDirectorySettings();
            var raised = new List<string>();
            settings.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // Reflection lets one test body drive whichever folder property and error property the
            // data row names.
            Func<object> value = () => typeof(InstallDirectorySettings).GetProperty(property).GetValue(settings);
            Func<object> error = () => typeof(InstallDirectorySettings).GetProperty(errorProperty).GetValue(settings);
            Action<string> set = path => typeof(InstallDirectorySettings).GetProperty(property).SetValue(settings, path);

            // The template expands to C:\Program Files\Suite\Render\, and the trailing backslash
            // is expected to be dropped from the shown value.
            Assert.Equal(@"C:\Program Files\Suite\Render", value());

            set(@"C:\Apps\");
            // A path ending in a backslash is expected to give InvalidPath, and one containing *
            // the special-character error.
            Assert.Equal(Resources.InvalidPath, error());
            set(@"C:\Apps*");
            Assert.Equal(Resources.Error_SpecialCharactersNotAllowed, error());
            // Neither rejected value may reach the variable or raise a change for the property.
            Assert.Equal(@"[ProgramFiles64Folder]Suite\Render\", Model.SafeStringVariable(variable));
            Assert.DoesNotContain(property, raised);

            set(@"D:\Suite (x64)\Render_2");
            // Spaces, parentheses and underscores are accepted, and the path is stored exactly as
            // typed.
            Assert.Equal(string.Empty, error());
            Assert.Equal(@"D:\Suite (x64)\Render_2", Model.SafeStringVariable(variable));
            Assert.Contains(property, raised);
            // Non-empty resources mean the error checks above could not pass just because both
            // sides were empty.
            Assert.False(string.IsNullOrEmpty(Resources.InvalidPath));
            Assert.False(string.IsNullOrEmpty(Resources.Error_SpecialCharactersNotAllowed));
        }

        [Fact]
        public void TitleIsFirstCompanionProductInInstallPath()
        {
            var products = WixInstallBA.WixInstallBA.SetupViewModel.CompanionProductsList;
            // Entries from elsewhere are cleared so the order of names is fixed.
            products.Clear();
            foreach (string name in new[] { "Modeler", "Suite", "Render" })
                products.Add(new CompanionProductViewModel { gFeatureViewModel = new FeatureViewModel { Name = name } });
            Model.SetStringVariable("ProgramFiles64Folder", @"C:\Program Files\");

            Model.SetStringVariable("LumenRTInstallDirectory", @"[ProgramFiles64Folder]Suite\Render\");
            // Modeler is not in C:\Program Files\Suite\Render\ but Suite is, so Suite is expected
            // even though Render, later in the list, also matches.
            Assert.Equal("Suite", new InstallDirectorySettings().CompanyProduct_Title);
            Assert.Equal("Suite", new UserInfoViewModel().CompanyProduct_Title);

            // With no product name in the path, or with an empty path, both titles are expected to
            // be empty.
            Model.SetStringVariable("LumenRTInstallDirectory", @"C:\Other");
            Assert.Equal("", new InstallDirectorySettings().CompanyProduct_Title);
            Assert.Equal("", new UserInfoViewModel().CompanyProduct_Title);

            Model.SetStringVariable("LumenRTInstallDirectory", "");
            Assert.Equal("", new InstallDirectorySettings().CompanyProduct_Title);
            Assert.Equal("", new UserInfoViewModel().CompanyProduct_Title);
        }

        [Fact]
        public void UserInformationIsStoredInItsVariables()
        {
            // These are set before construction because the initial UserName and CompanyName are
            // expected to come from them.
            Environment.SetEnvironmentVariable("UserName", "Ada");
            Environment.SetEnvironmentVariable("USERDOMAIN", "Works");
            var user = new UserInfoViewModel();
            var raised = new List<string>();
            user.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            Assert.Equal("Ada", user.UserName);
            Assert.Equal("Works", user.CompanyName);

            user.UserName = "Grace";
            user.CompanyName = "Navy";

            Assert.Equal("Grace", Model.SafeStringVariable("LumenRTUserName"));
            Assert.Equal("Navy", Model.SafeStringVariable("LumenRTCompanyName"));
            // Each setter is expected to raise exactly one notification, in the order the
            // properties were set.
            Assert.Equal(new[] { "UserName", "CompanyName" }, raised);
            Assert.Equal("Grace", user.UserName);
            Assert.Equal("Navy", user.CompanyName);
        }
    }
}
