/*
 * Shows one component part of a configured component table at a time, with links to step through
 * every part number of that table and a tabbed panel of the manufacturer parts linked to the shown
 * part. OnLoad resolves the current table, loads its build rules and notes which Auto-Build button
 * was pressed. The postback handlers then change the database through Global.dbAdapter and set the
 * view-state flags and the hidden OriginalPartNumber field. OnPreRender rebuilds every repeater
 * from the database or from the posted values and decides which buttons are visible, so handlers
 * only pick what to show and never render it themselves. Form inputs are named by a prefix plus
 * the field id, with spaces replaced by underscores. GetParam reads them back from the form first
 * and then from the query string.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Text.RegularExpressions;
using System.Data;
using BitFactory.Logging;
using System.Web.Profile;

namespace SYDALIX.CIP
{
    public partial class ComponentInfo : System.Web.UI.Page
    {   // Begin ComponentInfo Class

        #region Public Propertie

        /// <summary>
        /// Position of the shown part in the sorted partNumberIDs list, kept in ViewState so it
        /// survives postbacks. It reads 0 before anything has been stored. ResetPageIndexList
        /// recomputes it on each render from the current part number, and the navigation links use
        /// it to work out their targets.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                object oCurrentIndex = ViewState["CurrentIndex"];
                if ( oCurrentIndex == null )
                    return 0;
                else
                    return ( int ) oCurrentIndex;
            } // End CurrentIndex get
            set
            {
                ViewState["CurrentIndex"] = value;
            } // End CurrentIndex set (int)
        } // End CurrentIndex

        /// <summary>
        /// Selected manufacturer tab, kept in ViewState and 0 when unset. An index below
        /// mfrPartNumberIDs.Count picks an existing manufacturer part. In link-table mode, a value
        /// equal to the count picks the extra "Add Manufacturer Part" tab.
        /// </summary>
        public int CurrentMfrIndex
        {
            get
            {
                object oCurrentMfrIndex = ViewState["CurrentMfrIndex"];
                if ( oCurrentMfrIndex == null )
                    return 0;
                else
                    return ( int ) oCurrentMfrIndex;
            } // End CurrentMfrIndex get
            set
            {
                ViewState["CurrentMfrIndex"] = value;
            } // End CurrentMfrIndex set (int)
        } // End CurrentMfrIndex

        /// <summary>
        /// True while the component part fields render as text inputs. It reads false when unset.
        /// </summary>
        public bool EditingPart
        {
            get
            {
                object oEditingPart = ViewState["EditingPart"];
                if ( oEditingPart == null )
                    return false;
                else
                    return ( bool ) oEditingPart;
            } // End EditingPart get
            set
            {
                ViewState["EditingPart"] = value;
                // Setting one edit flag to true clears the other, so at most one panel is in edit
                // mode at a time. Setting a flag to false leaves the other flag as it was.
                if ( value == true )
                {
                    ViewState["EditingMfrPart"] = false;
                } // end if EditingPart = true
            } // End EditingPart set (bool)
        } // End EditingPart

        /// <summary>
        /// True while the manufacturer panel fields render as editable inputs, and false when
        /// unset. Its setter mirrors EditingPart, so turning it on turns part editing off.
        /// </summary>
        public bool EditingMfrPart
        {
            get
            {
                object oEditingMfrPart = ViewState["EditingMfrPart"];
                if ( oEditingMfrPart == null )
                    return false;
                else
                    return ( bool ) oEditingMfrPart;
            } // End EditingMfrPart get
            set
            {
                ViewState["EditingMfrPart"] = value;
                if ( value == true )
                {
                    ViewState["EditingPart"] = false;
                } // End if EditingMfrPart = true
            } // End EditingMfrPart set (bool)
        } // End EditingMfrPart

        /// <summary>
        /// Part number saved by NewPart just before the hidden field is emptied, so that
        /// CancelPartEdit can return to that part when the new-part form is abandoned.
        /// </summary>
        public string PrevPart
        {
            get
            {
                object oPrevPart = ViewState["PrevPart"];
                if ( oPrevPart == null )
                    return "";
                else
                    return ( string ) oPrevPart;
            } // End PrevPart get
            set
            {
                ViewState["PrevPart"] = value;
            } // End PrevPart set (string)
        } // End PrevPart

        /// <summary>
        /// CSS written into the manufacturer panel. OnPreRender copies mfrVisibilityCSS here at its
        /// end, and an empty string means the panel is shown.
        /// </summary>
        public string ManufacturerStyle
        {
            get
            {
                object oManufacturerStyle = ViewState["manufacturerStyle"];
                return ( oManufacturerStyle == null ) ? "" : (string)oManufacturerStyle;
            } // End ManufacturerStyle get
            set
            {
                ViewState["manufacturerStyle"] = value;
            } // End ManufacturerStyle set (string)
        } // End ManufacturerStyle

        /// <summary>
        /// CSS for the associated-parts grid, hidden by default. OnPreRender clears it only when
        /// more than one component part links to the selected manufacturer part.
        /// </summary>
        public string AssociatedPartsStyle
        {
            get
            {
                object oAssociatedPartsStyle = ViewState["associatedPartsStyle"];
                return ( oAssociatedPartsStyle == null ) ? "Display: none;" : (string)oAssociatedPartsStyle;
            } // End AssociatedPartsStyle get
            set
            {
                ViewState["associatedPartsStyle"] = value;
            } // End AssociatedPartsStyle set (string)
        } // End AssociatedPartsStyle

        /// <summary>
        /// Name of the table shown on the previous request. OnLoad compares it with the resolved
        /// table name, and a difference resets both indexes and selects the first part of the new
        /// table.
        /// </summary>
        public string TableName
        {
            get
            {
                object oTableName = ViewState["tableName"];
                return ( oTableName == null ) ? "" : (string)oTableName;
            } // End TableName get
            set
            {
                ViewState["tableName"] = value;
            } // End TableName set (string)
        } // End TableName

        #endregion // end Public Properties

        #region Declarations
        /// <summary>
        /// Prefixes that keep the four groups of inputs apart even when field ids repeat. pd_ is
        /// for component part fields, mfrpk_ for the hidden copies of the manufacturer key as
        /// loaded, mfr_ for the editable manufacturer fields and cmp_ for the
        /// component–manufacturer link fields.
        /// </summary>
        protected const string PART_PREFIX = "pd_";
        protected const string MFRPK_PREFIX = "mfrpk_";
        protected const string MFR_PREFIX = "mfr_";
        protected const string COMP_MFR_PREFIX = "cmp_";
        protected ComponentTable currentTable;
        /// <summary>
        /// Part numbers of the current table in display order. Each item has the part number as
        /// Text and its position as Value, and the list is rebuilt after any change that adds,
        /// removes or renames parts.
        /// </summary>
        protected ListItemCollection partNumberIDs;
        /// <summary>
        /// One inner list per manufacturer tab. In link-table mode each holds the manufacturer name
        /// at [0] and the manufacturer part number at [1]. Otherwise it holds the primary key
        /// values of each manufacturer definition, read from the component row.
        /// </summary>
        protected List<List<string>> mfrPartNumberIDs;
        /// <summary>
        /// Starts hidden on every request. OnPreRender clears it when it renders manufacturer data,
        /// and its final value then decides the tab column span.
        /// </summary>
        protected string mfrVisibilityCSS;

        protected string rohsVisibilityCSS;
        /// <summary>
        /// Shown only on the first GET that carries tmppartcreated=true, and cleared on every other
        /// request.
        /// </summary>
        protected const string TMP_PART_CREATED_MSG = "Temporary part created successfully.";
        /// <summary>
        /// These texts are placed inside a single-quoted JavaScript confirm call without escaping,
        /// so they must not contain an apostrophe.
        /// </summary>
        protected const string ASSIGN_PART_MSG = "This TMP part and all of its associated data will be removed from the CIS database. CIS users will be notified that the TMP part number has been mapped to the assigned part. This step is permanent and cannot be undone. Are you sure you want to assign to the selected part?";
        protected const string ASSOCIATED_MFR_MSG = "This manufacturer part is associated with more than one company part. Editing it will alter the data on all associated parts.";
        /// <summary>
        /// Build rules of the current table, reloaded on each request in OnLoad. They supply the
        /// Auto-Build buttons and the rule that a pressed button names.
        /// </summary>
        protected BuildRuleList buildRules;
        /// <summary>
        /// Set in OnLoad when the posted form contains the name of an Auto-Build button whose rule
        /// exists. CreateDoubleWidthDataTable reads them to fill the rule's target field with the
        /// built value.
        /// </summary>
        protected bool isRuleInvoked = false;
        protected BuildRule invokedRule;
        /// <summary>
        /// Permission flags filled by SetupPermissions at the start of every OnLoad. Each TMP flag
        /// is also true when the user holds the matching formal-part permission.
        /// </summary>
        private bool canEditAny = false;
        private bool canCreateAny = false;
        private bool canDeleteAny = false;
        private bool canEditTMP = false;
        private bool canCreateTMP = false;
        private bool canDeleteTMP = false;
        private bool canEditMFR = false;
        private bool canCreateMFR = false;
        private bool canDeleteMFR = false;
        #endregion

        #region Handlers

        /// <summary>
        /// Handles the loading of the page
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Must run first, because the rest of OnLoad, the postback handlers that run after
            // Load, and OnPreRender all read the permission flags.
            SetupPermissions();

            // Reset to hidden and empty on every request. OnPreRender then reads the error labels
            // to tell whether a handler in this same request failed validation.
            mfrVisibilityCSS = "Display: none;";
            rohsVisibilityCSS = "none";
            lblError.Text = "";
            lblMfrError.Text = "";

            // Subscribing here, during Load, still catches the table change, because ASP.NET
            // raises change events after Load. ChangeTable therefore runs after the reset logic
            // further down.
            DropDownList ddlTables = (DropDownList)Master.FindControl("Table");
            ddlTables.SelectedIndexChanged += new EventHandler(this.ChangeTable);

            // Check for temp part created
            if (GetParam("tmppartcreated") == "true" && !IsPostBack)
                partDataMessageLabel.Text = TMP_PART_CREATED_MSG;
            else
                partDataMessageLabel.Text = string.Empty;

            // Initialize the currentTable variable
            string selectedTableID;
            // The table id comes from the posted value of the master page dropdown. If that is
            // blank, it comes from a "table" parameter, as in a link from another page.
            if (ddlTables != null)
            {
                selectedTableID = GetParam(ddlTables.UniqueID);
                if (selectedTableID.Trim().Length == 0)
                    selectedTableID = GetParam("table");
            }
            else
            {
                selectedTableID = "";
            }

            // Falls back to the first configured table when no id was given or no id matches
            // exactly. For example, table=unknown shows the first table.
            if (selectedTableID.Trim().Length == 0)
                currentTable = Global.Configuration.ComponentTables[0];
            else
            {
                for (int i = 0; i < Global.Configuration.ComponentTables.Count; i++)
                {
                    if (Global.Configuration.ComponentTables[i].id.Equals(selectedTableID, StringComparison.InvariantCulture))
                    {
                        currentTable = Global.Configuration.ComponentTables[i];
                        break;
                    }
                }
                if (currentTable == null)
                    currentTable = Global.Configuration.ComponentTables[0];
            }

            // All posted field names, scanned below for a pressed Auto-Build button.
            string[] arrFormKeys = Request.Form.AllKeys;

            // Creat the build rules object
            buildRules = new BuildRuleList();
            // Rules must be loaded for the resolved table before the scan, because GetRuleByID
            // searches only this list.
            buildRules.Load(currentTable.id);
            isRuleInvoked = false;

            // Auto-Build buttons are submit inputs named cmdProcessRule_<id>, and only the pressed
            // one is posted. Splitting on "_" gives the id at index 1, so cmdProcessRule_12 gives
            // 12. A non-numeric id makes Convert.ToInt32 throw. If several keys match, the last
            // one with a known rule wins.
            for (int i = 0; i < arrFormKeys.GetUpperBound(0) + 1; i++)
            {
                if (arrFormKeys[i].StartsWith("cmdProcessRule_"))
                {
                    string[] arrKeyParts = arrFormKeys[i].Split("_".ToCharArray());
                    long ruleID = Convert.ToInt32(arrKeyParts[1]);
                    invokedRule = buildRules.GetRuleByID(ruleID);
                    if (invokedRule != null)
                    {
                        isRuleInvoked = true;
                    }
                }
            }

            // Loaded now so that handlers running after Load, such as ChangePage, can index into
            // it, and so that the table-switch check can pick the first part.
            partNumberIDs = GetPartNumberIDList();
            // Starts empty on every request and is filled by FillManufacturerPNList during
            // rendering or inside handlers.
            mfrPartNumberIDs = new List<List<string>>();

            // On a first GET with originalpartnumber, that part is selected and TableName is
            // recorded, so the check below does not replace the part with the first one.
            string selectedPartNumber = GetParam("originalpartnumber");
            if (!IsPostBack && selectedPartNumber.Length > 0)
            {
                OriginalPartNumber.Value = selectedPartNumber;
                TableName = currentTable.name;

                this.Title = "SYDALIX CIP - " + currentTable.name;
            }

            // True on a table switch and also on a first visit without originalpartnumber, since
            // TableName is then empty. Both indexes reset, and the first part is shown, or nothing
            // when the table has no parts.
            if (TableName.Equals(currentTable.name) == false)
            {
                CurrentIndex = 0;
                CurrentMfrIndex = 0;
                TableName = currentTable.name;
                this.Title = "SYDALIX CIP - " + currentTable.name;

                if (partNumberIDs.Count > 0)
                    OriginalPartNumber.Value = partNumberIDs[0].Text;
                else
                {
                    PrevPart = "";
                    OriginalPartNumber.Value = "";
                }
            }

            // History buttons are hidden when the configured product is "cip", compared ignoring
            // case.
            if (CIPProperties.Product.Equals("cip", StringComparison.InvariantCultureIgnoreCase))
            {
                this.historyLinkButton.Visible = false;
                this.mfrHistoryLinkButton.Visible = false;
            }


            // Raises the page Load event for any other subscribers.
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the pre rendering of the page
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // The recover flags make the repeaters show the posted values instead of the stored
            // ones, so the user's input survives a validation error or an Auto-Build postback.
            bool recoverPartControl = false;
            bool recoverMfrControl = false;
            bool isNewPart = false;

            string currentPartNumber = OriginalPartNumber.Value, mfrManu, mfrPN;
            List<string> mfrPrimaryKeyList;
            List<object> mfrPrimaryValueList;
            // Checked before any handler-driven change is rendered, using the part number the
            // handlers left in the hidden field.
            bool isTMPPart = Global.dbAdapter.IsTemporaryPart(currentPartNumber);

            // Rebuilds the part dropdown and realigns CurrentIndex with the part number the
            // handlers may have changed, such as after add, delete or rename.
            ResetPageIndexList(currentPartNumber);

            // An empty part number opens the new-part form only for users who may create parts.
            // Without that permission, the existing-part path runs with an empty number.
            if (currentPartNumber.Length <= 0 && (canCreateAny || canCreateTMP))
            {
                EditingPart = true;
                isNewPart = true;
            }
            // Runs after ResetPageIndexList so the link targets are based on the realigned
            // CurrentIndex.
            SetupPartNavigation();


            // lblError was cleared in OnLoad, so any text here was set by a handler in this
            // request, meaning a part save was rejected. An Auto-Build press also keeps the posted
            // values so that the rule can use them.
            if (EditingPart && lblError.Text.Length > 0)
            {
                recoverPartControl = true;
            }
            else if (isRuleInvoked == true)
            {
                recoverPartControl = true;
            }

            if (!isNewPart)
            {
                // The assign-TMP controls appear only for TMP parts and only for users with formal
                // create permission.
                if (isTMPPart == true && canCreateAny)
                {
                    SetupAssignTMPPart(currentPartNumber);
                }
                else
                {
                    temp_part_controls.Visible = false;
                }

                // If the part row is missing, the hidden field is cleared so the next request
                // treats the page as having no part selected.
                System.Data.DataTable drComponent = Global.dbAdapter.GetComponentPart(currentPartNumber, currentTable.id);
                if (drComponent.Rows.Count > 0)
                {
                    // Renders the part panel from the stored row, or from posted values when
                    // recovering. The manufacturer tab list is filled from the same row before the
                    // tab headers are built.
                    rPartData.DataSource = CreateDoubleWidthDataTable(currentTable.fields, drComponent, PART_PREFIX, EditingPart, recoverPartControl);

                    FillManufacturerPNList(drComponent);
                    rMfrPartIndex.DataSource = this.CreateTabHeaderDataTable(mfrPartNumberIDs, CurrentMfrIndex);                    
                }
                else
                {
                    OriginalPartNumber.Value = "";
                }

                // lblMfrError was also cleared in OnLoad, so text here means a manufacturer save
                // in this request failed, and the posted manufacturer values are shown again.
                if (EditingMfrPart && lblMfrError.Text.Length > 0)
                {
                    recoverMfrControl = true;
                }
                
                // An index inside the tab list selects an existing manufacturer part. An index at
                // or past the count falls through to the add branch below.
                if (mfrPartNumberIDs.Count > 0 && CurrentMfrIndex < mfrPartNumberIDs.Count)
                {
                    // In link-table mode, manufacturer parts are separate records joined to
                    // component parts. Otherwise, the manufacturer columns live on the component
                    // row itself.
                    if (Global.Configuration.ManufacturerTable.UsesTable)
                    {
                        ManufacturerTable mfrTable = Global.Configuration.ManufacturerTable;
                        mfrManu = mfrPartNumberIDs[CurrentMfrIndex][0];
                        mfrPN = mfrPartNumberIDs[CurrentMfrIndex][1];

                        mfrPrimaryKeyList = new List<string>();
                        mfrPrimaryValueList = new List<object>();

                        // Build an array of the primary key fields
                        mfrPrimaryKeyList.Add(Global.Configuration.ManufacturerNameField);
                        mfrPrimaryValueList.Add(mfrManu);

                        mfrPrimaryKeyList.Add(Global.Configuration.ManufacturerPartNumberField);
                        mfrPrimaryValueList.Add(mfrPN);

                        // Creates a record holding only the two key fields when a link entry
                        // points to a manufacturer part that does not exist, so the read below
                        // finds a row.
                        if (Global.dbAdapter.DoesManufactuerPartExist(mfrManu, mfrPN) == false)
                        {
                            Global.dbAdapter.CreateManufacturerPart(mfrPrimaryKeyList, mfrPrimaryValueList);
                        }

                        // drComponent now holds the manufacturer record instead of the component
                        // row.
                        drComponent = Global.dbAdapter.GetManufacturerPart(mfrManu, mfrPN);

                        if (drComponent.Rows.Count > 0)
                        {
                            mfrVisibilityCSS = "";
                            // The mfrpk_ inputs carry the name and part number as loaded. Update,
                            // remove and history then know which record to target even after the
                            // editable mfr_ copies are changed.
                            rMfrPkInfo.DataSource = CreateOrigInfoDataTable(mfrTable.PrimaryKeyFields, drComponent, MFRPK_PREFIX, recoverMfrControl);
                            rMfrPkInfo.DataBind();
                            rMfrPartData.DataSource = CreateDoubleWidthDataTable(mfrTable.Fields, drComponent, MFR_PREFIX, EditingMfrPart, recoverMfrControl);
                            rMfrPartData.DataBind();
                        }

                        // The link-table fields section is shown only when such a table is
                        // configured with at least one field. Otherwise its header, repeater and
                        // spacer rows are hidden.
                        if (Global.Configuration.ComponentManufacturerPartTable != null && Global.Configuration.ComponentManufacturerPartTable.Fields.Count > 0)
                        {
                            ComponentManufacturerPartTable compMfrTable = Global.Configuration.ComponentManufacturerPartTable;
                            compMfrPartDataHeaderTableRow.Visible = true;
                            compMfrPartDataRepeater.Visible = true;
                            compMfrPartDataSpacerTableRow.Visible = true;

                            // Reads the extra fields stored on the link between this component
                            // part and this manufacturer part. Nothing is bound when no link row
                            // is found.
                            drComponent = Global.dbAdapter.GetComponentManufactuerPartData(currentPartNumber, mfrManu, mfrPN);
                            if (drComponent.Rows.Count > 0)
                            {
                                compMfrPartDataRepeater.DataSource = CreateDoubleWidthDataTable(compMfrTable.Fields, drComponent, COMP_MFR_PREFIX, EditingMfrPart, recoverMfrControl);
                                compMfrPartDataRepeater.DataBind();
                            }
                        }
                        else
                        {
                            compMfrPartDataHeaderTableRow.Visible = false;
                            compMfrPartDataRepeater.Visible = false;
                            compMfrPartDataSpacerTableRow.Visible = false;
                        }


                        // Loads every component part linked to this manufacturer part. The row
                        // filter hides the current part in the grid, but Rows.Count still counts
                        // unfiltered rows, so a count above 1 means at least one other part shares
                        // it. For example, two linked parts give a count of 2, the grid shows one
                        // row and Edit asks for confirmation first.
                        drComponent = Global.dbAdapter.GetComponentPartAndCategoriesWithManufacturerPart(
                                                            mfrPartNumberIDs[CurrentMfrIndex][0], mfrPartNumberIDs[CurrentMfrIndex][1]);
                        System.Data.DataView associatedView = drComponent.DefaultView;
                        // Single quotes in the part number are doubled to fit the DataView
                        // filter's string-literal syntax.
                        associatedView.RowFilter = "[" + Global.Configuration.ComponentPartNumberField + "] <> '" + 
                            currentPartNumber.Replace("'", "''") + "'";

                        if (drComponent.Rows.Count > 1)
                        {
                            AssociatedPartsStyle = "";
                            cmdEditMfrPart.OnClientClick = "return confirm('" + ASSOCIATED_MFR_MSG + "')";
                        }
                        else
                        {
                            AssociatedPartsStyle = "Display: none;";
                            cmdEditMfrPart.OnClientClick = null;
                        }
                        tableAssociatedParts.DataSource = drComponent;
                        tableAssociatedParts.DataBind();


                    }
                    else
                    {
                        // In column mode, drComponent still holds the component row read above,
                        // and each tab is one manufacturer definition of the current table, picked
                        // by the tab index.
                        ManufacturerTable mfrTable = currentTable.manufacturers[CurrentMfrIndex];
                        mfrVisibilityCSS = "";
                        rMfrIndexInfo.DataSource = CreateOrigInfoDataTable(mfrTable.PrimaryKeyFields, drComponent, MFRPK_PREFIX, recoverMfrControl);
                        rMfrIndexInfo.DataBind();
                        rMfrPartData.DataSource = CreateDoubleWidthDataTable(mfrTable.Fields, drComponent, MFR_PREFIX, EditingMfrPart, recoverMfrControl);
                        rMfrPartData.DataBind();
                    }
                }
                else if (canCreateMFR == true && CurrentMfrIndex >= mfrPartNumberIDs.Count)
                {
                    AssociatedPartsStyle = "Display: none;";
                    tableAssociatedParts.DataSource = null;
                    tableAssociatedParts.DataBind();

                    // The add form opens straight into edit mode, unless the part panel is being
                    // edited.
                    if (this.EditingPart == false)
                        this.EditingMfrPart = true;

                    ManufacturerTable mfrTable = Global.Configuration.ManufacturerTable;
                    mfrVisibilityCSS = "";
                    // With no data set, the key inputs stay empty unless posted values are being
                    // recovered.
                    rMfrPkInfo.DataSource = CreateOrigInfoDataTable(mfrTable.PrimaryKeyFields, null, MFRPK_PREFIX, recoverMfrControl);
                    rMfrPkInfo.DataBind();
                    // The add form lists only the key fields. AddMfrPart still reads every
                    // editable field, and those missing from the form read as empty strings
                    // through GetParam.
                    rMfrPartData.DataSource = CreateDoubleWidthDataTable(mfrTable.PrimaryKeyFields, null, MFR_PREFIX, EditingMfrPart, recoverMfrControl);
                    rMfrPartData.DataBind();
                }
            }
            else
            {
                // New part: an empty form built from the table schema, with no TMP assign
                // controls.
                rPartData.DataSource = CreateDoubleWidthDataTable(currentTable.fields, null, PART_PREFIX, EditingPart, recoverPartControl);
                temp_part_controls.Visible = false;
                cmdAssignTmpPrt.Visible = false;
            }

            // Bound here, after every branch has set its data source, including the branch that
            // leaves it unset.
            rPartData.DataBind();
            rMfrPartIndex.DataBind();

            ManufacturerStyle = mfrVisibilityCSS;

            // The tab header spans one column per manufacturer tab plus one more, and one further
            // column for the add tab when the user may create manufacturer parts. For example, 3
            // tabs with create permission give 5.
            if (mfrVisibilityCSS.Length == 0)
            {
                if (canCreateMFR == true)
                {
                    manufacturerTab.ColSpan = mfrPartNumberIDs.Count + 2;
                }
                else
                {
                    manufacturerTab.ColSpan = mfrPartNumberIDs.Count + 1;

                }
            }

            // Runs last because the button choice depends on edit flags that may have changed
            // above, such as EditingMfrPart on the add tab.
            SetupEditButtons(isNewPart, isTMPPart);
            base.OnPreRender(e);
        }

        #endregion

        #region Utility Functions

        protected void SetupPermissions()
        {
            // The request principal must be a CIPPrinciple, and the cast throws
            // InvalidCastException for any other principal type.
            CIPPrinciple user = ((CIPPrinciple)User);

            // Each TMP permission is also granted by the matching formal-part permission, so
            // formal rights imply TMP rights. The Any flags require the formal permission.
            canEditTMP = user.HasPermission(CIPPermission.EditTMPParts) ||
                        user.HasPermission(CIPPermission.EditFormalParts);
            canCreateTMP = user.HasPermission(CIPPermission.CreateTMPParts) ||
                        user.HasPermission(CIPPermission.CreateFormalParts);
            canDeleteTMP = user.HasPermission(CIPPermission.DeleteTMPParts) ||
                        user.HasPermission(CIPPermission.DeleteFormalParts);
            canEditAny = user.HasPermission(CIPPermission.EditFormalParts);
            canCreateAny = user.HasPermission(CIPPermission.CreateFormalParts);
            canDeleteAny = user.HasPermission(CIPPermission.DeleteFormalParts);
            canEditMFR = user.HasPermission(CIPPermission.EditManufacturerParts);
            canCreateMFR = user.HasPermission(CIPPermission.AddManufacturerParts);
            canDeleteMFR = user.HasPermission(CIPPermission.DeleteManufacturerParts);
        }

        /// <summary>
        /// Fills the assign-target dropdown and hides the assign controls when no target is
        /// available. The confirm text is wired onto the button first.
        /// </summary>
        private void SetupAssignTMPPart(string originalPartNumber)
        {
            cmdAssignTmpPrt.OnClientClick = "return confirm('" + ASSIGN_PART_MSG + "')";

            ddlAssignPartNumber.Items.Clear();
            List<string> activeTmpPartNumbers = Global.dbAdapter.GetActiveTMPPartNumbers();
            // Targets are every part of this table except the current part and except any part
            // number that is itself an active TMP part.
            for (int i = 0; i < partNumberIDs.Count; i++)
            {
                if (partNumberIDs[i].Text.Equals(originalPartNumber) == false &&
                    activeTmpPartNumbers.Contains(partNumberIDs[i].Text) == false)
                {
                    ddlAssignPartNumber.Items.Add(partNumberIDs[i]);
                }
            }

            if (ddlAssignPartNumber.Items.Count < 1)
            {
                temp_part_controls.Visible = false;
                cmdAssignTmpPrt.Visible = false;
            }
            else
            {
                temp_part_controls.Visible = true;
                cmdAssignTmpPrt.Visible = true;
            }
        }

        /// <summary>
        /// Each link's CommandArgument holds its target list index, which ChangePage parses. For
        /// example, with CurrentIndex 0 of 5 parts, Previous gets -1 but is disabled, Next gets 1
        /// and Last gets 4.
        /// </summary>
        private void SetupPartNavigation()
        {
            FirstLink.CommandArgument = "0";
            PreviousLink.CommandArgument = Convert.ToString(CurrentIndex - 1);
            NextLink.CommandArgument = Convert.ToString(CurrentIndex + 1);
            LastLink.CommandArgument = Convert.ToString(partNumberIDs.Count - 1);

            if (CurrentIndex == 0)
            {
                FirstLink.Enabled = false;
                PreviousLink.Enabled = false;
            }
            else
            {
                FirstLink.Enabled = true;
                PreviousLink.Enabled = true;
            }
            // An empty list makes Last's target -1, but both Next and Last are disabled because 0
            // >= -1.
            if (CurrentIndex >= (partNumberIDs.Count - 1))
            {
                NextLink.Enabled = false;
                LastLink.Enabled = false;
            }
            else
            {
                NextLink.Enabled = true;
                LastLink.Enabled = true;
            }
        }

        /// <summary>
        /// Hides every part and manufacturer button, then shows only those that fit the current
        /// mode and the user's permissions. The add tab counts as a new manufacturer part.
        /// </summary>
        private void SetupEditButtons(bool isNewPart, bool isTMPPart)
        {
            bool isNewMfr = CurrentMfrIndex == mfrPartNumberIDs.Count;

            this.cmdEditPart.Visible = false;
            this.cmdDeletePart.Visible = false;
            this.cmdNewPart.Visible = false;
            this.cmdCopyAsTemp.Visible = false;
            this.cmdAddWithNewPN.Visible = false;
            this.cmdAssignNextPN.Visible = false;
            this.cmdUpdatePart.Visible = false;
            this.cmdCancelPartUpdate.Visible = false;
            this.cmdAddPart.Visible = false;
            this.cmdAddAsTmp.Visible = false;

            this.cmdEditMfrPart.Visible = false;
            this.cmdRemoveMfrPart.Visible = false;
            this.cmdUpdateMfrPart.Visible = false;
            this.cmdCancelMfrPartUpdate.Visible = false;
            this.cmdAddMfrPart.Visible = false;

            if (EditingPart == true)
            {
                // New part form: Cancel always shows. Add, and Add-with-next-number when
                // incremental numbering is on, need formal create permission. Add-as-TMP also
                // works with TMP create permission.
                if (isNewPart == true) //New Part
                {
                    this.cmdCancelPartUpdate.Visible = true;
                    if (canCreateAny == true)
                    {
                        this.cmdAddPart.Visible = true;
                        this.cmdAddWithNewPN.Visible = Global.Configuration.IncrementalPNEnabled;
                    }
                    if (canCreateAny == true || canCreateTMP == true)
                        this.cmdAddAsTmp.Visible = true;
                }
                else if (canEditAny == true || (canEditTMP == true && isTMPPart))
                {
                    this.cmdUpdatePart.Visible = true;
                    this.cmdCancelPartUpdate.Visible = true;
                }
            }
            else
            {
                // View mode: each button needs its own permission, and the TMP permissions count
                // only when the shown part is a TMP part.
                if (canEditAny == true || (canEditTMP == true && isTMPPart == true))
                    this.cmdEditPart.Visible = true;
                // Giving a TMP part the next formal number needs formal edit permission and
                // incremental numbering.
                if (canEditAny == true && isTMPPart == true)
                {
                    this.cmdAssignNextPN.Visible = Global.Configuration.IncrementalPNEnabled;
                }
                if (canDeleteAny == true || (canDeleteTMP == true && isTMPPart == true))
                    this.cmdDeletePart.Visible = true;
                // New and Copy-as-TMP appear for anyone who may create any kind of part.
                if (canCreateAny == true || canCreateTMP == true)
                {
                    this.cmdNewPart.Visible = true;
                    this.cmdCopyAsTemp.Visible = true;
                }
            }

            if (EditingMfrPart == true)
            {
                // The add tab in edit mode shows only Add, without a Cancel button.
                if (isNewMfr == true)
                {
                    this.cmdAddMfrPart.Visible = true;
                }
                else
                {
                    // Cancel shows even without edit permission, so the user can still leave
                    // manufacturer edit mode.
                    if (canEditMFR == true)
                        this.cmdUpdateMfrPart.Visible = true;
                    this.cmdCancelMfrPartUpdate.Visible = true;
                }
            }
            else
            {
                if (canEditMFR == true)
                    this.cmdEditMfrPart.Visible = true;
                // Remove is not offered on the add tab, since no manufacturer part is selected
                // there.
                if (canDeleteMFR == true && isNewMfr == false)
                    this.cmdRemoveMfrPart.Visible = true;
            }

            // Sets the button the Enter key submits. Part editing takes precedence, choosing
            // Update for an existing part and Add for a new one, before manufacturer editing.
            if (EditingPart == true && isNewPart == false)
            {
                this.Page.Form.DefaultButton = this.cmdUpdatePart.UniqueID;
            }
            else if (EditingPart == true)
            {
                this.Page.Form.DefaultButton = this.cmdAddPart.UniqueID;
            }
            else if (EditingMfrPart == true)
            {
                this.Page.Form.DefaultButton = this.cmdUpdateMfrPart.UniqueID;
            }
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Handles the initialization of all components on the page
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Rebuilds mfrPartNumberIDs from the first row of parentRecord, so callers must pass a
        /// table with at least one row. The list stays empty when the current table defines no
        /// manufacturers, even in link-table mode.
        /// </summary>
        protected void FillManufacturerPNList(DataTable parentRecord)
        {
            mfrPartNumberIDs.Clear();

            if (currentTable.manufacturers.Count > 0)
            {
                if (Global.Configuration.ManufacturerTable.UsesTable)
                {
                    // In link-table mode, the links are looked up by the part number taken from
                    // the row. A link dictionary lacking either configured key field makes the
                    // indexer throw KeyNotFoundException.
                    string compPart = parentRecord.Rows[0][Global.Configuration.ComponentPartNumberField].ToString();
                    List<Dictionary<string, string>> linkTableData = Global.dbAdapter.GetManufacturerPartsForComponentPart(compPart);
                    foreach (Dictionary<string, string> mfrData in linkTableData)
                    {
                        List<string> manufacturerPart = new List<string>();
                        manufacturerPart.Add(mfrData[Global.Configuration.ManufacturerNameField]);
                        manufacturerPart.Add(mfrData[Global.Configuration.ManufacturerPartNumberField]);
                        mfrPartNumberIDs.Add(manufacturerPart);
                    }
                }
                else
                {
                    // In column mode, each manufacturer definition becomes one tab, whose keys are
                    // that definition's primary key columns read from the component row.
                    for (int j = 0; j < currentTable.manufacturers.Count; j++)
                    {
                        ManufacturerTable mfrTable = currentTable.manufacturers[j];
                        List<string> mfrKeys = new List<string>();
                        for (int i = 0; i < mfrTable.PrimaryKeyFields.Count; i++) 
                        {
                            mfrKeys.Add(parentRecord.Rows[0][mfrTable.PrimaryKeyFields[i].id].ToString());
                        }
                        mfrPartNumberIDs.Add(mfrKeys);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after OnLoad has already reset the indexes for the new table, and also leaves both
        /// edit modes.
        /// </summary>
        protected void ChangeTable(object sender, EventArgs e)
        {
            EditingPart = false;
            EditingMfrPart = false;
            CurrentMfrIndex = 0;
        }

        /// <summary>
        /// The sender's ToString() is compared with the full Button type name. Any other sender is
        /// treated as the page dropdown, whose item values are list positions.
        /// </summary>
        protected void ChangePage(object sender, EventArgs e)
        {
            string senderType = sender.ToString();
            if (senderType == "System.Web.UI.WebControls.Button")
            { //Sender is a button
                CurrentIndex = Int32.Parse((sender as Button).CommandArgument);
            }
            else
            { //Sender is a dropdownlist
                CurrentIndex = Int32.Parse((sender as DropDownList).SelectedValue);
            }
            // Indexes the list loaded in OnLoad, before any change in this request. The new part
            // is rendered by OnPreRender.
            OriginalPartNumber.Value = partNumberIDs[CurrentIndex].Text;

            EditingPart = false;
            EditingMfrPart = false;
            CurrentMfrIndex = 0;
        }

        /// <summary>
        /// Only LinkButton senders change the tab. Their CommandArgument is the tab index set by
        /// MfrDataBound. Both edit modes end either way.
        /// </summary>
        protected void ChangeMfrIndex(object sender, EventArgs e)
        {
            string senderType = sender.ToString();
            if (senderType == "System.Web.UI.WebControls.LinkButton")
            { //Sender is a button
                CurrentMfrIndex = Int32.Parse((sender as LinkButton).CommandArgument);
            }
            EditingPart = false;
            EditingMfrPart = false;
        }

        /// <summary>
        /// Copies each tab row's TabIndex into its link's CommandArgument for ChangeMfrIndex to
        /// parse.
        /// </summary>
        protected void MfrDataBound(Object sender, RepeaterItemEventArgs e)
        {
            LinkButton lcmdTabLink = ((LinkButton)e.Item.FindControl("lcmdMfrPartIndex"));
            lcmdTabLink.CommandArgument = GetDataColumn(e.Item.DataItem, "TabIndex");
        }

        /// <summary>
        /// Deletes the shown part, then selects a neighbour by keeping the same index clamped to
        /// the shortened list. For example, deleting index 2 of 3 parts selects index 1. Deleting
        /// the only part gives -1 and an empty part number.
        /// </summary>
        protected void DeletePart(object sender, EventArgs e)
        {
            string originalPartNumber = OriginalPartNumber.Value;
            SitePreferences sitePreferences = new SitePreferences();
            EditingPart = false;
            EditingMfrPart = false;
            // Remove the record from the database
            Global.dbAdapter.DeleteComponentPart(originalPartNumber, currentTable.id);

            // The notification object is created only when email is enabled in the site
            // preferences, and no reference to it is kept.
            if (sitePreferences.EmailEnabled)
            {
                new SYDALIX.CIP.DeleteEmail( User.Identity.Name, "Delete", originalPartNumber);
            }
            partNumberIDs = GetPartNumberIDList();
            //Reset Page number properties
            if (CurrentIndex >= partNumberIDs.Count)
            {
                CurrentIndex = partNumberIDs.Count - 1;
            }
            if (CurrentIndex >= 0)
            {
                OriginalPartNumber.Value = partNumberIDs[CurrentIndex].Text;
            }
            else
            {
                OriginalPartNumber.Value = "";
            }
            CurrentMfrIndex = 0;
        }

        /// <summary>
        /// Switches to manufacturer editing. The EditingMfrPart setter already clears part editing.
        /// </summary>
        protected void EditMfrPart(object sender, EventArgs e)
        {
            EditingPart = false;
            EditingMfrPart = true;
        }

        /// <summary>
        /// Leaves manufacturer edit mode without saving. OnPreRender then shows the stored values
        /// again.
        /// </summary>
        protected void CancelMfrPartEdit(object sender, EventArgs e)
        {
            EditingMfrPart = false;
        }

        /// <summary>
        /// Acts only in link-table mode. It rejects blank required key fields, rejects a
        /// manufacturer part already linked to this part, creates the manufacturer record if it is
        /// absent, adds the link with any link-table fields, and then selects the new tab.
        /// </summary>
        protected void AddMfrPart()
        {
            bool recoverMfrControl = false;
            bool associationAlreadyExists = false;

            string currentPartNumber = OriginalPartNumber.Value;
            List<string> fieldNameList = new List<string>();
            List<object> fieldValueList = new List<object>();

            if (Global.Configuration.ManufacturerTable.UsesTable)
            {
                ManufacturerTable mfrTable = Global.Configuration.ManufacturerTable;
                lblMfrError.Text = "";

                for (int i = 0; i < mfrTable.Fields.Count; i++)
                {
                    if (mfrTable.Fields[i].isEditable == true)
                    {
                        string fieldValue = GetParam(ConvertFieldIdToHtmlId(mfrTable.Fields[i].id, MFR_PREFIX)).Trim();
                        // A field is required here only when it is editable, part of the
                        // manufacturer primary key and not nullable. Every such blank field adds
                        // its own message.
                        if (mfrTable.PrimaryKeyFields.HasField(mfrTable.Fields[i]) && fieldValue.Trim().Length == 0 &&
                            mfrTable.Fields[i].allowsNull == false)
                        {
                            lblMfrError.Text += mfrTable.Fields[i].name + " can not be blank. ";
                            recoverMfrControl = true;
                        }

                    }
                }


                if (recoverMfrControl == false)
                {
                    string manufacturer = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerNameField, MFR_PREFIX)).Trim();
                    string manufacturerPN = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerPartNumberField, MFR_PREFIX)).Trim();
                    List<Dictionary<string, string>> linkTableData = Global.dbAdapter.GetManufacturerPartsForComponentPart(currentPartNumber);

                    // Existing links are matched on name and part number ignoring case under the
                    // current culture, so "ACME X1" duplicates "acme x1".
                    foreach (Dictionary<string, string> mfrDictionary in linkTableData)
                    {
                        if (mfrDictionary[Global.Configuration.ManufacturerNameField].Equals(
                            manufacturer, StringComparison.CurrentCultureIgnoreCase) &&
                            mfrDictionary[Global.Configuration.ManufacturerPartNumberField].Equals(
                            manufacturerPN, StringComparison.CurrentCultureIgnoreCase))
                        {
                            associationAlreadyExists = true;
                        }
                    }

                    if (associationAlreadyExists == false)
                    {
                        // An existing manufacturer record is reused unchanged, so the posted
                        // non-key values are written only when the record is new.
                        if (Global.dbAdapter.DoesManufactuerPartExist(manufacturer, manufacturerPN) == false)
                        {
                            for (int i = 0; i < mfrTable.Fields.Count; i++)
                            {
                                if (mfrTable.Fields[i].isEditable == true)
                                {
                                    fieldNameList.Add(mfrTable.Fields[i].id);
                                    string fieldValue = GetParam(ConvertFieldIdToHtmlId(mfrTable.Fields[i].id, MFR_PREFIX)).Trim();
                                    // A blank value in a nullable field is stored as DBNull, while
                                    // in a non-nullable field it is stored as an empty string. The
                                    // same rule is used on every write on this page.
                                    if (mfrTable.Fields[i].allowsNull == true && fieldValue.Length == 0)
                                        fieldValueList.Add(DBNull.Value);
                                    else
                                        fieldValueList.Add(fieldValue);
                                }
                            }
                            Global.dbAdapter.CreateManufacturerPart(fieldNameList, fieldValueList);
                        }

                        // The lists are nulled and stay null when no link-table fields are
                        // configured, and are passed that way to
                        // AddManufacturerPartToComponentPart.
                        fieldNameList = null;
                        fieldValueList = null;

                        if (Global.Configuration.ComponentManufacturerPartTable != null && Global.Configuration.ComponentManufacturerPartTable.Fields.Count > 0)
                        {
                            fieldNameList = new List<string>();
                            fieldValueList = new List<object>();
                            foreach (DataField compField in Global.Configuration.ComponentManufacturerPartTable.Fields)
                            {
                                fieldNameList.Add(compField.id);
                                string fieldValue = GetParam(ConvertFieldIdToHtmlId(compField.id, COMP_MFR_PREFIX)).Trim();
                                if (compField.allowsNull == true && fieldValue.Length == 0)
                                    fieldValueList.Add(DBNull.Value);
                                else
                                    fieldValueList.Add(fieldValue);
                            }
                        }

                        Global.dbAdapter.AddManufacturerPartToComponentPart(currentPartNumber, manufacturer, manufacturerPN,
                                                                            fieldNameList, fieldValueList);

                        SitePreferences SP = new SitePreferences();
                        if (SP.EmailEnabled)
                        {
                            new InsertEmail(User.Identity.Name, "ManuAdd", currentPartNumber, manufacturer, manufacturerPN);
                        }

                        // Re-reads the links to find the new one with the same case-insensitive
                        // match. If none matches, mfrIndex ends equal to the count, which selects
                        // the add tab.
                        linkTableData = Global.dbAdapter.GetManufacturerPartsForComponentPart(currentPartNumber);
                        int mfrIndex;
                        for (mfrIndex = 0; mfrIndex < linkTableData.Count; mfrIndex++)
                        {

                            bool match = true;
                            string oldManufacturer = "";
                            string oldManufacturerPN = "";
                            string newManufacturer = "";
                            string newManufacturerPN = "";

                            Dictionary<string, string> mfrData = linkTableData[mfrIndex];
                            oldManufacturer = mfrData[Global.Configuration.ManufacturerNameField].Trim();
                            newManufacturer = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerNameField, MFR_PREFIX)).Trim();
                            oldManufacturerPN = mfrData[Global.Configuration.ManufacturerPartNumberField].Trim();
                            newManufacturerPN = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerPartNumberField, MFR_PREFIX)).Trim();

                            if (!oldManufacturer.Equals(newManufacturer, StringComparison.CurrentCultureIgnoreCase) ||
                                !oldManufacturerPN.Equals(newManufacturerPN, StringComparison.CurrentCultureIgnoreCase))
                            {
                                match = false;
                            }
                            if (match == true)
                            {
                                break;
                            }
                        }
                        CurrentMfrIndex = mfrIndex;

                        EditingMfrPart = false;
                    }
                    else
                        lblMfrError.Text += "Manufactuer part already associated to part.";
                }

            }
        }

        /// <summary>
        /// Refreshes mfrPartNumberIDs before removing, so the index adjustment below uses the count
        /// as it was before removal. The link to remove is identified by the hidden mfrpk_ key
        /// values.
        /// </summary>
        protected void RemoveMfrPart(object sender, EventArgs e)
        {
            string currentPartNumber = OriginalPartNumber.Value;

            DataTable drComponent = Global.dbAdapter.GetComponentPart(currentPartNumber, currentTable.id);
            if (drComponent.Rows.Count > 0)
            {
                FillManufacturerPNList(drComponent);
            }
            else
            {
                lblMfrError.Text = "Unable to open parent part record to retrieve required information.";
                return;
            }

            string manufacturerName = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerNameField, MFRPK_PREFIX)).Trim();
            string manufacturerPartNumber = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerPartNumberField, MFRPK_PREFIX)).Trim();

            Global.dbAdapter.DeleteManufacturerPartFromComponentPart(currentPartNumber, manufacturerName,
                                                                     manufacturerPartNumber);

            SitePreferences SP = new SitePreferences();
            if (SP.EmailEnabled)
            {
                // The notification reads the posted values under fixed input names rather than
                // names built from the configured manufacturer fields.
                new DeleteEmail(User.Identity.Name, "ManuDelete", currentPartNumber, GetParam("mfr_Manufacturer"), GetParam("mfr_Manufacturer_PN"));
            }
            // If the last tab was removed and it was not the only one, the selection steps back
            // one tab. For example, removing tab 2 of 3 selects tab 1. Otherwise the index stays,
            // and the next tab moves into place.
            if (CurrentMfrIndex == mfrPartNumberIDs.Count - 1 &&
                CurrentMfrIndex > 0) 
            {
                CurrentMfrIndex -= 1;
            }
            EditingMfrPart = false;
        }

        /// <summary>
        /// Validates the posted manufacturer fields, then either hands off to AddMfrPart for the
        /// add tab or writes only the changed fields. A change of name or part number is refused
        /// when the new key already exists.
        /// </summary>
        protected void UpdateMfrPart(object sender, EventArgs e)
        {
            bool recoverMfrControl = false;
            bool updateMfr = true;
            bool updateAssociation = false;
            ManufacturerTable mfrTable = null;
            string currentPartNumber = OriginalPartNumber.Value;
            string oldManufacturerName = "", oldManufacturerPN = "", newManufacturerName = "",
                   newManufacturerPN = "";
            List<string> fieldNameList = new List<string>();
            List<object> fieldValueList = new List<object>();
            List<string> fieldNameList2 = new List<string>();
            List<object> fieldValueList2 = new List<object>();

            // The manufacturer schema is either the shared manufacturer table or the tab's
            // definition on the current table, and the validation below runs against it.
            if (Global.Configuration.ManufacturerTable.UsesTable)
            {
                mfrTable = Global.Configuration.ManufacturerTable;
            }
            else
            {
                mfrTable = currentTable.manufacturers[CurrentMfrIndex];
            }

            lblMfrError.Text = "";


            for (int i = 0; i < mfrTable.Fields.Count; i++)
            {
                if (mfrTable.Fields[i].isEditable == true)
                {
                    string fieldValue = GetParam(ConvertFieldIdToHtmlId(mfrTable.Fields[i].id, MFR_PREFIX)).Trim();
                    // The same required-key rule as AddMfrPart. A failure skips every write and
                    // leaves edit mode on, so the posted values render again.
                    if (mfrTable.PrimaryKeyFields.HasField(mfrTable.Fields[i]) && fieldValue.Trim().Length == 0 && 
                        mfrTable.Fields[i].allowsNull == false)
                    {
                        lblMfrError.Text += mfrTable.Fields[i].name + " can not be blank. ";
                        recoverMfrControl = true;
                    }
                }
            }

            if (recoverMfrControl == false)
            {
                // Refreshes the tab list so the add-tab check compares against the current links.
                // If the part row is gone, the error replaces any earlier text.
                DataTable drComponent = Global.dbAdapter.GetComponentPart(currentPartNumber, currentTable.id);
                if (drComponent.Rows.Count > 0)
                {
                    FillManufacturerPNList(drComponent);
                }
                else
                {
                    lblMfrError.Text = "Unable to open parent part record to retrieve required information.";
                    return;
                }

                if (Global.Configuration.ManufacturerTable.UsesTable)
                {
                    // Saving from the add tab is an add, not an update.
                    if (CurrentMfrIndex >= mfrPartNumberIDs.Count)
                    {
                        AddMfrPart();
                        return;
                    }

                    mfrTable = Global.Configuration.ManufacturerTable;
                    // The record as loaded is identified by the hidden mfrpk_ values. The new key
                    // starts equal to it and changes only if an edited key field differs.
                    oldManufacturerName = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerNameField, MFRPK_PREFIX)).Trim();
                    oldManufacturerPN = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerPartNumberField, MFRPK_PREFIX)).Trim();
                    newManufacturerName = oldManufacturerName;
                    newManufacturerPN = oldManufacturerPN;

                    drComponent = Global.dbAdapter.GetManufacturerPart(oldManufacturerName, oldManufacturerPN);
                    string tableName = mfrTable.TableName;
                    string fieldData = "";

                    foreach (DataField mfrField in mfrTable.Fields)
                    {
                        if (mfrField.isEditable == true)
                        {
                            fieldData = GetParam(ConvertFieldIdToHtmlId(mfrField.id, MFR_PREFIX)).Trim();
                            // Compares the posted text with the stored value's string form
                            // exactly, including case, so only fields whose text differs are
                            // written.
                            string oldData = drComponent.Rows[0][mfrField.id].ToString();
                            if (fieldData.Equals(oldData) == false)
                            {
                                fieldNameList.Add(mfrField.id);
                                if (mfrField.allowsNull == true && fieldData.Length == 0)
                                    fieldValueList.Add(DBNull.Value);
                                else
                                    fieldValueList.Add(fieldData);

                                // A change in either the name or the part number field marks the
                                // key as changed, which triggers the duplicate check below.
                                if (mfrField.id.Equals(Global.Configuration.ManufacturerNameField,
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    newManufacturerName = fieldData;
                                    if (oldManufacturerName != newManufacturerName)
                                        updateAssociation = true;
                                }

                                if (mfrField.id.Equals(Global.Configuration.ManufacturerPartNumberField,
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    newManufacturerPN = fieldData;
                                    if (oldManufacturerPN != newManufacturerPN)
                                        updateAssociation = true;
                                }
                            }
                        }
                    }

                    // Link-table fields are compared against the stored link row in the same way
                    // and collected into their own lists.
                    if (Global.Configuration.ComponentManufacturerPartTable != null && Global.Configuration.ComponentManufacturerPartTable.Fields.Count > 0)
                    {
                        drComponent = Global.dbAdapter.GetComponentManufactuerPartData(currentPartNumber, oldManufacturerName, oldManufacturerPN);

                        ComponentManufacturerPartTable compMfrTable = Global.Configuration.ComponentManufacturerPartTable;
                        string fieldData2 = "";

                        foreach (DataField compMfrField in compMfrTable.Fields)
                        {
                            if (compMfrField.isEditable == true)
                            {
                                fieldData2 = GetParam(ConvertFieldIdToHtmlId(compMfrField.id, COMP_MFR_PREFIX)).Trim();
                                string oldData = drComponent.Rows[0][compMfrField.id].ToString();
                                if (fieldData2.Equals(oldData) == false)
                                {
                                    fieldNameList2.Add(compMfrField.id);
                                    if (compMfrField.allowsNull == true && fieldData2.Length == 0)
                                        fieldValueList2.Add(DBNull.Value);
                                    else
                                        fieldValueList2.Add(fieldData2);
                                }
                            }
                        }
                    }

                    // If the renamed key already exists, nothing is written and
                    // CheckIfMfrPartAlreadyExists sets the error, so edit mode stays on and
                    // OnPreRender shows the posted values.
                    if (updateAssociation)
                        updateMfr = !CheckIfMfrPartAlreadyExists(newManufacturerName, newManufacturerPN);

                    if ( updateMfr == true )
                    {
                        // Each table is updated only when it has at least one changed field. Both
                        // updates use the old key, so the link fields are written before any key
                        // change in the manufacturer update.
                        if (fieldNameList2.Count > 0 && fieldValueList2.Count > 0)
                            Global.dbAdapter.UpdateComponentManufacturerPartData(currentPartNumber, oldManufacturerName, oldManufacturerPN,
                                                                         fieldNameList2, fieldValueList2);
                        if (fieldNameList.Count > 0 && fieldValueList.Count > 0)
                            Global.dbAdapter.UpdateManufacturerPart(oldManufacturerName, oldManufacturerPN,
                                                                fieldNameList, fieldValueList);
                    }


                    // Finds the tab whose link matches the entered name and part number, ignoring
                    // case. When none matches, i ends equal to the count, which selects the add
                    // tab.
                    List<Dictionary<string, string>> linkTableData = Global.dbAdapter.GetManufacturerPartsForComponentPart(currentPartNumber);
                    int i;
                    for (i = 0; i < linkTableData.Count; i++)
                    {

                        bool match = true;
                        string oldManufacturer = "";
                        string linkManufacturerPN = "";
                        string newManufacturer = "";
                        string enteredManufacturerPN = "";

                        Dictionary<string, string> mfrData = linkTableData[i];
                        oldManufacturer = mfrData[Global.Configuration.ManufacturerNameField].Trim();
                        newManufacturer = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerNameField, MFR_PREFIX)).Trim();
                        linkManufacturerPN = mfrData[Global.Configuration.ManufacturerPartNumberField].Trim();
                        enteredManufacturerPN = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerPartNumberField, MFR_PREFIX)).Trim();

                        if (!oldManufacturer.Equals(newManufacturer, StringComparison.CurrentCultureIgnoreCase) ||
                            !linkManufacturerPN.Equals(enteredManufacturerPN, StringComparison.CurrentCultureIgnoreCase))
                        {
                            match = false;
                        }
                        if (match == true)
                        {
                            break;
                        }
                    }
                    CurrentMfrIndex = i;
                }
                else
                {
                    // In column mode, every editable manufacturer field is written onto the
                    // component row, whether or not it changed, and no duplicate check applies.
                    mfrTable = currentTable.manufacturers[CurrentMfrIndex];
                    string tableName = currentTable.id;
                    string fieldData = "";
                    fieldNameList = new List<string>();
                    fieldValueList = new List<object>();

                    for (int i = 0; i < mfrTable.Fields.Count; i++)
                    {
                        if (mfrTable.Fields[i].isEditable == true)
                        {
                            fieldNameList.Add(mfrTable.Fields[i].id);
                            fieldData = GetParam(ConvertFieldIdToHtmlId(mfrTable.Fields[i].id, MFR_PREFIX)).Trim();
                            if (mfrTable.Fields[i].allowsNull == true && fieldData.Length == 0)
                                fieldValueList.Add(DBNull.Value);
                            else
                                fieldValueList.Add(fieldData);
                        }
                    }
                    
                    if (updateMfr == true)
                        Global.dbAdapter.UpdateComponentPart(currentPartNumber, currentTable.id, fieldNameList,
                                            fieldValueList);
                }

                // The notification is sent and edit mode ends only when the write went ahead. A
                // refused rename keeps the form open with its error.
                if (updateMfr == true)
                {
                    SitePreferences SP = new SitePreferences();
                    if (SP.EmailEnabled)
                    {
                        new UpdateEmail(User.Identity.Name, "ManuUpdate", OriginalPartNumber.Value, "",
                                       GetParam("mfr_Manufacturer"), GetParam("mfr_Manufacturer_PN"));
                    }

                    EditingMfrPart = false;
                }

            }
        }

        /// <summary>
        /// Returns true and sets the manufacturer error text when a record with this name and part
        /// number already exists.
        /// </summary>
        protected bool CheckIfMfrPartAlreadyExists(string manufacturer, string manufacturerPN)
        {
            bool duplicateFound = false;

            if (Global.dbAdapter.DoesManufactuerPartExist(manufacturer, manufacturerPN))
            {
                lblMfrError.Text = string.Format("The manufacturer part '{0} {1}' already exists, use Add Manufacturer Part to attach.", 
                    manufacturer, manufacturerPN);
                duplicateFound = true;
            }

            return duplicateFound;
        }

        /// <summary>
        /// Switches to part editing. The EditingPart setter already clears manufacturer editing.
        /// </summary>
        protected void EditPart(object sender, EventArgs e)
        {
            EditingPart = true;
            EditingMfrPart = false;
        }

        /// <summary>
        /// Emptying the hidden part number makes OnPreRender treat the page as a new part. PrevPart
        /// keeps the old number so that Cancel can return to it.
        /// </summary>
        protected void NewPart(object sender, EventArgs e)
        {
            EditingPart = true;
            EditingMfrPart = false;
            PrevPart = OriginalPartNumber.Value;
            OriginalPartNumber.Value = "";
            CurrentMfrIndex = 0;
        }

        /// <summary>
        /// Restores the previous part only when the form was a new-part form, which is the case
        /// when the hidden number is empty.
        /// </summary>
        protected void CancelPartEdit(object sender, EventArgs e)
        {
            EditingPart = false;
            if (OriginalPartNumber.Value.Length == 0)
                OriginalPartNumber.Value = PrevPart;
        }

        /// <summary>
        /// Leaves both edit modes without saving anything.
        /// </summary>
        protected void CancelEditing(object sender, EventArgs e)
        {
            EditingPart = false;
            EditingMfrPart = false;
        }

        /// <summary>
        /// Uses the part number the user typed into the key field.
        /// </summary>
        protected void AddPart(object sender, EventArgs e)
        {
            string newPartNumber = GetParam(ConvertFieldIdToHtmlId(currentTable.primaryKeyField.id, PART_PREFIX)).Trim();
            AddPartToDatabase(newPartNumber, false);
        }

        /// <summary>
        /// Uses the next number from the adapter. AddPartToDatabase writes it into the key field in
        /// place of anything typed.
        /// </summary>
        protected void AddPartAndIncrementPartNumber(object sender, EventArgs e)
        {
            string newPartNumber = Global.dbAdapter.GetNewPartNumber();
            AddPartToDatabase(newPartNumber, false);
        }

        /// <summary>
        /// Uses a new TMP number from the adapter, and the true flag makes AddPartToDatabase
        /// register the part as temporary.
        /// </summary>
        protected void AddPartAsTemporaryPart(object sender, EventArgs e)
        {
            string newPartNumber = Global.dbAdapter.GetNewTemporaryPartNumber();
            AddPartToDatabase(newPartNumber, true);
        }

        /// <summary>
        /// Rejects a blank or already used part number with a message in lblError, which makes
        /// OnPreRender keep the posted form. Otherwise it inserts every editable field and selects
        /// the new part.
        /// </summary>
        protected void AddPartToDatabase(string newPartNumber, bool isTMPPart)
        {
            string selectedCategory = "";
            List<string> fieldNameList = new List<string>();
            List<object> fieldValueList = new List<object>();

            if (newPartNumber.Trim().Length == 0)
            {
                lblError.Text = currentTable.primaryKeyField.name + " can not be blank.";
                return;
            }

            //Check to see if the partID is unique
            if (CheckIfPartAlreadyExists(newPartNumber) == false)
            {
                selectedCategory = currentTable.id;

                for (int i = 0; i < currentTable.fields.Count; i++)
                {
                    if (currentTable.fields[i].isEditable == true)
                    {
                        fieldNameList.Add(currentTable.fields[i].id);
                        string fieldVal = "";

                        // The key field always takes newPartNumber, so generated numbers replace
                        // whatever was typed there.
                        if (currentTable.fields[i].id == currentTable.primaryKeyField.id)
                        {
                            fieldVal = newPartNumber;
                        }
                        else
                        {
                            fieldVal = GetParam(ConvertFieldIdToHtmlId(currentTable.fields[i].id, PART_PREFIX)).Trim();

                        }
                        
                        if (currentTable.fields[i].allowsNull == true && fieldVal.Length == 0)
                            fieldValueList.Add(DBNull.Value);
                        else
                            fieldValueList.Add(fieldVal);
                    }
                }

                // The part is created in the current table. A TMP part is then registered as
                // temporary instead of sending the insert notification.
                Global.dbAdapter.CreateComponentPart(selectedCategory, fieldNameList, fieldValueList);

                if (isTMPPart)
                {
                    Global.dbAdapter.CreateTemporaryPart(newPartNumber);
                }
                else
                {
                    SitePreferences SP = new SitePreferences();
                    if (SP.EmailEnabled)
                    {
                        new InsertEmail(User.Identity.Name, "Insert", newPartNumber, selectedCategory);
                    }
                }
                EditingPart = false;
                partNumberIDs = GetPartNumberIDList();

                // Finds the new part's position in the rebuilt list. ResetPageIndexList in
                // OnPreRender realigns it from the hidden field in any case.
                for (int i = 0; i < partNumberIDs.Count; i++)
                {
                    if (partNumberIDs[i].Text.Equals(newPartNumber))
                    {
                        CurrentIndex = i;
                        break;
                    }
                }

                CurrentMfrIndex = 0;
                OriginalPartNumber.Value = newPartNumber;
            }
        }

        /// <summary>
        /// Returns true and sets lblError when the part number is already in use. The shown code
        /// passes only the part number to the check, not the table id.
        /// </summary>
        protected bool CheckIfPartAlreadyExists(string strPartNumber)
        {
            bool dublicatePart = Global.dbAdapter.DoesComponentPartExist(strPartNumber);

            if (dublicatePart)
            {
                lblError.Text = "The " + currentTable.primaryKeyField.name + " '" + strPartNumber + "' is already in use.";
            }
            return dublicatePart;
        }

        /// <summary>
        /// Renames the shown part to the next formal number by passing that number to UpdatePart in
        /// place of the typed key.
        /// </summary>
        protected void AssignNextPartNumber(object sender, EventArgs e)
        {
            string newPartNumber = Global.dbAdapter.GetNewPartNumber();
            UpdatePart(newPartNumber);
        }

        /// <summary>
        /// Uses the typed key field value as the possibly new part number.
        /// </summary>
        protected void UpdatePart(object sender, EventArgs e)
        {

            string newPartNumber = GetParam(ConvertFieldIdToHtmlId(currentTable.primaryKeyField.id, PART_PREFIX)).Trim();
            UpdatePart(newPartNumber);
        }

        /// <summary>
        /// Writes only the editable fields whose posted text differs from the stored row, which
        /// must exist. A key change must be non-blank and unused. Renaming a TMP part also updates
        /// its temporary record.
        /// </summary>
        protected void UpdatePart(String partNumber)
        {
            bool noDuplicatePart = true;
            bool isNewPartNumber = false;
            bool assigningTmpPartNumber = false;
            string originalPartNumber, selectedCategory = "";
            List<string> fieldNameList = new List<string>();
            List<object> fieldValueList = new List<object>();
            List<string> primaryKeyIDList = new List<string>();
            List<object> primaryKeyValueList = new List<object>();
            SitePreferences sitePreferences = new SitePreferences();

            originalPartNumber = OriginalPartNumber.Value;
            bool isTemporaryPart = Global.dbAdapter.IsTemporaryPart(originalPartNumber);
            selectedCategory = currentTable.id;

            DataTable drComponent = Global.dbAdapter.GetComponentPart(originalPartNumber, selectedCategory);

            string newPartValue, originalPartValue;

            foreach (DataField field in currentTable.fields)
            {
                if (field.isEditable == true)
                {
                    originalPartValue = drComponent.Rows[0][field.id].ToString();

                    if (field.id == currentTable.primaryKeyField.id)
                    {
                        // Only users with formal create or edit permission may change the part
                        // number. For anyone else the key is pinned to the original, whatever was
                        // posted.
                        if (canCreateAny == true || canEditAny == true)
                        {
                            newPartValue = partNumber;
                            if (!newPartValue.Equals(originalPartNumber))
                                isNewPartNumber = true;
                        }
                        else
                        {
                            partNumber = originalPartNumber;
                            newPartValue = originalPartNumber;
                        }
                    }
                    else
                    {
                        newPartValue = GetParam(ConvertFieldIdToHtmlId(field.id, PART_PREFIX)).Trim();
                    }
                    // Compares exact strings, so a change of case alone still counts as a change.
                    if (!newPartValue.Equals(originalPartValue))
                    {
                        fieldNameList.Add(field.id);
                        if (field.allowsNull == true && newPartValue.Length == 0)
                            fieldValueList.Add(DBNull.Value);
                        else
                            fieldValueList.Add(newPartValue);
                    }
                }
            }
            currentTable.PrimaryKeyFieldIDs();
            primaryKeyValueList.Add(originalPartNumber);

            // A rename must be non-blank and unused. Either failure sets lblError and blocks all
            // writes, keeping the form open with the posted values.
            if (isNewPartNumber)
            {
                if (partNumber.Trim().Length > 0)
                {
                    noDuplicatePart = !CheckIfPartAlreadyExists(partNumber);
                }
                else
                {
                    noDuplicatePart = false;
                    lblError.Text = currentTable.primaryKeyField.name + " can not be blank.";
                }

            }

            if (noDuplicatePart)
            {
                if (fieldNameList.Count > 0 && fieldValueList.Count > 0)
                {
                    Global.dbAdapter.UpdateComponentPart(originalPartNumber, selectedCategory, fieldNameList, fieldValueList);

                    // When a TMP part gets a new number, its temporary record follows it, and the
                    // AssignTMP notification replaces the Update one.
                    if (isNewPartNumber && isTemporaryPart)
                    {
                        Global.dbAdapter.UpdateTemporaryPartNumber(originalPartNumber, partNumber);
                        
                        if (sitePreferences.EmailEnabled)
                        {
                            new UpdateEmail(User.Identity.Name, "AssignTMP", originalPartNumber, partNumber);
                            assigningTmpPartNumber = true;
                        }
                    }

                    // assigningTmpPartNumber is set only inside the email-enabled branch, so it
                    // exists only to suppress a second notification.
                    if (sitePreferences.EmailEnabled && !assigningTmpPartNumber)
                    {
                        new UpdateEmail(User.Identity.Name, "Update", originalPartNumber, partNumber);
                    }
                }
                // Runs whenever no duplicate blocked the save, even if no field changed, and moves
                // the hidden field to the possibly renamed part.
                EditingPart = false;
                OriginalPartNumber.Value = partNumber;
            }
        }

        protected void AssignTmpPrt(object sender, EventArgs e)
        {
            string tempPartNumber = OriginalPartNumber.Value;
            // The target is the Text of the selected dropdown item, which SetupAssignTMPPart
            // filled from the part list.
            string assignedPartNumber = ddlAssignPartNumber.SelectedItem.Text;

            // Car about collision with the mfr link table, but do nothing yet because
            //   as soon as the TMP part is deleted, the mfr link records for that part
            //   will be deleted also.
            List<object> valList = new List<object>();
            // The mapping from the TMP number to the assigned part is recorded before the TMP part
            // is deleted.
            Global.dbAdapter.UpdateTemporaryPartNumber(tempPartNumber, assignedPartNumber);

            Global.dbAdapter.DeleteComponentPart(tempPartNumber, currentTable.id);

            SitePreferences sitePreferences = new SitePreferences();
            if (sitePreferences.EmailEnabled)
            {
                new UpdateEmail(User.Identity.Name, "AssignTMP", tempPartNumber, assignedPartNumber);
            }


            EditingPart = false;
            OriginalPartNumber.Value = assignedPartNumber;
        }

        /// <summary>
        /// Loads the part numbers of the current table and sorts them with the default string
        /// comparer, which follows the current culture, reversing the order for a descending
        /// setting. Each item's Value is its position after sorting. For example, ["B","A"] gives
        /// A→"0", B→"1", and descending gives B→"0", A→"1".
        /// </summary>
        protected ListItemCollection GetPartNumberIDList()
        {
            ListItemCollection liPartList = new ListItemCollection();

            List<string> strPartNumbers = Global.dbAdapter.GetComponentPartNumbersForCategory(currentTable.id);
            strPartNumbers.Sort();
            if (Global.Configuration.PNSortDirection == SortDirection.Descending)
                strPartNumbers.Reverse();

            int index = 0;
            foreach (string strPartNumber in strPartNumbers)
            {
                liPartList.Add(new ListItem(strPartNumber, index.ToString()));
                index++;
            }

            return liPartList;
        }

        /// <summary>
        /// Appends one item per table, with the name as text and the id as value. It selects the
        /// current table, matching ids after lowercasing both.
        /// </summary>
        protected void FillTableList(DropDownList ddlTables, ComponentTableList dtlSchema)
        {

            ListItem liTable;
            for (int i = 0; i < dtlSchema.Count; i++)
            {
                liTable = new ListItem(dtlSchema[i].name, dtlSchema[i].id);
                ddlTables.Items.Add(liTable);
                if (dtlSchema[i].id.ToLower().CompareTo(currentTable.id.ToLower()) == 0)
                {
                    ddlTables.SelectedIndex = i;
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the tab header rows: one per manufacturer part, with the current one marked. The
        /// add tab comes last in link-table mode when the user may create manufacturer parts. For
        /// example, keys [["Acme","X1"]] with index 1 give row 0 "Acme&lt;br/&gt;X1" and row 1 "Add
        /// Manufacturer Part" marked "current last".
        /// </summary>
        protected DataTable CreateTabHeaderDataTable(List<List<string>> mfrKeys, int currentIndex)
        {
            DataTable tabHeaderData = new DataTable();
            tabHeaderData.Columns.Add("TabIndex");
            tabHeaderData.Columns.Add("TabDisplay");
            tabHeaderData.Columns.Add("TabCurrent");

            DataRow drRow;
            int i = 0;
            for (i = 0; i < mfrKeys.Count; i++)
            {
                drRow = tabHeaderData.NewRow();
                drRow["TabIndex"] = i;
                // Key values are HTML-encoded before joining with <br/>, because the display text
                // is emitted as markup. An empty key list leaves TabDisplay unset.
                if (mfrKeys[i].Count > 0)
                {
                    string mfrKey = "";
                    for (int n = 0; n < mfrKeys[i].Count; n++)
                    {
                        if (n > 0)
                        {
                            mfrKey += "<br/>";
                        }
                        mfrKey += HttpUtility.HtmlEncode(mfrKeys[i][n]);
                    }
                    drRow["TabDisplay"] = mfrKey;
                }

                if (i == currentIndex)
                {
                    drRow["TabCurrent"] = "current";
                }
                tabHeaderData.Rows.Add(drRow);
            }

            if (Global.Configuration.ManufacturerTable.UsesTable == true && canCreateMFR == true)
            {
                drRow = tabHeaderData.NewRow();
                // After the loop, i equals the number of manufacturer tabs, so the add tab's index
                // is the count, matching the index checks elsewhere.
                drRow["TabIndex"] = i;
                if (i == currentIndex)
                {
                    drRow["TabDisplay"] = "&nbsp;<br/>Add Manufacturer Part";
                    drRow["TabCurrent"] = "current last";
                }
                else
                {
                    drRow["TabDisplay"] = "&nbsp;<br/>Add Manufacturer Part";
                }
                tabHeaderData.Rows.Add(drRow);
            }

            return tabHeaderData;
        }

        /// <summary>
        /// Builds one row per key field, holding the prefixed input id and its value. The value
        /// comes from the first data row when a data set is given, from the posted input when
        /// recovering, and stays empty otherwise.
        /// </summary>
        protected DataTable CreateOrigInfoDataTable(DataFieldList dflSchema, DataTable drDataSet, string strIdPrefix, bool bRecover)
        {
            DataTable tableData = new DataTable();
            tableData.Columns.Add("OrigInfoID");
            tableData.Columns.Add("OrigInfoValue");

            DataRow drRow;
            for (int i = 0; i < dflSchema.Count; i++)
            {
                drRow = tableData.NewRow();
                drRow["OrigInfoID"] = ConvertFieldIdToHtmlId(dflSchema[i].id, strIdPrefix);
                if (drDataSet != null)
                {
                    drRow["OrigInfoValue"] = drDataSet.Rows[0][dflSchema[i].id].ToString();
                }
                else if (bRecover == true)
                {
                    drRow["OrigInfoValue"] = GetParam(ConvertFieldIdToHtmlId(dflSchema[i].id, strIdPrefix)).ToString();
                }

                tableData.Rows.Add(drRow);
            }

            return tableData;
        }

        /// <summary>
        /// Lays the shown fields out two per repeater row, using columns suffixed 1 and 2. Each
        /// slot gets an input id, label, size, input type, value, optional link markup and optional
        /// Auto-Build button. Fields with isShown false are skipped entirely.
        /// </summary>
        protected DataTable CreateDoubleWidthDataTable(DataFieldList dflSchema, DataTable drDataSet, string strIdPrefix, bool bEditing, bool bRecover)
        {
            DataTable tableData = new DataTable();
            tableData.Columns.Add("FieldID1");
            tableData.Columns.Add("FieldDisplay1");
            tableData.Columns.Add("FieldSize1");
            tableData.Columns.Add("FieldInputType1");
            tableData.Columns.Add("FieldLabelStyle1");
            tableData.Columns.Add("FieldTextLinkA1");
            tableData.Columns.Add("FieldData1");
            tableData.Columns.Add("FieldTextLinkB1");
            tableData.Columns.Add("FieldAdditive1");
            tableData.Columns.Add("FieldAdditiveStyle1");
            tableData.Columns.Add("FieldID2");
            tableData.Columns.Add("FieldDisplay2");
            tableData.Columns.Add("FieldSize2");
            tableData.Columns.Add("FieldInputType2");
            tableData.Columns.Add("FieldLabelStyle2");
            tableData.Columns.Add("FieldTextLinkA2");
            tableData.Columns.Add("FieldData2");
            tableData.Columns.Add("FieldTextLinkB2");
            tableData.Columns.Add("FieldAdditive2");
            tableData.Columns.Add("FieldAdditiveStyle2");


            DataRow drRow;
            int iRow = 1;
            drRow = tableData.NewRow();

            for (int i = 0; i < dflSchema.Count; i++)
            {
                if (dflSchema[i].isShown == true)
                {
                    // iRow is the next free slot. Reaching 3 means the row is full, so it is
                    // stored and a new row starts at slot 1.
                    if (iRow > 2)
                    {
                        tableData.Rows.Add(drRow);
                        drRow = tableData.NewRow();
                        iRow = 1;
                    }

                    drRow["FieldID" + iRow.ToString()] = ConvertFieldIdToHtmlId(dflSchema[i].id, strIdPrefix);
                    drRow["FieldDisplay" + iRow.ToString()] = dflSchema[i].name;
                    drRow["FieldSize" + iRow.ToString()] = dflSchema[i].size.ToString();

                    // Editable fields in edit mode become text inputs with the label hidden. All
                    // other fields become hidden inputs with the label shown, so their values
                    // still post back and GetParam can read them.
                    if (dflSchema[i].isEditable == true && bEditing == true)
                    {
                        drRow["FieldInputType" + iRow.ToString()] = "text";
                        drRow["FieldLabelStyle" + iRow.ToString()] = "display:none";
                    }
                    else
                    {
                        drRow["FieldInputType" + iRow.ToString()] = "hidden";
                        drRow["FieldLabelStyle" + iRow.ToString()] = "";
                    }

                    // The value is taken in this order: the rule's built value for the rule's
                    // target field, then the posted values when recovering, then the stored first
                    // row. With none of these it stays empty.
                    if (bRecover == true && isRuleInvoked == true && invokedRule != null)
                    {
                        if (invokedRule.Field.ToLower().Equals(dflSchema[i].id.ToLower()) == true)
                        {
                            // Builds the value from the other posted fields of the same prefix,
                            // which is why Auto-Build sets the recover flag in OnPreRender.
                            drRow["FieldData" + iRow.ToString()] = ProcessRule(invokedRule.Rule, invokedRule.BlockDelimiter, strIdPrefix);
                        }
                        else
                        {
                            drRow["FieldData" + iRow.ToString()] = GetParam(ConvertFieldIdToHtmlId(dflSchema[i].id, strIdPrefix)).ToString();
                        }
                    }
                    else if (bRecover == true)
                    {
                        drRow["FieldData" + iRow.ToString()] = GetParam(ConvertFieldIdToHtmlId(dflSchema[i].id, strIdPrefix)).ToString();
                    }
                    else if (drDataSet != null)
                    {
                        drRow["FieldData" + iRow.ToString()] = drDataSet.Rows[0][dflSchema[i].id].ToString();
                    }

                    // Only web, file and mail addresses (or addresses without a scheme) become links
                    string link = drRow["FieldData" + iRow.ToString()].ToString();
                    if (dflSchema[i].isLink == true && link.Length > 0 && Regex.IsMatch(link, "^(https?:|ftp:|file:|mailto:|[^:]*$)", RegexOptions.IgnoreCase))
                    {
                        // The address is attribute-encoded before going into href, and the closing
                        // tag goes into a separate column around the value.
                        drRow["FieldTextLinkA" + iRow.ToString()] = "<a target=\"_blank\" href=\"" + HttpUtility.HtmlAttributeEncode(link) + "\">";
                        drRow["FieldTextLinkB" + iRow.ToString()] = "</a>";

                    }

                    // The Auto-Build button appears only in edit mode, only on fields that allow
                    // rules and only when a rule targets the field. Its name carries the rule id
                    // that OnLoad parses on the next post.
                    if (buildRules.HasRuleForField(dflSchema[i].id) == true && dflSchema[i].allowsRules == true && bEditing == true)
                    {
                        BuildRule br = buildRules.GetRuleForField(dflSchema[i].id);
                        String strAdditive = "<div class=\"rulebutton\"><input type=\"submit\" ";
                        strAdditive = strAdditive + "name=\"cmdProcessRule_" + Convert.ToString(br.ID) + "\" ";
                        strAdditive = strAdditive + "id=\"cmdProcessRule_" + Convert.ToString(br.ID) + "\" ";
                        strAdditive += "value=\"Auto-Build\" class=\"rulebutton\"></div>";

                        drRow["FieldAdditive" + iRow.ToString()] = strAdditive;
                        drRow["FieldAdditiveStyle" + iRow.ToString()] = "";
                    }
                    else
                    {
                        drRow["FieldAdditiveStyle" + iRow.ToString()] = "display:none";
                    }

                    iRow += 1;
                }
            }
            // After the loop, iRow 3 means the last row is full. iRow 2 means only slot 1 is
            // filled, so slot 2 is hidden. iRow 1 means no field was shown and no row is added.
            // For example, 3 shown fields give two rows, the second with one field.
            if (iRow > 2)
            {
                tableData.Rows.Add(drRow);
            }
            else if (iRow > 1)
            {
                drRow["FieldInputType" + iRow.ToString()] = "hidden";
                drRow["FieldLabelStyle" + iRow.ToString()] = "display:none";
                drRow["FieldAdditiveStyle" + iRow.ToString()] = "display:none";
                tableData.Rows.Add(drRow);
            }

            return tableData;
        }

        /// <summary>
        /// Returns the text of a rule node. With fieldvalue="true" the text names a field whose
        /// posted value is used, and the name "table" means the table name. With "false" the text
        /// is used as is. A node without children gives an empty string. The fieldvalue attribute
        /// must hold a value Convert.ToBoolean accepts.
        /// </summary>
        protected string ProcessRealValue(XmlNode xnValue, string strPrefix)
        {
            string realValue = "";
            if (xnValue.HasChildNodes == true)
            {
                if (Convert.ToBoolean(xnValue.Attributes["fieldvalue"].Value.Trim()) == true)
                {
                    if (xnValue.FirstChild.Value.Trim().ToLower().Equals("table") == true)
                    {
                        realValue = currentTable.name;
                    }
                    else
                    {
                        realValue = GetParam(ConvertFieldIdToHtmlId(xnValue.FirstChild.Value.Trim(), strPrefix)).Trim();
                    }
                }
                else
                {
                    realValue = xnValue.FirstChild.Value;
                }
            }
            return realValue;
        }

        /// <summary>
        /// Tests source against the node's condition and compare attributes, ignoring case. On a
        /// match it stores the node's value in result and returns true. Compare is trimmed but
        /// source is not. An unknown condition never matches, and "default" always does. For
        /// example, startswith "RES" matches source "res-10k".
        /// </summary>
        protected bool ProcessConditional(string source, XmlNode conditional, string prefix, ref string result)
        {
            bool matchFound = false;
            // The node's value is resolved before the test, even when the condition then fails.
            string conditionVal = ProcessRealValue(conditional, prefix);

            switch (conditional.Attributes["condition"].Value.ToLower().Trim())
            {
                case "=":
                    if (source.ToLower().Equals(conditional.Attributes["compare"].Value.ToLower().Trim()))
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "!=":
                    if (source.ToLower().Equals(conditional.Attributes["compare"].Value.ToLower().Trim()) == false)
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "contains":
                    if (source.ToLower().IndexOf(conditional.Attributes["compare"].Value.ToLower().Trim()) > -1)
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "!contains":
                    if (source.ToLower().IndexOf(conditional.Attributes["compare"].Value.ToLower().Trim()) == -1)
                    {
                        matchFound = true;
                        result = conditionVal;
                    };
                    break;
                case "containsdata":
                    if (source.Length > 0)
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "!containsdata":
                    if (source.Length == 0)
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "startswith":
                    if (source.ToLower().StartsWith(conditional.Attributes["compare"].Value.ToLower().Trim()) == true)
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "!startswith":
                    if (source.ToLower().StartsWith(conditional.Attributes["compare"].Value.ToLower().Trim()) == false)
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "endswith":
                    if (source.ToLower().EndsWith(conditional.Attributes["compare"].Value.ToLower().Trim()) == true)
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "!endswith":
                    if (source.ToLower().EndsWith(conditional.Attributes["compare"].Value.ToLower().Trim()) == false)
                    {
                        matchFound = true;
                        result = conditionVal;
                    }
                    break;
                case "default":
                    matchFound = true;
                    result = conditionVal;
                    break;
            }
            return matchFound;
        }

        /// <summary>
        /// Builds a value from an XML rule: the first top-level element named rule, whose children
        /// each add text. A "value" child adds its value. An "if" child adds its value when its
        /// condition holds. A "switch" child adds the value of its first matching case. The
        /// delimiter goes between children even when a child adds nothing.
        /// </summary>
        protected string ProcessRule(string strRule, string strDelimiter, string strPrefix)
        {
            string strResult = "";

            XmlDocument xdRule = new XmlDocument();
            // With no resolver, XmlDocument does not load external resources referenced by the
            // rule text.
            xdRule.XmlResolver = null;
            xdRule.LoadXml(strRule);

            XmlNode xnRule = null;
            for (int i = 0; i < xdRule.ChildNodes.Count; i++)
            {
                if (xdRule.ChildNodes[i].LocalName.ToLower().Equals("rule") == true)
                {
                    xnRule = xdRule.ChildNodes[i];
                    break;
                }
            }

            if (xnRule != null)
            {
                for (int i = 0; i < xnRule.ChildNodes.Count; i++)
                {
                    // The delimiter is added before every child except the first, whether or not
                    // that child adds text. For example, with "-" and children R, a failed if, and
                    // 10, the result is "R--10".
                    if (i > 0)
                    {
                        if (strDelimiter.Length > 0)
                            strResult += strDelimiter;
                    }
                    XmlNode xnElement = xnRule.ChildNodes[i];
                    string conditionSource = "";
                    string conditionResult = "";

                    // Every child must carry a type attribute. A type other than value, if or
                    // switch adds nothing, though its delimiter was already added.
                    switch (xnElement.Attributes["type"].Value.ToLower().Trim())
                    {
                        case "value":
                            strResult += ProcessRealValue(xnElement, strPrefix);
                            break;
                        case "if":
                            // The source "table" means the current table's name. Any other source
                            // names a posted field with the same prefix.
                            if (xnElement.Attributes["source"].Value.Trim().ToLower().Equals("table") == true)
                            {
                                conditionSource = currentTable.name;
                            }
                            else
                            {
                                conditionSource = GetParam(ConvertFieldIdToHtmlId(xnElement.Attributes["source"].Value.Trim(), strPrefix)).Trim();
                            }

                            if (ProcessConditional(conditionSource, xnElement, strPrefix, ref conditionResult) == true)
                            {
                                strResult += conditionResult;
                            }
                            break;
                        case "switch":
                            if (xnElement.Attributes["source"].Value.Trim().ToLower().Equals("table") == true)
                            {
                                conditionSource = currentTable.name;
                            }
                            else
                            {
                                conditionSource = GetParam(ConvertFieldIdToHtmlId(xnElement.Attributes["source"].Value.Trim(), strPrefix)).Trim();
                            }

                            // Cases are tried in document order and the first match ends the
                            // switch, so a "default" case must come last or it hides the cases
                            // after it. Child elements not named case are ignored.
                            for (int j = 0; j < xnElement.ChildNodes.Count; j++)
                            {
                                XmlNode xnCase = xnElement.ChildNodes[j];

                                if (xnCase.LocalName.ToLower().Equals("case") == true)
                                {
                                    if (ProcessConditional(conditionSource, xnCase, strPrefix, ref conditionResult) == true)
                                    {
                                        strResult += conditionResult;
                                        break;
                                    }
                                }
                            }

                            break;
                    }
                }
            }

            return strResult;
        }

        /// <summary>
        /// Refills the page dropdown from a fresh part list and sets CurrentIndex and the selection
        /// to the entry matching strPartNumber. When no part is selected, a blank first entry is
        /// added. When nothing matches, CurrentIndex keeps its old value.
        /// </summary>
        protected void ResetPageIndexList(string strPartNumber)
        {
            partNumberIDs = GetPartNumberIDList();

            PageIndex.Items.Clear();
            if (strPartNumber.Length == 0)
            {
                PageIndex.Items.Add(new ListItem());
            }
            for (int i = 0; i < partNumberIDs.Count; i++)
            {
                PageIndex.Items.Add(partNumberIDs[i]);
                if (partNumberIDs[i].Text.Equals(strPartNumber))
                {
                    CurrentIndex = i;
                    PageIndex.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Posted form values take precedence over query-string values of the same name, and a name
        /// found in neither gives an empty string instead of null.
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

            return "";
        }
        /// <summary>
        /// Builds the input name used for a field. For example, prefix pd_ with field "Part Number"
        /// gives "pd_Part_Number".
        /// </summary>
        protected string ConvertFieldIdToHtmlId(string strFieldId, string strIdPrefix)
        {
            return strIdPrefix + strFieldId.Replace(" ", "_");
        }

        /// <summary>
        /// The repeater data item must be a DataRowView, which is what binding to a DataTable
        /// yields.
        /// </summary>
        protected string GetDataColumn(object o, string columnName)
        {
            return ((DataRowView)o).Row[columnName].ToString();
        }

        /// <summary>
        /// Inserts a space character into a long string containing no blanks.
        /// This functionality allows long words to be wrapped to a new line.
        /// </summary>
        /// <param name="inputStr">Input String</param>
        /// <returns>Output String</returns>
        public static string WrapLines(string inputStr)
        {
            int lineWrappingSize = 60;
            int wrapCount = 0;

            String outputStr = inputStr.Trim();

            if (outputStr.Length > lineWrappingSize)
            {
                for (int i = 0; i < outputStr.Length; i++)
                {
                    if (outputStr.Substring(i, 1).Equals(" ")){
                        wrapCount=0;
                    }
                    else{
                        wrapCount += 1;
                    }
                    // On the 61st character of a run, a space is inserted five characters back,
                    // and the loop resumes just after it with the count reset. For example, 70
                    // characters with no spaces become 55, a space, then the remaining 15.
                    if (wrapCount > lineWrappingSize)
                    {
                        wrapCount = 0;
                        outputStr = outputStr.Insert(i - 5, " ");
                        i -= 4;
                    }
                }
            }
            return outputStr;
        }
        #region TMP Part and Temp History

        /// <summary>
        /// The adapter copies the shown part as a new TMP part and returns its number, which then
        /// becomes the selected part.
        /// </summary>
        protected void CopyAsTemporaryPart(object sender, EventArgs e)
        {
            string tempPartNumber = Global.dbAdapter.CopyAsTemporaryPart(currentTable.id, OriginalPartNumber.Value);
            EditingPart = false;
            partNumberIDs = GetPartNumberIDList();

            for (int i = 0; i < partNumberIDs.Count; i++)
            {
                if (partNumberIDs[i].Text.Equals(tempPartNumber))
                {
                    CurrentIndex = i;
                    break;
                }
            }


            CurrentMfrIndex = 0;
            OriginalPartNumber.Value = tempPartNumber;
        }
        #endregion

        /// <summary>
        /// Passing true to Response.Redirect ends the response immediately, so OnPreRender does not
        /// run. The parameters are URL-encoded.
        /// </summary>
        protected void historyLinkButton_Click(object sender, EventArgs e)
        {
            string strPartNumber = OriginalPartNumber.Value;
            string category = currentTable.id;

            Response.Redirect("ComponentHistory.aspx?category=" + HttpUtility.UrlEncode(category) +
                                "&componentpn=" + HttpUtility.UrlEncode(strPartNumber), true);
        }

        protected void mfrHistoryLinkButton_Click(object sender, EventArgs e)
        {
            string strPartNumber = OriginalPartNumber.Value;
            string category = currentTable.id;

            // The manufacturer part is identified by the hidden mfrpk_ values as loaded, not by
            // the editable copies.
            string manufacturer = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerNameField,
                                                                  MFRPK_PREFIX));

            string manufacturerPN = GetParam(ConvertFieldIdToHtmlId(Global.Configuration.ManufacturerPartNumberField,
                                                                    MFRPK_PREFIX));

            Response.Redirect("ManufacturerPartHistory.aspx?category=" + HttpUtility.UrlEncode(category) +
                                "&componentpn=" + HttpUtility.UrlEncode(strPartNumber) +
                                "&manufacturer=" + HttpUtility.UrlEncode(manufacturer) +
                                "&manufacturerpn=" + HttpUtility.UrlEncode(manufacturerPN), true);
        }
        /// <summary>
        /// Sets the grid's first column, which must be a HyperLinkField. The part number is the
        /// link text, and Category followed by the part number fill the column's URL format
        /// placeholders in that order.
        /// </summary>
        protected void tableAssociatedParts_Load(object sender, EventArgs e)
        {
            string[] ComponentProduct = new string[2] { "Category", Global.Configuration.ComponentPartNumberField };

            HyperLinkField CompLink = (HyperLinkField)tableAssociatedParts.Columns[0];
            CompLink.DataTextField = Global.Configuration.ComponentPartNumberField;
            CompLink.DataNavigateUrlFields = ComponentProduct;
        }

    }       // End ComponentInfo Class
}
