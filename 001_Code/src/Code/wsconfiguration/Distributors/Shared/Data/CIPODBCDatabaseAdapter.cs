using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;


namespace SYDALIX.CIP
{
    /// <summary>
    /// The CIP database on an ODBC data source (MariaDB).  The connection string is the
    /// appSettings value "connectionString".
    /// </summary>
    public class CIPODBCDatabaseAdapter : ICIPDatabase
    {
        private readonly string connectionString;

        public CIPODBCDatabaseAdapter() : this(ConfigurationManager.AppSettings["connectionString"])
        {
        }

        public CIPODBCDatabaseAdapter(string connectionString)
        {
            this.connectionString = connectionString;
        }

        #region Helpers
        internal OdbcConnection Open()
        {
            OdbcConnection connection = new OdbcConnection(connectionString);
            connection.Open();
            return connection;
        }

        internal static string Quote(string identifier)
        {
            return "`" + identifier.Replace("`", "``") + "`";
        }

        internal static OdbcCommand Command(OdbcConnection connection, string sql, params object[] values)
        {
            OdbcCommand command = new OdbcCommand(sql, connection);
            foreach (object value in values)
                command.Parameters.AddWithValue("?", value ?? DBNull.Value);
            return command;
        }

        internal DataTable Query(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (OdbcConnection connection = Open())
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(Command(connection, sql, values)))
                adapter.Fill(table);
            return table;
        }

        internal int Execute(string sql, params object[] values)
        {
            using (OdbcConnection connection = Open())
                return Command(connection, sql, values).ExecuteNonQuery();
        }

        internal object Scalar(string sql, params object[] values)
        {
            using (OdbcConnection connection = Open())
                return Command(connection, sql, values).ExecuteScalar();
        }

        private static NotImplementedException Later(string part)
        {
            return new NotImplementedException("Not available yet: " + part + ".");
        }
        #endregion

        #region Configuration and properties
        public DataSet GetCIPConfiguration()
        {
            DataSet config = new DataSet("CIPConfiguration");
            DataTable tables = AsBooleans(Query("SELECT TableID, DisplayName, Type, UsesTable FROM CIPInformationTables ORDER BY DisplayName"));
            tables.TableName = "CIPInformationTables";
            DataTable fields = AsBooleans(Query("SELECT TableID, ColumnID, DisplayName, Type, Size, `Order`, IsKey, IsEditable, IsShown, IsSearchable, AllowsNull, AllowsRules, IsUserEditable FROM CIPInformationFields"));
            fields.TableName = "CIPInformationFields";
            config.Tables.Add(tables);
            config.Tables.Add(fields);
            config.Relations.Add("Table_Fields", tables.Columns["TableID"], fields.Columns["TableID"], false);
            return config;
        }

        /// <summary>
        /// Gives the flag columns (stored as numbers) the type bool that the configuration reads.
        /// </summary>
        private static DataTable AsBooleans(DataTable source)
        {
            DataTable result = source.Clone();
            foreach (DataColumn column in result.Columns)
                if (column.ColumnName == "UsesTable" || column.ColumnName.StartsWith("Is") || column.ColumnName.StartsWith("Allows"))
                    column.DataType = typeof(bool);
            foreach (DataRow row in source.Rows)
            {
                DataRow copy = result.NewRow();
                foreach (DataColumn column in result.Columns)
                    copy[column.ColumnName] = column.DataType == typeof(bool) ? (object)Convert.ToBoolean(row[column.ColumnName]) : row[column.ColumnName];
                result.Rows.Add(copy);
            }
            result.AcceptChanges();
            return result;
        }

