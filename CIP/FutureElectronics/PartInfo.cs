/*
 * Queries a part information service with HTTP GET requests and loads each XML answer into a
 * DataSet whose schema is built in code. PartInfoService builds the query string from a function
 * name and escaped arguments, downloads the answer and reads it into a new answer object of the
 * matching type. Each answer type is a PartInfoDataSet whose constructor defines a Part table with
 * nested Prices/PriceBreak and ExtendedAttributes/Attribute tables, joined by hidden integer ids.
 * Typed row classes then read columns by name and follow the nested relations to their child rows.
 */
namespace FutureElectronics {
    using System;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Client of Future Electronics' part information service: XML over HTTP GET, each answer a typed DataSet.
    /// The service address is the appSettings value "FutureServiceUrl".
    /// </summary>
    public class PartInfoService {

        /// <summary>
        /// Public and settable, and read again on every request, which appends "?" and the query to
        /// it.
        /// </summary>
        public string Url = ConfigurationManager.AppSettings["FutureServiceUrl"];

        /// <summary>
        /// Downloads the whole answer as one string and reads it into the given set. The set's
        /// tables already exist, so their column types and nested relations shape the read. The
        /// same object is returned. Network and XML errors come out as exceptions from WebClient or
        /// ReadXml.
        /// </summary>
        private T Get<T>(T result, string query) where T : DataSet {
            using (WebClient client = new WebClient()) {
                result.ReadXml(new StringReader(client.DownloadString(this.Url + "?" + query)));
            }
            return result;
        }

        public DSPartInfoByKeyword GetPartInfoByKeyword(string keyword, bool inStock, bool rohs, bool leadFree) {
            // Booleans are formatted as True or False. For example, keyword "10k resistor" with
            // only inStock set gives
            // function=keyword&text=10k%20resistor&instock=True&rohs=False&leadfree=False. A null
            // keyword is sent as empty text.
            return Get(new DSPartInfoByKeyword(), string.Format("function=keyword&text={0}&instock={1}&rohs={2}&leadfree={3}",
                Uri.EscapeDataString(keyword ?? ""), inStock, rohs, leadFree));
        }

        public DSPartInfoByMfrPartNumber GetPartInfoByMfrPartNumber(string manufacturerPartNumber) {
            // Escaped like the keyword; a null number is sent as an empty text parameter.
            return Get(new DSPartInfoByMfrPartNumber(), "function=mfrpartnumber&text=" + Uri.EscapeDataString(manufacturerPartNumber ?? ""));
        }

        public DSPartInfoByDistributorPartNumber GetPartInfoByDistributorPartNumber(string distributorPartNumber) {
            return Get(new DSPartInfoByDistributorPartNumber(), "function=distributorpartnumber&text=" + Uri.EscapeDataString(distributorPartNumber ?? ""));
        }
    }

    /// <summary>
    /// The name given to the base becomes DataSetName, which is the root element when the set is
    /// written as XML.
    /// </summary>
    public class DSPartInfoByKeyword : PartInfoDataSet<DSPartInfoByKeyword> {
        public DSPartInfoByKeyword() : base("DSPartInfoByKeyword") { }
    }

    public class DSPartInfoByMfrPartNumber : PartInfoDataSet<DSPartInfoByMfrPartNumber> {
        public DSPartInfoByMfrPartNumber() : base("DSPartInfoByMfrPartNumber") { }
    }

    public class DSPartInfoByDistributorPartNumber : PartInfoDataSet<DSPartInfoByDistributorPartNumber> {
        public DSPartInfoByDistributorPartNumber() : base("DSPartInfoByDistributorPartNumber") { }
    }

    /// <summary>
    /// The typed DataSet of the service's answers: Part, its Prices with their PriceBreak rows, and its
    /// ExtendedAttributes with their Attribute rows.  Each answer type (TSet) has row types of its own.
    /// </summary>
    public abstract class PartInfoDataSet<TSet> : DataSet where TSet : PartInfoDataSet<TSet> {

        /// <summary>
        /// The Part columns; all are strings except AvailableToSell and CPQ, which the constructor
        /// changes to int.
        /// </summary>
        private static readonly string[] PartColumns = { "AvailableToSell", "Category", "CompanyCode", "CPQ", "DataSheetURL", "FuturePartNumber", "ItemNo",
            "LeadFree", "LongDescription", "ManufacturerCode", "manufacturerName", "ManufacturerPartNumber", "Packaging", "ROHS", "ShortDescription", "WebURL" };

