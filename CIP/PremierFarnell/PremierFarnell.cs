/*
 * Describes a SOAP product search service. SearchService turns each of its three methods into an
 * Invoke call and returns the first element of the answer. The other classes are the XML shapes of
 * the request header and the answers. Every method sends the CredentialsValue field as a SOAP
 * header, so it must be filled before a call. Value-type members paired with a ...Specified flag
 * show whether the element was present at all, because an absent int or bool reads as 0 or false.
 */
namespace PremierFarnell {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client of Premier Farnell's (Newark's) product search service (SOAP).  Its address is set by PremierSearch
    /// from NewarkConfiguration.SearchServiceUrl; the customer's ID and key travel in the Credentials header.
    /// </summary>
    [WebServiceBinding(Name="SearchServiceSoap", Namespace=SearchService.Namespace)]
    public class SearchService : Microsoft.Web.Services3.WebServicesClientProtocol {

        /// <summary>
        /// One namespace serves the SOAP actions, the request and response elements and every XML
        /// type below. Each method's action is this namespace, a slash and the method name.
        /// </summary>
        public const string Namespace = "http://pf.com/soa/services/v1";

        /// <summary>
        /// Named by each method's SoapHeader attribute, so a call sends whatever this field holds
        /// at that moment.
        /// </summary>
        public Credentials CredentialsValue;

        [SoapHeader("CredentialsValue")]
        [SoapDocumentMethod(Namespace + "/searchByKeyword", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public SearchResult searchByKeyword(string keyword, int offset, int numberOfResults, bool inStock, bool rohsCompliant, string locale) {
            // Invoke maps the array to the call's parameters by position, so its order must follow
            // the method signature. Element 0 of what it returns is the result.
            return (SearchResult)this.Invoke("searchByKeyword", new object[] { keyword, offset, numberOfResults, inStock, rohsCompliant, locale })[0];
        }

        [SoapHeader("CredentialsValue")]
        [SoapDocumentMethod(Namespace + "/searchByManufacturerPartNumber", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public SearchResult searchByManufacturerPartNumber(string manufacturerPartNumber, string locale) {
            return (SearchResult)this.Invoke("searchByManufacturerPartNumber", new object[] { manufacturerPartNumber, locale })[0];
        }

        [SoapHeader("CredentialsValue")]
        [SoapDocumentMethod(Namespace + "/searchByPremierFarnellPartNumber", RequestNamespace=Namespace, ResponseNamespace=Namespace)]
        public Product searchByPremierFarnellPartNumber(string sku, string locale) {
            // Returns a single Product, not a SearchResult.
            return (Product)this.Invoke("searchByPremierFarnellPartNumber", new object[] { sku, locale })[0];
        }
    }

    [XmlType(Namespace=SearchService.Namespace)]
    [XmlRoot(Namespace=SearchService.Namespace, IsNullable=false)]
    public class Credentials : SoapHeader {
        public string customerId;
        public string customerKey;
    }

    [XmlType(Namespace=SearchService.Namespace)]
    public class SearchResult {
        /// <summary>
        /// The total match count. PremierSearch reports it separately from products.Length, which
        /// is the number of products actually returned.
        /// </summary>
        public int numberOfResults;
        public Product[] products;
    }

    [XmlType(Namespace=SearchService.Namespace)]
    public class Product {
        public Attribute[] attributes;
        public string brandName;
        public string category;
        public bool comingSoon;
        /// <summary>
        /// XmlSerializer sets a ...Specified flag to true when the matching element was read. While
        /// the flag is false, the value field keeps its default; for example, inv reads 0 without
        /// invSpecified.
        /// </summary>
        [XmlIgnore] public bool comingSoonSpecified;
        public string countryOfOrigin;
        public Datasheet[] datasheets;
        public int discountReason;
        [XmlIgnore] public bool discountReasonSpecified;
        public string displayName;
        public DateTime expectedArrivalDate;
        [XmlIgnore] public bool expectedArrivalDateSpecified;
        public string id;
        public Image image;
        public int inv;
        [XmlIgnore] public bool invSpecified;
        /// <summary>
        /// inventoryCode has no flag, and a missing string or array member simply stays null.
        /// </summary>
        public int inventoryCode;
        public bool isAwaitingRelease;
        [XmlIgnore] public bool isAwaitingReleaseSpecified;
        public bool isSpecialOrder;
        [XmlIgnore] public bool isSpecialOrderSpecified;
        public string manufacturerSERef;
        public string nationalClassCode;
        public int packSize;
        [XmlIgnore] public bool packSizeSpecified;
        public PriceBreak[] prices;
        public string productStatus;
        public string publishingModule;
        public bool reeling;
        [XmlIgnore] public bool reelingSpecified;
        public Related related;
        public string releaseStatusCode;
        public string rohsStatusCode;
        public string sku;
        public string stockistWarehouse;
        public string translatedManufacturerPartNumber;
        public int translatedMinimumOrderQuality;
        [XmlIgnore] public bool translatedMinimumOrderQualitySpecified;
        public string translatedPrimaryCatalogPage;
        public string unitOfMeasure;
        public string vatHandlingCode;
        public string vendorId;
        public string vendorName;
    }

    [XmlType(Namespace=SearchService.Namespace)]
    public class Attribute {
        public string attributeLabel;
        public string attributeValue;
        public string attributeUnit;
    }

    [XmlType(Namespace=SearchService.Namespace)]
    public class Datasheet {
        public string url;
    }

    [XmlType(Namespace=SearchService.Namespace)]
    public class Image {
        public string baseName;
        public string vrntPath;
    }

    [XmlType(Namespace=SearchService.Namespace)]
    public class PriceBreak {
        /// <summary>
        /// Each member of a price break has its own flag, so a missing cost looks like 0 unless
        /// costSpecified is checked.
        /// </summary>
        public decimal cost;
        [XmlIgnore] public bool costSpecified;
        public int from;
        [XmlIgnore] public bool fromSpecified;
        public int to;
        [XmlIgnore] public bool toSpecified;
    }

    [XmlType(Namespace=SearchService.Namespace)]
    public class Related {
        public bool containAccessories;
        [XmlIgnore] public bool containAccessoriesSpecified;
        public bool containAlternatives;
        [XmlIgnore] public bool containAlternativesSpecified;
        public bool containcontainRoHSAccessories;
        [XmlIgnore] public bool containcontainRoHSAccessoriesSpecified;
        public bool containcontainRoHSAlternatives;
        [XmlIgnore] public bool containcontainRoHSAlternativesSpecified;
    }
}
