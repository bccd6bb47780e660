// Stand-in for Nevron's licensing (NLicense, NLicenseKey, NLicenseManager), which is not served:
// the manager only stores the licence it is given.
using System.Collections.Generic;

namespace Nevron
{
    public class NLicenseKey
    {
        public NLicenseKey(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    public class NLicense
    {
        public NLicense(List<NLicenseKey> keys)
        {
            Keys = keys;
        }

        public List<NLicenseKey> Keys { get; private set; }
    }

    public class NLicenseManager
    {
        private static readonly NLicenseManager s_Instance = new NLicenseManager();

        public static NLicenseManager Instance
        {
            get { return s_Instance; }
        }

        public NLicense License { get; private set; }

        public bool LockLicense { get; set; }

        public void SetLicense(NLicense license)
        {
            License = license;
        }
    }
}
