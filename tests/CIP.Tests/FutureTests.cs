/*
 * Searches one distributor through the DistributorTests helpers and narrows the results with its
 * lead-free filter. It checks a price in the result table and a part's details, then adds that
 * part as a temporary capacitor and reads its value and part type back from the database.
 */
using System;
using System.Linq;
using Xunit;

namespace CIP.Tests
{
    public class FutureTests
    {
        private readonly Browser admin = Browser.SignedIn("admin");

        [Fact]
        public void SearchesFutureShowsAPartAndAddsIt()
        {
            Assert.Equal(new[] { "FE-1009", "FE-1010" }, DistributorTests.Found(DistributorTests.Search(admin, "capacitor", false, "Future")).OrderBy(x => x));
            Page page = DistributorTests.Search(admin, "capacitor", false, "Future");
            // A new click on the same results page with only the lead-free box ticked leaves one
            // of the two capacitors.
            Assert.Equal(new[] { "FE-1009" }, DistributorTests.Found(admin.Click(page, DistributorTests.P + "search_btn", DistributorTests.P + "leadfree_cb", "on")));

            Page adc = DistributorTests.Search(admin, "AD7705BRZ", true, "Future");
            Assert.Equal(new[] { "FE-1012" }, DistributorTests.Found(adc));
            // The price appears in the result row itself, before any details are opened.
            Assert.Contains("<td>$ 10</td>", adc.Body);

            Page details = DistributorTests.Details(admin, DistributorTests.Search(admin, "GRM188R71H104KA93D", true, "Future"), "FE-1009");
            Assert.Matches("Manufacturer</td>\\s*<td><span style=''>Murata</span>", details.Body);
            Assert.Matches("Dielectric</td><td>X7R</td>", details.Body);
            // The image is rendered as a picture, not as an Image row in the attribute table.
            Assert.DoesNotMatch(">Image</td>", details.Body);
            Assert.Contains("src=\"http://127.0.0.1:8081/images/GRM188.png\"", details.Body);

            string tmp = DistributorTests.AddAsTemporaryPart(admin, details, "Capacitors");
            Assert.Equal("100 nF", TestDatabase.Scalar("SELECT `Value` FROM Capacitors WHERE PART_NUMBER = '" + tmp + "'"));
            Assert.Equal("Ceramic Capacitors", TestDatabase.Scalar("SELECT `Part Type` FROM Capacitors WHERE PART_NUMBER = '" + tmp + "'"));
        }
    }
}
