/*
 * Checks that CIPLicenseManager.ValidateLicenseFile returns false for a path that does not exist,
 * for a file naming the right product but with a key text it does not accept, and for a file
 * naming another product.
 */
using System;
using System.IO;
using SYDALIX.CIP;
using Xunit;

namespace CIP.Tests
{
    public class LicenseFileTests
    {
        [Fact]
        public void RefusesAMissingFileAndAWrongKeyOrProduct()
        {
            CIPLicenseManager manager = new CIPLicenseManager();
            string path = Path.GetTempFileName();
            try
            {
                Assert.False(manager.ValidateLicenseFile(path + ".missing"));
                // The file holds one value per line, with the product name first and the key text
                // last.
                File.WriteAllText(path, CIPProperties.Product + "\n4\nACME Ltd\n10\nFalse\n2030-01-31\nbm90IGEga2V5\n");
                Assert.False(manager.ValidateLicenseFile(path));
                File.WriteAllText(path, "Other Product\n4\nACME Ltd\n10\nTrue\n\nbm90IGEga2V5\n");
                Assert.False(manager.ValidateLicenseFile(path));
            }
            finally
            {
                // The ".missing" path is never created, so only the temporary file needs deleting.
                File.Delete(path);
            }
        }
    }
}
