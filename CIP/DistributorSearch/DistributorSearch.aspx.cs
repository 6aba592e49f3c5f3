/*
 * Runs a distributor search page: the user searches one or more configured distributor engines,
 * browses the merged results in a sortable, paged grid, opens one part's details, and then either
 * creates a temporary component part from it or adds its manufacturer data to an existing part.
 * State that must survive postbacks lives in view state: the opened distributor's name, the
 * product record, the page index, the page size and the sort order. Page_Load rebuilds the engine
 * field from that name on every request. SetupSearch keeps distributors, search types and filters
 * consistent. The search handlers call SearchDistributors, which merges, sorts and binds, and
 * SetupResultsNavigation draws the paging. ItemClick fills the detail tables, and addButton_Click
 * or ContinueAdd write through Global.dbAdapter via CreateTMPPart and AddManufacturerPart and then
 * redirect.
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
using System.Collections.Generic;

using SYDALIX.CIP;

namespace SYDALIX.CIP.DistributorSearch
{
public partial class DistributorSearch : System.Web.UI.Page
{
    /// <summary>
    /// Page size used when more than one distributor is searched at once. Each engine is then asked
    /// for at most this many rows from offset 0, and the multi-distributor caption quotes this
    /// number.
    /// </summary>
    private const int DEFAULT_MAXIMUM_RESULTS = 25;

    /// <summary>
    /// Engine for the distributor whose detail is open. Fields do not survive between requests, so
    /// Page_Load recreates it from DistributorName each time. It stays null until a result row has
    /// been opened, and the detail, add and symbol/footprint code all read it.
    /// </summary>
    private IDistributorSearch searchEngine;
    /// <summary>
    /// Set from the user's permissions by SetupPermissions at the start of every Page_Load; decides
    /// whether the part-creation controls render.
    /// </summary>
    bool canCreateTMPParts;

    /// <summary>
    /// Configuration name of the distributor whose product is shown in the detail tab, kept in view
    /// state. ItemClick writes it and Page_Load reads it back to rebuild searchEngine. It reads as
    /// an empty string before any detail has been opened.
    /// </summary>
    private string DistributorName
    {
        get
        {
            Object so = ViewState["DistributorName"];
            if (so == null) return "";
            return (string)so;
        }

        set
        {
            ViewState["DistributorName"] = value;
        }
    }

    /// <summary>
    /// Inline CSS for the detail area: "Display: none;" hides it while results are shown, and an
    /// empty string shows it. Returns null until first set.
    /// </summary>
    public String SearchDetailStyle
    {
        get
        {
            return (String)ViewState["SearchDetailStyle"];
        }
        set
        {
            ViewState["SearchDetailStyle"] = value;
        }
    }

    /// <summary>
    /// Product record fetched in ItemClick and kept in view state, so the add and create handlers
    /// on later postbacks work from the same data without querying the distributor again. When
    /// nothing is stored, the getter returns a fresh empty set and does not save it.
    /// </summary>
    private DistributorFieldValueSet Product
    {
        get
        {
            Object so = ViewState["Product"];
            if (so == null) return new DistributorFieldValueSet();
            else return (DistributorFieldValueSet)so;
        }

        set
        {
            ViewState["Product"] = value;
        }
    }

    /// <summary>
    /// Zero-based results page currently displayed; 0 when unset.
    /// </summary>
    private int SearchIndex
    {
        get
        {
            object so = ViewState["SearchIndex"];
            if (so == null) return 0;
            else return (int)so;
        }
        // Every assignment also syncs the previous-page button, so it is clickable only on pages
        // after the first. For example, setting 0 in SetupSearch or search_btn_Click disables it.
        set
        {
            ViewState["SearchIndex"] = value;

            if(value > 0)
            {
                previous_results_btn.Enabled = true;
            }
            else
            {
                previous_results_btn.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Rows per page for single-distributor paging; -1 means not yet known. On the first page
    /// SearchDistributors sets it to the engine's configured maximum, then to the count actually
    /// returned.
    /// </summary>
    private int MaximumResults
    {
        get
        {
            object so = ViewState["MaximumResults"];
            if (so == null) return -1;
            else return (int)so;
        }
        set
        {
            ViewState["MaximumResults"] = value;
        }
    }

    /// <summary>
    /// Ordered list of DataView sort clauses, most significant first. When view state has none, the
    /// getter stores and returns a default of price then manufacturer part number, both ascending,
    /// so callers always get a list. dgResults_SortCommand edits the returned instance in place.
    /// </summary>
    private List<string> SortOrder
    {
        get
        {
            object so = ViewState["SortOrder"];
            if (so == null) 
            {
                List<string> sortOrder = new List<string>();
                sortOrder.Add("[PriceValue] ASC");
                sortOrder.Add("[Manufacturer PN] ASC");
                ViewState["SortOrder"] = sortOrder;
                return sortOrder;
            }
            else return (List<string>)so;
        }
        set
        {
            ViewState["SortOrder"] = value;
        }
    }

    /// <summary>
    /// Runs on every request, before the control event handlers. It rebuilds what cannot persist on
    /// its own (permissions, the engine, the logos) and builds the distributor list only on the
    /// first request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Permissions are evaluated before the creation controls' visibility is set a few lines
        // below.
        SetupPermissions();
        // Pressing Enter submits the search. addButton_Click moves this to the cancel button while
        // its dialog is open, and this line restores it on the next request.
        Form.DefaultButton = search_btn.UniqueID;
        // Highlights this page's tab in the master page when the master exposes one.
        HtmlTableCell myTab = (HtmlTableCell)Master.FindControl("distributor_tab");
        if (myTab != null) myTab.Attributes["class"] = "current";
        // Rebuilds the engine of the opened detail, since the previous request's instance is gone;
        // skipped until ItemClick has stored a name.
        if (!String.IsNullOrEmpty(DistributorName))
            searchEngine = DistributorSearchFactory.CreateDistributorSearch(DistributorName);
        createTMPPartControlsTable.Visible = canCreateTMPParts;

        // The distributor list is built only on the first request; on postbacks the items and
        // their selection come back from the control's own state.
        if (!IsPostBack)
        {
            foreach (IDistributorSearch search in DistributorSearchFactory.SearchEngines)
            {
                // The item text doubles as its value, which GetSelectedDistributors later hands to
                // the factory, so the text must match the configuration name exactly.
                ListItem distributorListItem = new ListItem(search.Configuration.Name);
                // Engines without keyword search start disabled; SetupSearch then re-checks every
                // item against the selected search type.
                if (search.SupportedSearchFunctions.Contains(SearchFunctions.Keyword) == false)
                    distributorListItem.Enabled = false;

                distributorCheckBoxList.Items.Add(distributorListItem);
            }
            // Reconciles the freshly built list with the initially selected search type before the
            // label mirrors that type.
            SetupSearch();
            search_type_lbl.Text = serach_type_ddl.SelectedValue;
            // Also makes the search button the default in the master's form found by this ID.
            HtmlForm divider_form = (HtmlForm)Master.FindControl("Form2");
            divider_form.DefaultButton = search_btn.UniqueID;
            this.Page.DataBind();
        }
        // Logos are added as dynamic controls, which are not kept between requests, so they are
        // rebuilt on every request, postbacks included.
        ShowLogo();
    }

    /// <summary>
    /// The cast expects the request's user to be a CIPPrinciple; either of the two creation
    /// permissions is enough to allow part creation.
    /// </summary>
    private void SetupPermissions()
    {
        CIPPrinciple user = (CIPPrinciple)Page.User;
        canCreateTMPParts = user.HasPermission(CIPPermission.CreateTMPParts) || user.HasPermission(CIPPermission.CreateFormalParts);
    }

    /// <summary>
    /// Reconciles the distributor list, the search type list, the filter checkboxes and the result
    /// area with each other. It is called on first load, when the search type changes and when the
    /// distributor selection changes. Whenever at least one usable distributor is selected, it also
    /// clears the displayed results and resets paging to the first page.
    /// </summary>
    protected void SetupSearch()
    {
        List<IDistributorSearch> searchEngines = new List<IDistributorSearch>();
        ListItem distributorListItem;

        // First pass: each distributor is enabled only if it supports the currently chosen search
        // type. Unsupported ones are also deselected so they cannot be searched.
        foreach (IDistributorSearch search in DistributorSearchFactory.SearchEngines)
        {
            distributorListItem = null;
            // Items are matched to engines by display text, the same text used to build them in
            // Page_Load.
            foreach (ListItem i in distributorCheckBoxList.Items)
            {
                if (i.Text == search.Configuration.Name)
                {
                    distributorListItem = i;
                    break;
                }
            }

            if (distributorListItem != null)
            {
                distributorListItem.Enabled = true;
                if (serach_type_ddl.SelectedValue.Equals("Keyword", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (search.SupportedSearchFunctions.Contains(SearchFunctions.Keyword) == false)
                    {
                        distributorListItem.Enabled = false;
                        distributorListItem.Selected = false;
                    }
                }
                else
                {
                    if (search.SupportedSearchFunctions.Contains(SearchFunctions.ManufacturerPartNumber) == false)
                    {
                        distributorListItem.Enabled = false;
                        distributorListItem.Selected = false;
                    }
                }
            }
        }



        // Second pass: re-enables every search type, then disables any type that at least one
        // selected distributor lacks. This leaves only types that all selected distributors
        // support. For example, with two distributors selected where only one supports part-number
        // search, that type is disabled.
        foreach (ListItem i in serach_type_ddl.Items)
            i.Enabled = true;

        if (distributorCheckBoxList.SelectedIndex >= 0)
        {
            searchEngines = GetSelectedDistributors();
            foreach (ListItem item in serach_type_ddl.Items)
            {
                foreach (IDistributorSearch search in searchEngines)
                {
                    if (item.Value.Equals("Keyword", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (search.SupportedSearchFunctions.Contains(SearchFunctions.Keyword) == false)
                            item.Enabled = false;
                    }
                    else if (item.Value.Equals("Manufacturer Part Number", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (search.SupportedSearchFunctions.Contains(SearchFunctions.ManufacturerPartNumber) == false)
                            item.Enabled = false;
                    }
                }
            }

            // Input rows are shown only when at least one enabled distributor is selected.
            if (searchEngines.Count > 0)
            {
                distributor_row.Visible = true;
                searchtype_row.Visible = true;
                searchbox_row.Visible = true;
                search_type_lbl.Text = serach_type_ddl.SelectedValue;

                // The options row holds the filter checkboxes, which apply only to keyword
                // searches.
                if (serach_type_ddl.SelectedValue.Equals("Keyword", StringComparison.CurrentCultureIgnoreCase))
                    options_row.Visible = true;
                else
                    options_row.Visible = false;

                // Filters start visible, and the loop below hides each one that any selected
                // engine does not support. A filter therefore shows only when every selected
                // distributor supports it.
                instock_cb.Visible = true;
                rohs_cb.Visible = true;
                leadfree_cb.Visible = true;
                arrowRoHSButtons.Visible = false;
                arrowRoHSOptionsLabel.Visible = false;

                foreach (IDistributorSearch search in searchEngines)
                {
                    instock_cb.Visible = search.SupportsInStock ? instock_cb.Visible : false;
                    rohs_cb.Visible = search.SupportsRoHSCompliant ? rohs_cb.Visible : false;
                    leadfree_cb.Visible = search.SupportsLeadFree ? leadfree_cb.Visible : false;

                    // The extra RoHS type radio list is tied to one distributor's configuration
                    // name. It appears when that distributor is selected and the RoHS checkbox is
                    // still visible at that point of the loop.
                    if(search.Configuration.Name == "Arrow" && rohs_cb.Visible)
                    {
                        arrowRoHSOptionsLabel.Visible = true;
                        arrowRoHSButtons.Visible = true;
                    }
                }
                // Hidden filters are unchecked so that a filter the user can no longer see is not
                // sent with the next search.
                instock_cb.Checked = instock_cb.Visible ? instock_cb.Checked : false;
                rohs_cb.Checked = rohs_cb.Visible ? rohs_cb.Checked : false;
                leadfree_cb.Checked = leadfree_cb.Visible ? leadfree_cb.Checked : false;

                // Puts the tabs back to the results view with the detail tab disabled, matching
                // search_btn_Click.
                search_results_tab.Attributes.Remove("class");
                search_results_tab.Attributes.Add("class", "tab current");
                dgResults.Visible = true;
                results_navigation.Visible = true;
                search_results.Visible = true;

                search_detail_tab.Attributes.Remove("class");
                search_detail_tab.Attributes.Add("class", "tab disabled");
                SearchDetailStyle = "Display: none;";
                search_detail_tab_btn.Enabled = false;
                image.Visible = false;

                // Going through the SearchIndex setter also disables the previous-page button. The
                // grid is emptied because the old results no longer match the selection.
                SearchIndex = 0;
                dgResults.DataSource = null;
                dgResults.DataBind();
            }
            else
            {
                distributor_row.Visible = false;
                searchtype_row.Visible = false;
                searchbox_row.Visible = false;
                options_row.Visible = false;
            }
        }
        else
        {
            // With no distributor selected, the whole results area is hidden.
            search_results.Visible = false;
        }
    }

    /// <summary>
    /// Fills a drop-down with one item per component table, using the display name as text and the
    /// table id as value, preceded by either an "All" item or a blank item. Both leading items have
    /// an empty value, which CreateTMPPart and addButton_Click treat as no table chosen. The method
    /// appends, so callers clear the list first, as ItemClick does.
    /// </summary>
    protected void FillTableList(DropDownList ddlTables, ComponentTableList dtlSchema, Boolean bAllInstead)
    {
        ListItem newEntry;

        if (bAllInstead)
        {
            newEntry = new ListItem("All", "");
            ddlTables.Items.Add(newEntry);
        }
        else
        {
            newEntry = new ListItem();
            ddlTables.Items.Add(newEntry);
        }

        for (int i = 0; i < (dtlSchema.Count); i++)
        {
            ListItem entry = new ListItem(dtlSchema[i].name, dtlSchema[i].id);
            ddlTables.Items.Add(entry);
        }
    }

    /// <summary>
    /// Returns a request value, preferring posted form data over the query string, and an empty
    /// string when neither has the key.
    /// </summary>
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

    /// <summary>
    /// Changing the search type changes which distributors and filters apply, so the form is
    /// reconciled and the paging links and caption are cleared.
    /// </summary>
    protected void SearchTypeChanged(object sender, EventArgs e)
    {
        SetupSearch();
        SetupResultsNavigation(null, false, 0, 0, 0);
    }

    /// <summary>
    /// Handles the "Link" command of a result row by loading that part's details and switching to
    /// the detail tab. The row's first cell must hold the distributor configuration name, and the
    /// second the part number passed to that distributor's part-number lookup.
    /// </summary>
    protected void ItemClick(object source, DataGridCommandEventArgs e)
    {
        search_error.Text = "";
        if (e.CommandName == "Link")
        {
            String manufacturer = e.Item.Cells[1].Text;
            String searchEngine = e.Item.Cells[0].Text;

            // Saved before the lookup so that later postbacks, such as the add button, rebuild the
            // same engine in Page_Load.
            DistributorName = searchEngine;
            this.searchEngine = DistributorSearchFactory.CreateDistributorSearch(searchEngine);

            OriginalPartNumber.Text = manufacturer;

            try
            {
                // Any failure from here on, in the lookup or while building the tables, lands in
                // the catch below and leaves the results tab in place.
                DistributorFieldValueSet productInfo = this.searchEngine.DistributorPartNumberSearch(manufacturer);
                // Stored in view state for the add and create handlers.
                this.Product = productInfo;
                
                //Standard Information
                DataTable dtPartData = CreateStandardTable(productInfo);
                rPartData.DataSource = dtPartData;
                rPartData.DataBind();

                //Attribute Information
                DataTable dtAttributeData = CreateAttributeTable(productInfo);
                rAttributes.DataSource = dtAttributeData;
                rAttributes.DataBind();

                image.Visible = false;
                // The image shows only when the engine supports images and the configured image
                // field yields a non-empty value; otherwise it stays hidden from the line above.
                if (this.searchEngine.SupportsProductImage)
                {
                    string imageUrl = this.searchEngine.ResultsHelper.GetProductAttributeValue(
                        this.searchEngine.Configuration.ImageField, productInfo).Value.ToString();
                    if (imageUrl != null && imageUrl != "")
                    {
                        productImage.ImageUrl = imageUrl;
                        image.Visible = true;
                    }
                }

                // Cleared before refilling because FillTableList only appends; the first item is
                // blank so no table is preselected.
                TempTable.Items.Clear();
                FillTableList(TempTable, SYDALIX.CIP.Global.Configuration.ComponentTables, false);

                // Switches tab styles and visibility to the detail view, and enables the detail
                // tab so the user can return to it from the results tab.
                search_results_tab.Attributes.Remove("class");
                search_results_tab.Attributes.Add("class", "tab");
                search_detail_tab.Attributes.Remove("class");
                search_detail_tab.Attributes.Add("class", "tab current last");
                SearchDetailStyle = "";
                dgResults.Visible = false;
                results_navigation.Visible = false;
                search_detail_tab_btn.Enabled = true;
            }
            catch (Exception ex)
            {
                // The user sees only the outer message; the log gets the whole chain below.
                search_error.Text = "Unable to retrieve detail information (" + ex.Message + ")";
                
                string msg = "";
                Exception currentEx = ex;
                // Walks the InnerException chain so that every nested exception's text, message
                // and stack trace end up in one log entry.
                while (currentEx != null)
                {
                    msg += Environment.NewLine + " -- Exception --> " + Environment.NewLine + currentEx.ToString() + Environment.NewLine + Environment.NewLine;
                    msg += " -- message --> " + Environment.NewLine + currentEx.Message + Environment.NewLine + Environment.NewLine;
                    msg += " -- stack --> " + Environment.NewLine + currentEx.StackTrace;
                    currentEx = currentEx.InnerException;
                }
                Global.Logger.LogError(msg);
            }
        }
    }

    /// <summary>
    /// Builds the rows for the standard-field repeater, laying out shown fields two per row in the
    /// "...1" and "...2" column sets. The field list comes from the engine's configuration, and
    /// each value comes from productInfo through the engine's results helper.
    /// </summary>
    private DataTable CreateStandardTable(DistributorFieldValueSet productInfo)
    {
        // HTML ids become this prefix plus the field id with spaces turned into underscores; for
        // example, "Unit Price" gives "d_Unit_Price".
        string HtmlIdPrefix = "d_";
        DataTable dt = new DataTable();
        DataRow dr;

        List<DataField> fields = searchEngine.Configuration.StandardFields;

        // Add the fields
        dt.Columns.Add("FieldID1");
        dt.Columns.Add("FieldDisplay1");
        dt.Columns.Add("FieldSize1");
        dt.Columns.Add("FieldInputType1");
        dt.Columns.Add("FieldLabelStyle1");
        dt.Columns.Add("FieldTextLinkA1");
        dt.Columns.Add("FieldData1");
        dt.Columns.Add("FieldTextLinkB1");

        dt.Columns.Add("FieldID2");
        dt.Columns.Add("FieldDisplay2");
        dt.Columns.Add("FieldSize2");
        dt.Columns.Add("FieldInputType2");
        dt.Columns.Add("FieldLabelStyle2");
        dt.Columns.Add("FieldTextLinkA2");
        dt.Columns.Add("FieldData2");
        dt.Columns.Add("FieldTextLinkB2");

        // Number (1 or 2) of the next free slot in the current row dr; 3 means the row is full.
        int iVisibleField = 1;
        dr = dt.NewRow();
        for (int i = 0; i < fields.Count; i++)
        {
            Object fieldValue = null;

            // Fields not flagged as shown take no slot.
            if (fields[i].isShown)
            {
                // A full row is added only when another shown field needs a slot, so the last row
                // is handled after the loop.
                if (iVisibleField > 2)
                {
                    dt.Rows.Add(dr);
                    dr = dt.NewRow();
                    iVisibleField = 1;
                }

                dr["FieldID" + iVisibleField.ToString()] =
                    ConvertFieldIdToHtmlId(fields[i].id, HtmlIdPrefix);
                dr["FieldDisplay" + iVisibleField.ToString()] = fields[i].name;
                dr["FieldSize" + iVisibleField.ToString()] = fields[i].size.ToString();
                // Values are rendered read-only here; the input type is always "hidden".
                dr["FieldInputType" + iVisibleField.ToString()] = "hidden";
                dr["FieldLabelStyle" + iVisibleField.ToString()] = "";
                fieldValue = searchEngine.ResultsHelper.GetProductAttributeValue(fields[i].id, productInfo).Value.ToString();
                dr["FieldData" + iVisibleField.ToString()] = (fieldValue != null ? fieldValue.ToString() : "");

                // Link fields with a non-empty value are wrapped in an anchor that opens a new
                // window, with the href attribute-encoded. Otherwise the link parts stay empty.
                if ((fields[i].isLink) && (dr["FieldData" + iVisibleField.ToString()].ToString().Length > 0))
                {
                    dr["FieldTextLinkA" + iVisibleField.ToString()] =
                        "<a target=\"_blank\" href=\"" + HttpUtility.HtmlAttributeEncode(dr["FieldData" + iVisibleField.ToString()].ToString()) + "\">";
                    dr["FieldTextLinkB" + iVisibleField.ToString()] = "</a>";
                }

                iVisibleField += 1;
            }
        }

        // Finishes the last row. With three shown fields A, B, C: A fills slot 1 and B slot 2,
        // then C finds the counter at 3, so row one is added and C starts row two in slot 1,
        // leaving the counter at 2. The else branch then hides the empty second slot's label and
        // adds that row. With four fields the counter ends at 3 and the row is added as is; with
        // no shown fields the table has no rows.
        if (iVisibleField > 2)
        {
            dt.Rows.Add(dr);
        }
        else if (iVisibleField > 1)
        {
            dr["FieldInputType" + iVisibleField.ToString()] = "hidden";
            dr["FieldLabelStyle" + iVisibleField.ToString()] = "display:none";
            dt.Rows.Add(dr);
        }

        dr = null;

        return dt;
    }

    /// <summary>
    /// Builds the rows for the attribute repeater: one attribute per row, using only the "...1"
    /// columns, in the order GetAttributeFields returns them. The HTML id uses the "da_" prefix and
    /// the attribute name, which is also the label, and the size is fixed at 255. Unlike the
    /// standard table, every attribute is included.
    /// </summary>
    private DataTable CreateAttributeTable(DistributorFieldValueSet productInfo)
    {
        string HtmlIdPrefix = "da_";
        DataTable dt = new DataTable();
        DataRow dr;

        List<DistributorFieldValue> fields = productInfo.GetAttributeFields();

        // Add the fields
        dt.Columns.Add("FieldID1");
        dt.Columns.Add("FieldDisplay1");
        dt.Columns.Add("FieldSize1");
        dt.Columns.Add("FieldInputType1");
        dt.Columns.Add("FieldLabelStyle1");
        dt.Columns.Add("FieldTextLinkA1");
        dt.Columns.Add("FieldData1");
        dt.Columns.Add("FieldTextLinkB1");

        int iVisibleField = 1;
        dr = dt.NewRow();
        for (int i = 0; i < fields.Count; i++)
        {
            // Reached on every iteration after the first, so each previous row is added before a
            // new one starts, and the last row is added after the loop. An empty attribute list
            // gives an empty table.
            if (iVisibleField > 1)
            {
                dt.Rows.Add(dr);
                dr = dt.NewRow();
                iVisibleField = 1;
            }

            dr["FieldID" + iVisibleField.ToString()] =
                ConvertFieldIdToHtmlId(fields[i].Name, HtmlIdPrefix);
            dr["FieldDisplay" + iVisibleField.ToString()] = fields[i].Name;
            dr["FieldSize" + iVisibleField.ToString()] = 255;
            dr["FieldInputType" + iVisibleField.ToString()] = "hidden";
            dr["FieldLabelStyle" + iVisibleField.ToString()] = "";
            dr["FieldData" + iVisibleField.ToString()] = fields[i].Value.ToString();

            iVisibleField += 1;
        }

        if (iVisibleField > 1)
        {
            dt.Rows.Add(dr);
        }

        dr = null;

        return dt;
    }

    protected void search_btn_Click(object sender, EventArgs e)
    {
        this.Page.Validate();

        // Only with a distributor checked does this start a new search from the first page and
        // switch to the results tab with the detail hidden.
        if (distributorCheckBoxList.SelectedIndex >= 0)
        {
            SearchIndex = 0;
            SearchDistributors(SearchIndex);

            search_results_tab.Attributes.Remove("class");
            search_results_tab.Attributes.Add("class", "tab current");
            dgResults.Visible = true;
            results_navigation.Visible = true;
            search_results.Visible = true;

            search_detail_tab.Attributes.Remove("class");
            search_detail_tab.Attributes.Add("class", "tab disabled");
            SearchDetailStyle = "Display: none;";
            search_detail_tab_btn.Enabled = false;
            image.Visible = false;
        }
    }

    /// <summary>
    /// The paging handlers move SearchIndex, whose setter keeps the previous button's state, and
    /// search again at that page.
    /// </summary>
    protected void previous_results_btn_Click(object sender, EventArgs e)
    {
        SearchIndex -= 1;
        SearchDistributors(SearchIndex);
    }

    protected void next_results_btn_Click(object sender, EventArgs e)
    {
        SearchIndex += 1;
        SearchDistributors(SearchIndex);
    }

    /// <summary>
    /// The link's CommandArgument is the zero-based page number written by SetupResultsNavigation.
    /// </summary>
    protected void SearchIndexClick(object sender, EventArgs e)
    {
        SearchIndex = int.Parse(((LinkButton)sender).CommandArgument);
        SearchDistributors(SearchIndex);
    }

    /// <summary>
    /// Runs the current search against every selected, enabled distributor, merges their result
    /// tables into one, sorts it by SortOrder and binds it to the grid, then updates the paging
    /// controls. searchIndex is a zero-based page number. Paging by offset applies only when a
    /// single distributor is selected; with several, each engine is asked for rows from 0 up to
    /// DEFAULT_MAXIMUM_RESULTS and no page links are drawn.
    /// </summary>
    protected void SearchDistributors(int searchIndex)
    {
        bool hasErrors = false;
        // True for keyword searches and set false for part-number searches; it is passed on as the
        // keyword flag of SetupResultsNavigation.
        bool moreComing = true;
        string sortExpression = "";
        int resultsReturned = 0;
        int totalMatches = 0;
        int startIndex = 0;
        int maxResults = DEFAULT_MAXIMUM_RESULTS;
        RoHSType rohsType = RoHSType.None;
        
        DataTable dt = new DataTable();
        search_error.Text = "";

        List<IDistributorSearch> searchEngines = new List<IDistributorSearch>();
        searchEngines = GetSelectedDistributors();

        if (searchEngines.Count > 0)
        {
            foreach (IDistributorSearch engine in searchEngines)
            {
                // On the first page the page size is reset to the engine's configured maximum, so
                // a new search does not reuse the size from an earlier one.
                if (searchIndex <= 0)
                    MaximumResults = engine.Configuration.MaxResults;

                // For a single distributor, the offset is page times page size; for example, page
                // 2 with a size of 25 asks for at most 25 rows starting at 50. With several
                // distributors these stay at 0 and 25.
                if (searchEngines.Count == 1)
                {
                    startIndex = searchIndex * MaximumResults;
                    maxResults = MaximumResults;
                }

                try
                {
                    if (serach_type_ddl.SelectedValue.Equals("Keyword", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // A RoHS type other than none is chosen only for the one named
                        // distributor, when RoHS is ticked and its radio list is shown.
                        if (engine.Configuration.Name == "Arrow" && rohs_cb.Checked && arrowRoHSButtons.Visible == true)
                        {
                            // Unrecognised radio texts fall back to the generic RoHS type.
                            switch (arrowRoHSButtons.SelectedItem.Text)
                            {
                                case "eurohos":
                                    rohsType = RoHSType.EU_RoHS;
                                    break;
                                case "chinarohs":
                                    rohsType = RoHSType.CH_RoHS;
                                    break;
                                default:
                                    rohsType = RoHSType.GenericRoHS;
                                    break;
                            }
                        }

                        // Each filter is passed as true only when the engine supports it and its
                        // checkbox is ticked. totalMatches and resultsReturned are overwritten per
                        // engine, so after the loop they describe the last engine searched.
                        DataTable newDT = engine.KeywordSearch(search_tb.Text, startIndex, maxResults, 
                            engine.SupportsInStock && instock_cb.Checked, 
                            engine.SupportsRoHSCompliant && rohs_cb.Checked,
                            rohsType,
                            engine.SupportsLeadFree && leadfree_cb.Checked,
                            out totalMatches, out resultsReturned);
                        // Merging with MissingSchemaAction.Add unions the columns, so engines
                        // returning different columns still fit in one table, with null cells
                        // where a row's engine lacked a column.
                        dt.Merge(newDT, true, MissingSchemaAction.Add);
                    }
                    else
                    {
                        moreComing = false;
                        // Part-number searches take no paging or filter arguments.
                        DataTable newDT = engine.ManufacturerPartNumberSearch(search_tb.Text, out totalMatches, out resultsReturned);
                        dt.Merge(newDT, true, MissingSchemaAction.Add);
                    }
                }
                catch (Exception ex)
                {
                    // A failing engine does not stop the others: its message is appended to the
                    // error label and the full exception chain is logged.
                    search_error.Text += ex.Message;
                    hasErrors = true;

                    string msg = "";
                    Exception currentEx = ex;
                    while (currentEx != null)
                    {
                        msg += Environment.NewLine + " -- Exception --> " + Environment.NewLine + currentEx.ToString() + Environment.NewLine + Environment.NewLine;
                        msg += " -- message --> " + Environment.NewLine + currentEx.Message + Environment.NewLine + Environment.NewLine;
                        msg += " -- stack --> " + Environment.NewLine + currentEx.StackTrace;
                        currentEx = currentEx.InnerException;
                    }
                    Global.Logger.LogError(msg);
                }
            }

            // With several distributors there is no single total to page through, so navigation is
            // given no engine.
            if (searchEngines.Count > 1)
            {
                SetupResultsNavigation(null, moreComing, 0, 0, 0);
            }
            else
            {
                // On the first page the page size becomes what the engine actually returned, so
                // later offsets line up with its real page length. For example, a configured 50
                // with 40 returned gives a page size of 40, and page 1 then starts at row 40.
                if (searchIndex <= 0)
                    MaximumResults = resultsReturned;

                SetupResultsNavigation(searchEngines[0], moreComing, searchIndex, resultsReturned, totalMatches);
            }
        }
        
        // The grid is rebound only when no engine failed.
        if (!hasErrors)
        {
            // Joins the sort clauses with ", ", giving for example "[PriceValue] ASC,
            // [Manufacturer PN] ASC" for the default order.
            foreach (string expression in SortOrder)
            {
                if (sortExpression != "")
                {
                    sortExpression += ", ";
                }
                sortExpression += expression;
            }

            dt.DefaultView.Sort = sortExpression;
            dgResults.DataSource = dt;
            dgResults.DataBind();
        }
    }

    /// <summary>
    /// Data-binding helper that reads a column of the current item as a string; o must be a
    /// DataRowView.
    /// </summary>
    protected string GetDataColumn(object o, string columnName) 
	{
        return ((DataRowView)o).Row[columnName].ToString();
    }

    /// <summary>
    /// Inserts spaces into long unbroken runs so that no run of non-space characters exceeds 60.
    /// Input is trimmed first, and strings of 60 characters or fewer come back trimmed but
    /// otherwise unchanged.
    /// </summary>
    public static string WrapLines(string inputStr)
    {
        int maxLineLength = 60;  // Maximum line length
        string dat = inputStr.Trim() ; // String to be displayed
        int wordlen = 0 ; // Actual line length
        if (dat.Length > maxLineLength)
        {
            for (int i=0;i<dat.Length;i++)
            {
                // wordlen counts the characters since the last space.
                if (dat.Substring(i, 1).Equals(" "))
                    wordlen = 0;    // Breaks line at space -> start new line
                else
                    wordlen++;
                // When a run reaches 61 characters, a space is inserted 5 characters back and the
                // index is moved so counting restarts just after it. For example, a 70-character
                // string with no spaces hits 61 at index 60, gets a space at 55, and ends as 55
                // characters, a space, then the remaining 15.
                if (wordlen > maxLineLength)
                {
                    wordlen = 0;
                    dat = dat.Insert(i - 5, " ");
                    i = i - 4; 
                
                }
            }
        }
        return dat;
    }

    /// <summary>
    /// Turns a field id into an HTML id: the prefix plus the id with each space replaced by an
    /// underscore.
    /// </summary>
    protected String ConvertFieldIdToHtmlId(String strFieldId, String strIdPrefix)
    {
        return strIdPrefix + strFieldId.Replace(" ", "_");
    }

    /// <summary>
    /// Shows the detail tab again; the image box reappears only if ItemClick set a product image
    /// URL earlier.
    /// </summary>
    protected void search_detail_tab_btn_Click(object sender, EventArgs e)
    {
        search_results_tab.Attributes.Remove("class");
        search_detail_tab.Attributes.Remove("class");
        search_detail_tab.Attributes.Add("class", "current last");
        dgResults.Visible = false;
        results_navigation.Visible = false;
        SearchDetailStyle = "";

        if (productImage.ImageUrl.Equals(""))
        {
            image.Visible = false;
        }
        else
        {
            image.Visible = true;
        }
 
    }

    /// <summary>
    /// Returns to the results tab; the detail tab stays enabled so the user can switch back.
    /// </summary>
    protected void search_results_tab_btn_Click(object sender, EventArgs e)
    {
        search_results_tab.Attributes.Remove("class");
        search_results_tab.Attributes.Add("class", "tab current");
        search_detail_tab.Attributes.Remove("class");
        search_detail_tab.Attributes.Add("class", "tab");
        dgResults.Visible = true;
        results_navigation.Visible = true;

        SearchDetailStyle = "Display: none;";
        image.Visible = false;
 
    }

    /// <summary>
    /// Writes the stored product's manufacturer data into the manufacturer table and links that
    /// manufacturer part to component part pn. It needs the manufacturer table in use, manufacturer
    /// mappings in the engine's configuration, and mappings for both the manufacturer name and part
    /// number fields; otherwise it does nothing. In every call on this page
    /// overwriteDistributorData is true, so overwriteCommonMfrData decides whether common fields
    /// are written as well.
    /// </summary>
    protected void AddManufacturerPart(string pn, bool overwriteDistributorData, bool overwriteCommonMfrData)
    {
        IDistributorConfiguration config = searchEngine.Configuration;

        Dictionary<string, string> manuKeyMapping = new Dictionary<string, string>();

        DistributorFieldValueSet ptValue = this.Product;
        if (Global.Configuration.ManufacturerTable.UsesTable && config.ManufacturerPartMappings != null &&
            config.ManufacturerPartMappings.Count > 0)
        {
            manuKeyMapping = GetManufacturerKeyMapping();

            // Name and part number identify the manufacturer row; each is read from the first
            // distributor field mapped to that key.
            if (manuKeyMapping.ContainsKey(Global.Configuration.ManufacturerNameField) &&
                manuKeyMapping.ContainsKey(Global.Configuration.ManufacturerPartNumberField))
            {
                String strMfrName = searchEngine.ResultsHelper.GetProductAttributeValue(
                    manuKeyMapping[Global.Configuration.ManufacturerNameField], ptValue).Value.ToString();
                String strMfrPartNumber = searchEngine.ResultsHelper.GetProductAttributeValue(
                    manuKeyMapping[Global.Configuration.ManufacturerPartNumberField], ptValue).Value.ToString();
                List<string> columns = new List<string>();
                List<object> values = new List<object>();

                foreach (ManufacturerFieldMapping mapping in config.ManufacturerPartMappings)
                {
                    // A mapping is written when both flags are set, or when distributor data may
                    // be overwritten and the mapping is a sync or distributor part number mapping.
                    // With only the first flag set, common fields are left out.
                    if ((overwriteDistributorData && overwriteCommonMfrData) ||
                        (overwriteDistributorData && (mapping.Sync || mapping.DistributorPartNumberMapping)))
                    {
                        foreach (DataField mfrField in Global.Configuration.ManufacturerTable.Fields)
                        {
                            // Only mappings whose target column exists in the manufacturer table,
                            // compared case-insensitively, contribute a column, and at most one
                            // per mapping because of the break below.
                            if (mapping.CISField.Equals(mfrField.id, StringComparison.CurrentCultureIgnoreCase))
                            {
                                object value = DBNull.Value;

                                columns.Add(mfrField.id);
                                // Uses the first distributor field with a non-DBNull value; if all
                                // are DBNull, the column is written as DBNull. Columns and values
                                // are added in step so their indexes match.
                                foreach (string distField in mapping.DistributorField)
                                {
                                    value = searchEngine.ResultsHelper.GetProductAttributeValue(distField, ptValue).Value;
                                    if (!value.Equals(DBNull.Value)) break;
                                }
                                values.Add(value);
                                break;
                            }
                        }
                    }
                }

                // add an update time to the manufacturer table
                if ((config.UpdateTimeField != null) && (config.UpdateTimeField.Trim() != "") &&
                    Global.Configuration.ManufacturerTable.Fields.HasFieldWithID(config.UpdateTimeField))
                {
                    // The update-time column is added only when configured and present in the
                    // manufacturer table, and is stamped with the server's local time.
                    columns.Add(config.UpdateTimeField);
                    values.Add(DateTime.Now);
                }

                //check if it exists and update if it does..
                bool mExists = Global.dbAdapter.DoesManufactuerPartExist(strMfrName, strMfrPartNumber);
                // Existing rows are updated with just the collected columns; new rows are created
                // from the same lists.
                if (mExists)
                    Global.dbAdapter.UpdateManufacturerPart(strMfrName, strMfrPartNumber, columns, values);
                else
                    Global.dbAdapter.CreateManufacturerPart(columns, values);               
                 
                // Linking comes after the manufacturer row has been updated or created.
                Global.dbAdapter.AddManufacturerPartToComponentPart(pn, strMfrName, strMfrPartNumber, null, null);

                // InsertEmail is only constructed when the site preferences have email enabled.
                SitePreferences prefs = new SitePreferences();
                if (prefs.EmailEnabled)
                    new InsertEmail(User.Identity.Name, "ManuAdd", pn, strMfrName, strMfrPartNumber);
            }
        }
    }

    /// <summary>
    /// Returns true when the manufacturer row for mfr/mfrPN exists and at least one column targeted
    /// by a sync or distributor part number mapping holds a non-empty value. Columns missing from
    /// the row are skipped, and no row gives false.
    /// </summary>
    protected bool DistributorFieldsFilledIn(string mfr, string mfrPN)
    {
        bool hasFields = false;

        DataTable dt = Global.dbAdapter.GetManufacturerPart(mfr, mfrPN);
        if (dt.Rows.Count > 0)
        {
            foreach (ManufacturerFieldMapping mapping in searchEngine.Configuration.ManufacturerPartMappings)
            {
                if (mapping.Sync || mapping.DistributorPartNumberMapping)
                {
                    if (dt.Columns.Contains(mapping.CISField) &&
                        !string.IsNullOrEmpty(dt.Rows[0][mapping.CISField].ToString()))
                    {
                        hasFields = true;
                        break;
                    }
                }
            }
        }
        return hasFields;
    }

    /// <summary>
    /// Lists the manufacturer-table fields that sync or distributor part number mappings write to,
    /// skipping mappings whose target is not a manufacturer-table field. addButton_Click uses it to
    /// name these fields in the overwrite dialog.
    /// </summary>
    protected List<DataField> GetDistributorMfrFields()
    {
        List<DataField> distFields = new List<DataField>();
        foreach (ManufacturerFieldMapping mapping in searchEngine.Configuration.ManufacturerPartMappings)
        {
            if (mapping.Sync || mapping.DistributorPartNumberMapping)
            {
                DataField curField = Global.Configuration.ManufacturerTable.Fields.GetDataFieldByID(mapping.CISField);
                if (curField != null)
                {
                    distFields.Add(curField);
                }
            }
        }

        return distFields;
    }

    /// <summary>
    /// Counterpart of DistributorFieldsFilledIn for the remaining mappings, those that are neither
    /// sync nor distributor part number mappings.
    /// </summary>
    protected bool CommonMfrFieldsFilledIn(string mfr, string mfrPN)
    {
        bool hasFields = false;

        DataTable dt = Global.dbAdapter.GetManufacturerPart(mfr, mfrPN);
        if (dt.Rows.Count > 0)
        {
            foreach (ManufacturerFieldMapping mapping in searchEngine.Configuration.ManufacturerPartMappings)
            {
                if (!mapping.Sync && !mapping.DistributorPartNumberMapping)
                {
                    if (dt.Columns.Contains(mapping.CISField) && 
                        !string.IsNullOrEmpty(dt.Rows[0][mapping.CISField].ToString()))
                    {
                        hasFields = true;
                        break;
                    }
                }
            }
        }
        return hasFields;
    }

    /// <summary>
    /// Lists the fields of the common mappings, leaving out the manufacturer name and part number
    /// fields, which form the row's key.
    /// </summary>
    protected List<DataField> GetCommonMfrFields()
    {
        List<DataField> commonFields = new List<DataField>();
        foreach (ManufacturerFieldMapping mapping in searchEngine.Configuration.ManufacturerPartMappings)
        {
            if (!mapping.Sync && !mapping.DistributorPartNumberMapping && 
                !mapping.CISField.Equals(Global.Configuration.ManufacturerNameField, StringComparison.CurrentCultureIgnoreCase) && 
                !mapping.CISField.Equals(Global.Configuration.ManufacturerPartNumberField, StringComparison.CurrentCultureIgnoreCase))
            {
                DataField curField = Global.Configuration.ManufacturerTable.Fields.GetDataFieldByID(mapping.CISField);
                if (curField != null)
                {
                    commonFields.Add(curField);
                }
            }
        }

        return commonFields;
    }

    /// <summary>
    /// Creates a temporary component part in the selected table from the stored product, adds its
    /// manufacturer data and redirects to that part's page. Nothing happens when no table is
    /// selected or the selected id is not a configured component table. The flags are passed on
    /// unchanged to AddManufacturerPart.
    /// </summary>
    protected void CreateTMPPart(bool overwriteDistributorData, bool overwriteCommonMfrData)
    {
        Dictionary<string, string> manuKeyMapping = new Dictionary<string, string>();

        //the part number is what the original PN should be
        String newPartNumber;
        //We are going to use the column names of all our matches..
        string strComponentTable = TempTable.SelectedValue;

        // An empty value means the blank first item of TempTable is selected.
        if (!strComponentTable.Equals(""))
        {
            DistributorFieldValueSet ptValue = this.Product;

            // Get the values
            IDistributorConfiguration config = searchEngine.Configuration;
            // Mappings from distributor fields to this table's columns.
            List<FieldMapping> mappings = config.FindFieldMappingsForTable(strComponentTable);

            int foundTable = -1;
            for (int i = 0; i < Global.Configuration.ComponentTables.Count; i++)
            {
                if (Global.Configuration.ComponentTables[i].id.Equals(strComponentTable))
                {
                    foundTable = i;
                    break;
                }
            }

            if (foundTable != -1)
            {
                ComponentTable ct = Global.Configuration.ComponentTables[foundTable];

                //Add the temp part number..
                newPartNumber = Global.dbAdapter.GetNewTemporaryPartNumber();
                Global.dbAdapter.CreateTemporaryPart(newPartNumber);
                List<string> columns = new List<string>();
                List<object> values = new List<object>();

                // The part number column always comes first in the column and value lists, which
                // stay index-aligned.
                columns.Add(Global.Configuration.ComponentPartNumberField);
                values.Add(newPartNumber);

                // For each table field, the first mapping whose target matches it
                // case-insensitively supplies the value; fields with no mapping are not written.
                foreach (DataField field in ct.fields)
                {
                    foreach (FieldMapping mapping in mappings)
                    {
                        if (mapping.CISField.Equals(field.id, StringComparison.CurrentCultureIgnoreCase))
                        {
                            columns.Add(field.id);
                            object valueRetrieved = DBNull.Value;
                            foreach (string distField in mapping.DistributorField)
                            {
                                DistributorFieldValue value = searchEngine.ResultsHelper.GetProductAttributeValue(distField, ptValue);

                                // Image-type values are skipped. The first non-image distributor
                                // field is used even if its value is DBNull, and DBNull remains
                                // when all are images.
                                if (value.Type != DistributorFieldType.Image)
                                {
                                    valueRetrieved = value.Value;
                                    // Strings longer than the column are cut to its size; for
                                    // example, size 10 turns "ABCDEFGHIJKL" into "ABCDEFGHIJ".
                                    if ((valueRetrieved is string) &&
                                        (((string)valueRetrieved).Length > int.Parse(field.size.ToString())))
                                    {
                                        valueRetrieved = ((string)valueRetrieved).Substring(0, int.Parse(field.size.ToString()));
                                    }
                                    break;
                                }
                            }
                            values.Add(valueRetrieved);
                            break;
                        }
                    }
                }

                // add a symbol if possible
                if (config.SchematicSymbolField != null && config.SchematicSymbolField != "" &&
                    !columns.Contains(config.SchematicSymbolField) &&
                    ct.fields.HasFieldWithID(config.SchematicSymbolField))
                {
                    // The symbol comes from the dropdown when the current-symbol option is
                    // checked, otherwise from the free text box. It is skipped when a mapping
                    // already supplied that column or the table lacks it.
                    columns.Add(config.SchematicSymbolField);
                    if (currentSymbol.Checked)
                    {
                        values.Add(tempSymbol_ddl.SelectedItem.Value);
                    }
                    else
                    {
                        values.Add(tempSymbol_tb.Text);
                    }
                }

                // add a footprint if possible
                if (config.FootprintField != null && config.FootprintField != "" &&
                    !columns.Contains(config.FootprintField) &&
                    ct.fields.HasFieldWithID(config.FootprintField))
                {
                    // The footprint follows the same choice between dropdown and text box.
                    columns.Add(config.FootprintField);
                    if (currentFootprint.Checked)
                    {
                        values.Add(tempFootprint_ddl.SelectedItem.Value);
                    }
                    else
                    {
                        values.Add(tempFootprint_tb.Text);
                    }
                }

                // add an update time if possible
                if ((config.UpdateTimeField != null) && (config.UpdateTimeField.Trim() != "") &&
                    ct.fields.HasFieldWithID(config.UpdateTimeField))
                {
                    // Stamped with the server's local time when the table has the configured
                    // update-time field.
                    columns.Add(config.UpdateTimeField);
                    values.Add(DateTime.Now);
                }

                // The component row must exist before AddManufacturerPart links the manufacturer
                // part to it.
                Global.dbAdapter.CreateComponentPart(ct.id, columns, values);


                //add the manufacturer data
                AddManufacturerPart(newPartNumber, overwriteDistributorData, overwriteCommonMfrData);

                // Ending the response stops any further processing of this request.
                Response.Redirect("ComponentInfo.aspx?table=" + HttpUtility.UrlEncode(strComponentTable) +
                    "&originalpartnumber=" + HttpUtility.UrlEncode(newPartNumber) + "&tmppartcreated=true", true);
            }
        }
    }

    /// <summary>
    /// Finds the distributor fields mapped to the manufacturer name and part number fields, keyed
    /// by those field names, using only the first distributor field of each mapping. The result may
    /// lack either key, which callers check. The loop stops once both are found; a second mapping
    /// for a key already added makes Dictionary.Add throw.
    /// </summary>
    protected Dictionary<string, string> GetManufacturerKeyMapping()
    {
        bool foundMfr = false;
        bool foundMfrPN = false;
        Dictionary<string, string> results = new Dictionary<string, string>();

        IDistributorConfiguration config = searchEngine.Configuration;
        foreach (FieldMapping mapping in config.ManufacturerPartMappings)
        {
            if (mapping.CISField.Equals(Global.Configuration.ManufacturerNameField, StringComparison.CurrentCultureIgnoreCase))
            {
                results.Add(Global.Configuration.ManufacturerNameField, mapping.DistributorField[0]);
                foundMfr = true;
            }
            else if (mapping.CISField.Equals(Global.Configuration.ManufacturerPartNumberField, StringComparison.CurrentCultureIgnoreCase))
            {
                results.Add(Global.Configuration.ManufacturerPartNumberField, mapping.DistributorField[0]);
                foundMfrPN = true;
            }
            if (foundMfr && foundMfrPN) break;
        }

        return results;
    }

    /// <summary>
    /// Handles the add button for the opened product. Without manufacturer mappings, only the
    /// create action does anything. With them, if the manufacturer part already exists in the
    /// database, a dialog asks which data to overwrite and ContinueAdd finishes; otherwise the part
    /// is created or linked straight away with both flags set.
    /// </summary>
    protected void addButton_Click(object sender, EventArgs e)
    {
        // Overwritten with -1 below, and stays -1 unless the selected table id is found.
        int foundTable = 0;
        Dictionary<string, string> manuKeyMapping = new Dictionary<string, string>();

        string strComponentTable = TempTable.SelectedValue;
        string strComponentPartNumber;
        foundTable = -1;

        if (!strComponentTable.Equals(""))
        {
            // The product comes from view state, and the engine was rebuilt in Page_Load from the
            // stored distributor name.
            DistributorFieldValueSet ptValue = this.Product;
            IDistributorConfiguration config = searchEngine.Configuration;
            List<FieldMapping> mappings = config.FindFieldMappingsForTable(strComponentTable);
            for (int i = 0; i < Global.Configuration.ComponentTables.Count; i++)
            {
                if (Global.Configuration.ComponentTables[i].id.Equals(strComponentTable))
                {
                    foundTable = i;
                    break;
                }
            }

            if (foundTable != -1)
            {
                ComponentTable ct = Global.Configuration.ComponentTables[foundTable];

                // Find out if manufacturer stuff is set up
                if ((config.ManufacturerPartMappings == null) ||
                    (config.ManufacturerPartMappings.Count <= 0))
                {
                    // Other actions are ignored when no manufacturer mappings exist.
                    if (addActionDropDownList.SelectedItem.Value == "Create TMP Part")
                        CreateTMPPart(true, true);
                }
                else
                {

                    manuKeyMapping = GetManufacturerKeyMapping();

                    // Both key fields must be mapped; otherwise nothing happens.
                    if (manuKeyMapping.ContainsKey(Global.Configuration.ManufacturerNameField) &&
                        manuKeyMapping.ContainsKey(Global.Configuration.ManufacturerPartNumberField))
                    {

                        string strMfrName = searchEngine.ResultsHelper.GetProductAttributeValue(
                            manuKeyMapping[Global.Configuration.ManufacturerNameField], ptValue).Value.ToString();
                        string strMfrPartNumber = searchEngine.ResultsHelper.GetProductAttributeValue(
                            manuKeyMapping[Global.Configuration.ManufacturerPartNumberField], ptValue).Value.ToString();

                        // check if the mfr/mfr pn combination exists
                        bool hasDistData = Global.dbAdapter.DoesManufactuerPartExist(strMfrName, strMfrPartNumber);

                        // fill in the distributor data
                        if (hasDistData)
                        {
                            // Builds comma-separated field names for the dialog, for example
                            // "Price, Stock".
                            string text = "";
                            foreach (DataField df in GetDistributorMfrFields())
                            {
                                if (text != "")
                                {
                                    text += ", ";
                                }
                                text += df.name;
                            }
                            distributorDataPlaceHolder.Controls.Clear();
                            distributorDataPlaceHolder.Controls.Add(new LiteralControl(text));

                            // fill in common data
                            foreach (DataField df in GetCommonMfrFields())
                            {
                                if (text != "")
                                {
                                    text += ", ";
                                }
                                text += df.name;
                            }
                            commonDataPlaceHolder.Controls.Clear();
                            commonDataPlaceHolder.Controls.Add(new LiteralControl(text));

                            // Enter in the dialog triggers cancel; CancelAdd and Page_Load restore
                            // the search button.
                            Form.DefaultButton = cancel_btn.UniqueID;
                            ModalPopupExtender1.Show();
                        }
                        else
                        {
                            // if no data, then just add
                            if (addActionDropDownList.SelectedItem.Value == "Create TMP Part")
                                CreateTMPPart(true, true);
                            else if (addActionDropDownList.SelectedItem.Value == "Add to Existing Part")
                            {
                                // The chosen existing part is used only if it still exists in the
                                // database.
                                strComponentPartNumber = pnDropDownList.SelectedItem.Value;
                                if (Global.dbAdapter.DoesComponentPartExist(strComponentPartNumber))
                                {
                                    AddManufacturerPart(strComponentPartNumber, true, true);
                                    Response.Redirect("ComponentInfo.aspx?table=" + HttpUtility.UrlEncode(strComponentTable) +
                                        "&originalpartnumber=" + HttpUtility.UrlEncode(strComponentPartNumber), true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    protected void CancelAdd(object sender, EventArgs e)
    {
        // Canceling the dialog only resets the default button.
        Form.DefaultButton = search_btn.UniqueID;
    }

    /// <summary>
    /// Finishes an add after the overwrite dialog. Distributor fields are always overwritten;
    /// common fields are overwritten only if the common-data option is checked.
    /// </summary>
    protected void ContinueAdd(object sender, EventArgs e)
    {
        bool overwriteCommon = commonDataRadioButton.Checked;

        if (addActionDropDownList.SelectedItem.Value == "Create TMP Part")
            CreateTMPPart(true, overwriteCommon);
        else if (addActionDropDownList.SelectedItem.Value == "Add to Existing Part")
        {
            string strComponentPartNumber = pnDropDownList.SelectedItem.Value;
            if (Global.dbAdapter.DoesComponentPartExist(strComponentPartNumber))
            {
                AddManufacturerPart(strComponentPartNumber, true, overwriteCommon);

                Response.Redirect("ComponentInfo.aspx?table=" + HttpUtility.UrlEncode(TempTable.SelectedValue) +
                    "&originalpartnumber=" + HttpUtility.UrlEncode(strComponentPartNumber), true);
            }
        }

    }

    /// <summary>
    /// Updates the add form when a table is chosen. The create action shows symbol and footprint
    /// choices, and the add-to-existing action shows the table's existing part numbers. A blank
    /// choice hides the symbol, footprint and action rows and disables the symbol text validator.
    /// </summary>
    protected void TempTable_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        string cat = TempTable.SelectedItem.Value;

        if (cat != null && cat.Trim() != "")
        {
            // The action row appears only when the product string equals the literal tested here.
            if (CIPProperties.Product == "CIP-E")
                actionRow.Visible = true;

            if (addActionDropDownList.SelectedItem.Value == "Create TMP Part")
            {
                ShowSymbolFootprint(cat);
                pnRow.Visible = false;
            }
            else
            {
                symbolRow.Visible = false;
                footprintRow.Visible = false;
                ShowExistingPNs(cat);
                pnRow.Visible = true;
            }
        }
        else
        {
            symbolRow.Visible = false;
            footprintRow.Visible = false;
            tempSymbolTbRequiredFieldValidator.Enabled = false;
            actionRow.Visible = false;
        }

    }

    /// <summary>
    /// Same switch as the table handler, but without checking for a blank table.
    /// </summary>
    protected void addActionDropDownList_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        string cat = TempTable.SelectedItem.Value;

        if (addActionDropDownList.SelectedItem.Value == "Create TMP Part")
        {
            ShowSymbolFootprint(cat);
            pnRow.Visible = false;
        }
        else
        {
            symbolRow.Visible = false;
            footprintRow.Visible = false;
            ShowExistingPNs(cat);
            pnRow.Visible = true;
        }
    }

    /// <summary>
    /// Binds the table's part numbers and preselects the first when any exist.
    /// </summary>
    protected void ShowExistingPNs(string table)
    {
        List<string> pns = Global.dbAdapter.GetComponentPartNumbersForCategory(table);
        pnDropDownList.DataSource = pns;
        pnDropDownList.DataBind();
        if (pns.Count >= 1)
            pnDropDownList.SelectedIndex = 0;
    }

    /// <summary>
    /// Fills the symbol and footprint dropdowns with distinct values already used in table, using
    /// the engine of the opened product. Each row is hidden when its field is not configured.
    /// </summary>
    protected void ShowSymbolFootprint(string table)
    {
        IDistributorConfiguration config = searchEngine.Configuration;

        DataTable dt;

        // tempSymbol
        if (config.SchematicSymbolField != null && config.SchematicSymbolField != "")
        {
            dt = Global.dbAdapter.SelectUniqueSymbolsFromTable(
                table, config.SchematicSymbolField, config.DefaultSchematicSymbol);

            // With no values, the configured default becomes the only row, written to column 0.
            if (dt.Rows.Count <= 0)
            {
                DataRow newRow = dt.NewRow();
                newRow[0] = config.DefaultSchematicSymbol;
                dt.Rows.Add(newRow);
            }

            // Item values come from the column named after the configured field.
            tempSymbol_ddl.DataValueField = config.SchematicSymbolField;
            tempSymbol_ddl.DataSource = dt;
            tempSymbol_ddl.DataBind();

            // Preselects the default. If it is not in the list, IndexOf returns -1, which clears
            // the selection.
            tempSymbol_ddl.SelectedIndex = tempSymbol_ddl.Items.IndexOf(
                tempSymbol_ddl.Items.FindByValue(config.DefaultSchematicSymbol));

            symbolRow.Visible = true;
            symbolFieldName.Text = "Map " + config.SchematicSymbolField;
            // The text box cannot take more characters than the field holds.
            tempSymbol_tb.MaxLength = config.SchematicSymbolFieldSize;
        }
        else
        {
            symbolRow.Visible = false;
            // A hidden symbol row must not block submission, so its required validator is
            // disabled.
            tempSymbolTbRequiredFieldValidator.Enabled = false;
        }


        // tempfootprint
        if (config.FootprintField != null && config.FootprintField != "")
        {
            dt = Global.dbAdapter.SelectUniqueFootprintsFromTable(
                table, config.FootprintField, config.DefaultFootprint);

            if (dt.Rows.Count <= 0)
            {
                DataRow newRow = dt.NewRow();
                newRow[0] = config.DefaultFootprint;
                dt.Rows.Add(newRow);
            }

            tempFootprint_ddl.DataValueField = config.FootprintField;
            tempFootprint_ddl.DataSource = dt;
            tempFootprint_ddl.DataBind();

            tempFootprint_ddl.SelectedIndex = tempFootprint_ddl.Items.IndexOf(
                tempFootprint_ddl.Items.FindByValue(config.DefaultFootprint));

            footprintRow.Visible = true;
            footprintFieldName.Text = "Map " + config.FootprintField;
            tempFootprint_tb.MaxLength = config.FootprintFieldSize;
        }
        else
        {
            footprintRow.Visible = false;
        }
    }

    /// <summary>
    /// Shows a logo image for each selected, enabled distributor, replacing whatever the panel
    /// held; the image path is the images folder plus the configured file name.
    /// </summary>
    protected void ShowLogo()
    {
        List<IDistributorSearch> searchEngines = GetSelectedDistributors();
        panDistributor.Controls.Clear();
        
        foreach (IDistributorSearch engine in searchEngines)
        {
            Image img = new Image();
            img.CssClass = "dist-logo";
            img.ImageUrl = "~/images/" + engine.Configuration.Logo;
            img.AlternateText = engine.Configuration.Name + " Logo";
            panDistributor.Controls.Add(img);
        }
    }

    /// <summary>
    /// Switches between choosing an existing symbol and typing a new one; the required validator
    /// applies only while the text box is in use.
    /// </summary>
    protected void SymbolGroupCheckedChanged(object sender, EventArgs e)
    {
        if (currentSymbol.Checked == true)
        {
            tempSymbol_ddl.Enabled = true;
            tempSymbol_tb.Enabled = false;
            tempSymbolTbRequiredFieldValidator.Enabled = false;
        }
        else
        {
            tempSymbol_ddl.Enabled = false;
            tempSymbol_tb.Enabled = true;
            tempSymbolTbRequiredFieldValidator.Enabled = true;
        }
    }

    /// <summary>
    /// The same switch for the footprint, which has no validator.
    /// </summary>
    protected void FootprintGroupCheckedChanged(object sender, EventArgs e)
    {
        if (currentFootprint.Checked == true)
        {
            tempFootprint_ddl.Enabled = true;
            tempFootprint_tb.Enabled = false;
        }
        else
        {
            tempFootprint_ddl.Enabled = false;
            tempFootprint_tb.Enabled = true;
        }
    }

    /// <summary>
    /// Sets the grid caption, the previous and next buttons and up to 21 numbered page links;
    /// startIndex is the zero-based page, not a row offset. With an engine and the keyword flag,
    /// the caption shows the row range: page 2 with 25 per page, 25 returned and 130 matches gives
    /// "51 - 75 of 130". The next button stays visible because 75 &lt; 130. Without an engine, the
    /// paging controls are hidden.
    /// </summary>
    protected void SetupResultsNavigation(IDistributorSearch searchEngine, bool isKeywordSearch,
        int startIndex, int resultsReturned, int totalMatches)
    {
        // The 21 links in page order; link i shows page startPage + i.
        List<LinkButton> searchIndicies = new List<LinkButton>();
        searchIndicies.Add(searchIndexLinkButton0);
        searchIndicies.Add(searchIndexLinkButton1);
        searchIndicies.Add(searchIndexLinkButton2);
        searchIndicies.Add(searchIndexLinkButton3);
        searchIndicies.Add(searchIndexLinkButton4);
        searchIndicies.Add(searchIndexLinkButton5);
        searchIndicies.Add(searchIndexLinkButton6);
        searchIndicies.Add(searchIndexLinkButton7);
        searchIndicies.Add(searchIndexLinkButton8);
        searchIndicies.Add(searchIndexLinkButton9);
        searchIndicies.Add(searchIndexLinkButton10);
        searchIndicies.Add(searchIndexLinkButton11);
        searchIndicies.Add(searchIndexLinkButton12);
        searchIndicies.Add(searchIndexLinkButton13);
        searchIndicies.Add(searchIndexLinkButton14);
        searchIndicies.Add(searchIndexLinkButton15);
        searchIndicies.Add(searchIndexLinkButton16);
        searchIndicies.Add(searchIndexLinkButton17);
        searchIndicies.Add(searchIndexLinkButton18);
        searchIndicies.Add(searchIndexLinkButton19);
        searchIndicies.Add(searchIndexLinkButton20);

        dgResults.Caption = "";

        if (isKeywordSearch && searchEngine != null)
        {
            dgResults.Caption = String.Format("{0} - {1} of {2}", (startIndex * MaximumResults) + 1, (startIndex * MaximumResults) + resultsReturned, totalMatches);

            if (startIndex > 0)
            {
                previous_results_btn.Visible = true;
            }
            else
            {
                previous_results_btn.Visible = false;
            }

            if ((startIndex * MaximumResults) + resultsReturned < totalMatches)
            {
                next_results_btn.Visible = true;
            }
            else
            {
                next_results_btn.Visible = false;
            }

            // Page links appear only when the page size is known (positive) and more than one page
            // exists.
            if (MaximumResults > 0 && MaximumResults < totalMatches)
            {
                int totalPages = 0;
                int startPage = 0;
                // Pages round up, so 130 matches at 25 per page give 6.
                totalPages = (int)Math.Ceiling((decimal)totalMatches / (decimal)MaximumResults);

                // With more than 21 pages, the window of 21 links moves. Near the end it shows the
                // last 21 pages, and past page 10 it starts 10 pages before the current one. For
                // 40 pages: current 35 gives startPage 19 (links 20 to 40), current 15 gives 5
                // (links 6 to 26), and current 5 gives 0.
                if (totalPages > 21)
                {
                    if (startIndex > (totalPages - 10))
                    {
                        startPage = totalPages - 21;
                    }
                    else if (startIndex > 10)
                    {
                        startPage = startIndex - 10;
                    }
                }

                for (int i = 0; i < searchIndicies.Count; i++)
                {
                    // Links past the last page are hidden; with 6 pages, links 7 to 21 are hidden.
                    if ((startPage + i) >= totalPages)
                    {
                        searchIndicies[i].Visible = false;
                    }
                    else
                    {
                        searchIndicies[i].Text = (startPage + i + 1).ToString();
                        searchIndicies[i].CommandArgument = (startPage + i).ToString();
                        searchIndicies[i].Visible = true;
                        if ((startPage + i) == startIndex)
                        {
                            searchIndicies[i].CssClass = "selectedSearchIndexLink";
                        }
                        else
                        {
                            searchIndicies[i].CssClass = "searchIndexLink";
                        }
                    }
                }
            }
            else
            {
                foreach (LinkButton lb in searchIndicies)
                {
                    lb.Visible = false;
                }
            }
        }
        else 
        {
            if (searchEngine != null)
            {
                // Part-number searches are not paged, so when the engine reports more matches than
                // it returned, the user is asked to narrow the search.
                if (resultsReturned < totalMatches)
                {
                    dgResults.Caption = "More results returned than can be displayed at this time. Please refine your search.";
                }
            }
            else if (isKeywordSearch)
            {
                // Multi-distributor keyword searches show only each engine's first
                // DEFAULT_MAXIMUM_RESULTS rows.
                dgResults.Caption = String.Format("Showing up to {0} results from each distributor.", DEFAULT_MAXIMUM_RESULTS);
            }

            previous_results_btn.Visible = false;
            next_results_btn.Visible = false;

            foreach (LinkButton lb in searchIndicies)
            {
                lb.Visible = false;
            }
        }
        return;
    }

    /// <summary>
    /// SetupSearch may deselect distributors, so the logos Page_Load drew are redrawn after it and
    /// the paging is cleared.
    /// </summary>
    protected void distributorCheckBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetupSearch();
        ShowLogo();
        SetupResultsNavigation(null, false, 0, 0, 0);
    }

    /// <summary>
    /// Creates a new engine for every checked item that is also enabled, in list order; the item's
    /// value is the configuration name.
    /// </summary>
    protected List<IDistributorSearch> GetSelectedDistributors()
    {
        List<IDistributorSearch> engines = new List<IDistributorSearch>();
        foreach (ListItem i in distributorCheckBoxList.Items)
        {
            if (i.Selected && i.Enabled)
            {
                engines.Add(DistributorSearchFactory.CreateDistributorSearch(i.Value));
            }
        }

        return engines;
    }

    /// <summary>
    /// Moves the clicked column to the front of SortOrder and searches again on the current page.
    /// The column is wrapped in brackets with each ']' doubled. Clicking the column that already
    /// leads ascending switches it to descending, and any other click puts the column first
    /// ascending. From the default, a price click gives "[PriceValue] DESC, [Manufacturer PN] ASC",
    /// and a second click restores ascending.
    /// </summary>
    protected void dgResults_SortCommand(object source, DataGridSortCommandEventArgs e)
    {
        string expression = "[" + e.SortExpression.Replace("]", "]]") + "]";
        string direction = "ASC";
        if (SortOrder.Count > 0)
        {
            if (SortOrder.Contains(expression + " ASC"))
            {
                if (SortOrder[0].Equals(expression + " ASC"))
                {
                    direction = "DESC";
                }
                SortOrder.Remove(expression + " ASC");
            }
            else if (SortOrder.Contains(expression + " DESC"))
            {
                SortOrder.Remove(expression + " DESC");
            }
        }
        SortOrder.Insert(0, expression + " " + direction);
        SearchDistributors(SearchIndex);
    }
}
}
