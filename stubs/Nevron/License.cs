// Stand-in for Nevron's licensing (NLicense, NLicenseKey, NLicenseManager), which is not served:
// the manager takes the licence it is given and does nothing with it, since the stand-in draws nothing.
using System.Collections.Generic;

namespace Nevron
{
    public class NLicenseKey
    {
        public NLicenseKey(string key)
        {
        }
    }

    public class NLicense
    {
        public NLicense(List<NLicenseKey> keys)
        {
        }
    }

    public class NLicenseManager
    {
        private static readonly NLicenseManager s_Instance = new NLicenseManager();

        public static NLicenseManager Instance
        {
            get { return s_Instance; }
        }

        public bool LockLicense { get; set; }

        public void SetLicense(NLicense license)
        {
        }
    }
}
