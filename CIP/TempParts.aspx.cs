/*
 * Lists temporary component parts in a sortable grid and opens a part's detail page when a row's
 * Link command fires. The grid columns are built in code during OnInit and again when the
 * include-assigned checkbox changes. The rows are copied into a local table that adds hidden
 * pnText and pnNum columns split from each part number. Sort state lives in ViewState as the
 * clicked column, the direction and a DataView sort string; FillGrid applies that string, so the
 * names it uses must match the local table's columns.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SYDALIX.CIP;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Web.Configuration;

namespace SYDALIX.CIP
{
    public class TempParts : System.Web.UI.Page, IRequiresSessionState
    {
        #region Page Initialization

        protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }

        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)(this.Context.ApplicationInstance);
            }
        }
        protected CheckBox assignedTempPartsCheckBox;

        #endregion

        protected PrettyDataGrid tempPartsDG;
        /// <summary>
        /// DataView sort string applied by FillGrid; it defaults to newest first by creation time.
        /// </summary>
        private string SortExpression
        {
            get
            {
                return (ViewState["SortExpression"] != null) ? ViewState["SortExpression"].ToString() : "[Creation Time] DESC";
            }
            set
            {
                ViewState["SortExpression"] = value;
            }
        }

        /// <summary>
        /// Column last clicked for sorting, compared with the next click to decide whether the
        /// direction toggles.
        /// </summary>
        public string SortColumn
        {
            get
            {
                return (ViewState["SortColumn"] != null) ? ViewState["SortColumn"].ToString() : "Creation Time";
            }
            set
            {
                ViewState["SortColumn"] = value;
            }
        }

        /// <summary>
        /// Direction of the current sort, ASC or DESC; it defaults to DESC to match the default
        /// sort string.
        /// </summary>
        public string SortDirection
        {
            get
            {
                return (ViewState["SortDirection"] != null) ? ViewState["SortDirection"].ToString() : "DESC";
            }
            set
            {
                ViewState["SortDirection"] = value;
            }
        }

        /// <summary>
        /// Reads false when the checkbox field has not been set.
        /// </summary>
        public bool IncludeAssigned
        {
            get
            {
                return this.assignedTempPartsCheckBox != null && this.assignedTempPartsCheckBox.Checked;
            }
            set
            {
                this.assignedTempPartsCheckBox.Checked = value;
            }
        }

        #region Page Technique

        protected void Page_Load(object sender, EventArgs e)
        {
            // Column index 2 is the assigned part-number column, the third one SetupDataGrid adds;
            // itemClick relies on the same positions, so the column order must stay fixed.
            this.tempPartsDG.Columns[2].Visible = IncludeAssigned;

            HtmlTableCell tab = (HtmlTableCell)this.Master.FindControl("temp_tab");
            if (tab != null) { tab.Attributes["class"] = "current"; }

            if (!IsPostBack)
            {
                FillGrid();
            }
        }

        /// <summary>
        /// Columns are rebuilt on every request before the page loads posted data, so the grid has
        /// its columns in place when it restores rows and raises sort and item commands.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        #endregion
        private void InitializeComponent()
        {
            SetupDataGrid();
        }

        #region Database Techniques
        protected void SetupDataGrid()
        {
            // Clears any existing columns first, so repeated calls from OnInit and the checkbox
            // handler do not add the same columns twice.
            this.tempPartsDG.Columns.Clear();

            BoundColumn bcTable = new BoundColumn();
            bcTable.DataField = "Table";
            bcTable.HeaderText = "Table";
            bcTable.SortExpression = "Table";
            bcTable.Visible = true;
            this.tempPartsDG.Columns.Add(bcTable);

            BoundColumn bcPN = new BoundColumn();
            bcPN.DataField = Global.Configuration.ComponentPartNumberField;
            bcPN.HeaderText = Global.Configuration.ComponentPartNumberField;
            // The PN sort key is special-cased in temppartsSort to sort on the hidden split
            // columns instead of the raw part number.
            bcPN.SortExpression = "PN";
            bcPN.Visible = true;
            this.tempPartsDG.Columns.Add(bcPN);

            BoundColumn assignedPN = new BoundColumn();
            assignedPN.DataField = "Assigned " + Global.Configuration.ComponentPartNumberField;
            assignedPN.HeaderText = "Assigned " + Global.Configuration.ComponentPartNumberField;
            assignedPN.SortExpression = "Assigned " + Global.Configuration.ComponentPartNumberField;
            assignedPN.Visible = IncludeAssigned;
            this.tempPartsDG.Columns.Add(assignedPN);

            BoundColumn bcCreationTime = new BoundColumn();
            bcCreationTime.DataField = "Creation Time";
            bcCreationTime.HeaderText = "Creation Time";
            bcCreationTime.SortExpression = "Creation Time";
            bcCreationTime.Visible = true;
            this.tempPartsDG.Columns.Add(bcCreationTime);

            BoundColumn bcUsername = new BoundColumn();
            bcUsername.DataField = "Username";
            bcUsername.HeaderText = "Username";
            bcUsername.SortExpression = "Username";
            bcUsername.Visible = true;
            this.tempPartsDG.Columns.Add(bcUsername);

            // These two hidden columns exist only to give part numbers a natural sort, text first
            // and then numeric suffix.
            BoundColumn bcpnText = new BoundColumn();
            bcpnText.DataField = "pnText";
            bcpnText.Visible = false;
            this.tempPartsDG.Columns.Add(bcpnText);

            BoundColumn bcpnMatch = new BoundColumn();
            bcpnMatch.DataField = "pnNum";
            bcpnMatch.Visible = false;
            this.tempPartsDG.Columns.Add(bcpnMatch);
        }

        protected void FillGrid()
        {
            DataTable tmpTable = new DataTable();
            tmpTable = GetTMPPartsTable();

            // The sort is applied to the default view, and ToTable copies the rows out in that
            // order for binding.
            tmpTable.DefaultView.Sort = this.SortExpression;

            this.tempPartsDG.DataKeyField = Global.Configuration.ComponentPartNumberField;
            this.tempPartsDG.DataSource = tmpTable.DefaultView.ToTable();
            this.tempPartsDG.DataBind();
        }

        protected DataTable GetTMPPartsTable()
        {
            DataTable dtPartsList = new DataTable();
            DataTable dtPartsRetrieved = new DataTable();
            // The adapter receives IncludeAssigned, so the checkbox affects which rows are
            // fetched, not only which columns are shown.
            dtPartsRetrieved = Global.dbAdapter.GetTemporaryPartInfo(this.IncludeAssigned);

            dtPartsList.Columns.Add(new DataColumn("Table", typeof(string)));
            dtPartsList.Columns.Add(new DataColumn(Global.Configuration.ComponentPartNumberField, typeof(string)));
            dtPartsList.Columns.Add(new DataColumn("Assigned " + Global.Configuration.ComponentPartNumberField, typeof(string)));
            dtPartsList.Columns.Add(new DataColumn("Creation Time", typeof(DateTime)));
            dtPartsList.Columns.Add(new DataColumn("Username", typeof(string)));
            dtPartsList.Columns.Add(new DataColumn("pnText", typeof(string)));
            dtPartsList.Columns.Add(new DataColumn("pnNum", typeof(int)));

            foreach (DataRow sRow in dtPartsRetrieved.Rows)
            {
                DataRow tRow = dtPartsList.NewRow();
                string pnVal;
                string pnText = "";
                int pnNum = 0;

                tRow["Table"] = sRow["Table"];
                tRow[Global.Configuration.ComponentPartNumberField] = sRow[Global.Configuration.ComponentPartNumberField];
                tRow["Assigned " + Global.Configuration.ComponentPartNumberField] = sRow["Assigned " + Global.Configuration.ComponentPartNumberField];
                tRow["Creation Time"] = sRow["Creation Time"];
                tRow["Username"] = sRow["Username"];

                pnVal = sRow[Global.Configuration.ComponentPartNumberField].ToString();

                // Splits off the trailing digits; for example, "ABC-0123" gives pnText "ABC-" and
                // pnNum 123. "X12Y" has no trailing digits, so pnText is the whole string and
                // pnNum stays 0. The pattern matches any string because both groups may be empty.
                Match m = Regex.Match(pnVal, @"^(.*?)(\d*)$");

                if (m.Groups.Count == 3)
                {
                    pnText = m.Groups[1].Value;
                    // TryParse leaves pnNum at 0 when there are no digits or when the digits
                    // overflow an int, such as a twelve-digit suffix.
                    Int32.TryParse(m.Groups[2].Value, out pnNum);
                }
                tRow["pnText"] = pnText;
                tRow["pnNum"] = pnNum;

                dtPartsList.Rows.Add(tRow);
            }

            return dtPartsList;
        }
        #endregion

		/// <summary>
		/// Clicking the current column while it is sorted ascending switches to descending; any
		/// other click sorts ascending. For example, the first click on Creation Time, whose
		/// default is DESC, gives ASC.
		/// </summary>
		protected void temppartsSort(Object source, DataGridSortCommandEventArgs e)
		{
			string strsortExpression = e.SortExpression;
			if ((strsortExpression.Equals(this.SortColumn)) && this.SortDirection.Equals("ASC"))
			{
				this.SortDirection = "DESC";
			}
			else
			{
				this.SortDirection = "ASC";
			}

			if (strsortExpression.Equals("PN"))
			{
				// For example, this produces "[pnText] ASC, [pnNum] ASC", so P9 sorts before P10.
				this.SortExpression = string.Format("[pnText] {0}, [pnNum] {0}", this.SortDirection);
			}
			else
			{
				// Brackets let column names that contain spaces, such as Creation Time, work in
				// the DataView sort string.
				this.SortExpression = string.Format("[{0}] {1}", strsortExpression, this.SortDirection);
			}

			this.SortColumn = e.SortExpression;

			FillGrid();
		}

        /// <summary>
        /// Reads the table name and part numbers by cell position. It opens the assigned part
        /// number when one is shown and the temporary one otherwise. It maps the table's display
        /// name to its configured id, and does not redirect when no table name matches.
        /// </summary>
        protected void itemClick(Object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Link")
            {
                string table = "";
                string tableName = e.Item.Cells[0].Text;
                string tempPN = e.Item.Cells[1].Text;
                string assignedTempPN = (this.IncludeAssigned) ? e.Item.Cells[2].Text : "";
                // An empty assigned cell renders as &nbsp;, so that text counts as no assigned
                // part.
                string searchPN = ((string.IsNullOrEmpty(assignedTempPN) || assignedTempPN.Equals("&nbsp;", StringComparison.CurrentCultureIgnoreCase))) ? tempPN : assignedTempPN;
                for (int i = 0; i < Global.Configuration.ComponentTables.Count; i++)
                {
                    if (Global.Configuration.ComponentTables[i].name.Equals(tableName))
                    {
                        table = Global.Configuration.ComponentTables[i].id;
                        break;
                    }
                }

                if (table.Length > 0)
                {
                    Response.Redirect("ComponentInfo.aspx?table=" + System.Web.HttpUtility.UrlEncode(table) + "&originalpartnumber=" + System.Web.HttpUtility.UrlEncode(searchPN), true);
                }
            }
        }

        protected void assignedTempPartsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The columns are rebuilt so the assigned column's visibility follows the checkbox,
            // and the data are refetched because the query itself depends on IncludeAssigned.
            this.SetupDataGrid();
            this.FillGrid();
        }
    }
}
