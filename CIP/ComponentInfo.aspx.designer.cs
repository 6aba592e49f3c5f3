namespace SYDALIX.CIP
{
    public partial class ComponentInfo
    {
        protected global::System.Web.UI.WebControls.Button FirstLink;
        protected global::System.Web.UI.WebControls.Button PreviousLink;
        protected global::System.Web.UI.WebControls.DropDownList PageIndex;
        protected global::System.Web.UI.WebControls.Button NextLink;
        protected global::System.Web.UI.WebControls.Button LastLink;
        protected global::System.Web.UI.WebControls.HiddenField OriginalPartNumber;
        protected global::System.Web.UI.WebControls.Label partDataMessageLabel;
        protected global::System.Web.UI.WebControls.Label lblError;
        protected global::System.Web.UI.WebControls.Repeater rPartData;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow temp_part_controls;
        protected global::System.Web.UI.WebControls.DropDownList ddlAssignPartNumber;
        protected global::System.Web.UI.WebControls.Button cmdAssignTmpPrt;
        protected global::System.Web.UI.WebControls.Button cmdEditPart;
        protected global::System.Web.UI.WebControls.Button cmdDeletePart;
        protected global::System.Web.UI.WebControls.Button cmdNewPart;
        protected global::System.Web.UI.WebControls.Button cmdCopyAsTemp;
        protected global::System.Web.UI.WebControls.Button cmdAssignNextPN;
        protected global::System.Web.UI.WebControls.Button cmdUpdatePart;
        protected global::System.Web.UI.WebControls.Button cmdAddPart;
        protected global::System.Web.UI.WebControls.Button cmdAddWithNewPN;
        protected global::System.Web.UI.WebControls.Button cmdAddAsTmp;
        protected global::System.Web.UI.WebControls.Button cmdCancelPartUpdate;
        protected global::System.Web.UI.WebControls.LinkButton historyLinkButton;
        protected global::System.Web.UI.WebControls.Repeater rMfrPartIndex;
        protected global::System.Web.UI.WebControls.Label lblMfrError;
        protected global::System.Web.UI.WebControls.Repeater rMfrPkInfo;
        protected global::System.Web.UI.WebControls.Repeater rMfrIndexInfo;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell manufacturerTab;
        protected global::System.Web.UI.WebControls.Repeater rMfrPartData;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow compMfrPartDataSpacerTableRow;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow compMfrPartDataHeaderTableRow;
        protected global::System.Web.UI.WebControls.Repeater compMfrPartDataRepeater;
        protected global::System.Web.UI.WebControls.Button cmdEditMfrPart;
        protected global::System.Web.UI.WebControls.Button cmdRemoveMfrPart;
        protected global::System.Web.UI.WebControls.Button cmdUpdateMfrPart;
        protected global::System.Web.UI.WebControls.Button cmdAddMfrPart;
        protected global::System.Web.UI.WebControls.Button cmdCancelMfrPartUpdate;
        protected global::System.Web.UI.WebControls.LinkButton mfrHistoryLinkButton;
        protected global::System.Web.UI.WebControls.GridView tableAssociatedParts;
    }
}
