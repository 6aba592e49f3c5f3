/*
 * Gates the admin area by the current user's permissions and shows only the admin tabs they allow.
 * OnLoad first calls SetupPermissions to fill the flag fields, then reads them. When the product
 * is "CIP", any page other than AdminDistributor.aspx is redirected there, and the other tabs are
 * hidden. Otherwise, users holding none of the admin permissions are sent to Search.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace SYDALIX.CIP
{
	public partial class AdminMaster : System.Web.UI.MasterPage
	{
		bool hasAdminAccess;
		bool isUserAdmin;
		bool isRoleAdmin;
		bool isRuleAdmin;
		bool isLicenseAdmin;
		bool isPreferenceAdmin;
		bool isDistributorAdmin;

		private void SetupPermissions()
		{
			// Casts without a check, so Page.User must be a CIPPrinciple here.
			CIPPrinciple principle = ((CIPPrinciple)this.Page.User);

			isUserAdmin = principle.HasPermission(CIPPermission.UserAdmin);
			isRoleAdmin = principle.HasPermission(CIPPermission.DefineRoles);
			isRuleAdmin = principle.HasPermission(CIPPermission.SetRules);
			isLicenseAdmin = principle.HasPermission(CIPPermission.LoadLicense);
			// Any one of these three permissions is enough to show the preferences tab.
			isPreferenceAdmin = principle.HasPermission(CIPPermission.IncrementPNFormat) ||
								principle.HasPermission(CIPPermission.CustomizeUserEditableFields) ||
								principle.HasPermission(CIPPermission.EmailNotification);
			isDistributorAdmin = principle.HasPermission(CIPPermission.ConfigureDistributors) ||
									principle.HasPermission(CIPPermission.SyncDistributorData);

			hasAdminAccess = isUserAdmin || isRoleAdmin || isRuleAdmin || isLicenseAdmin || isPreferenceAdmin || isDistributorAdmin;
		}

		protected override void OnLoad(EventArgs e)
		{
			// determine what menu items to show based on me permissions
			SetupPermissions();
			// On this branch the permission flags are not used, and the distributor tab keeps its
			// markup visibility.
			if (CIPProperties.Product == "CIP")
			{
				String path = this.Request.Path;
				if (!path.Contains("AdminDistributor.aspx"))
				{
					this.Response.Redirect("AdminDistributor.aspx");
				}
				else
				{
					admin_user_tab.Visible = false;
					admin_roles_tab.Visible = false;
					admin_rules_tab.Visible = false;
					admin_license_tab.Visible = false;
					admin_preferences_tab.Visible = false;
				}
			}
			else
			{
				if (!hasAdminAccess)
				{
					this.Response.Redirect("Search.aspx", true);
					return;
				}

				// Each tab's visibility maps one-to-one to a flag set in SetupPermissions.
				admin_user_tab.Visible = isUserAdmin;
				admin_roles_tab.Visible = isRoleAdmin;
				admin_rules_tab.Visible = isRuleAdmin;
				admin_license_tab.Visible = isLicenseAdmin;
				admin_preferences_tab.Visible = isPreferenceAdmin;
				admin_distributor_tab.Visible = isDistributorAdmin;
			}

			base.OnLoad(e);
		}
	}
}
