/*
 * Exercises ComponentInfo.aspx on the ICs table. The constructor resets ICs to the three parts
 * IC-A, IC-B and IC-C and clears temporary parts and the test's manufacturer rows, so every test
 * starts from the same data. Pages are driven by posting the names of buttons and fields; server
 * controls carry the prefix P for the content area or N for the navigation area. Shown reads which
 * part a page displays from its OriginalPartNumber field. Tests that change shared settings
 * (Properties rows, extra columns, CIPInformationTables) undo them in finally, and the
 * configuration tests reload the host configuration on both sides.
 */
using System;
using Xunit;

namespace CIP.Tests
{
    /// <summary>ComponentInfo.aspx on the table ICs, which only these tests use.</summary>
    public class ComponentInfoTests
    {
        /// <summary>
        /// These are the name prefixes ASP.NET gives controls inside the two content placeholders;
        /// a button is posted as, for example, P + "cmdNewPart".
        /// </summary>
        private const string P = "ctl00$ContentPlaceHolder1$";
        private const string N = "ctl00$ComponentNavPlaceHolder$";
        private readonly Browser admin = Browser.SignedIn("admin");

        public ComponentInfoTests()
        {
            // ICs is emptied completely, which also removes the PN rows one test adds. Link rows
            // are deleted only for IC- parts and manufacturer parts only for Test Mfr, links
            // first.
            TestDatabase.Execute("DELETE FROM ICs");
            TestDatabase.Execute("DELETE FROM TemporaryParts");
            TestDatabase.Execute("DELETE FROM ComponentManufacturerParts WHERE PART_NUMBER LIKE 'IC-%'");
            TestDatabase.Execute("DELETE FROM ManufacturerParts WHERE Manufacturer = 'Test Mfr'");
            // NavigatesThroughTheTable expects the parts in this order.
            TestDatabase.Execute("INSERT INTO ICs (PART_NUMBER, `Value`, Description) VALUES ('IC-A', '555', 'timer'), ('IC-B', '741', 'op amp'), ('IC-C', '7805', 'regulator')");
        }

        /// <summary>The form for a new part in the table (a table without parts opens with it).</summary>
        public static Page NewPartForm(Browser browser, string table)
        {
            Page page = browser.Get("ComponentInfo.aspx?table=" + table);
            // The page's HTML is searched for the new-part button's name attribute; the button is
            // clicked only when it is there.
            return page.Body.Contains("name=\"" + P + "cmdNewPart\"") ? browser.Click(page, P + "cmdNewPart") : page;
        }

        public static string Shown(Page page)
        {
            return page.FormValues()[P + "OriginalPartNumber"];
        }

