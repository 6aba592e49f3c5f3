/*
 * Checks the history pages of a part: ComponentHistory.aspx for edits to the part and to its
 * manufacturer part, and ComponentManufacturerAssociationHistory.aspx for links added and removed.
 * The constructor empties both history tables and removes the HIST-1 rows, so the columns the
 * tests match are only the ones each test makes itself. Each page's Back button must lead to the
 * part's ComponentInfo.aspx under the table id ICs.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace CIP.Tests
{
    public class HistoryTests
    {
        private const string P = "ctl00$ContentPlaceHolder1$";
        private readonly Browser admin = Browser.SignedIn("admin");

        public HistoryTests()
        {
            TestDatabase.Execute("DELETE FROM ICs WHERE PART_NUMBER = 'HIST-1'");
            TestDatabase.Execute("DELETE FROM ComponentManufacturerParts WHERE PART_NUMBER = 'HIST-1'");
            TestDatabase.Execute("DELETE FROM ManufacturerParts WHERE Manufacturer = 'Hist & Mfr'");
            TestDatabase.Execute("DELETE FROM PartHistory");
            TestDatabase.Execute("DELETE FROM AssociationHistory");
        }

        private Page Edit(Page page, string value)
        {
            // Puts the part into edit mode, then saves it with the new Value.
            return admin.Click(admin.Click(page, P + "cmdEditPart"), P + "cmdUpdatePart", "pd_Value", value);
        }

        /// <summary>ICs is shown as "Integrated Circuits": Back must still find the part.</summary>
        private static void AssertBackReturnsToThePart(Browser browser, Page history)
        {
            Page back = browser.Click(history, P + "backButton");
            Assert.Equal("/ComponentInfo.aspx?table=ICs&originalpartnumber=HIST-1", back.Response.Location);
            // Shown reads the part number off the ComponentInfo page the redirect points to.
            Assert.Equal("HIST-1", ComponentInfoTests.Shown(browser.Get(back.Response.Location)));
        }

        [Fact]
        public void ShowsEachVersionOfAPartWithItsChangesAndReturns()
        {
            Page form = ComponentInfoTests.NewPartForm(admin, "ICs");
            // Adds HIST-1 with Value one, then edits it to two and then three, giving three
            // versions.
            Page part = Edit(Edit(admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", "HIST-1", "pd_Value", "one"), "two"), "three");
            Page history = admin.PostBack(part, P + "historyLinkButton");
            Assert.Equal("/ComponentHistory.aspx?category=ICs&componentpn=HIST-1", history.Response.Location);
            Page shown = admin.Get(history.Response.Location);
            // Values of earlier versions that later changed carry the historyChange class, while
            // the latest value, three, is a plain cell.
            Assert.Matches("<td class=\"historyHeader\">Value</td><td class=\"historyChange\">one</td><td class=\"historyChange\">two</td><td>three</td>", shown.Body);
            Assert.Matches("<td class=\"historyHeader\">User</td><td>admin</td><td>admin</td><td>admin</td>", shown.Body);
            AssertBackReturnsToThePart(admin, shown);
        }

        [Fact]
        public void ShowsManufacturerAssociationAndManufacturerPartChanges()
        {
            TestDatabase.Execute("INSERT INTO ICs (PART_NUMBER) VALUES ('HIST-1')");
            // A part inserted straight into the table, with no edits made through the page, has no
            // history.
            Assert.Contains("No history.", admin.Get("ComponentHistory.aspx?category=ICs&componentpn=HIST-1").Body);
            Page part = admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=HIST-1");
            // The manufacturer name holds an & and the PN a +, so the pages must escape the & as
            // &amp; and the patterns must match the + literally.
            Page added = admin.Click(part, P + "cmdAddMfrPart", "mfr_Manufacturer", "Hist & Mfr", "mfr_Manufacturer_PN", "H1+", "mfr_Description", "old");
            Page edited = admin.Click(admin.Click(added, P + "cmdEditMfrPart"), P + "cmdUpdateMfrPart", "mfr_Description", "new");

            Page mfrHistory = admin.Get(admin.PostBack(edited, P + "mfrHistoryLinkButton").Response.Location);
            Assert.Matches("<td class=\"historyHeader\">Description</td><td class=\"historyChange\">old</td><td>new</td>", mfrHistory.Body);
            AssertBackReturnsToThePart(admin, mfrHistory);

            admin.Click(edited, P + "cmdRemoveMfrPart");
            Page associations = admin.Get("ComponentManufacturerAssociationHistory.aspx?category=ICs&componentpn=HIST-1");
            // Newlines become spaces because . in the pattern does not match a newline. The Added
            // row must come before the Removed one.
            Assert.Matches("<td>Added</td><td>Hist &amp; Mfr</td><td>H1\\+</td>.*<td>Removed</td><td>Hist &amp; Mfr</td><td>H1\\+</td>", associations.Body.Replace("\n", " "));
            AssertBackReturnsToThePart(admin, associations);
        }
    }
}
