// Stand-in for the CIP-E database packages NEW_CIP_E.exe (/makedatabase: creates the database and applies
// cip.sql) and UPDATE_CIP_E.exe (/makeupgrade: brings 'Database Version' to 4.002), on MariaDB through its
// command-line client.  It takes the packages' switches: /server: /database: [/username: /password:].
using System;
using System.Diagnostics;
using System.IO;

namespace CipDatabasePackage
{
    public static class Program
    {
        private const string CURRENT_VERSION = "4.002";

        public static int Main(string[] args)
        {
            string server = "", database = "", user = "", password = "";
            bool create = false;
            foreach (string arg in args)
            {
                if (arg.Equals("/makedatabase", StringComparison.InvariantCultureIgnoreCase)) create = true;
                else if (arg.StartsWith("/server:", StringComparison.InvariantCultureIgnoreCase)) server = arg.Substring(8).Trim('"');
                else if (arg.StartsWith("/database:", StringComparison.InvariantCultureIgnoreCase)) database = arg.Substring(10).Trim('"');
                else if (arg.StartsWith("/username:", StringComparison.InvariantCultureIgnoreCase)) user = arg.Substring(10).Trim('"');
                else if (arg.StartsWith("/password:", StringComparison.InvariantCultureIgnoreCase)) password = arg.Substring(10).Trim('"');
            }
            string client = "--host=" + Quote(server) + (user.Length > 0 ? " --user=" + Quote(user) + " --password=" + Quote(password) : "");
            string name = "`" + database.Replace("`", "``") + "`";
            if (create)
                return Run(client, "CREATE DATABASE " + name, null, null) == 0
                    ? Run(client, null, database, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cip.sql"))) : 1;
            return Run(client, "UPDATE " + name + ".Properties SET Value = '" + CURRENT_VERSION + "' WHERE Property = 'Database Version'", null, null);
        }

        private static string Quote(string value)
        {
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>Runs the mariadb client with a statement, or with a script on its input; returns its exit code.</summary>
        private static int Run(string client, string statement, string database, string script)
        {
            ProcessStartInfo info = new ProcessStartInfo("mariadb", client + (statement != null ? " -e " + Quote(statement) : " " + Quote(database)));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            using (Process process = Process.Start(info))
            {
                if (script != null)
                    process.StandardInput.Write(script);
                process.StandardInput.Close();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
