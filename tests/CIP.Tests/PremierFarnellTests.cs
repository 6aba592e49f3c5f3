/*
 * Exercises the distributor search pages with the signed-in admin browser, using DistributorTests
 * helpers to search, read found part numbers, open details and add a part as temporary. One test
 * checks keyword and part-number results, the rendered details and the mapping into Resistors. The
 * other changes the saved customer country and checks the currency of prices.
 */
using System;
using System.Linq;
using Xunit;

namespace CIP.Tests
{
    public class PremierFarnellTests
    {
        private readonly Browser admin = Browser.SignedIn("admin");

        [Fact]
        public void SearchesNewarkShowsAPartAndAddsIt()
        {
            // Found results are sorted before comparing, so the page's own order does not matter
            // here.
            Assert.Equal(new[] { "1469753", "9238603" }, DistributorTests.Found(DistributorTests.Search(admin, "thick film", false, "Newark")).OrderBy(x => x));
            Page page = DistributorTests.Search(admin, "thick film", false, "Newark");
            // Ticking the RoHS box and searching again narrows the two hits to one.
            Assert.Equal(new[] { "9238603" }, DistributorTests.Found(admin.Click(page, DistributorTests.P + "search_btn", DistributorTests.P + "rohs_cb", "on")));

            Page found = DistributorTests.Search(admin, "RC0603FR-0710KL", true, "Newark");
            Assert.Equal(new[] { "9238603" }, DistributorTests.Found(found));
            Page details = DistributorTests.Details(admin, found, "9238603");
            Assert.Matches("Manufacturer</td>\\s*<td><span style=''>Yageo</span>", details.Body);
            // Each price break is shown with its quantity range: 0.1 for 1 to 99, and 0.01 from
            // 100.
            Assert.Contains("<span style=''>$ 0.1 (1-99), 0.01 (100)</span>", details.Body);
            Assert.Matches("Tolerance</td><td>1 %</td>", details.Body);
            Assert.Contains("src=\"http://127.0.0.1:8081/images/pf/standard/RC0603.png\"", details.Body);

            string tmp = DistributorTests.AddAsTemporaryPart(admin, details, "Resistors");
            Assert.Equal("10 kOhm", TestDatabase.Scalar("SELECT `Value` FROM Resistors WHERE PART_NUMBER = '" + tmp + "'"));
            Assert.Equal("Chip Resistors", TestDatabase.Scalar("SELECT `Part Type` FROM Resistors WHERE PART_NUMBER = '" + tmp + "'"));
        }

        [Fact]
        public void PricesForSwitzerlandAreInSwissFrancs()
        {
            Page page = admin.Get("AdminDistributor.aspx");
            admin.Click(page, page.Name("farnellSaveButton"), page.Name("farnellCustomerCountryDropDownList"), "Switzerland");
            try
            {
                Page found = DistributorTests.Search(admin, "RC0603FR-0710KL", true, "Premier Farnell");
                Assert.Contains("<span style=''>CHF 0.1 (1-99), 0.01 (100)</span>", DistributorTests.Details(admin, found, "9238603").Body);
            }
            finally
            {
                // Restoring the country in finally keeps other tests seeing dollar prices even
                // when the assertion fails.
                admin.Click(page, page.Name("farnellSaveButton"), page.Name("farnellCustomerCountryDropDownList"), "US");
            }
        }
    }
}
