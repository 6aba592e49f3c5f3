/*
 * Provides the shared layout for the application's pages: the navigation tabs, the component table
 * picker, a process-document link and an automatic logout. On each load, SetupPermissions turns
 * the current principal's permissions into flags. Those flags decide whether the admin tab shows
 * and which admin page adminLinkButton_Click opens. Page_Load fills the table picker once, chooses
 * the selected table, and adds a refresh tag that sends the browser to the login page's logout
 * action shortly before the session ends.
 */
using System;
using System.Web.UI;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;


namespace SYDALIX.CIP
{
    public class Shell : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder headContent;
        protected ContentPlaceHolder scripts;
        protected ScriptManager ScriptManager1;
        protected LoginName LoginName2;
        protected HyperLink HyperLink1;
        protected Panel panProcess;
        protected Label Label1;
        protected HyperLink HyperLink2;
        protected HtmlTableCell search_tab;
        protected HyperLink hlkUsingtheDistibutorSearchTab;
        protected HtmlTableCell distributor_tab;
        protected HyperLink HyperLink4;
        protected HtmlTableCell temp_tab;
        protected HyperLink HyperLink5;
        protected HtmlTableCell export_tab;
        protected LinkButton adminLinkButton;
        protected HtmlTableCell admin_tab;
        protected DropDownList Table;
        protected AjaxControlToolkit.ListSearchExtender ListSearchExtender1;
        protected ContentPlaceHolder ComponentNavPlaceHolder;
        protected ContentPlaceHolder ContentPlaceHolder1;
        protected HtmlForm Form2;

        /// <summary>
        /// Set by SetupPermissions during Page_Load, which runs before postback handlers such as
        /// adminLinkButton_Click read them.
        /// </summary>
        private bool hasAdminAccess;
        private bool isUserAdmin;
        private bool isRoleAdmin;
        private bool isRuleAdmin;
        private bool isLicenseAdmin;
        private bool isPreferenceAdmin;
        private bool isDistributorAdmin;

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


        #region "Page Events"

        protected void Page_Load(object sender, System.EventArgs e)
        {
            SetupPermissions();
            panProcess.Visible = System.IO.File.Exists(this.Server.MapPath("~/Custom_Process.pdf"));
            // When the product is CIP the tab shows even without admin rights, and clicking it
            // then leads to Login.aspx.
            if (hasAdminAccess || CIPProperties.Product == "CIP")
            {
                admin_tab.Visible = true;
            }
            else
            {
                admin_tab.Visible = false;
            }

            if (!(this.IsPostBack))
            {
                // Items are added only on the first request; on postbacks the list keeps them
                // through view state, and adding them again would duplicate them.
                FillTableList(Table, Global.Configuration.ComponentTables, false);
            }

            // The dropdown's own posted value comes first, then a table parameter, then, on
            // ComponentInfo.aspx only, the first configured table's id.
            string t = GetParam(Table.UniqueID);
            if (t.Trim().Length == 0)
            {
                t = GetParam("table");
            }
            if (t.Trim().Length == 0 && Request.Path.Contains("ComponentInfo.aspx") )
            {
                t = ((System.Collections.Generic.List<ComponentTable>)Global.Configuration.ComponentTables)[0].id;
            }

            // An id that is not in the list is ignored, and the blank or All first item stays
            // selected.
            if (Table.Items.FindByValue(t) != null)
                Table.SelectedValue = t;

            // Create timer to trigger logout at session expiration time
            System.Web.UI.HtmlControls.HtmlMeta meta = new System.Web.UI.HtmlControls.HtmlMeta();
            meta.HttpEquiv = "Refresh";
            // The delay is the session timeout less one minute, in seconds: a 20-minute timeout
            // gives 20*60-60 = 1140. Login.aspx handles action=logout by clearing the logged-on
            // flag, signing out and abandoning the session.
            meta.Content = Convert.ToString(Session.Timeout * 60 - 60) + "; url='" + System.Web.Security.FormsAuthentication.LoginUrl + "?action=logout'";
            Page.Header.Controls.Add(meta);

        }

        private void SetupPermissions()
        {
            // The cast requires the request's user to be a CIPPrinciple.
            CIPPrinciple cip = (CIPPrinciple)this.Page.User;

            //Check to see if the user has any 'admin' privileges'
            isUserAdmin = cip.HasPermission(CIPPermission.UserAdmin);
            isRoleAdmin = cip.HasPermission(CIPPermission.DefineRoles);
            isRuleAdmin = cip.HasPermission(CIPPermission.SetRules);
            isLicenseAdmin = cip.HasPermission(CIPPermission.LoadLicense);
            // Preference and distributor access each need any one of their listed permissions.
            isPreferenceAdmin = cip.HasPermission(CIPPermission.IncrementPNFormat) || cip.HasPermission(CIPPermission.CustomizeUserEditableFields) || cip.HasPermission(CIPPermission.EmailNotification);
            isDistributorAdmin = cip.HasPermission(CIPPermission.ConfigureDistributors) || cip.HasPermission(CIPPermission.SyncDistributorData);

            hasAdminAccess = isUserAdmin || isRoleAdmin || isRuleAdmin || isLicenseAdmin || isPreferenceAdmin || isDistributorAdmin;
        }

        #endregion

        #region "Sub Procedures"
        protected string GetParam(string strParam)
        {
            if (this.Page.Request.Form[strParam] != null)
                return this.Page.Request.Form[strParam];

            if (this.Page.Request.QueryString[strParam] != null)
                return this.Page.Request.QueryString[strParam];

            return "";
        }

        protected void FillTableList(DropDownList ddlTables, ComponentTableList dtlSchema, bool bAllInstead)
        {
            ListItem oList;
            int i;
            // The first entry is All with an empty value or a blank item; each table then follows,
            // with its name as text and its id as value.
            if ((bAllInstead))
            {
                ddlTables.Items.Add(new ListItem("All", ""));
            }
            else
            {
                ddlTables.Items.Add(new ListItem());
            }

            for (i = 0; (i <= ((System.Collections.Generic.List<ComponentTable>)dtlSchema).Count - 1); i++)
            {
                oList = new ListItem(((System.Collections.Generic.List<ComponentTable>)dtlSchema)[i].name, ((System.Collections.Generic.List<ComponentTable>)dtlSchema)[i].id);
                ddlTables.Items.Add(oList);
            }

        }
        #endregion

        #region "Event Handlers"
        protected void Table_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The id is URL-encoded for the query string, and true ends the response at once.
            this.Response.Redirect("ComponentInfo.aspx?table=" + HttpUtility.UrlEncode(Table.SelectedValue), true);
            return;
        }
        protected void adminLinkButton_Click(object sender, EventArgs e)
        {
            if (hasAdminAccess)
            {
                // The first right in the order users, roles, rules, license, preferences,
                // distributors picks the page.
                if (isUserAdmin)
                {
                    this.Response.Redirect("Admin.aspx");
                }
                else if (isRoleAdmin)
                {
                    this.Response.Redirect("AdminRoles.aspx");
                }
                else if (isRuleAdmin)
                {
                    this.Response.Redirect("AdminRules.aspx");
                }
                else if (isLicenseAdmin)
                {
                    this.Response.Redirect("AdminLoadLicense.aspx");
                }
                else if (isPreferenceAdmin)
                {
                    this.Response.Redirect("AdminPreferences.aspx");
                }
                else if (isDistributorAdmin)
                {
                    this.Response.Redirect("AdminDistributor.aspx");
                }
            }
            else
            {
                this.Response.Redirect("Login.aspx");
            }
        }
        #endregion

    }
}
