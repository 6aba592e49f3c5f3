using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;


namespace SYDALIX.CIP
{
    /// <summary>
    /// This interface defines all database operations for the CIP application.  It is highly recomended that
    /// you implement this interface in your data access layer to insulate the CIP application from your database.
    /// </summary>
    public interface ICIPDatabase
    {
        DataSet GetCIPConfiguration();

        void SaveCIPConfiguration(DataSet cipConfiguration);

        string GetProperty(string property);
        string GetProperty(string property, string defaultValue);
        void SetProperty(string property, string value);

        // ------------------------------- Advanced Search functions -----------------

        SavedSearch GetSearch(string name, bool global);

        List<SearchQuery> GetUsersSearches();

        List<SearchQuery> GetGlobalSearches();

        bool DoesSearchExist(string name, bool global);

        void SaveSearch(bool global, SearchQuery query);

        void DeleteSearch(string name, bool global);

        DataTable AdvancedSearch(SearchQuery query);

        DataTable AdvancedSearch(SearchQuery searchQuery, string order);

        SavedSearch GetUserDefaultSearch();

        void SaveUserDefaultSearch(string name, bool global);

        DataTable AdvancedExport(ref DataTable baseTable, string partNumberField, List<SearchField> fields);

        // ------------------------------- Rule functions -----------------

        DataTable GetAllBuildRules();

        DataTable GetBuildRulesForTable(string table);

        void CreateBuildRule(string table, string field, string rule, string blockDelimiter);

        void DeleteBuildRule(int ruleID);

        void UpdateBuildRule(int ruleID, string table, string field, string rule, string blockDelimiter);

        // ------------------------------ Temporary Part Functions ------------------

        bool IsTemporaryPart(string partNumber);

        List<string> GetActiveTMPPartNumbers();

        void UpdateTemporaryPartNumber(string tempNumber, string newNumber);

        string GetLastTemporaryPartNumber();

        string GetNewTemporaryPartNumber();

        DataTable GetTemporaryPartInfo(bool getAll);

        void CreateTemporaryPart(string tempNumber);

        string CopyAsTemporaryPart(string table, string partNumber);

        // ------------------------------ ICommon Component/Manufaturer Part Contract ---------

        // Component Part.

        bool DoesComponentPartExist(string partNumber);

        void CreateComponentPart(string category, List<string> fields, List<object> values);

        void UpdateComponentPart(string partNumber, string category, List<string> fields, List<object> values);

        void DeleteComponentPart(string partNumber, string category);

        DataTable GetComponentPart(string partNumber, string category);

        List<string> GetComponentPartNumbersForCategory(string category);

        //Component Category Search

        DataTable SelectUniqueSymbolsFromTable(string table, string symbolField, string defaulSymbol);

        DataTable SelectUniqueFootprintsFromTable(string table, string footprintField, string defaulFootprint);

        string GetNewPartNumber();

        // Manufacturer Part.

        void CreateManufacturerPart(List<string> fields, List<object> values);

        void UpdateManufacturerPart(string manufacturer, string manufacturerPN, List<string> fields, List<object> values);

        DataTable GetManufacturerPart(string manufacturer, string manufacturerPN);

        bool DoesManufactuerPartExist(string manufacturer, string manufacturerPN);

        // Component/Mafn Part Associations.

        void AddManufacturerPartToComponentPart(string componentPN, string manufacturer, string manufacturerPN, List<string> fields, List<object> values);

        List<string> GetComponentPartsWtihManufacturerPart(string manufacturer, string manufacturerPN);

        /// <summary>
        /// This method returns a list of Component Category, Part number and the Manufacturer Part Tables
        /// that are associated with the Manufacturer Part.  Category Manufacturer Part is the full table name for
        /// a Component Category that is associated to a Manufacturer Part.  The Manufacturer Part Table
        /// is the table name for that Component Categories Manufacturer Association Table that has data with the
        /// specified Manufacturer Part.
        /// </summary>
        /// <param name="manufacturer">Manufacturer Name</param>
        /// <param name="manufacturerPN">Manufacturer Part Number</param>
        /// <returns>
        /// A table with 3 columns(ComponentPartTable(string), ComponentPartNumber(string), ManufacturerPartTable(string)).
        /// </returns>
        DataTable GetComponentPartAndCategoriesWithManufacturerPart(string manufacturer, string manufacturerPN);

        List<Dictionary<string,string>> GetManufacturerPartsForComponentPart(string componentPN);

        void DeleteManufacturerPartFromComponentPart(string componentPN, string manufacturer, string manufacturerPN);

        DataTable GetComponentManufactuerPartData(string componentPN, string manufacturer, string manufacturerPN);

        void UpdateComponentManufacturerPartData(string componentPN, string manufacturer, string manufacturerPN, List<string> fields, List<object> values);

        DataTable GetComponentPartHistory(string componentPN);

        DataTable GetComponentMfrAssociationHistory(string componentPN);

        DataTable GetManufacturerPartHistory(string manufacturer, string manufacturerPN);

		// Distributor SQL Server Access Methods
        void DistributorSync(List<SYDALIX.CIP.DistributorSearch.IDistributorSearch> distributors);
		
        bool DBObjectExists(string name, string type);
        void SendDBMail(string mType, string mSubject, string mBody);
        void SendDBMail(string mType, string mSubject, string mBody, string item);
    }
}
