using System.Globalization;

namespace SYDALIX.CIP.DistributorSearch
{
    public static class PriceFormat
    {
        /// <summary>
        /// A price without the trailing zeros of its decimals ("0.50" is "0.5", "1.00" is "1"; a whole "100" stays "100").
        /// </summary>
        public static string TrimZeros(decimal price)
        {
            string priceText = price.ToString();
            string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            return priceText.Contains(separator) ? priceText.TrimEnd('0').TrimEnd(separator.ToCharArray()) : priceText;
        }
    }
}