        public void SaveCIPConfiguration(DataSet cipConfiguration)
        {
            using (OdbcConnection connection = Open())
            {
                OdbcTransaction transaction = connection.BeginTransaction();
                foreach (string name in new string[] { "CIPInformationFields", "CIPInformationTables" })
                {
                    OdbcCommand delete = Command(connection, "DELETE FROM " + name);
                    delete.Transaction = transaction;
                    delete.ExecuteNonQuery();
                }
                foreach (string name in new string[] { "CIPInformationTables", "CIPInformationFields" })
                {
                    DataTable table = cipConfiguration.Tables[name];
                    List<string> columns = new List<string>();
                    foreach (DataColumn column in table.Columns)
                        columns.Add(Quote(column.ColumnName));
                    string sql = "INSERT INTO " + name + " (" + string.Join(", ", columns.ToArray()) + ") VALUES (" +
                        string.Join(", ", new List<string>(columns.ConvertAll(c => "?")).ToArray()) + ")";
                    foreach (DataRow row in table.Rows)
                    {
                        OdbcCommand insert = Command(connection, sql, row.ItemArray);
                        insert.Transaction = transaction;
                        insert.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }

        public string GetProperty(string property)
        {
            return GetProperty(property, "");
        }

        public string GetProperty(string property, string defaultValue)
        {
            object value = Scalar("SELECT Value FROM Properties WHERE Property = ?", property);
            return value == null || value == DBNull.Value ? defaultValue : value.ToString();
        }

        public void SetProperty(string property, string value)
        {
            Execute("INSERT INTO Properties (Property, Value) VALUES (?, ?) ON DUPLICATE KEY UPDATE Value = VALUES(Value)", property, value);
        }

        public bool DBObjectExists(string name, string type)
        {
            string sql = type.Equals("storedprocedure", StringComparison.OrdinalIgnoreCase)
                ? "SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME = ?"
                : "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = ?";
            return Convert.ToInt32(Scalar(sql, name)) > 0;
        }
        #endregion

        #region Advanced Search functions
        /// <summary>
        /// The signed-in user, whose personal searches and defaults are used.
        /// </summary>
        internal static string CurrentUser
        {
            get { return System.Threading.Thread.CurrentPrincipal.Identity.Name; }
        }

        private static string Owner(bool global)
        {
            return global ? "" : CurrentUser;
        }

        private static string ToXml(SearchQuery query)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(SearchQuery)).Serialize(writer, query);
            return writer.ToString();
        }

        private static SearchQuery FromXml(object xml)
        {
            return (SearchQuery)new XmlSerializer(typeof(SearchQuery)).Deserialize(new StringReader(xml.ToString()));
        }

        public SavedSearch GetSearch(string name, bool global)
        {
            DataTable t = Query("SELECT Query FROM SavedSearches WHERE Name = ? AND UserName = ?", name, Owner(global));
            return new SavedSearch(t.Rows.Count == 0 ? null : FromXml(t.Rows[0][0]), global);
        }

        private List<SearchQuery> GetSearches(bool global)
        {
            List<SearchQuery> result = new List<SearchQuery>();
            foreach (DataRow row in Query("SELECT Query FROM SavedSearches WHERE UserName = ? ORDER BY Name", Owner(global)).Rows)
                result.Add(FromXml(row[0]));
            return result;
        }

        public List<SearchQuery> GetUsersSearches()
        {
            return GetSearches(false);
        }

        public List<SearchQuery> GetGlobalSearches()
        {
            return GetSearches(true);
        }

        public bool DoesSearchExist(string name, bool global)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SavedSearches WHERE Name = ? AND UserName = ?", name, Owner(global))) > 0;
        }

        public void SaveSearch(bool global, SearchQuery query)
        {
            Execute("INSERT INTO SavedSearches (Name, UserName, Query) VALUES (?, ?, ?) ON DUPLICATE KEY UPDATE Query = VALUES(Query)",
                query.Name, Owner(global), ToXml(query));
        }

        public void DeleteSearch(string name, bool global)
        {
            Execute("DELETE FROM SavedSearches WHERE Name = ? AND UserName = ?", name, Owner(global));
        }

        public SavedSearch GetUserDefaultSearch()
        {
            DataTable t = Query("SELECT Name, IsGlobal FROM UserDefaultSearches WHERE UserName = ?", CurrentUser);
            if (t.Rows.Count == 0)
                return new SavedSearch(null, false);
            return GetSearch(t.Rows[0]["Name"].ToString(), Convert.ToBoolean(t.Rows[0]["IsGlobal"]));
        }

        public void SaveUserDefaultSearch(string name, bool global)
        {
            if (string.IsNullOrEmpty(name))
                Execute("DELETE FROM UserDefaultSearches WHERE UserName = ?", CurrentUser);
            else
                Execute("INSERT INTO UserDefaultSearches (UserName, Name, IsGlobal) VALUES (?, ?, ?) ON DUPLICATE KEY UPDATE Name = VALUES(Name), IsGlobal = VALUES(IsGlobal)",
                    CurrentUser, name, global);
        }

        public DataTable AdvancedSearch(SearchQuery query)
        {
            return AdvancedSearch(query, "1 ASC, 2 " + (Global.Configuration.PNSortDirection == System.Web.UI.WebControls.SortDirection.Descending ? "DESC" : "ASC"));
        }

