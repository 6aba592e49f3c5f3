// Stand-in for SQL Server's System.Data.SqlClient, which cannot run here: the members the database install
// utility calls.  Its SQL Server queries are translated and handed on to MariaDB through ODBC: the catalog
// table sysdatabases becomes information_schema.SCHEMATA, [db].[dbo].[table] becomes `db`.`table`,
// [identifiers] become `identifiers` and @parameters become positional ? parameters.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    /// <summary>
    /// With IntegratedSecurity set, this builder sends the current Windows user name as the MariaDB
    /// user, where SqlClient would use Windows authentication instead of a user name.
    /// </summary>
    public sealed class SqlConnectionStringBuilder
    {
        public string DataSource { get; set; }
        public string InitialCatalog { get; set; }
        public bool IntegratedSecurity { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }

        /// <summary>The ODBC connection string for the MariaDB server (master stands for no database).</summary>
        public string ConnectionString
        {
            get
            {
                string result = "Driver={MariaDB Unicode};Server=" + DataSource + ";";
                if (!string.IsNullOrEmpty(InitialCatalog) && InitialCatalog != "master")
                    result += "Database=" + InitialCatalog + ";";
                return result + (IntegratedSecurity ? "User=" + Environment.UserName + ";" : "User=" + UserID + ";Password=" + Password + ";");
            }
        }
    }

    public sealed class SqlConnection
    {
        internal readonly OdbcConnection Connection;

        public SqlConnection(string connectionString)
        {
            Connection = new OdbcConnection(connectionString);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(new KeyValuePair<string, object>(parameterName, value));
        }
    }

    public sealed class SqlCommand
    {
        private readonly string commandText;
        private readonly SqlConnection connection;
        private readonly SqlParameterCollection parameters = new SqlParameterCollection();

        public SqlCommand(string commandText, SqlConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public SqlParameterCollection Parameters
        {
            get { return parameters; }
        }

        public object ExecuteScalar()
        {
            List<string> order = new List<string>();
            string sql = Regex.Replace(commandText, @"\bsysdatabases\b", "information_schema.SCHEMATA", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[name\]", "SCHEMA_NAME", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\.\[dbo\]\.", ".", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[((?:[^\]]|\]\])*)\]", m => "`" + m.Groups[1].Value.Replace("]]", "]").Replace("`", "``") + "`");
            sql = Regex.Replace(sql, @"@\w+", m => { order.Add(m.Value); return "?"; });
            OdbcCommand command = new OdbcCommand(sql, connection.Connection);
            foreach (string name in order)
                command.Parameters.AddWithValue("?", parameters.Values.Find(p => p.Key == name).Value);
            return command.ExecuteScalar();
        }
    }
}
