using System;
using SYDALIX.CIP;

namespace LicenseCheck
{
    /// <summary>
    /// Lets the user pick a CIP-E licence file and tells whether it is a valid licence.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main()
        {
            CIPLicenseManager manager = new CIPLicenseManager();
            bool valid = manager.BrowseAndValidateLicenseFile();
            Console.WriteLine(valid ? "Valid " + CIPProperties.Product + " licence: " + manager.Path
                                    : "Not a valid " + CIPProperties.Product + " licence: " + manager.Path);
            return valid ? 0 : 1;
        }
    }
}
