using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using PremierFarnell;

namespace SYDALIX.CIP.DistributorSearch.Premier
{
    /// <summary>
    /// Interface into Premier Farnell's (Newark's) product search service.
    /// </summary>
    public class PremierSearch : IDistributorSearch
    {
        protected PremierResultsHelper resultsHelper = new PremierResultsHelper();
        protected List<SearchFunctions> searchFunctions = new List<SearchFunctions>();

        public PremierSearch()
        {
            this.searchFunctions.Add(SearchFunctions.Keyword);
            this.searchFunctions.Add(SearchFunctions.ManufacturerPartNumber);
            this.searchFunctions.Add(SearchFunctions.DistributorPartNumberSearch);
        }

        #region IDistributorSearch members
        public NewarkConfiguration TypedConfiguration
        {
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
            Product product = this.CreateProxy().searchByPremierFarnellPartNumber(distributorPartNumber, this.TypedConfiguration.Locale);
            if (product != null)
            {
                foreach (string name in new string[] { "sku", "brandName", "translatedManufacturerPartNumber", "displayName", "category", "inv",
                    "prices", "unitprice", "rohsStatusCode", "datasheet" })
                {
                    details.Add(name, new DistributorFieldValue(name, this.resultsHelper.GetProductAttributeValue(name, product), DistributorFieldType.Standard));
                }
                details.Add("image", new DistributorFieldValue("image", this.resultsHelper.GetProductAttributeValue("image", product), DistributorFieldType.Image));
                if (product.attributes != null)
                {
                    foreach (PremierFarnell.Attribute attribute in product.attributes)
                    {
                        string label = attribute.attributeLabel.Trim();
                        details[label] = new DistributorFieldValue(label, this.resultsHelper.GetProductAttributeValue(label, product), DistributorFieldType.Attribute);
                    }
                }
            }
            return details;
        }

        public SerializableDictionary<string, DistributorFieldValueSet> DistributorPartNumberSearch(List<string> distributorPartNumbers)
        {
            return DistributorPartNumberBatch.Search(this, distributorPartNumbers);
        }
        #endregion

        private DataTable ToTable(SearchResult result, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            DataTable distributorData = new DataTable();
            distributorData.Columns.Add("Distributor");
            distributorData.Columns.Add("Distributor PN");
            distributorData.Columns.Add("Manufacturer");
            distributorData.Columns.Add("Manufacturer PN");
            distributorData.Columns.Add("Description");
            distributorData.Columns.Add("Category");
            distributorData.Columns.Add("Quantity On Hand", typeof(int));
            distributorData.Columns.Add("Price");
            distributorData.Columns.Add("PriceCurrency", typeof(string));
            distributorData.Columns.Add("PriceValue", typeof(decimal));

            numberOfMatches = 0;
            numberOfMatchesReturned = 0;
            if (result != null && result.products != null)
            {
                numberOfMatches = result.numberOfResults;
                numberOfMatchesReturned = result.products.Length;
                foreach (Product p in result.products)
                {
                    DataRow row = distributorData.NewRow();
                    row["Distributor"] = this.Configuration.Name;
                    row["Distributor PN"] = p.sku;
                    row["Manufacturer"] = p.brandName;
                    row["Manufacturer PN"] = p.translatedManufacturerPartNumber;
                    row["Description"] = p.displayName;
                    row["Category"] = p.category;
                    row["Quantity On Hand"] = p.invSpecified ? p.inv : 0;

                    string price = this.resultsHelper.GetProductAttributeValue("unitprice", p).ToString();
                    decimal priceValue = 0M;
                    Match m = Regex.Match(price, @"^(.*?)(\d*\.?\d*)$");
                    decimal.TryParse(m.Groups[2].Value, out priceValue);
                    row["Price"] = price;
                    row["PriceCurrency"] = m.Groups[1].Value.Trim();
                    row["PriceValue"] = priceValue;
                    distributorData.Rows.Add(row);
                }
            }
            return distributorData;
        }

        private SearchService CreateProxy()
        {
            SearchService service = new SearchService();
            service.Url = this.TypedConfiguration.SearchServiceUrl;
            service.CredentialsValue = new Credentials();
            service.CredentialsValue.customerId = this.TypedConfiguration.CustomerID;
            service.CredentialsValue.customerKey = this.TypedConfiguration.CustomerKey;
            return service;
        }
    }
}
