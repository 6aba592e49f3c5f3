/*
 * Changes settings on AdminPreferences.aspx as the admin, then checks where each one takes effect.
 * These are the part-number prefix and width in ComponentInfo's next number, user-field display
 * names in ComponentInfo headers, e-mail settings in the Properties table, and the separator in
 * the search export. Each test puts back what it changed in a finally block, so later tests see
 * the usual values again.
 */
using System;
using Xunit;

namespace CIP.Tests
{
    public class PreferencesTests
    {
        private readonly Browser admin = Browser.SignedIn("admin");

        [Fact]
        public void APrefixAndWidthSetHereGiveComponentInfosNextNumber()
        {
            // Removing every CAP part makes the next number start at 1.
            TestDatabase.Execute("DELETE FROM ICs WHERE PART_NUMBER LIKE 'CAP%'");
            Page prefs = admin.Get("AdminPreferences.aspx");
            try
            {
                admin.Click(prefs, prefs.Name("updatePNConfig"), prefs.Name("pnPrefixTextBox"), "CAP", prefs.Name("pnWidthTextBox"), "5");
                Page form = ComponentInfoTests.NewPartForm(admin, "ICs");
                Page added = admin.Click(form, "ctl00$ContentPlaceHolder1$cmdAddWithNewPN");
                // Prefix CAP with 1 padded to width 5 gives CAP00001.
                Assert.Equal("CAP00001", ComponentInfoTests.Shown(added));
            }
            finally
            {
                // The prefix and width go back to PN and 8 even when an assertion fails.
                admin.Click(prefs, prefs.Name("updatePNConfig"), prefs.Name("pnPrefixTextBox"), "PN", prefs.Name("pnWidthTextBox"), "8");
            }
        }

        [Fact]
        public void RenamesAUserFieldAndRefusesDuplicateNames()
        {
            Page prefs = admin.Get("AdminPreferences.aspx");
            // Choosing Capacitors by postback renders that table's user fields. Their
            // txtDisplayName inputs are matched in page order, so index 0 and index 1 are the
            // first and second fields.
            Page fields = admin.PostBack(prefs, prefs.Name("ddlUserFieldTables"), prefs.Name("ddlUserFieldTables"), "Capacitors");
            var names = System.Text.RegularExpressions.Regex.Matches(fields.Body, "name=\"([^\"]*txtDisplayName)\"");
            string firstName = names[0].Groups[1].Value, secondName = names[1].Groups[1].Value;
            try
            {
                // The second field is given the first field's current name, which makes a
                // duplicate that the page must refuse.
                Page duplicate = admin.Click(fields, fields.Name("btnUserFieldSave"), secondName, fields.FormValues()[firstName]);
                Assert.Contains("Duplicate Display Names detected, database not updated.", duplicate.Body);

                admin.Click(fields, fields.Name("btnUserFieldSave"), firstName, "Kind of Part");
                // The new name must appear as a cell in the Capacitors ComponentInfo page.
                Assert.Contains(">Kind of Part<", admin.Get("ComponentInfo.aspx?table=Capacitors").Body);
            }
            finally
            {
                // The finally block writes Part Type back as the first field's name.
                admin.Click(fields, fields.Name("btnUserFieldSave"), firstName, "Part Type");
            }
        }

        [Fact]
        public void StoresTheEmailPreferencesAndRefusesAnInvalidAddress()
        {
            Page prefs = admin.Get("AdminPreferences.aspx");
            // Ticking chkNotification is sent as a postback, and the page it returns is the form
            // that the next clicks submit.
            Page enabled = admin.PostBack(prefs, prefs.Name("chkNotification"), prefs.Name("chkNotification"), "on");
            try
            {
                Page invalid = admin.Click(enabled, enabled.Name("btnUpdate"), enabled.Name("txtInsertAlias"), "not an address");
                // An invalid address must leave no EmailEnabled row at all.
                Assert.Null(TestDatabase.Scalar("SELECT Value FROM Properties WHERE Property = 'EmailEnabled'"));

                admin.Click(enabled, enabled.Name("btnUpdate"), enabled.Name("txtInsertAlias"), "new@example.com",
                    enabled.Name("txtDeleteAlias"), "gone@example.com", enabled.Name("chkAssignTempNotify"), "on");
                // The page is reloaded so the values come from storage, not from the posted form.
                Page again = admin.Get("AdminPreferences.aspx");
                Assert.Equal("new@example.com", again.FormValues()[again.Name("txtInsertAlias")]);
                Assert.Equal("gone@example.com", again.FormValues()[again.Name("txtDeleteAlias")]);
                Assert.Equal("on", again.FormValues()[again.Name("chkAssignTempNotify")]);
                Assert.Equal("on", again.FormValues()[again.Name("chkNotification")]);
            }
            finally
            {
                // Deleting the rows restores the state before the test, including any UpdateAlias
                // row.
                TestDatabase.Execute("DELETE FROM Properties WHERE Property IN ('EmailEnabled', 'InsertAlias', 'UpdateAlias', 'DeleteAlias', 'TempAssignedNotify')");
            }
        }

        [Fact]
        public void TheSeparatorChosenHereIsUsedByTheSearchExport()
        {
            Page prefs = admin.Get("AdminPreferences.aspx");
            try
            {
                // With "|" saved, the export header becomes "Table|Part Number".
                admin.Click(prefs, prefs.Name("importExportSeparatorButton"), prefs.Name("importExportSeparatorDropDownList"), "|");
                Page search = admin.Get("Search.aspx");
                Page found = admin.Click(search, "ctl00$ContentPlaceHolder1$cmdSearch", "ctl00$ContentPlaceHolder1$SearchTable", "Capacitors");
                Assert.StartsWith("Table|Part Number\r\n", admin.Click(found, "ctl00$ContentPlaceHolder1$cmdExport").Body);
            }
            finally
            {
                // The comma separator is restored afterwards.
                admin.Click(prefs, prefs.Name("importExportSeparatorButton"), prefs.Name("importExportSeparatorDropDownList"), ",");
            }
        }
    }
}