        /// <summary>
        /// Order matters here. Every table is made with its own hidden _Id column before Nest links
        /// them, because Nest looks up the parent's _Id. Column types are changed right after
        /// creation, while the tables are still empty, because a DataColumn's type cannot be
        /// changed once it holds data.
        /// </summary>
        protected PartInfoDataSet(string name) {
            this.DataSetName = name;
            DataTable part = Table("Part", b => new PartRow(b), typeof(PartRow), PartColumns);
            part.Columns["AvailableToSell"].DataType = typeof(int);
            part.Columns["CPQ"].DataType = typeof(int);
            DataTable prices = Table("Prices", b => new PricesRow(b), typeof(PricesRow));
            DataTable priceBreak = Table("PriceBreak", b => new PriceBreakRow(b), typeof(PriceBreakRow), "Quantity", "Price");
            priceBreak.Columns["Quantity"].DataType = typeof(int);
            priceBreak.Columns["Price"].DataType = typeof(decimal);
            DataTable extended = Table("ExtendedAttributes", b => new ExtendedAttributesRow(b), typeof(ExtendedAttributesRow));
            DataTable attribute = Table("Attribute", b => new AttributeRow(b), typeof(AttributeRow), "Name", "Value", "DisplayValue", "DisplayUOM");
            // These four nested relations give Part→Prices→PriceBreak and
            // Part→ExtendedAttributes→Attribute. Their names (parent_child, e.g. Part_Prices) are
            // the ones the row classes use to fetch children.
            Nest(part, prices);
            Nest(prices, priceBreak);
            Nest(part, extended);
            Nest(extended, attribute);
        }

        /// <summary>
        /// Holds one row per returned part; the other tables are reached through PartRow's child
        /// accessors.
        /// </summary>
        public DataTable Part { get { return this.Tables["Part"]; } }

        /// <summary>
        /// Every table gets an auto-incrementing int "&lt;name&gt;_Id" column that is hidden from
        /// XML and gives each row an id its children can point to. The listed columns are added
        /// with the default string type. The factory and row type go into TypedTable so the table
        /// creates the matching row class.
        /// </summary>
        private DataTable Table(string name, Func<DataRowBuilder, DataRow> newRow, Type rowType, params string[] columns) {
            TypedTable table = new TypedTable(name, newRow, rowType);
            table.Columns.Add(name + "_Id", typeof(int)).AutoIncrement = true;
            table.Columns[name + "_Id"].ColumnMapping = MappingType.Hidden;
            foreach (string column in columns)
                table.Columns.Add(column);
            this.Tables.Add(table);
            return table;
        }

        /// <summary>
        /// The child gets a hidden int column with the parent's id name (e.g. Prices_Id in
        /// PriceBreak). The relation is marked Nested, so during ReadXml child elements inside a
        /// parent element are linked to that parent row.
        /// </summary>
        private void Nest(DataTable parent, DataTable child) {
            string key = parent.TableName + "_Id";
            child.Columns.Add(key, typeof(int)).ColumnMapping = MappingType.Hidden;
            this.Relations.Add(parent.TableName + "_" + child.TableName, parent.Columns[key], child.Columns[key]).Nested = true;
        }

        /// <summary>
        /// A DataTable that builds its rows with a supplied factory, so rows read into it are
        /// PartRow, PriceBreakRow and so on rather than plain DataRow.
        /// </summary>
        private class TypedTable : DataTable {
            private readonly Func<DataRowBuilder, DataRow> newRow;
            private readonly Type rowType;

            public TypedTable(string name, Func<DataRowBuilder, DataRow> newRow, Type rowType) : base(name) {
                this.newRow = newRow;
                this.rowType = rowType;
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return newRow(builder); }

            protected override Type GetRowType() { return rowType; }

            /// <summary>
            /// Clone and Copy create their tables through CreateInstance, so passing on the factory
            /// and row type keeps copies producing typed rows.
            /// </summary>
            protected override DataTable CreateInstance() { return new TypedTable(TableName, newRow, rowType); }
        }

        /// <summary>
        /// The cast holds because TypedTable creates only the matching row class. An unknown
        /// relation name makes GetChildRows throw.
        /// </summary>
        private static T[] Children<T>(DataRow row, string relation) where T : DataRow {
            return Array.ConvertAll(row.GetChildRows(relation), r => (T)r);
        }

