/*
 * Turns a Product from the PremierFarnell namespace into single field values that are looked up by
 * a loosely spelled, case-insensitive field name, and reads the same fields back out of a
 * DistributorFieldValueSet of values that were already extracted. The first
 * GetProductAttributeValue maps each alias of a field to one Product member. It formats prices and
 * image paths with settings from NewarkConfiguration and falls back to the product's free-form
 * attributes. It then turns null into DBNull.Value and applies the configured character
 * replacements to strings. The second overload accepts the same aliases but only probes the set
 * for each alias key in a fixed order, with no formatting. The two overloads share no state, so
 * calls can be made in any order.
 */
using System;

using Microsoft.Web.Services3.Security;

using PremierFarnell;

namespace SYDALIX.CIP.DistributorSearch.Premier
{
  /// <summary>
  /// Holds no fields, so neither overload depends on earlier calls and one instance can serve any
  /// number of lookups.
  /// </summary>
  public class PremierResultsHelper : IDistributorSearchResultsHelper
  {
    /// <summary>
    /// Nothing to initialize; the first overload loads its configuration itself on each call.
    /// </summary>
    public PremierResultsHelper()
    {
    }

    /// <summary>
    /// Returns one named field of resultSet, or DBNull.Value when the field is missing, unset or
    /// blank, so the result is never null. name must not be null, because it is lowercased before
    /// the switch. Names not in the switch are matched against the product's attribute labels.
    /// </summary>
    public object GetProductAttributeValue(string name, object resultSet)
    {
      // Loaded on every call, before the product is checked. ImageURL, Currency and
      // CharacterReplacements from it feed the image, price and post-processing steps below.
      NewarkConfiguration configuration = NewarkConfiguration.LoadFromConfiguration();

