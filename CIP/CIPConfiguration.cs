/*
 * Holds the application-wide settings for part numbering and field names, and the definitions of
 * the component, manufacturer and component-manufacturer-part tables, as one shared instance
 * guarded by a static lock. The instance is created once, either from an application configuration
 * section or through a database adapter. Later loads return the cached object until Unload clears
 * it. A database load reads named properties with fallback defaults, builds table objects from
 * table rows and their sorted child field rows, and then attaches the manufacturer table to every
 * component table. Saving rebuilds the same two DataTables from the in-memory objects for the
 * adapter, and the object can also be serialized to XML.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web.UI.WebControls;

using BitFactory.Logging;

namespace SYDALIX.CIP
{
    public class CIPConfiguration
    {
        /// <summary>
        /// Keys passed to the adapter's GetProperty, each paired with the matching DEFAULT_
        /// constant below as the fallback argument; the XmlAttribute names on the properties use
        /// the same strings.
        /// </summary>
        public const string COMPONENT_PN_PROPERTY = "ComponentPartNumberField";
        public const string MANUFACTURER_PROPERTY = "ManufacturerNameField";
        public const string MANUFACTURER_PN_PROPERTY = "ManufacturerPartNumberField";
        public const string INCREMENTAL_PN_ENALBED_PROPERTY = "IncrementalPartNumberEnabled";
        public const string INCREMENTAL_PN_PREFIX_PROPERTY = "PartNumberPrefix";
        public const string INCREMENTAL_PN_WIDTH_PROPERTY = "PartNumberWidth";
        public const string PN_SORT_DIRECTION_PROPERTY = "PNSortDirection";
        public const string IMPORT_EXPORT_SEPARATOR_PROPERTY = "ImportExportSeparator";

        /// <summary>
        /// Field initializers use these defaults, so an instance made with the constructor or by
        /// XmlSerializer starts with them until a loader overwrites them.
        /// </summary>
        public const string DEFAULT_COMPONENT_PN_FIELD = "PART_NUMBER";
        public const string DEFAULT_MANUFACTURER_FIELD = "Manufacturer";
        public const string DEFAULT_MANUFACTURER_PN_FIELD = "Manufacturer PN";
        public const bool DEFAULT_INCREMENTAL_PN_ENALBED = true;
        public const string DEFAULT_PN_PREFIX = "PN";
        public const int DEFAULT_PN_WIDTH = 8;
        public const SortDirection DEFAULT_PN_SORT_DIRECTION = SortDirection.Ascending;
        public const string DEFAULT_IMPORT_EXPORT_SEPARATOR = ",";

        /// <summary>
        /// Guards creation of _uniqueInstance, and also the serialize and save paths, so those do
        /// not run while another thread holds the lock for a load.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Stays null until a load succeeds. Both LoadFromConfiguration and LoadFromDatabase fill
        /// this same field, so whichever runs first decides the instance that every later call of
        /// either method returns.
        /// </summary>
        private static CIPConfiguration _uniqueInstance;

        protected string componentPartNumberField = DEFAULT_COMPONENT_PN_FIELD;
        protected string manufacturerNameField = DEFAULT_MANUFACTURER_FIELD;
        protected string manufacturerPartNumberField = DEFAULT_MANUFACTURER_PN_FIELD;
        protected bool incrementalPNEnabled = DEFAULT_INCREMENTAL_PN_ENALBED;
        protected string pnPrefix = DEFAULT_PN_PREFIX;
        protected int pnWidth = DEFAULT_PN_WIDTH;
        /// <summary>
        /// Has no initializer, so a constructed instance holds SortDirection's default value;
        /// LoadFromDatabase assigns it explicitly from the stored property.
        /// </summary>
        protected SortDirection pnSortDirection;
        protected string importExportSeparator = DEFAULT_IMPORT_EXPORT_SEPARATOR;

        /// <summary>
        /// Only the component table list is allocated by the constructor; the manufacturer and
        /// component-manufacturer-part tables stay null until a load or a setter fills them.
        /// </summary>
        protected ComponentTableList _componentTables;
        protected ManufacturerTable _manufacturerTable;
        protected ComponentManufacturerPartTable _componentManufacturerPartTable;

        /// <summary>
        /// A public parameterless constructor is required for XmlSerializer to create instances
        /// when deserializing.
        /// </summary>
        public CIPConfiguration() {
            _componentTables = new ComponentTableList();
        }

        public static CIPConfiguration LoadFromConfiguration()
        {
            return LoadFromConfiguration("CIPConfiguration");
        }

        /// <summary>
        /// Once an instance is cached, it is returned whatever section name is passed. If
        /// GetSection finds no section it returns null, so the caller gets null and the next call
        /// tries again; a section handler that returns another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static CIPConfiguration LoadFromConfiguration(string configurationSection)
        {
            lock (_lock)
            {
                if (_uniqueInstance == null)
                {
                    _uniqueInstance = (CIPConfiguration)(ConfigurationManager.GetSection(configurationSection));
                }
            }

            return _uniqueInstance;
        }

        public static CIPConfiguration LoadFromDatabase()
        {
            return LoadFromDatabase(Global.dbAdapter);
        }

        /// <summary>
        /// Returns the cached instance when one exists, even if it came from a configuration
        /// section, so the adapter is only consulted on the first successful call.
        /// </summary>
        public static CIPConfiguration LoadFromDatabase(ICIPDatabase databaseAdapter)
        {
            lock (_lock)
            {
                if (_uniqueInstance == null)
                {
                  try
                  {
                    Global.Logger.LogInfo("Loading CIP Configuration");
                    // Load the generic properties.
                    _uniqueInstance = new CIPConfiguration();
                    // Each string setting is read with its default as the fallback; the value
                    // returned is stored as-is, without trimming.
                    _uniqueInstance.ComponentPartNumberField = databaseAdapter.GetProperty(CIPConfiguration.COMPONENT_PN_PROPERTY, CIPConfiguration.DEFAULT_COMPONENT_PN_FIELD);
                    _uniqueInstance.ManufacturerNameField = databaseAdapter.GetProperty(CIPConfiguration.MANUFACTURER_PROPERTY, CIPConfiguration.DEFAULT_MANUFACTURER_FIELD);
                    _uniqueInstance.ManufacturerPartNumberField = databaseAdapter.GetProperty(CIPConfiguration.MANUFACTURER_PN_PROPERTY, CIPConfiguration.DEFAULT_MANUFACTURER_PN_FIELD);
                    bool pnEnabled;
                    // Boolean.TryParse accepts "True"/"False" in any case. Anything else, such as
                    // "yes", fails the parse and falls back to the default true.
                    if (! Boolean.TryParse(databaseAdapter.GetProperty(CIPConfiguration.INCREMENTAL_PN_ENALBED_PROPERTY, CIPConfiguration.DEFAULT_INCREMENTAL_PN_ENALBED.ToString()), out pnEnabled)) {
                        pnEnabled = CIPConfiguration.DEFAULT_INCREMENTAL_PN_ENALBED;
                    }
                    _uniqueInstance.IncrementalPNEnabled = pnEnabled;
                    _uniqueInstance.PartNumberPrefix = databaseAdapter.GetProperty(CIPConfiguration.INCREMENTAL_PN_PREFIX_PROPERTY, CIPConfiguration.DEFAULT_PN_PREFIX);
                    int pnWidth;
                    // A stored value of "12" gives width 12, while "abc" falls back to 8. No range
                    // check is made, so "-3" is accepted.
                    if (!Int32.TryParse(databaseAdapter.GetProperty(CIPConfiguration.INCREMENTAL_PN_WIDTH_PROPERTY, CIPConfiguration.DEFAULT_PN_WIDTH.ToString()), out pnWidth)) {
                      pnWidth = CIPConfiguration.DEFAULT_PN_WIDTH;
                    }
                    _uniqueInstance.PartNumberWidth = pnWidth;
                    // Unlike the two settings above, an unparsable value makes Enum.Parse throw
                    // instead of falling back. The parse ignores case, so "descending" works. The
                    // exception reaches the catch below, which clears the instance.
                    _uniqueInstance.PNSortDirection = (SortDirection)Enum.Parse(typeof(SortDirection), databaseAdapter.GetProperty(CIPConfiguration.PN_SORT_DIRECTION_PROPERTY, CIPConfiguration.DEFAULT_PN_SORT_DIRECTION.ToString()), true);
                    _uniqueInstance.ImportExportSeparator = databaseAdapter.GetProperty(CIPConfiguration.IMPORT_EXPORT_SEPARATOR_PROPERTY, CIPConfiguration.DEFAULT_IMPORT_EXPORT_SEPARATOR);

                    // Now load all the tables.
                    DataSet config = databaseAdapter.GetCIPConfiguration();
                    // Field rows are reached through the "Table_Fields" relation on each table
                    // row, so the DataSet from the adapter must define that relation.
                    DataTable tables = config.Tables["CIPInformationTables"];
                    DataTable fields = config.Tables["CIPInformationFields"];
                    foreach (DataRow table in tables.Rows)
                    {
                        String tableID = table["TableID"].ToString();
                        String tableDisplayName = table["DisplayName"].ToString();
                        // A blank or whitespace-only display name falls back to the table id.
                        tableDisplayName = tableDisplayName.Trim() == "" ? tableID : tableDisplayName;
                        // Table type is parsed ignoring case; an unknown name throws and aborts
                        // the whole load.
                        CIPTableType tableType = (CIPTableType)Enum.Parse(typeof(CIPTableType), table["Type"].ToString(), true);
                        // A direct cast: a DBNull or non-boolean value throws InvalidCastException
                        // and aborts the load. The same holds for the boolean field columns below.
                        bool usesTable = (bool)table["UsesTable"];
                        // Child rows are copied into a list so they can be sorted by Order and
                        // then by display name before they become DataFields.
                        var fieldRows = new List<DataRow>(table.GetChildRows("Table_Fields"));
                        fieldRows.Sort(CompareFieldDataRows);
                        var dataFields = new List<DataField>();
                        var keyFields = new List<DataField>();
                        foreach (var field in fieldRows)
                        {
                            String columnID = field["ColumnID"].ToString();
                            String columnDisplayName = field["DisplayName"].ToString();
                            columnDisplayName = columnDisplayName.Trim() == "" ? columnID : columnDisplayName;
                            // Unlike the table type, the field type is parsed case-sensitively.
                            // Only the Link case survives into the DataField, as isLink.
                            CIPFieldType fieldType = (CIPFieldType)Enum.Parse(typeof(CIPFieldType), field["Type"].ToString());
                            // int.Parse throws on empty or non-numeric Size or Order. The Order
                            // value only affects the sort above and is not stored on the
                            // DataField.
                            int size = int.Parse(field["Size"].ToString());
                            int ord = int.Parse(field["Order"].ToString());
                            bool isKey = (bool)field["IsKey"];
                            bool isEditable = (bool)field["IsEditable"];
                            bool isShown = (bool)field["IsShown"];
                            bool isSearchable = (bool)field["IsSearchable"];
                            bool allowsNull = (bool)field["AllowsNull"];
                            bool allowsRules = (bool)field["AllowsRules"];
                            bool isUserEditable = (bool)field["IsUserEditable"];
                            DataField dataField = new DataField();
                            dataField.id = columnID;
                            dataField.name = columnDisplayName;
                            dataField.isLink = (fieldType == CIPFieldType.Link);
                            // The cast is unchecked by default, so a stored size of -1 becomes
                            // 4294967295.
                            dataField.size = (uint)size;
                            dataField.isEditable = isEditable;
                            dataField.isShown = isShown;
                            dataField.isSearchable = isSearchable;
                            dataField.allowsNull = allowsNull;
                            dataField.allowsRules = allowsRules;
                            dataField.isUserEditable = isUserEditable;
                            dataField.allowsNull = allowsNull;
                            // Key fields are also kept in dataFields, so a key column appears in
                            // both lists.
                            if (isKey)
                            {
                                keyFields.Add(dataField);
                            }
                            dataFields.Add(dataField);
                        }

                        // Each table row is handled by the case for its type; a type without a
                        // case here is skipped.
                        switch (tableType)
                        {
                            case CIPTableType.Component:
                                {
                                    ComponentTable componentTable = new ComponentTable(tableID, tableDisplayName);
                                    componentTable.fields.AddRange(dataFields);
                                    // Only the first key field in sorted order becomes the primary
                                    // key, and any further keys are dropped. A component table
                                    // with no key field makes keyFields[0] throw
                                    // ArgumentOutOfRangeException, which aborts the load.
                                    componentTable.primaryKeyField = keyFields[0];
                                    _uniqueInstance._componentTables.Add(componentTable);
                                    break;
                                }

                            case CIPTableType.Manufacturer:
                                {
                                    ManufacturerTable manufacturerTable = new ManufacturerTable();
                                    // TableName is set only when the manufacturer data lives in
                                    // its own table; otherwise it keeps ManufacturerTable's own
                                    // default.
                                    if (usesTable)
                                    {
                                        manufacturerTable.TableName = tableID;
                                    }
                                    manufacturerTable.UsesTable = usesTable;
                                    manufacturerTable.Fields.AddRange(dataFields);
                                    manufacturerTable.PrimaryKeyFields.AddRange(keyFields);
                                    // With several manufacturer rows, each one replaces the
                                    // previous one, so the last row read wins. The same applies to
                                    // the component-manufacturer-part table below.
                                    _uniqueInstance._manufacturerTable = manufacturerTable;
                                    break;
                                }

                            case CIPTableType.ComponentManufacturerPart:
                                {
                                    ComponentManufacturerPartTable compManTable = new ComponentManufacturerPartTable();
                                    // Key flags are not recorded for this table, and
                                    // SaveToDatabase writes IsKey as false for all of its fields.
                                    compManTable.TableName = tableID;
                                    compManTable.Fields.AddRange(dataFields);
                                    _uniqueInstance._componentManufacturerPartTable = compManTable;
                                    break;
                                }
                        }
                    }

                    // Link the manufacturer table to the component tables.
                    foreach (var compTable in _uniqueInstance.ComponentTables)
                    {
                        // Clear drops whatever the list held, so each component table ends up with
                        // exactly one entry. That entry is null when no manufacturer row was
                        // loaded.
                        if (compTable.manufacturers == null)
                        {
                            compTable.manufacturers = new ManufacturerTableList();
                        }
                        compTable.manufacturers.Clear();
                        compTable.manufacturers.Add(_uniqueInstance.ManufacturerTable);
                    }
                  }
                  catch
                  {
                    // A failed load leaves no half-filled configuration behind: the next call loads again.
                    _uniqueInstance = null;
                    // Rethrows the original exception with its stack trace after the instance has
                    // been reset.
                    throw;
                  }
                }
            }
            return _uniqueInstance;
        }


        /// <summary>
        /// Serializes the current instance to XML.
        /// </summary>
        /// <returns>The serialized object in XML.</returns>
        public string XmlEncode()
        {
            // The string builder's output comes from a StringWriter, so the XML declaration names
            // UTF-16 as the encoding.
            StringBuilder xml = new StringBuilder();
            StringWriter writer = new StringWriter(xml);
            XmlSerializer xmlSerializer = new XmlSerializer(GetType());
            // The serializer is built outside the lock; only the traversal of this object is
            // serialized against loads and saves.
            lock(_lock)
            {
              xmlSerializer.Serialize(writer, this);
            }
            writer.Close();
            return xml.ToString();
        }

        /// <summary>
        /// Saves the current configuration to an XML file.
        /// Note that this method will overwrite any existing file.
        /// </summary>
        /// <param name="path"></param>
        public void SaveToFile(string path)
        {
            XmlSerializer serializer = null;
            StreamWriter writer = null;
            try
            {
                serializer = new XmlSerializer(GetType());
                // Passing false truncates any existing file. If serialization throws, the finally
                // block still closes the writer, and a partly written file is left behind.
                writer = new StreamWriter(path, false);
                lock (_lock)
                {
                    serializer.Serialize(writer, this);
                    writer.Flush();
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
                serializer = null;
                writer = null;
            }
        }

        /// <summary>
        /// Uses the shared Global.dbAdapter.
        /// </summary>
        public void SaveToDatabase()
        {
            SaveToDatabase(Global.dbAdapter);
        }

        /// <summary>
        /// Saves the table and field configuration to the database.
        /// </summary>
        /// <param name="databaseAdapter">The database adapter used to save the configuration.</param>
        public void SaveToDatabase(ICIPDatabase databaseAdapter)
        {
            Global.Logger.LogInfo("Saving CIP Configuration");

            // Create the tables. These will be used to populate our DataSet to be
            // passed to the database adapter to save the configuration.
            DataTable tablesTable = new DataTable("CIPInformationTables");
            // These columns match the ones LoadFromDatabase reads. No relation is added to this
            // DataSet, while the load path expects field rows to be reachable through a
            // "Table_Fields" relation.
            tablesTable.Columns.Add(new DataColumn("TableID", typeof(string)));
            tablesTable.Columns.Add(new DataColumn("DisplayName", typeof(string)));
            tablesTable.Columns.Add(new DataColumn("Type", typeof(string)));
            tablesTable.Columns.Add(new DataColumn("UsesTable", typeof(bool)));
            // TableID is the primary key, so two tables with the same id, for example a component
            // table and the component-manufacturer-part table, make Rows.Add throw
            // ConstraintException.
            tablesTable.PrimaryKey = new DataColumn[] { tablesTable.Columns["TableID"] };

            DataTable fieldsTable = new DataTable("CIPInformationFields");
            fieldsTable.Columns.Add(new DataColumn("TableID", typeof(string)));
            fieldsTable.Columns.Add(new DataColumn("ColumnID", typeof(string)));
            fieldsTable.Columns.Add(new DataColumn("DisplayName", typeof(string)));
            fieldsTable.Columns.Add(new DataColumn("Type", typeof(string)));
            fieldsTable.Columns.Add(new DataColumn("Size", typeof(int)));
            fieldsTable.Columns.Add(new DataColumn("Order", typeof(int)));
            fieldsTable.Columns.Add(new DataColumn("IsKey", typeof(bool)));
            fieldsTable.Columns.Add(new DataColumn("IsEditable", typeof(bool)));
            fieldsTable.Columns.Add(new DataColumn("IsShown", typeof(bool)));
            fieldsTable.Columns.Add(new DataColumn("IsSearchable", typeof(bool)));
            fieldsTable.Columns.Add(new DataColumn("AllowsNull", typeof(bool)));
            fieldsTable.Columns.Add(new DataColumn("AllowsRules", typeof(bool)));
            fieldsTable.Columns.Add(new DataColumn("IsUserEditable", typeof(bool)));
            // The composite key lets the same column id appear in different tables, but a repeated
            // column id within one table throws ConstraintException.
            fieldsTable.PrimaryKey = new DataColumn[] { fieldsTable.Columns["TableID"], fieldsTable.Columns["ColumnID"] };

            // The rows are built and the adapter call is made under the lock, so no load can
            // replace the shared instance in the middle.
            lock(_lock)
            {
                // Populate the tables.
                if (_componentTables != null)
                {
                    foreach (var table in _componentTables)
                    {
                        DataRow tableRow = tablesTable.NewRow();
                        tableRow["TableID"] = table.id;
                        tableRow["DisplayName"] = table.name;
                        tableRow["Type"] = CIPTableType.Component.ToString();
                        tableRow["UsesTable"] = false;
                        tablesTable.Rows.Add(tableRow);
                        // Order is rewritten as the field's position in the current list. Stored
                        // orders 5, 10 and 20, once loaded and sorted, are saved back as 0, 1 and
                        // 2.
                        int ord = 0;
                        foreach (var field in table.fields)
                        {
                            DataRow fieldRow = fieldsTable.NewRow();
                            fieldRow["TableID"] = table.id;
                            fieldRow["ColumnID"] = field.id;
                            fieldRow["DisplayName"] = field.name;
                            // Only Link or Text is written, so any other field type read at load
                            // time is saved back as Text.
                            fieldRow["Type"] = (field.isLink ? CIPFieldType.Link.ToString() : CIPFieldType.Text.ToString());
                            fieldRow["Size"] = field.size;
                            fieldRow["Order"] = ord;
                            // Exactly one field per component table is flagged, decided by
                            // DataField's Equals against primaryKeyField. A null primaryKeyField
                            // makes this line throw.
                            fieldRow["IsKey"] = (table.primaryKeyField.Equals(field) ? true : false);
                            fieldRow["IsEditable"] = field.isEditable;
                            fieldRow["IsShown"] = field.isShown;
                            fieldRow["IsSearchable"] = field.isSearchable;
                            fieldRow["AllowsNull"] = field.allowsNull;
                            fieldRow["AllowsRules"] = field.allowsRules;
                            fieldRow["IsUserEditable"] = field.isUserEditable;
                            fieldsTable.Rows.Add(fieldRow);
                            ord++;
                        }
                    }

                    if (_manufacturerTable != null)
                    {
                        ManufacturerTable table = _manufacturerTable;
                        String tableID = table.TableName;
                        DataRow tableRow = tablesTable.NewRow();
                        if (!table.UsesTable)
                        {
                            // A manufacturer without its own table and with a blank name gets the
                            // fixed id "ManufacturerInnerTable". Because that name is never set on
                            // load, the next save writes the same id again.
                            if (tableID == null || tableID.Trim() == "")
                            {
                                tableID = "ManufacturerInnerTable";
                            }
                        }
                        tableRow["TableID"] = tableID;
                        // Display name is written as the id, so a separate manufacturer display
                        // name from the database does not survive a save.
                        tableRow["DisplayName"] = tableID;
                        tableRow["Type"] = CIPTableType.Manufacturer.ToString();
                        tableRow["UsesTable"] = table.UsesTable;
                        tablesTable.Rows.Add(tableRow);
                        int ord = 0;
                        foreach (var field in table.Fields)
                        {
                            DataRow fieldRow = fieldsTable.NewRow();
                            fieldRow["TableID"] = tableID;
                            fieldRow["ColumnID"] = field.id;
                            fieldRow["DisplayName"] = field.name;
                            fieldRow["Type"] = (field.isLink ? CIPFieldType.Link.ToString() : CIPFieldType.Text.ToString());
                            fieldRow["Size"] = field.size;
                            fieldRow["Order"] = ord;
                            // Unlike component tables, any number of fields can be flagged here,
                            // one for each entry in PrimaryKeyFields.
                            fieldRow["IsKey"] = (table.PrimaryKeyFields.Contains(field) ? true : false);
                            fieldRow["IsEditable"] = field.isEditable;
                            fieldRow["IsShown"] = field.isShown;
                            fieldRow["IsSearchable"] = field.isSearchable;
                            fieldRow["AllowsNull"] = field.allowsNull;
                            fieldRow["AllowsRules"] = field.allowsRules;
                            fieldRow["IsUserEditable"] = field.isUserEditable;
                            fieldsTable.Rows.Add(fieldRow);
                            ord++;
                        }
                    }

                    if (_componentManufacturerPartTable != null)
                    {
                        ComponentManufacturerPartTable table = _componentManufacturerPartTable;
                        String tableID = table.TableName;
                        DataRow tableRow = tablesTable.NewRow();
                        tableRow["TableID"] = tableID;
                        tableRow["DisplayName"] = tableID;
                        tableRow["Type"] = CIPTableType.ComponentManufacturerPart.ToString();
                        tableRow["UsesTable"] = false;
                        tablesTable.Rows.Add(tableRow);
                        int ord = 0;
                        foreach (var field in table.Fields)
                        {
                            DataRow fieldRow = fieldsTable.NewRow();
                            fieldRow["TableID"] = tableID;
                            fieldRow["ColumnID"] = field.id;
                            fieldRow["DisplayName"] = field.name;
                            fieldRow["Type"] = (field.isLink ? CIPFieldType.Link.ToString() : CIPFieldType.Text.ToString());
                            fieldRow["Size"] = field.size;
                            fieldRow["Order"] = ord;
                            fieldRow["IsKey"] = false;
                            fieldRow["IsEditable"] = field.isEditable;
                            fieldRow["IsShown"] = field.isShown;
                            fieldRow["IsSearchable"] = field.isSearchable;
                            fieldRow["AllowsNull"] = field.allowsNull;
                            fieldRow["AllowsRules"] = field.allowsRules;
                            fieldRow["IsUserEditable"] = field.isUserEditable;
                            fieldsTable.Rows.Add(fieldRow);
                            ord++;
                        }
                    }

                }

                // Insert the tables into the DataSet.
                DataSet dataSet = new DataSet("CIPConfiguration");
                dataSet.Tables.Add(tablesTable);
                dataSet.Tables.Add(fieldsTable);
                // Marks every row as Unchanged before the hand-off, so the rows' RowState no
                // longer reports them as Added.
                dataSet.AcceptChanges();

                databaseAdapter.SaveCIPConfiguration(dataSet);
            }
        }

        /// <summary>
        /// Null rows sort first. An Order that does not parse, including DBNull, which gives "",
        /// sorts last as Int32.MaxValue. Equal orders fall back to a culture-sensitive comparison
        /// of display names, where a blank name is replaced by ColumnID. For example, Order 3
        /// "Voltage" and Order 3 blank with ColumnID "CAP" compare "Voltage" with "CAP", so CAP
        /// comes first.
        /// </summary>
        private static int CompareFieldDataRows(DataRow x, DataRow y)
        {
            int result = 0;
            if (x == null)
            {
                if (y != null)
                {
                    result = -1;
                }
                else
                {
                    result = 0;
                }
            }
            else
            {
                if (y == null)
                {
                    result = 1;
                }
                else
                {
                    int xOrder;
                    if (!Int32.TryParse(x["Order"].ToString(), out xOrder))
                    {
                        xOrder = Int32.MaxValue;
                    }
                    int yOrder;
                    if (!Int32.TryParse(y["Order"].ToString(), out yOrder))
                    {
                        yOrder = Int32.MaxValue;
                    }
                    String xColumnID = x["ColumnID"].ToString();
                    String xColumnDisplayName = x["DisplayName"].ToString();
                    xColumnDisplayName = xColumnDisplayName.Trim() == "" ? xColumnID : xColumnDisplayName;
                    String yColumnID = y["ColumnID"].ToString();
                    String yColumnDisplayName = y["DisplayName"].ToString();
                    yColumnDisplayName = yColumnDisplayName.Trim() == "" ? yColumnID : yColumnDisplayName;

                    int orderComparison = xOrder.CompareTo(yOrder);
                    if (orderComparison == 0)
                    {
                        result = xColumnDisplayName.CompareTo(yColumnDisplayName);
                    }
                    else
                    {
                        result = orderComparison;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unloads the current configuration.
        /// </summary>
        public static void Unload()
        {
            // The next Load call builds a fresh instance, while callers that already hold the old
            // reference keep using it.
            _uniqueInstance = null;
        }

        #region "Properties"

        /// <summary>
        /// The XML attribute names equal the database property keys declared above.
        /// </summary>
        [XmlAttribute(AttributeName = "ComponentPartNumberField")]
        public string ComponentPartNumberField {
            get { return componentPartNumberField; }
            set { componentPartNumberField = value; }
        }

        [XmlAttribute(AttributeName = "ManufacturerNameField")]
        public string ManufacturerNameField {
            get { return manufacturerNameField; }
            set { manufacturerNameField = value; }
        }

        [XmlAttribute(AttributeName = "ManufacturerPartNumberField")]
        public string ManufacturerPartNumberField {
            get { return manufacturerPartNumberField; }
            set { manufacturerPartNumberField = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether incremental PNs are enabled.
        /// </summary>
        [XmlAttribute(AttributeName = "IncrementalPartNumberEnabled")]
        public bool IncrementalPNEnabled {
            get { return incrementalPNEnabled; }
            set { incrementalPNEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the prefix used for incremental PNs.
        /// </summary>
        [XmlAttribute(AttributeName = "PartNumberPrefix")]
        public string PartNumberPrefix {
            get { return pnPrefix; }
            set { pnPrefix = value; }
        }

        /// <summary>
        /// Gets or sets the (fixed) length of the numeric portion of an incremental PN.
        /// </summary>
        [XmlAttribute(AttributeName = "PartNumberWidth")]
        public int PartNumberWidth {
            // No range check is made; any int, including zero or a negative value, is stored.
            get { return pnWidth; }
            set { pnWidth = value; }
        }

        [XmlAttribute(AttributeName = "PNSortDirection")]
        public SortDirection PNSortDirection {
            get { return pnSortDirection; }
            set { pnSortDirection = value; }
        }

        [XmlAttribute(AttributeName = "ImportExportSeparator")]
        public string ImportExportSeparator {
            get { return importExportSeparator; }
            set { importExportSeparator = value; }
        }

        /// <summary>
        /// Serialized as a ComponentTables element with one Table child for each entry.
        /// </summary>
        [XmlArray(ElementName = "ComponentTables"), XmlArrayItem(ElementName = "Table")]
        public ComponentTableList ComponentTables {
            get { return _componentTables; }
            set { _componentTables = value; }
        }

        /// <summary>
        /// When this is null, XmlSerializer leaves the element out of the output.
        /// </summary>
        [XmlElement(ElementName = "ManufacturerTable")]
        public ManufacturerTable ManufacturerTable {
            get { return _manufacturerTable; }
            set { _manufacturerTable = value; }
        }

        [XmlElement(ElementName = "ComponentManufacturerPartTable")]
        public ComponentManufacturerPartTable ComponentManufacturerPartTable {
            get { return _componentManufacturerPartTable; }
            set { _componentManufacturerPartTable = value; }
        }
        #endregion
    }
}
