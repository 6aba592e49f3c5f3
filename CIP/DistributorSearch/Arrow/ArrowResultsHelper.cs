/*
 * Gives the value of a named attribute of an Arrow part, either from a value set already built or
 * straight from the deserialized part details. For the details, each standard value answers to two
 * names, compared after trimming and lower-casing. Any other name is looked up among the
 * parametric entries. String results then pass through the configured character replacements, and
 * a missing value becomes DBNull.
 */
using System;
using SYDALIX.CIP.DistributorSearch.Arrow.PartDetail;

namespace SYDALIX.CIP.DistributorSearch.Arrow
{
    /// <summary>
    /// Reads Arrow's part details (partserviceresultPart): the standard fields by name, the parametric data
    /// (paramData) by the parameter's name.
    /// </summary>
    public class ArrowResultsHelper : IDistributorSearchResultsHelper
    {
        public DistributorFieldValue GetProductAttributeValue(string name, DistributorFieldValueSet set)
        {
            // A null name or set, or an absent trimmed key, returns a new empty
            // DistributorFieldValue instead of null.
            return name != null && set != null && set.ContainsKey(name.Trim()) ? set[name.Trim()] : new DistributorFieldValue();
        }

        public object GetProductAttributeValue(string name, object resultSet)
        {
            // A result set of another type throws InvalidCastException, while null passes the cast
            // and ends as DBNull. Once a part is present, name must not be null.
            partserviceresultPart part = (partserviceresultPart)resultSet;
            object value = null;
            if (part != null)
            {
                switch (name.ToLowerInvariant().Trim())
                {
                    case "partnum":
                    case "manufacturer pn":
                        value = part.partNum;
                        break;
                    case "docid":
                    case "arrow pn":
                        value = part.docid;
                        break;
                    case "supp":
                    case "manufacturer":
                        value = part.supp == null ? null : part.supp.Value;
                        break;
                    case "icc":
                    case "category":
                        value = part.icc == null ? null : part.icc.Value;
                        break;
                    case "partdata":
                    case "description":
                        value = part.partdata;
                        break;
                    case "partlink":
                    case "datasheet":
                        value = part.partlink;
                        break;
                    case "leadtime":
                    case "lead time":
                        // Six weeks comes out as "6 weeks".
                        value = part.leadTime == null ? null : part.leadTime.weeks + " weeks";
                        break;
                    case "price":
                        // The price is filled only when every level down to the resale price
                        // exists and priceSpecified is set; otherwise the result is DBNull.
                        if (part.InvOrg != null && part.InvOrg.webPrice != null && part.InvOrg.webPrice.resale != null && part.InvOrg.webPrice.resale.priceSpecified)
                            value = "$ " + PriceFormat.TrimZeros((decimal)part.InvOrg.webPrice.resale.price);
                        break;
                    case "rohs":
                        if (part.EnvData != null && part.EnvData.Compl != null)
                        {
                            // Compliance codes are joined with ", ", so codes A and B give "A, B".
                            // An empty list gives an empty string, not DBNull.
                            string compliance = "";
                            foreach (partserviceresultPartEnvDataCompl compl in part.EnvData.Compl)
                                compliance += (compliance.Length > 0 ? ", " : "") + compl.cd;
                            value = compliance;
                        }
                        break;
                    default:
                        // The first parameter whose name matches without regard to case wins, and
                        // the inner break leaves the loop. Value "10" with unit "kOhm" gives "10
                        // kOhm"; an empty unit leaves the value alone.
                        if (part.paramData != null)
                            foreach (partserviceresultPartParam param in part.paramData)
                                if (name.Trim().Equals(param.name, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    value = string.IsNullOrEmpty(param.uom) ? param.val : param.val + " " + param.uom;
                                    break;
                                }
                        break;
                }
            }
            // Replacements apply in list order, so each one sees the output of those before it.
            // Values that are not strings pass unchanged.
            if (value is string)
                foreach (Replacement replacement in ArrowConfiguration.LoadFromConfiguration().CharacterReplacements)
                    value = ((string)value).Replace(replacement.Key, replacement.Value);
            return value ?? DBNull.Value;
        }
    }
}
