/*
 * Runs an admin preferences page whose sections are shown according to the user's permissions, and
 * sends users with none of the three permissions back to Search.aspx. On the first request it
 * fills the controls from a new SitePreferences object and from Global.Configuration; on postbacks
 * the click handlers write the edits back. Email settings are saved through
 * SitePreferences.Update. Per-table user field settings are edited in a DataGrid and saved with
 * Global.Configuration.SaveToDatabase. Part number, sort order and separator settings are written
 * as named properties through Global.dbAdapter.SetProperty. Each cancel handler reloads the stored
 * values and hides the status labels.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace SYDALIX.CIP
{
    public class AdminPreferences : System.Web.UI.Page
    {
#region Control specifications

        protected System.Web.UI.WebControls.Label errorBox;
        protected System.Web.UI.WebControls.Label lblDBUpdateStatus;
        protected System.Web.UI.WebControls.CheckBox chkNotification;
        protected System.Web.UI.WebControls.Label lblInsertAlias;
        protected System.Web.UI.WebControls.RegularExpressionValidator valInsertEmail;
        protected System.Web.UI.WebControls.TextBox txtInsertAlias;
        protected System.Web.UI.WebControls.Label lblUpdateAlias;
        protected System.Web.UI.WebControls.RegularExpressionValidator valUpdateEmail;
        protected System.Web.UI.WebControls.TextBox txtUpdateAlias;
        protected System.Web.UI.WebControls.Label lblDeleteAlias;
        protected System.Web.UI.WebControls.RegularExpressionValidator valDeleteEmail;
        protected System.Web.UI.WebControls.TextBox txtDeleteAlias;
        protected System.Web.UI.WebControls.Label lblAssignTempNotify;
        protected System.Web.UI.WebControls.CheckBox chkAssignTempNotify;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Button btnUpdate;
        protected System.Web.UI.HtmlControls.HtmlTable emailTable;
        protected System.Web.UI.WebControls.DropDownList importExportSeparatorDropDownList;
        protected System.Web.UI.WebControls.Button importExportSeparatorButton;
        protected System.Web.UI.HtmlControls.HtmlTable importExportSeparator; 
        protected System.Web.UI.WebControls.DropDownList pnSortOrderDropDownList;
        protected System.Web.UI.WebControls.Button pnSortOrderButton;
        protected System.Web.UI.HtmlControls.HtmlTable pnSortOrderTable;
        protected System.Web.UI.WebControls.CheckBox pnEnabledCheckBox;
        protected System.Web.UI.WebControls.TextBox pnPrefixTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator pnPrefixRequiredFieldValidator;
        protected System.Web.UI.WebControls.TextBox pnWidthTextBox;
        protected System.Web.UI.WebControls.RangeValidator pnWidthRangeValidator;
        protected System.Web.UI.WebControls.RequiredFieldValidator pnWidthRequiredFieldValidator;
        protected System.Web.UI.WebControls.Button cancelPNConfig;
        protected System.Web.UI.WebControls.Button updatePNConfig;

        protected System.Web.UI.HtmlControls.HtmlTable incrementalPNTable;
        protected System.Web.UI.WebControls.DropDownList ddlUserFieldTables;
        protected AjaxControlToolkit.ListSearchExtender ListSearchExtender1;
        protected System.Web.UI.WebControls.DataGrid userfields_dg;
        protected System.Web.UI.WebControls.Label lblUserFieldStatus;
        protected System.Web.UI.HtmlControls.HtmlTable userfieldsTable;

#endregion

        /// <summary>
        /// Set by SetupPermissions at the start of every Page_Load and read there to choose the
        /// redirect and which tables are visible; they are plain fields, so they are not kept
        /// between requests.
        /// </summary>
        private bool isEmailAdmin;
        private bool isUserFieldAdmin;
        private bool isIncrementalPNAdmin;
        protected System.Web.Profile.DefaultProfile Profile
        {
            // Casts the context profile to DefaultProfile; the cast throws if the context holds
            // another profile type.
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected ASP.global_asax  ApplicationInstance
        {
            // Casts the running application object to the generated global_asax type; another type
            // throws InvalidCastException.
            get { return (ASP.global_asax)this.Context.ApplicationInstance; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Must run before the check below, because the three flags start false and every user
            // would be redirected otherwise.
            SetupPermissions();
            if (!isEmailAdmin && !isUserFieldAdmin && !isIncrementalPNAdmin)
            {
                // Passing true ends the response, so a user without any of the three permissions
                // never reaches the control setup below.
                this.Response.Redirect("Search.aspx", true);
            }

            // highlight the admin tab
            HtmlTableCell adminTab = (HtmlTableCell)Master.Master.FindControl("admin_tab");
            // The tab cell is looked up in the outer master page, so a layout without it is
            // skipped rather than failing.
            if (adminTab != null)
            {
                adminTab.Attributes["class"] = "current last";
            }
            // The preferences tab lives in the outer master's content placeholder, so two lookups
            // are needed, each checked for null.
            ContentPlaceHolder content = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            if (content != null)
            {
                HtmlTableCell cell = (HtmlTableCell)content.FindControl("admin_preferences_tab");
                if (cell != null)
                {
                    cell.Attributes["class"] = "current";
                }
            }

            // Visibility is set on every request, postbacks included, because the flags are
            // recomputed each time.
            emailTable.Visible = isEmailAdmin;
            incrementalPNTable.Visible = isIncrementalPNAdmin;
            userfieldsTable.Visible = isUserFieldAdmin;

            // Filling only on the first request lets view state keep the user's pending edits on
            // postbacks; FillTableList also appends, so running it again would duplicate the table
            // list.
            if (!Page.IsPostBack)
            {
                SitePreferences prefs = new SitePreferences();
                chkNotification.Checked = prefs.EmailEnabled;
                txtUpdateAlias.Text = prefs.UpdateAlias;
                txtInsertAlias.Text = prefs.InsertAlias;
                txtDeleteAlias.Text = prefs.DeleteAlias;
                chkAssignTempNotify.Checked = prefs.TempAssignedNotify;
                // Must follow the chkNotification assignment, since SetControlStatus reads that
                // checkbox to enable or grey out the alias fields.
                this.SetControlStatus();

                // users fields
                this.FillTableList(ddlUserFieldTables, Global.Configuration.ComponentTables, false);

                // Both labels start hidden and are shown only by a save or an error in the
                // handlers below.
                this.lblDBUpdateStatus.Visible = false;
                this.errorBox.Visible = false;

                pnEnabledCheckBox.Checked = Global.Configuration.IncrementalPNEnabled;
                pnPrefixTextBox.Text = Global.Configuration.PartNumberPrefix;
                pnWidthTextBox.Text = Global.Configuration.PartNumberWidth.ToString();
                // Selects the item whose Value equals the enum's ToString text;
                // pnSortOrderButton_Click parses the same text back with Enum.Parse, so item
                // values must be enum member names.
                pnSortOrderDropDownList.SelectedIndex = pnSortOrderDropDownList.Items.IndexOf(pnSortOrderDropDownList.Items.FindByValue(Global.Configuration.PNSortDirection.ToString()));
                // Selects the item whose Value equals the stored separator string, the same string
                // importExportSeparatorButton_Click saves.
                importExportSeparatorDropDownList.SelectedIndex = importExportSeparatorDropDownList.Items.IndexOf(importExportSeparatorDropDownList.Items.FindByValue(Global.Configuration.ImportExportSeparator));
            }
        }

        void SetupPermissions()
        {
            // Page.User is cast to CIPPrinciple, so any other principal type throws here before
            // the permission checks.
            CIPPrinciple user = (CIPPrinciple)this.Page.User;
            this.isEmailAdmin = user.HasPermission(CIPPermission.EmailNotification);
            this.isUserFieldAdmin = user.HasPermission(CIPPermission.CustomizeUserEditableFields);
            this.isIncrementalPNAdmin = user.HasPermission(CIPPermission.IncrementPNFormat);
        }
        /// <summary>
        /// Appends one item per component table, using its name as text and its id as value,
        /// without clearing existing items. With bNoBlank false an empty first item is added; for
        /// two tables the list then has three items, and the blank one has value "", which
        /// ddlUserFieldTables_SelectedIndexChanged treats as no table chosen.
        /// </summary>
        protected void FillTableList(DropDownList ddlTables, ComponentTableList dtlSchema, bool bNoBlank)
        {
            if (!bNoBlank)
            {
                ddlTables.Items.Add(new ListItem());
            }
            ListItem li;
            for (int i = 0; i < dtlSchema.Count; i++)
            {
                li = new ListItem(dtlSchema[i].name, dtlSchema[i].id);
                ddlTables.Items.Add(li);
            }
        }
        /// <summary>
        /// Posted form values win over the query string; if the name is in neither, an empty string
        /// is returned rather than null. For example, form x=2 with query ?x=1 gives "2".
        /// </summary>
        protected string GetParam(string strParam)
        {
            if (this.Request.Form[strParam] != null)
            {
                return this.Request.Form[strParam];
            }
            else if (this.Request.QueryString[strParam] != null)
            {
                return this.Request.QueryString[strParam];
            }
            return "";
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // A fresh SitePreferences is read so unsaved edits on the page are discarded and the
            // stored values shown again.
            SitePreferences prefs = new SitePreferences();
            chkNotification.Checked = prefs.EmailEnabled;
            txtUpdateAlias.Text = prefs.UpdateAlias;
            txtInsertAlias.Text = prefs.InsertAlias;
            txtDeleteAlias.Text = prefs.DeleteAlias;
            chkAssignTempNotify.Checked = prefs.TempAssignedNotify;
            this.SetControlStatus();
            this.lblDBUpdateStatus.Visible = false;
            this.errorBox.Visible = false;
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            // Only enabling is blocked: with the checkbox clear the save proceeds even when the
            // stored procedure is missing. Returning here skips validation and saves nothing.
            if (!Global.dbAdapter.DBObjectExists("cip_EmailDistributor", "storedprocedure") && chkNotification.Checked == true)
            {
                this.errorBox.Text = "Email Notification cannot be enabled until DatabaseMail has been configured on the SQL server.<br /><br />";
                this.errorBox.Visible = true;
                this.lblDBUpdateStatus.Visible = false;
                return;
            }

            // Validation runs explicitly so the email format validators decide whether the aliases
            // are saved.
            this.Page.Validate();
            if (this.Page.IsValid)
            {
                // All five values are copied from the controls before Update, so disabled alias
                // boxes still save whatever text they hold.
                SitePreferences prefs = new SitePreferences();
                prefs.UpdateAlias = txtUpdateAlias.Text;
                prefs.InsertAlias = txtInsertAlias.Text;
                prefs.DeleteAlias = txtDeleteAlias.Text;
                prefs.EmailEnabled = chkNotification.Checked;
                prefs.TempAssignedNotify = chkAssignTempNotify.Checked;
                prefs.Update();
                this.lblDBUpdateStatus.Visible = true;
                this.errorBox.Visible = false;
            }
        }
        protected void chkNotification_CheckChanged(object sender, EventArgs e)
        {
            // The status label is hidden because the screen no longer matches what was last saved.
            SetControlStatus();
            this.lblDBUpdateStatus.Visible = false;
        }
        /// <summary>
        /// Both branches touch the same set of controls, enabling them with a white background when
        /// notification is checked and disabling them with a light grey background otherwise, so
        /// the two branches must be kept in step when a control is added.
        /// </summary>
        private void SetControlStatus()
        {
            if (chkNotification.Checked == true)
            {
                txtUpdateAlias.Enabled = true;
                txtInsertAlias.Enabled = true;
                txtDeleteAlias.Enabled = true;
                chkAssignTempNotify.Enabled = true;
                txtUpdateAlias.BackColor = System.Drawing.Color.White;
                txtInsertAlias.BackColor = System.Drawing.Color.White;
                txtDeleteAlias.BackColor = System.Drawing.Color.White;
                lblUpdateAlias.Enabled = true;
                lblInsertAlias.Enabled = true;
                lblDeleteAlias.Enabled = true;
                lblAssignTempNotify.Enabled = true;
            }
            else
            {
                txtUpdateAlias.Enabled = false;
                txtInsertAlias.Enabled = false;
                txtDeleteAlias.Enabled = false;
                chkAssignTempNotify.Enabled = false;
                txtUpdateAlias.BackColor = System.Drawing.Color.LightGray;
                txtInsertAlias.BackColor = System.Drawing.Color.LightGray;
                txtDeleteAlias.BackColor = System.Drawing.Color.LightGray;
                lblUpdateAlias.Enabled = false;
                lblInsertAlias.Enabled = false;
                lblDeleteAlias.Enabled = false;
                lblAssignTempNotify.Enabled = false;
            }
        }

        protected void ddlUserFieldTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty value is the blank item added by FillTableList; the grid is then rebound
            // without a new source, and BindUserFields is not called.
            if (ddlUserFieldTables.SelectedValue != "")
            {
                this.BindUserFields();
            }
            else
            {
                userfields_dg.DataBind();
            }
            this.lblDBUpdateStatus.Visible = false;
            this.errorBox.Visible = false;
        }
        // allows admins to select which fields they want shown to users and input/display names for those fields
        protected void btnUserFieldSave_Click(object sender, EventArgs e)
        {
            this.Page.Validate();
            if (this.Page.IsValid)
            {
                // check for duplicate display names
                bool bDupe = false;
                // Each display name is compared with every row, itself included, so a count above
                // one means another row has the same text. For names A, B, A the first row counts
                // 2 and the save stops. The comparison is exact and case-sensitive, so "Name" and
                // "name" pass, while two blank names count as duplicates.
                int sameNameCount = 0;
                TextBox txtDisplayName = new TextBox();
                TextBox txtOtherDisplayName = new TextBox();
                for (int i = 0; i < this.userfields_dg.Items.Count; i++)
                {
                    // Cell 2 holds the display name template column; the same cell index is used
                    // when writing values back below.
                    txtDisplayName = this.userfields_dg.Items[i].Cells[2].FindControl("txtDisplayName") as TextBox;
                    sameNameCount = 0;
                    for (int j = 0; j < this.userfields_dg.Items.Count; j++)
                    {
                        txtOtherDisplayName = this.userfields_dg.Items[j].Cells[2].FindControl("txtDisplayName") as TextBox;
                        if (txtDisplayName.Text == txtOtherDisplayName.Text)
                        {
                            sameNameCount++;
                        }
                    }
                    if (sameNameCount > 1)
                    {
                        bDupe = true;
                        break;
                    }
                }
                if (bDupe)
                {
                    this.errorBox.Text = "Duplicate Display Names detected, database not updated.<br /><br />";
                    this.errorBox.Visible = true;
                    this.lblDBUpdateStatus.Visible = false;
                    return;
                }
                // For each grid row the hidden column id is matched against the selected table's
                // fields and that field's settings are overwritten.
                foreach (DataGridItem row in this.userfields_dg.Items)
                {
                    Label lblColumnID = row.Cells[0].FindControl("lblColumnID") as Label;
                    CheckBox chkIsShown = row.Cells[1].FindControl("chkIsShown") as CheckBox;
                    TextBox txtDispName = row.Cells[2].FindControl("txtDisplayName") as TextBox;
                    DropDownList ddlType = row.Cells[3].FindControl("typeDropDownList") as DropDownList;

                    // The field list is looked up again for every row by the selected table's
                    // value, so a table must still be selected when saving.
                    DataFieldList dtlEdit = Global.Configuration.ComponentTables[this.ddlUserFieldTables.SelectedValue].fields;
                    for (int i = 0; i < dtlEdit.Count; i++)
                    {
                        if (dtlEdit[i].id == lblColumnID.Text)
                        {
                            dtlEdit[i].isShown = chkIsShown.Checked;
                            // Searchability is tied to visibility: a field shown to users is also
                            // made searchable, and hiding it removes it from search.
                            dtlEdit[i].isSearchable = chkIsShown.Checked;
                            dtlEdit[i].name = txtDispName.Text;
                            // Only the value "link" sets isLink; any other selection clears it,
                            // matching the "link"/"text" values BindUserFields produces.
                            dtlEdit[i].isLink = (ddlType.SelectedValue == "link");
                            break;
                        }
                    }
                }
                // Changes reach the database only here, after every row has been copied into the
                // configuration's field objects.
                Global.Configuration.SaveToDatabase();
                this.lblDBUpdateStatus.Visible = true;
                this.errorBox.Visible = false;
            }
        }

        protected void btnUserFieldCancel_Click(object sender, EventArgs e)
        {
            // Rebinding from the configuration replaces the grid's unsaved edits with the stored
            // values.
            this.BindUserFields();
            this.lblDBUpdateStatus.Visible = false;
            this.errorBox.Visible = false;
        }
        /// <summary>
        /// Builds a DataTable of the selected table's user-editable fields for the grid's
        /// templates, one row per field. IsLink is stored as the text "link" or "text" so it can
        /// match the type drop-down's item values rather than a boolean.
        /// </summary>
        protected void BindUserFields()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ColumnID", typeof(System.String));
            dt.Columns.Add("DisplayName", typeof(System.String));
            dt.Columns.Add("IsShown", typeof(System.Boolean));
            dt.Columns.Add("IsLink", typeof(System.String));
            // The indexer uses the drop-down's selected value, so this needs a non-blank table
            // selection.
            DataFieldList dtlEditable = Global.Configuration.ComponentTables[this.ddlUserFieldTables.SelectedValue].fields;
            dtlEditable = dtlEditable.GetUserEditableFields();
            for (int i = 0; i < dtlEditable.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["ColumnID"] = dtlEditable[i].id;
                dr["DisplayName"] = dtlEditable[i].name;
                dr["IsShown"] = dtlEditable[i].isShown;
                dr["IsLink"] = dtlEditable[i].isLink ? "link" : "text";
                dt.Rows.Add(dr);
            }

            userfields_dg.DataSource = dt;
            userfields_dg.DataBind();
        }


        protected void updatePNConfig_Click(object sender, EventArgs e)
        {
            // IsValid is read without calling Validate here, so it reflects whatever validation
            // already ran for this postback.
            if (!this.Page.IsValid)
                return;

            // we don't let folks enter invalid input by mistake, so fill in any blanks with the current values.

            string prefix = this.pnPrefixTextBox.Text.TrimStart();
            // TrimStart removes only leading spaces, so "  " becomes empty and keeps the current
            // prefix, while " AB " is saved as "AB ".
            if (prefix == string.Empty)
            {
                prefix = Global.Configuration.PartNumberPrefix;
            }

            int width;
            // Text that does not parse, such as "abc", keeps the current width instead of saving
            // an invalid number.
            if (!int.TryParse(this.pnWidthTextBox.Text, out width))
            {
                width = Global.Configuration.PartNumberWidth;
            }

            // The boolean is stored as its ToString text, "True" or "False".
            Global.dbAdapter.SetProperty("IncrementalPartNumberEnabled", pnEnabledCheckBox.Checked.ToString());
            Global.dbAdapter.SetProperty("PartNumberPrefix", prefix);
            Global.dbAdapter.SetProperty("PartNumberWidth", width.ToString());
            // Unlike the sort order and separator handlers, these values are not assigned to
            // Global.Configuration; CIPConfiguration.Unload is called after the three writes
            // instead.
            CIPConfiguration.Unload();
        }

        protected void cancelPNConfig_Click(object sender, EventArgs e)
        {
            // Reverts the three part number controls to the values held in Global.Configuration,
            // discarding unsaved edits.
            pnEnabledCheckBox.Checked = Global.Configuration.IncrementalPNEnabled;
            pnPrefixTextBox.Text = Global.Configuration.PartNumberPrefix;
            pnWidthTextBox.Text = Global.Configuration.PartNumberWidth.ToString();
        }

        protected void pnEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        protected void pnSortOrderButton_Click(object sender, EventArgs e)
        {
            string direction = this.pnSortOrderDropDownList.SelectedItem.Value;
            // Parsing ignores case and throws ArgumentException if the item value is not an enum
            // member name. The in-memory configuration is updated first, and its ToString text is
            // what gets stored.
            Global.Configuration.PNSortDirection = (SortDirection)Enum.Parse(typeof(SortDirection), direction, true);
            Global.dbAdapter.SetProperty("PNSortDirection", Global.Configuration.PNSortDirection.ToString());
        }

        protected void importExportSeparatorButton_Click(object sender, EventArgs e)
        {
            string separator = this.importExportSeparatorDropDownList.SelectedItem.Value;
            // The raw drop-down value is stored without checks, first in memory and then as the
            // ImportExportSeparator property.
            Global.Configuration.ImportExportSeparator = separator;
            Global.dbAdapter.SetProperty("ImportExportSeparator", Global.Configuration.ImportExportSeparator);
        }
    }
}
