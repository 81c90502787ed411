using System;
using System.ComponentModel;

namespace VELDATIX.Wizard.Common
{
    public class VELDATIXLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Gets VELDATIX license
        /// </summary>
        /// <param name="context">License context</param>
        /// <param name="type">Control type</param>
        /// <param name="instance">Control instance</param>
        /// <param name="allowExceptions">Applies to runtime usage</param>
        /// <returns>VELDATIX license</returns>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            // The check receives the usage mode, so it can tell design time from runtime; it runs
            // before the key is read below.
            LicenseValidator.CheckLicense(context.UsageMode);
            return new VELDATIXLicence(LicenseValidator.LicenceKey);
        }
    }
}