      // A direct cast. A null resultSet passes it and goes straight to the return with
      // DBNull.Value, while an object of any other type throws InvalidCastException.
      Product product = (Product)resultSet;
      // Default result. Any branch that assigns nothing, such as an image case whose path parts
      // are blank, leaves DBNull.Value.
      object returnValue = DBNull.Value;
      if (product != null)
      {
        // Used only by the unitprice branch; it is declared here because all sections of a switch
        // share one scope.
        PriceBreak cheapestPriceBreak;
        // Lowercasing and trimming make ' Brand Name ' and 'BRANDNAME' reach the same case. Inner
        // spaces are kept, which is why spaced and unspaced spellings are listed as separate
        // labels.
        switch (name.ToLowerInvariant().Trim())
        {
          case "brandname":
          case "brand name":
          case "manufacturer":
          case "manufacturername":
          case "manufacturer name":
            returnValue = product.brandName;
            break;
          case "category":
            returnValue = product.category;
            break;
          case "comingsoon":
          case "coming soon":
            // For members paired with a ...Specified flag, the value is reported only when the
            // flag is set; otherwise the result is DBNull.Value. The (object) cast gives both
            // branches of the conditional a common type with DBNull.Value.
            returnValue = product.comingSoonSpecified ? (object)product.comingSoon : DBNull.Value;
            break;
          case "comingsoonspecified":
          case "coming soon specified":
            // Returns the raw bool flag itself, so an unset comingSoon can be told apart from a
            // reported value.
            returnValue = product.comingSoonSpecified;
            break;
          case "countryoforigin":
          case "country of origin":
            returnValue = product.countryOfOrigin;
            break;
          case "datasheet":
            // Only the url of the first datasheet is reported. A null or empty array gives
            // DBNull.Value.
            returnValue = product.datasheets != null && product.datasheets.Length > 0 ? (object)product.datasheets[0].url : DBNull.Value;
            break;
          case "discountreason":
          case "discount reason":
            returnValue = product.discountReasonSpecified ? (object)product.discountReason : DBNull.Value;
            break;
          case "discountreasonspecified":
          case "discount reason specified":
            returnValue = product.discountReasonSpecified;
            break;
          case "displayname":
          case "display name":
          case "description":
            returnValue = product.displayName;
            break;
          case "expectedarrivaldate":
          case "expected arrival date":
            returnValue = product.expectedArrivalDateSpecified ? (object)product.expectedArrivalDate : DBNull.Value;
            break;
          case "expectedarrivaldatespecified":
          case "expected arrival date specified":
            returnValue = product.expectedArrivalDateSpecified;
            break;
          case "id":
            returnValue = product.id;
            break;
          case "image":
            // The URL is built only when image exists and both vrntPath and baseName are
            // non-blank; otherwise the result stays DBNull.Value. 'image' and 'image.standard'
            // produce the same string.
            if (product.image != null && product.image.vrntPath != null && product.image.vrntPath.Trim() != string.Empty && product.image.baseName != null && product.image.baseName.Trim() != string.Empty)
            {
              // Plain concatenation with no separators added. ImageURL 'A/', vrntPath 'p/' and
              // baseName 'b.jpg' give 'A/p/standardb.jpg', so any slashes must already be in the
              // configured and returned parts.
              returnValue = configuration.ImageURL + product.image.vrntPath + "standard" + product.image.baseName;
            }
            break;
          case "image.thumbnail":
            if (product.image != null && product.image.vrntPath != null && product.image.vrntPath.Trim() != string.Empty && product.image.baseName != null && product.image.baseName.Trim() != string.Empty)
            {
              // Same pattern with the thumbnail segment: the example above would give
              // 'A/p/thumbnailb.jpg'.
              returnValue = configuration.ImageURL + product.image.vrntPath + "thumbnail" + product.image.baseName;
            }
            break;
          case "image.standard":
            if (product.image != null && product.image.vrntPath != null && product.image.vrntPath.Trim() != string.Empty && product.image.baseName != null && product.image.baseName.Trim() != string.Empty)
            {
              returnValue = configuration.ImageURL + product.image.vrntPath + "standard" + product.image.baseName;
            }
            break;
          case "image.basename":
            // The raw path part is returned untrimmed. A null image yields null here, which the
            // check after the switch turns into DBNull.Value.
            returnValue = product.image == null ? null : product.image.baseName;
            break;
          case "image.vrntpath":
            returnValue = product.image == null ? null : product.image.vrntPath;
            break;
          case "inv":
          case "inventory":
            // Unlike the other flagged members, this one falls back to null; the check after the
            // switch still turns that into DBNull.Value.
            returnValue = product.invSpecified ? (object)product.inv : null;
            break;
          case "inventorycode":
          case "inventory code":
            // inventoryCode is gated on invSpecified, the same flag as inv, not on a flag of its
            // own.
            returnValue = product.invSpecified ? (object)product.inventoryCode : DBNull.Value;
            break;
          case "invspecified":
          case "inv specified":
          case "inventory specified":
            returnValue = product.invSpecified;
            break;
          case "isawaitingrelease":
          case "is awaiting release":
            returnValue = product.isAwaitingReleaseSpecified ? (object)product.isAwaitingRelease : DBNull.Value;
            break;
          case "isawaitingreleasespecified":
          case "is awaiting release specified":
            returnValue = product.isAwaitingReleaseSpecified;
            break;
          case "isspecialorder":
          case "is special order":
            returnValue = product.isSpecialOrderSpecified ? (object)product.isSpecialOrder : DBNull.Value;
            break;
          case "isspecialorderspecified":
          case "is special order specified":
            returnValue = product.isSpecialOrderSpecified;
            break;
          case "manufacturerseref":
            returnValue = product.manufacturerSERef;
            break;
          case "nationalclasscode":
          case "national class code":
            returnValue = product.nationalClassCode;
            break;
          case "packsize":
          case "pack size":
            returnValue = product.packSizeSpecified ? (object)product.packSize : DBNull.Value;
            break;
          case "productstatus":
          case "product status":
            returnValue = product.productStatus;
            break;
          case "publishingmodule":
          case "publishing module":
            returnValue = product.publishingModule;
            break;
          case "reeling":
            returnValue = product.reelingSpecified ? (object)product.reeling : DBNull.Value;
            break;
          case "reelingspecified":
          case "reeling specified":
            returnValue = product.reelingSpecified;
            break;
          case "related.containaccessories":
            // The related.* cases need related to exist. Without it, both the value and its
            // ...Specified case give DBNull.Value, whereas the top-level flag cases always return
            // a bool.
            returnValue = product.related != null && product.related.containAccessoriesSpecified ? (object)product.related.containAccessories : DBNull.Value;
            break;
          case "related.containaccessoriesspecified":
            returnValue = product.related != null ? (object)product.related.containAccessoriesSpecified : DBNull.Value;
            break;
          case "related.containalternatives":
            returnValue = product.related != null && product.related.containAlternativesSpecified ? (object)product.related.containAlternatives : DBNull.Value;
            break;
          case "related.containalternativesspecified":
            returnValue = product.related != null ? (object)product.related.containAlternativesSpecified : DBNull.Value;
            break;
          case "related.containcontainrohsaccessories":
            returnValue = product.related != null && product.related.containcontainRoHSAccessoriesSpecified ? (object)product.related.containcontainRoHSAccessories : DBNull.Value;
            break;
          case "related.containcontainrohsaccessoriesspecified":
            returnValue = product.related != null ? (object)product.related.containcontainRoHSAccessoriesSpecified : DBNull.Value;
            break;
          case "related.containcontainrohsalternatives":
            returnValue = product.related != null && product.related.containcontainRoHSAlternativesSpecified ? (object)product.related.containcontainRoHSAlternatives : DBNull.Value;
            break;
          case "related.containcontainrohsalternativesspecified":
            returnValue = product.related != null ? (object)product.related.containcontainRoHSAlternativesSpecified : DBNull.Value;
            break;
          case "releasestatuscode":
          case "release status code":
            returnValue = product.releaseStatusCode;
            break;
          case "rohsstatuscode":
          case "rohs status code":
            returnValue = product.rohsStatusCode;
            break;
          // All seventeen part-number aliases read the same sku member.
          case "sku":
          case "newarkpn":
          case "newark pn":
          case "newarkpartnumber":
          case "newark part number":
          case "farnellpn":
          case "farnell pn":
          case "farnellpartnumber":
          case "farnell part number":
          case "premierpn":
          case "premier pn":
          case "premierpartnumber":
          case "premier part number":
          case "premierfarnellpn":
          case "premier farnell pn":
          case "premierfarnellpartnumber":
          case "premier farnell part number":
            returnValue = product.sku;
            break;
          case "stockistwarehouse":
            returnValue = product.stockistWarehouse;
            break;
          case "translatedmanufacturerpartnumber":
          case "translated manufacturer part number":
          case "manufacturerpartnumber":
          case "manufacturer part number":
          case "manufacturerpn":
          case "manufacturer pn":
            returnValue = product.translatedManufacturerPartNumber;
            break;
          case "translatedminimumorderquality":
          case "translated minimum order quality":
          case "minimumorderquality":
          case "minimum order quality":
            // The translated and untranslated spellings both read the translated member and its
            // flag.
            returnValue = product.translatedMinimumOrderQualitySpecified ? (object)product.translatedMinimumOrderQuality : DBNull.Value;
            break;
          case "translatedminimumorderqualityspecified":
          case "translated minimum order quality specified":
          case "minimumorderqualityspecified":
          case "minimum order quality specified":
            returnValue = product.translatedMinimumOrderQualitySpecified;
            break;
          case "translatedprimarycatalogpage":
          case "translated primary catalog page":
          case "primarycatalogpage":
          case "primary catalog page":
            returnValue = product.translatedPrimaryCatalogPage;
            break;
          case "unitofmeasure":
          case "unit of measure":
          case "uom":
            returnValue = product.unitOfMeasure;
            break;
          case "vathandlingcode":
          case "vat handling code":
            returnValue = product.vatHandlingCode;
            break;
          case "vendorid":
          case "vendor id":
            returnValue = product.vendorId;
            break;
          case "vendorname":
          case "vendor name":
            returnValue = product.vendorName;
            break;
          case "prices":
            // Builds one display string: the configured currency and a space, then the cost of
            // each break with its quantity range, separated by ', '. With Currency 'USD' and the
            // breaks (cost 1.5, from 1, to 9) and (cost 1.2, from 10, no to), the result is 'USD
            // 1.5 (1-9), 1.2 (10)'. An empty but non-null array gives just 'USD '.
            if (product.prices != null)
            {
              // returnValue is typed object, so each += below uses C#'s object-plus-string
              // concatenation and the value stays a string.
              returnValue = configuration.Currency + " ";
              for (int priceNumber = 0; priceNumber < product.prices.Length; priceNumber++)
              {
                // The separator goes before every break after the first. This includes breaks
                // skipped for lacking a cost, so such a break leaves nothing between two
                // separators.
                if (priceNumber > 0)
                {
                  returnValue += ", ";
                }
                if (product.prices[priceNumber].costSpecified)
                {
                  // cost is cast to double and formatted with the current culture, so the decimal
                  // separator follows the culture of the thread.
                  returnValue += ((double)product.prices[priceNumber].cost).ToString();
                  // Shows '(from-to)' when both ends are set, or one number in parentheses when
                  // only one end is set; with neither, only the cost appears.
                  if (product.prices[priceNumber].fromSpecified && product.prices[priceNumber].toSpecified)
                  {
                    returnValue += string.Format(" ({0}-{1})", product.prices[priceNumber].from, product.prices[priceNumber].to);
                  }
                  else if (product.prices[priceNumber].fromSpecified)
                  {
                    returnValue += string.Format(" ({0})", product.prices[priceNumber].from);
                  }
                  else if (product.prices[priceNumber].toSpecified)
                  {
                    returnValue += string.Format(" ({0})", product.prices[priceNumber].to);
                  }
                }
              }
            }
            else
            {
              // A null array means no price data at all, unlike an empty one, which still yields
              // the currency prefix.
              returnValue = DBNull.Value;
            }
            break;
          case "unitprice":
            // Picks one break: the first one with a cost, replaced by any later costed break with
            // a lower from, as long as both have from set. Example: (from 10, cost 0.8) followed
            // by (from 1, cost 1.0) ends on the from-1 break and reports 1.0, not 0.8.
            if (product.prices != null)
            {
              cheapestPriceBreak = null;
              // Runs over the breaks in array order. When two from values are equal, the earlier
              // break is kept, because the comparison below is strict.
              foreach (PriceBreak pricebreak in product.prices)
              {
                if (pricebreak.costSpecified)
                {
                  if (cheapestPriceBreak == null)
                  {
                    cheapestPriceBreak = pricebreak;
                  }
                  // A break without from never replaces the current pick, and if the current pick
                  // has no from, no later break replaces it.
                  if (pricebreak.fromSpecified && cheapestPriceBreak.fromSpecified && pricebreak.from < cheapestPriceBreak.from)
                  {
                    cheapestPriceBreak = pricebreak;
                  }
                }
              }
              // Null prices or no costed break leave DBNull.Value. The output uses the same
              // 'currency cost' form as prices, but without a range.
              if (cheapestPriceBreak != null)
              {
                returnValue = configuration.Currency + " " + ((double)cheapestPriceBreak.cost).ToString();
              }
            }
            break;
          default:
            // Any other name is matched against the product's free-form attributes. The original
            // name is used here, not the lowercased one, and the first label that matches wins.
            if (product.attributes != null)
            {
              foreach (PremierFarnell.Attribute attribute in product.attributes)
              {
                // Both sides are trimmed and compared case-insensitively under the current
                // culture, so ' resistance ' matches a label 'Resistance'.
                if (name.Trim().Equals(attribute.attributeLabel.Trim(), StringComparison.CurrentCultureIgnoreCase))
                {
                  returnValue = attribute.attributeValue;
                  // A non-blank unit is appended after a space, so value '10' with unit 'mm' gives
                  // '10 mm'. When no label matches, the result stays DBNull.Value.
                  if (attribute.attributeUnit != null && attribute.attributeUnit.Trim() != string.Empty)
                  {
                    returnValue += " " + attribute.attributeUnit;
                  }
                  break;
                }
              }
            }
            break;
        }
        // Normalizes the result: any branch that produced null reports DBNull.Value instead.
        if (returnValue == null)
        {
          returnValue = DBNull.Value;
        }
        else if (returnValue is string)
        {
          // Replacements run in the order the configuration lists them, each on the output of the
          // previous one, so 'a'->'b' followed by 'b'->'c' turns 'a' into 'c'. Only strings are
          // touched; bools, numbers and dates from flagged members pass through unchanged.
          foreach (Replacement replacement in configuration.CharacterReplacements)
          {
            returnValue = ((string)returnValue).Replace(replacement.Key, replacement.Value);
          }
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Reads a field from a set of values that were already extracted, not from a Product. Each
    /// alias key the field accepts is probed in a fixed order, and the first one present is
    /// returned, whichever alias was asked for. No configuration, formatting, null-to-DBNull
    /// conversion or character replacement is applied. The result is never null: null input or a
    /// missing key gives a fresh default DistributorFieldValue.
    /// </summary>
    public DistributorFieldValue GetProductAttributeValue(string name, DistributorFieldValueSet set)
    {
      // Default result, returned unchanged when name or set is null or no probed key is present.
      DistributorFieldValue value = new DistributorFieldValue();
      // Both checks guard the ToLowerInvariant call and the lookups below.
      if (name != null && set != null)
      {
        // Keys are probed as the literal lowercase spellings below. Whether entries stored under
        // other casings match depends on how the set compares its keys.
        switch (name.ToLowerInvariant().Trim())
        {
          case "brandname":
          case "brand name":
          case "manufacturer":
          case "manufacturername":
          case "manufacturer name":
            // Example: asking for 'manufacturer' on a set holding both 'brandname' and
            // 'manufacturer' returns the 'brandname' entry, because that key is probed first.
            if (set.ContainsKey("brandname"))
            {
              value = set["brandname"];
            }
            else if (set.ContainsKey("brand name"))
            {
              value = set["brand name"];
            }
            else if (set.ContainsKey("manufacturer"))
            {
              value = set["manufacturer"];
            }
            else if (set.ContainsKey("manufacturername"))
            {
              value = set["manufacturername"];
            }
            else if (set.ContainsKey("manufacturer name"))
            {
              value = set["manufacturer name"];
            }
            break;
          case "category":
            if (set.ContainsKey("category"))
            {
              value = set["category"];
            }
            break;
          case "comingsoon":
          case "coming soon":
            if (set.ContainsKey("comingsoon"))
            {
              value = set["comingsoon"];
            }
            else if (set.ContainsKey("coming soon"))
            {
              value = set["coming soon"];
            }
            break;
          case "comingsoonspecified":
          case "coming soon specified":
            if (set.ContainsKey("comingsoonspecified"))
            {
              value = set["comingsoonspecified"];
            }
            else if (set.ContainsKey("coming soon specified"))
            {
              value = set["coming soon specified"];
            }
            break;
          case "countryoforigin":
          case "country of origin":
            if (set.ContainsKey("countryoforigin"))
            {
              value = set["countryoforigin"];
            }
            else if (set.ContainsKey("country of origin"))
            {
              value = set["country of origin"];
            }
            break;
          case "datasheet":
            if (set.ContainsKey("datasheet"))
            {
              value = set["datasheet"];
            }
            break;
          case "discountreason":
          case "discount reason":
            if (set.ContainsKey("discountreason"))
            {
              value = set["discountreason"];
            }
            else if (set.ContainsKey("discount reason"))
            {
              value = set["discount reason"];
            }
            break;
          case "discountreasonspecified":
          case "discount reason specified":
            if (set.ContainsKey("discountreasonspecified"))
            {
              value = set["discountreasonspecified"];
            }
            else if (set.ContainsKey("discount reason specified"))
            {
              value = set["discount reason specified"];
            }
            break;
          case "displayname":
          case "display name":
          case "description":
            // 'description' is the last key tried, so a set holding both 'displayname' and
            // 'description' yields the displayname entry.
            if (set.ContainsKey("displayname"))
            {
              value = set["displayname"];
            }
            else if (set.ContainsKey("display name"))
            {
              value = set["display name"];
            }
            else if (set.ContainsKey("description"))
            {
              value = set["description"];
            }
            break;
          case "expectedarrivaldate":
          case "expected arrival date":
            if (set.ContainsKey("expectedarrivaldate"))
            {
              value = set["expectedarrivaldate"];
            }
            else if (set.ContainsKey("expected arrival date"))
            {
              value = set["expected arrival date"];
            }
            break;
          case "expectedarrivaldatespecified":
          case "expected arrival date specified":
            if (set.ContainsKey("expectedarrivaldatespecified"))
            {
              value = set["expectedarrivaldatespecified"];
            }
            else if (set.ContainsKey("expected arrival date specified"))
            {
              value = set["expected arrival date specified"];
            }
            break;
          case "id":
            if (set.ContainsKey("id"))
            {
              value = set["id"];
            }
            break;
          // There is no plain 'image' case here, unlike in the first overload, so 'image' reaches
          // the default branch and is looked up under the key 'image'.
          case "image.thumbnail":
            if (set.ContainsKey("image.thumbnail"))
            {
              value = set["image.thumbnail"];
            }
            break;
          case "image.standard":
            if (set.ContainsKey("image.standard"))
            {
              value = set["image.standard"];
            }
            break;
          case "image.basename":
            if (set.ContainsKey("image.basename"))
            {
              value = set["image.basename"];
            }
            break;
          case "image.vrntpath":
            if (set.ContainsKey("image.vrntpath"))
            {
              value = set["image.vrntpath"];
            }
            break;
          case "inv":
          case "inventory":
            if (set.ContainsKey("inv"))
            {
              value = set["inv"];
            }
            else if (set.ContainsKey("inventory"))
            {
              value = set["inventory"];
            }
            break;
          case "inventorycode":
          case "inventory code":
            if (set.ContainsKey("inventorycode"))
            {
              value = set["inventorycode"];
            }
            else if (set.ContainsKey("inventory code"))
            {
              value = set["inventory code"];
            }
            break;
          case "invspecified":
          case "inv specified":
          case "inventory specified":
            if (set.ContainsKey("invspecified"))
            {
              value = set["invspecified"];
            }
            else if (set.ContainsKey("inv specified"))
            {
              value = set["inv specified"];
            }
            else if (set.ContainsKey("inventory specified"))
            {
              value = set["inventory specified"];
            }
            break;
          case "isawaitingrelease":
          case "is awaiting release":
            if (set.ContainsKey("isawaitingrelease"))
            {
              value = set["isawaitingrelease"];
            }
            else if (set.ContainsKey("is awaiting release"))
            {
              value = set["is awaiting release"];
            }
            break;
          case "isawaitingreleasespecified":
          case "is awaiting release specified":
            if (set.ContainsKey("isawaitingreleasespecified"))
            {
              value = set["isawaitingreleasespecified"];
            }
            else if (set.ContainsKey("is awaiting release specified"))
            {
              value = set["is awaiting release specified"];
            }
            break;
          case "isspecialorder":
          case "is special order":
            if (set.ContainsKey("isspecialorder"))
            {
              value = set["isspecialorder"];
            }
            else if (set.ContainsKey("is special order"))
            {
              value = set["is special order"];
            }
            break;
          case "isspecialorderspecified":
          case "is special order specified":
            if (set.ContainsKey("isspecialorderspecified"))
            {
              value = set["isspecialorderspecified"];
            }
            else if (set.ContainsKey("is special order specified"))
            {
              value = set["is special order specified"];
            }
            break;
          case "manufacturerseref":
            if (set.ContainsKey("manufacturerseref"))
            {
              value = set["manufacturerseref"];
            }
            break;
          case "nationalclasscode":
          case "national class code":
            if (set.ContainsKey("nationalclasscode"))
            {
              value = set["nationalclasscode"];
            }
            else if (set.ContainsKey("national class code"))
            {
              value = set["national class code"];
            }
            break;
          case "packsize":
          case "pack size":
            if (set.ContainsKey("packsize"))
            {
              value = set["packsize"];
            }
            else if (set.ContainsKey("pack size"))
            {
              value = set["pack size"];
            }
            break;
          case "productstatus":
          case "product status":
            if (set.ContainsKey("productstatus"))
            {
              value = set["productstatus"];
            }
            else if (set.ContainsKey("product status"))
            {
              value = set["product status"];
            }
            break;
          case "publishingmodule":
          case "publishing module":
            if (set.ContainsKey("publishingmodule"))
            {
              value = set["publishingmodule"];
            }
            else if (set.ContainsKey("publishing module"))
            {
              value = set["publishing module"];
            }
            break;
          case "reeling":
            if (set.ContainsKey("reeling"))
            {
              value = set["reeling"];
            }
            break;
          case "reelingspecified":
          case "reeling specified":
            if (set.ContainsKey("reelingspecified"))
            {
              value = set["reelingspecified"];
            }
            else if (set.ContainsKey("reeling specified"))
            {
              value = set["reeling specified"];
            }
            break;
          case "related.containaccessories":
            // Dotted related.* and image.* names are single-key cases: only the exact dotted key
            // is probed, with no spaced alternative.
            if (set.ContainsKey("related.containaccessories"))
            {
              value = set["related.containaccessories"];
            }
            break;
          case "related.containaccessoriesspecified":
            if (set.ContainsKey("related.containaccessoriesspecified"))
            {
              value = set["related.containaccessoriesspecified"];
            }
            break;
          case "related.containalternatives":
            if (set.ContainsKey("related.containalternatives"))
            {
              value = set["related.containalternatives"];
            }
            break;
          case "related.containalternativesspecified":
            if (set.ContainsKey("related.containalternativesspecified"))
            {
              value = set["related.containalternativesspecified"];
            }
            break;
          case "related.containcontainrohsaccessories":
            if (set.ContainsKey("related.containcontainrohsaccessories"))
            {
              value = set["related.containcontainrohsaccessories"];
            }
            break;
          case "related.containcontainrohsaccessoriesspecified":
            if (set.ContainsKey("related.containcontainrohsaccessoriesspecified"))
            {
              value = set["related.containcontainrohsaccessoriesspecified"];
            }
            break;
          case "related.containcontainrohsalternatives":
            if (set.ContainsKey("related.containcontainrohsalternatives"))
            {
              value = set["related.containcontainrohsalternatives"];
            }
            break;
          case "related.containcontainrohsalternativesspecified":
            if (set.ContainsKey("related.containcontainrohsalternativesspecified"))
            {
              value = set["related.containcontainrohsalternativesspecified"];
            }
            break;
          case "releasestatuscode":
          case "release status code":
            if (set.ContainsKey("releasestatuscode"))
            {
              value = set["releasestatuscode"];
            }
            else if (set.ContainsKey("release status code"))
            {
              value = set["release status code"];
            }
            break;
          case "rohsstatuscode":
          case "rohs status code":
            if (set.ContainsKey("rohsstatuscode"))
            {
              value = set["rohsstatuscode"];
            }
            else if (set.ContainsKey("rohs status code"))
            {
              value = set["rohs status code"];
            }
            break;
          case "sku":
          case "newarkpn":
          case "newark pn":
          case "newarkpartnumber":
          case "newark part number":
          case "farnellpn":
          case "farnell pn":
          case "farnellpartnumber":
          case "farnell part number":
          case "premierpn":
          case "premier pn":
          case "premierpartnumber":
          case "premier part number":
          case "premierfarnellpn":
          case "premier farnell pn":
          case "premierfarnellpartnumber":
          case "premier farnell part number":
            // All seventeen part-number aliases share this probe chain: 'sku' is tried first and
            // 'premier farnell part number' last.
            if (set.ContainsKey("sku"))
            {
              value = set["sku"];
            }
            else if (set.ContainsKey("newarkpn"))
            {
              value = set["newarkpn"];
            }
            else if (set.ContainsKey("newark pn"))
            {
              value = set["newark pn"];
            }
            else if (set.ContainsKey("newarkpartnumber"))
            {
              value = set["newarkpartnumber"];
            }
            else if (set.ContainsKey("newark part number"))
            {
              value = set["newark part number"];
            }
            else if (set.ContainsKey("farnellpn"))
            {
              value = set["farnellpn"];
            }
            else if (set.ContainsKey("farnell pn"))
            {
              value = set["farnell pn"];
            }
            else if (set.ContainsKey("farnellpartnumber"))
            {
              value = set["farnellpartnumber"];
            }
            else if (set.ContainsKey("farnell part number"))
            {
              value = set["farnell part number"];
            }
            else if (set.ContainsKey("premierpn"))
            {
              value = set["premierpn"];
            }
            else if (set.ContainsKey("premier pn"))
            {
              value = set["premier pn"];
            }
            else if (set.ContainsKey("premierpartnumber"))
            {
              value = set["premierpartnumber"];
            }
            else if (set.ContainsKey("premier part number"))
            {
              value = set["premier part number"];
            }
            else if (set.ContainsKey("premierfarnellpn"))
            {
              value = set["premierfarnellpn"];
            }
            else if (set.ContainsKey("premier farnell pn"))
            {
              value = set["premier farnell pn"];
            }
            else if (set.ContainsKey("premierfarnellpartnumber"))
            {
              value = set["premierfarnellpartnumber"];
            }
            else if (set.ContainsKey("premier farnell part number"))
            {
              value = set["premier farnell part number"];
            }
            break;
          case "stockistwarehouse":
            if (set.ContainsKey("stockistwarehouse"))
            {
              value = set["stockistwarehouse"];
            }
            break;
          case "translatedmanufacturerpartnumber":
          case "translated manufacturer part number":
          case "manufacturerpartnumber":
          case "manufacturer part number":
          case "manufacturerpn":
          case "manufacturer pn":
            // The translated spellings are probed before the untranslated ones, matching the first
            // overload, where all of them read the translated member.
            if (set.ContainsKey("translatedmanufacturerpartnumber"))
            {
              value = set["translatedmanufacturerpartnumber"];
            }
            else if (set.ContainsKey("translated manufacturer part number"))
            {
              value = set["translated manufacturer part number"];
            }
            else if (set.ContainsKey("manufacturerpartnumber"))
            {
              value = set["manufacturerpartnumber"];
            }
            else if (set.ContainsKey("manufacturer part number"))
            {
              value = set["manufacturer part number"];
            }
            else if (set.ContainsKey("manufacturerpn"))
            {
              value = set["manufacturerpn"];
            }
            else if (set.ContainsKey("manufacturer pn"))
            {
              value = set["manufacturer pn"];
            }
            break;
          case "translatedminimumorderquality":
          case "translated minimum order quality":
          case "minimumorderquality":
          case "minimum order quality":
            if (set.ContainsKey("translatedminimumorderquality"))
            {
              value = set["translatedminimumorderquality"];
            }
            else if (set.ContainsKey("translated minimum order quality"))
            {
              value = set["translated minimum order quality"];
            }
            else if (set.ContainsKey("minimumorderquality"))
            {
              value = set["minimumorderquality"];
            }
            else if (set.ContainsKey("minimum order quality"))
            {
              value = set["minimum order quality"];
            }
            break;
          case "translatedprimarycatalogpage":
          case "translated primary catalog page":
          case "primarycatalogpage":
          case "primary catalog page":
            if (set.ContainsKey("translatedprimarycatalogpage"))
            {
              value = set["translatedprimarycatalogpage"];
            }
            else if (set.ContainsKey("translated primary catalog page"))
            {
              value = set["translated primary catalog page"];
            }
            else if (set.ContainsKey("primarycatalogpage"))
            {
              value = set["primarycatalogpage"];
            }
            else if (set.ContainsKey("primary catalog page"))
            {
              value = set["primary catalog page"];
            }
            break;
          case "unitofmeasure":
          case "unit of measure":
          case "uom":
            // 'uom' is the last of the three unit keys to be tried.
            if (set.ContainsKey("unitofmeasure"))
            {
              value = set["unitofmeasure"];
            }
            else if (set.ContainsKey("unit of measure"))
            {
              value = set["unit of measure"];
            }
            else if (set.ContainsKey("uom"))
            {
              value = set["uom"];
            }
            break;
          case "vathandlingcode":
          case "vat handling code":
            if (set.ContainsKey("vathandlingcode"))
            {
              value = set["vathandlingcode"];
            }
            else if (set.ContainsKey("vat handling code"))
            {
              value = set["vat handling code"];
            }
            break;
          case "vendorid":
          case "vendor id":
            if (set.ContainsKey("vendorid"))
            {
              value = set["vendorid"];
            }
            else if (set.ContainsKey("vendor id"))
            {
              value = set["vendor id"];
            }
            break;
          case "vendorname":
          case "vendor name":
            if (set.ContainsKey("vendorname"))
            {
              value = set["vendorname"];
            }
            else if (set.ContainsKey("vendor name"))
            {
              value = set["vendor name"];
            }
            break;
          // unitprice and prices are single keys. The stored entry is returned as is, with no
          // reformatting or currency handling.
          case "unitprice":
            if (set.ContainsKey("unitprice"))
            {
              value = set["unitprice"];
            }
            break;
          case "prices":
            if (set.ContainsKey("prices"))
            {
              value = set["prices"];
            }
            break;
          default:
            // Unlisted names, including attribute labels, are looked up by the trimmed original
            // name with its case kept, unlike the listed cases, which use lowercase keys. Example:
            // ' Resistance ' is looked up as 'Resistance'.
            if (set.ContainsKey(name.Trim()))
            {
              value = set[name.Trim()];
            }
            break;
        }
      }
      // Either the entry found for the first matching key or the default instance created at the
      // start.
      return value;
    }
  }
}
