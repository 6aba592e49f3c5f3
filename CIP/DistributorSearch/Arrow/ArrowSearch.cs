/*
 * Queries Arrow's service by appending a query string to the configured address, downloading the
 * answer and deserializing it into the matching result classes. Keyword and manufacturer part
 * number searches turn a pricing result into the shared distributor results table, paging in
 * memory over the whole returned list. A distributor part number search builds a value set from
 * nine standard names plus each parametric entry, reading every value through ArrowResultsHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using SYDALIX.CIP.DistributorSearch.Arrow.PartDetail;
using SYDALIX.CIP.DistributorSearch.Arrow.PriceServiceResult;

namespace SYDALIX.CIP.DistributorSearch.Arrow
{
    /// <summary>
    /// Interface into Arrow's part services (XML over HTTP GET): searches answer a PricingResult, a part's
    /// details a partserviceresult.
    /// </summary>
    public class ArrowSearch : IDistributorSearch
    {
        private const string IMAGE_PARAMETER = "Image";

        protected ArrowResultsHelper resultsHelper = new ArrowResultsHelper();
        protected List<SearchFunctions> searchFunctions = new List<SearchFunctions>();

        public ArrowSearch()
        {
            // These three functions are what SupportedSearchFunctions reports.
            this.searchFunctions.Add(SearchFunctions.Keyword);
            this.searchFunctions.Add(SearchFunctions.ManufacturerPartNumber);
            this.searchFunctions.Add(SearchFunctions.DistributorPartNumberSearch);
        }

        #region IDistributorSearch members
        public bool SupportsInStock { get { return true; } }

        public bool SupportsRoHSCompliant { get { return true; } }

        public RoHSType RoHSTypeSupported { get { return RoHSType.GenericRoHS | RoHSType.EU_RoHS | RoHSType.CH_RoHS; } }

        public bool SupportsLeadFree { get { return false; } }

        public bool SupportsProductImage { get { return true; } }

        public IDistributorConfiguration Configuration { get { return ArrowConfiguration.LoadFromConfiguration(); } }

        public IDistributorSearchResultsHelper ResultsHelper { get { return this.resultsHelper; } }

        public List<SearchFunctions> SupportedSearchFunctions { get { return this.searchFunctions; } }

        public DataTable KeywordSearch(string searchText, int startPostion, int numRecords, bool inStock, bool rohsCompliant, RoHSType rohsType, bool leadFree, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            // inStock is written as True or False, and a null text becomes empty. When
            // rohsCompliant is false, the rohs value is RoHSType.None whatever rohsType holds.
            PricingResult result = Get<PricingResult>(string.Format("function=search&text={0}&instock={1}&rohs={2}",
                Uri.EscapeDataString(searchText ?? ""), inStock, rohsCompliant ? rohsType : RoHSType.None));
            return ToTable(result, startPostion, numRecords, out numberOfMatches, out numberOfMatchesReturned);
        }

        public DataTable ManufacturerPartNumberSearch(string manufacturerPartNumber, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            PricingResult result = Get<PricingResult>("function=mfrpartnumber&text=" + Uri.EscapeDataString(manufacturerPartNumber ?? ""));
            // Start 0 and count int.MaxValue return every match.
            return ToTable(result, 0, int.MaxValue, out numberOfMatches, out numberOfMatchesReturned);
        }

        /// <summary>
        /// The details of the part Arrow sells under the part number; its picture is the parameter "Image".
        /// </summary>
        public DistributorFieldValueSet DistributorPartNumberSearch(string distributorPartNumber)
        {
            DistributorFieldValueSet details = new DistributorFieldValueSet();
            // A response without a Part leaves the returned set empty. Failures of the request or
            // of deserialization propagate from Get.
            partserviceresultPart part = Get<partserviceresult>("function=part&text=" + Uri.EscapeDataString(distributorPartNumber ?? "")).Part;
            if (part != null)
            {
                // The standard entries are added first, in this fixed order, under display names
                // that ArrowResultsHelper accepts as aliases.
                foreach (string name in new string[] { "Manufacturer", "Manufacturer PN", "Arrow PN", "Description", "Category", "Price", "RoHS", "Lead Time", "Datasheet" })
                    details.Add(name, new DistributorFieldValue(name, this.resultsHelper.GetProductAttributeValue(name, part), DistributorFieldType.Standard));
                // Each parameter's value is looked up by its own name. A parameter named like a
                // standard alias, such as "Price", therefore gets that standard value instead of
                // its own. The parameter named Image is typed as an image.
                if (part.paramData != null)
                    foreach (partserviceresultPartParam param in part.paramData)
                        details[param.name] = new DistributorFieldValue(param.name, this.resultsHelper.GetProductAttributeValue(param.name, part),
                            param.name == IMAGE_PARAMETER ? DistributorFieldType.Image : DistributorFieldType.Attribute);
            }
            return details;
        }

        public SerializableDictionary<string, DistributorFieldValueSet> DistributorPartNumberSearch(List<string> distributorPartNumbers)
        {
            // The whole batch is handed to DistributorPartNumberBatch, with this instance as the
            // search it calls.
            return DistributorPartNumberBatch.Search(this, distributorPartNumbers);
        }
        #endregion

        /// <summary>
        /// Each call makes one HTTP GET to the configured address plus "?" and the query, and the
        /// WebClient is disposed afterwards.
        /// </summary>
        private T Get<T>(string query)
        {
            using (WebClient client = new WebClient())
                return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(client.DownloadString(this.Configuration.SearchServiceUrl + "?" + query)));
        }

        private DataTable ToTable(PricingResult result, int start, int count, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            DataTable distributorData = DistributorResultsTable.Create();

            // A result without data or without a part list counts as zero parts. numberOfMatches
            // is the length of the whole list, not of the page.
            PricingResultDataPricingPart[] parts = result.data == null || result.data.PricingPartList == null ? new PricingResultDataPricingPart[0] : result.data.PricingPartList;
            numberOfMatches = parts.Length;
            // For 12 parts, start 5 and count 10 give indexes 5 to 11, which is seven rows. A
            // start at or past the end gives none.
            for (int i = start; i < parts.Length && i - start < count; i++)
            {
                PricingResultDataPricingPart p = parts[i];
                int inventory;
                // A missing or non-numeric public inventory counts as 0. The price column shows
                // the first price entry's resale value prefixed with "$ ", or stays empty when
                // there are no prices.
                DistributorResultsTable.Add(distributorData, this.Configuration.Name, p.arrowPartFull, p.supplierName, p.supplierPartFull, p.description, "",
                    p.inventory != null && int.TryParse(p.inventory.publicInventory, out inventory) ? inventory : 0,
                    p.prices == null || p.prices.Length == 0 ? "" : "$ " + PriceFormat.TrimZeros((decimal)p.prices[0].resale));
            }
            numberOfMatchesReturned = distributorData.Rows.Count;
            return distributorData;
        }
    }
}
