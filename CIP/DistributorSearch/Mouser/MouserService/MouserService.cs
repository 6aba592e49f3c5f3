/*
 * Calls a distributor's SOAP search service through SoapHttpClientProtocol and defines the types
 * its XML is read into. The constructor takes the service address from appSettings. Each search
 * method sends the header held in SYDALIXHeaderValue, invokes the operation by name with its
 * arguments in the declared order and casts the first returned element. Keyword and manufacturer
 * part number searches return a Result; the distributor part number search returns a single Part.
 */
namespace SYDALIX.CIP.DistributorSearch.Mouser.MouserService {
    using System;
    using System.Configuration;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client of Mouser's search service (SOAP).  The service address is the appSettings value "MouserServiceUrl".
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="SYDALIXSearchAPISoap", Namespace=SYDALIXSearchAPI.Namespace)]
    public partial class SYDALIXSearchAPI : SoapHttpClientProtocol {

        /// <summary>
        /// Used in every attribute here: each operation's SOAP action is this value, a slash and
        /// the operation name, and every type is bound to this namespace.
        /// </summary>
        public const string Namespace = "http://api.mouser.com/service";

        /// <summary>
        /// Each method marked with SoapHeaderAttribute naming this field sends its content as a
        /// SOAP header, so it is set on the proxy before a call.
        /// </summary>
        public SYDALIXHeader SYDALIXHeaderValue;

        public SYDALIXSearchAPI() {
            // The address is read once, when the proxy is built.
            this.Url = ConfigurationManager.AppSettings["MouserServiceUrl"];
        }

        [SoapHeaderAttribute("SYDALIXHeaderValue")]
        [SoapDocumentMethodAttribute(Namespace + "/KeywordSearchWithCountryCurrencyLanguage", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public Result KeywordSearchWithCountryCurrencyLanguage(string keyword, int records, int startingRecord, Options searchOptions, string countryCode, string currencyCode, string languageCode) {
            // The array's order is the order in which the operation's parameters are sent; records
            // comes before startingRecord.
            object[] results = this.Invoke("KeywordSearchWithCountryCurrencyLanguage", new object[] {
                        keyword, records, startingRecord, searchOptions, countryCode, currencyCode, languageCode});
            return ((Result)(results[0]));
        }

        [SoapHeaderAttribute("SYDALIXHeaderValue")]
        [SoapDocumentMethodAttribute(Namespace + "/SearchByManufacturerPartNumberWithCountryCurrencyLanguage", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public Result SearchByManufacturerPartNumberWithCountryCurrencyLanguage(string manufacturerPartNumber, string countryCode, string currencyCode, string languageCode) {
            object[] results = this.Invoke("SearchByManufacturerPartNumberWithCountryCurrencyLanguage", new object[] {
                        manufacturerPartNumber, countryCode, currencyCode, languageCode});
            return ((Result)(results[0]));
        }

        [SoapHeaderAttribute("SYDALIXHeaderValue")]
        [SoapDocumentMethodAttribute(Namespace + "/GetPartByDistributorPartNumberWithCountryCurrencyLanguage", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public Part GetPartByDistributorPartNumberWithCountryCurrencyLanguage(string mouserPartNumber, string countryCode, string currencyCode, string languageCode) {
            object[] results = this.Invoke("GetPartByDistributorPartNumberWithCountryCurrencyLanguage", new object[] {
                        mouserPartNumber, countryCode, currencyCode, languageCode});
            return ((Part)(results[0]));
        }
    }

    [XmlTypeAttribute(Namespace=SYDALIXSearchAPI.Namespace)]
    [XmlRootAttribute(Namespace=SYDALIXSearchAPI.Namespace, IsNullable=false)]
    public partial class SYDALIXHeader : SoapHeader {
        public UserInfo UserInfo;
        public AccountInfo AccountInfo;
    }

    [XmlTypeAttribute(Namespace=SYDALIXSearchAPI.Namespace)]
    public partial class UserInfo {
        public string MouserLoginName;
        public string MouserPassword;
        public DateTime TimeStamp;
        public string Locale;
    }

    [XmlTypeAttribute(Namespace=SYDALIXSearchAPI.Namespace)]
    public partial class AccountInfo {
        public string PartnerID;
    }

    /// <summary>
    /// XmlSerializer writes enum values by member name, so renaming a member changes what is sent.
    /// </summary>
    [XmlTypeAttribute(Namespace=SYDALIXSearchAPI.Namespace)]
    public enum Options {
        None,
        InStock,
        Rohs,
        RohsAndInStock,
    }

    [XmlTypeAttribute(Namespace=SYDALIXSearchAPI.Namespace)]
    public partial class Result {
        /// <summary>
        /// TotalRecords counts all matches at the service, while Parts holds only the records
        /// returned by this call.
        /// </summary>
        public int TotalRecords;
        public Part[] Parts;
    }

    [XmlTypeAttribute(Namespace=SYDALIXSearchAPI.Namespace)]
    public partial class Part {
        public string Category;
        public string DatasheetURL;
        public string Description;
        public string DistributorPN;
        public string ImageURL;
        public string ManufacturerName;
        public string ManufacturerPartNumber;
        /// <summary>
        /// Declared as int, so a reply without this element reads as 0.
        /// </summary>
        public int QuantityOnHand;
        public PriceBreak[] Prices;
        public Attribute[] ExtendedAttributes;
    }

    [XmlTypeAttribute(Namespace=SYDALIXSearchAPI.Namespace)]
    public partial class PriceBreak {
        public int Quantity;
        public decimal Price;
        public string Currency;
    }

    [XmlTypeAttribute(Namespace=SYDALIXSearchAPI.Namespace)]
    public partial class Attribute {
        public string Name;
        public string Value;
        public string DisplayUOM;
    }
}
