/*
 * Shows one component's manufacturer-association history in a grid, reading the part number and
 * category from the posted form or the query string on every request. Both buttons redirect only
 * when both values are present, passing them URL-encoded to another component page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace SYDALIX.CIP
{
    public class ComponentManufacturerAssociationHistory : System.Web.UI.Page
    {
        protected LinkButton componentHistoryLinkButton;
        protected Button backButton;
        protected GridView componentHistoryGridView;

        private string componentPN;
        private string category;

        /// <summary>
        /// The fields are read again on each request, postbacks included, because the page object
        /// does not keep them, and the click handlers rely on them being set here first.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            componentPN = GetParam("componentpn");
            category = GetParam("category");

            GetHistory(componentPN);

            if (!string.IsNullOrEmpty(componentPN) && !string.IsNullOrEmpty(category))
            {
                backButton.Visible = true;
            }
            else
            {
                backButton.Visible = false;
            }
        }

        protected void GetHistory(string componentPN)
        {
            DataTable dt = new DataTable();
            // If the adapter throws ArgumentOutOfRangeException, the empty table is bound instead,
            // so the grid shows no rows rather than the page failing.
            try
            {
                dt = Global.dbAdapter.GetComponentMfrAssociationHistory(componentPN);
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            componentHistoryGridView.DataSource = dt;
            componentHistoryGridView.DataBind();
        }

        /// <summary>
        /// A posted form value wins over a query-string value with the same name; a value missing
        /// from both gives an empty string, never null.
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

        protected void backButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(componentPN) && !string.IsNullOrEmpty(category))
            {
                // Passing true ends the current response once the redirect is issued.
                Response.Redirect("ComponentInfo.aspx?" +
                                  "table=" + HttpUtility.UrlEncode(category) +
                                  "&originalpartnumber=" + HttpUtility.UrlEncode(componentPN),
                                  true);
            }
        }

        protected void componentHistoryLinkButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(componentPN) && !string.IsNullOrEmpty(category))
            {
                Response.Redirect("ComponentHistory.aspx?" +
                      "category=" + HttpUtility.UrlEncode(category) +
                      "&componentpn=" + HttpUtility.UrlEncode(componentPN),
                      true);
            }
        }
    }
}