        /// <summary>
        /// Getters cast the stored value directly, so reading a null column throws
        /// InvalidCastException; check the matching Is...Null method first.
        /// </summary>
        public class PartRow : DataRow {
            internal PartRow(DataRowBuilder builder) : base(builder) { }
            public int AvailableToSell { get { return (int)this["AvailableToSell"]; } }
            public string Category { get { return (string)this["Category"]; } }
            public string CompanyCode { get { return (string)this["CompanyCode"]; } }
            public int CPQ { get { return (int)this["CPQ"]; } }
            public string DataSheetURL { get { return (string)this["DataSheetURL"]; } }
            public string FuturePartNumber { get { return (string)this["FuturePartNumber"]; } }
            public string ItemNo { get { return (string)this["ItemNo"]; } }
            public string LeadFree { get { return (string)this["LeadFree"]; } }
            public string LongDescription { get { return (string)this["LongDescription"]; } }
            public string ManufacturerCode { get { return (string)this["ManufacturerCode"]; } }
            public string manufacturerName { get { return (string)this["manufacturerName"]; } }
            public string ManufacturerPartNumber { get { return (string)this["ManufacturerPartNumber"]; } }
            public string Packaging { get { return (string)this["Packaging"]; } }
            public string ROHS { get { return (string)this["ROHS"]; } }
            public string ShortDescription { get { return (string)this["ShortDescription"]; } }
            public string WebURL { get { return (string)this["WebURL"]; } }
            public bool IsAvailableToSellNull() { return IsNull("AvailableToSell"); }
            public bool IsCategoryNull() { return IsNull("Category"); }
            public bool IsCompanyCodeNull() { return IsNull("CompanyCode"); }
            public bool IsCPQNull() { return IsNull("CPQ"); }
            public bool IsDataSheetURLNull() { return IsNull("DataSheetURL"); }
            public bool IsFuturePartNumberNull() { return IsNull("FuturePartNumber"); }
            public bool IsItemNoNull() { return IsNull("ItemNo"); }
            public bool IsLeadFreeNull() { return IsNull("LeadFree"); }
            public bool IsLongDescriptionNull() { return IsNull("LongDescription"); }
            public bool IsManufacturerCodeNull() { return IsNull("ManufacturerCode"); }
            public bool IsmanufacturerNameNull() { return IsNull("manufacturerName"); }
            public bool IsManufacturerPartNumberNull() { return IsNull("ManufacturerPartNumber"); }
            public bool IsPackagingNull() { return IsNull("Packaging"); }
            public bool IsROHSNull() { return IsNull("ROHS"); }
            public bool IsShortDescriptionNull() { return IsNull("ShortDescription"); }
            public bool IsWebURLNull() { return IsNull("WebURL"); }
            /// <summary>
            /// The relation names must match the ones Nest built from the table names.
            /// </summary>
            public PricesRow[] GetPricesRows() { return Children<PricesRow>(this, "Part_Prices"); }
            public ExtendedAttributesRow[] GetExtendedAttributesRows() { return Children<ExtendedAttributesRow>(this, "Part_ExtendedAttributes"); }
        }

        public class PricesRow : DataRow {
            internal PricesRow(DataRowBuilder builder) : base(builder) { }
            public PriceBreakRow[] GetPriceBreakRows() { return Children<PriceBreakRow>(this, "Prices_PriceBreak"); }
        }

        /// <summary>
        /// Quantity and Price hold the int and decimal types set in the constructor, so the casts
        /// need no parsing.
        /// </summary>
        public class PriceBreakRow : DataRow {
            internal PriceBreakRow(DataRowBuilder builder) : base(builder) { }
            public decimal Price { get { return (decimal)this["Price"]; } }
            public int Quantity { get { return (int)this["Quantity"]; } }
            public bool IsPriceNull() { return IsNull("Price"); }
            public bool IsQuantityNull() { return IsNull("Quantity"); }
        }

        public class ExtendedAttributesRow : DataRow {
            internal ExtendedAttributesRow(DataRowBuilder builder) : base(builder) { }
            public AttributeRow[] GetAttributeRows() { return Children<AttributeRow>(this, "ExtendedAttributes_Attribute"); }
        }

        /// <summary>
        /// Name, Value and DisplayValue throw on a null column, like PartRow's getters. DisplayUOM
        /// alone returns null instead, and Value has no null check method.
        /// </summary>
        public class AttributeRow : DataRow {
            internal AttributeRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get { return (string)this["Name"]; } }
            public string Value { get { return (string)this["Value"]; } }
            public string DisplayValue { get { return (string)this["DisplayValue"]; } }
            public string DisplayUOM { get { return IsNull("DisplayUOM") ? null : (string)this["DisplayUOM"]; } }
            public bool IsNameNull() { return IsNull("Name"); }
            public bool IsDisplayValueNull() { return IsNull("DisplayValue"); }
        }
    }
}
