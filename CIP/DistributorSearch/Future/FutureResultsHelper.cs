/*
 * Returns one named attribute of a part, either from a row of one of three FutureElectronics
 * search datasets or from a set of field values already pulled out of such a row. The overload
 * taking object checks the runtime row type and forwards to the typed overload for the distributor
 * part number, keyword or manufacturer part number dataset. Each typed overload normalises the
 * name, then reads a fixed column, builds price text from the child price break rows, or searches
 * the extended attribute rows, and finally applies the configured character replacements to string
 * results. Typed overloads report a missing value as DBNull.Value, while the value-set overload
 * returns an empty DistributorFieldValue. No state is kept between calls, and configuration is
 * reloaded on every typed lookup.
 */
using System;

namespace SYDALIX.CIP.DistributorSearch.Future
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of lookups in any order. Callers pass
    /// an attribute name with a part row or value set and get back a single value.
    /// </summary>
    public class FutureResultsHelper : IDistributorSearchResultsHelper
    {
        #region IDistributorSearchResultsHelper Members

        /// <summary>
        /// Nothing to set up; each typed lookup reads its own configuration when it runs.
        /// </summary>
        public FutureResultsHelper()
        {
        }

        #region IDistributorSearchResultsHelper Members

        /// <summary>
        /// Parses the dataset value by using the corresponding dataset type
        /// </summary>
        /// <param name="resultSet">This is the futureresults object you got back from the API</param>
        public object GetProductAttributeValue(string name, object resultSet)
        {
            // Entry point for callers that hold the search result only as object. A null argument,
            // or a type other than the three part row types, fails every test and returns this
            // empty string instead of DBNull.Value, so the empty marker a caller sees depends on
            // whether the row type was recognised.
            object value = "";
            if (resultSet is FutureElectronics.DSPartInfoByDistributorPartNumber.PartRow)
            {
                // The cast selects the distributor part number overload at compile time; passing
                // the object without the cast would call this same method again.
                value = GetProductAttributeValue(name, (FutureElectronics.DSPartInfoByDistributorPartNumber.PartRow)resultSet);
            }
            else if (resultSet is FutureElectronics.DSPartInfoByKeyword.PartRow)
            {
                // Keyword search rows go to their own overload, whose 'prices' and extended
                // attribute handling differ from the distributor part number overload.
                value = GetProductAttributeValue(name, (FutureElectronics.DSPartInfoByKeyword.PartRow)resultSet);
            }
            else if (resultSet is FutureElectronics.DSPartInfoByMfrPartNumber.PartRow)
            {
                // Manufacturer part number rows use the overload that mirrors the keyword one.
                value = GetProductAttributeValue(name, (FutureElectronics.DSPartInfoByMfrPartNumber.PartRow)resultSet);
            }

            return value;
        }

        /// <summary>
        /// Reads one attribute from a part row of the distributor part number dataset. The name
        /// must not be null, because it is lower-cased before the switch. A null product skips the
        /// switch and returns DBNull.Value. Known names map to typed columns, 'unitprice' and
        /// 'prices' are built from the child price break rows, and any other name is looked up
        /// among the extended attributes by DisplayValue.
        /// </summary>
        public object GetProductAttributeValue(string name, FutureElectronics.DSPartInfoByDistributorPartNumber.PartRow product)
        {
            // Loaded on each call and read only at the end, for the character replacements applied
            // to string results.
            FutureConfiguration value = FutureConfiguration.LoadFromConfiguration();

            // DBNull.Value marks 'not found'. Each branch overwrites it only when a column or
            // matching row actually holds data, so a null column or an unknown attribute leaves it
            // in place.
            object result = DBNull.Value;

            if (product != null)
            {
                // Lower-casing with the invariant culture and trimming lets labels match whatever
                // the caller's case or padding, e.g. '  Lead Free ' becomes 'lead free'. Several
                // labels share a branch so that joined spellings, spaced spellings and short forms
                // such as 'future pn' all reach the same column.
                switch (name.ToLowerInvariant().Trim())
                {
                    case "availabletosell":
                    case "available to sell":
                        // Each Is...Null check must come before the read, because reading a typed
                        // column that holds DBNull throws. When the check fails, result stays
                        // DBNull.Value.
                        if (!(product.IsAvailableToSellNull()))
                        {
                            result = product.AvailableToSell;
                        }
                        break;
                    case "category":
                        if (!(product.IsCategoryNull()))
                        {
                            result = product.Category;
                        }
                        break;
                    case "companycode":
                    case "company code":
                        if (!(product.IsCompanyCodeNull()))
                        {
                            result = product.CompanyCode;
                        }
                        break;
                    case "cpq":
                        if (!(product.IsCPQNull()))
                        {
                            result = product.CPQ;
                        }
                        break;
                    case "datasheeturl":
                    case "datasheet url":
                        if (!(product.IsDataSheetURLNull()))
                        {
                            result = product.DataSheetURL;
                        }
                        break;
                    case "futurepartnumber":
                    case "future part number":
                    // The short 'pn' forms are aliases for the same part number column as the long
                    // forms.
                    case "futurepn":
                    case "future pn":
                        if (!(product.IsFuturePartNumberNull()))
                        {
                            result = product.FuturePartNumber;
                        }
                        break;
                    case "itemno":
                        if (!(product.IsItemNoNull()))
                        {
                            result = product.ItemNo;
                        }
                        break;
                    case "leadfree":
                    case "lead free":
                        if (!(product.IsLeadFreeNull()))
                        {
                            result = product.LeadFree;
                        }
                        break;
                    case "longdescription":
                    case "long description":
                        if (!(product.IsLongDescriptionNull()))
                        {
                            result = product.LongDescription;
                        }
                        break;
                    case "manufacturercode":
                    case "manufacturer code":
                        if (!(product.IsManufacturerCodeNull()))
                        {
                            result = product.ManufacturerCode;
                        }
                        break;
                    case "manufacturername":
                    case "manufacturer name":
                    // 'manufacturer' on its own reads the manufacturer name column, not the
                    // manufacturer code.
                    case "manufacturer":
                        if (!(product.IsmanufacturerNameNull()))
                        {
                            result = product.manufacturerName;
                        }
                        break;
                    case "manufacturerpartnumber":
                    case "manufacturer part number":
                    case "manufacturerpn":
                    case "manufacturer pn":
                        if (!(product.IsManufacturerPartNumberNull()))
                        {
                            result = product.ManufacturerPartNumber;
                        }
                        break;
                    case "packaging":
                        if (!(product.IsPackagingNull()))
                        {
                            result = product.Packaging;
                        }
                        break;
                    case "rohs":
                        if (!(product.IsROHSNull()))
                        {
                            result = product.ROHS;
                        }
                        break;
                    case "shortdescription":
                    case "short description":
                        if (!(product.IsShortDescriptionNull()))
                        {
                            result = product.ShortDescription;
                        }
                        break;
                    case "weburl":
                    case "web url":
                        if (!(product.IsWebURLNull()))
                        {
                            result = product.WebURL;
                        }
                        break;
                    case "unitprice":
                        // Returns the price of the break with the smallest quantity, prefixed with
                        // a dollar sign. For a part with breaks at 1, 10 and 100 units, that is
                        // the 1-unit price.
                        FutureElectronics.DSPartInfoByDistributorPartNumber.PricesRow[] prices = product.GetPricesRows();
                        // Declared outside the row loop, so the chosen break is the
                        // smallest-quantity priced break across every price row, not only the last
                        // row.
                        FutureElectronics.DSPartInfoByDistributorPartNumber.PriceBreakRow lowest = null;
                        if (prices != null && prices.Length > 0)
                        {
                            for (int i = 0; i < prices.Length; i++)
                            {
                                // A price row with no breaks, or a null break array, is skipped
                                // and does not change the candidate.
                                FutureElectronics.DSPartInfoByDistributorPartNumber.PriceBreakRow[] pricebreaks = prices[i].GetPriceBreakRows();
                                if (pricebreaks != null && pricebreaks.Length > 0)
                                {
                                    foreach (FutureElectronics.DSPartInfoByDistributorPartNumber.PriceBreakRow pricebreak in pricebreaks)
                                    {
                                        // Breaks without a price are never candidates, so the
                                        // returned text always has a price behind it.
                                        if (!pricebreak.IsPriceNull())
                                        {
                                            // The first priced break becomes the starting
                                            // candidate. This is needed before the comparison
                                            // below, which reads the candidate's quantity.
                                            if (lowest == null)
                                            {
                                                lowest = pricebreak;
                                            }

                                            // A later break replaces the candidate only when both
                                            // quantities are present and the new one is smaller.
                                            // Example: breaks (100, 0.30), (1, 0.50), (10, 0.40)
                                            // end with the (1, 0.50) break. If the starting
                                            // candidate has no quantity, it is never replaced.
                                            if (!pricebreak.IsQuantityNull() && !lowest.IsQuantityNull() && pricebreak.Quantity < lowest.Quantity)
                                            {
                                                lowest = pricebreak;
                                            }
                                        }
                                    }

                                    // Rewritten after every row that has breaks. Because the
                                    // candidate carries over between rows, the last write reflects
                                    // all rows seen so far.
                                    if (lowest != null)
                                    {
                                        // PriceFormat.TrimZeros turns the stored price into text.
                                        // The dollar prefix is added here and not taken from the
                                        // data.
                                        result = "$ " + PriceFormat.TrimZeros(lowest.Price);
                                    }
                                }
                            }
                        }
                        break;
                    // Builds one line of text that lists each price break with its quantity range.
                    // Example: breaks (1, 0.50), (10, 0.40), (100, 0.30) give '$ 0.50 (1-9), 0.40
                    // (10-99), 0.30 (100+)'.
                    case "prices":
                        FutureElectronics.DSPartInfoByDistributorPartNumber.PricesRow[] prices2 = product.GetPricesRows();
                        if (prices2 != null && prices2.Length > 0)
                        {
                            // Each price row that has breaks replaces the text built for earlier
                            // rows. A row without breaks leaves the earlier text in place, so with
                            // several rows the last row that has breaks decides the result.
                            for (int i = 0; i < prices2.Length; i++)
                            {
                                FutureElectronics.DSPartInfoByDistributorPartNumber.PriceBreakRow[] pricebreaks2 = prices2[i].GetPriceBreakRows();
                                if (pricebreaks2 != null && pricebreaks2.Length > 0)
                                {
                                    // Starts the list for this row. If every break in the row
                                    // lacks a quantity or a price, the result stays just '$ '.
                                    result = "$ ";
                                    for (int j = 0; j < pricebreaks2.Length; j++)
                                    {
                                        if (!pricebreaks2[j].IsQuantityNull() && !pricebreaks2[j].IsPriceNull())
                                        {
                                            // result is typed object, so this compares references.
                                            // It holds the same literal instance assigned above
                                            // until the first entry is appended, and the append
                                            // creates a new string. As a result, the separator
                                            // goes before every entry except the first.
                                            if (result != "$ ")
                                            {
                                                result = result + ", ";
                                            }
                                            // Price.ToString() is used here instead of
                                            // PriceFormat.TrimZeros, so a break in this list can
                                            // show more digits than the single 'unitprice' value.
                                            result = result + pricebreaks2[j].Price.ToString();
                                            // The last break is open-ended. Each other break runs
                                            // up to one less than the next break's quantity, which
                                            // assumes the breaks come in ascending quantity order.
                                            if (j == pricebreaks2.Length - 1)
                                            {
                                                result = result + String.Format(" ({0}+)", pricebreaks2[j].Quantity);
                                            }
                                            else
                                            {
                                                // Example: a break at 10 followed by one at 100
                                                // prints ' (10-99)'.
                                                result = result + String.Format(" ({0}-{1})", pricebreaks2[j].Quantity, pricebreaks2[j + 1].Quantity - 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        // Any other name is treated as an extended attribute name and searched
                        // across every group of extended attributes on the part.
                        FutureElectronics.DSPartInfoByDistributorPartNumber.ExtendedAttributesRow[] extAttributes = product.GetExtendedAttributesRows();
                        if (extAttributes != null && extAttributes.Length > 0)
                        {
                            FutureElectronics.DSPartInfoByDistributorPartNumber.ExtendedAttributesRow[] extendedAttributes = extAttributes;
                            // Every group and every attribute is visited without stopping. When
                            // more than one attribute matches, the last one that has a display
                            // value wins.
                            for (int i = 0; i < extendedAttributes.Length; i++)
                            {
                                FutureElectronics.DSPartInfoByDistributorPartNumber.ExtendedAttributesRow extendedAttribute = extendedAttributes[i];
                                FutureElectronics.DSPartInfoByDistributorPartNumber.AttributeRow[] attributes = extendedAttribute.GetAttributeRows();
                                if (attributes != null && attributes.Length > 0)
                                {
                                    foreach (FutureElectronics.DSPartInfoByDistributorPartNumber.AttributeRow attribute in attributes)
                                    {
                                        // Rows without a name are skipped before Name is read. The
                                        // name comparison trims both sides and ignores case under
                                        // the current culture, not the invariant culture used for
                                        // the switch, so 'Voltage ' matches an attribute named
                                        // 'voltage'.
                                        if (!(attribute.IsNameNull()) && name.Trim().Equals(attribute.Name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            // Only DisplayValue is returned here. A matching
                                            // attribute with no display value leaves any earlier
                                            // match or DBNull.Value in place.
                                            if (!(attribute.IsDisplayValueNull()))
                                            {
                                                result = attribute.DisplayValue;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                }

                // A value read from a row may still be a null reference. It is folded into
                // DBNull.Value so that callers test for a single empty marker.
                if (result == null)
                {
                    result = DBNull.Value;
                }
                else if (result is string)
                {
                    // Each configured pair is applied in turn to the output of the one before, so
                    // a later replacement also acts on text inserted by an earlier one. Results
                    // that are not strings, such as values from non-text columns, are returned
                    // without replacement.
                    foreach (var replacement in value.CharacterReplacements)
                    {
                        result = ((string)result).Replace(replacement.Key, replacement.Value);
                    }
                }
            }
            // Returns DBNull.Value, a column value, or text with the replacements applied.
            return result;
        }

        /// <summary>
        /// Same lookup for a part row of the keyword search dataset. Fixed columns and 'unitprice'
        /// behave as in the distributor part number overload. 'prices' resets to DBNull.Value when
        /// breaks are missing, and the extended attribute search returns Value plus unit instead of
        /// DisplayValue.
        /// </summary>
        public object GetProductAttributeValue(string name, FutureElectronics.DSPartInfoByKeyword.PartRow product)
        {
            // Only CharacterReplacements is read from this configuration, and only after the
            // switch.
            FutureConfiguration value = FutureConfiguration.LoadFromConfiguration();

            object result = DBNull.Value;

            // A null product skips every branch and returns DBNull.Value without reading
            // configuration values.
            if (product != null)
            {
                // The name must be non-null, and only its lower-cased, trimmed form is compared
                // with the labels.
                switch (name.ToLowerInvariant().Trim())
                {
                    case "availabletosell":
                    case "available to sell":
                        // As in every fixed-column branch, the null test guards the typed read,
                        // which throws on DBNull.
                        if (!(product.IsAvailableToSellNull()))
                        {
                            result = product.AvailableToSell;
                        }
                        break;
                    case "category":
                        if (!(product.IsCategoryNull()))
                        {
                            result = product.Category;
                        }
                        break;
                    case "companycode":
                    case "company code":
                        if (!(product.IsCompanyCodeNull()))
                        {
                            result = product.CompanyCode;
                        }
                        break;
                    case "cpq":
                        if (!(product.IsCPQNull()))
                        {
                            result = product.CPQ;
                        }
                        break;
                    case "datasheeturl":
                    case "datasheet url":
                        if (!(product.IsDataSheetURLNull()))
                        {
                            result = product.DataSheetURL;
                        }
                        break;
                    case "futurepartnumber":
                    case "future part number":
                    case "futurepn":
                    case "future pn":
                        if (!(product.IsFuturePartNumberNull()))
                        {
                            result = product.FuturePartNumber;
                        }
                        break;
                    case "itemno":
                        if (!(product.IsItemNoNull()))
                        {
                            result = product.ItemNo;
                        }
                        break;
                    case "leadfree":
                    case "lead free":
                        if (!(product.IsLeadFreeNull()))
                        {
                            result = product.LeadFree;
                        }
                        break;
                    case "longdescription":
                    case "long description":
                        if (!(product.IsLongDescriptionNull()))
                        {
                            result = product.LongDescription;
                        }
                        break;
                    case "manufacturercode":
                    case "manufacturer code":
                        if (!(product.IsManufacturerCodeNull()))
                        {
                            result = product.ManufacturerCode;
                        }
                        break;
                    case "manufacturername":
                    case "manufacturer name":
                    case "manufacturer":
                        if (!(product.IsmanufacturerNameNull()))
                        {
                            result = product.manufacturerName;
                        }
                        break;
                    case "manufacturerpartnumber":
                    case "manufacturer part number":
                    case "manufacturerpn":
                    case "manufacturer pn":
                        if (!(product.IsManufacturerPartNumberNull()))
                        {
                            result = product.ManufacturerPartNumber;
                        }
                        break;
                    case "packaging":
                        if (!(product.IsPackagingNull()))
                        {
                            result = product.Packaging;
                        }
                        break;
                    case "rohs":
                        if (!(product.IsROHSNull()))
                        {
                            result = product.ROHS;
                        }
                        break;
                    case "shortdescription":
                    case "short description":
                        if (!(product.IsShortDescriptionNull()))
                        {
                            result = product.ShortDescription;
                        }
                        break;
                    case "weburl":
                    case "web url":
                        if (!(product.IsWebURLNull()))
                        {
                            result = product.WebURL;
                        }
                        break;
                    // Smallest-quantity priced break across all rows of this dataset, formatted
                    // with PriceFormat.TrimZeros.
                    case "unitprice":
                        FutureElectronics.DSPartInfoByKeyword.PricesRow[] prices = product.GetPricesRows();
                        FutureElectronics.DSPartInfoByKeyword.PriceBreakRow lowest = null;
                        if (prices != null && prices.Length > 0)
                        {
                            for (int i = 0; i < prices.Length; i++)
                            {
                                FutureElectronics.DSPartInfoByKeyword.PriceBreakRow[] pricebreaks = prices[i].GetPriceBreakRows();
                                if (pricebreaks != null && pricebreaks.Length > 0)
                                {
                                    foreach (FutureElectronics.DSPartInfoByKeyword.PriceBreakRow pricebreak in pricebreaks)
                                    {
                                        if (!pricebreak.IsPriceNull())
                                        {
                                            if (lowest == null)
                                            {
                                                lowest = pricebreak;
                                            }

                                            // A break whose quantity is missing can start as the
                                            // candidate but never displaces one, and cannot be
                                            // displaced by a later break.
                                            if (!pricebreak.IsQuantityNull() && !lowest.IsQuantityNull() && pricebreak.Quantity < lowest.Quantity)
                                            {
                                                lowest = pricebreak;
                                            }
                                        }
                                    }

                                    if (lowest != null)
                                    {
                                        // Written after each row with breaks, using the candidate
                                        // carried over from earlier rows.
                                        result = "$ " + PriceFormat.TrimZeros(lowest.Price);
                                    }
                                }
                            }
                        }
                        break;
                    // Same range text as the distributor part number overload, but missing breaks
                    // reset the result to the not-found marker.
                    case "prices":
                        FutureElectronics.DSPartInfoByKeyword.PricesRow[] prices2 = product.GetPricesRows();
                        if (prices2 != null && prices2.Length > 0)
                        {
                            for (int i = 0; i < prices2.Length; i++)
                            {
                                FutureElectronics.DSPartInfoByKeyword.PriceBreakRow[] pricebreaks2 = prices2[i].GetPriceBreakRows();
                                if (pricebreaks2 != null && pricebreaks2.Length > 0)
                                {
                                    // Each row with breaks starts a fresh list, so only the last
                                    // such row's list survives unless a later empty row resets it.
                                    result = "$ ";
                                    for (int j = 0; j < pricebreaks2.Length; j++)
                                    {
                                        if (!pricebreaks2[j].IsQuantityNull() && !pricebreaks2[j].IsPriceNull())
                                        {
                                            // Reference comparison against the literal, as
                                            // explained in the first overload: no separator before
                                            // the first entry.
                                            if (result != "$ ")
                                            {
                                                result = result + ", ";
                                            }
                                            result = result + pricebreaks2[j].Price.ToString();
                                            if (j == pricebreaks2.Length - 1)
                                            {
                                                result = result + String.Format(" ({0}+)", pricebreaks2[j].Quantity);
                                            }
                                            else
                                            {
                                                // Reads the next break's quantity even if that next
                                                // break is itself skipped for a missing price.
                                                result = result + String.Format(" ({0}-{1})", pricebreaks2[j].Quantity, pricebreaks2[j + 1].Quantity - 1);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A price row with no breaks overwrites whatever an earlier
                                    // row produced. If the last row is empty, the result is
                                    // DBNull.Value even when an earlier row listed prices.
                                    result = DBNull.Value;
                                }
                            }
                        }
                        else
                        {
                            // No price rows at all gives the not-found marker explicitly, matching
                            // the initial value.
                            result = DBNull.Value;
                        }
                        break;
                    // Extended attribute search for the keyword dataset. Here the name is read
                    // without a null test, and the first match within a group ends the scan of
                    // that group only.
                    default:
                        FutureElectronics.DSPartInfoByKeyword.ExtendedAttributesRow[] extAttributes = product.GetExtendedAttributesRows();
                        if (extAttributes != null && extAttributes.Length > 0)
                        {
                            FutureElectronics.DSPartInfoByKeyword.ExtendedAttributesRow[] extendedAttributes = extAttributes;
                            for (int i = 0; i < extendedAttributes.Length; i++)
                            {
                                FutureElectronics.DSPartInfoByKeyword.ExtendedAttributesRow extendedAttribute = extendedAttributes[i];
                                // Groups whose attribute list is null or empty are passed over.
                                FutureElectronics.DSPartInfoByKeyword.AttributeRow[] attributes = extendedAttribute.GetAttributeRows();
                                if (attributes != null && attributes.Length > 0)
                                {
                                    foreach (FutureElectronics.DSPartInfoByKeyword.AttributeRow attribute in attributes)
                                    {
                                        // Trims both sides and ignores case under the current
                                        // culture, so ' Package ' matches 'PACKAGE'.
                                        if (name.Trim().Equals(attribute.Name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            // Takes the raw Value rather than a display value,
                                            // then appends the unit after a space when one is
                                            // present and not blank. Example: Value '3.3' and
                                            // DisplayUOM 'V' give '3.3 V'.
                                            result = attribute.Value;

                                            if (attribute.DisplayUOM != null && attribute.DisplayUOM.Trim() != "")
                                            {
                                                // The concatenation turns the result into a string,
                                                // so it then goes through the character
                                                // replacements.
                                                result = result + " " + attribute.DisplayUOM;
                                            }

                                            // Leaves only the inner foreach. The loop over groups
                                            // continues, so a match in a later group replaces this
                                            // one.
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        break;
                }

                // Null is folded into DBNull.Value and strings get the configured replacements, as
                // in the first typed overload.
                if (result == null)
                {
                    result = DBNull.Value;
                }
                else if (result is string)
                {
                    foreach (var replacement in value.CharacterReplacements)
                    {
                        result = ((string)result).Replace(replacement.Key, replacement.Value);
                    }
                }
            }
            // Returns DBNull.Value, a column value, or replaced text.
            return result;
        }

        /// <summary>
        /// Lookup for a part row of the manufacturer part number dataset. Its branches mirror the
        /// keyword overload, including the DBNull.Value resets in 'prices' and Value plus unit in
        /// the default branch.
        /// </summary>
        public object GetProductAttributeValue(string name, FutureElectronics.DSPartInfoByMfrPartNumber.PartRow product)
        {
            // Read again on each call, so configuration changes take effect on the next lookup;
            // only CharacterReplacements is used.
            FutureConfiguration value = FutureConfiguration.LoadFromConfiguration();

            object result = DBNull.Value;

            if (product != null)
            {
                // A null name throws here, and the normalised name is what the labels are compared
                // with.
                switch (name.ToLowerInvariant().Trim())
                {
                    case "availabletosell":
                    case "available to sell":
                        // Null test before the typed read, as in the other fixed-column branches.
                        if (!(product.IsAvailableToSellNull()))
                        {
                            result = product.AvailableToSell;
                        }
                        break;
                    case "category":
                        if (!(product.IsCategoryNull()))
                        {
                            result = product.Category;
                        }
                        break;
                    case "companycode":
                    case "company code":
                        if (!(product.IsCompanyCodeNull()))
                        {
                            result = product.CompanyCode;
                        }
                        break;
                    case "cpq":
                        if (!(product.IsCPQNull()))
                        {
                            result = product.CPQ;
                        }
                        break;
                    case "datasheeturl":
                    case "datasheet url":
                        if (!(product.IsDataSheetURLNull()))
                        {
                            result = product.DataSheetURL;
                        }
                        break;
                    case "futurepartnumber":
                    case "future part number":
                    case "futurepn":
                    case "future pn":
                        if (!(product.IsFuturePartNumberNull()))
                        {
                            result = product.FuturePartNumber;
                        }
                        break;
                    case "itemno":
                        if (!(product.IsItemNoNull()))
                        {
                            result = product.ItemNo;
                        }
                        break;
                    case "leadfree":
                    case "lead free":
                        if (!(product.IsLeadFreeNull()))
                        {
                            result = product.LeadFree;
                        }
                        break;
                    case "longdescription":
                    case "long description":
                        if (!(product.IsLongDescriptionNull()))
                        {
                            result = product.LongDescription;
                        }
                        break;
                    case "manufacturercode":
                    case "manufacturer code":
                        if (!(product.IsManufacturerCodeNull()))
                        {
                            result = product.ManufacturerCode;
                        }
                        break;
                    case "manufacturername":
                    case "manufacturer name":
                    case "manufacturer":
                        if (!(product.IsmanufacturerNameNull()))
                        {
                            result = product.manufacturerName;
                        }
                        break;
                    case "manufacturerpartnumber":
                    case "manufacturer part number":
                    case "manufacturerpn":
                    case "manufacturer pn":
                        if (!(product.IsManufacturerPartNumberNull()))
                        {
                            result = product.ManufacturerPartNumber;
                        }
                        break;
                    case "packaging":
                        if (!(product.IsPackagingNull()))
                        {
                            result = product.Packaging;
                        }
                        break;
                    case "rohs":
                        if (!(product.IsROHSNull()))
                        {
                            result = product.ROHS;
                        }
                        break;
                    case "shortdescription":
                    case "short description":
                        if (!(product.IsShortDescriptionNull()))
                        {
                            result = product.ShortDescription;
                        }
                        break;
                    case "weburl":
                    case "web url":
                        if (!(product.IsWebURLNull()))
                        {
                            result = product.WebURL;
                        }
                        break;
                    // Smallest-quantity priced break across all price rows, with the dollar prefix
                    // and PriceFormat.TrimZeros formatting.
                    case "unitprice":
                        FutureElectronics.DSPartInfoByMfrPartNumber.PricesRow[] prices = product.GetPricesRows();
                        FutureElectronics.DSPartInfoByMfrPartNumber.PriceBreakRow lowest = null;
                        if (prices != null && prices.Length > 0)
                        {
                            for (int i = 0; i < prices.Length; i++)
                            {
                                FutureElectronics.DSPartInfoByMfrPartNumber.PriceBreakRow[] pricebreaks = prices[i].GetPriceBreakRows();
                                if (pricebreaks != null && pricebreaks.Length > 0)
                                {
                                    foreach (FutureElectronics.DSPartInfoByMfrPartNumber.PriceBreakRow pricebreak in pricebreaks)
                                    {
                                        if (!pricebreak.IsPriceNull())
                                        {
                                            if (lowest == null)
                                            {
                                                lowest = pricebreak;
                                            }

                                            // Both quantities must be present for a break to
                                            // replace the candidate. Equal quantities keep the
                                            // earlier break.
                                            if (!pricebreak.IsQuantityNull() && !lowest.IsQuantityNull() && pricebreak.Quantity < lowest.Quantity)
                                            {
                                                lowest = pricebreak;
                                            }
                                        }
                                    }

                                    if (lowest != null)
                                    {
                                        result = "$ " + PriceFormat.TrimZeros(lowest.Price);
                                    }
                                }
                            }
                        }
                        break;
                    // Range list of all breaks in the last price row that has breaks, e.g. '$ 0.50
                    // (1-9), 0.40 (10+)'.
                    case "prices":
                        FutureElectronics.DSPartInfoByMfrPartNumber.PricesRow[] prices2 = product.GetPricesRows();
                        if (prices2 != null && prices2.Length > 0)
                        {
                            for (int i = 0; i < prices2.Length; i++)
                            {
                                FutureElectronics.DSPartInfoByMfrPartNumber.PriceBreakRow[] pricebreaks2 = prices2[i].GetPriceBreakRows();
                                if (pricebreaks2 != null && pricebreaks2.Length > 0)
                                {
                                    // The list restarts for each row with breaks and stays '$ '
                                    // when none of the row's breaks has both a quantity and a
                                    // price.
                                    result = "$ ";
                                    for (int j = 0; j < pricebreaks2.Length; j++)
                                    {
                                        if (!pricebreaks2[j].IsQuantityNull() && !pricebreaks2[j].IsPriceNull())
                                        {
                                            if (result != "$ ")
                                            {
                                                result = result + ", ";
                                            }
                                            result = result + pricebreaks2[j].Price.ToString();
                                            if (j == pricebreaks2.Length - 1)
                                            {
                                                result = result + String.Format(" ({0}+)", pricebreaks2[j].Quantity);
                                            }
                                            else
                                            {
                                                // The upper bound is one below the next break's
                                                // quantity, which gives contiguous ranges only when
                                                // quantities ascend.
                                                result = result + String.Format(" ({0}-{1})", pricebreaks2[j].Quantity, pricebreaks2[j + 1].Quantity - 1);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // An empty row overwrites earlier text with DBNull.Value, so
                                    // the outcome depends on which row comes last.
                                    result = DBNull.Value;
                                }
                            }
                        }
                        else
                        {
                            // Having no price rows yields the not-found marker.
                            result = DBNull.Value;
                        }
                        break;
                    // Extended attribute search, as in the keyword overload: the first match per
                    // group, with later groups able to override it.
                    default:
                        FutureElectronics.DSPartInfoByMfrPartNumber.ExtendedAttributesRow[] extAttributes = product.GetExtendedAttributesRows();
                        if (extAttributes != null && extAttributes.Length > 0)
                        {
                            FutureElectronics.DSPartInfoByMfrPartNumber.ExtendedAttributesRow[] extendedAttributes = extAttributes;
                            for (int i = 0; i < extendedAttributes.Length; i++)
                            {
                                FutureElectronics.DSPartInfoByMfrPartNumber.ExtendedAttributesRow extendedAttribute = extendedAttributes[i];
                                FutureElectronics.DSPartInfoByMfrPartNumber.AttributeRow[] attributes = extendedAttribute.GetAttributeRows();
                                if (attributes != null && attributes.Length > 0)
                                {
                                    foreach (FutureElectronics.DSPartInfoByMfrPartNumber.AttributeRow attribute in attributes)
                                    {
                                        if (name.Trim().Equals(attribute.Name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            // Raw Value with an optional unit after a space, e.g.
                                            // '25' and 'MHz' give '25 MHz'. A blank unit adds
                                            // nothing.
                                            result = attribute.Value;

                                            if (attribute.DisplayUOM != null && attribute.DisplayUOM.Trim() != "")
                                            {
                                                result = result + " " + attribute.DisplayUOM;
                                            }
                                            // Stops this group only. Remaining groups are still
                                            // scanned.
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        break;
                }

                // Null becomes DBNull.Value, and string results get each configured replacement in
                // order.
                if (result == null)
                {
                    result = DBNull.Value;
                }
                else if (result is string)
                {
                    foreach (var replacement in value.CharacterReplacements)
                    {
                        result = ((string)result).Replace(replacement.Key, replacement.Value);
                    }
                }
            }
            // Returns DBNull.Value, a column value, or replaced text.
            return result;
        }

        /// <summary>
        /// Looks up a name in a set of values already taken from a part, where known fields are
        /// stored under lowercase keys. Unlike the row overloads, a null name is allowed here and
        /// simply returns the empty value.
        /// </summary>
        public DistributorFieldValue GetProductAttributeValue(string name, DistributorFieldValueSet set)
        {
            // Returned unchanged when the name or set is null or no key matches, so callers get an
            // empty DistributorFieldValue, never null or DBNull.Value.
            DistributorFieldValue result = new DistributorFieldValue();

            if (name != null && set != null)
            {
                // The same normalisation as the row overloads chooses the branch, but each branch
                // then tries fixed key spellings instead of the caller's text.
                switch (name.ToLowerInvariant().Trim())
                {
                    case "availabletosell":
                    case "available to sell":
                        // The joined spelling is tried first, so if both spellings are stored, the
                        // joined key wins.
                        if (set.ContainsKey("availabletosell"))
                        {
                            result = set["availabletosell"];
                        }
                        else if (set.ContainsKey("available to sell"))
                        {
                            result = set["available to sell"];
                        }
                        break;
                    case "category":
                        if (set.ContainsKey("category"))
                        {
                            result = set["category"];
                        }
                        break;
                    case "companycode":
                    case "company code":
                        if (set.ContainsKey("companycode"))
                        {
                            result = set["companycode"];
                        }
                        else if (set.ContainsKey("company code"))
                        {
                            result = set["company code"];
                        }
                        break;
                    case "cpq":
                        if (set.ContainsKey("cpq"))
                        {
                            result = set["cpq"];
                        }
                        break;
                    case "datasheeturl":
                    case "datasheet url":
                        if (set.ContainsKey("datasheeturl"))
                        {
                            result = set["datasheeturl"];
                        }
                        else if (set.ContainsKey("datasheet url"))
                        {
                            result = set["datasheet url"];
                        }
                        break;
                    case "futurepartnumber":
                    case "future part number":
                    case "futurepn":
                    case "future pn":
                        // Every alias is tried in order and the first key present is returned. For
                        // example, 'Future PN' tries 'futurepartnumber', 'future part number',
                        // 'futurepn' and then 'future pn'.
                        if (set.ContainsKey("futurepartnumber"))
                        {
                            result = set["futurepartnumber"];
                        }
                        else if (set.ContainsKey("future part number"))
                        {
                            result = set["future part number"];
                        }
                        else if (set.ContainsKey("futurepn"))
                        {
                            result = set["futurepn"];
                        }
                        else if (set.ContainsKey("future pn"))
                        {
                            result = set["future pn"];
                        }
                        break;
                    case "itemno":
                        if (set.ContainsKey("itemno"))
                        {
                            result = set["itemno"];
                        }
                        break;
                    case "leadfree":
                    case "lead free":
                        if (set.ContainsKey("leadfree"))
                        {
                            result = set["leadfree"];
                        }
                        else if (set.ContainsKey("lead free"))
                        {
                            result = set["lead free"];
                        }
                        break;
                    // Only the joined spelling is listed here, so 'long description' falls to the
                    // default branch and is looked up under the trimmed name as the caller wrote
                    // it.
                    case "longdescription":
                        if (set.ContainsKey("longdescription"))
                        {
                            result = set["longdescription"];
                        }
                        break;
                    case "manufacturercode":
                    case "manufacturer code":
                        if (set.ContainsKey("manufacturercode"))
                        {
                            result = set["manufacturercode"];
                        }
                        else if (set.ContainsKey("manufacturer code"))
                        {
                            result = set["manufacturer code"];
                        }
                        break;
                    case "manufacturername":
                    case "manufacturer name":
                    case "manufacturer":
                        // The full name keys are preferred over a plain 'manufacturer' key.
                        if (set.ContainsKey("manufacturername"))
                        {
                            result = set["manufacturername"];
                        }
                        else if (set.ContainsKey("manufacturer name"))
                        {
                            result = set["manufacturer name"];
                        }
                        else if (set.ContainsKey("manufacturer"))
                        {
                            result = set["manufacturer"];
                        }
                        break;
                    case "manufacturerpartnumber":
                    case "manufacturer part number":
                    case "manufacturerpn":
                    case "manufacturer pn":
                        // Four spellings are checked, from the longest joined form to the short
                        // spaced form.
                        if (set.ContainsKey("manufacturerpartnumber"))
                        {
                            result = set["manufacturerpartnumber"];
                        }
                        else if (set.ContainsKey("manufacturer part number"))
                        {
                            result = set["manufacturer part number"];
                        }
                        else if (set.ContainsKey("manufacturerpn"))
                        {
                            result = set["manufacturerpn"];
                        }
                        else if (set.ContainsKey("manufacturer pn"))
                        {
                            result = set["manufacturer pn"];
                        }
                        break;
                    case "packaging":
                        if (set.ContainsKey("packaging"))
                        {
                            result = set["packaging"];
                        }
                        break;
                    case "rohs":
                        if (set.ContainsKey("rohs"))
                        {
                            result = set["rohs"];
                        }
                        break;
                    case "shortdescription":
                    case "short description":
                        if (set.ContainsKey("shortdescription"))
                        {
                            result = set["shortdescription"];
                        }
                        else if (set.ContainsKey("short description"))
                        {
                            result = set["short description"];
                        }
                        break;
                    case "weburl":
                    case "web url":
                        if (set.ContainsKey("weburl"))
                        {
                            result = set["weburl"];
                        }
                        else if (set.ContainsKey("web url"))
                        {
                            result = set["web url"];
                        }
                        break;
                    // The stored value is returned as is, with no price formatting or dollar
                    // prefix added here.
                    case "unitprice":
                        if (set.ContainsKey("unitprice"))
                        {
                            result = set["unitprice"];
                        }
                        break;
                    case "prices":
                        // The list text is whatever was stored under 'prices'; nothing is rebuilt
                        // from breaks.
                        if (set.ContainsKey("prices"))
                        {
                            result = set["prices"];
                        }
                        break;
                    default:
                        // Other names are looked up with only the surrounding spaces removed and
                        // the caller's casing kept, unlike the fixed names, which are matched in
                        // lower case.
                        if (set.ContainsKey(name.Trim()))
                        {
                            result = set[name.Trim()];
                        }

                        break;
                }
            }

            // Holds either a stored DistributorFieldValue or the empty one created at the start.
            return result;
        }

        #endregion

        #endregion
    }
}
