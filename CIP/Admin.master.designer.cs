namespace SYDALIX.CIP
{
	public partial class AdminMaster
	{
		protected global::System.Web.UI.HtmlControls.HtmlTableCell admin_user_tab;
		protected global::System.Web.UI.HtmlControls.HtmlTableCell admin_roles_tab;
		protected global::System.Web.UI.HtmlControls.HtmlTableCell admin_rules_tab;
		protected global::System.Web.UI.HtmlControls.HtmlTableCell admin_license_tab;
		protected global::System.Web.UI.HtmlControls.HtmlTableCell admin_preferences_tab;
		protected global::System.Web.UI.HtmlControls.HtmlTableCell admin_distributor_tab;
	}
}
