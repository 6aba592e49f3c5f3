/*
 * Declares, as empty shells, the types that a distributor's SOAP client names: header and data
 * classes without members, a flags enum of search options, and one completion delegate and event
 * args class per asynchronous operation.
 */
namespace com.digikey.services {
    using System.Web.Services.Protocols;

    // The types that the proxies SearchService (SearchService.cs) and SearchServiceWse (SearchServiceWse.cs) name.  They only pass
    // them on; SYDALIX.CIP.DistributorSearch.DigiKey holds the same service's types with their members.

    public class SecuritySoapHeader : SoapHeader { }
    /// <summary>
    /// Both header classes only derive from SoapHeader and add no members.
    /// </summary>
    public class PartnerInformationSoapHeader : SoapHeader { }
    public class AlternatePackagingOptions { }
    /// <summary>
    /// Product collections with and without pricing are separate empty types, so one cannot be
    /// passed where the other is expected.
    /// </summary>
    public class BaseProductInfoCollection { }
    public class BaseProductInfoPricingCollection { }
    /// <summary>
    /// CategoryCollection and ParametricValue likewise hold no values of their own.
    /// </summary>
    public class CategoryCollection { }
    public class ParametricValue { }
    public class ProductInfoOfEDAPricing { }
    /// <summary>
    /// EDAProductInfo and MobileProductInfo each extend their own pricing base class, so either can
    /// be used where its base is expected.
    /// </summary>
    public class EDAProductInfo : ProductInfoOfEDAPricing { }
    public class ProductInfoOfMobilePricing { }
    public class MobileProductInfo : ProductInfoOfMobilePricing { }

    /// <summary>
    /// Every value is a bit of its own, combinations included: RohsCompliantInStock is 16, not
    /// RohsCompliant | InStock, which would be 5.
    /// </summary>
    [System.Flags()]
    public enum SearchOptions {
        RohsCompliant = 1,
        LeadFree = 2,
        InStock = 4,
        RohsCompliantLeadFree = 8,
        RohsCompliantInStock = 16,
        LeadFreeInStock = 32,
        /// <summary>
        /// All is a separate bit, 64, not the union of the other six, which would be 63.
        /// </summary>
        All = 64,
    }

    /// <summary>
    /// Each delegate pairs with the event args class of the same stem and receives the sender and
    /// those args.
    /// </summary>
    public delegate void GetAlternatePackagingByDigikeyPartNumberCompletedEventHandler(object sender, GetAlternatePackagingByDigikeyPartNumberCompletedEventArgs e);
    /// <summary>
    /// Operations with a 2 suffix have their own delegate and args type, separate from the
    /// unnumbered operation.
    /// </summary>
    public delegate void GetProductInfoByDigikeyPartNumber2CompletedEventHandler(object sender, GetProductInfoByDigikeyPartNumber2CompletedEventArgs e);
    public delegate void GetProductInfoByDigikeyPartNumberCompletedEventHandler(object sender, GetProductInfoByDigikeyPartNumberCompletedEventArgs e);
    /// <summary>
    /// The SiteLanguage variants of each operation likewise get a pair of their own.
    /// </summary>
    public delegate void GetProductInfoByDigikeyPartNumberSiteLanguage2CompletedEventHandler(object sender, GetProductInfoByDigikeyPartNumberSiteLanguage2CompletedEventArgs e);
    public delegate void GetProductInfoByDigikeyPartNumberSiteLanguageCompletedEventHandler(object sender, GetProductInfoByDigikeyPartNumberSiteLanguageCompletedEventArgs e);
    public delegate void GetQuantityOnHandByDigikeyPartNumberCompletedEventHandler(object sender, GetQuantityOnHandByDigikeyPartNumberCompletedEventArgs e);
    public delegate void KeywordParametricSearchCompletedEventHandler(object sender, KeywordParametricSearchCompletedEventArgs e);
    public delegate void KeywordParametricSearchSiteLanguageCompletedEventHandler(object sender, KeywordParametricSearchSiteLanguageCompletedEventArgs e);
    public delegate void KeywordSearchCompletedEventHandler(object sender, KeywordSearchCompletedEventArgs e);
    public delegate void KeywordSearchIncludePricingCompletedEventHandler(object sender, KeywordSearchIncludePricingCompletedEventArgs e);
    public delegate void KeywordSearchSiteLanguageCompletedEventHandler(object sender, KeywordSearchSiteLanguageCompletedEventArgs e);
    public delegate void KeywordSearchSiteLanguageIncludePricingCompletedEventHandler(object sender, KeywordSearchSiteLanguageIncludePricingCompletedEventArgs e);
    public delegate void SearchByManufacturerPartNumberCompletedEventHandler(object sender, SearchByManufacturerPartNumberCompletedEventArgs e);
    public delegate void SearchByManufacturerPartNumberSiteLanguageCompletedEventHandler(object sender, SearchByManufacturerPartNumberSiteLanguageCompletedEventArgs e);
    public delegate void SearchByVendorCompletedEventHandler(object sender, SearchByVendorCompletedEventArgs e);
    public delegate void SearchByVendorSiteLanguageCompletedEventHandler(object sender, SearchByVendorSiteLanguageCompletedEventArgs e);
    public delegate void SystemAvailabilityCheckCompletedEventHandler(object sender, SystemAvailabilityCheckCompletedEventArgs e);

    /// <summary>
    /// Every event args class here only forwards results, exception, cancelled and userState, in
    /// that order, to the base constructor and adds nothing.
    /// </summary>
    public class GetAlternatePackagingByDigikeyPartNumberCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        /// <summary>
        /// The constructor is public, so any code can build these args with its own results array
        /// and state.
        /// </summary>
        public GetAlternatePackagingByDigikeyPartNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetProductInfoByDigikeyPartNumber2CompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public GetProductInfoByDigikeyPartNumber2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetProductInfoByDigikeyPartNumberCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public GetProductInfoByDigikeyPartNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetProductInfoByDigikeyPartNumberSiteLanguage2CompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public GetProductInfoByDigikeyPartNumberSiteLanguage2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetProductInfoByDigikeyPartNumberSiteLanguageCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public GetProductInfoByDigikeyPartNumberSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetQuantityOnHandByDigikeyPartNumberCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public GetQuantityOnHandByDigikeyPartNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordParametricSearchCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public KeywordParametricSearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordParametricSearchSiteLanguageCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public KeywordParametricSearchSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordSearchCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public KeywordSearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordSearchIncludePricingCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public KeywordSearchIncludePricingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordSearchSiteLanguageCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public KeywordSearchSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class KeywordSearchSiteLanguageIncludePricingCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public KeywordSearchSiteLanguageIncludePricingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchByManufacturerPartNumberCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public SearchByManufacturerPartNumberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchByManufacturerPartNumberSiteLanguageCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public SearchByManufacturerPartNumberSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchByVendorCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public SearchByVendorCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SearchByVendorSiteLanguageCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public SearchByVendorSiteLanguageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// The availability check completes with the same four values as the searches.
    /// </summary>
    public class SystemAvailabilityCheckCompletedEventArgs : SYDALIX.CIP.DistributorSearch.DigiKey.SearchServiceCompletedEventArgs {
        public SystemAvailabilityCheckCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
