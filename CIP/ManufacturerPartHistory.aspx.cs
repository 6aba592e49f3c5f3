using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
namespace SYDALIX.CIP
{
	public partial class ManufacturerPartHistory : System.Web.UI.Page
	{
		private string category;
		private string componentPN;
		private string mfr;
		private string mfrPN;

		protected void Page_Load(object sender, EventArgs e)
		{

			category = GetParam("category");
			componentPN = GetParam("componentpn");
			mfr = GetParam("manufacturer");
			mfrPN = GetParam("manufacturerpn");
			GetHistory(mfr, mfrPN);

			// show back button if both fields are filled out
			if (!string.IsNullOrEmpty(componentPN) && !string.IsNullOrEmpty(category))
			{
				backButton.Visible = true;
			}
			else
			{
				backButton.Visible = false;
			}
		}

		protected void GetHistory(string manufacturer, string manufactuerPN)
		{
			DataTable table =  new DataTable();
			try
			{
				// pull history from database and convert to proper format to show field changes
				table = Global.dbAdapter.GetManufacturerPartHistory(manufacturer, manufactuerPN);
				table = PivotDBHistory(ref table);
			}
			catch (ArgumentOutOfRangeException)
			{ 
				// empty table if 0 records are found
			}

			manufacturerHistoryGridView.DataSource = table;
			manufacturerHistoryGridView.DataBind();
		}

		// converts user and timestamp as headings to changes in fields as headings to 
		// make it easier to see field displays changed
		protected DataTable PivotDBHistory(ref DataTable table)
		{
			DataTable pivotedTable = new DataTable();
			pivotedTable.Columns.Add("FieldNames", typeof(string));

			for (int i = 0; i < table.Rows.Count; i++)
			{
				pivotedTable.Columns.Add("Field" + i, typeof(string));
			}

			// i = column(field)
			foreach (DataColumn i in table.Columns)
			{
				DataRow pivotRow = pivotedTable.NewRow();
				// change/field names are row headings now in first column
				pivotRow[0] = i.ColumnName;

				// all changes/field names for the row
				for (int j = 0; j < table.Rows.Count; j++ )
				{
					pivotRow[j + 1] = table.Rows[j][i].ToString();
				}

				pivotedTable.Rows.Add(pivotRow);
			}

			return pivotedTable;
		}

		// checks the form or query string for a value
		protected string GetParam(string strParam)
		{
			if (Request.Form[strParam] != null)
			{
				return Request.Form[strParam];
			}
			else if (Request.QueryString[strParam] != null)
			{
				return Request.QueryString[strParam];
			}
			else
			{
				return "";
			}
		}

		// tracks when a field changed between dates by highlighting the field
		protected void manufacturerHistoryGridView_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				if (e.Row.Cells.Count > 0) // check for full rows with data
				{
					// format headers
					e.Row.Cells[0].CssClass = "historyHeader";

					for (int i = 1; i < e.Row.Cells.Count - 1; i++)
					{
						if (!e.Row.Cells[i].Text.Equals(e.Row.Cells[i + 1].Text))
						{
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

		// on clicking the back button, redirects user to component to manufacturer page
		protected void backButton_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(componentPN) && !string.IsNullOrEmpty(category))
			{
				Response.Redirect("ComponentInfo.aspx?table=" + HttpUtility.UrlEncode(category) + "&originalpartnumber=" + HttpUtility.UrlEncode(componentPN), true);
			}
		}
	}
}
