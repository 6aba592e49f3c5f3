/*
 * Gives tests a shared database by resolving one connection string and running raw SQL over ODBC.
 * Each call opens and disposes its own connection, so no connection state carries between
 * statements.
 */
using System;
using System.Data.Odbc;

// The tests share one in-process site and one database: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CIP.Tests
{
    /// <summary>The test database that scripts/test.sh prepares.</summary>
    public static class TestDatabase
    {
        public static string ConnectionString
        {
            get
            {
                // When the CIP_TEST_CONNECTION environment variable is set, it replaces the
                // built-in local MariaDB ODBC string. It is read again on every access.
                return Environment.GetEnvironmentVariable("CIP_TEST_CONNECTION")
                    ?? "Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;Database=cip_test;User=cip;Password=cip;";
            }
        }

        /// <summary>
        /// Runs a statement and discards any result rows, which suits setup and cleanup.
        /// </summary>
        public static void Execute(string sql)
        {
            using (OdbcConnection connection = new OdbcConnection(ConnectionString))
            {
                connection.Open();
                using (OdbcCommand command = new OdbcCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows.
        /// </summary>
        public static object Scalar(string sql)
        {
            using (OdbcConnection connection = new OdbcConnection(ConnectionString))
            {
                connection.Open();
                using (OdbcCommand command = new OdbcCommand(sql, connection))
                    return command.ExecuteScalar();
            }
        }
    }
}
