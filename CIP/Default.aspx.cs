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
    public class _Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {

        #region "Variables"
        protected HtmlForm Form1;

        #endregion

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


        #region "Page & Session Events"

        protected void Page_Load(object sender, System.EventArgs e)
        {

            //Redirect
            Response.Redirect("Search.aspx", true);
            return;

        }
        #endregion
        protected override void OnInit(System.EventArgs e)
        {
            //CODEGEN: This call is required by the ASP.NET Web Form Designer.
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
    }

}
