using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Threading;
using LicenseVerification;
using MessageStrings;


namespace VELDATIX.Wizard.Common
{
    /// <summary>
    /// Keeps licence and trial state for the whole process. All members are static, so every Wizard
    /// and WizardPage shares one state and one timer.
    /// </summary>
    public static class LicenseValidator
    {
        /// <summary>
        /// Flag determining whether the licence still has to be checked
        /// </summary>
        private static bool isDesignMode = true;

        /// <summary>
        /// Last licence validation date
        /// </summary>
        private static DateTime _lastCheckTime;

        /// <summary>
        /// Recorded installation date
        /// </summary>
        private static DateTime _installationDate;

        /// <summary>
        /// Check status timer
        /// </summary>
        private static DispatcherTimer _checkStatusTimer;

        /// <summary>
        /// Licence key value
        /// </summary>
        private static string _export;

        /// <summary>
        /// Flag determining whether product is licensed
        /// </summary>
        private static bool _isLicenced;

        /// <summary>
        /// Gets or sets licence key
        /// </summary>
        public static string LicenceKey
        {
            get { return _export; }
            set { _export = value; }
        }

        /// <summary>
        /// Gets value indicating whether product is licensed
        /// </summary>
        public static bool IsLicenced
        {
            get { return _isLicenced; }
            private set { _isLicenced = value; }
        }

        /// <summary>
        /// Static LicenseValidator constructor
        /// </summary>
        static LicenseValidator()
        {
            _checkStatusTimer = new DispatcherTimer();
            // The timer is only started by CheckLicense while the product is unlicensed.
            _checkStatusTimer.Interval = TimeSpan.FromMinutes(0.5); // 30 seconds
            _checkStatusTimer.Tick += CheckStatusTimerOnTick;
        }

        /// <summary>
        /// Performs validation of the licence
        /// </summary>
        internal static void CheckLicense(LicenseUsageMode usageMode)
        {
            // The check body runs only on the first call. The flag is cleared at the end in every
            // case, so later calls return at once, even those with another usage mode.
            if (isDesignMode)
            {
                if (!IsLicenced)
                {
                    // A LicenceKey set in code wins over the stored registry value. A null from
                    // both is passed on to IsLicenseValid unchanged.
                    string key = LicenseValidator.LicenceKey ?? (string)LicenseVerifier.ReadRegistryValue(StringLookup.GetString(3892));
                    IsLicenced = LicenseVerifier.IsLicenseValid(key);
                    if (IsLicenced == false)
                    {
                        _installationDate = LicenseVerifier.ReadRegistryDate(StringLookup.GetString(3972));
                        _lastCheckTime = LicenseVerifier.ReadRegistryDate(StringLookup.GetString(4052));

                        // At runtime the activation window is shown whether or not the trial has
                        // expired. At design time only an expired trial stops use, and it does so
                        // by throwing.
                        if (usageMode == LicenseUsageMode.Runtime)
                        {
                            // The days left are rounded up. With 2.4 days remaining, Days is 2 and
                            // the message shows 3.
                            if (IsTrialExpired())
                                RegisterLicense(StringLookup.GetString(4132));
                            else
                                RegisterLicense(string.Format(StringLookup.GetString(4198), ((TryGetTrialEndDate() - DateTime.Now).Days) + 1));
                        }
                        else
                        {
                            if (IsTrialExpired())
                                throw new Exception(StringLookup.GetString(4230));
                        }


                        // A stored check time that lies in the future is left as it is.
                        // IsTrialExpired has already treated it as expired.
                        if (_lastCheckTime < DateTime.Now)
                            LicenseVerifier.StoreRegistryValue(StringLookup.GetString(4296), DateTime.Now.ToString(CultureInfo.InvariantCulture));
                        // Re-checks every 30 seconds until TryActivate accepts a key.
                        _checkStatusTimer.Start();
                    }
                }

                isDesignMode = false;
            }
        }

        /// <summary>
        /// Checks, whether license key is valid
        /// </summary>
        /// <param name="licenceKey">Licence key to validate</param>
        /// <returns>True, whether license key is valid, otherwise false</returns>
        internal static bool TryActivate(string licenceKey)
        {
            bool isValid = LicenseVerifier.IsLicenseValid(licenceKey);
            if (isValid)
            {
                // Stopping and unhooking the timer ends the periodic trial checks once a valid key
                // is accepted.
                _checkStatusTimer.Stop();
                _checkStatusTimer.Tick -= CheckStatusTimerOnTick;
                _checkStatusTimer.IsEnabled = false;
                IsLicenced = true;

                // This is the same value name that CheckLicense reads when LicenceKey is null.
                LicenseVerifier.StoreRegistryValue(StringLookup.GetString(4376), licenceKey);
            }

            return isValid;
        }

        /// <summary>
        /// Checks license periodicaly
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="eventArgs">Event args</param>
        private static void CheckStatusTimerOnTick(object sender, EventArgs eventArgs)
        {
            if (IsTrialExpired())
                RegisterLicense(StringLookup.GetString(4456));
            else
            {
                // Each passing check moves the stored time forward, so a clock set back before it
                // later counts as expired.
                _lastCheckTime = DateTime.Now;
                LicenseVerifier.StoreRegistryValue(StringLookup.GetString(4522), _lastCheckTime.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Registers license 
        /// </summary>
        /// <param name="demoText">Demo text in activation window</param>
        private static void RegisterLicense(string demoText)
        {
            ActivationWindow window = new ActivationWindow();
            window.ShowWithMessage(demoText);
            // The exception is thrown only if, once the window returns, the product is still
            // unlicensed and the trial has expired.
            if (!IsLicenced && IsTrialExpired())
                throw new Exception(StringLookup.GetString(4602));
        }

        /// <summary>
        /// Checks restrictions
        /// </summary>
        internal static bool IsTrialExpired()
        {
            // Unset dates count as expired. So do stored dates later than now, because the clock
            // has been set back.
            if(_installationDate == DateTime.MinValue || _lastCheckTime == DateTime.MinValue)
                return true;
            
            if(DateTime.Now < _lastCheckTime)
                return true;

            if(DateTime.Now < _installationDate)
                return true;

            return TryGetTrialEndDate() < DateTime.Now;
        }

        /// <summary>
        /// Gets trial end date
        /// </summary>
        private static DateTime TryGetTrialEndDate()
        {
            // The trial lasts 21 days. If installed at noon on day 1, it expires at noon on day
            // 22.
            return _installationDate.AddDays(21);
        }
    }
}
