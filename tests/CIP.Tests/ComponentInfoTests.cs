using System;
using Xunit;

namespace CIP.Tests
{
    /// <summary>ComponentInfo.aspx on the table ICs, which only these tests use.</summary>
    public class ComponentInfoTests
    {
        private const string P = "ctl00$ContentPlaceHolder1$";
        private const string N = "ctl00$ComponentNavPlaceHolder$";
        private readonly Browser admin = Browser.SignedIn("admin");

        public ComponentInfoTests()
        {
            TestDatabase.Execute("DELETE FROM ICs");
            TestDatabase.Execute("DELETE FROM TemporaryParts");
            TestDatabase.Execute("INSERT INTO ICs (PART_NUMBER, `Value`, Description) VALUES ('IC-A', '555', 'timer'), ('IC-B', '741', 'op amp'), ('IC-C', '7805', 'regulator')");
        }

        public static string Shown(Page page)
        {
            return page.FormValues()[P + "OriginalPartNumber"];
        }

        [Fact]
        public void AddsEditsRenamesAndDeletesAPart()
        {
            Page page = admin.Get("ComponentInfo.aspx?table=ICs&originalpartnumber=IC-B");
            Page form = admin.Click(page, P + "cmdNewPart");
            Page added = admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", "IC-D", "pd_Value", "LM317", "pd_Description", "adjustable");
            Assert.Equal("IC-D", Shown(added));
            Assert.Equal("LM317", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = 'IC-D'"));

            Page edit = admin.Click(added, P + "cmdEditPart");
            Page updated = admin.Click(edit, P + "cmdUpdatePart", "pd_PART_NUMBER", "IC-E", "pd_Value", "LM337");
            Assert.Equal("IC-E", Shown(updated));
            Assert.Equal("LM337", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = 'IC-E'"));
            Assert.Equal("adjustable", TestDatabase.Scalar("SELECT Description FROM ICs WHERE PART_NUMBER = 'IC-E'"));
            Assert.Null(TestDatabase.Scalar("SELECT 1 FROM ICs WHERE PART_NUMBER = 'IC-D'"));

            Page deleted = admin.Click(updated, P + "cmdDeletePart");
            Assert.Null(TestDatabase.Scalar("SELECT 1 FROM ICs WHERE PART_NUMBER = 'IC-E'"));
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
            Assert.Equal("IC-B", Shown(admin.Click(last, N + "PreviousLink")));
            Assert.Equal("IC-A", Shown(admin.Click(last, N + "FirstLink")));
        }

        [Fact]
        public void AddWithNewPartNumberTakesTheNextNumber()
        {
            TestDatabase.Execute("INSERT INTO ICs (PART_NUMBER) VALUES ('PN00000900'), ('PN901')");
            Page form = admin.Click(admin.Get("ComponentInfo.aspx?table=ICs"), P + "cmdNewPart");
            Page added = admin.Click(form, P + "cmdAddWithNewPN", "pd_Value", "new");
            Assert.Equal("PN00000901", Shown(added));
            Assert.Equal("new", TestDatabase.Scalar("SELECT `Value` FROM ICs WHERE PART_NUMBER = 'PN00000901'"));
        }

        [Fact]
        public void RefusesABlankOrUsedPartNumber()
        {
            Page form = admin.Click(admin.Get("ComponentInfo.aspx?table=ICs"), P + "cmdNewPart");
            Assert.Contains("Part Number can not be blank.", admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", " ").Body);
            Assert.Contains("The Part Number &#39;IC-A&#39; is already in use.", admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", "IC-A").Body.Replace("'", "&#39;"));
        }

        [Fact]
        public void AddingAPartQueuesANotificationForTheInsertAlias()
        {
            TestDatabase.Execute("DELETE FROM MailQueue");
            TestDatabase.Execute("REPLACE INTO Properties (Property, Value) VALUES ('EmailEnabled', 'True'), ('InsertAlias', 'parts@example.com')");
            try
            {
                Page form = admin.Click(admin.Get("ComponentInfo.aspx?table=ICs"), P + "cmdNewPart");
                admin.Click(form, P + "cmdAddPart", "pd_PART_NUMBER", "IC-MAIL");
                Assert.Equal("CIP Notification: IC-MAIL Created", TestDatabase.Scalar("SELECT Subject FROM MailQueue WHERE MailType = 'Insert'"));
                Assert.Equal("parts@example.com", TestDatabase.Scalar("SELECT Recipients FROM MailQueue WHERE MailType = 'Insert'"));
            }
            finally
            {
                TestDatabase.Execute("DELETE FROM Properties WHERE Property IN ('EmailEnabled', 'InsertAlias')");
            }
        }
    }
}
