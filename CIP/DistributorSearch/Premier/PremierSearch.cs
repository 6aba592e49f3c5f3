/*
 * Runs the program's distributor searches against a remote SOAP product search service. Each
 * search builds a new SearchService proxy from the current configuration, makes one call and maps
 * the answer. Keyword and manufacturer part number searches go through ToTable, which turns the
 * returned products into rows of the shared results table and sets the total and returned match
 * counts. A part number lookup instead builds a name-to-value set from a fixed list of standard
 * fields, the image and the product's own attributes, reading every value through resultsHelper.
 * The batch overload passes this instance to DistributorPartNumberBatch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PremierFarnell;

namespace SYDALIX.CIP.DistributorSearch.Premier
{
    /// <summary>
    /// Interface into Premier Farnell's (Newark's) product search service.
    /// </summary>
    public class PremierSearch : IDistributorSearch
    {
        /// <summary>
        /// Reads named values out of a Product, both for the unit price in the results table and
        /// for every field set; ResultsHelper exposes this same instance.
        /// </summary>
        protected PremierResultsHelper resultsHelper = new PremierResultsHelper();
        protected List<SearchFunctions> searchFunctions = new List<SearchFunctions>();

        /// <summary>
        /// Fills SupportedSearchFunctions with the three searches this class implements, in this
        /// order.
        /// </summary>
        public PremierSearch()
        {
            this.searchFunctions.Add(SearchFunctions.Keyword);
            this.searchFunctions.Add(SearchFunctions.ManufacturerPartNumber);
            this.searchFunctions.Add(SearchFunctions.DistributorPartNumberSearch);
        }

        #region IDistributorSearch members
        public NewarkConfiguration TypedConfiguration
        {
            // Each get calls LoadFromConfiguration again and nothing is kept here, so one search
            // reads it several times: three times in CreateProxy and once more for Locale.
            get { return NewarkConfiguration.LoadFromConfiguration(); }
        }

        public bool SupportsInStock { get { return true; } }

        public bool SupportsRoHSCompliant { get { return true; } }

        public RoHSType RoHSTypeSupported { get { return RoHSType.GenericRoHS; } }

        public bool SupportsLeadFree { get { return false; } }

        public bool SupportsProductImage { get { return true; } }

        public IDistributorConfiguration Configuration { get { return this.TypedConfiguration; } }

        public IDistributorSearchResultsHelper ResultsHelper { get { return this.resultsHelper; } }

        public List<SearchFunctions> SupportedSearchFunctions { get { return this.searchFunctions; } }

        /// <summary>
        /// startPostion goes to the service as its offset and numRecords as the number of results.
        /// rohsType and leadFree are not passed on, so only the in-stock and RoHS flags reach the
        /// search.
        /// </summary>
        public DataTable KeywordSearch(string searchText, int startPostion, int numRecords, bool inStock, bool rohsCompliant, RoHSType rohsType, bool leadFree, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            SearchResult result = this.CreateProxy().searchByKeyword(searchText, startPostion, numRecords, inStock, rohsCompliant, this.TypedConfiguration.Locale);
            return ToTable(result, out numberOfMatches, out numberOfMatchesReturned);
        }

        public DataTable ManufacturerPartNumberSearch(string manufacturerPartNumber, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            SearchResult result = this.CreateProxy().searchByManufacturerPartNumber(manufacturerPartNumber, this.TypedConfiguration.Locale);
            return ToTable(result, out numberOfMatches, out numberOfMatchesReturned);
        }

        /// <summary>
        /// Search for the distributor part number (the sku) and return the product's standard fields and parametrics.
        /// </summary>
        public DistributorFieldValueSet DistributorPartNumberSearch(string distributorPartNumber)
        {
            DistributorFieldValueSet details = new DistributorFieldValueSet();
            // The lookup returns a single Product; when it returns null, the empty set made above
            // is returned.
            Product product = this.CreateProxy().searchByPremierFarnellPartNumber(distributorPartNumber, this.TypedConfiguration.Locale);
            if (product != null)
            {
                // Ten fixed names are added as Standard fields in this order, and each value comes
                // from GetProductAttributeValue with that same name.
                foreach (string name in new string[] { "sku", "brandName", "translatedManufacturerPartNumber", "displayName", "category", "inv",
                    "prices", "unitprice", "rohsStatusCode", "datasheet" })
                {
                    details.Add(name, new DistributorFieldValue(name, this.resultsHelper.GetProductAttributeValue(name, product), DistributorFieldType.Standard));
                }
                // The image is read like the other fields but is typed DistributorFieldType.Image.
                details.Add("image", new DistributorFieldValue("image", this.resultsHelper.GetProductAttributeValue("image", product), DistributorFieldType.Image));
                if (product.attributes != null)
                {
                    foreach (PremierFarnell.Attribute attribute in product.attributes)
                    {
                        // The trimmed label is used both as the key and as the name passed to the
                        // helper, and it is written through the indexer rather than Add.
                        string label = attribute.attributeLabel.Trim();
                        details[label] = new DistributorFieldValue(label, this.resultsHelper.GetProductAttributeValue(label, product), DistributorFieldType.Attribute);
                    }
                }
            }
            return details;
        }

        public SerializableDictionary<string, DistributorFieldValueSet> DistributorPartNumberSearch(List<string> distributorPartNumbers)
        {
            // The whole list and this searcher go to DistributorPartNumberBatch.Search, and its
            // result is returned unchanged.
            return DistributorPartNumberBatch.Search(this, distributorPartNumbers);
        }
        #endregion

        private DataTable ToTable(SearchResult result, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            // The table is created before any check, so a null result or a null product array
            // still gives an empty table with both counts 0.
            DataTable distributorData = DistributorResultsTable.Create();

            numberOfMatches = 0;
            numberOfMatchesReturned = 0;
            if (result != null && result.products != null)
            {
                // numberOfMatches is the service's total and numberOfMatchesReturned is the size
                // of this page; for example, 250 matches fetched 25 at a time gives 250 and 25.
                numberOfMatches = result.numberOfResults;
                numberOfMatchesReturned = result.products.Length;
                // The first column is the configuration's Name. Inventory is 0 when the answer had
                // no inv element (invSpecified false). The unit price is the helper's value turned
                // into text.
                foreach (Product p in result.products)
                    DistributorResultsTable.Add(distributorData, this.Configuration.Name, p.sku, p.brandName, p.translatedManufacturerPartNumber,
                        p.displayName, p.category, p.invSpecified ? p.inv : 0, this.resultsHelper.GetProductAttributeValue("unitprice", p).ToString());
            }
            return distributorData;
        }

        private SearchService CreateProxy()
        {
            // A new proxy is made for every call. The credentials are filled here because every
            // service method sends CredentialsValue as a SOAP header.
            SearchService service = new SearchService();
            service.Url = this.TypedConfiguration.SearchServiceUrl;
            service.CredentialsValue = new Credentials();
            service.CredentialsValue.customerId = this.TypedConfiguration.CustomerID;
            service.CredentialsValue.customerKey = this.TypedConfiguration.CustomerKey;
            return service;
        }
    }
}
