/*
 * A License subclass that holds the key string passed to its internal constructor and returns it
 * from LicenseKey; Dispose releases nothing, since the object owns no resources.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VELDATIX.Wizard.Common
{
    public class VELDATIXLicence : License
    {
        readonly string licenseKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal VELDATIXLicence(string key)
        {
            licenseKey = key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
        }

        public override string LicenseKey { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.licenseKey; } }
    }
}
