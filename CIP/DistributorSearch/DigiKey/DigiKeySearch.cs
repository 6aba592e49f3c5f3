/*
 * Runs part searches against a distributor's SOAP search service and turns the replies into the
 * shared results table or a field-value set. Every search builds a fresh proxy through CreateProxy
 * and reads the site and language from TypedConfiguration. Keyword and manufacturer part number
 * searches pass the reply to ToTable, which adds one DistributorResultsTable row per product. The
 * part number search maps one product's standard fields, image and attributes through
 * resultsHelper. The list form of the part number search hands each number back to the single form
 * through DistributorPartNumberBatch.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;

namespace SYDALIX.CIP.DistributorSearch.DigiKey
{
    /// <summary>
    /// Interface into Digi-Key's search service (SearchService).  The service address is DigiKeyConfiguration's
    /// SearchServiceUrl, or else the appSettings value "com.digikey.services.search".
    /// </summary>
    public class DigiKeySearch : IDistributorSearch
    {
        #region class member declarations
        /// <summary>
        /// Kept as its concrete type so DistributorPartNumberSearch can call
        /// GetProductAttributeValue with the service's product object; ResultsHelper exposes this
        /// same instance through the interface.
        /// </summary>
        protected DigiKeyResultsHelper resultsHelper = new DigiKeyResultsHelper();
        /// <summary>
        /// Filled once by the constructor; SupportedSearchFunctions hands out this same list, so a
        /// caller that changes it changes what is reported afterwards.
        /// </summary>
        protected List<SearchFunctions> searchFunctions = new List<SearchFunctions>();
        #endregion

        public DigiKeySearch()
        {
            this.searchFunctions.Add(SearchFunctions.Keyword);
            this.searchFunctions.Add(SearchFunctions.ManufacturerPartNumber);
            this.searchFunctions.Add(SearchFunctions.DistributorPartNumberSearch);
        }

        #region IDistributorSearch members
        public DigiKeyConfiguration TypedConfiguration
        {
            // Nothing is cached here: every read calls LoadFromConfiguration, and a single search
            // reads this property several times.
            get { return DigiKeyConfiguration.LoadFromConfiguration(); }
        }

        public bool SupportsInStock { get { return true; } }

        public bool SupportsRoHSCompliant { get { return true; } }

        public RoHSType RoHSTypeSupported { get { return RoHSType.GenericRoHS; } }

        public bool SupportsLeadFree { get { return true; } }

        public bool SupportsProductImage { get { return true; } }

        public IDistributorConfiguration Configuration { get { return this.TypedConfiguration; } }

        public IDistributorSearchResultsHelper ResultsHelper { get { return this.resultsHelper; } }

        public List<SearchFunctions> SupportedSearchFunctions { get { return this.searchFunctions; } }

        public DataTable KeywordSearch(string searchText, int startPostion, int numRecords, bool inStock, bool rohsCompliant, RoHSType rohsType, bool leadFree, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            // The zero value stays when no filter is set. The chain tests all three flags first,
            // then each pair, then each single flag, so every combination maps to one option:
            // inStock and leadFree true with rohsCompliant false fails All and the first two pairs
            // and gives LeadFreeInStock.
            SearchOptions options = (SearchOptions)0;
            if (inStock && rohsCompliant && leadFree) options = SearchOptions.All;
            else if (rohsCompliant && leadFree) options = SearchOptions.RohsCompliantLeadFree;
            else if (rohsCompliant && inStock) options = SearchOptions.RohsCompliantInStock;
            else if (leadFree && inStock) options = SearchOptions.LeadFreeInStock;
            else if (rohsCompliant) options = SearchOptions.RohsCompliant;
            else if (leadFree) options = SearchOptions.LeadFree;
            else if (inStock) options = SearchOptions.InStock;

            // The service takes the record count before the start position, the reverse of this
            // method's parameter order.
            BaseProductInfoCollection result = this.CreateProxy().KeywordSearchSiteLanguage(searchText, numRecords, startPostion, options,
                this.TypedConfiguration.Site, this.TypedConfiguration.Language);
            return ToTable(result, out numberOfMatches, out numberOfMatchesReturned);
        }

        public DataTable ManufacturerPartNumberSearch(string manufacturerPartNumber, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            BaseProductInfoCollection result = this.CreateProxy().SearchByManufacturerPartNumberSiteLanguage(manufacturerPartNumber,
                this.TypedConfiguration.Site, this.TypedConfiguration.Language);
            return ToTable(result, out numberOfMatches, out numberOfMatchesReturned);
        }

        /// <summary>
        /// Search for the distributor part number and return the product's standard fields and parametrics.
        /// </summary>
        public DistributorFieldValueSet DistributorPartNumberSearch(string distributorPartNumber)
        {
            DistributorFieldValueSet details = new DistributorFieldValueSet();
            EDAProductInfo product = this.CreateProxy().GetProductInfoByDigikeyPartNumberSiteLanguage(distributorPartNumber,
                this.TypedConfiguration.Site, this.TypedConfiguration.Language);
            // A null product, or one without BaseProductInfo, yields an empty set rather than an
            // error.
            if (product != null && product.BaseProductInfo != null)
            {
                foreach (string name in new string[] { "Category", "DigiKeyPartNumber", "ManufacturerName", "ManufacturerPartNumber", "ProductDescription",
                    "ProductName", "QuantityOnHand", "Datasheet", "LeadStatus", "RohsStatus", "SalesStatus", "UnitPrice", "Pricing" })
                {
                    details.Add(name, new DistributorFieldValue(name, this.resultsHelper.GetProductAttributeValue(name, product), DistributorFieldType.Standard));
                }
                details.Add("Image", new DistributorFieldValue("Image", this.resultsHelper.GetProductAttributeValue("Image", product), DistributorFieldType.Image));
                // A null AttributeList is read as empty. Each name is trimmed and used both as the
                // key and as the lookup name; the indexer is used rather than Add because these
                // names come from the reply and may repeat or match a name added above.
                foreach (Attribute attr in product.AttributeList ?? new Attribute[0])
                {
                    string attrName = attr.Name.Trim();
                    details[attrName] = new DistributorFieldValue(attrName, this.resultsHelper.GetProductAttributeValue(attrName, product), DistributorFieldType.Attribute);
                }
            }
            return details;
        }

        public SerializableDictionary<string, DistributorFieldValueSet> DistributorPartNumberSearch(List<string> distributorPartNumbers)
        {
            return DistributorPartNumberBatch.Search(this, distributorPartNumbers);
        }
        #endregion

        private DataTable ToTable(BaseProductInfoCollection result, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            DataTable distributorData = DistributorResultsTable.Create();

            numberOfMatches = 0;
            numberOfMatchesReturned = 0;
            if (result != null && result.ProductList != null)
            {
                // TotalCount is the service's total for the query, while ProductList holds only
                // the page returned: 240 matches with 25 records asked for give 240 and 25.
                numberOfMatches = result.TotalCount;
                numberOfMatchesReturned = result.ProductList.Length;
                // Price is passed as an empty string, so every row's PriceCurrency is empty and
                // its PriceValue stays 0.
                foreach (BaseProductInfo p in result.ProductList)
                    DistributorResultsTable.Add(distributorData, this.Configuration.Name, p.DigiKeyPartNumber, p.ManufacturerName, p.ManufacturerPartNumber,
                        p.ProductDescription, p.Category, p.QuantityOnHand, "");
            }
            return distributorData;
        }

        private SearchService CreateProxy()
        {
            SearchService service = new SearchService();
            string url = this.TypedConfiguration.SearchServiceUrl;
            // A null or empty configured URL falls back to the appSettings entry.
            service.Url = string.IsNullOrEmpty(url) ? ConfigurationManager.AppSettings["com.digikey.services.search"] : url;
            service.Security = new SecuritySoapHeader();
            service.PartnerInformation = new PartnerInformationSoapHeader();
            return service;
        }
    }
}
