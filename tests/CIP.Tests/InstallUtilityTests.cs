/*
 * Runs the built database install utility as a child process and checks each result against the
 * database through TestDatabase. The single test's steps build on one another, so their order
 * matters: a fresh install, an upgrade from an older version marker, a rerun that must keep
 * existing rows, and a refusal once the database type is no longer the standard one.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CIP.Tests
{
    /// <summary>Runs the built install utility as a user would, against the test MariaDB.</summary>
    public class InstallUtilityTests
    {
        private const string Database = "cip_install_test";

        private static int Install()
        {
            // The utility's bin folder is found by climbing five levels up from the test
            // assembly's base directory.
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../DatabaseInstallUtility/bin"));
            ProcessStartInfo info = new ProcessStartInfo("mono", "DatabaseInstallUtility.exe /server:127.0.0.1 /database:" + Database + " /username:cip /password:cip");
            info.WorkingDirectory = bin;
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            using (Process process = Process.Start(info))
            {
                // Closing standard input at once means any console prompt reads end of input
                // instead of waiting.
                process.StandardInput.Close();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static object Version()
        {
            return TestDatabase.Scalar("SELECT Value FROM " + Database + ".Properties WHERE Property = 'Database Version'");
        }

        [Fact]
        public void InstallsANewDatabaseUpgradesAStandardOneAndRefusesACustomOne()
        {
            TestDatabase.Execute("DROP DATABASE IF EXISTS " + Database);
            Assert.Equal(0, Install());
            Assert.Equal("4.002", Version());
            Assert.Equal("admin", TestDatabase.Scalar("SELECT UserName FROM " + Database + ".Users"));

            // Setting the marker back to 4.001 makes the next run see an older standard database,
            // which it must upgrade to 4.002.
            TestDatabase.Execute("UPDATE " + Database + ".Properties SET Value = '4.001' WHERE Property = 'Database Version'");
            Assert.Equal(0, Install());
            Assert.Equal("4.002", Version());

            TestDatabase.Execute("INSERT INTO " + Database + ".Properties VALUES ('Marker', 'kept')");
            Assert.Equal(0, Install());
            Assert.Equal("kept", TestDatabase.Scalar("SELECT Value FROM " + Database + ".Properties WHERE Property = 'Marker'"));

            TestDatabase.Execute("UPDATE " + Database + ".Properties SET Value = '4.001' WHERE Property = 'Database Version'");
            TestDatabase.Execute("UPDATE " + Database + ".Properties SET Value = 'Custom' WHERE Property = 'Database Type'");
            // With an older version and a 'Custom' type, the utility exits with 255 and leaves the
            // version untouched.
            Assert.Equal(255, Install());
            Assert.Equal("4.001", Version());
            TestDatabase.Execute("DROP DATABASE " + Database);
        }
    }
}
