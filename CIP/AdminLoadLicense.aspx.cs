using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SYDALIX.CIP
{
    public partial class AdminLoadLicense : System.Web.UI.Page
    {
        #region Protected Members
        #region Controls
        protected GridView license_gv;
        protected TextBox licenseFile_tb;
        protected Label licenseError_lbl;
        protected Button loadLicense_btn;
        #endregion
        #endregion

        #region Member Variables
        private bool isLicenseAdmin;
        private string connectionStr = ConfigurationManager.AppSettings["connectionString"];
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets property to keep track of which column is selected to sort on
        /// </summary>
        public string AdminSortExpression
        {
            get
            {
                object objSortExpression = ViewState["AdminSortExpression"];
                if (objSortExpression == null)
                {
                    return string.Empty;
                }

                return (objSortExpression.ToString());
            }

            set
            {
                ViewState["AdminSortExpression"] = value;
            }
        }

        /// <summary>
        /// Gets or sets property to keep track of sort direction
        /// </summary>
        public bool AdminSortAscending
        {
            get
            {
                object objSortAscending = ViewState["AdminSortAscending"];

                if (objSortAscending == null)
                {
                    // Ascending is the default value
                    return true;
                }

                return ((bool)objSortAscending);
            }

            set
            {
                ViewState["AdminSortAscending"] = value;
            }
        }
        #endregion

        /// <summary>
        /// on page load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.SetupPermissions();

            if (!isLicenseAdmin)
            {
                Response.Redirect("Search.aspx", true);
            }

            // mark the Admin tab selected
            HtmlTableCell adminTab = (System.Web.UI.HtmlControls.HtmlTableCell)this.Master.Master.FindControl("admin_tab");
            if (adminTab != null)
            {
                adminTab.Attributes["class"] = "current last";
            }

            // mark the AdminLoadLicense tab selected
            ContentPlaceHolder cph = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            if (cph != null)
            {
                HtmlTableCell adminLoadLicenseTab = (System.Web.UI.HtmlControls.HtmlTableCell)cph.FindControl("admin_license_tab");
                if (adminLoadLicenseTab != null)
                {
                    adminLoadLicenseTab.Attributes["class"] = "current";
                }
            }
            
            this.license_gv.DataSource = CIPODBCLicenseManager.GetCurrentLicense(); 
            this.license_gv.DataBind();
             
        }

        //Setup permissions to allow the license admins access to this page
        private void SetupPermissions()
        {
            CIPPrinciple user = (CIPPrinciple)this.Page.User;

            isLicenseAdmin = user.HasPermission(CIPPermission.LoadLicense);

        }
     

        protected override void OnInit(EventArgs e)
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

        /// <summary>
        /// This function gets the data value submitted through the form or the QueryString and
        /// returns it to the caller.
        /// </summary>
        protected string GetParam(string strParam)
        {

            if (Request.Form[strParam] != null)
            {
                return Request.Form[strParam];
            }

            if (Request.QueryString[strParam] != null)
            {
                return Request.QueryString[strParam];
            }

            return "";

        }

        protected void loadLicense_btn_Click(object sender, EventArgs e)
        {
            bool isSuccessful = CIPODBCLicenseManager.LoadLicense(this.licenseFile_tb.Text);

            if (isSuccessful)
            {
                this.licenseError_lbl.Text = "Success";
            }
            else
            {
                this.licenseError_lbl.Text = "Entered license is not valid.";
            }
        }
    }
}
