/*
 * Shows the change history of one component part as a pivoted grid, with each stored field as a
 * row and each history record as a column, so successive versions sit side by side. Page_Load
 * reads componentpn and category on every request, reloads the history, and shows the back button
 * only when both values are present. RowDataBound then marks cells that differ from their
 * right-hand neighbour. The two navigation handlers redirect only when both fields that Page_Load
 * set in the same request are non-empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.SessionState;

namespace SYDALIX.CIP
{
    public class ComponentHistory : System.Web.UI.Page, IRequiresSessionState
    {
        private string componentPN; 
        private string category;

        protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }

        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)(this.Context.ApplicationInstance);
            }
        }
        protected LinkButton manufacturerAssociationHistoryLinkButtion;
        protected Button backButton;
        protected GridView componentHistoryGridView;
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
        /// <summary>
        /// The grid is bound on every request, postbacks included, so the history always reflects
        /// the current database contents.
        /// </summary>
        protected void GetHistory(string componentPN)
        {
            DataTable dataTable = new DataTable();
            try
            {
                dataTable = Global.dbAdapter.GetComponentPartHistory(componentPN);
                // For example, three history records with columns PN and Desc become a table with
                // the columns FieldNames, Field0, Field1 and Field2, and two rows, one for PN and
                // one for Desc.
                dataTable = PivotDBHistory(ref dataTable);
            }
            catch (ArgumentOutOfRangeException)
            {
                // could not get back record(s)
            }
            this.componentHistoryGridView.DataSource = dataTable;
            this.componentHistoryGridView.DataBind();
        }
        protected DataTable PivotDBHistory(ref DataTable table)
        {
            DataTable tableReturn = new DataTable();

            // add one column for field names
            tableReturn.Columns.Add("FieldNames", typeof(string));

            // one column for each history entry
            for (int i = 0; i < table.Rows.Count; i++)
            {
                tableReturn.Columns.Add("Field" + i, typeof(string));
            }

            //Create each row;
            foreach (DataColumn column in table.Columns)
            {
                DataRow row = tableReturn.NewRow();

                // add field name in first column
                row[0] = column.ColumnName;

                // add each history entry in remaining columns
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // ToString turns database nulls into empty strings, which the grid renders as
                    // blank cells.
                    row[i + 1] = table.Rows[i][column].ToString();
                }

                tableReturn.Rows.Add(row);
            }
            return tableReturn;
        }
        protected string GetParam(string strParam)
        {
            string param = "";
            if (Request.Form[strParam] != null) { param = Request.Form[strParam]; }
            else if (Request.QueryString[strParam] != null) { param = Request.QueryString[strParam]; }
            return param;
        }

        protected void componentHistoryGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (e.Row.Cells.Count > 0)
                {
                    e.Row.Cells[0].CssClass = "historyHeader";

                    // Stops one column short of the end so that i+1 stays in range; each cell is
                    // compared with the next column, so the last history column is never marked.
                    // For example, with values A, B, B across Field0 to Field2, the cell holding A
                    // is marked and the others are not.
                    for (int i = 1; i < e.Row.Cells.Count-1; i++)
                    {
                        if (!e.Row.Cells[i].Text.Equals(e.Row.Cells[i+1].Text))
                        {
                            // The grid renders an empty value as &nbsp;, so both forms count as
                            // blank and get a separate style.
                            if (e.Row.Cells[i].Text.Equals("&nbsp;") || string.IsNullOrEmpty(e.Row.Cells[i].Text))
                            {
                                e.Row.Cells[i].CssClass = "historyChangeBlank";
                            }
                            else
                            {
                                e.Row.Cells[i].CssClass = "historyChange";
                            }
                        }  
                    }
                }
            }
        }

        protected void backButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(componentPN) && !string.IsNullOrEmpty(category))
            {
                Response.Redirect("ComponentInfo.aspx?table=" + HttpUtility.UrlEncode(category) + "&originalpartnumber=" + HttpUtility.UrlEncode(componentPN), true);
            }
        }

        protected void manufacturerAssociationHistoryLinkButtion_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(componentPN) && !string.IsNullOrEmpty(category))
            {
                Response.Redirect("ComponentManufacturerAssociationHistory.aspx?category=" + HttpUtility.UrlEncode(category) + "&componentpn=" + HttpUtility.UrlEncode(componentPN), true);
            }
        }
    }
}
