/*
 * Finds a local IPv4 address by resolving this machine's own host name through DNS.
 */
using System.Net;
using System;

namespace DALRIZO.Utilities
{
    public static class Network
    {
        public const string IPAddressRegex = "^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";

        public static string LocalIPAddress()
        {
            string localIP = String.Empty;

            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());

            // If several IPv4 addresses exist, the last one listed is kept; if none exist, the
            // empty string is returned.
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    localIP = ip.ToString();
                }
            }

            return localIP;
        }
    }
}
