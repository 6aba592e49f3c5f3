/*
 * Runs the Arrow search of the distributor page through the DistributorTests helpers: the keyword
 * results, the RoHS and in-stock filters, one part's details, and adding that part as a temporary
 * part.
 */
using System;
using System.Linq;
using Xunit;

namespace CIP.Tests
{
    public class ArrowTests
    {
        private readonly Browser admin = Browser.SignedIn("admin");

        [Fact]
        public void SearchesArrowWithItsRoHSChoiceShowsAPartAndAddsIt()
        {
            Page page = DistributorTests.Search(admin, "amplifier", false, "Arrow");
            Assert.Equal(new[] { "mcp6002-i-p-microchip", "ua741cp-texas-instruments" }, DistributorTests.Found(page).OrderBy(x => x));
            Assert.Contains("eurohos", page.Body);
            // Searches again from the first results page with the RoHS box checked and the eurohos
            // choice, which leaves only the MCP6002.
            Assert.Equal(new[] { "mcp6002-i-p-microchip" }, DistributorTests.Found(admin.Click(page, DistributorTests.P + "search_btn",
                DistributorTests.P + "rohs_cb", "on", DistributorTests.P + "arrowRoHSButtons", "eurohos")));
            // Also starts from the first page, so only the new keyword and the in-stock box apply.
            Assert.Equal(new[] { "ne555p-texas-instruments" }, DistributorTests.Found(admin.Click(page, DistributorTests.P + "search_btn",
                DistributorTests.P + "search_tb", "timer", DistributorTests.P + "instock_cb", "on")));

            Page found = DistributorTests.Search(admin, "MC7805CTG", true, "Arrow");
            Assert.Equal(new[] { "mc7805ctg-on-semiconductor" }, DistributorTests.Found(found));
            Page details = DistributorTests.Details(admin, found, "mc7805ctg-on-semiconductor");
            Assert.Matches("Manufacturer</td>\\s*<td><span style=''>ON Semiconductor</span>", details.Body);
            Assert.Matches("RoHS</td>\\s*<td><span style=''>EU RoHS, China RoHS</span>", details.Body);
            Assert.Matches("Output Voltage</td><td>5 V</td>", details.Body);
            Assert.Contains("src=\"http://127.0.0.1:8081/images/MC7805CTG.png\"", details.Body);

            // The added temporary part takes the manufacturer part number as its Value and the
            // distributor category as its Part Type.
            string tmp = DistributorTests.AddAsTemporaryPart(admin, details, "ICs");
            Assert.Equal("MC7805CTG", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = '" + tmp + "'"));
            Assert.Equal("Linear Regulators", TestDatabase.Scalar("SELECT `Part Type` FROM ICs WHERE PART_NUMBER = '" + tmp + "'"));
        }
    }
}
