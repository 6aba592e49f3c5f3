using System.Data;
using System.Text.RegularExpressions;

namespace SYDALIX.CIP.DistributorSearch
{
    /// <summary>
    /// The table of a distributor search's results, with the columns MouserSearch gives it.
    /// </summary>
    public static class DistributorResultsTable
    {
        public static DataTable Create()
        {
            DataTable distributorData = new DataTable();
            distributorData.Columns.Add("Distributor");
            distributorData.Columns.Add("Distributor PN");
            distributorData.Columns.Add("Manufacturer");
            distributorData.Columns.Add("Manufacturer PN");
            distributorData.Columns.Add("Description");
            distributorData.Columns.Add("Category");
            distributorData.Columns.Add("Quantity On Hand", typeof(int));
            distributorData.Columns.Add("Price");
            distributorData.Columns.Add("PriceCurrency", typeof(string));
            distributorData.Columns.Add("PriceValue", typeof(decimal));
            return distributorData;
        }

        /// <summary>
        /// Adds a found part; the price text (e.g. "$ 0.55") is split into its currency and its value.
        /// </summary>
        public static void Add(DataTable distributorData, string distributor, object distributorPN, object manufacturer, object manufacturerPN,
            object description, object category, object quantityOnHand, string price)
        {
            decimal priceValue = 0M;
            Match m = Regex.Match(price, @"^(.*?)(\d*\.?\d*)$");
            decimal.TryParse(m.Groups[2].Value, out priceValue);
            distributorData.Rows.Add(distributor, distributorPN, manufacturer, manufacturerPN, description, category, quantityOnHand,
                price, m.Groups[1].Value.Trim(), priceValue);
        }
    }
}
