using System;

namespace CIP.Tests
{
    /// <summary>The test database that scripts/test.sh prepares.</summary>
    public static class TestDatabase
    {
        public static string ConnectionString
        {
            get
            {
                return Environment.GetEnvironmentVariable("CIP_TEST_CONNECTION")
                    ?? "Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;Database=cip_test;User=cip;Password=cip;";
            }
        }
    }
}
