/*
 * Decides whether a SQL Server database must be created, upgraded or left alone, then hands the
 * work to an external executable. Main reads server, database and credential switches and asks
 * DoesDatabaseExist for the stored version and type. A missing database goes to RunInstall. An
 * existing Standard database whose version differs from CURRENT_VERSION goes to RunUpdate. Both
 * launchers build quoted arguments through EscapeArgument, capture the child's output and treat
 * child exit code 0 as success, which Main turns into its own exit code of 0 or -1.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace CIP_E_Database_Install_Utility
{
    class Program
    {
        #region [ Members ]

        // Constants

        private const string NEW_SCRIPT = "NEW_CIP_E.exe";
        /// <summary>
        /// Both executable names go through Path.GetFullPath, so they resolve against the current
        /// working directory, not the folder this program runs from.
        /// </summary>
        private const string UPDATE_SCRIPT = "UPDATE_CIP_E.exe";
        /// <summary>
        /// The stored version is compared by exact string equality, so any other value, including a
        /// newer one such as "4.003", triggers an upgrade.
        /// </summary>
        private const string CURRENT_VERSION = "4.002";
        /// <summary>
        /// Matched case-insensitively against the 'Database Type' property; any other value, or a
        /// missing row, marks the database as custom.
        /// </summary>
        private const string STANDARD_TYPE = "Standard";

        #endregion

        #region [ Methods ]

        private static void Main(string[] args)
        {
            // Stays -1 unless a branch below sets 0, so an existing custom database ends with -1
            // whatever its version.
            int exitCode = -1;
            string returnedMessages = string.Empty;
            string serverName = string.Empty;
            string databaseName = string.Empty;
            string userName = string.Empty;
            string password = string.Empty;
            string currentVersion = string.Empty;
            bool customDatabase = true;

            // We'll use command line arguments if defined...
            for (int x = 0; x < args.Length; x++)
            {
                // Prefixes match case-insensitively, and each Substring offset equals its prefix
                // length (8 for "/server:", 10 for the rest). Unknown arguments are ignored, a
                // repeated switch keeps its last value, and an absent switch leaves an empty
                // string.
                if (args[x].StartsWith("/server:", StringComparison.InvariantCultureIgnoreCase))
                    serverName = args[x].Substring(8);
                else if (args[x].StartsWith("/database:", StringComparison.InvariantCultureIgnoreCase))
                    databaseName = args[x].Substring(10);
                else if (args[x].StartsWith("/username:", StringComparison.InvariantCultureIgnoreCase))
                    userName = args[x].Substring(10);
                else if (args[x].StartsWith("/password:", StringComparison.InvariantCultureIgnoreCase))
                    password = args[x].Substring(10);
            }

            try
            {
                // See if the database exists...
                if (DoesDatabaseExist(serverName, databaseName, userName, password, out currentVersion, out customDatabase))
                {
                    // Run updates if version is not current version
                    if (currentVersion != CURRENT_VERSION && !customDatabase)
                    {
                        // A failed upgrade leaves exitCode at -1, so the child's combined output
                        // is printed before exiting.
                        if (RunUpdate(serverName, databaseName, userName, password, out returnedMessages))
                            exitCode = 0;
                    }
                    else if (!customDatabase)
                    {
                        // Version is current, no change necessary
                        exitCode = 0;
                    }
                }
                else
                {
                    // Run install
                    if (RunInstall(serverName, databaseName, userName, password, out returnedMessages))
                        exitCode = 0;
                }
            }
            catch (Exception ex)
            {
                // Prints the outer message, then each inner exception's message down the chain,
                // and waits for a key. The out message was never assigned on this path, so the
                // later Write prints nothing.
                Exception innerEx = ex.InnerException;

                Console.WriteLine("Error occured during database installation: ");
                Console.WriteLine(ex.Message);

                while (innerEx != null)
                {
                    Console.WriteLine(innerEx.Message);
                    innerEx = innerEx.InnerException;
                }

                Console.Write("Press any key to continue");
                Console.ReadKey(true);
            }

            if (exitCode != 0)
                Console.Write(returnedMessages);

            // Ends the process with exitCode: 0 when nothing was needed or the child succeeded, -1
            // otherwise.
            Environment.Exit(exitCode);
        }

        /// <summary>
        /// Runs NEW_SCRIPT with /makedatabase and reports success only when the child exits with
        /// code 0; message holds its standard output followed by its standard error.
        /// </summary>
        private static bool RunInstall(string server, string database, string username, string password, out string message)
        {
            Process installer;
            string arguments, returnedMessages;
            int exitCode = -1;
            bool returnValue = false;

            // Create new process
            installer = new Process();

            // Setup process arguments
            arguments =
                string.Format("/makedatabase /server:\"{0}\" /database:\"{1}\"", EscapeArgument(server), EscapeArgument(database));

            // Credentials are passed only when both are non-blank after trimming, the same
            // condition DoesDatabaseExist uses to pick SQL authentication over integrated
            // security.
            if (username.Trim() != "" && password.Trim() != "")
                arguments += string.Format(" /username:\"{0}\" /password:\"{1}\"", EscapeArgument(username), EscapeArgument(password));

            // Initialize process properties
            installer.StartInfo.FileName = Path.GetFullPath(NEW_SCRIPT);
            installer.StartInfo.Arguments = arguments;
            installer.StartInfo.UseShellExecute = false;
            installer.StartInfo.RedirectStandardError = true;
            installer.StartInfo.RedirectStandardOutput = true;
            installer.EnableRaisingEvents = true;

            // Run install process ...
            installer.Start();

            // Enable streams for process messages
            StreamReader outputStream = installer.StandardOutput;
            StreamReader errorStream = installer.StandardError;

            // Standard error is read asynchronously while standard output is read synchronously.
            // Reading both synchronously in turn could stall if the child fills one pipe while
            // this side waits on the other.
            Task<string> errorText = errorStream.ReadToEndAsync();
            returnedMessages = outputStream.ReadToEnd();
            errorText.Wait();

            // Called after both streams reach end of file, so the child has finished and its exit
            // code can be read.
            installer.WaitForExit();

            // Get exit code for process...
            if (installer.HasExited)
                exitCode = installer.ExitCode;

            if (exitCode == 0)
                returnValue = true;

            // Return process messages, the errors with them
            message = returnedMessages + errorText.Result;
            return returnValue;
        }

        /// <summary>
        /// Same flow as RunInstall, but launches UPDATE_SCRIPT with /makeupgrade.
        /// </summary>
        private static bool RunUpdate(string server, string database, string username, string password, out string message)
        {
            Process installer;
            string arguments, returnedMessages;
            int exitCode = -1;
            bool returnValue = false;

            // Create new process
            installer = new Process();

            // Setup process arguments
            arguments =
                string.Format("/makeupgrade /server:\"{0}\" /database:\"{1}\"", EscapeArgument(server), EscapeArgument(database));

            if (username.Trim() != "" && password.Trim() != "")
                arguments += string.Format(" /username:\"{0}\" /password:\"{1}\"", EscapeArgument(username), EscapeArgument(password));

            // Initialize process properties
            installer.StartInfo.FileName = Path.GetFullPath(UPDATE_SCRIPT);
            installer.StartInfo.Arguments = arguments;
            installer.StartInfo.UseShellExecute = false;
            installer.StartInfo.RedirectStandardError = true;
            installer.StartInfo.RedirectStandardOutput = true;
            installer.EnableRaisingEvents = true;

            // Run update process...
            installer.Start();

            // Enable streams for process messages
            StreamReader outputStream = installer.StandardOutput;
            StreamReader errorStream = installer.StandardError;

            Task<string> errorText = errorStream.ReadToEndAsync();
            returnedMessages = outputStream.ReadToEnd();
            errorText.Wait();

            installer.WaitForExit();

            // Get exit code for process...
            if (installer.HasExited)
                exitCode = installer.ExitCode;

            if (exitCode == 0)
                returnValue = true;

            // Return process messages, the errors with them
            message = returnedMessages + errorText.Result;
            return returnValue;
        }

        // Escapes a value for use inside a double-quoted command line argument
        private static string EscapeArgument(string value)
        {
            // Null or empty is returned unchanged; string.Format renders either as nothing, giving
            // an empty quoted argument.
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder escaped = new StringBuilder();
            int backslashes = 0;

            foreach (char character in value)
            {
                // Backslashes are only counted here, because how many to write depends on whether
                // a quote follows them.
                if (character == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Before a quote, pending backslashes are doubled and one more escapes the quote.
                // For example, a\"b becomes a\\\"b. Otherwise the backslashes are written as they
                // were.
                if (character == '"')
                    escaped.Append('\\', backslashes * 2 + 1);
                else
                    escaped.Append('\\', backslashes);

                backslashes = 0;
                escaped.Append(character);
            }

            // Trailing backslashes are doubled because the caller appends a closing quote. For
            // example, C:\dir\ becomes C:\dir\\, so the quote still ends the argument.
            escaped.Append('\\', backslashes * 2);

            return escaped.ToString();
        }

        /// <summary>
        /// Returns true when the database exists on the server. version and custom are read from
        /// its Properties table and keep their defaults of empty and true when it does not exist.
        /// </summary>
        private static bool DoesDatabaseExist(string server, string database, string username, string password, out string version, out bool custom)
        {
            SqlConnection connection = null;
            SqlCommand command;
            int returnValue = 0;
            bool databaseExists = false;
            string databaseType = "";

            version = "";
            custom = true;
            SqlConnectionStringBuilder connectionInfo = new SqlConnectionStringBuilder();

            // Create an initial database connection
            connectionInfo.DataSource = server;
            // The existence check runs against master, so it works before the target database
            // exists.
            connectionInfo.InitialCatalog = "master";

            // Enable standard integrate security if not username and password not provided
            if (username.Trim() == "" || password.Trim() == "")
                connectionInfo.IntegratedSecurity = true;
            else
            {
                // SQL authentication is used only when both username and password are non-blank;
                // otherwise integrated security applies.
                connectionInfo.IntegratedSecurity = false;
                connectionInfo.UserID = username;
                connectionInfo.Password = password;
            }

            try
            {
                // Open connection to SQL server
                connection = new SqlConnection(connectionInfo.ConnectionString);

                // Create command to see if database exists
                command = new SqlCommand("SELECT COUNT(*) FROM sysdatabases WHERE [name] = @database;", connection);
                // The name is bound as a parameter here, but the queries below must embed it as a
                // bracketed identifier.
                command.Parameters.AddWithValue("@database", database);
                connection.Open();

                // See if query returns positive count - means database exists...
                returnValue = Convert.ToInt32(command.ExecuteScalar());

                if (returnValue > 0)
                {
                    // Closing brackets are doubled so a name like a]b becomes [a]]b]. When no row
                    // exists, ExecuteScalar yields null, which Convert.ToString turns into an
                    // empty string.
                    command = new SqlCommand("SELECT [Value] FROM [" + database.Replace("]", "]]") + "].[dbo].[Properties] WHERE [Property] = 'Database Version';", connection);
                    version = Convert.ToString(command.ExecuteScalar());

                    command = new SqlCommand("SELECT [Value] FROM [" + database.Replace("]", "]]") + "].[dbo].[Properties] WHERE [Property] = 'Database Type';", connection);
                    databaseType = Convert.ToString(command.ExecuteScalar());
                }
            }
            finally
            {
                // Make sure connection to SQL server is closed
                if (connection != null)
                    connection.Close();
            }

            if (returnValue > 0)
            {
                databaseExists = true;

                // Only a type equal to Standard, ignoring case under the current culture, clears
                // custom, which lets Main run or skip an upgrade.
                if (databaseType.Equals(STANDARD_TYPE, StringComparison.CurrentCultureIgnoreCase))
                    custom = false;
            }

            return databaseExists;
        }

        #endregion
    }
}