        [Fact]
        public void AddsEditsRenamesAndDeletesAPart()
        {
            Page page = admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-B");
            Assert.Contains("<meta charset=\"utf-8\"", page.Body);
            Page form = admin.Click(page, P + "cmdNewPart");
            // The pd_ fields are posted under their plain names, without the P prefix.
            Page added = admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", "IC-D", "pd_Value", "LM317", "pd_Description", "adjustable");
            Assert.Equal("IC-D", Shown(added));
            Assert.Equal("LM317", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = 'IC-D'"));

            Page edit = admin.Click(added, P + "cmdEditPart");
            // Only the part number and Value are posted. Description must survive the rename, and
            // the IC-D row must be gone, so this is a rename rather than a copy.
            Page updated = admin.Click(edit, P + "cmdUpdatePart", "pd_PART_NUMBER", "IC-E", "pd_Value", "LM337");
            Assert.Equal("IC-E", Shown(updated));
            Assert.Equal("LM337", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = 'IC-E'"));
            Assert.Equal("adjustable", TestDatabase.Scalar("SELECT Description FROM ICs WHERE PART_NUMBER = 'IC-E'"));
            Assert.Null(TestDatabase.Scalar("SELECT 1 FROM ICs WHERE PART_NUMBER = 'IC-D'"));

            Page deleted = admin.Click(updated, P + "cmdDeletePart");
            Assert.Null(TestDatabase.Scalar("SELECT 1 FROM ICs WHERE PART_NUMBER = 'IC-E'"));
            // After IC-E is deleted the page is expected to show IC-C.
            Assert.Equal("IC-C", Shown(deleted));
        }

        [Fact]
        public void NavigatesThroughTheTable()
        {
            Page first = admin.Get("ComponentInfo.aspx?table=ICs");
            Assert.Equal("IC-A", Shown(first));
            Page next = admin.Click(first, N + "NextLink");
            Assert.Equal("IC-B", Shown(next));
            Page last = admin.Click(next, N + "LastLink");
            Assert.Equal("IC-C", Shown(last));
            // Previous and First are both clicked from the page showing the last part.
            Assert.Equal("IC-B", Shown(admin.Click(last, N + "PreviousLink")));
            Assert.Equal("IC-A", Shown(admin.Click(last, N + "FirstLink")));
        }

        [Fact]
        public void AddWithNewPartNumberTakesTheNextNumber()
        {
            // 'PN901' is a different string from 'PN00000901', so the expected PN00000901 shows
            // that the eight-digit number after 900 is taken and that the short 'PN901' does not
            // push it on to 902.
            TestDatabase.Execute("INSERT INTO ICs (PART_NUMBER) VALUES ('PN00000900'), ('PN901')");
            Page form = ComponentInfoTests.NewPartForm(admin, "ICs");
            Page added = admin.Click(form, P + "cmdAddWithNewPN", "pd_Value", "new");
            Assert.Equal("PN00000901", Shown(added));
            Assert.Equal("new", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = 'PN00000901'"));
        }

        [Fact]
        public void RefusesABlankOrUsedPartNumber()
        {
            Page form = ComponentInfoTests.NewPartForm(admin, "ICs");
            // A single space counts as blank.
            Assert.Contains("Part Number can not be blank.", admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", " ").Body);
            // Replacing apostrophes lets the check pass whether or not the page HTML-encodes them.
            Assert.Contains("The Part Number &#39;IC-A&#39; is already in use.", admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", "IC-A").Body.Replace("'", "&#39;"));
        }

        [Fact]
        public void AddingAPartQueuesANotificationForTheInsertAlias()
        {
            TestDatabase.Execute("DELETE FROM MailQueue");
            // REPLACE INTO sets both properties whether or not they already exist; finally deletes
            // them so later tests do not inherit them.
            TestDatabase.Execute("REPLACE INTO Properties (Property, Value) VALUES ('EmailEnabled', 'True'), ('InsertAlias', 'parts@example.com')");
            try
            {
                Page form = ComponentInfoTests.NewPartForm(admin, "ICs");
                admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", "IC-MAIL");
                // The subject names the new part number, and the Insert row goes to the
                // InsertAlias address.
                Assert.Equal("CIP Notification: IC-MAIL Created", TestDatabase.Scalar("SELECT Subject FROM MailQueue WHERE MailType = 'Insert'"));
                Assert.Equal("parts@example.com", TestDatabase.Scalar("SELECT Recipients FROM MailQueue WHERE MailType = 'Insert'"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM Properties WHERE Property IN ('EmailEnabled', 'InsertAlias')");
            }
        }

        [Fact]
        public void RenamingAFormalPartQueuesAnUpdateNotification()
        {
            TestDatabase.Execute("DELETE FROM MailQueue");
            TestDatabase.Execute("REPLACE INTO Properties (Property, Value) VALUES ('EmailEnabled', 'True')");
            try
            {
                Page edit = admin.Click(admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-A"), P + "cmdEditPart");
                admin.Click(edit, P + "cmdUpdatePart", "pd_PART_NUMBER", "IC-Z");
                // The subject names the old number IC-A, not IC-Z, and the row is queued with no
                // InsertAlias set.
                Assert.Equal("CIP Notification: IC-A Updated", TestDatabase.Scalar("SELECT Subject FROM MailQueue WHERE MailType = 'Update'"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM Properties WHERE Property = 'EmailEnabled'");
            }
        }

        [Fact]
        public void StoredMarkupIsShownAsTextAndOnlyWebAddressesBecomeLinks()
        {
            // The javascript address must not become a link.
            TestDatabase.Execute("UPDATE ICs SET Datasheet = 'javascript:alert(1)' WHERE PART_NUMBER = 'IC-A'");
            // This web address contains a double quote, which must come out as &quot; inside the
            // href.
            TestDatabase.Execute("UPDATE ICs SET Datasheet = 'http://example.com/?a=\"b' WHERE PART_NUMBER = 'IC-B'");
            // This manufacturer part number holds markup, which must be shown as escaped text.
            TestDatabase.Execute("INSERT INTO ManufacturerParts (Manufacturer, `Manufacturer PN`) VALUES ('Test Mfr', '<b>X1</b>')");
            TestDatabase.Execute("INSERT INTO ComponentManufacturerParts (PART_NUMBER, Manufacturer, `Manufacturer PN`) VALUES ('IC-A', 'Test Mfr', '<b>X1</b>')");
            Page a = admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-A");
            Assert.DoesNotContain("href=\"javascript:alert", a.Body);
            Assert.Contains(">Test Mfr<br/>&lt;b&gt;X1&lt;/b&gt;</a>", a.Body);
            Assert.Contains("href=\"http://example.com/?a=&quot;b\">", admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-B").Body);
        }

        [Fact]
        public void AnUnknownTableShowsTheFirstTable()
        {
            // An unknown table name must still give a normal page with a part form.
            Page page = admin.Get("ComponentInfo.aspx?table=Gone&originalpartnumber=IC-A");
            Assert.Equal(200, page.Response.Status);
            Assert.Contains("name=\"" + P + "OriginalPartNumber\"", page.Body);
        }
    
        private Page AddManufacturerPart(Page page, string manufacturer, string manufacturerPN)
        {
            // The target of the Add Manufacturer Part tab is taken from its __doPostBack call,
            // where the page encodes the quotes as &#39;.
            string addTab = System.Text.RegularExpressions.Regex.Match(page.Body, "__doPostBack\\(&#39;([^&]*lcmdMfrPartIndex)&#39;,&#39;&#39;\\)\">&nbsp;<br/>Add Manufacturer Part").Groups[1].Value;
            // If the page already shows the add form with an empty Manufacturer box, that page is
            // used; otherwise a postback switches to the tab. Every call sends the description
            // "first text".
            Page form = page.Body.Contains("name='mfr_Manufacturer' id='mfr_Manufacturer' maxlength='100' value=''") ? page : admin.PostBack(page, addTab);
            return admin.Click(form, P + "cmdAddMfrPart", "mfr_Manufacturer", manufacturer, "mfr_Manufacturer_PN", manufacturerPN, "mfr_Description", "first text");
        }

        [Fact]
        public void SharesAManufacturerPartBetweenTwoParts()
        {
            Page a = AddManufacturerPart(admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-A"), "Test Mfr", "NE555P");
            Assert.Contains(">Test Mfr<br/>NE555P</a>", a.Body);
            // Adding the same pair again is refused, and so is a blank manufacturer.
            Assert.Contains("Manufactuer part already associated to part.", AddManufacturerPart(a, "Test Mfr", "NE555P").Body);
            Assert.Contains("Manufacturer can not be blank.", AddManufacturerPart(a, "", "X1").Body);

            Page b = AddManufacturerPart(admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-B"), "Test Mfr", "NE555P");
            // On IC-B, the shared manufacturer part links back to IC-A; the ampersand in that link
            // is encoded as &amp;.
            Assert.Contains("ComponentInfo.aspx?table=ICs&amp;originalpartnumber=IC-A\">IC-A</a>", b.Body);

            Page edit = admin.Click(b, P + "cmdEditMfrPart");
            Page edited = admin.Click(edit, P + "cmdUpdateMfrPart", "mfr_Description", "shared text");
            Assert.Contains("value='shared text'", edited.Body);
            // The description edited from IC-B also shows on IC-A, because both parts link to one
            // ManufacturerParts row.
            Assert.Contains("value='shared text'", admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-A").Body);

            Page removed = admin.Click(edited, P + "cmdRemoveMfrPart");
            Assert.DoesNotContain(">Test Mfr<br/>NE555P</a>", removed.Body);
            // Remove drops only IC-B's link; IC-A still lists the part.
            Assert.Contains(">Test Mfr<br/>NE555P</a>", admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-A").Body);
        }
    
        [Fact]
        public void ANewLinkTakesOnlyWhatTheAddTabPosts()
        {
            AddManufacturerPart(admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-C"), "Test Mfr", "LM7805");
            // Marking the first link Preferred directly in the database lets the next add show
            // whether that value is copied.
            TestDatabase.Execute("UPDATE ComponentManufacturerParts SET Preferred = 'Yes' WHERE PART_NUMBER = 'IC-C'");
            AddManufacturerPart(admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-C"), "Test Mfr", "UA7805");
            // DBNull.Value means the row exists with a NULL Preferred column. The rename test's
            // Assert.Null is different: it means no row was found.
            Assert.Equal(DBNull.Value, TestDatabase.Scalar("SELECT Preferred FROM ComponentManufacturerParts WHERE PART_NUMBER = 'IC-C' AND `Manufacturer PN` = 'UA7805'"));
        }

        [Fact]
        public void ManufacturerFieldsKeptInTheComponentTableWork()
        {
            string[] columns = { "Manufacturer VARCHAR(100)", "`Manufacturer PN` VARCHAR(100)", "Distributor VARCHAR(50)", "`Distributor PN` VARCHAR(50)",
                "`Unit Price` VARCHAR(50)", "`Quantity On Hand` VARCHAR(50)", "`Datasheet URL` VARCHAR(255)" };
            // Adds the manufacturer columns to ICs and marks the Manufacturer information table as
            // unused, so manufacturer fields are read from and written to the component row.
            // UnloadConfiguration makes the host pick up the change.
            TestDatabase.Execute("ALTER TABLE ICs ADD COLUMN " + string.Join(", ADD COLUMN ", columns));
            TestDatabase.Execute("UPDATE CIPInformationTables SET UsesTable = 0 WHERE Type = 'Manufacturer'");
            Site.Shared.Host.UnloadConfiguration();
            try
            {
                TestDatabase.Execute("UPDATE ICs SET Manufacturer = 'Emb Mfr', `Manufacturer PN` = 'E1' WHERE PART_NUMBER = 'IC-B'");
                Page part = admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-B");
                Assert.Contains(">Emb Mfr<br/>E1</a>", part.Body);
                Page edit = admin.Click(part, P + "cmdEditMfrPart");
                admin.Click(edit, P + "cmdUpdateMfrPart", "mfr_Distributor_PN", "EMB-1");
                // The distributor number posted on the manufacturer tab lands in the ICs row
                // itself.
                Assert.Equal("EMB-1", TestDatabase.Scalar("SELECT `Distributor PN` FROM ICs WHERE PART_NUMBER = 'IC-B'"));
                // The component's own Description must be left as it was by the manufacturer
                // update.
                Assert.Equal("op amp", TestDatabase.Scalar("SELECT Description FROM ICs WHERE PART_NUMBER = 'IC-B'"));
            }
            finally
            {
                TestDatabase.Execute("UPDATE CIPInformationTables SET UsesTable = 1 WHERE Type = 'Manufacturer'");
                // The same seven columns are dropped, and the configuration is unloaded again so
                // later tests see the separate manufacturer table.
                TestDatabase.Execute("ALTER TABLE ICs DROP COLUMN Manufacturer, DROP COLUMN `Manufacturer PN`, DROP COLUMN Distributor, DROP COLUMN `Distributor PN`, " +
                    "DROP COLUMN `Unit Price`, DROP COLUMN `Quantity On Hand`, DROP COLUMN `Datasheet URL`");
                Site.Shared.Host.UnloadConfiguration();
            }
        }
    }
}
