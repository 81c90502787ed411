/*
 * Tests the licence check in LicenseValidator and VELDATIXLicenseProvider against the current
 * user's registry key Software\VELDATIX\Wizard. The constructor creates that key if needed,
 * records the highest part of the path it had to create, and saves and then deletes the key's
 * values, so each test starts from an empty key. Dispose then either deletes the created subtree
 * or puts the saved values back. SetDates writes dates in the invariant culture, the same way the
 * installer does, and ReadValue reads back what the code under test wrote.
 */
using System;
using System.ComponentModel.Design;
using System.Globalization;
using System.Reflection;
using Microsoft.Win32;
using VELDATIX.Wizard.Common;
using Xunit;

namespace VELDATIX.Wizard.Tests
{
    /// <summary>
    /// The licence check, against the registry key that the product's installer makes.
    /// The registry key is emptied for the tests and put back as it was afterwards.
    /// Internal members are reached by reflection: Mono cannot read the library's assembly
    /// attributes (ThemeInfo is WPF's), which it would do to honour InternalsVisibleTo.
    /// </summary>
    public class LicenseValidatorTests : IDisposable
    {
        private const string KeyPath = @"Software\VELDATIX\Wizard";
        private const string LicenceKeyName = "LicenceKey";
        private const string InstallationDateName = "InstallationDate";
        private const string LastCheckTimeName = "LastCheckTime";
        private const string ExpiredMessage = "The trial period of VELDATIX Wizard has expired.";

        private readonly string createdKeyPath;
        private readonly string[] savedNames;
        private readonly object[] savedValues;

        public LicenseValidatorTests()
        {
            string[] parts = KeyPath.Split('\\');
            // The loop walks the path from its first part down and stops at the first part that is
            // missing. For example, if Software\VELDATIX exists but Wizard does not,
            // createdKeyPath becomes Software\VELDATIX\Wizard.
            for (int i = 1; i <= parts.Length && createdKeyPath == null; i++)
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(string.Join("\\", parts, 0, i)))
                {
                    if (key == null)
                        createdKeyPath = string.Join("\\", parts, 0, i);
                }
            }

            // CreateSubKey opens the key for writing and creates any missing parts, so the values
            // can be saved and then deleted.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                savedNames = key.GetValueNames();
                savedValues = Array.ConvertAll(savedNames, name => key.GetValue(name));
                foreach (string name in savedNames)
                    key.DeleteValue(name);
            }
        }

        public void Dispose()
        {
            // If the constructor created part of the path, deleting that subtree returns the
            // registry to how it was, and there are no saved values to restore.
            if (createdKeyPath != null)
            {
                Registry.CurrentUser.DeleteSubKeyTree(createdKeyPath);
                return;
            }

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath, true))
            {
                // Values written during the test are removed first, so that only the saved values
                // remain afterwards.
                foreach (string name in key.GetValueNames())
                    key.DeleteValue(name);
                for (int i = 0; i < savedNames.Length; i++)
                    key.SetValue(savedNames[i], savedValues[i]);
            }
        }

        [Fact]
        public void TryActivateRefusesKeysThatAreNoLicence()
        {
            MethodInfo tryActivate = typeof(LicenseValidator).GetMethod("TryActivate", BindingFlags.NonPublic | BindingFlags.Static);

            Assert.False((bool)tryActivate.Invoke(null, new object[] { "" }));
            Assert.False((bool)tryActivate.Invoke(null, new object[] { "not a key!" }));
            Assert.False((bool)tryActivate.Invoke(null, new object[] { Convert.ToBase64String(new byte[32]) }));

            // After each refused key, the validator must still report no licence, and no
            // LicenceKey value may have been stored.
            Assert.False(LicenseValidator.IsLicenced);
            Assert.Null(ReadValue(LicenceKeyName));
        }

        [Fact]
        public void DesignTimeTrialRunsTwentyOneDaysFromInstallation()
        {
            VELDATIXLicenseProvider provider = new VELDATIXLicenseProvider();
            DesigntimeLicenseContext context = new DesigntimeLicenseContext();
            Action assertExpired = () =>
                Assert.Equal(ExpiredMessage, Assert.Throws<Exception>(() => provider.GetLicense(context, null, null, true)).Message);

            // With no installation date at all, the trial counts as expired.
            SetDates(null, -1);
            assertExpired();

            // An installation 22 days ago is past the 21-day trial.
            SetDates(-22, -1);
            assertExpired();

            // A last check time one day in the future also counts as expired.
            SetDates(-2, 1);
            assertExpired();

            // An installation two days ago with a last check yesterday is within the trial, so a
            // licence is returned. The last check time is rewritten as now, and the one-minute
            // window allows for the time the test takes to run.
            SetDates(-2, -1);
            Assert.IsType<VELDATIXLicence>(provider.GetLicense(context, null, null, true));
            DateTime lastCheckTime = DateTime.Parse((string)ReadValue(LastCheckTimeName), CultureInfo.InvariantCulture);
            Assert.InRange(lastCheckTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        /// <summary>
        /// Records the installation date and the last check time as the product's installer does,
        /// each that many days from now
        /// </summary>
        private void SetDates(int? installedDays, int lastCheckDays)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath, true))
            {
                // Passing null leaves the installation date unset, which lets a test cover a
                // missing value.
                if (installedDays != null)
                    key.SetValue(InstallationDateName, DateTime.Now.AddDays(installedDays.Value).ToString(CultureInfo.InvariantCulture));
                key.SetValue(LastCheckTimeName, DateTime.Now.AddDays(lastCheckDays).ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Reads a value of the product's registry key
        /// </summary>
        private object ReadValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
                return key.GetValue(name);
        }
    }
}
