/*
 * Runs the sign-in page, which offers login only under a valid license and while online users stay
 * below the licensed seat count. Page_Load first handles an action=logout request and then calls
 * SetupControls, which chooses between the license-entry panel and the login panel.
 * loadLicense_btn_Click stores pasted license text and redraws through the same method.
 * CIPLogin_LoggingIn repeats the license and seat checks when the form is submitted, and
 * CIPLogin_LoginError picks the message after a rejected attempt.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;

namespace SYDALIX.CIP
{
    public class Login : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {

        protected Label numberOfUsers_lbl;
        protected Label version;
        protected System.Web.UI.WebControls.Login CIPLogin;
        protected ValidationSummary ValidationSummary1;
        protected HtmlGenericControl numberOfLicensedUsersUsed;
        protected HtmlGenericControl loginControls;
        protected HtmlGenericControl licenseError;
        protected TextBox licenseFile_tb;
        protected Label licenseError_lbl;
        protected Button loadLicense_btn;
        protected HtmlGenericControl licenseControls;
        protected HtmlForm form1;
        // One answer for every refusal: the page does not tell who has an account, nor echo the name
        internal string UserNotFound = "Your login attempt was not successful. Please try again.";
        internal string UserNotApproved = "Your login attempt was not successful. Please try again.";
        internal string UserLockedOut = "Your login attempt was not successful. Please try again.";
        internal string UserAlreadyLoggedOn = "Your login attempt was not successful. Please try again.";
        public string VersionNumber
        {
            get
            {
                return "TEST";

            }
        }
        #region "Page Events"

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Only a first request, not a postback, whose form or query value for action equals
            // logout in any letter case signs the user out; GetParam gives an empty string when
            // the value is absent, so the Length test is safe to call.
            if (!this.Page.IsPostBack && GetParam("action").Length > 0 && GetParam("action").ToLower().Equals("logout"))
            {
                // The cast requires the membership provider to return CIPODBCMembershipUser; with
                // no signed-in user the result is null and the sign-out steps are skipped.
                CIPODBCMembershipUser user = (CIPODBCMembershipUser)System.Web.Security.Membership.GetUser();

                if (user != null)
                {
                    // The flag is saved through the provider before the forms ticket and session
                    // are dropped, while the user is still known to the request.
                    user.IsLoggedOn = false;
                    System.Web.Security.Membership.UpdateUser(user);

                    System.Web.Security.FormsAuthentication.SignOut();
                    Session.Abandon();
                }
            }

            // Runs on every request, postbacks included, so the panels always match the current
            // license and seat count.
            SetupControls();

            // Bind user count
            numberOfUsers_lbl.Text = System.Web.Security.Membership.GetNumberOfUsersOnline().ToString();
        }

        #endregion

        #region "Sub Routines"

        //Setup screen elements based in license info
        protected void SetupControls()
        {

            // A missing or invalid license is checked first, then an expired non-perpetual one;
            // either case shows the license panel with its own message and stops.
            if (!(CIPODBCLicenseManager.ValidateLicense()))
            {
                loginControls.Visible = false;
                licenseControls.Visible = true;
                licenseError.InnerText = "Valid license not found. Please copy license file text to field below.";
                return;
            }

            //Check for expired license
            if (!(CIPODBCLicenseManager.IsPerpetual()) && (CIPODBCLicenseManager.GetExpirationDate() < System.DateTime.Now))
            {

                loginControls.Visible = false;
                licenseControls.Visible = true;
                licenseError.InnerText = "Current license file has expired. Please copy new license file text to field below.";
                return;
            }

            //Valid license
            loginControls.Visible = true;
            licenseControls.Visible = false;

            //Check for too many users
            if (System.Web.Security.Membership.GetNumberOfUsersOnline() >= CIPODBCLicenseManager.GetNumberOfConcurrentUsers())
            {
                // Seats are full once the online count reaches the limit: with a limit of 5, five
                // users online gives 5 >= 5 and hides the login control, while four leaves it
                // shown.
                CIPLogin.Visible = false;
                numberOfLicensedUsersUsed.Visible = true;
            }
            else
            {
                CIPLogin.Visible = true;
                numberOfLicensedUsersUsed.Visible = false;
            }
        }

        //Get POST or GET params
        protected string GetParam(string strParam)
        {
            // Form values win over query-string values of the same name.
            if (Request.Form[strParam] != null)
                return Request.Form[strParam];

            if (Request.QueryString[strParam] != null)
                return Request.QueryString[strParam];

            return "";
        }
        #endregion

        #region "Event Handlers"

        //Load License
        protected void loadLicense_btn_Click(object sender, System.EventArgs e)
        {
            // On success the panels are redrawn at once, so the login form appears without a
            // reload; on failure only the label changes.
            bool result = CIPODBCLicenseManager.LoadLicense(licenseFile_tb.Text);

            if (result)
                SetupControls();
            else
                licenseError_lbl.Text = "Entered license is not valid.";
        }

        //Verify Login
        protected void CIPLogin_LoggingIn(object sender, System.Web.UI.WebControls.LoginCancelEventArgs e)
        {
            CIPLogin.FailureText = "";

            // Repeats the SetupControls tests at submit time, because a seat may have been taken
            // or the license may have lapsed since the page was drawn; cancelling skips the
            // credential check, and SetupControls shows the reason.
            if ((!(CIPODBCLicenseManager.ValidateLicense())) || (System.Web.Security.Membership.GetNumberOfUsersOnline() >= CIPODBCLicenseManager.GetNumberOfConcurrentUsers()) || ((!(CIPODBCLicenseManager.IsPerpetual()) && (CIPODBCLicenseManager.GetExpirationDate() < System.DateTime.Now))))
            {
                e.Cancel = true;
                SetupControls();
            }
        }

        //Login Error
        protected void CIPLogin_LoginError(object sender, System.EventArgs e)
        {
            // The account is looked up by the typed name, and the cases are tested in this order:
            // not found, not approved, locked out, already online, then any other cause.
            CIPODBCMembershipUser u = (CIPODBCMembershipUser)System.Web.Security.Membership.GetUser(this.CIPLogin.UserName);

            if ((u == null))
            {
                // None of the message strings holds a format placeholder, so the name and time
                // window passed here never appear in the text.
                this.CIPLogin.FailureText = string.Format(this.UserNotFound, this.CIPLogin.UserName);
            }
            else if (!(u.IsApproved))
            {
                this.CIPLogin.FailureText = string.Format(this.UserNotApproved, this.CIPLogin.UserName);
            }
            else if ((u.IsLockedOut == true))
            {
                this.CIPLogin.FailureText = string.Format(this.UserLockedOut, this.CIPLogin.UserName);
            }
            else if ((u.IsOnline == true))
            {
                this.CIPLogin.FailureText = string.Format(this.UserAlreadyLoggedOn, this.CIPLogin.UserName, Membership.UserIsOnlineTimeWindow);
            }
            else
            {
                this.CIPLogin.FailureText = "Your login attempt was not successful. Please try again.";
            }
        }

        #endregion

        #region "Properties"

        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)this.Context.ApplicationInstance;
            }
        }
        #endregion
    }
}
