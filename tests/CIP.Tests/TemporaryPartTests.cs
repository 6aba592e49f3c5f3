/*
 * Covers temporary parts: adding one from a new-part form, copying a formal part as temporary,
 * adding one from a distributor search, and assigning it to a formal part. It also checks how
 * TempParts.aspx lists and sorts them. The constructor empties ICs and TemporaryParts before every
 * test and inserts IC-A as the only formal IC, so part numbers and list contents are predictable.
 * ComponentInfoTests and DistributorTests helpers open forms and read the shown part number.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CIP.Tests
{
    public class TemporaryPartTests
    {
        private const string P = "ctl00$ContentPlaceHolder1$";
        private readonly Browser admin = Browser.SignedIn("admin");

        public TemporaryPartTests()
        {
            TestDatabase.Execute("DELETE FROM ICs");
            TestDatabase.Execute("DELETE FROM TemporaryParts");
            TestDatabase.Execute("INSERT INTO ICs (PART_NUMBER, `Value`, Description) VALUES ('IC-A', '555', 'timer')");
        }

        private static string[] TempPartRows(Page page)
        {
            // Collects TMP followed by digits from table cells, in page order.
            return Regex.Matches(page.Body, "<td>(TMP\\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void AddsAndCopiesTemporaryPartsListedWithUserAndTime()
        {
            Page form = ComponentInfoTests.NewPartForm(admin, "ICs");
            // Adding as temporary gives the part a generated number of the form TMP plus digits.
            Page added = admin.Click(form, P + "cmdAddAsTmp", "pd_Value", "tl431");
            string tmp = ComponentInfoTests.Shown(added);
            Assert.Matches("^TMP\\d+$", tmp);
            Assert.Equal("tl431", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = '" + tmp + "'"));

            Page copied = admin.Click(admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-A"), P + "cmdCopyAsTemp");
            string copy = ComponentInfoTests.Shown(copied);
            Assert.NotEqual(tmp, copy);
            Assert.Equal("timer", TestDatabase.Scalar("SELECT Description FROM ICs WHERE PART_NUMBER = '" + copy + "'"));

            Page list = admin.Get("TempParts.aspx");
            // The list row holds the table's display name, the number, a creation time containing
            // the current year, and the creating user.
            Assert.Matches("<td>Integrated Circuits</td><td>" + tmp + "</td><td>[^<]*" + DateTime.Now.Year + "[^<]*</td><td>admin</td>", list.Body);
            Assert.Contains("<td>" + copy + "</td>", list.Body);

            // Deleting the copy from its own page also drops it from the temporary list.
            admin.Click(copied, P + "cmdDeletePart");
            Assert.DoesNotContain("<td>" + copy + "</td>", admin.Get("TempParts.aspx").Body);
        }

        [Fact]
        public void ATemporaryPartAddedFromADistributorIsListedWithItsTableAndOpens()
        {
            Page details = DistributorTests.Details(admin, DistributorTests.Search(admin, "timer", false, "Mouser"), "595-NE555P");
            string tmp = DistributorTests.AddAsTemporaryPart(admin, details, "ICs");
            Page opened = DistributorTests.Details(admin, admin.Get("TempParts.aspx"), tmp);
            // Opening a listed temporary part redirects to its ComponentInfo page under the table
            // it was added to.
            Assert.Equal("/ComponentInfo.aspx?table=ICs&originalpartnumber=" + tmp, opened.Response.Location);
        }

        [Fact]
        public void AssigningATemporaryPartRemovesItAndListsTheAssignment()
        {
            Page form = ComponentInfoTests.NewPartForm(admin, "ICs");
            string tmp = ComponentInfoTests.Shown(admin.Click(form, P + "cmdAddAsTmp", "pd_Value", "x"));
            Page page = admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=" + tmp);
            // Option 0 of the assign list is expected to be IC-A, the one formal IC the
            // constructor left.
            Page assigned = admin.Click(page, P + "cmdAssignTmpPrt", P + "ddlAssignPartNumber", "0");
            Assert.Equal("IC-A", ComponentInfoTests.Shown(assigned));
            // Assigning deletes the temporary part's row from ICs.
            Assert.Null(TestDatabase.Scalar("SELECT 1 FROM ICs WHERE PART_NUMBER = '" + tmp + "'"));

            Page list = admin.Get("TempParts.aspx");
            Assert.DoesNotContain("<td>" + tmp + "</td>", list.Body);
            // Assigned parts stay hidden until this checkbox posts back; they are then shown
            // beside the number they were assigned to.
            Page all = admin.PostBack(list, P + "assignedTempPartsCheckBox", P + "assignedTempPartsCheckBox", "on");
            Assert.Contains("<td>" + tmp + "</td><td>IC-A</td>", all.Body);

            // Renaming a formal part records no assignment.
            Page edit = admin.Click(admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-A"), P + "cmdEditPart");
            admin.Click(edit, P + "cmdUpdatePart", "pd_PART_NUMBER", "IC-Z");
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM TemporaryParts WHERE AssignedPartNumber = 'IC-Z'")));
        }

        [Fact]
        public void SortsTemporaryPartNumbersByTextThenNumber()
        {
            foreach (string pn in new[] { "TMP9", "TMP10", "TMP100" })
            {
                // Each number gets both an ICs row and a TemporaryParts row, as a listed temporary
                // part has.
                TestDatabase.Execute("INSERT INTO ICs (PART_NUMBER) VALUES ('" + pn + "')");
                TestDatabase.Execute("INSERT INTO TemporaryParts (TempPartNumber, TableID, UserName, CreationTime) VALUES ('" + pn + "', 'ICs', 'admin', NOW())");
            }
            Page list = admin.Get("TempParts.aspx");
            string header = Regex.Match(list.Body, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">PART_NUMBER<").Groups[1].Value;
            // Plain text order would give TMP10, TMP100, TMP9. Sorting the prefix as text and the
            // digits as a number gives 9, 10, 100.
            Assert.Equal(new[] { "TMP9", "TMP10", "TMP100" }, TempPartRows(admin.PostBack(list, header)));
        }
    }
}
