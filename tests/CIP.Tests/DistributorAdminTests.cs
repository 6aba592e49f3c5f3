/*
 * Drives AdminDistributor.aspx as a signed-in admin: saving and cancelling each distributor's
 * account settings, starting and cancelling a Mouser sync, and which controls each permission
 * shows. Sync state is read through the CIPWebServices.asmx methods GetDistributorSyncReport and
 * GetDistributorSyncProgress, and their XML elements are taken out with a regular expression.
 * StartMouserSync and WaitForTheEndOfTheSync are used as a pair: the sync goes on after the post
 * returns, so a test polls until the report's EndTime is filled before it asserts. Tests change
 * shared database rows and undo them in finally blocks or clear them first.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace CIP.Tests
{
    public class DistributorAdminTests
    {
        /// <summary>
        /// A new browser is made for each test, and every test in this class works as the admin
        /// user.
        /// </summary>
        private readonly Browser admin = Browser.SignedIn("admin");

        /// <summary>Calls a method of CIPWebServices.asmx (HTTP POST) and returns the XML answer.</summary>
        private static string Service(Browser browser, string method)
        {
            // The Page is built by hand only to carry the URL, so no page has to be fetched first.
            // The empty dictionary sends no form fields.
            return browser.Post(new Page { Url = "CIPWebServices.asmx/" + method, Response = new SiteResponse { Body = "" } }, new Dictionary<string, string>()).Body;
        }

        private static string Element(string xml, string name)
        {
            // Returns the text of the first <name>...</name> element with no markup inside it. A
            // missing element gives an empty string because a failed Match has empty groups, and
            // so does an empty element such as <EndTime></EndTime>.
            return Regex.Match(xml, "<" + name + ">([^<]*)</" + name + ">").Groups[1].Value;
        }

        /// <summary>Starts a sync of Mouser on the page; returns the page that answered.</summary>
        private Page StartMouserSync()
        {
            Page page = admin.Get("AdminDistributor.aspx");
            var changes = new Dictionary<string, string>();
            // Each distributor checkbox is matched with its posted name and value. Mouser keeps
            // its value and every other box is set to null, so Mouser is the only one selected.
            foreach (Match box in Regex.Matches(page.Body, "name=\"([^\"]*distributorCheckBoxList\\$\\d+)\"[^>]*value=\"([^\"]*)\""))
                changes[box.Groups[1].Value] = box.Groups[2].Value == "Mouser" ? "Mouser" : null;
            changes[page.Name("syncButton")] = "Sync";
            return admin.Post(page, changes);
        }

        private void WaitForTheEndOfTheSync()
        {
            // Polls at most 600 times, 100 ms apart, which is about a minute. On timeout it
            // returns without error, and the later EndTime assertion is what fails.
            for (int i = 0; i < 600 && Element(Service(admin, "GetDistributorSyncReport"), "EndTime") == ""; i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void SavesTheDistributorAccountsAndReloadsThem()
        {
            Page page = admin.Get("AdminDistributor.aspx");
            // The first distributor's save posts its customer ID and country together with the
            // button in one click.
            admin.Click(page, page.Name("farnellSaveButton"), page.Name("farnellCustomerIDTextBox"), "CUST-42", page.Name("farnellCustomerCountryDropDownList"), "Canada");
            // Changing the country of the second distributor is a postback of its own. Its
            // language and save are then posted from the page that postback returned.
            Page site = admin.PostBack(page, page.Name("digikeyCountryDropDownList"), page.Name("digikeyCountryDropDownList"), "DE");
            admin.Click(site, site.Name("digikeySaveButton"), site.Name("digikeyLanguageDropDownList"), "EN");
            // The Mouser country postback starts again from the first page, not from the one the
            // previous step returned.
            Page country = admin.PostBack(page, page.Name("mouserCountryDropDownList"), page.Name("mouserCountryDropDownList"), "US");
            admin.Click(country, country.Name("mouserSaveButton"), country.Name("mouserLanguageDropDownList"), "es-MX");
            try
            {
                Page again = admin.Get("AdminDistributor.aspx");
                var values = again.FormValues();
                Assert.Equal("CUST-42", values[again.Name("farnellCustomerIDTextBox")]);
                Assert.Equal("Canada", values[again.Name("farnellCustomerCountryDropDownList")]);
                Assert.Equal("DE", values[again.Name("digikeyCountryDropDownList")]);
                Assert.Equal("EN", values[again.Name("digikeyLanguageDropDownList")]);
                Assert.Equal("es-MX", values[again.Name("mouserLanguageDropDownList")]);
                // The currency is not chosen in this test, yet saving Mouser with country US must
                // store this MouserCurrency value, so it is read straight from Properties.
                Assert.Equal("USDu", TestDatabase.Scalar("SELECT Value FROM Properties WHERE Property = 'MouserCurrency'"));
            }
            finally
            {
                // Writes the seeded values back by SQL and drops the customer ID. Each save button
                // is then clicked on a freshly loaded page, so the page saves the form as it loads
                // from those values.
                TestDatabase.Execute("UPDATE Properties SET Value = CASE Property WHEN 'FarnellCustomerCountry' THEN 'US' WHEN 'DigiKeyCustomerSite' THEN 'US' " +
                    "WHEN 'MouserLanguage' THEN 'en-US' ELSE Value END");
                TestDatabase.Execute("DELETE FROM Properties WHERE Property = 'FarnellCustomerID'");
                // Control names taken from the first page are reused on fresh pages, because the
                // names stay the same between loads.
                admin.Click(admin.Get("AdminDistributor.aspx"), page.Name("farnellSaveButton"));
                admin.Click(admin.Get("AdminDistributor.aspx"), page.Name("digikeySaveButton"));
                admin.Click(admin.Get("AdminDistributor.aspx"), page.Name("mouserSaveButton"));
            }
        }

        [Fact]
        public void CancelRestoresTheStoredMouserCountry()
        {
            Page page = admin.Get("AdminDistributor.aspx");
            // The country is changed by a postback but never saved, so Cancel must bring back the
            // stored US together with its currency.
            Page country = admin.PostBack(page, page.Name("mouserCountryDropDownList"), page.Name("mouserCountryDropDownList"), "DE");
            Page cancelled = admin.Click(country, country.Name("mouserCancelButton"));
            Assert.Equal("US", cancelled.FormValues()[page.Name("mouserCountryDropDownList")]);
            Assert.Equal("USDu", cancelled.FormValues()[page.Name("mouserCurrencyDropDownList")]);
        }

        [Fact]
        public void SyncsMouserDataIntoManufacturerPartsAndCanBeCancelled()
        {
            // Removes rows left by an earlier run, then seeds two parts whose distributor part
            // numbers the Mouser sync fills in.
            TestDatabase.Execute("DELETE FROM ManufacturerParts WHERE Manufacturer IN ('Sync Mfr', 'Bulk Mfr')");
            TestDatabase.Execute("INSERT INTO ManufacturerParts (Manufacturer, `Manufacturer PN`, `Distributor PN`, `Quantity On Hand`, `Unit Price`) VALUES " +
                "('Sync Mfr', 'S1', '595-NE555P', '1', 'old'), ('Sync Mfr', 'S2', '511-LM317T', '1', 'old')");
            StartMouserSync();
            WaitForTheEndOfTheSync();
            string report = Service(admin, "GetDistributorSyncReport");
            Assert.NotEqual("", Element(report, "StartTime"));
            Assert.NotEqual("", Element(report, "EndTime"));
            Assert.Equal("", Element(report, "Error"));
            // The sync has replaced the seeded stock of '1' and the 'old' price with the
            // distributor's data.
            Assert.Equal("2400", TestDatabase.Scalar("SELECT `Quantity On Hand` FROM ManufacturerParts WHERE `Manufacturer PN` = 'S1'"));
            Assert.Equal("$ 0.62 (1-49), 0.51 (50+)", TestDatabase.Scalar("SELECT `Unit Price` FROM ManufacturerParts WHERE `Manufacturer PN` = 'S2'"));

            // 400 extra parts keep the second sync busy long enough for it to be cancelled while
            // it runs.
            for (int i = 0; i < 400; i++)
                TestDatabase.Execute("INSERT INTO ManufacturerParts (Manufacturer, `Manufacturer PN`, `Distributor PN`) VALUES ('Bulk Mfr', 'B" + i + "', 'NOPE-" + i + "')");
            try
            {
                Page running = StartMouserSync();
                // Waits up to 100 times 50 ms for the progress text to show that the search has
                // begun, so the cancel arrives while the run is going.
                for (int i = 0; i < 100 && !Service(admin, "GetDistributorSyncProgress").Contains("Searching Mouser"); i++)
                    Thread.Sleep(50);
                admin.Click(running, running.Name("cancelSyncButton"));
                WaitForTheEndOfTheSync();
                report = Service(admin, "GetDistributorSyncReport");
                // A cancelled run still ends: the report has an EndTime and its progress reads
                // User Canceled.
                Assert.Equal("User Canceled", Element(report, "Progress"));
                Assert.NotEqual("", Element(report, "EndTime"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM ManufacturerParts WHERE Manufacturer IN ('Sync Mfr', 'Bulk Mfr')");
            }
        }

        /// <summary>The page as a user sees it whose only role holds the one permission.</summary>
        private static Page PageOfAUserWith(string user, string role, string permission)
        {
            // INSERT IGNORE lets the helper run again without failing on rows that an earlier call
            // or run already made.
            TestDatabase.Execute("INSERT IGNORE INTO Roles VALUES ('" + role + "')");
            TestDatabase.Execute("INSERT IGNORE INTO RolePermissions VALUES ('" + role + "', '" + permission + "')");
            TestDatabase.Execute("INSERT IGNORE INTO Users (UserName, PasswordHash, PasswordSalt) VALUES ('" + user + "', '-', '-')");
            TestDatabase.Execute("INSERT IGNORE INTO UsersInRoles VALUES ('" + user + "', '" + role + "')");
            return Browser.SignedIn(user).Get("AdminDistributor.aspx");
        }

        [Fact]
        public void ASyncNeedsADistributorAndThePermission()
        {
            Page page = admin.Get("AdminDistributor.aspx");
            var changes = new Dictionary<string, string>();
            // Every distributor checkbox is set to null, so the sync is posted with none selected.
            foreach (Match box in Regex.Matches(page.Body, "name=\"([^\"]*distributorCheckBoxList\\$\\d+)\""))
                changes[box.Groups[1].Value] = null;
            changes[page.Name("syncButton")] = "Sync";
            Assert.Contains("Select at least one distributor.", admin.Post(page, changes).Body);

            // The two permissions split the page: ConfigureDistributors shows the save buttons but
            // not the sync button, and SyncDistributorData shows the reverse.
            Page configurer = PageOfAUserWith("configurer", "Configurers", "ConfigureDistributors");
            Assert.Contains("mouserSaveButton", configurer.Body);
            Assert.DoesNotContain("syncButton", configurer.Body);

            Page syncer = PageOfAUserWith("syncer", "Syncers", "SyncDistributorData");
            Assert.Contains("syncButton", syncer.Body);
            Assert.DoesNotContain("mouserSaveButton", syncer.Body);
        }
    }
}
