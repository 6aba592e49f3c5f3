/*
 * Runs the parametric search page for component tables: users pick a table, build rows of field,
 * operator and value criteria joined by And/Or, optionally pick extra fields, run the search into
 * a grid, sort it, export it as CSV, and manage saved personal or global searches. The criteria
 * grid is built in code, so OnLoad rebuilds it on every postback from ControlCount,
 * AdditionalCount and ShownQuery, which live in ViewState, before any click or change handler
 * reads the controls. GenerateSearchQuery turns the current controls into a SearchQuery, and
 * LoadSearchGui does the reverse: it resizes and rebuilds the controls, then selects values from a
 * query. The last executed query and its sort column and direction are kept in ViewState, so
 * sorting and export rerun the same search without reading the controls again.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using BitFactory.Logging;

namespace SYDALIX.CIP
{
    public partial class Search : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        // Any field containing this string will be considered to be in the manufacturers section, regardless whether it was defined
        // properly or not
        protected const string MFR_SEPERATOR = "***************  Manufacturer  ***************";

        /// <summary>
        /// Whether the signed-in user may create global searches. It is not persisted, so
        /// SetupPermissions recomputes it at the start of every OnLoad, before
        /// SetupSavedQueryPermissions reads it.
        /// </summary>
        protected bool canCreateGlobal;

        /// <summary>
        /// Parallel arrays of dynamically created controls, one element per criteria row, recreated
        /// by BuildSearchControls on each request. Index i of the field, operator and value arrays
        /// belongs to the same row, and each extender targets the list with the same index by ID.
        /// </summary>
        protected DropDownList[] searchFieldList;
        protected AjaxControlToolkit.ListSearchExtender[] searchFieldListSearchExtender;
        protected DropDownList[] searchTypeList;
        protected AjaxControlToolkit.ListSearchExtender[] searchTypeListSearchExtender;
        /// <summary>
        /// Condition lists have one element fewer than there are rows: condition i joins row i to
        /// row i + 1, so the last row has none.
        /// </summary>
        protected DropDownList[] searchConditionList;
        protected AjaxControlToolkit.ListSearchExtender[] searchConditionListSearchExtender;
        /// <summary>
        /// One drop-down per extra field, sized by AdditionalCount and rebuilt by
        /// BuildAdditionalControls. These only add fields to the query and carry no operator or
        /// value.
        /// </summary>
        protected DropDownList[] additionalFieldList;
        protected AjaxControlToolkit.ListSearchExtender[] additionalFieldListSearchExtender;
        protected TextBox[] searchValueList;

        /// <summary>
        /// Number of extra-field drop-downs, kept in ViewState so the same number can be rebuilt on
        /// postback; it defaults to 1 when never set. Unlike ControlCount, the setter does not
        /// clamp, and LoadSearchGui sets it to the number of leftover fields, which can be zero.
        /// </summary>
        public int AdditionalCount
        {
            get
            {
                object count = ViewState[ "AdditionalCount" ];

                if( count == null )
                    return 1;
                else
                    return ( int )count;
            }
            set
            {
                ViewState[ "AdditionalCount" ] = value;
            }
        }

        /// <summary>
        /// Number of criteria rows, kept in ViewState across postbacks. It defaults to 1, and the
        /// setter turns anything below 1 into 1, so decrementing from 1 or loading a query with no
        /// rows still leaves one row.
        /// </summary>
        public int ControlCount
        {
            get
            {
                object count = ViewState[ "ControlCount" ];

                if( count == null )
                    return 1;
                else
                    return ( int )count;
            }
            set
            {
                if( value < 1 )
                    ViewState[ "ControlCount" ] = 1;
                else
                    ViewState[ "ControlCount" ] = value;
            }
        }

        /// <summary>
        /// The query whose table and values the controls currently reflect. BuildSearchControls and
        /// BuildAdditionalControls read its Table to choose the field lists. When it is unset or
        /// set to null, the getter returns a fresh default query rather than null, so callers can
        /// read Table without a null check. It is stored in ViewState, which requires SearchQuery
        /// to be serializable.
        /// </summary>
        public SearchQuery ShownQuery
        {
            get
            {
                object count = ViewState[ "ShownQuery" ];

                if( count == null )
                    return new SearchQuery( "" , "All" );
                else
                    return ( SearchQuery ) count;
            }
            set
            {
                ViewState[ "ShownQuery" ] = value;
            }
        }

        /// <summary>
        /// The query last run by SearchDb. SortResults and ExportSearchResults rerun it, so their
        /// results reflect the executed search and not later unsaved edits to the controls. When no
        /// search has run, the getter returns a fresh default query, as ShownQuery does.
        /// </summary>
        public SearchQuery LastSearchQuery
        {
            get
            {
                object count = ViewState[ "LastSearchQuery" ];

                if( count == null )
                    return new SearchQuery( "" , "All" );
                else
                    return ( SearchQuery ) count;
            }
            set
            {
                ViewState[ "LastSearchQuery" ] = value;
            }
        }

        /// <summary>
        /// 1-based column ordinal of the last sort. It is combined with LastSearchSortDirection
        /// into a string such as "3 DESC" for AdvancedSearch, and defaults to 1.
        /// </summary>
        public int LastSearchSortField
        {
            get
            {
                object count = ViewState[ "LastSearchSortField" ];

                if( count == null )
                    return 1;
                else
                    return ( int ) count;
            }
            set
            {
                ViewState[ "LastSearchSortField" ] = value;
            }
        }

        /// <summary>
        /// Holds "ASC" or "DESC". SortResults toggles it when the same column is clicked again.
        /// </summary>
        public string LastSearchSortDirection
        {
            get
            {
                object count = ViewState[ "LastSearchSortDirection" ];

                if( count == null )
                    return "ASC";
                else
                    return ( string ) count;
            }
            set
            {
                ViewState[ "LastSearchSortDirection" ] = value;
            }
        }

        /// <summary>
        /// Rebuilds the page state on each request before event handlers run. Row and field counts
        /// are adjusted first, from which button was posted, because the dynamic controls must
        /// exist at the new count before ASP.NET raises postback click and change events, which it
        /// does after Load.
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            // Get permission information for user
            this.SetupPermissions();

            // The master page's tab cell is marked current to highlight the search tab. If the
            // master has no such cell, nothing changes.
            System.Web.UI.HtmlControls.HtmlTableCell search_tab = ( System.Web.UI.HtmlControls.HtmlTableCell ) this.Master.FindControl( "search_tab" );
            global::SavedSearch savedQuery;
            System.Web.UI.HtmlControls.HtmlMeta meta;

            // Set the defatult button for the form
            this.Form.DefaultButton = this.cmdSearch.UniqueID;

            if( search_tab != null )
            {
                search_tab.Attributes[ "class" ] = "current";
            }

            // Setup the control count
            if( this.ControlCount < 1 )
                this.ControlCount = 1;

            // A submit button's name is posted only when that button was clicked, so a non-empty
            // form value for the add-row or remove-row button means it was pressed. The count is
            // changed here, before BuildSearchControls, rather than in a click handler, so the
            // rebuilt grid already has the new row. Example: with 2 rows, pressing add makes
            // ControlCount 3, and three rows are built below.
            string s = GetParam( this.cmdAddRow.UniqueID );
            if( s.Length > 0 )
                this.ControlCount++;
            else
            {
                s = GetParam( this.cmdRemoveRow.UniqueID );
                if( s.Length > 0 )
                    this.ControlCount--;
            }

            // First request: fill the table list, load the user's default saved search and show
            // it. FillTableList must run before LoadSearchGui, which selects the table item by its
            // text.
            if( !IsPostBack )
            {
                // Fill the table drop down list with contents from the configuration data
                this.FillTableList( SearchTable , Global.Configuration.ComponentTables , true );

                // Load the user's default saved query and display the state of the page
                // with that configuration
                savedQuery = Global.dbAdapter.GetUserDefaultSearch();
                // ShownQuery is set before the GUI is loaded because BuildSearchControls, called
                // from LoadSearchGui, reads ShownQuery.Table to decide which fields the lists
                // offer.
                this.ShownQuery = savedQuery.Query;
                // Selects the default search's scope and name in the saved-search lists, so those
                // lists match the loaded query.
                this.PopulateTypeAndQueriesDropDown( ShownQuery.Name , savedQuery.IsGlobal );
                this.SetupSavedQueryPermissions();
                this.LoadSearchGui( ShownQuery );
            }
            else
            {
                // Get contents from the table drop down list
                // and also by getting the contents from the configuration XML file
                // Because the controls are dynamically generated, they do not retain their state
                // after a postback.  It's ugly but this is the way it has be rebuilt after postbacks.
                BuildSearchControls();

                // Button for adding or removing fields in the search query
                s = GetParam( this.cmdAddField.UniqueID );
                // Same posted-button test as for rows, applied to the extra-field count before
                // BuildAdditionalControls rebuilds the lists.
                if( s.Length > 0 )
                    this.AdditionalCount++;
                else
                {
                    s = GetParam( this.cmdRemoveField.UniqueID );
                    if( s.Length > 0 )
                        this.AdditionalCount--;
                }

                // The remove-field button is enabled only while there is more than one extra
                // field. AdditionalCount's setter has no lower bound of its own.
                if( this.AdditionalCount <= 1 )
                    cmdRemoveField.Enabled = false;
                else
                    cmdRemoveField.Enabled = true;

                // Rebuilt after the count change, so the lists exist at the new count before
                // handlers read additionalFieldList.
                BuildAdditionalControls();
            }

            // Runs on both first load and postback, after ControlCount is final for this request,
            // so the remove-row button is enabled only with two or more rows.
            if( ControlCount <= 1 )
                this.cmdRemoveRow.Enabled = false;
            else
                this.cmdRemoveRow.Enabled = true;

            // Supplies an inline style attribute that hides the extra-field area while the
            // checkbox is clear. LoadSearchGui also writes this literal when it loads a query.
            if( !cbAdditional.Checked )
                this.litAdditionalVisibility.Text = "Style=\"display:none\"";
            else
                this.litAdditionalVisibility.Text = "";

            meta = new System.Web.UI.HtmlControls.HtmlMeta();
            meta.HttpEquiv = "Refresh";

            // Session.Timeout is in minutes, so the page refreshes one minute before the session
            // would expire and sends the browser to the login page with action=logout. Example: a
            // 20-minute timeout gives 20 * 60 - 60 = 1140 seconds.
            meta.Content = Convert.ToString( ( Session.Timeout * 60 ) - 60 ) + "; url='" + FormsAuthentication.LoginUrl + "?action=logout'";
            this.Header.Controls.Add( meta );

            // base.OnLoad raises the Load event last, so any Load handlers run after the dynamic
            // controls have been rebuilt.
            base.OnLoad( e );
        }

        /// <summary>
        /// Caches the create-global permission from the current principal. Page.User must be a
        /// CIPPrinciple, or the cast throws InvalidCastException.
        /// </summary>
        private void SetupPermissions()
        {
            CIPPrinciple user = ( CIPPrinciple ) this.Page.User;

            this.canCreateGlobal = user.HasPermission( CIPPermission.CreateGlobalSearches );
        }

        protected override void OnPreRender( EventArgs e )
        {
            base.OnPreRender( e );
        }

        protected override void OnInit( EventArgs e )
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();

            base.OnInit( e );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Handles a grid sort by rerunning LastSearchQuery with a new sort order, because a
        /// DataGrid does not keep its DataSource across postbacks. The column index is the trailing
        /// digits of the posted event source value, so that value must end in digits, and the
        /// stored sort field is that index plus one. Example: a value ending in 2 gives field 2 and
        /// sort field 3; clicking it again while LastSearchSortField is 3 flips ASC to DESC, while
        /// a different column always starts at ASC.
        /// </summary>
        protected void SortResults( object sender , System.Web.UI.WebControls.DataGridSortCommandEventArgs e )
        {
            string strTarget;
            Regex regNum = new Regex( @"\d+$" );
            int field;
            System.Data.DataTable dtlResult = new System.Data.DataTable();

            // Get the column to sort in "ASC" || "DESC"
            strTarget = this.GetParam( postEventSourceID );

            // Get the column number from the control
            field = Convert.ToInt16( regNum.Match( strTarget ).Value );

            // Determine sort order
            if( this.LastSearchSortField == ( field + 1 ) ) // Toggle direction if repeating
            {
                if( this.LastSearchSortDirection.Equals( "ASC" ) )
                    this.LastSearchSortDirection = "DESC";
                else
                    this.LastSearchSortDirection = "ASC";
            }
            else
                this.LastSearchSortDirection = "ASC";

            this.LastSearchSortField = field + 1;

            dtlResult = Global.dbAdapter.AdvancedSearch( this.LastSearchQuery , this.LastSearchSortField + " " + this.LastSearchSortDirection );
            this.dgResults.Caption = "Matches: " + dtlResult.Rows.Count.ToString();
            this.dgResults.DataSource = dtlResult;
            this.dgResults.DataBind();
        }

        /// <summary>
        /// Handles the grid's Link command. Cell 0 holds a table's display name, and cell 1 holds
        /// the value passed on as originalpartnumber. The name is matched case-sensitively against
        /// the configured tables to find the table id, and both values are URL-encoded into the
        /// ComponentInfo.aspx query string. If no table name matches, the click does nothing.
        /// Response.Redirect with true ends the current request.
        /// </summary>
        protected void ItemClick( System.Object source , System.Web.UI.WebControls.DataGridCommandEventArgs e )
        {
            if( e.CommandName == "Link" )
            {
                string col1 = e.Item.Cells[ 0 ].Text;
                string tableID = "";
                string thematerial = e.Item.Cells[ 1 ].Text;

                // Lookup the Table ID
                for( int i = 0 ; i < Global.Configuration.ComponentTables.Count ; i++ )
                {
                    if( Global.Configuration.ComponentTables[ i ].name.Equals( col1 ) )
                    {
                        tableID = Global.Configuration.ComponentTables[ i ].id;
                        break;
                    }
                }

                if( tableID.Length > 0 )
                    Response.Redirect( "ComponentInfo.aspx?table=" + HttpUtility.UrlEncode( tableID ) + "&originalpartnumber=" + HttpUtility.UrlEncode( thematerial ) , true );
            }
        }

        /// <summary>
        /// Runs the search built from the current controls, remembers it in LastSearchQuery for
        /// sorting and export, and binds the results under a match-count caption. The export
        /// controls are enabled here once a result exists.
        /// </summary>
        protected void SearchDb( Object sender , EventArgs e )
        {
            System.Data.DataTable result;
            SearchQuery query = GenerateSearchQuery();

            LastSearchQuery = query;
            result = Global.dbAdapter.AdvancedSearch( query );

            dgResults.Caption = "Matches: " + result.Rows.Count.ToString();
            dgResults.DataSource = result;
            dgResults.DataBind();

            this.cmdExport.Enabled = true;
            this.cbExcel.Enabled = true;
        }

        /// <summary>
        /// Recreates the criteria grid from scratch for ControlCount rows, with field lists taken
        /// from ShownQuery.Table. IDs come from the row index, so a rebuild on postback at the same
        /// count gives each control the same ID, and ASP.NET restores its posted selection and
        /// text. The layout is literal table markup: a header row, then one row per criterion, with
        /// a condition cell on every row but the last. Example: ControlCount 3 builds SearchField0
        /// to SearchField2, SearchType0 to SearchType2, SearchValue0 to SearchValue2, and
        /// SearchCondition0 and SearchCondition1.
        /// </summary>
        protected void BuildSearchControls()
        {
            ListItemCollection fields = this.GetSearchableFields( ShownQuery.Table );

            searchFieldList = new DropDownList[ ControlCount ];
            searchFieldListSearchExtender = new AjaxControlToolkit.ListSearchExtender[ ControlCount ];
            searchTypeList = new DropDownList[ ControlCount ];
            searchTypeListSearchExtender = new AjaxControlToolkit.ListSearchExtender[ ControlCount ];
            searchValueList = new TextBox[ ControlCount ];

            // Condition arrays get one element for each gap between rows, so a single row gets an
            // empty array.
            if( ControlCount > 0 )
            {
                searchConditionList = new DropDownList[ ControlCount - 1 ];
                searchConditionListSearchExtender = new AjaxControlToolkit.ListSearchExtender[ ControlCount - 1 ];
            }
            else
            {
                searchConditionList = new DropDownList[ 0 ];
                searchConditionListSearchExtender = new AjaxControlToolkit.ListSearchExtender[ 0 ];
            }

            int i ,
                j;

            for( i = 0 ; i < ControlCount ; i++ )
            {
                // Parametric Field Drop Down List
                searchFieldList[ i ] = new DropDownList();
                searchFieldList[ i ].ID = "SearchField" + i;
                for( j = 0 ; j < fields.Count ; j++ )
                {
                    searchFieldList[ i ].Items.Add( new ListItem( fields[ j ].Text , fields[ j ].Value ) );
                }
                // Each field list starts on the first configured table's primary key, in the same
                // name|id value format that GetSearchableFields produces. A posted value or
                // LoadSearchGui replaces this selection afterwards.
                searchFieldList[ i ].SelectedValue = Global.Configuration.ComponentTables[ 0 ].primaryKeyField.name + "|" + Global.Configuration.ComponentTables[ 0 ].primaryKeyField.id;
                searchFieldListSearchExtender[ i ] = new AjaxControlToolkit.ListSearchExtender();
                searchFieldListSearchExtender[ i ].ID = "searchFieldListSearchExtender" + i;
                searchFieldListSearchExtender[ i ].TargetControlID = "SearchField" + i;

                // Search Type Drop Down List
                searchTypeList[ i ] = new DropDownList();
                searchTypeList[ i ].ID = "SearchType" + i;
                // GenerateSearchQuery passes these operator texts into SearchRow as text, and
                // LoadSearchGui matches them by text, so saved queries depend on these exact
                // strings.
                searchTypeList[ i ].Items.Add( "Contains" );
                searchTypeList[ i ].Items.Add( "Does Not Contain" );
                searchTypeList[ i ].Items.Add( "Equals" );
                searchTypeList[ i ].Items.Add( "Does Not Equal" );
                searchTypeList[ i ].Items.Add( "Starts With" );
                searchTypeList[ i ].Items.Add( "Does Not Start With" );
                searchTypeList[ i ].Items.Add( "Ends With" );
                searchTypeList[ i ].Items.Add( "Does Not End With" );
                searchTypeList[ i ].Items.Add( "Contains Data" );
                searchTypeList[ i ].Items.Add( "Does Not Contain Data" );
                searchTypeListSearchExtender[ i ] = new AjaxControlToolkit.ListSearchExtender();
                searchTypeListSearchExtender[ i ].ID = "searchTypeListSearchExtender" + i;
                searchTypeListSearchExtender[ i ].TargetControlID = "SearchType" + i;

                // TextBox for Search Value
                searchValueList[ i ] = new TextBox();
                searchValueList[ i ].ID = "SearchValue" + i;
            }

            for( i = 0 ; i < searchConditionList.Length ; i++ )
            {
                // Search Condition Drop Down List
                searchConditionList[ i ] = new DropDownList();
                searchConditionList[ i ].ID = "SearchCondition" + i;
                // The values carry surrounding spaces (" AND ", " OR "), but GenerateSearchQuery
                // and LoadSearchGui use the item text ("And", "Or").
                searchConditionList[ i ].Items.Add( new ListItem( "And" , " AND " ) );
                searchConditionList[ i ].Items.Add( new ListItem( "Or" , " OR " ) );
                searchConditionListSearchExtender[ i ] = new AjaxControlToolkit.ListSearchExtender();
                searchConditionListSearchExtender[ i ].ID = "searchConditionListSearchExtender" + i;
                searchConditionListSearchExtender[ i ].TargetControlID = "SearchCondition" + i;
            }

            // Clearing first lets this method run more than once per request without duplicating
            // controls or IDs. LoadSearchGui calls it again after OnLoad has already built the
            // grid.
            SearchControls.Controls.Clear();

            Label lblParametricField = new Label();
            Label lblOperator = new Label();
            Label lblParameter = new Label();

            lblParametricField.Text = "Parametric Field";
            lblParametricField.CssClass = "search-label";
            lblOperator.Text = "Operator";
            lblOperator.CssClass = "search-label";
            lblParameter.Text = "Parameter";
            lblParameter.CssClass = "search-label";

            SearchControls.Controls.Add( new LiteralControl( "<table cellpadding='1' cellspacing='0' border='0'><tr><td>" ) );
            SearchControls.Controls.Add( lblParametricField );
            SearchControls.Controls.Add( new LiteralControl( "</td><td>" ) );
            SearchControls.Controls.Add( lblOperator );
            SearchControls.Controls.Add( new LiteralControl( "</td><td>" ) );
            SearchControls.Controls.Add( lblParameter );

            // The Condition header is added only when there are at least two rows, because only
            // then does any row have a condition cell.
            if( ControlCount == 1 )
                SearchControls.Controls.Add( new LiteralControl( "</td></tr>" ) );
            else
                SearchControls.Controls.Add( new LiteralControl( "</td><td><span class='search-label'>Condition</span></td></tr>" ) );

            for( int counter = 0 ; counter < ControlCount ; counter++ )
            {
                SearchControls.Controls.Add( new LiteralControl( "<tr><td>" ) );
                SearchControls.Controls.Add( searchFieldList[ counter ] );
                SearchControls.Controls.Add( searchFieldListSearchExtender[ counter ] );
                SearchControls.Controls.Add( new LiteralControl( "</td><td>" ) );
                SearchControls.Controls.Add( searchTypeList[ counter ] );
                SearchControls.Controls.Add( searchTypeListSearchExtender[ counter ] );
                SearchControls.Controls.Add( new LiteralControl( "</td><td>" ) );
                SearchControls.Controls.Add( searchValueList[ counter ] );

                if( counter < ControlCount - 1 )
                {
                    SearchControls.Controls.Add( new LiteralControl( "</td><td>" ) );
                    SearchControls.Controls.Add( searchConditionList[ counter ] );
                    SearchControls.Controls.Add( searchConditionListSearchExtender[ counter ] );
                }
                SearchControls.Controls.Add( new LiteralControl( "</td></tr>" ) );
            }

            SearchControls.Controls.Add( new LiteralControl( "</table>" ) );
        }

        /// <summary>
        /// Recreates AdditionalCount extra-field drop-downs with the same field list as the
        /// criteria rows. Their IDs are AdditionalField0, AdditionalField1 and so on, so posted
        /// selections are restored. The lists are disabled while cbAdditional is clear, which
        /// matches the hidden section.
        /// </summary>
        protected void BuildAdditionalControls()
        {
            // Build additional fields to display
            ListItemCollection additionalParametricFields = this.GetSearchableFields( ShownQuery.Table );

            this.additionalFieldList = new DropDownList[ this.AdditionalCount ];
            this.additionalFieldListSearchExtender = new AjaxControlToolkit.ListSearchExtender[ this.AdditionalCount ];
            AdditionalControls.Controls.Clear();

            bool enabled = cbAdditional.Checked;

            AdditionalControls.Controls.Add( new LiteralControl( "<table cellpadding='1' cellspacing='0' border='0'>" ) );
            for( int i = 0 ; i < this.AdditionalCount ; i++ )
            {
                additionalFieldList[ i ] = new DropDownList();
                additionalFieldList[ i ].ID = "AdditionalField" + i;
                additionalFieldList[ i ].Enabled = enabled;

                for( int j = 0 ; j < additionalParametricFields.Count ; j++ )
                {
                    additionalFieldList[ i ].Items.Add( new ListItem( additionalParametricFields[ j ].Text , additionalParametricFields[ j ].Value ) );
                }
                additionalFieldList[ i ].SelectedValue = Global.Configuration.ComponentTables[ 0 ].primaryKeyField.name + "|" + Global.Configuration.ComponentTables[ 0 ].primaryKeyField.id;
                additionalFieldListSearchExtender[ i ] = new AjaxControlToolkit.ListSearchExtender();
                additionalFieldListSearchExtender[ i ].ID = "additionalFieldListSearchExtender" + i;
                additionalFieldListSearchExtender[ i ].TargetControlID = "AdditionalField" + i;

                AdditionalControls.Controls.Add( new LiteralControl( "<tr><td>" ) );
                AdditionalControls.Controls.Add( additionalFieldList[ i ] );
                AdditionalControls.Controls.Add( additionalFieldListSearchExtender[ i ] );
                AdditionalControls.Controls.Add( new LiteralControl( "</td></tr>" ) );
            }
            AdditionalControls.Controls.Add( new LiteralControl( "</table>" ) );
        }

        /// <summary>
        /// Changing the table regenerates the query from the current controls, which picks up the
        /// new table text. It then reloads the GUI, so the field lists are rebuilt for that table.
        /// A row whose field text is not offered in the new list keeps the list's default, the
        /// primary-key field.
        /// </summary>
        protected void SearchTable_SelectedIndexChanged( Object sender , EventArgs e )
        {
            SearchQuery query = this.GenerateSearchQuery();

            this.ShownQuery = query;
            this.LoadSearchGui( query );
        }

        /// <summary>
        /// Builds the drop-down items for searchable fields: component-table fields first, then the
        /// separator, then manufacturer fields, with each group sorted by DataField's own ordering.
        /// A blank name or "All" in any case takes every configured table; any other name takes the
        /// first case-insensitive match, and an unknown name yields only the separator. Item values
        /// are "name|id", which GenerateSearchQuery splits after the displayed name.
        /// </summary>
        protected ListItemCollection GetSearchableFields( string tableName )
        {
            ComponentTableList tablesToAdd = new ComponentTableList();
            DataFieldList fieldsAdded = new DataFieldList();
            DataFieldList mfrFields = new DataFieldList();
            List< DataField > returnFields;
            ListItemCollection returnCollection = new ListItemCollection();
            DataField copied;

            // determine which tables we need to read in
            if( tableName.Trim() == string.Empty || tableName.Equals( "All" , StringComparison.InvariantCultureIgnoreCase ) )
            {
                // add all the tables
                tablesToAdd = Global.Configuration.ComponentTables;
            }
            else
            {
                // search for the table in the configuration file
                foreach( ComponentTable tbl in Global.Configuration.ComponentTables )
                {
                    if( tableName.Equals( tbl.name , StringComparison.InvariantCultureIgnoreCase ) )
                    {
                        tablesToAdd.Add( tbl );
                        break;
                    }
                }
            }

            // go through all the fields
            int mfrCount;
            // Fields are deduplicated with HasField across all chosen tables, so a field shared by
            // several tables appears once.
            foreach( ComponentTable table in tablesToAdd )
            {
                // Add the component table fields
                foreach( DataField field in table.fields )
                {
                    if( field.isSearchable && !fieldsAdded.HasField( field ) )
                        fieldsAdded.Add( field );
                }

                // Add the manufacturer table fields
                mfrCount = 1;
                // mfrCount is the 1-based position of the manufacturer within the current table
                // and restarts for each table. Manufacturers that use their own table contribute
                // each field once, deduplicated in mfrFields. The others contribute copies whose
                // names end with their position, such as "Vendor (2)" for a field of the second
                // manufacturer, so the same field from different manufacturers stays distinct.
                foreach( ManufacturerTable mfr in table.manufacturers )
                {
                    if( mfr.UsesTable )
                    {
                        foreach( DataField field in mfr.Fields )
                        {
                            if( field.isSearchable && !mfrFields.HasField( field ) )
                                mfrFields.Add( field );
                        }
                    }
                    else
                    {
                        foreach( DataField field in mfr.Fields )
                        {
                            if( field.isSearchable && !fieldsAdded.HasField( field ) )
                            {
                                // The position suffix is applied to the object returned by Copy,
                                // not to the field in the configuration.
                                copied = field.Copy();
                                copied.name += " (" + mfrCount.ToString() + ")";
                                mfrFields.Add( copied );
                            }
                        }

                    }

                    mfrCount++;
                }
            }

            // sort the component table fields
            returnFields = new List< DataField >( fieldsAdded );
            returnFields.Sort();

            // add to the return collection
            foreach( DataField searchableField in returnFields )
            {
                returnCollection.Add( new ListItem( searchableField.name , searchableField.name + "|" + searchableField.id ) );
            }

            // add a seperator
            returnCollection.Add( new ListItem( MFR_SEPERATOR , "" ) );

            // sort the manufacturer table fields
            returnFields = new List< DataField >( mfrFields );
            returnFields.Sort();

            // add to the return collection
            foreach( DataField searchableField in returnFields )
            {
                returnCollection.Add( new ListItem( searchableField.name , searchableField.name + "|" + searchableField.id ) );
            }

            // clear all the work collections
            fieldsAdded.Clear();
            mfrFields.Clear();
            returnFields.Clear();

            return returnCollection;
        }

        //Load the data into the drop down list
        protected void FillTableList( DropDownList ddlTables , ComponentTableList dtlSchema , bool bAllInstead)
        {
            // The first item is either "All" with an empty value or a blank item.
            // GenerateSearchQuery reads the item text, so choosing "All" reaches
            // GetSearchableFields as the all-tables case. Each following item shows a table's
            // name, with the table's id as its value.
            if( bAllInstead )
                ddlTables.Items.Add( new ListItem( "All" , "" ) );
            else
                ddlTables.Items.Add( new ListItem() );

            for( int i = 0 ; i < dtlSchema.Count ; i++ )
            {
                ListItem lstItem = new ListItem( dtlSchema[ i ].name, dtlSchema[ i ].id );
                ddlTables.Items.Add( lstItem );
            }
        }

        /// <summary>
        /// Looks the key up in the posted form data first, then in the query string. It returns an
        /// empty string rather than null when neither has it, so callers can test Length directly.
        /// </summary>
        protected string GetParam( string strParam)
        {
            //Gets the contents of the parameter.
            if( Request.Form[ strParam ] != null )
                return Request.Form[ strParam ];
            else if( Request.QueryString[ strParam ] != null )
                return Request.QueryString[ strParam ];
            else
                return "";
        }

        /// <summary>
        /// Reruns the last executed search with its current sort and streams it as a CSV download
        /// in place of the page. Headers and content are cleared so no page markup comes before the
        /// CSV. Response.End stops the rest of the page lifecycle by throwing ThreadAbortException.
        /// The separator comes from configuration, and the last argument is the Excel checkbox
        /// state.
        /// </summary>
        protected void ExportSearchResults( Object sender , EventArgs e )
        {
            DataTable dtlResult = Global.dbAdapter.AdvancedSearch( this.LastSearchQuery, this.LastSearchSortField + " " + this.LastSearchSortDirection );

            Response.ClearHeaders();
            Response.ClearContent();

            Response.ContentType = "text/csv";
            Response.AddHeader( "Content-Disposition" , "inline;filename=SearchResults.csv" );
            Response.Write( CSV.CreateCSV( dtlResult.DefaultView , Global.Configuration.ImportExportSeparator , true , this.cbExcel.Checked ) );
            Response.Flush();
            Response.End();
        }

        /// <summary>
        /// Switching between personal and global lists rebinds the saved-search list with nothing
        /// selected and resets the GUI. Setting ShownQuery to null makes later reads return a fresh
        /// default query, while LoadSearchGui(null) takes its reset branch.
        /// </summary>
        protected void savedQueryTypeDropDownList_SelectedIndexChanged( object sender , EventArgs e )
        {
            string type = savedQueryTypeDropDownList.SelectedItem.Text;

            // The scope is decided from the item text, compared case-insensitively with "Global",
            // whereas PopulateTypeAndQueriesDropDown selects by the values "global" and
            // "personal". The type list must keep both that text and those values.
            bool global = type.Equals( "Global" , StringComparison.InvariantCultureIgnoreCase );

            this.PopulateTypeAndQueriesDropDown( "" , global );
            this.ShownQuery = null;
            this.LoadSearchGui( null );
        }

        /// <summary>
        /// Loads the chosen saved search from the selected scope and shows it. The global checkbox
        /// follows the scope only when it is visible, which SetupSavedQueryPermissions allows for
        /// users who can create global searches. Permissions are re-evaluated last because the
        /// delete button depends on the new selection.
        /// </summary>
        protected void savedQueriesDropDownList_SelectedIndexChanged( object sender , EventArgs e )
        {
            string type = savedQueryTypeDropDownList.SelectedItem.Text;
            bool global = type.Equals( "Global" , StringComparison.InvariantCultureIgnoreCase );

            string name = savedQueriesDropDownList.SelectedItem.Text;
            global::SavedSearch savedQuery = Global.dbAdapter.GetSearch( name, global );


            this.ShownQuery = savedQuery.Query;

            if( searchGlobalCheckBox.Visible )
                searchGlobalCheckBox.Checked = global;

            this.LoadSearchGui( ShownQuery );

            this.SetupSavedQueryPermissions();
        }

        /// <summary>
        /// Selects the scope, then binds the saved-search list to that scope's searches, using Name
        /// for both text and value. A blank first item is inserted so that no search can be
        /// selected. The requested name is selected only when an item has that text; otherwise the
        /// blank item is chosen. Example: after a delete, passing "" leaves the blank item
        /// selected, so SetupSavedQueryPermissions disables the delete button.
        /// </summary>
        protected void PopulateTypeAndQueriesDropDown( string name, bool global )
        {
            // Set savedQueryTypeDropDownList type
            if( global )
            {
                savedQueryTypeDropDownList.SelectedValue = "global";
                savedQueriesDropDownList.DataSource = Global.dbAdapter.GetGlobalSearches();
            }
            else
            {
                savedQueryTypeDropDownList.SelectedValue = "personal";
                savedQueriesDropDownList.DataSource = Global.dbAdapter.GetUsersSearches();
            }

            // Set savedQueriesDropDownList list type
            this.savedQueriesDropDownList.DataTextField = "Name";
            this.savedQueriesDropDownList.DataValueField = "Name";
            this.savedQueriesDropDownList.DataBind();
            savedQueriesDropDownList.Items.Insert( 0 , new ListItem( "" ) );

            // Set the selected index of that list
            if( name != null && name.Trim() != string.Empty && this.savedQueriesDropDownList.Items.FindByText( name ) != null )
                savedQueriesDropDownList.SelectedValue = name;
            else
                this.savedQueriesDropDownList.SelectedValue = string.Empty;

            this.SetupSavedQueryPermissions();
        }

        /// <summary>
        /// This method handles the page appearance to setup up permissions for saved queries.
        /// Users that can create global queries, and users that created their own user specific
        /// searches will be able to delete the saved search. Only users that can create global
        /// queries will be able to see the option and be able to create global queries.
        /// </summary>
        protected void SetupSavedQueryPermissions()
        {
            bool selectingSavedQuery = false;
            bool selectingPersonal = false;

            selectingPersonal = this.savedQueryTypeDropDownList.SelectedValue == "personal";
            selectingSavedQuery = ( this.savedQueriesDropDownList.SelectedValue.Trim() != string.Empty );

            // Setup State deleting
            if( ( this.canCreateGlobal || selectingPersonal ) && selectingSavedQuery )
            {
                deleteSavedQueryButton.Enabled = true;
            }
            else
            {
                deleteSavedQueryButton.Enabled = false;
            }

            // Setup Adding
            if( this.canCreateGlobal )
            {
                // Visibility is only switched on here, never off, so for other users it stays as
                // it was.
                searchGlobalLabel.Visible = true;
                searchGlobalCheckBox.Visible = true;
            }
        }

        /// <summary>
        /// Mirrors a query into the controls. For a non-null query it selects the table by text,
        /// resizes and rebuilds the criteria grid to the query's row count, then selects each row's
        /// field, operator and condition by item text; a selection stays unchanged when no item has
        /// that text. Fields in query.Fields that no row uses become extra fields: the extra-field
        /// section is sized to them, shown when there is at least one, and each list selects its
        /// field by name. A null query resets to one empty row and one hidden extra field.
        /// </summary>
        protected void LoadSearchGui( SearchQuery query )
        {
            if( query != null )
            {
                List< SearchField > mfrNotFilled = new List< SearchField >( query.Fields );
                SearchField foundField;
                string fieldOperator;
                string fieldParameter;
                string fieldCondition;

                // If no item has the query's table text, FindByText returns null and IndexOf gives
                // -1, which clears the selection.
                SearchTable.SelectedIndex = SearchTable.Items.IndexOf( SearchTable.Items.FindByText( query.Table ) );

                this.ControlCount = query.SearchRows.Count;
                this.BuildSearchControls();

                for( int i = 0 ; i < query.SearchRows.Count ; i++ )
                {
                    foundField = query.SearchRows[ i ].SearchField;
                    fieldOperator = query.SearchRows[ i ].SearchOperator;
                    fieldParameter = query.SearchRows[ i ].SearchParameter;
                    fieldCondition = query.SearchRows[ i ].SearchCondition;


                    // Set the Control's contents
                    if( this.searchFieldList[ i ].Items.FindByText( foundField.Name ) != null )
                        this.searchFieldList[ i ].SelectedValue = searchFieldList[ i ].Items.FindByText( foundField.Name ).Value;
                    if( this.searchTypeList[ i ].Items.FindByText( fieldOperator ) != null )
                        this.searchTypeList[ i ].SelectedValue = searchTypeList[ i ].Items.FindByText( fieldOperator ).Value;
                    this.searchValueList[ i ].Text = fieldParameter;
                    // Only rows before the last have a condition list, which matches the array
                    // size of ControlCount - 1.
                    if( i < ControlCount - 1 )
                        if( this.searchConditionList[ i ].Items.FindByText( fieldCondition ) != null )
                            this.searchConditionList[ i ].SelectedValue = this.searchConditionList[ i ].Items.FindByText( fieldCondition ).Value;

                    // Remove takes out the first entry equal to this row's field, so each row
                    // accounts for one occurrence, and what remains are the extra fields. Example:
                    // Fields [A, B, C] with rows on A and B leaves [C], which gives
                    // AdditionalCount 1.
                    mfrNotFilled.Remove( foundField );
                }

                // AdditionalCount is set before BuildAdditionalControls, so the list array is
                // exactly mfrNotFilled.Count long for the loop below. Zero leftovers produce no
                // extra lists.
                AdditionalCount = mfrNotFilled.Count;
                if( mfrNotFilled.Count > 0 )
                {
                    cbAdditional.Checked = true;
                    litAdditionalVisibility.Text = "";
                }

                this.BuildAdditionalControls();

                for( int i = 0 ; i < mfrNotFilled.Count ; i++ )
                {
                    fieldParameter = mfrNotFilled[ i ].Name;
                    if( additionalFieldList[ i ].Items.FindByText( fieldParameter ) != null )
                        additionalFieldList[ i ].SelectedValue = additionalFieldList[ i ].Items.FindByText( fieldParameter ).Value;
                }

                this.searchNameTextBox.Text = query.Name;
            }
            else
            {
                // Reset branch: both counts are set before the builders run, so each builder
                // creates a single entry.
                ControlCount = 1;
                AdditionalCount = 1;
                SearchTable.SelectedIndex = 0;
                BuildSearchControls();
                BuildAdditionalControls();
                cbAdditional.Checked = false;
                litAdditionalVisibility.Text = "Style=\"display:none\"";
                searchGlobalCheckBox.Checked = false;
                this.searchNameTextBox.Text = "";
            }
        }

        /// <summary>
        /// Deletes the selected search from the scope named by the type list. It then rebinds that
        /// scope's list with the blank item selected, which disables the delete button again.
        /// </summary>
        protected void deleteSavedQueryButton_Click( object sender , EventArgs e )
        {
            string type = this.savedQueryTypeDropDownList.SelectedItem.Text;
            bool global = type.Equals( "Global" , StringComparison.InvariantCultureIgnoreCase );
            string name = savedQueriesDropDownList.SelectedItem.Text;

            Global.dbAdapter.DeleteSearch( name, global);

            this.PopulateTypeAndQueriesDropDown( "", global );
            
        }

        /// <summary>
        /// Stores the selected name and scope as the user's default, which OnLoad loads through
        /// GetUserDefaultSearch on a later first visit.
        /// </summary>
        protected void makeDefaultSavedQueryButton_Click( object sender , EventArgs e )
        {
            string type = this.savedQueryTypeDropDownList.SelectedItem.Text;
            bool global = type.Equals( "Global" , StringComparison.InvariantCultureIgnoreCase );
            string name = savedQueriesDropDownList.SelectedItem.Text;

            Global.dbAdapter.SaveUserDefaultSearch( name , global );
        }
        
        /// <summary>
        /// Saves under the name in the name box, in the scope of the global checkbox. If a search
        /// with that name already exists in that scope, a modal asks first: overwrite calls
        /// SaveSearch, and cancel changes nothing.
        /// </summary>
        protected void saveQueryButton_Click( object sender , EventArgs e )
        {
            bool doesSearchExist = true;
            string name = this.searchNameTextBox.Text;

            doesSearchExist = Global.dbAdapter.DoesSearchExist( name , this.searchGlobalCheckBox.Checked );

            // checking for preexisting saved search
            if( doesSearchExist )
            {
                // have a show a modal
                searchExistsModalPopupExtender.Show();
            }
            else
            {
                this.SaveSearch();
            }
        }

        /// <summary>
        /// Cancel needs no work, because OnLoad has already rebuilt the controls from ViewState for
        /// this postback.
        /// </summary>
        protected void modalCancelButton_Click( object sender , EventArgs e )
        {
            // do nothing
        }

        protected void mdoalOverwriteButton_Click( object sender , EventArgs e )
        {
            SaveSearch();
        }

        /// <summary>
        /// Builds the query from the current controls and saves it in the scope of the global
        /// checkbox. It then rebinds the saved list for that scope with the new name selected, so
        /// an overwrite and a first save leave the same state.
        /// </summary>
        protected void SaveSearch()
        {
            SearchQuery query = GenerateSearchQuery();

            Global.dbAdapter.SaveSearch( searchGlobalCheckBox.Checked , query );

            this.PopulateTypeAndQueriesDropDown( query.Name , searchGlobalCheckBox.Checked );
        }

        /// <summary>
        /// This method copies the data from the UI and creates a new SearchQuery instance
        /// out of it.
        /// </summary>
        protected SearchQuery GenerateSearchQuery()
        {
            // Reads only controls rebuilt in this request, so BuildSearchControls and
            // BuildAdditionalControls must already have run at the current counts. Table takes the
            // item text, so the "All" item is stored as "All".
            SearchQuery query = new SearchQuery();
            query.Name = this.searchNameTextBox.Text;
            query.Table = SearchTable.SelectedItem.Text;

            SearchRow searchRow;

            for( int i = 0 ; i < ControlCount ; i++ )
            {
                string fieldOpt = "";  // Option selected for field
                string fieldName = "";
                string selectedOpt = "";  // Option
                string parameter = "";  // User supplied parameter
                string selectedCon = "";  // Condition

                // Rows whose field list is on the separator item are skipped, so the query can
                // have fewer rows than ControlCount.
                fieldOpt = searchFieldList[ i ].SelectedItem.Text;
                if( fieldOpt != MFR_SEPERATOR )
                {
                    // Isolate the field name
                    fieldName = fieldOpt;
                    // Values are "name|id", and the part after the displayed name and the pipe is
                    // taken as fieldName. Example: text "Voltage" with value "Voltage|17" gives
                    // "17". When the value is no longer than the text plus one character,
                    // fieldName stays the display text.
                    if( searchFieldList[ i ].SelectedItem.Value.Length > fieldOpt.Length + 1 )
                        fieldName = searchFieldList[ i ].SelectedItem.Value.Substring( fieldOpt.Length + 1 );
                    SearchField field = new SearchField( fieldName , fieldOpt );

                    // Get rest of information from the controls
                    selectedOpt = searchTypeList[ i ].SelectedItem.Text;
                    parameter = searchValueList[ i ].Text;
                    // The last row has no condition control, so its condition stays empty.
                    if( i < ControlCount - 1 )
                        selectedCon = searchConditionList[ i ].SelectedItem.Text;

                    // Create the search row
                    searchRow = new SearchRow( field , selectedOpt , parameter , selectedCon , 0 , 0 );

                    // Add the search row to the query
                    query.SearchRows.Add( searchRow );

                    // Add the field name to the search query fields
                    query.Fields.Add( field );
                }
            }

            // add the additional fields to the search query
            if( cbAdditional.Checked )
            {
                string fieldName;
                string fieldOpt;

                // Extra fields are added only while the checkbox is ticked, with the same
                // separator check and value splitting as the rows. They go into Fields without a
                // search row, which is how LoadSearchGui tells them apart later.
                for( int i = 0 ; i < AdditionalCount ; i++ )
                {
                    fieldOpt = additionalFieldList[ i ].SelectedItem.Text;
                    if( fieldOpt != MFR_SEPERATOR )
                    {
                        // Isolate the field name
                        fieldName = fieldOpt;
                        if( additionalFieldList[ i ].SelectedItem.Value.Length > fieldOpt.Length + 1 )
                            fieldName = additionalFieldList[ i ].SelectedItem.Value.Substring( fieldOpt.Length + 1 );

                        // Add the field name to the search query
                        query.Fields.Add( new SearchField( fieldName , fieldOpt) );
                    }
                }
            }

            return query;
        }

        /// <summary>
        /// Stores an empty name with personal scope as the user's default. A later first visit then
        /// loads whatever GetUserDefaultSearch returns in that case.
        /// </summary>
        protected void clearDefaultSavedQueryButton_Click( object sender , EventArgs e )
        {
            Global.dbAdapter.SaveUserDefaultSearch( "" , false );
        }

        /// <summary>
        /// A new, non-null query takes LoadSearchGui's first branch rather than its reset branch,
        /// so the controls are rebuilt from that query's contents. If the query has no rows,
        /// ControlCount's setter still leaves one.
        /// </summary>
        protected void clearSearchButton_Click( object sender , EventArgs e )
        {
            this.ShownQuery = new SearchQuery();
            this.LoadSearchGui( ShownQuery );
        }
    }
}
