/*
 * Checks a plain-text license by rebuilding a hash from its fields and comparing it with the hash
 * stored in the file. BrowseAndValidateLicenseFile gets a path from a file dialog and passes it to
 * ValidateLicenseFile. ValidateLicenseFile reads seven lines in a fixed order and hands the parsed
 * values to ValidateLicense. ValidateLicense checks the product name against CIPProperties and
 * compares GenerateLicense's Base64 SHA-512 string with the file's last line.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace SYDALIX.CIP
{
    public class CIPLicenseManager
    {
        /// <summary>
        /// Only a confirmed dialog changes this field, so it keeps the last chosen path and starts
        /// empty.
        /// </summary>
        private string path = "";
        public string Path
        {
            get
            {
                return this.path;
            }
        }

        public CIPLicenseManager() { }

        public bool BrowseAndValidateLicenseFile()
        {
            bool result = false;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "Text (.txt)|*.txt";
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.path = openFileDialog.FileName;
            }
            // This runs even when the dialog is cancelled, so the previous path is validated
            // again; with no path yet, File.Exists("") is false and the result is false.
            result = ValidateLicenseFile(this.path);
            return result;
        }

        /// <summary>
        /// The product check ignores case, but the caller's own spelling goes into the hash, so a
        /// product name with different case passes the check and then fails the comparison.
        /// </summary>
        public bool ValidateLicense(string product, string company, int numUsers, bool perpetual, DateTime expiration, string license)
        {
            bool result = false;
            if (CIPProperties.Product.Equals(product, StringComparison.InvariantCultureIgnoreCase))
            {
                string genLicense = GenerateLicense(product, company, numUsers, perpetual, expiration);
                // This is an ordinal, case-sensitive match of two Base64 strings.
                if (genLicense.Equals(license))
                {
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// The file lines, in order, are product, a license-version line not passed on, company,
        /// user count, perpetual flag, yyyy-MM-dd expiry and license hash; a missing line reads as
        /// "".
        /// </summary>
        public bool ValidateLicenseFile(string licenseFilePath)
        {
            bool result = true;
            result = File.Exists(licenseFilePath);
            if (result)
            {
                StreamReader inputStream = null;
                try
                {
                    inputStream = System.IO.File.OpenText(licenseFilePath);
                    string str = inputStream.ReadLine();
                    String product = str == null ? "" : str.Trim();
                    str = inputStream.ReadLine();
                    String licenseVersion = str == null ? "" : str.Trim();
                    str = inputStream.ReadLine();
                    String company = str == null ? "" : str.Trim();
                    str = inputStream.ReadLine();
                    // An unparsable count becomes 0, which then goes into the hash.
                    bool numUsersResult = int.TryParse(str == null ? "" : str.Trim(), out int numUsers);
                    if (!numUsersResult)
                    {
                        numUsers = 0;
                    }
                    str = inputStream.ReadLine();
                    bool perpetualResult = bool.TryParse(str == null ? "" : str.Trim(), out bool perpetual);
                    if (!perpetualResult)
                    {
                        perpetual = false;
                    }
                    str = inputStream.ReadLine();
                    bool expirationResult = DateTime.TryParseExact(str == null ? "" : str.Trim(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime expiration);
                    if (!expirationResult)
                    {
                        // With an unparsable date and a non-perpetual license, today's date is
                        // hashed instead.
                        expiration = DateTime.Now;
                    }
                    str = inputStream.ReadLine();
                    String license = str == null ? "" : str.Trim();

                    result = ValidateLicense(product, company, numUsers, perpetual, expiration, license);
                }
                catch (Exception ex)
                {
                    // Any read error shows its message and makes the file invalid.
                    MessageBox.Show(ex.Message);
                    result = false;
                }
                finally
                {
                    if (inputStream != null)
                    {
                        inputStream.Close();
                        inputStream = null;
                    }
                }
            }
            return result;
        }

        private string GenerateLicense(string product, string company, int numUsers, bool perpetual, DateTime expiration)
        {
            string format = "{0}:{1}:{2}:{3}:{4}:{5}:{6}";
            string result;
            // For five users and perpetual false this gives
            // "product:LicenseVersion:company:5:False:yyyy-MM-dd:vendor"; a perpetual license
            // hashes "True" and an empty date field, so its stored expiry never matters.
            result = string.Format(format,
                product,
                CIPProperties.LicenseVersion,
                company,
                numUsers,
                perpetual,
                perpetual ? "" : expiration.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                "Example Vendor Ltd");

            result = HashSHA512Managed(result);
            return result;
        }

        /// <summary>
        /// UnicodeEncoding gives UTF-16 little-endian bytes, so the same text hashed as UTF-8 would
        /// not match. The 64-byte digest encodes to an 88-character Base64 string.
        /// </summary>
        private string HashSHA512Managed(string clearText)
        {
            UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
            byte[] bytes = unicodeEncoding.GetBytes(clearText);
            SHA512Managed sHA512Managed = new SHA512Managed();
            byte[] hash = sHA512Managed.ComputeHash(bytes);
            return Convert.ToBase64String(hash);
        }
    }

    /// <summary>
    /// These fixed values set the accepted product name and the version field that goes into every
    /// generated license.
    /// </summary>
    public class CIPProperties
    {
        public static string Product { get { return "CIP-E"; } }
        public static string Version { get { return "4.002.0015"; } }
        public static string LicenseVersion { get { return "4"; } }
        public static bool SupportsNonQuery { get { return true; } }
    }

}