        /// <summary>
        /// Finds where a searched field is kept for a table: a column of the component table (also an embedded
        /// manufacturer field, whose name carries " (n)"), a column of the manufacturer table, or none.
        /// </summary>
        private static string ColumnFor(ComponentTable table, SearchField field, out bool manufacturer)
        {
            CIPConfiguration config = Global.Configuration;
            manufacturer = false;
            string name = System.Text.RegularExpressions.Regex.Replace(field.Name ?? "", @" \(\d+\)$", "");
            if (table.fields.HasField(field.ID, field.Name) || table.HasField(field.ID, name))
                return "c." + Quote(field.ID);
            if (config.ManufacturerTable.UsesTable && config.ManufacturerTable.Fields.HasField(field.ID, field.Name))
            {
                manufacturer = true;
                return "m." + Quote(field.ID);
            }
            return null;
        }

        private static string Condition(string column, string op, string parameter, List<object> values)
        {
            string like = (parameter ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            string value = "IFNULL(" + (column ?? "NULL") + ", '')";
            switch (op)
            {
                case "Contains Data": return value + " <> ''";
                case "Does Not Contain Data": return value + " = ''";
                case "Equals": values.Add(parameter ?? ""); return value + " = ?";
                case "Does Not Equal": values.Add(parameter ?? ""); return value + " <> ?";
                case "Starts With": values.Add(like + "%"); return value + " LIKE ?";
                case "Does Not Start With": values.Add(like + "%"); return value + " NOT LIKE ?";
                case "Ends With": values.Add("%" + like); return value + " LIKE ?";
                case "Does Not End With": values.Add("%" + like); return value + " NOT LIKE ?";
                case "Does Not Contain": values.Add("%" + like + "%"); return value + " NOT LIKE ?";
                default: values.Add("%" + like + "%"); return value + " LIKE ?";
            }
        }

        /// <summary>
        /// Searches one component table (by display name) or "All" of them.  The result holds the table's display
        /// name, the part number and then the query's fields; order is "&lt;column ordinal&gt; ASC|DESC".
        /// </summary>
        public DataTable AdvancedSearch(SearchQuery searchQuery, string order)
        {
            CIPConfiguration config = Global.Configuration;
            List<SearchField> fields = new List<SearchField>();
            foreach (SearchField field in searchQuery.Fields)
                if (field.ID != config.ComponentPartNumberField && !fields.Contains(field))
                    fields.Add(field);

            List<string> selects = new List<string>();
            List<object> values = new List<object>();
            foreach (ComponentTable table in config.ComponentTables)
            {
                if (searchQuery.Table != "All" && searchQuery.Table != "" && searchQuery.Table != table.name)
                    continue;
                bool manufacturer, joinManufacturers = false;
                List<string> columns = new List<string>();
                columns.Add("? AS " + Quote("Table"));
                values.Add(table.name);
                columns.Add("c." + Quote(table.primaryKeyField.id) + " AS " + Quote(table.primaryKeyField.name));
                foreach (SearchField field in fields)
                {
                    columns.Add((ColumnFor(table, field, out manufacturer) ?? "NULL") + " AS " + Quote(field.Name));
                    joinManufacturers |= manufacturer;
                }
                string where = "";
                for (int i = 0; i < searchQuery.SearchRows.Count; i++)
                {
                    SearchRow row = searchQuery.SearchRows[i];
                    string column = ColumnFor(table, row.SearchField, out manufacturer);
                    joinManufacturers |= manufacturer;
                    if (i > 0)
                        where += searchQuery.SearchRows[i - 1].SearchCondition.Trim().Equals("Or", StringComparison.OrdinalIgnoreCase) ? " OR " : " AND ";
                    where += "(" + Condition(column, row.SearchOperator, row.SearchParameter, values) + ")";
                }
                string from = Quote(table.id) + " c";
                if (joinManufacturers)
                {
                    string link = Quote(config.ComponentManufacturerPartTable.TableName);
                    string mfr = Quote(config.ManufacturerNameField), mfrPN = Quote(config.ManufacturerPartNumberField);
                    from += " LEFT JOIN " + link + " l ON l." + Quote(config.ComponentPartNumberField) + " = c." + Quote(table.primaryKeyField.id) +
                        " LEFT JOIN " + Quote(config.ManufacturerTable.TableName) + " m ON m." + mfr + " = l." + mfr + " AND m." + mfrPN + " = l." + mfrPN;
                }
                selects.Add("SELECT DISTINCT " + string.Join(", ", columns.ToArray()) + " FROM " + from + (where.Length > 0 ? " WHERE " + where : ""));
            }

            return Query(string.Join(" UNION ALL ", selects.ToArray()) + " ORDER BY " + order, values.ToArray());
        }

        public DataTable AdvancedExport(ref DataTable baseTable, string partNumberField, List<SearchField> fields) { throw Later("advanced BOM export"); }
        #endregion

        #region Rule functions
        public DataTable GetAllBuildRules() { throw Later("build rules"); }
        public DataTable GetBuildRulesForTable(string table) { throw Later("build rules"); }
        public void CreateBuildRule(string table, string field, string rule, string blockDelimiter) { throw Later("build rules"); }
        public void DeleteBuildRule(int ruleID) { throw Later("build rules"); }
        public void UpdateBuildRule(int ruleID, string table, string field, string rule, string blockDelimiter) { throw Later("build rules"); }
        #endregion

        #region Temporary Part Functions
        public bool IsTemporaryPart(string partNumber) { throw Later("component parts (ComponentInfo)"); }
        public List<string> GetActiveTMPPartNumbers() { throw Later("temporary parts"); }
        public void UpdateTemporaryPartNumber(string tempNumber, string newNumber) { throw Later("temporary parts"); }
        public string GetLastTemporaryPartNumber() { throw Later("temporary parts"); }
        public string GetNewTemporaryPartNumber() { throw Later("temporary parts"); }
        public DataTable GetTemporaryPartInfo(bool getAll) { throw Later("temporary parts"); }
        public void CreateTemporaryPart(string tempNumber) { throw Later("temporary parts"); }
        public string CopyAsTemporaryPart(string table, string partNumber) { throw Later("temporary parts"); }
        #endregion

        #region Component Part
        public bool DoesComponentPartExist(string partNumber) { throw Later("component parts (ComponentInfo)"); }
        public void CreateComponentPart(string category, List<string> fields, List<object> values) { throw Later("component parts (ComponentInfo)"); }
        public void UpdateComponentPart(string partNumber, string category, List<string> fields, List<object> values) { throw Later("component parts (ComponentInfo)"); }
        public void DeleteComponentPart(string partNumber, string category) { throw Later("component parts (ComponentInfo)"); }
        public DataTable GetComponentPart(string partNumber, string category) { throw Later("component parts (ComponentInfo)"); }
        public List<string> GetComponentPartNumbersForCategory(string category) { throw Later("component parts (ComponentInfo)"); }
        public DataTable SelectUniqueSymbolsFromTable(string table, string symbolField, string defaulSymbol) { throw Later("distributor search"); }
        public DataTable SelectUniqueFootprintsFromTable(string table, string footprintField, string defaulFootprint) { throw Later("distributor search"); }
        public string GetNewPartNumber() { throw Later("component parts (ComponentInfo)"); }
        #endregion

        #region Manufacturer Part
        public void CreateManufacturerPart(List<string> fields, List<object> values) { throw Later("manufacturer parts"); }
        public void UpdateManufacturerPart(string manufacturer, string manufacturerPN, List<string> fields, List<object> values) { throw Later("manufacturer parts"); }
        public DataTable GetManufacturerPart(string manufacturer, string manufacturerPN) { throw Later("manufacturer parts"); }
        public bool DoesManufactuerPartExist(string manufacturer, string manufacturerPN) { throw Later("manufacturer parts"); }
        public void AddManufacturerPartToComponentPart(string componentPN, string manufacturer, string manufacturerPN, List<string> fields, List<object> values) { throw Later("manufacturer parts"); }
        public List<string> GetComponentPartsWtihManufacturerPart(string manufacturer, string manufacturerPN) { throw Later("manufacturer parts"); }
        public DataTable GetComponentPartAndCategoriesWithManufacturerPart(string manufacturer, string manufacturerPN) { throw Later("manufacturer parts"); }
        public List<Dictionary<string, string>> GetManufacturerPartsForComponentPart(string componentPN) { throw Later("manufacturer parts"); }
        public void DeleteManufacturerPartFromComponentPart(string componentPN, string manufacturer, string manufacturerPN) { throw Later("manufacturer parts"); }
        public DataTable GetComponentManufactuerPartData(string componentPN, string manufacturer, string manufacturerPN) { throw Later("manufacturer parts"); }
        public void UpdateComponentManufacturerPartData(string componentPN, string manufacturer, string manufacturerPN, List<string> fields, List<object> values) { throw Later("manufacturer parts"); }
        #endregion

        #region History
        public DataTable GetComponentPartHistory(string componentPN) { throw Later("history"); }
        public DataTable GetComponentMfrAssociationHistory(string componentPN) { throw Later("history"); }
        public DataTable GetManufacturerPartHistory(string manufacturer, string manufacturerPN) { throw Later("history"); }
        #endregion

        #region Distributors and mail
        public void DistributorSync(List<SYDALIX.CIP.DistributorSearch.IDistributorSearch> distributors) { throw Later("distributor sync"); }
        public void SendDBMail(string mType, string mSubject, string mBody) { throw Later("e-mail notifications (ComponentInfo)"); }
        public void SendDBMail(string mType, string mSubject, string mBody, string item) { throw Later("e-mail notifications (ComponentInfo)"); }
        #endregion
    }
}
