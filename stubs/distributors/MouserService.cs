// Distributor stand-ins: Mouser's search service (SOAP), answering from the shared catalog.  The message
// types are the client's own (CIP/DistributorSearch/Mouser/MouserService/MouserService.cs).
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;
using SYDALIX.CIP.DistributorSearch.Mouser.MouserService;

namespace DistributorStandIns
{
    [WebService(Namespace = SYDALIXSearchAPI.Namespace)]
    [WebServiceBinding(Name = "SYDALIXSearchAPISoap", Namespace = SYDALIXSearchAPI.Namespace)]
    public class MouserSearchService : WebService
    {
        private const string Ns = SYDALIXSearchAPI.Namespace;

        /// <summary>
        /// The SOAP header is bound to this field, but no method here reads it, so requests with
        /// any credentials or none are answered; the real service requires valid credentials.
        /// </summary>
        public SYDALIXHeader SYDALIXHeaderValue;

        private static Part ToPart(CatalogPart p, string currencyCode)
        {
            Part part = new Part();
            part.Category = p.Category;
            part.DatasheetURL = CatalogPart.Url(p.Datasheet);
            part.Description = p.Description;
            part.DistributorPN = p.MouserPN;
            part.ImageURL = CatalogPart.Url(p.Image);
            part.ManufacturerName = p.Manufacturer;
            part.ManufacturerPartNumber = p.ManufacturerPN;
            part.QuantityOnHand = p.QuantityOnHand;
            part.Prices = p.Prices.ConvertAll(c => new PriceBreak { Quantity = c.Quantity, Price = c.Value, Currency = (currencyCode ?? "").StartsWith("EUR") ? "€" : "$" }).ToArray();
            part.ExtendedAttributes = p.Attributes.ConvertAll(a => new Attribute { Name = a.Name, Value = a.Value, DisplayUOM = a.Unit }).ToArray();
            return part;
        }

        private static Result ToResult(List<CatalogPart> parts, int start, int records, string currencyCode)
        {
            Result result = new Result();
            result.TotalRecords = parts.Count;
            start = System.Math.Min(start, parts.Count);
            result.Parts = parts.GetRange(start, System.Math.Min(records, parts.Count - start)).ConvertAll(p => ToPart(p, currencyCode)).ToArray();
            return result;
        }

        [WebMethod, SoapHeader("SYDALIXHeaderValue")]
        [SoapDocumentMethod(Ns + "/KeywordSearchWithCountryCurrencyLanguage", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public Result KeywordSearchWithCountryCurrencyLanguage(string keyword, int records, int startingRecord, Options searchOptions, string countryCode, string currencyCode, string languageCode)
        {
            bool inStock = searchOptions == Options.InStock || searchOptions == Options.RohsAndInStock;
            bool rohs = searchOptions == Options.Rohs || searchOptions == Options.RohsAndInStock;
            return ToResult(Catalog.Load().KeywordSearch(keyword, inStock, rohs, false), startingRecord, records, currencyCode);
        }

        [WebMethod, SoapHeader("SYDALIXHeaderValue")]
        [SoapDocumentMethod(Ns + "/SearchByManufacturerPartNumberWithCountryCurrencyLanguage", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public Result SearchByManufacturerPartNumberWithCountryCurrencyLanguage(string manufacturerPartNumber, string countryCode, string currencyCode, string languageCode)
        {
            return ToResult(Catalog.Load().ManufacturerPartNumberSearch(manufacturerPartNumber), 0, int.MaxValue, currencyCode);
        }

        [WebMethod, SoapHeader("SYDALIXHeaderValue")]
        [SoapDocumentMethod(Ns + "/GetPartByDistributorPartNumberWithCountryCurrencyLanguage", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public Part GetPartByDistributorPartNumberWithCountryCurrencyLanguage(string mouserPartNumber, string countryCode, string currencyCode, string languageCode)
        {
            CatalogPart part = Catalog.Load().DistributorPartNumberSearch(mouserPartNumber, p => p.MouserPN);
            return part == null ? null : ToPart(part, currencyCode);
        }
    }
}
