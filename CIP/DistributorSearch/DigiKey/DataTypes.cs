/*
 * Declares the classes that XmlSerializer maps onto the messages of DigiKey's search web service,
 * all in one XML namespace. The two SoapHeader subclasses carry login and partner data. The
 * product classes nest: ProductInfoOfEDAPricing holds a BaseProductInfo beside document lists,
 * status descriptions, attributes and price breaks. The completion argument classes all derive
 * from SearchServiceCompletedEventArgs and only pass their arguments on, so the result of an
 * asynchronous call is read through its Result property.
 */
namespace SYDALIX.CIP.DistributorSearch.DigiKey {
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    // The data types of DigiKey's search service (SearchService in SearchService.cs), with the members that
    // DigiKeySearch, DigiKeyResultsHelper and the service use.  XML namespace http://services.digikey.com/SearchWS.

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    [XmlRoot("Security", Namespace="http://services.digikey.com/SearchWS", IsNullable=false)]
    public class SecuritySoapHeader : SoapHeader {
        /// <summary>
        /// Public fields become child elements of the Security element, in declaration order; the
        /// XmlRoot above fixes that element's name and namespace.
        /// </summary>
        public string Username;
        public string Password;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    [XmlRoot("PartnerInformation", Namespace="http://services.digikey.com/SearchWS", IsNullable=false)]
    public class PartnerInformationSoapHeader : SoapHeader {
        /// <summary>
        /// Written as the PartnerID element inside the PartnerInformation header.
        /// </summary>
        public string PartnerID;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class BaseProductInfo {
        /// <summary>
        /// Fields left out of a response stay null for strings and 0 for ints, so an absent
        /// QuantityOnHand reads the same as none on hand.
        /// </summary>
        public string Category;
        public string DigiKeyPartNumber;
        public string ManufacturerName;
        public string ManufacturerPartNumber;
        public string ProductDescription;
        public string ProductName;
        public int QuantityOnHand;
        public int VendorID;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class BaseProductInfoCollection {
        /// <summary>
        /// Arrays such as ProductList stay null when the response lacks the element, so a loop over
        /// them without a null check throws.
        /// </summary>
        public int TotalCount;
        public BaseProductInfo[] ProductList;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class Document {
        /// <summary>
        /// A document, whether a data sheet or a photo, is known by its URL alone.
        /// </summary>
        public string Url;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class LeadContent {
        /// <summary>
        /// Each status value comes paired with a free-text Description, here and in the two classes
        /// below.
        /// </summary>
        public LeadStatus LeadStatus;
        public string Description;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class RohsInfo {
        public RohsStatus RohsStatus;
        public string Description;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class SalesInfo {
        public SalesStatus SalesStatus;
        public string Description;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class PriceBreak {
        public int BreakQuantity;
        /// <summary>
        /// decimal keeps the price in base ten, without binary rounding.
        /// </summary>
        public decimal UnitPrice;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class EDAPricing {
        /// <summary>
        /// Price breaks keep the order of the response; nothing here sorts them.
        /// </summary>
        public PriceBreak[] PriceBreakList;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class Attribute {
        public string Name;
        /// <summary>
        /// One attribute can carry several values, hence the array.
        /// </summary>
        public string[] Values;
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class ProductInfoOfEDAPricing {
        /// <summary>
        /// The full product answer: the base data plus the lists and status blocks around it.
        /// </summary>
        public BaseProductInfo BaseProductInfo;
        public Document[] DataSheetList;
        public Document[] PhotoList;
        public LeadContent LeadContent;
        public RohsInfo RohsInfo;
        public SalesInfo SalesInfo;
        public Attribute[] AttributeList;
        public EDAPricing Pricing;
    }

    /// <summary>
    /// Inherits every member without adding any; its XmlType takes the class name, so it maps to an
    /// XML type of its own.
    /// </summary>
    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class EDAProductInfo : ProductInfoOfEDAPricing {
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class ProductInfoOfMobilePricing {
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class MobileProductInfo : ProductInfoOfMobilePricing {
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class AlternatePackagingOptions {
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class BaseProductInfoPricingCollection {
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class CategoryCollection {
    }

    [XmlType(Namespace="http://services.digikey.com/SearchWS")]
    public class ParametricValue {
    }

    /// <summary>The result of an asynchronous call of the search service.</summary>
    public class SearchServiceCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// The raw results of the finished call, set once in the constructor.
        /// </summary>
        private readonly object[] results;

        /// <summary>
        /// The error, the cancellation flag and the user state go to AsyncCompletedEventArgs, which
        /// exposes them as Error, Cancelled and UserState.
        /// </summary>
        public SearchServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public object Result {
            get {
                // Throws a TargetInvocationException wrapping Error when the call failed, or
                // InvalidOperationException when it was cancelled, before any result is read.
                this.RaiseExceptionIfNecessary();
                // The first element holds the call's return value as object, so callers cast it to
                // the type they expect.
                return this.results[0];
            }
        }
    }

    /// <summary>
    /// Like every class down to the end, adds nothing to its base; only the type name differs.
    /// </summary>
    public class GetAlternatePackagingByDigikeyPartNumberCompletedEventArgs : SearchServiceCompletedEventArgs {
        public GetAlternatePackagingByDigikeyPartNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetProductInfoByDigikeyPartNumber2CompletedEventArgs : SearchServiceCompletedEventArgs {
        public GetProductInfoByDigikeyPartNumber2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetProductInfoByDigikeyPartNumberCompletedEventArgs : SearchServiceCompletedEventArgs {
        public GetProductInfoByDigikeyPartNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetProductInfoByDigikeyPartNumberSiteLanguage2CompletedEventArgs : SearchServiceCompletedEventArgs {
        public GetProductInfoByDigikeyPartNumberSiteLanguage2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetProductInfoByDigikeyPartNumberSiteLanguageCompletedEventArgs : SearchServiceCompletedEventArgs {
        public GetProductInfoByDigikeyPartNumberSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetQuantityOnHandByDigikeyPartNumberCompletedEventArgs : SearchServiceCompletedEventArgs {
        public GetQuantityOnHandByDigikeyPartNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordParametricSearchCompletedEventArgs : SearchServiceCompletedEventArgs {
        public KeywordParametricSearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordParametricSearchSiteLanguageCompletedEventArgs : SearchServiceCompletedEventArgs {
        public KeywordParametricSearchSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordSearchCompletedEventArgs : SearchServiceCompletedEventArgs {
        public KeywordSearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordSearchIncludePricingCompletedEventArgs : SearchServiceCompletedEventArgs {
        public KeywordSearchIncludePricingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordSearchSiteLanguageCompletedEventArgs : SearchServiceCompletedEventArgs {
        public KeywordSearchSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordSearchSiteLanguageIncludePricingCompletedEventArgs : SearchServiceCompletedEventArgs {
        public KeywordSearchSiteLanguageIncludePricingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchByManufacturerPartNumberCompletedEventArgs : SearchServiceCompletedEventArgs {
        public SearchByManufacturerPartNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchByManufacturerPartNumberSiteLanguageCompletedEventArgs : SearchServiceCompletedEventArgs {
        public SearchByManufacturerPartNumberSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchByVendorCompletedEventArgs : SearchServiceCompletedEventArgs {
        public SearchByVendorCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchByVendorSiteLanguageCompletedEventArgs : SearchServiceCompletedEventArgs {
        public SearchByVendorSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// All four constructor arguments pass unchanged to SearchServiceCompletedEventArgs, as in each
    /// class above.
    /// </summary>
    public class SystemAvailabilityCheckCompletedEventArgs : SearchServiceCompletedEventArgs {
        public SystemAvailabilityCheckCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
