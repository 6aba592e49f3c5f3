/*
 * Searches one distributor from the Distributor tab and checks that its filter check boxes narrow
 * the results. It then shows one part's details and adds that part as a temporary IC, and checks
 * that searching two distributors at once merges both result sets. Search, Found, Details and
 * AddAsTemporaryPart are the helpers from DistributorTests. The constructor first deletes the
 * parts and links that earlier distributor adds left behind.
 */
using System;
using System.Linq;
using Xunit;

namespace CIP.Tests
{
    public class DigiKeyTests
    {
        private readonly Browser admin = Browser.SignedIn("admin");

        public DigiKeyTests()
        {
            // Links are deleted first, joined on manufacturer and manufacturer part number, so
            // that no link is left pointing at a manufacturer part the next statement removes.
            TestDatabase.Execute("DELETE l FROM ComponentManufacturerParts l JOIN ManufacturerParts m USING (Manufacturer, `Manufacturer PN`) WHERE m.`Distributor PN` IS NOT NULL");
            TestDatabase.Execute("DELETE FROM ManufacturerParts WHERE `Distributor PN` IS NOT NULL");
        }

        [Fact]
        public void SearchesDigiKeyWithItsFiltersAndShowsAPart()
        {
            Assert.Equal(new[] { "296-1089-5-ND", "MCP6002-I/P-ND" }, DistributorTests.Found(DistributorTests.Search(admin, "amplifier", false, "Digi-Key")).OrderBy(x => x));
            Page page = DistributorTests.Search(admin, "amplifier", false, "Digi-Key");
            // Both clicks reuse the same results page. The first keeps the keyword already in the
            // form and only ticks the RoHS box. The second replaces the keyword and ticks the
            // in-stock box.
            Assert.Equal(new[] { "MCP6002-I/P-ND" }, DistributorTests.Found(admin.Click(page, DistributorTests.P + "search_btn", DistributorTests.P + "rohs_cb", "on")));
            Assert.Equal(new[] { "296-1411-5-ND" }, DistributorTests.Found(admin.Click(page, DistributorTests.P + "search_btn", DistributorTests.P + "search_tb", "timer", DistributorTests.P + "instock_cb", "on")));

            Page found = DistributorTests.Search(admin, "AD7705BRZ", true, "Digi-Key");
            Assert.Equal(new[] { "AD7705BRZ-ND" }, DistributorTests.Found(found));
            Page details = DistributorTests.Details(admin, found, "AD7705BRZ-ND");
            Assert.Matches("Manufacturer</td>\\s*<td><span style=''>Analog Devices</span>", details.Body);
            Assert.Contains("<span style=''>$ 10 (1-9), 9.5 (10+)</span>", details.Body);
            Assert.Matches("Resolution</td><td>16 bit</td>", details.Body);
            Assert.Contains("src=\"http://127.0.0.1:8081/images/AD7705.png\"", details.Body);

            string tmp = DistributorTests.AddAsTemporaryPart(admin, details, "ICs");
            Assert.Equal("AD7705BRZ", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = '" + tmp + "'"));
            Assert.Equal("16-bit sigma-delta ADC, 2 channels, SOIC-16", TestDatabase.Scalar("SELECT Description FROM ICs WHERE PART_NUMBER = '" + tmp + "'"));
        }

        [Fact]
        public void DigiKeyAndMouserTogetherMergeTheirResults()
        {
            // Both sides are sorted because the test does not fix the order in which the two
            // distributors' rows arrive.
            Assert.Equal(new[] { "511-LM317T", "497-1575-5-ND" }.OrderBy(x => x),
                DistributorTests.Found(DistributorTests.Search(admin, "LM317T", true, "Mouser", "Digi-Key")).OrderBy(x => x));
        }
    }
}
