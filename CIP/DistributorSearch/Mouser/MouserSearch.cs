using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SYDALIX.CIP.DistributorSearch.Mouser
{
    /// <summary>
    /// Interface into the Mouser Search API
    /// </summary>
    /// <remarks>
    /// See the following:
    /// - https://www.mouser.com/Default.aspx
    /// - https://www.mouser.com/webservices/
    /// </remarks>
    public class MouserSearch : IDistributorSearch
    {
        #region class member declarations

        /// <summary>
        /// Helper with common methods for handling search results from this distributor
        /// </summary>
        protected MouserResultsHelper resultsHelper;
        protected List<SearchFunctions> searchFunctions;

        #endregion

        #region IDistributorSearch members
        public MouserConfiguration TypedConfiguration
        {
            get
            {
                return MouserConfiguration.LoadFromConfiguration();
            }
        }

        public bool SupportsInStock
        {
            get { return true; }
        }

        public bool SupportsRoHSCompliant
        {
            get { return true; }
        }

        public RoHSType RoHSTypeSupported
        {
            get { return RoHSType.GenericRoHS; }
        }

        public bool SupportsLeadFree
        {
            get { return false; }
        }

        public bool SupportsProductImage
        {
            get { return true; }
        }

        public IDistributorConfiguration Configuration
        {
            get
            {
                return this.TypedConfiguration;
            }
        }

        public IDistributorSearchResultsHelper ResultsHelper
        {
            get { return this.resultsHelper; }
        }

        public List<SearchFunctions> SupportedSearchFunctions
        {
            get{ return this.searchFunctions; }
        }
      
        public MouserSearch()
        {
            this.searchFunctions = new List<SearchFunctions>();
            this.searchFunctions.Add(SearchFunctions.Keyword);
            this.searchFunctions.Add(SearchFunctions.ManufacturerPartNumber);
            this.searchFunctions.Add(SearchFunctions.DistributorPartNumberSearch);

            this.resultsHelper = new MouserResultsHelper();
        }

        /// <summary>
        /// Perform a keword product search
        /// </summary>
        /// <param name="searchText">search string</param>
        /// <param name="startPostion">Starting record count</param>
        /// <param name="numRecords">maximum number of records to return</param>
        /// <param name="inStock">show only in stock - ignored if not supported</param>
        /// <param name="rohsCompliant">show only RoHS compliant - ignored if not supported</param>
        /// <param name="rohsType">the type of ROHS to search (ROHSType.GenericRoHS, ROHSType.RoHS6)</param>
        /// <param name="numberOfMatches">return value of the total number of items matched</param>
        /// <param name="numberOfMatchesReturned">return value of the total number of items returned</param>
        /// <remarks>
        /// <para>This is a keyword search that will search and attempt to return parts that match or is similar to the data specified by the keywords.
        /// The Keyword search does not consider letter case and acts in an inclusive fashion with or without either delimiter (+ or ,).</para>
        /// <para>This method will search using the given distributors user ID, password, part number, and partner ID assigned to the user.</para>
        /// </remarks>
        public DataTable KeywordSearch(string searchText, int startPostion, int numRecords, bool inStock, bool rohsCompliant, RoHSType rohsType, bool leadFree, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            string currency = "$";
            decimal priceValue = 0.0M;
            numberOfMatches = 0;
            numberOfMatchesReturned = 0;

            // create table to hold data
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

            MouserService.Options searchOption = MouserService.Options.None;
            if (inStock && rohsCompliant)
            {
                searchOption = MouserService.Options.RohsAndInStock;
            }
            else
            {
                if (inStock)
                {
                    searchOption = MouserService.Options.InStock;
                }
                else
                {
                    if (rohsCompliant)
                    {
                        searchOption = MouserService.Options.Rohs;
                    }
                    else
                    {
                        searchOption = MouserService.Options.None;
                    }
                }
            }

            // Now connect to Mouser and do the search
            MouserService.SYDALIXSearchAPI distributorApiService = this.CreateProxy();
            MouserService.Result result
                = distributorApiService.KeywordSearchWithCountryCurrencyLanguage(searchText,
                                                                                 numRecords,
                                                                                 startPostion,
                                                                                 searchOption,
                                                                                 this.TypedConfiguration.Country,
                                                                                 this.TypedConfiguration.Currency,
                                                                                 this.TypedConfiguration.Language);
            // process the part list if there is one
            if (result != null)
            {
                numberOfMatches = result.TotalRecords;
                numberOfMatchesReturned = result.Parts.Length;
                foreach (MouserService.Part p in result.Parts)
                {
                    DataRow row = distributorData.NewRow();
                    row["Distributor"] = this.Configuration.Name;
                    row["Distributor PN"] = p.DistributorPN;
                    row["Manufacturer"] = p.ManufacturerName;
                    row["Manufacturer PN"] = p.ManufacturerPartNumber;
                    row["Description"] = p.Description;
                    row["Category"] = p.Category;
                    row["Quantity On Hand"] = p.QuantityOnHand;

                    string price = this.resultsHelper.GetProductAttributeValue("unitprice", p).ToString();
                    row["Price"] = price;
                    // split the price string into the currency symbol and the numeric portion
                    Match m = Regex.Match(price, @"^(.*?)(\d*\.?\d*)$");
                    if (m.Groups.Count == 3)
                    {
                        currency = m.Groups[1].Value;
                        decimal.TryParse(m.Groups[2].Value, out priceValue);
                    }

                    row["PriceCurrency"] = currency;
                    row["PriceValue"] = priceValue;

                    distributorData.Rows.Add(row);
                }
            }
            return distributorData;
        }

        /// <summary>
        /// Perform a Manufacturer part number search
        /// </summary>
        /// <param name="manufacturerPartNumber">the manufacturer part number</param>
        /// <param name="numberOfMatches">return value of the total number of items matched</param>
        /// <param name="numberOfMatchesReturned">return value of the total number of items returned</param>
        /// <remarks>
        /// <para>Because manufacturers can use many different formats, you must properly format the manufacturer part number 
        /// to a valid Mouser part number in the method call. Define multiple manufacturer part formats in an array and then 
        /// pass the array as the method call. eg. {LT1634CS8-2.5, LT1634CS8#PBF, LT1634CS8-2.5#PBF-ND}
        /// </para>
        /// </remarks>
        public DataTable ManufacturerPartNumberSearch(string manufacturerPartNumber, out int numberOfMatches, out int numberOfMatchesReturned)
        {
            string currency = "$";
            decimal priceValue = 0.0M;
            numberOfMatches = 0;
            numberOfMatchesReturned = 0;

            // create table to hold data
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

            // Setup connection to Mouser and do search
            MouserService.SYDALIXSearchAPI distributorApiService = this.CreateProxy();
            MouserService.Result result
                = distributorApiService.SearchByManufacturerPartNumberWithCountryCurrencyLanguage(manufacturerPartNumber,
                                                                                                  this.TypedConfiguration.Country,
                                                                                                  this.TypedConfiguration.Currency,
                                                                                                  this.TypedConfiguration.Language);
            // process any results
            if (result != null)
            {
                numberOfMatches = result.TotalRecords;
                numberOfMatchesReturned = result.Parts.Length;
                foreach (MouserService.Part p in result.Parts)
                {
                    DataRow row = distributorData.NewRow();
                    row["Distributor"] = this.Configuration.Name;
                    row["Distributor PN"] = p.DistributorPN;
                    row["Manufacturer"] = p.ManufacturerName;
                    row["Manufacturer PN"] = p.ManufacturerPartNumber;
                    row["Description"] = p.Description;
                    row["Category"] = p.Category;
                    row["Quantity On Hand"] = p.QuantityOnHand;

                    string price = this.resultsHelper.GetProductAttributeValue("unitprice", p).ToString();
                    row["Price"] = price;
                    // split the price string into the currency symbol and the numeric portion
                    Match m = Regex.Match(price, @"^(.*?)(\d*\.?\d*)$");
                    if (m.Groups.Count == 3)
                    {
                        currency = m.Groups[1].Value;
                        decimal.TryParse(m.Groups[2].Value, out priceValue);
                    }

                    row["PriceCurrency"] = currency;
                    row["PriceValue"] = priceValue;

                    distributorData.Rows.Add(row);
                }
            }
            return distributorData;
        }

        /// <summary>
        /// Search for the distributor part number and return the parametrics
        /// </summary>
        /// <param name="distributorPartNumber">the distributor part number</param>
        /// <return>Collection of product attributes indexed by attribute name</return>
        public DistributorFieldValueSet DistributorPartNumberSearch(string distributorPartNumber)
        {
            DistributorFieldValueSet details = new DistributorFieldValueSet();
            MouserService.SYDALIXSearchAPI distributorApiService = this.CreateProxy();

            MouserService.Part product
                = distributorApiService.GetPartByDistributorPartNumberWithCountryCurrencyLanguage(distributorPartNumber,
                                                                                                  this.TypedConfiguration.Country,
                                                                                                  this.TypedConfiguration.Currency,
                                                                                                  this.TypedConfiguration.Language);
            if (product != null)
            {
                // add the standard fields
                details.Add("Category", new DistributorFieldValue("Category", this.resultsHelper.GetProductAttributeValue("Category", product), DistributorFieldType.Standard));
                details.Add("DatasheetURL", new DistributorFieldValue("DatasheetURL", this.resultsHelper.GetProductAttributeValue("DatasheetURL", product), DistributorFieldType.Standard));
                details.Add("Description", new DistributorFieldValue("Description", this.resultsHelper.GetProductAttributeValue("Description", product), DistributorFieldType.Standard));
                details.Add("Distributor PN", new DistributorFieldValue("Distributor PN", this.resultsHelper.GetProductAttributeValue("Distributor PN", product), DistributorFieldType.Standard));
                details.Add("ImageURL", new DistributorFieldValue("ImageURL", this.resultsHelper.GetProductAttributeValue("ImageURL", product), DistributorFieldType.Standard));
                details.Add("ManufacturerName", new DistributorFieldValue("ManufacturerName", this.resultsHelper.GetProductAttributeValue("ManufacturerName", product), DistributorFieldType.Standard));
                details.Add("ManufacturerPartNumber", new DistributorFieldValue("ManufacturerPartNumber", this.resultsHelper.GetProductAttributeValue("ManufacturerPartNumber", product), DistributorFieldType.Standard));
                details.Add("Prices", new DistributorFieldValue("Prices", this.resultsHelper.GetProductAttributeValue("Prices", product), DistributorFieldType.Standard));
                details.Add("QuantityOnHand", new DistributorFieldValue("QuantityOnHand", this.resultsHelper.GetProductAttributeValue("QuantityOnHand", product), DistributorFieldType.Standard));

                // add the parametrics
                if (product.ExtendedAttributes != null)
                {
                    foreach (MouserService.Attribute attr in product.ExtendedAttributes)
                    {
                        string attrName = attr.Name.Trim();
                        details.Add(attrName, new DistributorFieldValue(attrName, this.resultsHelper.GetProductAttributeValue(attrName, product), DistributorFieldType.Attribute));
                    }
                }
            }

            return details;
        }

        /// <summary>
        /// Search for the distributor part number and return the parametrics
        /// </summary>
        /// <param name="distributorPartNumbers">List of the distributor part numbers</param>
        /// <returns>Collection of product attributes indexed by the distributor part number</returns>
        public SerializableDictionary<string, DistributorFieldValueSet> DistributorPartNumberSearch(List<string> distributorPartNumbers)
        {
            int retryCount = 0;
            int validCount = 0;
            SerializableDictionary<string, DistributorFieldValueSet> details = new SerializableDictionary<string, DistributorFieldValueSet>();

            foreach (string distributorPartNumber in distributorPartNumbers)
            {

                //check to see if user has hit the cancel buttons on the data portals status page
                string cancel = Global.dbAdapter.GetProperty("DistributorSyncCancel", "false");

                if (cancel == "true")
                {
                    Global.dbAdapter.SetProperty("DistributorSyncProgress", "User Canceled");
                    return details;
                }

                if (validCount % 5 == 0)
                {
                    //if it is actually doing the sync, update the status page periodically
                    Global.dbAdapter.SetProperty("DistributorSyncProgress", string.Format("Searching {0} for part ({1} of {2})", this.Configuration.Name, validCount, distributorPartNumbers.Count));

                }

                validCount++;

                retryCount = 0;
                DistributorFieldValueSet current = new DistributorFieldValueSet();
                while (retryCount < 2)
                {
                    try
                    {
                        current = DistributorPartNumberSearch(distributorPartNumber);
                        break;
                    }
                    catch (Exception)
                    {
                        retryCount++;
                        if (retryCount >= 2)
                        {
                           break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
                if (retryCount < 2)
                {
                    details.Add(distributorPartNumber, current);
                }
                // slow down the requests to the distributor
                System.Threading.Thread.Sleep(10);
            }
            return details;
        }

        private MouserService.SYDALIXSearchAPI CreateProxy()
        {
            // create a distributor service proxy and add our authentication header
            MouserService.SYDALIXSearchAPI distributorApiService = new MouserService.SYDALIXSearchAPI();
            MouserService.SYDALIXHeader header = new MouserService.SYDALIXHeader();
            header.UserInfo = new MouserService.UserInfo();
            header.UserInfo.MouserLoginName = "";
            header.UserInfo.MouserPassword = "";
            header.UserInfo.TimeStamp = DateTime.Now;
            header.UserInfo.Locale = "usd";
            header.AccountInfo = new MouserService.AccountInfo();
            header.AccountInfo.PartnerID = "YOUR-MOUSER-PARTNER-ID";
            distributorApiService.SYDALIXHeaderValue = header;
            return distributorApiService;
        }

        #endregion
    }
}
