// Distributor stand-ins: Premier Farnell's (Newark's) product search service (SOAP), answering from the shared
// catalog.  The message types are the client's own (CIP/PremierFarnell/PremierFarnell.cs).
using System.Collections.Generic;
using System.IO;
using System.Web.Services;
using System.Web.Services.Protocols;
using PremierFarnell;

namespace DistributorStandIns
{
    [WebService(Namespace = SearchService.Namespace)]
    [WebServiceBinding(Name = "SearchServiceSoap", Namespace = SearchService.Namespace)]
    public class PremierFarnellSearchService : WebService
    {
        private const string Ns = SearchService.Namespace;

        /// <summary>
        /// The SOAP header is bound to this field, but no method here reads it, so requests with
        /// any credentials or none are answered; the real service requires a valid key.
        /// </summary>
        public Credentials CredentialsValue;

        private static Product ToProduct(CatalogPart p)
        {
            Product product = new Product();
            product.sku = p.FarnellPN;
            product.id = p.FarnellPN;
            product.brandName = p.Manufacturer;
            product.translatedManufacturerPartNumber = p.ManufacturerPN;
            product.displayName = p.Description;
            product.category = p.Category;
            product.inv = p.QuantityOnHand;
            product.invSpecified = true;
            product.rohsStatusCode = p.RoHS ? "YES" : "NO";
            product.datasheets = new Datasheet[] { new Datasheet { url = CatalogPart.Url(p.Datasheet) } };
            product.image = new Image { vrntPath = "pf/", baseName = "/" + Path.GetFileName(p.Image) };
            product.prices = new PriceBreak[p.Prices.Count];
            for (int i = 0; i < p.Prices.Count; i++)
            {
                product.prices[i] = new PriceBreak { cost = p.Prices[i].Value, costSpecified = true, from = p.Prices[i].Quantity, fromSpecified = true };
                if (i + 1 < p.Prices.Count)
                {
                    product.prices[i].to = p.Prices[i + 1].Quantity - 1;
                    product.prices[i].toSpecified = true;
                }
            }
            product.attributes = p.Attributes.ConvertAll(a => new Attribute { attributeLabel = a.Name, attributeValue = a.Value, attributeUnit = a.Unit }).ToArray();
            return product;
        }

        private static SearchResult ToResult(List<CatalogPart> parts, int offset, int count)
        {
            offset = System.Math.Min(offset, parts.Count);
            return new SearchResult { numberOfResults = parts.Count, products = parts.GetRange(offset, System.Math.Min(count, parts.Count - offset)).ConvertAll(ToProduct).ToArray() };
        }

        [WebMethod, SoapHeader("CredentialsValue")]
        [SoapDocumentMethod(Ns + "/searchByKeyword", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public SearchResult searchByKeyword(string keyword, int offset, int numberOfResults, bool inStock, bool rohsCompliant, string locale)
        {
            return ToResult(Catalog.Load().KeywordSearch(keyword, inStock, rohsCompliant, false), offset, numberOfResults);
        }

        [WebMethod, SoapHeader("CredentialsValue")]
        [SoapDocumentMethod(Ns + "/searchByManufacturerPartNumber", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public SearchResult searchByManufacturerPartNumber(string manufacturerPartNumber, string locale)
        {
            return ToResult(Catalog.Load().ManufacturerPartNumberSearch(manufacturerPartNumber), 0, int.MaxValue);
        }

        [WebMethod, SoapHeader("CredentialsValue")]
        [SoapDocumentMethod(Ns + "/searchByPremierFarnellPartNumber", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public Product searchByPremierFarnellPartNumber(string sku, string locale)
        {
            CatalogPart part = Catalog.Load().DistributorPartNumberSearch(sku, c => c.FarnellPN);
            return part == null ? null : ToProduct(part);
        }
    }
}
