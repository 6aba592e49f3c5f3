/*
 * Tests the parts search page through the signed-in browser. It covers queries over one table or
 * all tables joined by AND and OR, sorting by part number, saved personal searches, adding and
 * removing rows with the additional-fields panel, and CSV export. The constructor reseeds SRCH-
 * parts in Capacitors and Resistors before every test. Search builds a search post, and Results
 * reads back the matched part numbers. Separator and sort direction come from Properties, which
 * the export test changes and restores.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CIP.Tests
{
    public class SearchTests
    {
        private const string P = "ctl00$ContentPlaceHolder1$";

        public SearchTests()
        {
            foreach (string table in new[] { "Capacitors", "Resistors" })
                TestDatabase.Execute("DELETE FROM " + table + " WHERE PART_NUMBER LIKE 'SRCH-%'");
            TestDatabase.Execute("INSERT INTO Capacitors (PART_NUMBER, `Value`, Description) VALUES " +
                "('SRCH-C1', '10uF', 'srchtok cap'), ('SRCH-C2', '100nF', 'srchtok cap'), ('SRCH-C3', '47pF', 'srchtok cap')");
            TestDatabase.Execute("INSERT INTO Resistors (PART_NUMBER, `Value`, Description) VALUES ('SRCH-R1', '10k', 'srchtok res')");
        }

        /// <summary>The part numbers in the results grid, in their order.</summary>
        private static string[] Results(Page page)
        {
            // Only cells starting with SRCH- count, so other rows in the tables are ignored.
            return Regex.Matches(page.Body, "<td>(SRCH-\\w+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        /// <summary>
        /// rows come in triples: field name, text to contain, and the condition joining that row to
        /// the next. The last triple's condition is never posted.
        /// </summary>
        private static Page Search(Browser browser, string table, params string[] rows)
        {
            Page page = browser.Get("Search.aspx");
            // The loop starts at 1 because the page already shows one row. For example, six
            // strings make two rows, so cmdAddRow is clicked once.
            for (int i = 1; i < rows.Length / 3; i++)
                page = browser.Click(page, P + "cmdAddRow");
            var fields = new System.Collections.Generic.List<string> { P + "SearchTable", table };
            for (int i = 0; i < rows.Length / 3; i++)
            {
                // The field is posted as name|name, and every row uses a Contains match.
                fields.AddRange(new[] { P + "SearchField" + i, rows[3 * i] + "|" + rows[3 * i], P + "SearchType" + i, "Contains", P + "SearchValue" + i, rows[3 * i + 1] });
                // Row i's joining condition sits at the end of the previous triple and is posted
                // as SearchCondition i-1.
                if (i > 0)
                    fields.AddRange(new[] { P + "SearchCondition" + (i - 1), rows[3 * i - 1] });
            }
            return browser.Click(page, P + "cmdSearch", fields.ToArray());
        }

        [Fact]
        public void SearchesOneTableOrAllWithAndOrAndSorts()
        {
            Browser admin = Browser.SignedIn("admin");
            Page capacitors = Search(admin, "Capacitors", "Value", "10", "");
            // Containing 10 matches 10uF and 100nF but not 47pF.
            Assert.Equal(new[] { "SRCH-C1", "SRCH-C2" }, Results(capacitors));
            Assert.Contains("<td>Capacitors</td><td>SRCH-C1</td>", capacitors.Body);

            // An empty table name searches all tables, so the 10k resistor also matches.
            Assert.Equal(new[] { "SRCH-C1", "SRCH-C2", "SRCH-R1" }, Results(Search(admin, "", "Value", "10", " AND ", "Description", "srchtok", "")));
            Assert.Equal(new[] { "SRCH-R1" }, Results(Search(admin, "", "Value", "10", " AND ", "Description", "res", "")));
            Page or = Search(admin, "", "Value", "47", " OR ", "Description", "res", "");
            Assert.Equal(new[] { "SRCH-C3", "SRCH-R1" }, Results(or));

            // The header's postback target is read from the rendered link, so the test does not
            // depend on the generated control name.
            string partNumberHeader = Regex.Match(or.Body, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">Part Number<").Groups[1].Value;
            Page sorted = admin.PostBack(or, partNumberHeader);
            Assert.Equal(new[] { "SRCH-C3", "SRCH-R1" }, Results(sorted));
            // The first click keeps ascending order; a second click on the same header reverses
            // it.
            Assert.Equal(new[] { "SRCH-R1", "SRCH-C3" }, Results(admin.PostBack(sorted, partNumberHeader)));
        }
    
        [Fact]
        public void SavesSelectsDefaultsAndDeletesAPersonalSearch()
        {
            TestDatabase.Execute("DELETE FROM SavedSearches WHERE Name = 'srch saved'");
            Browser admin = Browser.SignedIn("admin");
            Page page = Search(admin, "Capacitors", "Value", "10", "");
            Page saved = admin.Click(page, P + "saveQueryButton", P + "searchNameTextBox", "srch saved");
            Assert.Equal("srch saved", saved.FormValues()[P + "savedQueriesDropDownList"]);
            Assert.DoesNotContain("Overwrite it?", saved.Body);

            // Saving again under the selected name asks for confirmation instead of replacing the
            // search silently.
            Page again = admin.Click(saved, P + "saveQueryButton");
            Assert.Contains("Overwrite it?", again.Body);
            // The confirmation post also carries a new value, which the stored query must then
            // contain.
            Page overwritten = admin.Click(again, P + "mdoalOverwriteButton", P + "SearchValue0", "47");
            Assert.DoesNotContain("Overwrite it?", overwritten.Body);
            Assert.Contains("47", (string)TestDatabase.Scalar("SELECT Query FROM SavedSearches WHERE Name = 'srch saved'"));

            Page fresh = admin.Get("Search.aspx");
            Page selected = admin.PostBack(fresh, P + "savedQueriesDropDownList", P + "savedQueriesDropDownList", "srch saved");
            Assert.Equal("47", selected.FormValues()[P + "SearchValue0"]);
            // Making the selection the default causes a fresh visit to Search.aspx to preload it.
            admin.Click(selected, P + "makeDefaultSavedQueryButton");
            Page next = admin.Get("Search.aspx");
            Assert.Equal("srch saved", next.FormValues()[P + "searchNameTextBox"]);

            // Deletion is posted from the earlier selected page, yet it must remove both the list
            // option and the stored row.
            Page deleted = admin.Click(selected, P + "deleteSavedQueryButton");
            Assert.DoesNotMatch("<option[^>]*>srch saved</option>", deleted.Body);
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM SavedSearches WHERE Name = 'srch saved'")));
            // admin sees the global-search checkbox, while reader, added with placeholder hashes,
            // must not.
            Assert.Contains("searchGlobalCheckBox", next.Body);

            TestDatabase.Execute("INSERT IGNORE INTO Users (UserName, PasswordHash, PasswordSalt) VALUES ('reader', '-', '-')");
            Assert.DoesNotContain("searchGlobalCheckBox", Browser.SignedIn("reader").Get("Search.aspx").Body);
        }

        [Fact]
        public void RemovesAnAddedRowAndShowsTheAdditionalFieldsWhenTicked()
        {
            Browser admin = Browser.SignedIn("admin");
            Page page = admin.Click(admin.Get("Search.aspx"), P + "cmdAddRow");
            Assert.Contains(P + "SearchField1", page.Body);
            Page removed = admin.Click(page, P + "cmdRemoveRow");
            Assert.Equal(200, removed.Response.Status);
            Assert.DoesNotContain(P + "SearchField1", removed.Body);
            Page found = admin.Click(removed, P + "cmdSearch", P + "SearchTable", "Capacitors", P + "SearchField0", "Value|Value", P + "SearchValue0", "47");
            Assert.Equal(new[] { "SRCH-C3" }, Results(found));

            // Before ticking, the additional fields are hidden by an inline display:none style.
            Assert.Contains("Style=\"display:none\"", found.Body);
            // The regex requires __doPostBack inside the checkbox's own tag, so ticking it posts
            // back at once.
            string target = Regex.Match(found.Body, "<input[^>]*name=\"([^\"]*cbAdditional)\"[^>]*__doPostBack").Groups[1].Value;
            Assert.Equal(P + "cbAdditional", target);
            Page ticked = admin.PostBack(found, target, target, "on");
            Assert.DoesNotContain("Style=\"display:none\"", ticked.Body);
            // Both attribute orders are checked, so the first additional-field list must be
            // enabled.
            Assert.DoesNotMatch("<select[^>]*disabled[^>]*AdditionalField0|<select[^>]*AdditionalField0[^>]*disabled", ticked.Body);
            Assert.Contains(P + "cmdAddField", ticked.Body);
        }

        [Fact]
        public void ExportsTheFoundRowsInTheGridsOrderWithTheSavedSeparator()
        {
            Browser admin = Browser.SignedIn("admin");
            TestDatabase.Execute("UPDATE Properties SET Value = ';' WHERE Property = 'ImportExportSeparator'");
            TestDatabase.Execute("UPDATE Properties SET Value = 'Descending' WHERE Property = 'PNSortDirection'");
            // UnloadConfiguration makes the host reread Properties, so the new separator and sort
            // direction apply to this search.
            Site.Shared.Host.UnloadConfiguration();
            try
            {
                Page page = Search(admin, "Capacitors", "Description", "srchtok", "");
                // Descending part-number order puts C3 first.
                Assert.Equal(new[] { "SRCH-C3", "SRCH-C2", "SRCH-C1" }, Results(page));
                Page csv = admin.Click(page, P + "cmdExport");
                Assert.StartsWith("text/csv", csv.Response.ContentType);
                Assert.Equal("Table;Part Number;Description\r\nCapacitors;SRCH-C3;srchtok cap\r\nCapacitors;SRCH-C2;srchtok cap\r\nCapacitors;SRCH-C1;srchtok cap\r\n", csv.Body);

                // Exporting again from the same page after this update shows that export rereads
                // the rows.
                TestDatabase.Execute("UPDATE Capacitors SET Description = 'srchtok;cap' WHERE PART_NUMBER = 'SRCH-C1'");
                Page excel = admin.Click(page, P + "cmdExport", P + "cbExcel", "on");
                // In the cbExcel form, each value is written as ="...". A value holding the
                // separator is also wrapped in quotes with its inner quotes doubled, so
                // srchtok;cap becomes "=""srchtok;cap""".
                Assert.EndsWith("=\"Capacitors\";=\"SRCH-C1\";\"=\"\"srchtok;cap\"\"\"\r\n", excel.Body);
            }
            finally
            {
                // Restoring the comma and Ascending, then unloading again, keeps the changed
                // settings out of other tests.
                TestDatabase.Execute("UPDATE Properties SET Value = ',' WHERE Property = 'ImportExportSeparator'");
                TestDatabase.Execute("UPDATE Properties SET Value = 'Ascending' WHERE Property = 'PNSortDirection'");
                Site.Shared.Host.UnloadConfiguration();
            }
        }
    }
}
