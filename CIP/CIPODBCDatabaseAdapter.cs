/*
 * Implements the CIP database interface over an ODBC connection, covering configuration,
 * properties, saved searches, build rules, temporary parts, component and manufacturer parts,
 * their links, history, distributor sync and mail. Each helper call opens and closes its own
 * connection; only SaveCIPConfiguration and RecordHistory keep one connection across several
 * commands. Table and column names come from Global.Configuration and are backtick-quoted into the
 * SQL text, while values travel as positional "?" parameters. Every create, update or delete of a
 * part re-reads the part afterwards and stores a snapshot in the history tables.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;
using System.Configuration;


namespace SYDALIX.CIP
{
    /// <summary>
    /// The CIP database on an ODBC data source (MariaDB).  The connection string is the
    /// appSettings value "connectionString".
    /// </summary>
    public class CIPODBCDatabaseAdapter : ICIPDatabase
    {
        /// <summary>
        /// The ODBC connection string used by every connection that Open creates.
        /// </summary>
        private readonly string connectionString;

        /// <summary>
        /// No connection is tried here, so a missing setting only surfaces when Open is first
        /// called.
        /// </summary>
        public CIPODBCDatabaseAdapter() : this(ConfigurationManager.AppSettings["connectionString"])
        {
        }

        /// <summary>
        /// Lets a caller supply the connection string directly instead of reading it from
        /// configuration.
        /// </summary>
        public CIPODBCDatabaseAdapter(string connectionString)
        {
            this.connectionString = connectionString;
        }

        #region Helpers
        /// <summary>
        /// Returns an already opened connection that the caller owns and must dispose; every caller
        /// in this class wraps it in a using block.
        /// </summary>
        internal OdbcConnection Open()
        {
            OdbcConnection connection = new OdbcConnection(connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Identifiers cannot be bound as parameters, so they are wrapped in backticks, with each
        /// backtick inside doubled. Example: a`b becomes `a``b`.
        /// </summary>
        internal static string Quote(string identifier)
        {
            return "`" + identifier.Replace("`", "``") + "`";
        }

        /// <summary>
        /// ODBC binds parameters by position and ignores the "?" name. The values must therefore
        /// come in the same order as the "?" markers in sql. A null value is sent as DBNull, which
        /// gives SQL NULL.
        /// </summary>
        internal static OdbcCommand Command(OdbcConnection connection, string sql, params object[] values)
        {
            OdbcCommand command = new OdbcCommand(sql, connection);
            foreach (object value in values)
                command.Parameters.AddWithValue("?", value ?? DBNull.Value);
            return command;
        }

        /// <summary>
        /// Fills a fresh DataTable through an OdbcDataAdapter; the connection, command and adapter
        /// are all disposed before the table is returned.
        /// </summary>
        internal DataTable Query(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (OdbcConnection connection = Open())
            using (OdbcCommand command = Command(connection, sql, values))
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(command))
                adapter.Fill(table);
            return table;
        }

        /// <summary>
        /// The transaction must belong to the given connection, and null runs the command without
        /// one. The return value is the number of affected rows, which
        /// DeleteManufacturerPartFromComponentPart and Update use.
        /// </summary>
        internal static int Execute(OdbcConnection connection, OdbcTransaction transaction, string sql, params object[] values)
        {
            using (OdbcCommand command = Command(connection, sql, values))
            {
                command.Transaction = transaction;
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs one statement on its own connection, outside any transaction.
        /// </summary>
        internal int Execute(string sql, params object[] values)
        {
            using (OdbcConnection connection = Open())
                return Execute(connection, null, sql, values);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows.
        /// </summary>
        internal static object Scalar(OdbcConnection connection, string sql, params object[] values)
        {
            using (OdbcCommand command = Command(connection, sql, values))
                return command.ExecuteScalar();
        }

        /// <summary>
        /// Runs one scalar query on its own connection.
        /// </summary>
        internal object Scalar(string sql, params object[] values)
        {
            using (OdbcConnection connection = Open())
                return Scalar(connection, sql, values);
        }

        #endregion

        #region Configuration and properties
        /// <summary>
        /// Builds a DataSet named CIPConfiguration holding the tables list and the fields list,
        /// joined by the relation Table_Fields.
        /// </summary>
        public DataSet GetCIPConfiguration()
        {
            DataSet config = new DataSet("CIPConfiguration");
            DataTable tables = AsBooleans(Query("SELECT TableID, DisplayName, Type, UsesTable FROM CIPInformationTables ORDER BY DisplayName"));
            tables.TableName = "CIPInformationTables";
            // `Order` is backtick-quoted because ORDER is a reserved SQL word.
            DataTable fields = AsBooleans(Query("SELECT TableID, ColumnID, DisplayName, Type, Size, `Order`, IsKey, IsEditable, IsShown, IsSearchable, AllowsNull, AllowsRules, IsUserEditable FROM CIPInformationFields"));
            fields.TableName = "CIPInformationFields";
            config.Tables.Add(tables);
            config.Tables.Add(fields);
            // The false argument creates no constraints, so a field row whose TableID has no
            // matching table row does not make the relation throw.
            config.Relations.Add("Table_Fields", tables.Columns["TableID"], fields.Columns["TableID"], false);
            return config;
        }

        /// <summary>
        /// Gives the flag columns (stored as numbers) the type bool that the configuration reads.
        /// </summary>
        private static DataTable AsBooleans(DataTable source)
        {
            // Clone copies only the schema. A column's type can be changed only while the table
            // holds no rows, so the types are set first and the rows are copied in afterwards. The
            // rule covers UsesTable and every column whose name begins with Is or Allows, such as
            // IsKey or AllowsNull, where a stored 1 becomes true and 0 becomes false.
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
            // Marks the copied rows as Unchanged, just as a freshly loaded table would be.
            result.AcceptChanges();
            return result;
        }

        /// <summary>
        /// Replaces both configuration tables wholesale inside one transaction, so nothing is
        /// committed if any statement throws first. Field rows are deleted before table rows and
        /// inserted after them, so at no step does a field row exist without its table row.
        /// </summary>
        public void SaveCIPConfiguration(DataSet cipConfiguration)
        {
            using (OdbcConnection connection = Open())
            {
                OdbcTransaction transaction = connection.BeginTransaction();
                foreach (string name in new string[] { "CIPInformationFields", "CIPInformationTables" })
                    Execute(connection, transaction, "DELETE FROM " + name);
                foreach (string name in new string[] { "CIPInformationTables", "CIPInformationFields" })
                {
                    // The INSERT column list is built from the DataTable's own columns, so the
                    // DataSet's column names must match the database columns. ItemArray supplies
                    // the values in that same column order.
                    DataTable table = cipConfiguration.Tables[name];
                    List<string> columns = new List<string>();
                    foreach (DataColumn column in table.Columns)
                        columns.Add(Quote(column.ColumnName));
                    string sql = "INSERT INTO " + name + " (" + string.Join(", ", columns.ToArray()) + ") VALUES (" +
                        string.Join(", ", columns.ConvertAll(c => "?").ToArray()) + ")";
                    foreach (DataRow row in table.Rows)
                        Execute(connection, transaction, sql, row.ItemArray);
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
            // Looks up one property value by name.
            object value = Scalar("SELECT Value FROM Properties WHERE Property = ?", property);
            // Both a missing row (a null scalar) and a stored NULL return the default.
            return value == null || value == DBNull.Value ? defaultValue : value.ToString();
        }

        public void SetProperty(string property, string value)
        {
            // An upsert. It relies on Property being a unique or primary key, so that a second
            // call replaces the value instead of adding a row.
            Execute("INSERT INTO Properties (Property, Value) VALUES (?, ?) ON DUPLICATE KEY UPDATE Value = VALUES(Value)", property, value);
        }

        public bool DBObjectExists(string name, string type)
        {
            // A type of "storedprocedure", in any letter case, checks the routines; any other type
            // string checks information_schema.TABLES, which also lists views. DATABASE() limits
            // the check to the current schema.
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
            // The identity name of the thread's principal becomes the UserName stored with
            // searches, defaults, temporary parts and history.
            get { return System.Threading.Thread.CurrentPrincipal.Identity.Name; }
        }

        private static string Owner(bool global)
        {
            // Global searches are stored with the UserName "", which is what separates them from a
            // user's personal searches.
            return global ? "" : CurrentUser;
        }

        public SavedSearch GetSearch(string name, bool global)
        {
            // When no row matches, SavedSearch receives a null query; the global flag is passed
            // along either way.
            DataTable t = Query("SELECT Query FROM SavedSearches WHERE Name = ? AND UserName = ?", name, Owner(global));
            return new SavedSearch(t.Rows.Count == 0 ? null : XMLSerializationUtility.Deserialize<SearchQuery>(t.Rows[0][0].ToString()), global);
        }

        private List<SearchQuery> GetSearches(bool global)
        {
            List<SearchQuery> result = new List<SearchQuery>();
            // Each stored XML query is deserialized, and the list is sorted by name.
            foreach (DataRow row in Query("SELECT Query FROM SavedSearches WHERE UserName = ? ORDER BY Name", Owner(global)).Rows)
                result.Add(XMLSerializationUtility.Deserialize<SearchQuery>(row[0].ToString()));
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
            // An upsert that relies on a unique key over Name and UserName. Saving under an
            // existing name replaces that query's XML.
            Execute("INSERT INTO SavedSearches (Name, UserName, Query) VALUES (?, ?, ?) ON DUPLICATE KEY UPDATE Query = VALUES(Query)",
                query.Name, Owner(global), XMLSerializationUtility.Serialize(query));
        }

        public void DeleteSearch(string name, bool global)
        {
            Execute("DELETE FROM SavedSearches WHERE Name = ? AND UserName = ?", name, Owner(global));
        }

        public SavedSearch GetUserDefaultSearch()
        {
            // The default is stored as a search name plus a global flag, so GetSearch resolves it
            // against the matching owner.
            DataTable t = Query("SELECT Name, IsGlobal FROM UserDefaultSearches WHERE UserName = ?", CurrentUser);
            // A user with no default gets a SavedSearch with a null query and false for global.
            if (t.Rows.Count == 0)
                return new SavedSearch(null, false);
            // If the named search has since been deleted, GetSearch still returns a SavedSearch,
            // with a null query.
            return GetSearch(t.Rows[0]["Name"].ToString(), Convert.ToBoolean(t.Rows[0]["IsGlobal"]));
        }

        public void SaveUserDefaultSearch(string name, bool global)
        {
            // A null or empty name clears the user's default instead of storing one.
            if (string.IsNullOrEmpty(name))
                Execute("DELETE FROM UserDefaultSearches WHERE UserName = ?", CurrentUser);
            else
                Execute("INSERT INTO UserDefaultSearches (UserName, Name, IsGlobal) VALUES (?, ?, ?) ON DUPLICATE KEY UPDATE Name = VALUES(Name), IsGlobal = VALUES(IsGlobal)",
                    CurrentUser, name, global);
        }

        public DataTable AdvancedSearch(SearchQuery query)
        {
            // "1 ASC" sorts by the first result column, the table's display name, and then by part
            // number.
            return AdvancedSearch(query, "1 ASC");
        }

        /// <summary>
        /// Finds where a searched field is kept for a table: a column of the component table (also an embedded
        /// manufacturer field, whose name carries " (n)"), a column of the manufacturer table, or none.
        /// </summary>
        private static string ColumnFor(ComponentTable table, SearchField field, out bool manufacturer)
        {
            // Checks the component table first, then the manufacturer table. The out flag is true
            // only for a manufacturer column, which tells AdvancedSearch to add the joins.
            CIPConfiguration config = Global.Configuration;
            manufacturer = false;
            // Strips a trailing " (n)". Example: "Manufacturer PN (2)" becomes "Manufacturer PN",
            // which the second HasField check looks up.
            string name = System.Text.RegularExpressions.Regex.Replace(field.Name ?? "", @" \(\d+\)$", "");
            if (table.fields.HasField(field.ID, field.Name) || table.HasField(field.ID, name))
                return "c." + Quote(field.ID);
            // Manufacturer columns are used only when the configuration says the manufacturer
            // table is in use.
            if (config.ManufacturerTable.UsesTable && config.ManufacturerTable.Fields.HasField(field.ID, field.Name))
            {
                manufacturer = true;
                return "m." + Quote(field.ID);
            }
            // null means the field does not exist for this table; Condition and the column list
            // both turn it into SQL NULL.
            return null;
        }

        /// <summary>
        /// Returns one SQL condition and appends its parameter, if any, to values. Operators
        /// without a parameter add nothing, so values stays aligned with the "?" markers.
        /// </summary>
        private static string Condition(string column, string op, string parameter, List<object> values)
        {
            // The backslash is escaped first so that the escapes added for % and _ are not
            // doubled. LIKE then matches those characters literally. Example: "10%" becomes
            // "10\%", and Starts With binds "10\%%".
            string like = (parameter ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            // IFNULL makes NULL compare as ''. A missing column becomes IFNULL(NULL, ''), so every
            // row of that table counts as containing no data.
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
                // "Contains" and any operator name not listed above fall through to a contains
                // match.
                default: values.Add("%" + like + "%"); return value + " LIKE ?";
            }
        }

        /// <summary>
        /// Searches one component table (by display name) or "All" of them.  The result holds the table's display
        /// name, the part number and then the query's fields; order is "&lt;column ordinal&gt; ASC|DESC", then the part number.
        /// </summary>
        public DataTable AdvancedSearch(SearchQuery searchQuery, string order)
        {
            CIPConfiguration config = Global.Configuration;
            // Drops the part number field, because it is always result column 2. Duplicates are
            // also dropped, as judged by SearchField's equality.
            List<SearchField> fields = new List<SearchField>();
            foreach (SearchField field in searchQuery.Fields)
                if (field.ID != config.ComponentPartNumberField && !fields.Contains(field))
                    fields.Add(field);

            List<string> selects = new List<string>();
            // One parameter list serves every SELECT, because the UNION ALL runs as a single
            // command. Parameters are appended in the exact order their "?" markers appear in the
            // text.
            List<object> values = new List<object>();
            foreach (ComponentTable table in config.ComponentTables)
            {
                // "All" or "" selects every component table; any other value must equal a table's
                // display name.
                if (searchQuery.Table != "All" && searchQuery.Table != "" && searchQuery.Table != table.name)
                    continue;
                bool manufacturer, joinManufacturers = false;
                List<string> columns = new List<string>();
                // Column 1 is the table's display name, bound as a parameter.
                columns.Add("? AS " + Quote("Table"));
                values.Add(table.name);
                // In a UNION ALL the result takes its column names from the first SELECT, so
                // column 2 carries the first included table's key display name.
                columns.Add("c." + Quote(table.primaryKeyField.id) + " AS " + Quote(table.primaryKeyField.name));
                foreach (SearchField field in fields)
                {
                    // A field that this table lacks becomes NULL, which keeps the same column
                    // count in every SELECT of the union.
                    columns.Add((ColumnFor(table, field, out manufacturer) ?? "NULL") + " AS " + Quote(field.Name));
                    joinManufacturers |= manufacturer;
                }
                string where = "";
                // The connector between rows i-1 and i comes from row i-1's SearchCondition: "Or"
                // (trimmed, any case) gives OR, and anything else gives AND. Only single
                // conditions are parenthesized, so SQL precedence applies. Example: A Or, B And, C
                // yields A OR (B AND C).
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
                // The manufacturer joins are added only when a selected or searched field lives in
                // the manufacturer table.
                if (joinManufacturers)
                {
                    string link = Quote(config.ComponentManufacturerPartTable.TableName);
                    string mfr = Quote(config.ManufacturerNameField), mfrPN = Quote(config.ManufacturerPartNumberField);
                    // LEFT JOINs keep parts that have no manufacturer links. A part with several
                    // links yields several rows, and SELECT DISTINCT merges the identical ones.
                    from += " LEFT JOIN " + link + " l ON l." + Quote(config.ComponentPartNumberField) + " = c." + Quote(table.primaryKeyField.id) +
                        " LEFT JOIN " + Quote(config.ManufacturerTable.TableName) + " m ON m." + mfr + " = l." + mfr + " AND m." + mfrPN + " = l." + mfrPN;
                }
                // The WHERE clause is left out entirely when the query has no search rows.
                selects.Add("SELECT DISTINCT " + string.Join(", ", columns.ToArray()) + " FROM " + from + (where.Length > 0 ? " WHERE " + where : ""));
            }
            if (selects.Count == 0)
                return new DataTable();  // no table of that name (e.g. a search of a renamed table)

            // The caller's order text is inserted as raw SQL. Column 2, the part number, follows
            // as a tiebreaker in the configured sort direction.
            return Query(string.Join(" UNION ALL ", selects.ToArray()) + " ORDER BY " + order + ", 2 " +
                (config.PNSortDirection == System.Web.UI.WebControls.SortDirection.Descending ? "DESC" : "ASC"), values.ToArray());
        }

        /// <summary>
        /// Adds the CIP fields (after fields[0], the part number field) to each row of the BOM, looked up by the
        /// part number in its partNumberField column; a part that CIP does not know leaves them empty.
        /// </summary>
        public DataTable AdvancedExport(ref DataTable baseTable, string partNumberField, List<SearchField> fields)
        {
            // fields[0] is skipped, so fields must hold at least one element. All tables are
            // searched with no conditions.
            SearchQuery query = new SearchQuery("", "All");
            query.Fields.AddRange(fields.GetRange(1, fields.Count - 1));
            DataTable parts = AdvancedSearch(query);
            // first is the index of the first appended column. Result column i (from 2 onward)
            // maps to baseTable column first + i - 2.
            int first = baseTable.Columns.Count;
            foreach (DataColumn column in parts.Columns)
                if (column.Ordinal > 1)
                    baseTable.Columns.Add(baseTable.Columns.Contains(column.ColumnName) ? "CIP " + column.ColumnName : column.ColumnName);
            foreach (DataRow row in baseTable.Rows)
                foreach (DataRow part in parts.Rows)
                    if (part[1].ToString().Equals(row[partNumberField].ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        for (int i = 2; i < parts.Columns.Count; i++)
                            row[first + i - 2] = part[i];
                        break;
                    }
            return baseTable;
        }
        #endregion

        #region Rule functions
        /// <summary>
        /// The column list that both rule queries return, holding the columns BuildRuleList.Fill
        /// reads.
        /// </summary>
        private const string RULE_COLUMNS = "SELECT RuleID, RuleTable, RuleField, `Rule`, BlockDelimiter FROM BuildRules";

        public DataTable GetAllBuildRules()
        {
            return Query(RULE_COLUMNS + " ORDER BY RuleID");
        }

        /// <summary>
        /// The rules of the table and the rules for every table (RuleTable "").
        /// </summary>
        public DataTable GetBuildRulesForTable(string table)
        {
            // Sorting RuleTable descending puts the table's own rules before the rules for every
            // table (""). BuildRuleList.GetRuleForField takes the first match, so a table-specific
            // rule for a field wins.
            return Query(RULE_COLUMNS + " WHERE RuleTable = ? OR RuleTable = '' ORDER BY RuleTable DESC, RuleID", table);
        }

        public void CreateBuildRule(string table, string field, string rule, string blockDelimiter)
        {
            // RuleID is not supplied here, so the database assigns it.
            Execute("INSERT INTO BuildRules (RuleTable, RuleField, `Rule`, BlockDelimiter) VALUES (?, ?, ?, ?)", table, field, rule, blockDelimiter);
        }

        public void DeleteBuildRule(int ruleID)
        {
            Execute("DELETE FROM BuildRules WHERE RuleID = ?", ruleID);
        }

        public void UpdateBuildRule(int ruleID, string table, string field, string rule, string blockDelimiter)
        {
            // The parameter order matches the SET list, with the ID last for the WHERE.
            Execute("UPDATE BuildRules SET RuleTable = ?, RuleField = ?, `Rule` = ?, BlockDelimiter = ? WHERE RuleID = ?", table, field, rule, blockDelimiter, ruleID);
        }
        #endregion

        #region Temporary Part Functions
        private const string TMP_PREFIX = "TMP";

        public bool IsTemporaryPart(string partNumber)
        {
            // A part counts as temporary only while no assigned number has been recorded for it.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM TemporaryParts WHERE TempPartNumber = ? AND AssignedPartNumber IS NULL", partNumber)) > 0;
        }

        public List<string> GetActiveTMPPartNumbers()
        {
            // Lists only TMP numbers that are still unassigned.
            return Strings(Query("SELECT TempPartNumber FROM TemporaryParts WHERE AssignedPartNumber IS NULL"));
        }

        /// <summary>
        /// Records that a TMP part now stands under another number (nothing when the first number is no TMP part).
        /// </summary>
        public void UpdateTemporaryPartNumber(string tempNumber, string newNumber)
        {
            // Only a still-unassigned record is changed, and the time of the assignment is stored
            // with it.
            Execute("UPDATE TemporaryParts SET AssignedPartNumber = ?, AssignedTime = ? WHERE TempPartNumber = ? AND AssignedPartNumber IS NULL",
                newNumber, DateTime.Now, tempNumber);
        }

        public string GetLastTemporaryPartNumber()
        {
            // Looks at every TMP number ever recorded, assigned or not. Width 0 accepts any number
            // of digits, and the result is "" when there is none.
            int last = LastNumber(TMP_PREFIX, 0, Strings(Query("SELECT TempPartNumber FROM TemporaryParts")));
            return last == 0 ? "" : TMP_PREFIX + last;
        }

        public string GetNewTemporaryPartNumber()
        {
            // The new number must collide with neither an existing component part nor a recorded
            // TMP number. Example: TMP7 in a table and TMP9 recorded give TMP10.
            List<string> used = AllPartNumbers();
            used.AddRange(Strings(Query("SELECT TempPartNumber FROM TemporaryParts")));
            return TMP_PREFIX + (LastNumber(TMP_PREFIX, 0, used) + 1);
        }

        public DataTable GetTemporaryPartInfo(bool getAll)
        {
            string pnField = Global.Configuration.ComponentPartNumberField;
            // getAll false restricts the list to unassigned parts.
            DataTable parts = Query("SELECT TableID, TempPartNumber, AssignedPartNumber, CreationTime, UserName FROM TemporaryParts" +
                (getAll ? "" : " WHERE AssignedPartNumber IS NULL"));
            DataTable result = new DataTable();
            result.Columns.Add("Table");
            // The column headings are built from the configured part number field name.
            result.Columns.Add(pnField);
            result.Columns.Add("Assigned " + pnField);
            result.Columns.Add("Creation Time", typeof(DateTime));
            result.Columns.Add("Username");
            foreach (DataRow part in parts.Rows)
            {
                ComponentTable table = Global.Configuration.ComponentTables[part["TableID"].ToString()];
                // Where the ComponentTables indexer yields null for the stored ID, the raw TableID
                // is shown instead of a display name.
                result.Rows.Add(table == null ? part["TableID"] : table.name, part["TempPartNumber"], part["AssignedPartNumber"], part["CreationTime"], part["UserName"]);
            }
            return result;
        }

        /// <summary>
        /// Registers a TMP part that has just been created, with its user and time.
        /// </summary>
        public void CreateTemporaryPart(string tempNumber)
        {
            // TableOfPart returns null while the part is in no component table yet.
            // CreateComponentPart later fills in a TableID that is still NULL.
            Execute("INSERT INTO TemporaryParts (TempPartNumber, TableID, UserName, CreationTime) VALUES (?, ?, ?, ?)",
                tempNumber, TableOfPart(tempNumber), CurrentUser, DateTime.Now);
        }

        /// <summary>
        /// Here, table is the table ID, used both as the SQL table name and as the ComponentTables
        /// key.
        /// </summary>
        public string CopyAsTemporaryPart(string table, string partNumber)
        {
            ComponentTable componentTable = Global.Configuration.ComponentTables[table];
            string tempNumber = GetNewTemporaryPartNumber();
            // Rows[0] requires the source part to exist.
            DataRow part = GetComponentPart(partNumber, table).Rows[0];
            List<string> fields = new List<string>();
            List<object> values = new List<object>();
            foreach (DataColumn column in part.Table.Columns)
            {
                fields.Add(column.ColumnName);
                // Copies every column of the source part and replaces only the primary key with
                // the new TMP number.
                values.Add(column.ColumnName == componentTable.primaryKeyField.id ? tempNumber : part[column]);
            }
            // The part is created before it is registered, so TableOfPart inside
            // CreateTemporaryPart can find its table.
            CreateComponentPart(table, fields, values);
            CreateTemporaryPart(tempNumber);
            return tempNumber;
        }
        #endregion

        #region Component Part
        private static List<string> Strings(DataTable table)
        {
            // Takes the first column of each row as a string; DBNull becomes "".
            List<string> result = new List<string>();
            foreach (DataRow row in table.Rows)
                result.Add(row[0].ToString());
            return result;
        }

        /// <summary>
        /// The highest number n of the part numbers prefix+n (of the width, when it is not 0).
        /// </summary>
        private static int LastNumber(string prefix, int width, List<string> partNumbers)
        {
            // Builds ^prefix(\d{width})$, or \d+ when width is 0. The prefix is escaped and case
            // is ignored. Example: with prefix CP and width 5, CP00042 counts as 42, while CP042
            // does not match.
            System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(
                "^" + System.Text.RegularExpressions.Regex.Escape(prefix) + "(\\d" + (width > 0 ? "{" + width + "}" : "+") + ")$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int last = 0;
            foreach (string partNumber in partNumbers)
            {
                System.Text.RegularExpressions.Match match = pattern.Match(partNumber);
                int number;
                // A digit run too long for an int fails TryParse and is skipped. The result stays
                // 0 when nothing matches.
                if (match.Success && int.TryParse(match.Groups[1].Value, out number) && number > last)
                    last = number;
            }
            return last;
        }

        private List<string> AllPartNumbers()
        {
            // Issues one query per component table.
            List<string> result = new List<string>();
            foreach (ComponentTable table in Global.Configuration.ComponentTables)
                result.AddRange(GetComponentPartNumbersForCategory(table.id));
            return result;
        }

        private string TableOfPart(string partNumber)
        {
            // Checks the tables in configuration order and returns the ID of the first one holding
            // the number.
            foreach (ComponentTable table in Global.Configuration.ComponentTables)
                if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + Quote(table.id) + " WHERE " + Quote(table.primaryKeyField.id) + " = ?", partNumber)) > 0)
                    return table.id;
            return null;
        }

        public bool DoesComponentPartExist(string partNumber)
        {
            // A part exists when any component table holds its number.
            return TableOfPart(partNumber) != null;
        }

        private void Insert(string table, List<string> fields, List<object> values)
        {
            // fields and values are paired by index, so both lists must have the same length.
            List<string> columns = fields.ConvertAll(f => Quote(f));
            Execute("INSERT INTO " + Quote(table) + " (" + string.Join(", ", columns.ToArray()) + ") VALUES (" +
                string.Join(", ", columns.ConvertAll(c => "?").ToArray()) + ")", values.ToArray());
        }

        private int Update(string table, List<string> fields, List<object> values, string where, params object[] keys)
        {
            List<object> all = new List<object>(values);
            all.AddRange(keys);
            // SET values are bound first and the WHERE keys after them, matching the order of the
            // "?" markers. where must contain exactly one "?" per key. Returns the affected row
            // count.
            return Execute("UPDATE " + Quote(table) + " SET " + string.Join(", ", fields.ConvertAll(f => Quote(f) + " = ?").ToArray()) +
                " WHERE " + where, all.ToArray());
        }

        public void CreateComponentPart(string category, List<string> fields, List<object> values)
        {
            Insert(category, fields, values);
            // fields must include the table's primary key column, because its value becomes the
            // part number.
            string partNumber = values[fields.IndexOf(Global.Configuration.ComponentTables[category].primaryKeyField.id)].ToString();
            // Completes a TMP record made before its part was placed in a table.
            Execute("UPDATE TemporaryParts SET TableID = ? WHERE TempPartNumber = ? AND TableID IS NULL", category, partNumber);
            // History is recorded after the insert, so the snapshot holds the values as stored.
            RecordComponentHistory(partNumber, category, "Created");
        }

        /// <summary>
        /// Updates the fields of a part; a new part number carries over to its manufacturer links and history.
        /// </summary>
        public void UpdateComponentPart(string partNumber, string category, List<string> fields, List<object> values)
        {
            string key = Global.Configuration.ComponentTables[category].primaryKeyField.id;
            // The row is located by its old number.
            Update(category, fields, values, Quote(key) + " = ?", partNumber);
            int renamed = fields.IndexOf(key);
            // string.Equals(object) is true only when the new value is a string with the same
            // characters.
            if (renamed >= 0 && !partNumber.Equals(values[renamed]))
            {
                CIPConfiguration config = Global.Configuration;
                // The new number is carried to the manufacturer links, the part history and the
                // association history, so they stay attached to the renamed part.
                Execute("UPDATE " + Quote(config.ComponentManufacturerPartTable.TableName) + " SET " + Quote(config.ComponentPartNumberField) +
                    " = ? WHERE " + Quote(config.ComponentPartNumberField) + " = ?", values[renamed], partNumber);
                Execute("UPDATE PartHistory SET Key1 = ? WHERE Kind = 'Component' AND Key1 = ?", values[renamed], partNumber);
                Execute("UPDATE AssociationHistory SET PartNumber = ? WHERE PartNumber = ?", values[renamed], partNumber);
                // The "Updated" history entry is then stored under the new number.
                partNumber = values[renamed].ToString();
            }
            RecordComponentHistory(partNumber, category, "Updated");
        }

        public void DeleteComponentPart(string partNumber, string category)
        {
            CIPConfiguration config = Global.Configuration;
            // Links are removed one by one through DeleteManufacturerPartFromComponentPart, so
            // each removal is logged in AssociationHistory.
            foreach (Dictionary<string, string> link in GetManufacturerPartsForComponentPart(partNumber))
                DeleteManufacturerPartFromComponentPart(partNumber, link[config.ManufacturerNameField], link[config.ManufacturerPartNumberField]);
            // The "Deleted" entry is recorded while the row still exists, so its snapshot holds
            // the last values.
            RecordComponentHistory(partNumber, category, "Deleted");
            // Drops a pending TMP record for this number. An already assigned record is kept.
            Execute("DELETE FROM TemporaryParts WHERE TempPartNumber = ? AND AssignedPartNumber IS NULL", partNumber);
            Execute("DELETE FROM " + Quote(category) + " WHERE " + Quote(config.ComponentTables[category].primaryKeyField.id) + " = ?", partNumber);
        }

        public DataTable GetComponentPart(string partNumber, string category)
        {
            // Returns all columns of the part; the table is empty when the number is not found.
            return Query("SELECT * FROM " + Quote(category) + " WHERE " + Quote(Global.Configuration.ComponentTables[category].primaryKeyField.id) + " = ?", partNumber);
        }

        public List<string> GetComponentPartNumbersForCategory(string category)
        {
            // category is the table ID, which the SQL table name and the ComponentTables key both
            // use.
            return Strings(Query("SELECT " + Quote(Global.Configuration.ComponentTables[category].primaryKeyField.id) + " FROM " + Quote(category)));
        }

        /// <summary>
        /// The distinct non-empty values of a field of a component table, in a column named after the field.
        /// </summary>
        private DataTable SelectUniqueValues(string table, string field)
        {
            // NULL and empty values are excluded, and ORDER BY 1 sorts by the single returned
            // column.
            return Query("SELECT DISTINCT " + Quote(field) + " FROM " + Quote(table) + " WHERE IFNULL(" + Quote(field) + ", '') <> '' ORDER BY 1");
        }

        public DataTable SelectUniqueSymbolsFromTable(string table, string symbolField, string defaulSymbol)
        {
            // The default symbol argument is not used; the query runs on the given column.
            return SelectUniqueValues(table, symbolField);
        }

        public DataTable SelectUniqueFootprintsFromTable(string table, string footprintField, string defaulFootprint)
        {
            // The default footprint argument is not used; this is the same query as for symbols.
            return SelectUniqueValues(table, footprintField);
        }

        /// <summary>
        /// The part number prefix followed by the number after the highest one in use, zero-padded to the width.
        /// </summary>
        public string GetNewPartNumber()
        {
            CIPConfiguration config = Global.Configuration;
            // Example: prefix CP, width 5 and highest CP00041 give CP00042. With width 0, PadLeft
            // adds no zeros and any digit count matches.
            int next = LastNumber(config.PartNumberPrefix, config.PartNumberWidth, AllPartNumbers()) + 1;
            return config.PartNumberPrefix + next.ToString().PadLeft(config.PartNumberWidth, '0');
        }
        #endregion

        #region Manufacturer Part
        private static string ManufacturerKeys
        {
            // Two markers, for the manufacturer name and then the PN, so callers pass the values
            // in that order. The text is rebuilt from the current configuration on each access.
            get { return Quote(Global.Configuration.ManufacturerNameField) + " = ? AND " + Quote(Global.Configuration.ManufacturerPartNumberField) + " = ?"; }
        }

        private static string LinkTable
        {
            // The component-to-manufacturer link table, backtick-quoted.
            get { return Quote(Global.Configuration.ComponentManufacturerPartTable.TableName); }
        }

        public void CreateManufacturerPart(List<string> fields, List<object> values)
        {
            CIPConfiguration config = Global.Configuration;
            // fields must contain both manufacturer key fields, because the history record below
            // reads their values.
            Insert(config.ManufacturerTable.TableName, fields, values);
            RecordManufacturerHistory(values[fields.IndexOf(config.ManufacturerNameField)].ToString(),
                values[fields.IndexOf(config.ManufacturerPartNumberField)].ToString(), "Created");
        }

        /// <summary>
        /// Updates a manufacturer part; a new Manufacturer or Manufacturer PN carries over to its links and history.
        /// </summary>
        public void UpdateManufacturerPart(string manufacturer, string manufacturerPN, List<string> fields, List<object> values)
        {
            CIPConfiguration config = Global.Configuration;
            // The old keys locate the row.
            Update(config.ManufacturerTable.TableName, fields, values, ManufacturerKeys, manufacturer, manufacturerPN);
            // An index of -1 means that key is not being changed, so the old value carries
            // forward.
            int i = fields.IndexOf(config.ManufacturerNameField), j = fields.IndexOf(config.ManufacturerPartNumberField);
            string newManufacturer = i >= 0 ? values[i].ToString() : manufacturer;
            string newManufacturerPN = j >= 0 ? values[j].ToString() : manufacturerPN;
            if (newManufacturer != manufacturer || newManufacturerPN != manufacturerPN)
            {
                // Changed keys are carried to the link rows and the manufacturer history, so both
                // follow the renamed part.
                Execute("UPDATE " + LinkTable + " SET " + Quote(config.ManufacturerNameField) + " = ?, " + Quote(config.ManufacturerPartNumberField) +
                    " = ? WHERE " + ManufacturerKeys, newManufacturer, newManufacturerPN, manufacturer, manufacturerPN);
                Execute("UPDATE PartHistory SET Key1 = ?, Key2 = ? WHERE Kind = 'Manufacturer' AND Key1 = ? AND Key2 = ?",
                    newManufacturer, newManufacturerPN, manufacturer, manufacturerPN);
            }
            // The history entry is stored under the new keys.
            RecordManufacturerHistory(newManufacturer, newManufacturerPN, "Updated");
        }

        public DataTable GetManufacturerPart(string manufacturer, string manufacturerPN)
        {
            return Query("SELECT * FROM " + Quote(Global.Configuration.ManufacturerTable.TableName) + " WHERE " + ManufacturerKeys, manufacturer, manufacturerPN);
        }

        public bool DoesManufactuerPartExist(string manufacturer, string manufacturerPN)
        {
            // True when at least one row has the given name and PN.
            return GetManufacturerPart(manufacturer, manufacturerPN).Rows.Count > 0;
        }

        public void AddManufacturerPartToComponentPart(string componentPN, string manufacturer, string manufacturerPN, List<string> fields, List<object> values)
        {
            CIPConfiguration config = Global.Configuration;
            // The three key columns come first, followed by any extra link fields. A null fields
            // list inserts only the keys.
            List<string> allFields = new List<string>(new string[] { config.ComponentPartNumberField, config.ManufacturerNameField, config.ManufacturerPartNumberField });
            List<object> allValues = new List<object>(new object[] { componentPN, manufacturer, manufacturerPN });
            if (fields != null)
            {
                allFields.AddRange(fields);
                allValues.AddRange(values);
            }
            Insert(config.ComponentManufacturerPartTable.TableName, allFields, allValues);
            // Each new link is logged as "Added" in AssociationHistory.
            RecordAssociationHistory(componentPN, manufacturer, manufacturerPN, "Added");
        }

        public List<string> GetComponentPartsWtihManufacturerPart(string manufacturer, string manufacturerPN)
        {
            // The part numbers are returned in LinkOrder.
            return Strings(Query("SELECT " + Quote(Global.Configuration.ComponentPartNumberField) + " FROM " + LinkTable + " WHERE " + ManufacturerKeys + " ORDER BY LinkOrder",
                manufacturer, manufacturerPN));
        }

        public DataTable GetComponentPartAndCategoriesWithManufacturerPart(string manufacturer, string manufacturerPN)
        {
            CIPConfiguration config = Global.Configuration;
            List<string> selects = new List<string>();
            List<object> values = new List<object>();
            foreach (ComponentTable table in config.ComponentTables)
            {
                // Builds one SELECT per component table, each joining the link table on the part
                // number.
                selects.Add("SELECT ? AS Category, c." + Quote(table.primaryKeyField.id) + " AS " + Quote(config.ComponentPartNumberField) +
                    ", ? AS ManufacturerPartTable FROM " + Quote(table.id) + " c JOIN " + LinkTable + " l ON l." + Quote(config.ComponentPartNumberField) +
                    " = c." + Quote(table.primaryKeyField.id) + " WHERE l." + Quote(config.ManufacturerNameField) + " = ? AND l." + Quote(config.ManufacturerPartNumberField) + " = ?");
                // Four parameters per SELECT, in the order of their markers: table ID, link table
                // name, manufacturer, PN. Category therefore holds the table ID, not the display
                // name.
                values.AddRange(new object[] { table.id, config.ComponentManufacturerPartTable.TableName, manufacturer, manufacturerPN });
            }
            // ORDER BY 2 sorts the combined rows by part number.
            return Query(string.Join(" UNION ALL ", selects.ToArray()) + " ORDER BY 2", values.ToArray());
        }

        /// <summary>
        /// The manufacturer parts of a component part, in the order they were added.
        /// </summary>
        public List<Dictionary<string, string>> GetManufacturerPartsForComponentPart(string componentPN)
        {
            CIPConfiguration config = Global.Configuration;
            List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
            foreach (DataRow row in Query("SELECT " + Quote(config.ManufacturerNameField) + ", " + Quote(config.ManufacturerPartNumberField) + " FROM " + LinkTable +
                " WHERE " + Quote(config.ComponentPartNumberField) + " = ? ORDER BY LinkOrder", componentPN).Rows)
            {
                Dictionary<string, string> part = new Dictionary<string, string>();
                // Each dictionary is keyed by the configured field names, which is how
                // DeleteComponentPart reads them back.
                part[config.ManufacturerNameField] = row[0].ToString();
                part[config.ManufacturerPartNumberField] = row[1].ToString();
                result.Add(part);
            }
            return result;
        }

        public void DeleteManufacturerPartFromComponentPart(string componentPN, string manufacturer, string manufacturerPN)
        {
            // The removal is logged only when a row was actually deleted, so removing a link that
            // does not exist records nothing.
            if (Execute("DELETE FROM " + LinkTable + " WHERE " + Quote(Global.Configuration.ComponentPartNumberField) + " = ? AND " + ManufacturerKeys,
                componentPN, manufacturer, manufacturerPN) > 0)
                RecordAssociationHistory(componentPN, manufacturer, manufacturerPN, "Removed");
        }

        public DataTable GetComponentManufactuerPartData(string componentPN, string manufacturer, string manufacturerPN)
        {
            // Returns every column of the one link row, including any extra link fields.
            return Query("SELECT * FROM " + LinkTable + " WHERE " + Quote(Global.Configuration.ComponentPartNumberField) + " = ? AND " + ManufacturerKeys,
                componentPN, manufacturer, manufacturerPN);
        }

        public void UpdateComponentManufacturerPartData(string componentPN, string manufacturer, string manufacturerPN, List<string> fields, List<object> values)
        {
            // The WHERE binds the component PN, then the manufacturer, then the PN, after the SET
            // values.
            Update(Global.Configuration.ComponentManufacturerPartTable.TableName, fields, values,
                Quote(Global.Configuration.ComponentPartNumberField) + " = ? AND " + ManufacturerKeys, componentPN, manufacturer, manufacturerPN);
        }
        #endregion

        #region History
        /// <summary>
        /// Stores a version of a part: who, when, what was done and every field's value.
        /// </summary>
        private void RecordHistory(string kind, string key1, string key2, string action, DataTable part)
        {
            // One connection is shared because LAST_INSERT_ID() reports the last ID generated on
            // the same connection.
            using (OdbcConnection connection = Open())
            {
                // The header row is inserted even when the part has no row, so the action itself
                // is always recorded.
                Execute(connection, null, "INSERT INTO PartHistory (Kind, Key1, Key2, UserName, ChangeTime, Action) VALUES (?, ?, ?, ?, ?, ?)",
                    kind, key1, key2, CurrentUser, DateTime.Now, action);
                object id = Scalar(connection, "SELECT LAST_INSERT_ID()");
                // Without a row there is no snapshot, and the header stands alone.
                if (part.Rows.Count == 0)
                    return;
                // Stores one value row per column of the first row. Ord keeps the column order, so
                // GetHistory can rebuild it.
                foreach (DataColumn column in part.Columns)
                    Execute(connection, null, "INSERT INTO PartHistoryValues (HistoryID, Ord, Field, Value) VALUES (?, ?, ?, ?)",
                        id, column.Ordinal, column.ColumnName, part.Rows[0][column]);
            }
        }

        private void RecordComponentHistory(string partNumber, string category, string action)
        {
            // Component entries use the part number as Key1 and "" as Key2.
            RecordHistory("Component", partNumber, "", action, GetComponentPart(partNumber, category));
        }

        private void RecordManufacturerHistory(string manufacturer, string manufacturerPN, string action)
        {
            // Manufacturer entries key on the name and the PN.
            RecordHistory("Manufacturer", manufacturer, manufacturerPN, action, GetManufacturerPart(manufacturer, manufacturerPN));
        }

        private void RecordAssociationHistory(string componentPN, string manufacturer, string manufacturerPN, string action)
        {
            // Links have their own log, which stores the keys but no field values.
            Execute("INSERT INTO AssociationHistory (PartNumber, Manufacturer, ManufacturerPN, UserName, ChangeTime, Action) VALUES (?, ?, ?, ?, ?, ?)",
                componentPN, manufacturer, manufacturerPN, CurrentUser, DateTime.Now, action);
        }

        /// <summary>
        /// One row per version, oldest first: User, Time, Action, then the fields; ArgumentOutOfRangeException when there is none.
        /// </summary>
        private DataTable GetHistory(string kind, string key1, string key2)
        {
            // Versions are read in HistoryID order, which is the order they were inserted.
            DataTable versions = Query("SELECT HistoryID, UserName, ChangeTime, Action FROM PartHistory WHERE Kind = ? AND Key1 = ? AND Key2 = ? ORDER BY HistoryID", kind, key1, key2);
            if (versions.Rows.Count == 0)
                throw new ArgumentOutOfRangeException("key1", "No history.");
            DataTable values = Query("SELECT v.HistoryID, v.Field, v.Value FROM PartHistoryValues v JOIN PartHistory h ON h.HistoryID = v.HistoryID " +
                "WHERE h.Kind = ? AND h.Key1 = ? AND h.Key2 = ? ORDER BY v.HistoryID, v.Ord", kind, key1, key2);
            DataTable result = new DataTable();
            result.Columns.Add("User");
            result.Columns.Add("Time");
            result.Columns.Add("Action");
            // Maps each HistoryID, as a string, to its result row so that the values can be placed
            // in it.
            Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
            foreach (DataRow version in versions.Rows)
                rows[version["HistoryID"].ToString()] = result.Rows.Add(version["UserName"], version["ChangeTime"], version["Action"]);
            foreach (DataRow value in values.Rows)
            {
                string field = value["Field"].ToString();
                // Columns are the union of all fields in the order they are first seen. A version
                // without a field keeps DBNull in that column.
                if (!result.Columns.Contains(field))
                    result.Columns.Add(field);
                rows[value["HistoryID"].ToString()][field] = value["Value"];
            }
            return result;
        }

        public DataTable GetComponentPartHistory(string componentPN)
        {
            // Matches the "" Key2 written by RecordComponentHistory. Throws when the part has no
            // history.
            return GetHistory("Component", componentPN, "");
        }

        public DataTable GetComponentMfrAssociationHistory(string componentPN)
        {
            // The columns are renamed to match GetHistory's User and Time and the configured
            // manufacturer field names. This method does not throw when there are no rows.
            return Query("SELECT UserName AS " + Quote("User") + ", ChangeTime AS " + Quote("Time") + ", Action, Manufacturer AS " + Quote(Global.Configuration.ManufacturerNameField) +
                ", ManufacturerPN AS " + Quote(Global.Configuration.ManufacturerPartNumberField) + " FROM AssociationHistory WHERE PartNumber = ? ORDER BY HistoryID", componentPN);
        }

        public DataTable GetManufacturerPartHistory(string manufacturer, string manufacturerPN)
        {
            // Throws ArgumentOutOfRangeException when the part has no history.
            return GetHistory("Manufacturer", manufacturer, manufacturerPN);
        }
        #endregion

        #region Distributors and mail
        /// <summary>
        /// Refreshes the manufacturer parts from the distributors: for each one, the parts whose distributor part
        /// number field (its DistributorPartNumberMapping) is filled are looked up, and the fields marked Sync are
        /// written back.  Start and end time, progress, cancel and error are kept as DistributorSync* properties.
        /// </summary>
        public void DistributorSync(List<SYDALIX.CIP.DistributorSearch.IDistributorSearch> distributors)
        {
            // The status properties are written before the try, so callers can see a run in
            // progress.
            SetProperty("DistributorSyncStartTime", DateTime.Now.ToString());
            SetProperty("DistributorSyncEndTime", "");
            SetProperty("DistributorSyncError", "");
            // Cancel is reset here, so a cancel request set before the run starts is ignored.
            SetProperty("DistributorSyncCancel", "false");
            try
            {
                CIPConfiguration config = Global.Configuration;
                string table = Quote(config.ManufacturerTable.TableName);
                foreach (SYDALIX.CIP.DistributorSearch.IDistributorSearch distributor in distributors)
                {
                    // The distributor's part number column is the first mapping flagged
                    // DistributorPartNumberMapping. A distributor without one is skipped.
                    SYDALIX.CIP.DistributorSearch.ManufacturerFieldMapping key = distributor.Configuration.ManufacturerPartMappings.Find(m => m.DistributorPartNumberMapping);
                    if (key == null)
                        continue;
                    // Every distinct, non-empty value of that column is sent to the distributor in
                    // one batch.
                    List<string> partNumbers = Strings(Query("SELECT DISTINCT " + Quote(key.CISField) + " FROM " + table + " WHERE IFNULL(" + Quote(key.CISField) + ", '') <> ''"));
                    foreach (KeyValuePair<string, SYDALIX.CIP.DistributorSearch.DistributorFieldValueSet> found in distributor.DistributorPartNumberSearch(partNumbers))
                    {
                        // Results with no values are skipped.
                        if (found.Value.Count == 0)
                            continue;
                        List<string> fields = new List<string>();
                        List<object> values = new List<object>();
                        foreach (SYDALIX.CIP.DistributorSearch.ManufacturerFieldMapping mapping in distributor.Configuration.ManufacturerPartMappings.FindAll(m => m.Sync))
                        {
                            // The DistributorField candidates are tried in order, and the first
                            // non-DBNull value wins. If every candidate is DBNull, or there are
                            // none, the field is written as NULL.
                            object value = DBNull.Value;
                            foreach (string distributorField in mapping.DistributorField)
                            {
                                value = distributor.ResultsHelper.GetProductAttributeValue(distributorField, found.Value).Value;
                                if (value != DBNull.Value)
                                    break;
                            }
                            fields.Add(mapping.CISField);
                            values.Add(value);
                        }
                        // Every manufacturer part with this distributor number is updated through
                        // UpdateManufacturerPart. Each one therefore gets an "Updated" history
                        // entry, and a changed key field carries over to its links.
                        foreach (DataRow part in Query("SELECT " + Quote(config.ManufacturerNameField) + ", " + Quote(config.ManufacturerPartNumberField) + " FROM " + table +
                            " WHERE " + Quote(key.CISField) + " = ?", found.Key).Rows)
                            UpdateManufacturerPart(part[0].ToString(), part[1].ToString(), fields, values);
                    }
                    // Cancel is checked only after a distributor has been fully processed.
                    if (GetProperty("DistributorSyncCancel", "false") == "true")
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, and the exception goes no further.
                SetProperty("DistributorSyncError", ex.Message);
            }
            finally
            {
                // The end time is written even after an error.
                SetProperty("DistributorSyncEndTime", DateTime.Now.ToString());
            }
        }
        public void SendDBMail(string mType, string mSubject, string mBody)
        {
            // Sends the notification with an empty item.
            SendDBMail(mType, mSubject, mBody, "");
        }

        /// <summary>
        /// Hands a notification to the database's mail routine, which sends it to the recipients of its type.
        /// </summary>
        public void SendDBMail(string mType, string mSubject, string mBody, string item)
        {
            // Calls the stored procedure with the four values in the order of its parameters.
            Execute("CALL cip_EmailDistributor(?, ?, ?, ?)", mType, mSubject, mBody, item);
        }
        #endregion
    }
}
