// Distributor stand-ins: Arrow's part services (XML over HTTP GET), answering from the shared catalog with the
// client's own XML classes (PricingResult for searches, partserviceresult for a part's details).
using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using SYDALIX.CIP.DistributorSearch.Arrow.PartDetail;
using SYDALIX.CIP.DistributorSearch.Arrow.PriceServiceResult;

namespace DistributorStandIns
{
    public class ArrowService : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        private static PricingResult ToPricing(List<CatalogPart> parts)
        {
            PricingResult result = new PricingResult { data = new PricingResultData() };
            result.data.PricingPartList = parts.ConvertAll(p => new PricingResultDataPricingPart
            {
                arrowPartFull = p.ArrowPN,
                supplierPartFull = p.ManufacturerPN,
                supplierName = p.Manufacturer,
                description = p.Description,
                inventory = new PricingResultDataPricingPartInventory { publicInventory = p.QuantityOnHand.ToString() },
                prices = p.Prices.ConvertAll(c => new PricingResultDataPricingPartPrice { resale = (float)c.Value, minQuantity = c.Quantity }).ToArray()
            }).ToArray();
            return result;
        }

        private static partserviceresult ToDetail(CatalogPart p)
        {
            partserviceresultPart part = new partserviceresultPart();
            part.partNum = p.ManufacturerPN;
            part.docid = p.ArrowPN;
            part.supp = new partserviceresultPartSupp { Value = p.Manufacturer };
            part.icc = new partserviceresultPartIcc { Value = p.Category };
            part.partdata = p.Description;
            part.partlink = CatalogPart.Url(p.Datasheet);
            // Lead time is set from stock alone, 0 weeks in stock and 12 out, whereas Arrow's
            // service reports each part's own lead time.
            part.leadTime = new partserviceresultPartLeadTime { weeks = p.QuantityOnHand > 0 ? "0" : "12" };
            part.EnvData = new partserviceresultPartEnvData { Compl = p.RoHS ? new[] { new partserviceresultPartEnvDataCompl { cd = "EU RoHS" }, new partserviceresultPartEnvDataCompl { cd = "China RoHS" } } : new partserviceresultPartEnvDataCompl[0] };
            part.InvOrg = new partserviceresultPartInvOrg { status = p.QuantityOnHand > 0 ? "In Stock" : "Out of Stock" };
            if (p.Prices.Count > 0)
                part.InvOrg.webPrice = new partserviceresultPartInvOrgWebPrice { resale = new partserviceresultPartInvOrgWebPriceResale { price = (float)p.Prices[0].Value, priceSpecified = true } };
            List<partserviceresultPartParam> parameters = p.Attributes.ConvertAll(a => new partserviceresultPartParam { name = a.Name, val = a.Value, uom = a.Unit });
            parameters.Add(new partserviceresultPartParam { name = "Quantity On Hand", val = p.QuantityOnHand.ToString() });
            parameters.Add(new partserviceresultPartParam { name = "Image", val = CatalogPart.Url(p.Image) });
            part.paramData = parameters.ToArray();
            return new partserviceresult { Part = part };
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            Catalog catalog = Catalog.Load();
            string text = request.QueryString["text"];
            object answer;
            switch (request.QueryString["function"])
            {
                case "search":
                    answer = ToPricing(catalog.KeywordSearch(text, request.QueryString["instock"] == "True", request.QueryString["rohs"] != "None", false));
                    break;
                case "mfrpartnumber":
                    answer = ToPricing(catalog.ManufacturerPartNumberSearch(text));
                    break;
                default:
                    CatalogPart part = catalog.DistributorPartNumberSearch(text, p => p.ArrowPN);
                    answer = part == null ? new partserviceresult() : ToDetail(part);
                    break;
            }
            context.Response.ContentType = "text/xml";
            new XmlSerializer(answer.GetType()).Serialize(context.Response.Output, answer);
        }
    }
}
