/*
 * Covers AdvancedExport.aspx, which takes an uploaded CSV bill of materials, looks up each row's
 * part number in CIP and appends the chosen CIP fields. The constructor reseeds the two Resistors
 * parts, BOM-1 and BOM-2, that the uploaded files refer to. Each test first clears any upload the
 * page still holds, then uploads a file and either updates the table shown or exports it as CSV.
 */
using System;
using Xunit;

namespace CIP.Tests
{
    public class ExportTests
    {
        private const string P = "ctl00$ContentPlaceHolder1$";
        private readonly Browser admin = Browser.SignedIn("admin");

        public ExportTests()
        {
            TestDatabase.Execute("DELETE FROM Resistors WHERE PART_NUMBER LIKE 'BOM-%'");
            TestDatabase.Execute("INSERT INTO Resistors (PART_NUMBER, `Value`, Description) VALUES ('BOM-1', '10k', 'res one'), ('BOM-2', '22k', 'res two')");
        }

        /// <summary>
        /// The two cmdAddField clicks create the AdditionalField0 and AdditionalField1 lists. The
        /// last click picks PN as the part number column and Value and Description as the added
        /// fields.
        /// </summary>
        private Page Updated(Page page, string button)
        {
            page = admin.Click(page, P + "cmdAddField");
            page = admin.Click(page, P + "cmdAddField");
            return admin.Click(page, P + button, P + "partNumberFieldDDL", "PN", P + "AdditionalField0", "Value|Value", P + "AdditionalField1", "Description|Description");
        }

        [Fact]
        public void AddsTheChosenCipFieldsToAnUploadedBomAndExportsIt()
        {
            // Clearing first means no upload from an earlier test is still in place.
            Page page = admin.Click(admin.Get("AdvancedExport.aspx"), P + "clearUploadButton");
            Assert.Contains("multipart/form-data", page.Body);
            Page uploaded = admin.Upload(page, P + "fileUpload", "board.csv", "Ref,PN,Qty\r\nR1,BOM-1,2\r\nR2,BOM-2,1\r\nR3,UNKNOWN,4\r\n", P + "uploadBtn");
            // A part number unknown to CIP still shows its row after upload.
            Assert.Contains("<td>R3</td><td>UNKNOWN</td><td>4</td>", uploaded.Body);

            Page updated = Updated(uploaded, "updateBomBtn");
            Assert.Contains("<td>R1</td><td>BOM-1</td><td>2</td><td>10k</td><td>res one</td>", updated.Body);
            Assert.Contains("<td>R2</td><td>BOM-2</td><td>1</td><td>22k</td><td>res two</td>", updated.Body);
            // A row with no CIP match gets cells shown as &nbsp; on the page and empty fields in
            // the CSV.
            Assert.Contains("<td>R3</td><td>UNKNOWN</td><td>4</td><td>&nbsp;</td><td>&nbsp;</td>", updated.Body);

            // The export starts again from the uploaded page, so the fields are added anew rather
            // than carried over from the update.
            Page csv = Updated(uploaded, "cmdExport");
            Assert.StartsWith("text/csv", csv.Response.ContentType);
            Assert.Equal("Ref,PN,Qty,Value,Description\r\nR1,BOM-1,2,10k,res one\r\nR2,BOM-2,1,22k,res two\r\nR3,UNKNOWN,4,,\r\n", csv.Body);
        }

        [Fact]
        public void UpdatingAfterTheUploadIsClearedAsksForAFile()
        {
            Page page = admin.Click(admin.Get("AdvancedExport.aspx"), P + "clearUploadButton");
            Page uploaded = admin.Upload(page, P + "fileUpload", "board.csv", "Ref,PN\r\nR1,BOM-1\r\n", P + "uploadBtn");
            Page cleared = admin.Click(admin.Click(uploaded, P + "cmdAddField"), P + "clearUploadButton");
            // After the upload is cleared, an added field is still posted, and the page must
            // answer 200 and ask for a file.
            Page updated = admin.Click(cleared, P + "updateBomBtn", P + "AdditionalField0", "Value|Value");
            Assert.Equal(200, updated.Response.Status);
            Assert.Contains("You did not specify a file to upload.", updated.Body);
        }

        [Fact]
        public void AMalformedBomIsReported()
        {
            Page page = admin.Click(admin.Get("AdvancedExport.aspx"), P + "clearUploadButton");
            // The quote opened before BOM-1 is never closed, which is what makes this CSV
            // malformed.
            Page uploaded = admin.Upload(page, P + "fileUpload", "bad.csv", "Ref,PN\r\nR1,\"BOM-1\r\n", P + "uploadBtn");
            Assert.Contains("The CSV file seems to be malformed.", uploaded.Body);
            Assert.DoesNotContain("<td>R1</td>", uploaded.Body);
        }
    }
}
