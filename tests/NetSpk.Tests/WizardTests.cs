/*
 * Covers the wizard's start-up pieces: logging in through WrapperMain with the Login page as
 * ILogin, the first-run registry flag, the data path and the language file. The log-in test needs
 * the Admin password to be empty in the shared database, which the ChangeAdminPassword test
 * restores.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Win32;
using NetSpk.ConfigurationWizard;
using NetSpk.ConfigurationWizard.Langs;
using Wrapper;
using Xunit;

namespace NetSpk.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// A connection as MainWindow makes them.
        /// </summary>
        static DeviceConnection Connection(string password)
        {
            // Address and port must match the database's, or WrapperMain.Login reports Local mode
            // without calling the page; m_Password holds the encrypted form that Login compares.
            return new DeviceConnection
            {
                m_Address = "localhost",
                m_Port = 6992,
                m_Username = "Admin",
                m_Password = password,
                m_Mode = DbMode.Internet,
                m_UsePassw = true
            };
        }

        [Fact]
        public void Login_FirstDefaultPasswordFails_SecondLogsIn()
        {
            Login login = new Login();
            bool logged = false;
            login.AfterLogged += (sender, e) => logged = true;
            WrapperMain.ILogin = login;

            // Any password other than the stored empty one fails on this first attempt.
            login.ChosenDeviceConnection = Connection(DeviceStorage.EncryptString("DEFAULT_PASSWORD_PLACEHOLDER"));
            WrapperMain.Login();
            Assert.True(login.UserAuthenticationFailed);
            Assert.False(logged);

            // The flag is reset by hand so that the second attempt shows only its own result.
            login.UserAuthenticationFailed = false;
            login.ChosenDeviceConnection = Connection(DeviceStorage.EncryptString(string.Empty));
            WrapperMain.Login();
            Assert.False(login.UserAuthenticationFailed);
            Assert.True(logged);
        }

        [Fact]
        public void IsAlreadyConfigured_IsFalseOnceThenTrue()
        {
            // Removing the value makes the first call see an unconfigured machine; the second call
            // returning true shows that the first one records it.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Program.AlreadyConfiguredRegistryPath))
            {
                key.DeleteValue(Program.AlreadyConfiguredRegistryValue, false);
            }

            Assert.False(Program.IsAlreadyConfigured());
            Assert.True(Program.IsAlreadyConfigured());
        }

        [Fact]
        public void DataPath_EndsInTheStylesCompanyProductAndDirectory()
        {
            Assert.EndsWith(Path.Combine("EXAMPLE TELECOM", "Example IP Audio", "Wizard"), Program.m_AppStorage.GetDataPath());
        }

        [Fact]
        public void LanguageFile_HasATextForEveryLocalizationKeyInEachLanguage()
        {
            XDocument langs = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "NetSpkConfigurationWizardLangs.xml"));
            string[] keys = typeof(LocalizationKeys).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (string)f.GetValue(null)).ToArray();

            Assert.Equal(2, langs.Root.Elements("Lang").Count());
            foreach (XElement lang in langs.Root.Elements("Lang"))
            {
                // Except leaves the keys with no non-empty Text, so any missing or blank
                // translation fails the test.
                Assert.Empty(keys.Except(lang.Elements("Text").Where(t => t.Value.Length > 0).Select(t => (string)t.Attribute("Key"))));
            }
        }
    }
}
