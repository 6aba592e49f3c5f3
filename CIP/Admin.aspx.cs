/*
 * Runs an admin page that lists every membership user in a DataGrid and lets an admin edit a
 * user's email, password, role and three notify flags, add users from the grid footer, delete
 * users and release a stale license. Page_Load resolves the UserAdmin permission first and
 * redirects anyone without it; the grid is bound only on first load. After each edit, cancel,
 * update, add or delete handler changes EditItemIndex and footer visibility, it calls FillGrid to
 * rebind from the membership provider. Messages go through SetError, which writes the same text to
 * two labels, and ClearError hides them.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace SYDALIX.CIP 
{
    /// <summary>
    /// Implementing IRequiresSessionState gives the page read and write access to session state.
    /// </summary>
    public class Admin : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        #region Declaration Section

        /// <summary>
        /// An online user's license can be released once their last activity is older than this
        /// many minutes, as checked in itemDataBoundAdmin.
        /// </summary>
        private const int LICENSE_EXPIRED_MINUTES = 90;
        private string connectionStr = System.Configuration.ConfigurationManager.AppSettings["connectionString"];
        /// <summary>
        /// Starts false and is set by SetupPermissions at the start of each Page_Load, before the
        /// redirect check reads it.
        /// </summary>
        private bool isUserAdmin;

        protected Label errorBox2;
        protected DataGrid admin_dg;
        protected Label errorBox;

        #endregion Declaration Section

        #region Page Load

        /// <summary>
        /// Sort column stored in ViewState so it survives postbacks; an empty string means no sort
        /// has been stored yet.
        /// </summary>
        public string AdminSortExpression
        {
            get
            {
                object value = ViewState["AdminSortExpression"];
                if (value == null)
                {
                    return string.Empty;
                }
                return value.ToString();
            }
            set
            {
                ViewState["AdminSortExpression"] = value;
            }
        }

        /// <summary>
        /// Sort direction stored in ViewState, defaulting to ascending (true) when unset; the cast
        /// expects only bools under this key.
        /// </summary>
        public bool AdminSortAscending
        {
            get
            {
                object value = ViewState["AdminSortAscending"];
                if (value == null)
                {
                    return true;
                }
                return (bool)value;
            }
            set
            {
                ViewState["AdminSortAscending"] = value;
            }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Redirect with true ends the response, so users without UserAdmin never reach the
            // grid code below.
            SetupPermissions();
            if (!isUserAdmin)
            {
                Response.Redirect("Search.aspx", true);
            }
            
            // Marks the admin tab in the outer master page and the user sub-tab inside its content
            // placeholder; both lookups skip the styling when a control is not found.
            HtmlTableCell tab = (HtmlTableCell)this.Master.Master.FindControl("admin_tab");
            if (tab != null)
            {
                tab.Attributes["class"] = "current last";
            }

            ContentPlaceHolder cph = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            if (cph != null)
            {
                HtmlTableCell userTab = (HtmlTableCell)cph.FindControl("admin_user_tab");
                if (userTab != null)
                {
                    userTab.Attributes["class"] = "current";
                }
            }

            // Binding only on first load keeps posted edit-row and footer values for the command
            // handlers, which rebind after they act.
            if (!IsPostBack)
            {
                this.admin_dg.ShowFooter = true;
                ClearError();
                FillGrid();
            }

        }

        void SetupPermissions()
        {
            // The cast requires the request principal to be a CIPPrinciple; any other principal
            // type throws InvalidCastException.
            CIPPrinciple u = (CIPPrinciple)this.Page.User;
            // get user permissions
            this.isUserAdmin = u.HasPermission(CIPPermission.UserAdmin);
        }

        #endregion Page Load

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }


        #endregion

        #region Fill Grids
        /// <summary>
        /// Role names in provider order; GetAccessSelIndex and GetRoleIndex depend on this same
        /// ordering to turn a name into a dropdown position.
        /// </summary>
        protected string[] GetAccessCategories()
        {
            return Roles.GetAllRoles();
        }

        /// <summary>
        /// DBNull gives index 0, the first role, and a value not in the list gives -1 from
        /// ArrayList.IndexOf; e.g. "Admin" as the third role returns 2.
        /// </summary>
        protected int GetAccessSelIndex(object CatID)
        {
            int selIndex = 0;
            ArrayList Categories = new ArrayList(this.GetAccessCategories());
            if (CatID != DBNull.Value)
            {
                selIndex = Categories.IndexOf(CatID);
            }
            return selIndex;
        }

        #region Admin
        /// <summary>
        /// Every handler calls this after changing edit state so the grid always shows the
        /// provider's current users.
        /// </summary>
        protected void FillGrid()
        {
            this.admin_dg.DataSource = Membership.GetAllUsers();
            this.admin_dg.DataBind();
        }

        /// <summary>
        /// Only the first role is shown: a user in several roles shows roles[0], a user in none
        /// shows an empty string, and a data item that is not a MembershipUser shows "Not
        /// Membership".
        /// </summary>
        protected string GetRole(object user)
        {
            MembershipUser u = user as MembershipUser;
            if (u != null)
            {
                string[] roles = Roles.GetRolesForUser(u.UserName);

                if (roles != null && roles.Length > 0)
                {
                    return roles[0];
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "Not Membership";
            }
        }

        /// <summary>
        /// Returns -1 when roleName is not a defined role.
        /// </summary>
        protected int GetRoleIndex(string roleName)
        {
            ArrayList allRoles = new ArrayList(Roles.GetAllRoles());
            return allRoles.IndexOf(roleName);
        }

        #endregion Admin

        #endregion Fill Grids

        #region Admin

        #region Edit - Update - Cancel
        /// <summary>
        /// The footer add row is hidden while a row is in edit mode, and the rebind renders the
        /// edit template for the chosen row.
        /// </summary>
        protected void editAdmin(object sender, DataGridCommandEventArgs e)
        {
            this.ClearError();            
            this.admin_dg.EditItemIndex = e.Item.ItemIndex;
            this.admin_dg.ShowFooter = false;
            this.FillGrid();
        }

        /// <summary>
        /// Applies changes in order: profile fields, then password, then role. Each step is
        /// committed when it runs, so an invalid role or a later exception leaves earlier email,
        /// notify or password changes saved while the row stays in edit mode with the error shown.
        /// </summary>
        protected void updateAdmin(object sender, DataGridCommandEventArgs e)
        {
            bool Success = true; //assume the best
            string strMsg = "";

            // DataKeys holds the username for each row, indexed by ItemIndex.
            string userName = this.admin_dg.DataKeys[e.Item.ItemIndex].ToString();
            string email = ((TextBox)e.Item.FindControl("email")).Text;
            string pass = ((TextBox)e.Item.FindControl("password")).Text;
            string newRole = ((DropDownList)e.Item.FindControl("role_dd")).SelectedValue;
            bool updateNotify = ((CheckBox)e.Item.FindControl("chkUpdateNotify")).Checked;
            bool insertNotify = ((CheckBox)e.Item.FindControl("chkInsertNotify")).Checked;
            bool deleteNotify = ((CheckBox)e.Item.FindControl("chkDeleteNotify")).Checked;

            CIPODBCMembershipUser user = ((CIPODBCMembershipProvider)Membership.Provider).GetUser(userName, false) as CIPODBCMembershipUser;
            try
            {
                // The email comparison ignores case, so changing only the letter case of the email
                // while the flags stay the same does not call UpdateUser.
                if (user.Email.ToLowerInvariant() != email.ToLowerInvariant() || user.InsertNotify != insertNotify || user.UpdateNotify != updateNotify || user.DeleteNotify != deleteNotify)
                {
                    user.Email = email;
                    user.InsertNotify = insertNotify;
                    user.UpdateNotify = updateNotify;
                    user.DeleteNotify = deleteNotify;
                    Membership.UpdateUser(user);
                }

                //Only update the password if somethign was typed.
                if (pass != null && pass.Trim() != string.Empty)
                {
                    ((CIPODBCMembershipProvider)Membership.Provider).ChangePassword(userName, pass);
                }
                                
                //Only update the role if the role exists
                if (Roles.RoleExists(newRole))
                {
                    // Removing every current role before adding newRole leaves the user in newRole
                    // alone, which matches GetRole showing a single role.
                    string[] oldRoles = Roles.GetRolesForUser(userName);

                    foreach(string s in oldRoles)
                    {
                        Roles.RemoveUserFromRole(userName,s);
                    }

                    if (!Roles.IsUserInRole(userName, newRole))
                    {                        
                        Roles.AddUserToRole(userName, newRole); 
                    }
                }                
                else
                {
                    Success = false;
                    strMsg = "Invalid role";
                }
            }
            catch (Exception ex)
            {
                // Exception text is HTML-encoded because SetError puts it into Label.Text, which
                // renders its text as markup.
                strMsg = "Update failed: " + HttpUtility.HtmlEncode(ex.Message);
                Success = false;
            }

            if (Success)
            {
                this.ClearError();
                // On success the row leaves edit mode and the footer returns; on failure nothing
                // is rebound, so the typed values stay in the edit row.
                admin_dg.EditItemIndex = -1;//turn off edit mode
                this.admin_dg.ShowFooter = true;
                FillGrid();
            }
            else
            {
                this.SetError(strMsg);
            }

        }


        /// <summary>
        /// Leaving edit mode and rebinding from the provider discards whatever was typed in the
        /// edit row.
        /// </summary>
        protected void cancelAdmin(object sender, DataGridCommandEventArgs e)
        {
            ClearError();
            admin_dg.EditItemIndex = -1;//turn off edit mode
            this.admin_dg.ShowFooter = true;
            FillGrid();
        }

        #endregion Edit - Update - Cancel

        #region Add

        /// <summary>
        /// Reached through itemAdmin for the footer Add command. The role is validated before
        /// CreateUser, so an invalid role creates no account; Success is set only in the Success
        /// branch.
        /// </summary>
        protected void addAdmin(object sender, DataGridCommandEventArgs e)
        {
            bool Success = false;
            string strMsg = "";

            string username = ((TextBox)e.Item.FindControl("NEW_Username")).Text;
            string email = ((TextBox)e.Item.FindControl("NEW_Email")).Text;
            string pass = ((TextBox)e.Item.FindControl("NEW_Password")).Text;
            string role = ((DropDownList)e.Item.FindControl("new_role")).SelectedValue;
            bool updateNotify = ((CheckBox)e.Item.FindControl("NEW_chkUpdateNotify")).Checked;
            bool insertNotify = ((CheckBox)e.Item.FindControl("NEW_chkInsertNotify")).Checked;
            bool deleteNotify = ((CheckBox)e.Item.FindControl("NEW_chkDeleteNotify")).Checked;

            MembershipCreateStatus CreateStatus;
            CIPODBCMembershipProvider db = null;

            try
            {
                if (Roles.RoleExists(role))
                {
                    db = (CIPODBCMembershipProvider)Membership.Provider;
                    // The account is created approved, with no password question or answer; the
                    // outcome is read from CreateStatus rather than from newUser.
                    CIPODBCMembershipUser newUser = (CIPODBCMembershipUser)Membership.CreateUser(username, pass, email, null, null, true, out CreateStatus);
                    switch (CreateStatus)
                    {
                        case MembershipCreateStatus.DuplicateEmail:
                            strMsg = "A user with the email '" + HttpUtility.HtmlEncode(email) + "' is already in the database.";
                            break;
                        case MembershipCreateStatus.DuplicateUserName:
                            strMsg = "The username '" + HttpUtility.HtmlEncode(username) + "' is already in the database.";
                            break;
                        case MembershipCreateStatus.InvalidPassword:
                            // With a minimum length of 6, a maximum of 20 and 1 required
                            // non-alphanumeric character, this yields "Password must be between 6
                            // and 20 characters long. Password must contain at least 1
                            // non-alphanumeric characters."
                            strMsg = string.Format("Password must be between {0} and {1} characters long.", db.MinRequiredPasswordLength, db.MaxPasswordLength);
                            strMsg += (db.MinRequiredNonAlphanumericCharacters > 0) ? string.Format(" Password must contain at least {0} non-alphanumeric characters.", db.MinRequiredNonAlphanumericCharacters):"";
                            break;
                        case MembershipCreateStatus.Success:
                            // The account already exists at this point, so if adding the role or
                            // saving the notify flags throws, the user stays created and the catch
                            // reports the failure.
                            Roles.AddUserToRole(username, role);

                            // Update notify properties.
                            newUser.InsertNotify = insertNotify;
                            newUser.UpdateNotify = updateNotify;
                            newUser.DeleteNotify = deleteNotify;
                            Membership.UpdateUser(newUser);

                            Success = true;
                            break;
                        default:
                            strMsg = "Unknown Error '" + CreateStatus.ToString() + "'";
                            break;
                    }
                }
                else
                {
                    strMsg = "Invalid Role";
                }
            }
            catch (Exception ec)
            {
                strMsg = HttpUtility.HtmlEncode(ec.Message);
            }

            if (!Success)
            {
                // Every failure path, including exceptions, is shown with the "Add failed: "
                // prefix.
                SetError("Add failed: " + strMsg);
            }
            else
            {
                FillGrid();
                ClearError();
            }
        }

        #endregion Add

        #region Item - Remove - DataBound

        /// <summary>
        /// Deletes the row's user together with related data (deleteAllRelatedData is true). The
        /// comparison with the signed-in name is an exact, case-sensitive string match.
        /// </summary>
        protected void deleteAdmin(object sender, DataGridCommandEventArgs e)
        {
            ClearError();
            string user = this.admin_dg.DataKeys[e.Item.ItemIndex].ToString();
            if (user != User.Identity.Name)
            {                
                Membership.DeleteUser(user, true);
                FillGrid();
            }
            else
            {
                SetError("You can not delete the user you are logged in as <br />");
            }       
        }

        /// <summary>
        /// Receives ItemCommand; only the "Add" command name is acted on here.
        /// </summary>
        protected void itemAdmin(object sender, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Add")
            {
                addAdmin(sender, e);
            }
        }

        /// <summary>
        /// Sets per-row button state after each row binds, based on the row type and whether the
        /// row belongs to the signed-in user.
        /// </summary>
        protected void itemDataBoundAdmin(object sender, DataGridItemEventArgs e)
        {
            switch (e.Item.ItemType)
            {
                // The username is JavaScript-encoded so quotes in a name cannot break the confirm
                // prompt's string.
                case ListItemType.EditItem:
                    ((Button)e.Item.FindControl("deleteUser")).Enabled = false;
                    ((Button)e.Item.FindControl("deleteUser")).Attributes["onclick"] = "javascript:return confirm('Are you sure you want to delete user, " + HttpUtility.JavaScriptStringEncode(Convert.ToString(DataBinder.Eval(e.Item.DataItem, "Username"))) + "?')";

                    // An admin editing their own row cannot change their own role.
                    if (User.Identity.Name == this.admin_dg.DataKeys[e.Item.ItemIndex].ToString())
                    {
                        ((DropDownList)e.Item.FindControl("role_dd")).Enabled = false;
                    }
                    break;

                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                    // The delete button is disabled only on the signed-in user's own row.
                    if (User.Identity.Name == this.admin_dg.DataKeys[e.Item.ItemIndex].ToString())
                    {
                        ((Button)e.Item.FindControl("deleteUser")).Enabled = false;
                    }
                    else
                    {
                        ((Button)e.Item.FindControl("deleteUser")).Enabled = true;
                    }
                    ((Button)e.Item.FindControl("deleteUser")).Attributes["onclick"] = "javascript:return confirm('Are you sure you want to delete user, " + HttpUtility.JavaScriptStringEncode(Convert.ToString(DataBinder.Eval(e.Item.DataItem, "Username"))) + "?')";

                    // The button exists only if the item template contains it. Its CommandArgument
                    // carries the username for ReleaseLicense, and it is enabled only for an
                    // online user idle longer than LICENSE_EXPIRED_MINUTES; otherwise its Enabled
                    // state is left as the markup set it.
                    Button btnReleaseLicense = ((Button)e.Item.FindControl("releaseLicenseButton"));
                    if (btnReleaseLicense != null)
                    {
                        bool isOnline = (bool)DataBinder.Eval(e.Item.DataItem, "IsOnline");
                        DateTime lastActivity = (DateTime)DataBinder.Eval(e.Item.DataItem, "LastActivityDate");
                        btnReleaseLicense.CommandArgument = DataBinder.Eval(e.Item.DataItem, "Username").ToString();
                        if (isOnline)
                        {
                            // E.g. last activity 120 minutes ago is earlier than now minus 90
                            // minutes, so the button is enabled; 30 minutes ago leaves it
                            // unchanged.
                            if (lastActivity.ToUniversalTime() < DateTime.Now.AddMinutes(-1 * LICENSE_EXPIRED_MINUTES))
                            {
                                btnReleaseLicense.Enabled = true;
                            }
                        }
                    }

                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Takes the username from the clicking button's CommandArgument, clears IsLoggedOn and
        /// saves the user. The grid is not rebound here, so the row keeps its current button state
        /// until the next FillGrid.
        /// </summary>
        protected void ReleaseLicense(object sender, EventArgs e)
        {
            string userName;
            Button btnReleaseLicense = (Button)sender;

            userName = btnReleaseLicense.CommandArgument;

            CIPODBCMembershipUser user = (CIPODBCMembershipUser)Membership.GetUser(userName);

            user.IsLoggedOn = false;
            Membership.UpdateUser(user);
        }
        #endregion Item - Remove - DataBound

        #endregion Admin

        #region Utilities
        /// <summary>
        /// Label text is rendered as markup, so callers must encode user-supplied text; deleteAdmin
        /// relies on this by passing a &lt;br /&gt; tag.
        /// </summary>
        protected void SetError(string errorText)
        {
            this.errorBox.Visible = true;
            this.errorBox.Text = errorText;
            this.errorBox2.Visible = true;
            this.errorBox2.Text = errorText;
        }

        protected void ClearError()
        {
            this.errorBox.Visible = false;
            this.errorBox.Text = "";
            this.errorBox2.Visible = false;
            this.errorBox2.Text = "";
        }

        /// <summary>
        /// A form value takes priority over a query-string value of the same name; an empty string
        /// is returned when neither is present.
        /// </summary>
        protected string GetParam(string strParam)
        {
            if (Request.Form[strParam] != null)
            {
                return Request.Form[strParam];
            }
            else if (Request.QueryString[strParam] != null)
            {
                return Request.QueryString[strParam];
            }
            return "";
        }
        #endregion Utilities
    }
}
