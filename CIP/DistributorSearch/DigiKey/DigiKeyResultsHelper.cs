/*
 * Turns a requested field name into a value for one distributor search result, by one of two
 * paths. The first reads a product object passed in as a plain object and the second looks up a
 * prepared set of field values. Both trim and lowercase the name and accept several spellings for
 * each built-in field, such as with or without spaces or a hyphen. The product path falls back to
 * the product's attribute list, first by exact name and then by a name followed by a bracketed
 * qualifier. It then runs string results through configured character replacements and returns
 * DBNull.Value instead of null. The set path returns a new, empty field value when no key matches.
 */
using System;
using System.Text.RegularExpressions;

namespace SYDALIX.CIP.DistributorSearch.DigiKey
{
    /// <summary>
    /// Keeps no fields, so each call depends only on its arguments and the loaded configuration.
    /// </summary>
    public class DigiKeyResultsHelper : IDistributorSearchResultsHelper
    {
        public DigiKeyResultsHelper()
        {
        }
        /// <summary>
        /// Returns an object that is never null: the field's value, or DBNull.Value when the part
        /// is null, the field is empty, or nothing matches. A result set that is not an
        /// EDAProductInfo makes the cast throw. A null result set passes the cast and comes back as
        /// DBNull.Value.
        /// </summary>
        public object GetProductAttributeValue(string name, object resultSet)
        {
            // The configuration supplies the currency prefix for the two price fields.
            DigiKeyConfiguration c = DigiKeyConfiguration.LoadFromConfiguration();
            EDAProductInfo part = (EDAProductInfo)resultSet;
            // Starts as DBNull.Value, so any path that assigns nothing returns that marker.
            // Examples are a null part, or "unitprice" with an empty price break list.
            object value = DBNull.Value;
            if (part != null)
            {
                // The built-in names are matched against the trimmed, lowercased name, so "
                // Manufacturer Name " reaches the manufacturer case. The default branch works from
                // the original name instead.
                switch (name.ToLowerInvariant().Trim())
                {

                    case "category":
                        value = part.BaseProductInfo.Category;
                        break;

                    case "digikeypartnumber":
                    case "digikey part number":
                    case "digi-key part number":
                    case "digikeypn":
                    case "digikey pn":
                    case "digi-key pn":
                        value = part.BaseProductInfo.DigiKeyPartNumber;
                        break;

                    case "manufacturername":
                    case "manufacturer name":
                    case "manufacturer":
                        value = part.BaseProductInfo.ManufacturerName;
                        break;

                    case "manufacturerpartnumber":
                    case "manufacturer part number":
                    case "manufacturerpn":
                    case "manufacturer pn":
                        value = part.BaseProductInfo.ManufacturerPartNumber;
                        break;

                    case "productdescription":
                    case "product description":
                    case "description":
                        value = part.BaseProductInfo.ProductDescription;
                        break;

                    case "productname":
                    case "product name":
                        value = part.BaseProductInfo.ProductName;
                        break;

                    case "quantityonhand":
                    case "quantity on hand":
                        value = part.BaseProductInfo.QuantityOnHand;
                        break;

                    case "vendorid":
                    case "vendor id":
                        value = part.BaseProductInfo.VendorID;
                        break;

                    case "datasheet":
                        // Only the first datasheet's URL is returned. The cast to object lets both
                        // branches of the conditional share one type.
                        value = (part.DataSheetList.Length > 0 ? (object)part.DataSheetList[0].Url : DBNull.Value);
                        break;

                    case "leadstatus":
                    case "lead status":
                        value = part.LeadContent.LeadStatus;
                        break;

                    case "leadcontentdescription":
                    case "lead content description":
                        value = part.LeadContent.Description;
                        break;

                    case "rohsstatus":
                    case "rohs status":
                        value = part.RohsInfo.RohsStatus;
                        break;

                    case "rohsinfodescription":
                    case "rohs info description":
                        value = part.RohsInfo.Description;
                        break;

                    case "salesstatus":
                    case "sales status":
                        value = part.SalesInfo.SalesStatus;
                        break;

                    case "salesinfodescription":
                    case "sales info description":
                        value = part.SalesInfo.Description;
                        break;

                    case "image":
                        // The photo list is checked for both null and empty before its first URL
                        // is taken.
                        value = ((part.PhotoList != null) && part.PhotoList.Length > 0 ? (object)part.PhotoList[0].Url : DBNull.Value);
                        break;

                    case "unitprice":
                        // With an empty break list this case assigns nothing, and the result stays
                        // DBNull.Value.
                        if (part.Pricing.PriceBreakList.Length > 0)
                        {
                            PriceBreak price = null;
                            // Picks the break with the smallest BreakQuantity, whatever the list
                            // order. The first element seeds the choice, and on a tie the earlier
                            // break is kept. For breaks (10 at 0.50), (1 at 0.80) and (100 at
                            // 0.40), the break for quantity 1 wins.
                            foreach (PriceBreak pricebreak in part.Pricing.PriceBreakList)
                            {
                                if (price == null)
                                    price = pricebreak;
                                if (pricebreak.BreakQuantity < price.BreakQuantity)
                                {
                                    price = pricebreak;
                                }
                            }
                            if (price != null)
                            {
                                // The result is the configured currency, one space, then the unit
                                // price after PriceFormat.TrimZeros, so the 0.80 from the example
                                // is the trimmed figure.
                                value = c.Currency + " " + PriceFormat.TrimZeros(price.UnitPrice);
                            }
                        }
                        break;

                    case "pricing":
                        if (part.Pricing.PriceBreakList.Length > 0)
                        {
                            // Builds one string that lists every break in list order. Because
                            // value is typed as object, each += below is string concatenation, and
                            // the result stays a string for the replacement step.
                            value = c.Currency + " ";
                            for (int i = 0; i < part.Pricing.PriceBreakList.Length; i++)
                            {
                                if (i > 0)
                                {
                                    value += ", ";
                                }
                                value += PriceFormat.TrimZeros(part.Pricing.PriceBreakList[i].UnitPrice);
                                // Each range ends one below the next break's quantity, and the
                                // last break is open ended. For quantities 1, 10 and 100 the
                                // ranges read "(1-9)", "(10-99)" and "(100+)". This reads
                                // correctly only when the list is in ascending quantity order.
                                if (i == (part.Pricing.PriceBreakList.Length - 1))
                                {
                                    value += String.Format(" ({0}+)", part.Pricing.PriceBreakList[i].BreakQuantity);
                                }
                                else
                                {
                                    // The index i + 1 is safe here because this branch runs only
                                    // when i is not the last index.
                                    value += String.Format(" ({0}-{1})", part.Pricing.PriceBreakList[i].BreakQuantity, (part.Pricing.PriceBreakList[i + 1].BreakQuantity - 1));
                                }
                            }
                        }
                        break;

                    // Any other name is looked up in the product's own attribute list. This path
                    // uses the trimmed original name, not the lowercased one.
                    default:
                        bool found = false;
                        foreach (Attribute attr in part.AttributeList)
                        {
                            // Compares trimmed names without regard to case, using the current
                            // culture. The first matching attribute wins, and only its first value
                            // is returned.
                            if (name.Trim().Equals(attr.Name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                value = (attr.Values.Length > 0 ? (object)attr.Values[0] : DBNull.Value);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // The second pass matches an attribute named as the requested name
                            // followed by bracketed text. For example, "voltage" matches
                            // "Voltage[Max]" and gives the first value plus " (Max)". Regex.Escape
                            // makes characters in the name match literally. The name is not
                            // trimmed here, so surrounding spaces must appear in the attribute
                            // name too.
                            Regex regex = new Regex("^" + Regex.Escape(name) + @"\[(.*)\]$", RegexOptions.IgnoreCase);
                            foreach (Attribute attr in part.AttributeList)
                            {
                                if (regex.IsMatch(attr.Name))
                                {
                                    Match matches = regex.Match(attr.Name);
                                    // The capture is greedy, so an attribute "A[b][c]" asked for
                                    // as "A" gives the qualifier "b][c". Empty brackets give "
                                    // ()".
                                    string valueName = matches.Groups[1].Value;
                                    value = (attr.Values.Length > 0 ? (object)(attr.Values[0] + " (" + valueName + ")") : DBNull.Value);
                                    found = true;
                                    break;
                                }
                            }
                            // With neither pass matching, the result is DBNull.Value.
                            if (!found)
                                value = DBNull.Value;
                        }
                        break;
                }
            }

            // Only string results go through the replacements, and other types are returned as
            // read. Each replacement works on the output of the one before, so the configured
            // order matters when one replacement's output contains another's key.
            if (value is string)
            {
                DigiKeyConfiguration configuration = DigiKeyConfiguration.LoadFromConfiguration();
                // Each Replacement's Key is replaced everywhere by its Value.
                foreach (Replacement r in configuration.CharacterReplacements)
                    value = ((string)value).Replace(r.Key, r.Value);
            }
            // Properties such as Category may be null. Turning null into DBNull.Value gives
            // callers a single marker for a missing value.
            if (value == null)
                value = DBNull.Value;
            return (value);
        }

        /// <summary>
        /// Reads precomputed values instead of a product. For each built-in field it tries that
        /// field's spellings as keys in a fixed order, and the first key present wins. Unlike the
        /// other overload, it does no price formatting, attribute fallback or character
        /// replacement.
        /// </summary>
        public SYDALIX.CIP.DistributorSearch.DistributorFieldValue GetProductAttributeValue(string name, DistributorFieldValueSet set)
        {
            // A new, empty value is returned when the name or the set is null, or when no key is
            // present. The caller gets an object rather than null.
            DistributorFieldValue val = new DistributorFieldValue();
            if (name != null && set != null)
            {
                // The built-in cases probe fixed lowercase keys, so the keys stored in the set
                // have to take those forms for these cases to find them.
                switch (name.ToLowerInvariant().Trim())
                {
                    case "category":
                        if (set.ContainsKey("category"))
                        {
                            val = set["category"];
                        }
                        break;

                    case "digikeypartnumber":
                    case "digikey part number":
                    case "digi-key part number":
                    case "digikeypn":
                    case "digikey pn":
                    case "digi-key pn":
                        // The compact spelling is tried first. If a set holds both
                        // "digikeypartnumber" and "digikey pn", the compact key's value is
                        // returned whichever spelling was requested.
                        if (set.ContainsKey("digikeypartnumber"))
                        {
                            val = set["digikeypartnumber"];
                        }
                        else if (set.ContainsKey("digikey part number"))
                        {
                            val = set["digikey part number"];
                        }
                        else if (set.ContainsKey("digi-key part number"))
                        {
                            val = set["digi-key part number"];
                        }
                        else if (set.ContainsKey("digikeypn"))
                        {
                            val = set["digikeypn"];
                        }
                        else if (set.ContainsKey("digikey pn"))
                        {
                            val = set["digikey pn"];
                        }
                        else if (set.ContainsKey("digi-key pn"))
                        {
                            val = set["digi-key pn"];
                        }
                        break;

                    case "manufacturername":
                    case "manufacturer name":
                    case "manufacturer":
                        // Any of the three accepted manufacturer spellings resolves to the same
                        // key search, in the same order.
                        if (set.ContainsKey("manufacturername"))
                        {
                            val = set["manufacturername"];
                        }
                        else if (set.ContainsKey("manufacturer name"))
                        {
                            val = set["manufacturer name"];
                        }
                        else if (set.ContainsKey("manufacturer"))
                        {
                            val = set["manufacturer"];
                        }
                        break;

                    case "manufacturerpartnumber":
                    case "manufacturer part number":
                    case "manufacturerpn":
                    case "manufacturer pn":
                        if (set.ContainsKey("manufacturerpartnumber"))
                        {
                            val = set["manufacturerpartnumber"];
                        }
                        else if (set.ContainsKey("manufacturer part number"))
                        {
                            val = set["manufacturer part number"];
                        }
                        else if (set.ContainsKey("manufacturerpn"))
                        {
                            val = set["manufacturerpn"];
                        }
                        else if (set.ContainsKey("manufacturer pn"))
                        {
                            val = set["manufacturer pn"];
                        }
                        break;

                    case "productdescription":
                    case "product description":
                    case "description":
                        if (set.ContainsKey("productdescription"))
                        {
                            val = set["productdescription"];
                        }
                        else if (set.ContainsKey("product description"))
                        {
                            val = set["product description"];
                        }
                        else if (set.ContainsKey("description"))
                        {
                            val = set["description"];
                        }
                        break;

                    case "productname":
                    case "product name":
                        if (set.ContainsKey("productname"))
                        {
                            val = set["productname"];
                        }
                        else if (set.ContainsKey("product name"))
                        {
                            val = set["product name"];
                        }
                        break;

                    case "quantityonhand":
                    case "quantity on hand":
                        if (set.ContainsKey("quantityonhand"))
                        {
                            val = set["quantityonhand"];
                        }
                        else if (set.ContainsKey("quantity on hand"))
                        {
                            val = set["quantity on hand"];
                        }
                        break;

                    case "vendorid":
                    case "vendor id":
                        if (set.ContainsKey("vendorid"))
                        {
                            val = set["vendorid"];
                        }
                        else if (set.ContainsKey("vendor id"))
                        {
                            val = set["vendor id"];
                        }
                        break;

                    case "datasheet":
                        if (set.ContainsKey("datasheet"))
                        {
                            val = set["datasheet"];
                        }
                        break;

                    case "leadstatus":
                    case "lead status":
                        if (set.ContainsKey("leadstatus"))
                        {
                            val = set["leadstatus"];
                        }
                        else if (set.ContainsKey("lead status"))
                        {
                            val = set["lead status"];
                        }
                        break;

                    case "leadcontentdescription":
                    case "lead content description":
                        if (set.ContainsKey("leadcontentdescription"))
                        {
                            val = set["leadcontentdescription"];
                        }
                        else if (set.ContainsKey("lead content description"))
                        {
                            val = set["lead content description"];
                        }
                        break;

                    case "rohsstatus":
                    case "rohs status":
                        if (set.ContainsKey("rohsstatus"))
                        {
                            val = set["rohsstatus"];
                        }
                        else if (set.ContainsKey("rohs status"))
                        {
                            val = set["rohs status"];
                        }
                        break;

                    case "rohsinfodescription":
                    case "rohs info description":
                        if (set.ContainsKey("rohsinfodescription"))
                        {
                            val = set["rohsinfodescription"];
                        }
                        else if (set.ContainsKey("rohs info description"))
                        {
                            val = set["rohs info description"];
                        }
                        break;

                    case "salesstatus":
                    case "sales status":
                        if (set.ContainsKey("salesstatus"))
                        {
                            val = set["salesstatus"];
                        }
                        else if (set.ContainsKey("sales status"))
                        {
                            val = set["sales status"];
                        }
                        break;

                    case "salesinfodescription":
                    case "sales info description":
                        if (set.ContainsKey("salesinfodescription"))
                        {
                            val = set["salesinfodescription"];
                        }
                        else if (set.ContainsKey("sales info description"))
                        {
                            val = set["sales info description"];
                        }
                        break;

                    case "unitprice":
                        // The price fields accept only their single key. Their values are taken as
                        // stored and are not rebuilt from price breaks here.
                        if (set.ContainsKey("unitprice"))
                        {
                            val = set["unitprice"];
                        }
                        break;

                    case "pricing":
                        if (set.ContainsKey("pricing"))
                        {
                            val = set["pricing"];
                        }
                        break;

                    // Unknown names are looked up by the trimmed name in its original case, not
                    // lowercased. There is no bracketed-qualifier fallback here, unlike the
                    // attribute search in the other overload.
                    default:
                        // A missing key leaves the new, empty value in place.
                        if (set.ContainsKey(name.Trim()))
                        {
                            val = set[name.Trim()];
                        }
                        break;
                }
            }
            return val;
        }
    }
}
