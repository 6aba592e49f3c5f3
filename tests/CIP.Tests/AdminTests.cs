/*
 * Drives the admin pages through a browser signed in as admin, and checks each result twice: in
 * the returned HTML and in the database rows read through TestDatabase. xUnit builds a new
 * instance for every test, so the constructor's cleanup runs before each one. That cleanup also
 * removes leftovers from a run that stopped halfway. Row finds a user's or role's grid row in a
 * page, and ButtonIn pulls the full posted name of a button out of that row; that name is what
 * Click is given to press the button. Several steps post from an earlier page object again, so
 * each one starts from a known grid.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace CIP.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so signing in happens before the
        /// cleanup; the cleanup never touches the admin user.
        /// </summary>
        private readonly Browser admin = Browser.SignedIn("admin");

        public AdminTests()
        {
            // Link rows in UsersInRoles and RolePermissions are deleted before the Users and Roles
            // rows they name. The role list also holds the three default roles, so the restore
            // test starts with them gone.
            TestDatabase.Execute("DELETE FROM UsersInRoles WHERE UserName IN ('newbie', 'stale')");
            TestDatabase.Execute("DELETE FROM Users WHERE UserName IN ('newbie', 'stale')");
            TestDatabase.Execute("DELETE FROM RolePermissions WHERE RoleName IN ('Testers', 'Read Only', 'UpdateWithDelete', 'UpdateWithoutDelete')");
            TestDatabase.Execute("DELETE FROM Roles WHERE RoleName IN ('Testers', 'Read Only', 'UpdateWithDelete', 'UpdateWithoutDelete')");
        }

        /// <summary>The grid row (item) of a user, or of a role.</summary>
        private static string Row(Page page, string name)
        {
            // The match runs lazily from a row whose first cell starts with the name up to the
            // first closing row tag, and Singleline lets it cross line breaks. The word boundary
            // keeps "admin" from matching a row for "administrator". When no row matches, the
            // result is the empty string, which the delete check relies on.
            return Regex.Match(page.Body, "<tr>\\s*<td>\\s*" + Regex.Escape(name) + "\\b.*?</tr>", RegexOptions.Singleline).Value;
        }

        private static string ButtonIn(string row, string id)
        {
            // For a row holding name="ctl00$Grid$ctl02$editUser" and id "editUser", this gives the
            // whole name. The id goes into the pattern unescaped, and a missing button gives an
            // empty string.
            return Regex.Match(row, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }

        [Fact]
        public void AddsEditsResetsAndDeletesAUser()
        {
            // INSERT IGNORE leaves an existing Testers row alone; the role must exist because the
            // update below assigns it.
            TestDatabase.Execute("INSERT IGNORE INTO Roles VALUES ('Testers')");
            Page users = admin.Get("Admin.aspx");
            Page added = admin.Click(users, users.Name("addUser"), users.Name("NEW_Username"), "newbie", users.Name("NEW_Email"), "newbie@example.com",
                users.Name("NEW_Password"), "Secret77", users.Name("new_role"), "Admin", users.Name("NEW_chkDeleteNotify"), "on");
            Assert.Contains("newbie@example.com", Row(added, "newbie"));
            Assert.Equal("Admin", TestDatabase.Scalar("SELECT RoleName FROM UsersInRoles WHERE UserName = 'newbie'"));
            // Convert.ToInt64 lets the comparison hold whatever integer type the driver returns
            // for the flag column.
            Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("SELECT DeleteNotify FROM Users WHERE UserName = 'newbie'")));

            Page edit = admin.Click(added, ButtonIn(Row(added, "newbie"), "editUser"));
            Page updated = admin.Click(edit, edit.Name("updateUser"), edit.Name("email"), "n@example.com", edit.Name("password"), "Reset999",
                edit.Name("role_dd"), "Testers", edit.Name("chkInsertNotify"), "on");
            Assert.Contains("n@example.com", Row(updated, "newbie"));
            Assert.Equal("Testers", TestDatabase.Scalar("SELECT RoleName FROM UsersInRoles WHERE UserName = 'newbie'"));
            Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("SELECT InsertNotify FROM Users WHERE UserName = 'newbie'")));
            // The new password is checked by signing in through the host rather than by reading
            // the hash.
            Assert.True(Site.Shared.Host.ValidateUser("newbie", "Reset999"));
            // The hash is kept so the refused update can be shown to leave it unchanged.
            object hash = TestDatabase.Scalar("SELECT PasswordHash FROM Users WHERE UserName = 'newbie'");
            Page again = admin.Click(updated, ButtonIn(Row(updated, "newbie"), "editUser"));
            // "abc" has 3 characters, under the 6 to 50 the message names, so the update must fail
            // and keep the old hash.
            Page refused = admin.Click(again, again.Name("updateUser"), again.Name("password"), "abc");
            Assert.Contains("Update failed: The password must be 6 to 50 characters long", refused.Body);
            Assert.Equal(hash, TestDatabase.Scalar("SELECT PasswordHash FROM Users WHERE UserName = 'newbie'"));

            // Pressing delete on the signed-in admin's own row must leave that user in the table.
            Page self = admin.Click(updated, ButtonIn(Row(updated, "admin"), "deleteUser"));
            Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM Users WHERE UserName = 'admin'")));
            // This posts from the same updated page again, not from the page the self-delete
            // returned.
            Page deleted = admin.Click(updated, ButtonIn(Row(updated, "newbie"), "deleteUser"));
            Assert.Equal("", Row(deleted, "newbie"));
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM Users WHERE UserName = 'newbie'")));
        }

        [Fact]
        public void ReleasesTheSeatOfAStaleUser()
        {
            // The seeded user is marked logged on, with its last activity a day old. The dashes
            // only fill the hash and salt columns, since this user never signs in.
            TestDatabase.Execute("INSERT INTO Users (UserName, Email, PasswordHash, PasswordSalt, IsLoggedOn, LastActivityDate) VALUES ('stale', '', '-', '-', 1, NOW() - INTERVAL 1 DAY)");
            Page users = admin.Get("Admin.aspx");
            Page released = admin.Click(users, ButtonIn(Row(users, "stale"), "releaseLicenseButton"));
            Assert.Equal(200, released.Response.Status);
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT IsLoggedOn FROM Users WHERE UserName = 'stale'")));
        }

        [Fact]
        public void UsersWithoutThePermissionAreSentToSearch()
        {
            // INSERT IGNORE keeps reader across runs without failing on the duplicate, and no role
            // row is added for it here.
            TestDatabase.Execute("INSERT IGNORE INTO Users (UserName, PasswordHash, PasswordSalt) VALUES ('reader', '-', '-')");
            Browser reader = Browser.SignedIn("reader");
            foreach (string page in new[] { "Admin.aspx", "AdminRoles.aspx", "AdminLoadLicense.aspx" })
                Assert.Contains("Search.aspx", reader.Get(page).Response.Location);
        }

        [Fact]
        public void CreatesEditsDeletesAndRestoresRoles()
        {
            Page roles = admin.Get("AdminRoles.aspx");
            // The pattern only needs "disabled" somewhere in the same tag after the button's id,
            // so the built-in Admin role cannot be edited or deleted.
            Assert.Matches("editUserRoleButton\"[^>]*disabled", Row(roles, "Admin"));
            Assert.Matches("deleteUserRoleButton\"[^>]*disabled", Row(roles, "Admin"));
            Page created = admin.Click(roles, roles.Name("newUserRoleButton"), roles.Name("NewRoleNameTextBox"), "Testers",
                roles.Name("SetRulesNewCheckBox"), "on", roles.Name("LoadLicenseNewCheckBox"), "on");
            // GROUP_CONCAT with ORDER BY gives a sorted comma list, so the two ticked boxes read
            // back as "LoadLicense,SetRules".
            Assert.Equal("LoadLicense,SetRules", TestDatabase.Scalar("SELECT GROUP_CONCAT(Permission ORDER BY Permission) FROM RolePermissions WHERE RoleName = 'Testers'"));

            Page edit = admin.Click(created, ButtonIn(Row(created, "Testers"), "editUserRoleButton"));
            // The assertion below expects SetRules to be dropped and UserAdmin added, so the null
            // entry stands for unticking SetRules while LoadLicense stays as it was.
            var changes = new System.Collections.Generic.Dictionary<string, string> { { edit.Name("updateUserRoleButton"), "Update" }, { edit.Name("UserAdminCheckBox"), "on" }, { edit.Name("SetRulesCheckBox"), null } };
            Page updated = admin.Post(edit, changes);
            Assert.Equal("LoadLicense,UserAdmin", TestDatabase.Scalar("SELECT GROUP_CONCAT(Permission ORDER BY Permission) FROM RolePermissions WHERE RoleName = 'Testers'"));

            admin.Click(updated, ButtonIn(Row(updated, "Testers"), "deleteUserRoleButton"));
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM Roles WHERE RoleName = 'Testers'")));

            // Every restore button is posted from the original roles page; the three roles they
            // recreate were deleted by the constructor.
            foreach (string button in new[] { "RestoreReadOnlyUser", "RestoreUpdateWithoutDelete", "RestoreUpdateWithDelete" })
                admin.Click(roles, roles.Name(button));
            Assert.Equal(3L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM Roles WHERE RoleName IN ('Read Only', 'UpdateWithDelete', 'UpdateWithoutDelete')")));
            // The seven permissions of the restored role, in alphabetical order as GROUP_CONCAT
            // sorts them.
            Assert.Equal("CreateFormalParts,CreateTMPParts,DeleteFormalParts,DeleteTMPParts,EditFormalParts,EditManufacturerParts,EditTMPParts",
                TestDatabase.Scalar("SELECT GROUP_CONCAT(Permission ORDER BY Permission) FROM RolePermissions WHERE RoleName = 'UpdateWithDelete'"));
        }

        [Fact]
        public void TheLicencePageShowsNoLicenceAndRefusesAnInvalidOne()
        {
            Page page = admin.Get("AdminLoadLicense.aspx");
            Assert.Contains("No license loaded.", page.Body);
            // The text box receives a made-up licence text; the page must reject it and write no
            // License row.
            Page loaded = admin.Click(page, page.Name("loadLicense_btn"), page.Name("licenseFile_tb"), "CIP-E\n4\nACME\n5\nTrue\n\nwrong");
            Assert.Contains("Entered license is not valid.", loaded.Body);
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM License")));
        }
    }
}
