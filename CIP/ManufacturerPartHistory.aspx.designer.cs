namespace SYDALIX.CIP
{
	public partial class ManufacturerPartHistory
	{
		protected global::System.Web.UI.WebControls.Button backButton;
		protected global::System.Web.UI.WebControls.GridView manufacturerHistoryGridView;
	}
}
