/*
 * Checks the site's login gate through the test Browser and the database. Without a licence, the
 * login page offers only a licence field. A signed-in user is routed onward, while an anonymous
 * one is redirected. A password change takes effect in the membership host, and logout then clears
 * the logged-on flag. Assertions read both the rendered HTML and the Users and License tables, so
 * the tests depend on the shared test database's state.
 */
using System;
using System.Web.Security;
using SYDALIX.CIP;
using Xunit;

namespace CIP.Tests
{
    public class LoginTests
    {
        private readonly CIPODBCDatabaseAdapter db = new CIPODBCDatabaseAdapter(TestDatabase.ConnectionString);

        [Fact]
        public void WithoutALicenceTheLoginPageAsksForOneAndRefusesBadTexts()
        {
            Browser browser = new Browser();
            Page login = browser.Get("Login.aspx");
            Assert.Equal(200, login.Response.Status);
            Assert.Contains("<meta charset=\"utf-8\"", login.Body);
            Assert.Contains("Valid license not found. Please copy license file text to field below.", login.Body);
            // The password input's name is absent, so the login form is not rendered until a
            // licence exists.
            Assert.DoesNotContain("CIPLogin$Password", login.Body);

            Page empty = browser.Click(login, "loadLicense_btn", "licenseFile_tb", "");
            Assert.Contains("Entered license is not valid.", empty.Body);
            Page malformed = browser.Click(login, "loadLicense_btn", "licenseFile_tb", "CIP-E\n4\nACME\n5\nTrue\n\nnot-a-key");
            Assert.Contains("Entered license is not valid.", malformed.Body);
            // Both rejected texts must leave the License table empty.
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM License")));

            // The login form is not rendered, so a forged post of the right password is refused and signs nobody in.
            Page post = browser.Post(login, new System.Collections.Generic.Dictionary<string, string> {
                { "CIPLogin$UserName", "admin" }, { "CIPLogin$Password", "CipAdmin1" }, { "CIPLogin$LoginButton", "Log In" } });
            Assert.NotEqual(302, post.Response.Status);
            // ".ASPXAUTH=" is ten characters, so a length over 20 would mean a cookie carrying a
            // real ticket value, not one that merely clears it.
            Assert.DoesNotContain(post.Response.SetCookies, c => c.StartsWith(".ASPXAUTH=") && c.Length > 20);
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM Users WHERE IsLoggedOn = 1")));
        }

        [Fact]
        public void BehindTheGateDefaultLeadsToSearchAndTheAdminSeesTheAdminTab()
        {
            Browser admin = Browser.SignedIn("admin");
            Page home = admin.Get("Default.aspx");
            Assert.Equal(302, home.Response.Status);
            Assert.Contains("Search.aspx", home.Response.Location);

            Assert.Contains("adminLinkButton", admin.Get("ChangePassword.aspx").Body);
            // A fresh browser with no sign-in is redirected away from the same page.
            Assert.Equal(302, new Browser().Get("ChangePassword.aspx").Response.Status);
        }
    
        [Fact]
        public void ChangePasswordThenLogout()
        {
            TestDatabase.Execute("DELETE FROM Users WHERE UserName = 'pwuser'");
            // Copying admin's hash and salt gives pwuser admin's password without the test having
            // to compute a hash.
            TestDatabase.Execute("INSERT INTO Users (UserName, PasswordHash, PasswordSalt) SELECT 'pwuser', PasswordHash, PasswordSalt FROM Users WHERE UserName = 'admin'");
            Browser user = Browser.SignedIn("pwuser");
            Page form = user.Get("ChangePassword.aspx");
            // The group captures whatever naming prefix the page rendered before CurrentPassword,
            // so the posted field names match it.
            string prefix = System.Text.RegularExpressions.Regex.Match(form.Body, "name=\"([^\"]*)CurrentPassword\"").Groups[1].Value;
            Page changed = user.Click(form, prefix + "ChangePasswordPushButton",
                prefix + "CurrentPassword", "CipAdmin1", prefix + "NewPassword", "Changed22", prefix + "ConfirmNewPassword", "Changed22");
            Assert.Contains("Your password has been changed", changed.Body);
            Assert.False(Site.Shared.Host.ValidateUser("pwuser", "CipAdmin1"));
            Assert.True(Site.Shared.Host.ValidateUser("pwuser", "Changed22"));
            // After the change the user is still marked logged on, and the next assertion expects
            // another validation with the new password to be refused.
            Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("SELECT IsLoggedOn FROM Users WHERE UserName = 'pwuser'")));
            Assert.False(Site.Shared.Host.ValidateUser("pwuser", "Changed22"));

            // Logging out through the query string resets IsLoggedOn to 0.
            user.Get("Login.aspx?action=logout");
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT IsLoggedOn FROM Users WHERE UserName = 'pwuser'")));
        }
    }
}
