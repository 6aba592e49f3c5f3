// Distributor stand-ins: Digi-Key's search service (SOAP 1.1, namespace http://services.digikey.com/SearchWS),
// answering from the shared catalog.  The message types are the client's own (the DigiKey web reference).
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;
using SYDALIX.CIP.DistributorSearch.DigiKey;

namespace DistributorStandIns
{
    [WebService(Namespace = Ns)]
    [WebServiceBinding(Name = "SearchServiceSoap", Namespace = Ns)]
    public class DigiKeySearchService : WebService
    {
        private const string Ns = "http://services.digikey.com/SearchWS";

        /// <summary>
        /// Neither header is ever read, so a call with any or no credentials gets an answer, while
        /// Digi-Key's service checks the partner's credentials.
        /// </summary>
        public SecuritySoapHeader Security;
        public PartnerInformationSoapHeader PartnerInformation;

        private static BaseProductInfo ToBase(CatalogPart p)
        {
            BaseProductInfo info = new BaseProductInfo();
            info.Category = p.Category;
            info.DigiKeyPartNumber = p.DigiKeyPN;
            info.ManufacturerName = p.Manufacturer;
            info.ManufacturerPartNumber = p.ManufacturerPN;
            info.ProductDescription = p.Description;
            info.ProductName = p.ManufacturerPN;
            info.QuantityOnHand = p.QuantityOnHand;
            return info;
        }

        private static BaseProductInfoCollection ToCollection(List<CatalogPart> parts, int start, int count)
        {
            BaseProductInfoCollection result = new BaseProductInfoCollection();
            result.TotalCount = parts.Count;
            start = System.Math.Min(start, parts.Count);
            result.ProductList = parts.GetRange(start, System.Math.Min(count, parts.Count - start)).ConvertAll(ToBase).ToArray();
            return result;
        }

        [WebMethod, SoapHeader("PartnerInformation"), SoapHeader("Security")]
        [SoapDocumentMethod(Ns + "/KeywordSearchSiteLanguage", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public BaseProductInfoCollection KeywordSearchSiteLanguage(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language)
        {
            bool all = options == SearchOptions.All;
            bool inStock = all || (options & (SearchOptions.InStock | SearchOptions.RohsCompliantInStock | SearchOptions.LeadFreeInStock)) != 0;
            bool rohs = all || (options & (SearchOptions.RohsCompliant | SearchOptions.RohsCompliantInStock | SearchOptions.RohsCompliantLeadFree)) != 0;
            bool leadFree = all || (options & (SearchOptions.LeadFree | SearchOptions.RohsCompliantLeadFree | SearchOptions.LeadFreeInStock)) != 0;
            return ToCollection(Catalog.Load().KeywordSearch(keywords, inStock, rohs, leadFree), recordStartPosition, recordCount);
        }

        [WebMethod, SoapHeader("PartnerInformation"), SoapHeader("Security")]
        [SoapDocumentMethod(Ns + "/SearchByManufacturerPartNumberSiteLanguage", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public BaseProductInfoCollection SearchByManufacturerPartNumberSiteLanguage(string manufacturerPartNumber, string site, string language)
        {
            return ToCollection(Catalog.Load().ManufacturerPartNumberSearch(manufacturerPartNumber), 0, int.MaxValue);
        }

        [WebMethod, SoapHeader("PartnerInformation"), SoapHeader("Security")]
        [SoapDocumentMethod(Ns + "/GetProductInfoByDigikeyPartNumberSiteLanguage", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public EDAProductInfo GetProductInfoByDigikeyPartNumberSiteLanguage(string digikeyPartNumber, string site, string language)
        {
            CatalogPart p = Catalog.Load().DistributorPartNumberSearch(digikeyPartNumber, c => c.DigiKeyPN);
            if (p == null)
                return null;
            EDAProductInfo info = new EDAProductInfo();
            info.BaseProductInfo = ToBase(p);
            info.DataSheetList = new Document[] { new Document { Url = CatalogPart.Url(p.Datasheet) } };
            info.PhotoList = new Document[] { new Document { Url = CatalogPart.Url(p.Image) } };
            info.LeadContent = new LeadContent { LeadStatus = p.LeadFree ? LeadStatus.Item1 : LeadStatus.Item2, Description = p.LeadFree ? "Lead free" : "Contains lead" };
            info.RohsInfo = new RohsInfo { RohsStatus = p.RoHS ? RohsStatus.Item1 : RohsStatus.Item2, Description = p.RoHS ? "RoHS compliant" : "Not RoHS compliant" };
            // Every part is reported active here, whereas Digi-Key reports each part's actual
            // sales status.
            info.SalesInfo = new SalesInfo { SalesStatus = SalesStatus.Item0, Description = "Active" };
            info.Pricing = new EDAPricing { PriceBreakList = p.Prices.ConvertAll(c => new PriceBreak { BreakQuantity = c.Quantity, UnitPrice = c.Value }).ToArray() };
            info.AttributeList = p.Attributes.ConvertAll(a => new Attribute { Name = a.Name, Values = new string[] { a.Unit == null ? a.Value : a.Value + " " + a.Unit } }).ToArray();
            return info;
        }
    }
}
