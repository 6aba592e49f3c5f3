// Distributor stand-ins: the shared catalog (catalog.xml) and its searches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Xml.Serialization;

namespace DistributorStandIns
{
    public class CatalogPrice
    {
        [XmlAttribute] public int Quantity;
        [XmlAttribute] public decimal Value;
    }

    public class CatalogAttribute
    {
        [XmlAttribute] public string Name;
        [XmlAttribute] public string Value;
        [XmlAttribute] public string Unit;
    }

    public class CatalogPart
    {
        [XmlAttribute] public string Manufacturer;
        [XmlAttribute] public string ManufacturerPN;
        [XmlAttribute] public string Description;
        [XmlAttribute] public string Category;
        [XmlAttribute] public int QuantityOnHand;
        [XmlAttribute] public bool RoHS;
        [XmlAttribute] public bool LeadFree;
        [XmlAttribute] public string Datasheet;
        [XmlAttribute] public string Image;
        [XmlAttribute] public string MouserPN;
        [XmlAttribute] public string DigiKeyPN;
        [XmlAttribute] public string FuturePN;
        [XmlAttribute] public string FarnellPN;
        [XmlAttribute] public string ArrowPN;
        [XmlElement("Price")] public List<CatalogPrice> Prices = new List<CatalogPrice>();
        [XmlElement("Attribute")] public List<CatalogAttribute> Attributes = new List<CatalogAttribute>();

        /// <summary>A path of the stand-in site as an absolute URL of the current request's host.</summary>
        public static string Url(string path)
        {
            Uri request = HttpContext.Current.Request.Url;
            return request.Scheme + "://" + request.Authority + path;
        }
    }

    [XmlRoot("Catalog")]
    public class Catalog
    {
        [XmlElement("Part")] public List<CatalogPart> Parts = new List<CatalogPart>();

        public static Catalog Load()
        {
            // The catalog is re-read from catalog.xml on every call, so an edit to the file shows
            // in the next answer; the distributors' own services search their live catalogs
            // instead.
            using (FileStream file = File.OpenRead(HttpContext.Current.Server.MapPath("~/catalog.xml")))
                return (Catalog)new XmlSerializer(typeof(Catalog)).Deserialize(file);
        }

        /// <summary>Parts whose manufacturer, manufacturer PN, description or category hold every word of the keywords.</summary>
        public List<CatalogPart> KeywordSearch(string keywords, bool inStock, bool rohs, bool leadFree)
        {
            string[] words = (keywords ?? "").Split(new char[] { ' ', '+', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return Parts.FindAll(p =>
            {
                string text = (p.Manufacturer + " " + p.ManufacturerPN + " " + p.Description + " " + p.Category).ToLowerInvariant();
                return words.Length > 0 && Array.TrueForAll(words, w => text.Contains(w.ToLowerInvariant()))
                    && (!inStock || p.QuantityOnHand > 0) && (!rohs || p.RoHS) && (!leadFree || p.LeadFree);
            });
        }

        public List<CatalogPart> ManufacturerPartNumberSearch(string manufacturerPN)
        {
            return Parts.FindAll(p => p.ManufacturerPN.Equals((manufacturerPN ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The part a distributor sells under its part number (pn selects that distributor's number), or null.</summary>
        public CatalogPart DistributorPartNumberSearch(string distributorPN, Func<CatalogPart, string> pn)
        {
            return Parts.Find(p => (pn(p) ?? "").Equals((distributorPN ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
