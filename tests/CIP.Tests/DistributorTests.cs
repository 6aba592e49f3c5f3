/*
 * Exercises DistributorSearch.aspx and its part details as a signed-in admin: keyword and
 * manufacturer part number searches, the in-stock filter, showing a part's details and adding it
 * to CIP. The public static helpers chain together: Search returns the results page, Found reads
 * the part numbers off it, Details posts a chosen row, and AddAsTemporaryPart creates a part from
 * the details. The constructor removes every manufacturer part that has a distributor part number,
 * together with its component links, so each test starts without parts that earlier distributor
 * tests added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CIP.Tests
{
    /// <summary>The Distributor tab, against the distributor stand-ins (scripts/test.sh serves them).</summary>
    public class DistributorTests
    {
        /// <summary>
        /// The prefix ASP.NET gives to control names inside the master page's content placeholder.
        /// Posted field names are built from it.
        /// </summary>
        public const string P = "ctl00$ContentPlaceHolder1$";
        private readonly Browser admin = Browser.SignedIn("admin");

        public DistributorTests()
        {
            // The links are deleted first, joined to their manufacturer parts on manufacturer and
            // manufacturer PN. The next statement deletes those parts, and after that the join
            // would find nothing.
            TestDatabase.Execute("DELETE l FROM ComponentManufacturerParts l JOIN ManufacturerParts m USING (Manufacturer, `Manufacturer PN`) WHERE m.`Distributor PN` IS NOT NULL");
            TestDatabase.Execute("DELETE FROM ManufacturerParts WHERE `Distributor PN` IS NOT NULL");
        }

        /// <summary>Checks the distributors (by name) and searches.</summary>
        public static Page Search(Browser browser, string keyword, bool manufacturerPN, params string[] distributors)
        {
            Page page = browser.Get("DistributorSearch.aspx");
            var values = new List<string>();
            foreach (string distributor in distributors)
            {
                // Finds the checkbox whose value is the distributor name. Regex.Escape makes the
                // name match literally.
                string box = Regex.Match(page.Body, "name=\"([^\"]*distributorCheckBoxList\\$\\d+)\"[^>]*value=\"" + Regex.Escape(distributor) + "\"").Groups[1].Value;
                // The values list grows with each distributor, and every postback sends all the
                // boxes checked so far, so earlier choices stay checked.
                values.AddRange(new[] { box, distributor });
                page = browser.PostBack(page, box, values.ToArray());
            }
            if (manufacturerPN)
                page = browser.PostBack(page, P + "serach_type_ddl", P + "serach_type_ddl", "Manufacturer Part Number");
            return browser.Click(page, P + "search_btn", P + "search_tb", keyword);
        }

        /// <summary>The distributor part numbers in the results, in their order.</summary>
        public static string[] Found(Page page)
        {
            // Result rows are the tr elements whose attributes hold a __doPostBack with Link. The
            // second cell of such a row is the distributor part number.
            return Regex.Matches(page.Body, "<tr[^>]*__doPostBack[^>]*Link[^>]*>\\s*<td>[^<]*</td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>Clicks the result row of a distributor part number: its details.</summary>
        public static Page Details(Browser browser, Page results, string distributorPN)
        {
            // Takes the postback target from the row whose second cell is the wanted part number.
            // In the onclick attribute the single quotes are HTML-encoded as &#39;.
            string row = Regex.Match(results.Body, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;Link&#39;\\)\"[^>]*>\\s*<td>[^<]*</td><td>" + Regex.Escape(distributorPN) + "</td>").Groups[1].Value;
            // Posting __EVENTTARGET and __EVENTARGUMENT by hand does what the row's __doPostBack
            // call would do.
            return browser.Post(results, new Dictionary<string, string> { { "__EVENTTARGET", row }, { "__EVENTARGUMENT", "Link" } });
        }

        /// <summary>Adds the part shown in the details to CIP as a TMP part of the table; returns the new part number.</summary>
        public static string AddAsTemporaryPart(Browser browser, Page details, string table)
        {
            Page chosen = browser.PostBack(details, P + "TempTable", P + "TempTable", table);
            Page added = browser.Click(chosen, P + "addButton");
            if (added.Body.Contains(P + "continue_btn"))  // the manufacturer part is in CIP already: keep its common data
                added = browser.Click(added, P + "continue_btn");
            // Success is a redirect whose Location carries tmppartcreated=true and the new part
            // number in originalpartnumber. That number is returned exactly as it appears in the
            // URL, without decoding.
            Assert.Equal(302, added.Response.Status);
            Assert.Contains("tmppartcreated=true", added.Response.Location);
            return Regex.Match(added.Response.Location, "originalpartnumber=([^&]*)").Groups[1].Value;
        }

        [Fact]
        public void SearchesMouserByKeywordStockAndManufacturerPartNumber()
        {
            // The order of the results is not part of the check, so they are sorted before
            // comparing.
            Assert.Equal(new[] { "595-NE555P", "595-TLC555CP" }, Found(Search(admin, "timer", false, "Mouser")).OrderBy(x => x));
            Page page = Search(admin, "timer", false, "Mouser");
            // Searching again with the in-stock box on leaves only NE555P of the two timers.
            Assert.Equal(new[] { "595-NE555P" }, Found(admin.Click(page, P + "search_btn", P + "instock_cb", "on")));
            Assert.Equal(new[] { "511-LM317T" }, Found(Search(admin, "LM317T", true, "Mouser")));

            Page none = Search(admin, "flux capacitor", false, "Mouser");
            Assert.Empty(Found(none));
            // A search with no hits is not an error: the search_error span stays empty.
            Assert.Matches("search_error\"[^>]*></span>", none.Body);
        }

        [Fact]
        public void ASearchWithNoDistributorIsRefused()
        {
            Page page = admin.Get("DistributorSearch.aspx");
            Assert.Contains("Select at least one distributor.", admin.Click(page, P + "search_btn", P + "search_tb", "timer").Body);
        }

        [Fact]
        public void ShowsAPartsDetailsAndAddsItToCip()
        {
            Page details = Details(admin, Search(admin, "timer", false, "Mouser"), "595-NE555P");
            Assert.Matches("Manufacturer PN</td>\\s*<td><span style=''>NE555P</span>", details.Body);
            Assert.Matches("Supply Voltage</td><td>4.5 to 16 V</td>", details.Body);
            Assert.Matches("src=\"http://127.0.0.1:8081/images/NE555P.png\"", details.Body);

            string tmp = AddAsTemporaryPart(admin, details, "ICs");
            Assert.Equal("NE555P", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = '" + tmp + "'"));
            Assert.Equal("Timers", TestDatabase.Scalar("SELECT `Part Type` FROM ICs WHERE PART_NUMBER = '" + tmp + "'"));
            Assert.Equal("595-NE555P", TestDatabase.Scalar("SELECT m.`Distributor PN` FROM ComponentManufacturerParts l JOIN ManufacturerParts m USING (Manufacturer, `Manufacturer PN`) WHERE l.PART_NUMBER = '" + tmp + "'"));
            // Adding the same part again stops on a page that offers cancel, and cancelling there
            // answers 200 rather than a redirect.
            Page inCip = admin.Click(admin.PostBack(details, P + "TempTable", P + "TempTable", "ICs"), P + "addButton");
            Assert.Equal(200, admin.Click(inCip, P + "cancel_btn").Response.Status);

            // DIST-R1 is made again with nothing but its part number, to be the target of the
            // existing-part route.
            TestDatabase.Execute("DELETE FROM Resistors WHERE PART_NUMBER = 'DIST-R1'");
            TestDatabase.Execute("INSERT INTO Resistors (PART_NUMBER) VALUES ('DIST-R1')");
            Page resistor = Details(admin, Search(admin, "RC0603FR-0710KL", true, "Mouser"), "603-RC0603FR-0710KL");
            Page table = admin.PostBack(resistor, P + "TempTable", P + "TempTable", "Resistors");
            Page existing = admin.PostBack(table, P + "addActionDropDownList", P + "addActionDropDownList", "Add to Existing Part");
            // With Add to Existing Part, the target is chosen in pnDropDownList, and the result
            // must be a link from DIST-R1 to the shown part's manufacturer.
            Page linked = admin.Click(existing, P + "addButton", P + "pnDropDownList", "DIST-R1");
            Assert.Contains("originalpartnumber=DIST-R1", linked.Response.Location);
            Assert.Equal("Yageo", TestDatabase.Scalar("SELECT Manufacturer FROM ComponentManufacturerParts WHERE PART_NUMBER = 'DIST-R1'"));
        }
    }
}
