// Distributor stand-ins: Future Electronics' part information service (XML over HTTP GET), answering from the
// shared catalog with the client's own typed DataSets (CIP/FutureElectronics/PartInfo.cs).
using System.Collections.Generic;
using System.Data;
using System.Web;
using FutureElectronics;

namespace DistributorStandIns
{
    /// <summary>
    /// Serves each request from a freshly loaded Catalog. The function value picks keyword search,
    /// manufacturer part number search or, for any other or missing value, a Future part number
    /// lookup, which fills an empty Part table when nothing matches. The flags count only when
    /// exactly "True". Child rows link to their parents through the ID values just read back from
    /// the parent rows.
    /// </summary>
    public class FutureService : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        /// <summary>Adds the parts to the answer's Part table, with their prices and attributes (the picture is the attribute "Image").</summary>
        private static DataSet Fill(DataSet answer, List<CatalogPart> parts)
        {
            foreach (CatalogPart p in parts)
            {
                DataRow part = answer.Tables["Part"].Rows.Add();
                part["FuturePartNumber"] = p.FuturePN;
                part["manufacturerName"] = p.Manufacturer;
                part["ManufacturerPartNumber"] = p.ManufacturerPN;
                part["ShortDescription"] = p.Description;
                part["LongDescription"] = p.Manufacturer + " " + p.ManufacturerPN + ": " + p.Description;
                part["Category"] = p.Category;
                part["AvailableToSell"] = p.QuantityOnHand;
                part["ROHS"] = p.RoHS ? "Y" : "N";
                part["LeadFree"] = p.LeadFree ? "Y" : "N";
                part["DataSheetURL"] = CatalogPart.Url(p.Datasheet);
                DataRow prices = answer.Tables["Prices"].Rows.Add();
                prices["Part_Id"] = part["Part_Id"];
                foreach (CatalogPrice price in p.Prices)
                {
                    DataRow priceBreak = answer.Tables["PriceBreak"].Rows.Add();
                    priceBreak["Prices_Id"] = prices["Prices_Id"];
                    priceBreak["Quantity"] = price.Quantity;
                    priceBreak["Price"] = price.Value;
                }
                DataRow extended = answer.Tables["ExtendedAttributes"].Rows.Add();
                extended["Part_Id"] = part["Part_Id"];
                List<CatalogAttribute> attributes = new List<CatalogAttribute>(p.Attributes);
                attributes.Add(new CatalogAttribute { Name = "Image", Value = CatalogPart.Url(p.Image) });
                foreach (CatalogAttribute a in attributes)
                {
                    DataRow attribute = answer.Tables["Attribute"].Rows.Add();
                    attribute["ExtendedAttributes_Id"] = extended["ExtendedAttributes_Id"];
                    attribute["Name"] = a.Name;
                    attribute["Value"] = a.Value;
                    attribute["DisplayUOM"] = a.Unit;
                    attribute["DisplayValue"] = a.Unit == null ? a.Value : a.Value + " " + a.Unit;
                }
            }
            return answer;
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            Catalog catalog = Catalog.Load();
            string text = request.QueryString["text"];
            DataSet answer;
            switch (request.QueryString["function"])
            {
                case "keyword":
                    answer = Fill(new DSPartInfoByKeyword(), catalog.KeywordSearch(text, request.QueryString["instock"] == "True",
                        request.QueryString["rohs"] == "True", request.QueryString["leadfree"] == "True"));
                    break;
                case "mfrpartnumber":
                    answer = Fill(new DSPartInfoByMfrPartNumber(), catalog.ManufacturerPartNumberSearch(text));
                    break;
                default:
                    CatalogPart part = catalog.DistributorPartNumberSearch(text, p => p.FuturePN);
                    answer = Fill(new DSPartInfoByDistributorPartNumber(), part == null ? new List<CatalogPart>() : new List<CatalogPart> { part });
                    break;
            }
            context.Response.ContentType = "text/xml";
            answer.WriteXml(context.Response.Output);
        }
    }
}
