/*
 * Looks up one product attribute by a loose, case-insensitive name, either in a set of values
 * already collected for a part or directly on a Mouser service part. Each overload lowercases and
 * trims the requested name, then maps several spellings of a field, with or without spaces and
 * with Mouser or distributor aliases, onto one case. Any other name falls through to a search
 * among the part's extended attributes. When nothing is found, the set overload returns an empty
 * value object and the part overloads return DBNull. For prices, the part overload builds display
 * text, either a single unit price or a list of quantity ranges.
 */
using System;
using System.Linq;

namespace SYDALIX.CIP.DistributorSearch.Mouser
{
    /// <summary>
    /// This is a helper class for handling the search results from the Mouser distributor for consistency and ease of use
    /// </summary>
    public class MouserResultsHelper : IDistributorSearchResultsHelper
    {
        #region IDistributorSearchResultsHelper object
        /// <summary>
        /// The class has no fields, so one instance can serve any number of lookups.
        /// </summary>
        public MouserResultsHelper() { }

        /// <summary>
        /// Return the mouser specific value based on the normalized name this class uses
        /// </summary>
        /// <param name="name">the string/index of the object to retrieve</param>
        /// <param name="set">a set of data from mouser</param>
        /// <return>DistributorFieldValue value</return>
        public DistributorFieldValue GetProductAttributeValue(string name, DistributorFieldValueSet set)
        {
            // This empty value object is returned when name or set is null or no key matches, so
            // callers never receive null from this overload.
            DistributorFieldValue returnValue = new DistributorFieldValue();

            if (name != null && set != null)
            {
                // Only the requested name is normalised here; the set is probed with the fixed
                // lowercase spellings written in each case, not with the caller's casing.
                switch (name.ToLowerInvariant().Trim())
                {
                    case "category":
                        if (set.ContainsKey("category"))
                        {
                            returnValue = set["category"];
                        }
                        break;
                    // When both spellings are present, the one without spaces is read first and
                    // wins.
                    case "datasheeturl":
                    case "datasheet url":
                        if (set.ContainsKey("datasheeturl"))
                        {
                            returnValue = set["datasheeturl"];
                        }
                        else if (set.ContainsKey("datasheet url"))
                        {
                            returnValue = set["datasheet url"];
                        }
                        break;
                    case "description":
                        if (set.ContainsKey("description"))
                        {
                            returnValue = set["description"];
                        }
                        break;
                    case "distributorpn":
                    case "distributor pn":
                    case "mouserpn":
                    case "mouser pn":
                    case "mouserpartnumber":
                    case "mouser part number":
                        // The six aliases are tried in the order written, and the first key
                        // present in the set decides the result.
                        if (set.ContainsKey("distributorpn"))
                        {
                            returnValue = set["distributorpn"];
                        }
                        else if (set.ContainsKey("distributor pn"))
                        {
                            returnValue = set["distributor pn"];
                        }
                        else if (set.ContainsKey("mouserpn"))
                        {
                            returnValue = set["mouserpn"];
                        }
                        else if (set.ContainsKey("mouser pn"))
                        {
                            returnValue = set["mouser pn"];
                        }
                        else if (set.ContainsKey("mouserpartnumber"))
                        {
                            returnValue = set["mouserpartnumber"];
                        }
                        else if (set.ContainsKey("mouser part number"))
                        {
                            returnValue = set["mouser part number"];
                        }
                        break;
                    case "imageurl":
                    case "image url":
                        if (set.ContainsKey("imageurl"))
                        {
                            returnValue = set["imageurl"];
                        }
                        else if (set.ContainsKey("image url"))
                        {
                            returnValue = set["image url"];
                        }
                        break;
                    case "manufacturername":
                    case "manufacturer name":
                    case "manufacturer":
                        if (set.ContainsKey("manufacturername"))
                        {
                            returnValue = set["manufacturername"];
                        }
                        else if (set.ContainsKey("manufacturer name"))
                        {
                            returnValue = set["manufacturer name"];
                        }
                        else if (set.ContainsKey("manufacturer"))
                        {
                            returnValue = set["manufacturer"];
                        }
                        break;
                    case "manufacturerpartnumber":
                    case "manufacturer part number":
                    case "manufacturerpn":
                    case "manufacturer pn":
                        if (set.ContainsKey("manufacturerpartnumber"))
                        {
                            returnValue = set["manufacturerpartnumber"];
                        }
                        else if (set.ContainsKey("manufacturer part number"))
                        {
                            returnValue = set["manufacturer part number"];
                        }
                        else if (set.ContainsKey("manufacturerpn"))
                        {
                            returnValue = set["manufacturerpn"];
                        }
                        else if (set.ContainsKey("manufacturer pn"))
                        {
                            returnValue = set["manufacturer pn"];
                        }
                        break;
                    case "quantityonhand":
                    case "quantity on hand":
                        if (set.ContainsKey("quantityonhand"))
                        {
                            returnValue = set["quantityonhand"];
                        }
                        else if (set.ContainsKey("quantity on hand"))
                        {
                            returnValue = set["quantity on hand"];
                        }
                        break;
                    case "unitprice":
                    case "unit price":
                        if (set.ContainsKey("unitprice"))
                        {
                            returnValue = set["unitprice"];
                        }
                        else if (set.ContainsKey("unit price"))
                        {
                            returnValue = set["unit price"];
                        }
                        break;
                    case "prices":
                        if (set.ContainsKey("prices"))
                        {
                            returnValue = set["prices"];
                        }
                        break;
                    // Unlike the cases above, the default lookup uses the trimmed name in its
                    // original casing rather than the lowercased form.
                    default:
                        //need to be careful because the ExtendedAttributes can have overlapping names (eg. manufacturerpartnumber and manufacturerpartnumber,)
                        //so the calling class should make sure to specify ExacMatch for the correct column; also some data in the ExtendedAttributes are
                        //redundant with above product attributes (eg. MouserPartNumber)
                        if (set.ContainsKey(name.Trim()))
                        {
                            returnValue = set[name.Trim()];
                        }
                        break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Return the mouser specific value based on the normalized name this class uses
        /// </summary>
        /// <param name="name">the string/index of the object to retrieve</param>
        /// <param name="resultSet">the Mouser product information</param>
        /// <return>object value - this could be DBNull if not found</return>
        public object GetProductAttributeValue(string name, object resultSet)
        {
            // The object is cast to a Mouser part, so any other type throws InvalidCastException.
            // A null object passes the cast and yields DBNull through the null check in the part
            // overload.
            return this.GetProductAttributeValue(name, (MouserService.Part)resultSet);
        }

        /// <summary>
        /// Return the mouser specific value based on the normalized name this class uses
        /// </summary>
        /// <param name="name">the string/index of the object to retrieve</param>
        /// <param name="product">the Mouser product information</param>
        /// <return>object value - this could be DBNull if not found</return>
        public object GetProductAttributeValue(string name, MouserService.Part product)
        {
            MouserConfiguration.LoadFromConfiguration();
            // DBNull is returned when the product is null, when Prices is null for the "prices"
            // name, or when no case or extended attribute matches.
            object attributeValue = System.DBNull.Value;
            if (product != null)
            {
                // Unlike the set overload, name is not checked for null, so a non-null product
                // needs a non-null name.
                switch (name.ToLowerInvariant().Trim())
                {
                    case "category":
                        attributeValue = product.Category;
                        break;
                    case "datasheeturl":
                    case "datasheet url":
                        attributeValue = product.DatasheetURL;
                        break;
                    case "description":
                        attributeValue = product.Description;
                        break;
                    case "distributorpn":
                    case "distributor pn":
                    case "mouserpn":
                    case "mouser pn":
                    case "mouserpartnumber":
                    case "mouser part number":
                        attributeValue = product.DistributorPN;
                        break;
                    case "imageurl":
                    case "image url":
                        attributeValue = product.ImageURL;
                        break;
                    case "manufacturername":
                    case "manufacturer name":
                    case "manufacturer":
                        attributeValue = product.ManufacturerName;
                        break;
                    case "manufacturerpartnumber":
                    case "manufacturer part number":
                    case "manufacturerpn":
                    case "manufacturer pn":
                        attributeValue = product.ManufacturerPartNumber;
                        break;
                    case "quantityonhand":
                    case "quantity on hand":
                        attributeValue = product.QuantityOnHand;
                        break;
                    case "unitprice":
                    case "unit price":
                        MouserService.PriceBreak tempPriceBreak = null;
                        foreach (MouserService.PriceBreak p in product.Prices ?? new MouserService.PriceBreak[0])
                        {
                            if (tempPriceBreak == null)
                            {
                                tempPriceBreak = p;
                            }
                            else
                            {
                                if (p.Quantity < tempPriceBreak.Quantity)
                                {
                                    tempPriceBreak = p;
                                }
                            }
                        }
                        if (tempPriceBreak != null)
                        {
                            string priceText = tempPriceBreak.Price.ToString();
                            // Trailing zeros are trimmed only when the text contains the current
                            // culture's decimal separator, so "0.7500" becomes "0.75" and "2.00"
                            // becomes "2", while "100" keeps its zeros.
                            if (priceText.Contains(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
                            {
                                priceText = priceText.TrimEnd('0').TrimEnd(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray());
                            }
                            // The text is the currency, a space, then the trimmed price, as in
                            // "USD 0.75". The search methods later split this text with a regex
                            // into currency and numeric parts, so changing the layout affects
                            // them.
                            attributeValue
                                = tempPriceBreak.Currency + " " + priceText;
                        }
                        break;
                    case "prices":
                        // With no price array the value stays DBNull instead of becoming an empty
                        // string.
                        if (product.Prices != null)
                        {
                            attributeValue = "";
                            for (int i = 0; i < product.Prices.Length; i++)
                            {
                                if (i > 0)
                                {
                                    attributeValue = attributeValue + ", ";
                                }
                                // The string is empty only on the first pass, so the currency of
                                // the first break is written once, at the front of the list.
                                if (string.IsNullOrEmpty(attributeValue.ToString()))
                                {
                                    //add the currency symbol if it's not already there
                                    attributeValue = attributeValue + product.Prices[i].Currency + " ";
                                }
                                // Prices in the list are not trimmed the way the unit price is.
                                attributeValue = attributeValue + product.Prices[i].Price.ToString();
                                // Breaks are used in array order, and each range ends one below
                                // the next break's quantity. Quantities 1, 10 and 100 with prices
                                // 0.75, 0.60 and 0.40 in USD give "USD 0.75 (1-9), 0.60 (10-99),
                                // 0.40 (100+)".
                                if (i == product.Prices.Length - 1)
                                {
                                    //the last one
                                    attributeValue = attributeValue + string.Format(" ({0}+)", product.Prices[i].Quantity);
                                }
                                else
                                {
                                    attributeValue = attributeValue + string.Format(" ({0}-{1})",
                                                                                    product.Prices[i].Quantity,
                                                                                    product.Prices[i + 1].Quantity - 1);
                                }
                            }
                        }
                        break;
                    default:
                        // Any other name is matched against the extended attributes by trimmed,
                        // case-insensitive comparison, and the first match wins.
                        if (product.ExtendedAttributes != null)
                        {
                            //find an exact match
                            foreach (MouserService.Attribute attr in product.ExtendedAttributes)
                            {
                                if (name.Trim().Equals(attr.Name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    attributeValue = attr.Value;
                                    // A non-blank display unit is appended after a space, so a
                                    // value of "5" with unit "V" becomes "5 V".
                                    if (attr.DisplayUOM != null && attr.DisplayUOM.Trim() != "")
                                    {
                                        attributeValue = attributeValue + " " + attr.DisplayUOM;
                                    }
                                    // This leaves only the attribute loop; the switch then ends at
                                    // the following break.
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            return attributeValue;
        }

        #endregion

    }
}
