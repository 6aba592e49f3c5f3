namespace SYDALIX.CIP
{
    public partial class Search
    {
        protected global::System.Web.UI.WebControls.DropDownList savedQueryTypeDropDownList;
        protected global::System.Web.UI.WebControls.DropDownList savedQueriesDropDownList;
        protected global::System.Web.UI.WebControls.Button deleteSavedQueryButton;
        protected global::System.Web.UI.WebControls.DropDownList SearchTable;
        protected global::System.Web.UI.WebControls.PlaceHolder SearchControls;
        protected global::System.Web.UI.WebControls.Button cmdAddRow;
        protected global::System.Web.UI.WebControls.Button cmdRemoveRow;
        protected global::System.Web.UI.WebControls.CheckBox cbAdditional;
        protected global::System.Web.UI.WebControls.Literal litAdditionalVisibility;
        protected global::System.Web.UI.WebControls.PlaceHolder AdditionalControls;
        protected global::System.Web.UI.WebControls.Button cmdAddField;
        protected global::System.Web.UI.WebControls.Button cmdRemoveField;
        protected global::System.Web.UI.WebControls.Button cmdSearch;
        protected global::System.Web.UI.WebControls.TextBox searchNameTextBox;
        protected global::System.Web.UI.WebControls.Label searchGlobalLabel;
        protected global::System.Web.UI.WebControls.CheckBox searchGlobalCheckBox;
        protected global::AjaxControlToolkit.ModalPopupExtender searchExistsModalPopupExtender;
        protected global::System.Web.UI.WebControls.Button cmdExport;
        protected global::System.Web.UI.WebControls.CheckBox cbExcel;
        protected global::SYDALIX.CIP.PrettyDataGrid dgResults;
    }
}
