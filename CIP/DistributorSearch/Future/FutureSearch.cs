/*
 * Answers part searches from a distributor's part information service, whose replies arrive as
 * typed DataSets. The keyword search passes its filters to the service and then pages the returned
 * rows locally in ToTable. The manufacturer part number search keeps every row. The part number
 * search reads the first returned part, with its standard columns and its extended attribute rows,
 * through resultsHelper. The list form runs the single form for each number through
 * DistributorPartNumberBatch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FutureElectronics;

namespace SYDALIX.CIP.DistributorSearch.Future
{
    /// <summary>
    /// Interface into Future Electronics' part information service.
    /// </summary>
    public class FutureSearch : IDistributorSearch
    {
        /// <summary>
        /// The extended attribute whose trimmed name equals this value is typed as an image; every
        /// other one is a plain attribute.
        /// </summary>
        private const string IMAGE_ATTRIBUTE = "Image";

        protected FutureResultsHelper resultsHelper = new FutureResultsHelper();
        protected List<SearchFunctions> searchFunctions = new List<SearchFunctions>();

        public FutureSearch()
        {
            this.searchFunctions.Add(SearchFunctions.Keyword);
            this.searchFunctions.Add(SearchFunctions.ManufacturerPartNumber);
            this.searchFunctions.Add(SearchFunctions.DistributorPartNumberSearch);
        }

        #region IDistributorSearch members
        public bool SupportsInStock { get { return true; } }

        public bool SupportsRoHSCompliant { get { return true; } }

        public RoHSType RoHSTypeSupported { get { return RoHSType.GenericRoHS; } }

        public bool SupportsLeadFree { get { return true; } }

        public bool SupportsProductImage { get { return true; } }

        /// <summary>
        /// Calls LoadFromConfiguration on every read, and ToTable reads it once per row for the
        /// distributor name.
        /// </summary>
        public IDistributorConfiguration Configuration { get { return FutureConfiguration.LoadFromConfiguration(); } }

        public IDistributorSearchResultsHelper ResultsHelper { get { return this.resultsHelper; } }

        public List<SearchFunctions> SupportedSearchFunctions { get { return this.searchFunctions; } }

        public DataTable KeywordSearch(string searchText, int startPostion, int numRecords, bool inStock, bool rohsCompliant, RoHSType rohsType, bool leadFree, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            // The service gets no start or count, so all matches come back and ToTable picks the
            // page from them.
            DSPartInfoByKeyword result = new PartInfoService().GetPartInfoByKeyword(searchText, inStock, rohsCompliant, leadFree);
            return ToTable(result.Part, startPostion, numRecords, out numberOfMatches, out numberOfMatchesReturned);
        }

        public DataTable ManufacturerPartNumberSearch(string manufacturerPartNumber, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            DSPartInfoByMfrPartNumber result = new PartInfoService().GetPartInfoByMfrPartNumber(manufacturerPartNumber);
            // Start 0 with int.MaxValue keeps every row, and with start 0 the test i - start <
            // count cannot overflow.
            return ToTable(result.Part, 0, int.MaxValue, out numberOfMatches, out numberOfMatchesReturned);
        }

        /// <summary>
        /// Search for the distributor part number and return the part's standard fields and parametrics; its
        /// picture comes as the extended attribute "Image".
        /// </summary>
        public DistributorFieldValueSet DistributorPartNumberSearch(string distributorPartNumber)
        {
            DistributorFieldValueSet details = new DistributorFieldValueSet();
            DSPartInfoByDistributorPartNumber result = new PartInfoService().GetPartInfoByDistributorPartNumber(distributorPartNumber);
            // Only the first returned row is used; a reply with no rows gives an empty set.
            if (result.Part.Rows.Count > 0)
            {
                DSPartInfoByDistributorPartNumber.PartRow part = (DSPartInfoByDistributorPartNumber.PartRow)result.Part.Rows[0];
                foreach (string name in new string[] { "FuturePartNumber", "manufacturerName", "ManufacturerPartNumber", "ShortDescription", "LongDescription",
                    "Category", "AvailableToSell", "ROHS", "LeadFree", "DataSheetURL", "Prices", "UnitPrice" })
                {
                    details.Add(name, new DistributorFieldValue(name, this.resultsHelper.GetProductAttributeValue(name, part), DistributorFieldType.Standard));
                }
                // Attribute rows are reached through each ExtendedAttributesRow of the part. Names
                // are trimmed and set through the indexer, not Add, since they come from the reply
                // and may repeat a name added above.
                foreach (DSPartInfoByDistributorPartNumber.ExtendedAttributesRow extended in part.GetExtendedAttributesRows())
                    foreach (DSPartInfoByDistributorPartNumber.AttributeRow attribute in extended.GetAttributeRows())
                    {
                        string name = attribute.Name.Trim();
                        details[name] = new DistributorFieldValue(name, this.resultsHelper.GetProductAttributeValue(name, part),
                            name == IMAGE_ATTRIBUTE ? DistributorFieldType.Image : DistributorFieldType.Attribute);
                    }
            }
            return details;
        }

        public SerializableDictionary<string, DistributorFieldValueSet> DistributorPartNumberSearch(List<string> distributorPartNumbers)
        {
            return DistributorPartNumberBatch.Search(this, distributorPartNumbers);
        }
        #endregion

        private DataTable ToTable(DataTable parts, int start, int count, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            DataTable distributorData = DistributorResultsTable.Create();

            // numberOfMatches counts every row the service returned, numberOfMatchesReturned only
            // the page: 23 rows with start 10 and count 5 take rows 10 to 14 and give 23 and 5. A
            // start past the last row gives 0 returned.
            numberOfMatches = parts.Rows.Count;
            for (int i = start; i < parts.Rows.Count && i - start < count; i++)
            {
                DataRow part = parts.Rows[i];
                // The unit price is turned into text so that DistributorResultsTable.Add can split
                // it into currency and value.
                DistributorResultsTable.Add(distributorData, this.Configuration.Name, this.resultsHelper.GetProductAttributeValue("FuturePartNumber", part),
                    this.resultsHelper.GetProductAttributeValue("manufacturerName", part), this.resultsHelper.GetProductAttributeValue("ManufacturerPartNumber", part),
                    this.resultsHelper.GetProductAttributeValue("ShortDescription", part), this.resultsHelper.GetProductAttributeValue("Category", part),
                    this.resultsHelper.GetProductAttributeValue("AvailableToSell", part), this.resultsHelper.GetProductAttributeValue("UnitPrice", part).ToString());
            }
            numberOfMatchesReturned = distributorData.Rows.Count;
            return distributorData;
        }
    }
}
