/*
 * Lets a user who holds the SetRules permission list, create, edit and delete build rules; each
 * rule has a table, a target field, an XML body and a block delimiter. Page_Load runs on every
 * request. It loads all rules and binds them to the repeater, then scans the posted form keys for
 * button names (cmdEdit_<id>, cmdDelete_<id>, cmdNew, cancel, update, cmdAction_...) to decide
 * what to do. The rule editor is raw HTML concatenated into litRuleDetails rather than server
 * controls. It is rebuilt on each request from one of three sources: a blank template, the stored
 * XML, or the posted form values. Saving reads those same posted input names through
 * BuildXMLFromBlocks into a rule element holding block elements. The EditingRule and FirstEdit
 * ViewState flags, txtNumBlocks and the hidden per-block _NumCases inputs carry the editor's state
 * from one request to the next.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Security.Principal;
using System.Xml;
using System.Data;
using System.IO;


namespace SYDALIX.CIP
{
    public partial class AdminRules : System.Web.UI.Page, IRequiresSessionState
    {
        /// <summary>
        /// Upper bound on blocks per rule. RecoverBlocks and BuildBlocksFromXML disable the Add
        /// Block button once the count reaches 50.
        /// </summary>
        private const int MAX_BLOCKS = 50;

        private const string DEFAULT_BLOCK_DELIMITER = "";

        //receives the contents of t he Database's buildrule table
        protected Repeater rBuildRules;

        /// <summary>
        /// litRuleID shows "Editing Rule: n" or "New Rule". txtRuleID holds the rule id; -1 (or any
        /// value of 0 or less) means the rule is new, which makes the update button create instead
        /// of update.
        /// </summary>
        protected Literal litRuleID;
        protected TextBox txtRuleID;

        /// <summary>
        /// Number of blocks in the editor. RecoverBlocks and BuildXMLFromBlocks read it to know how
        /// many ddlBlock_i_Type inputs to look for, and cmdAction_Add and cmdAction_Delete raise or
        /// lower it by one.
        /// </summary>
        protected TextBox txtNumBlocks;

        protected Button cmdCancel;
        protected Button cmdUpdate;

        /// <summary>
        /// Selected table for the rule. FillFields also reads its SelectedValue to choose whose
        /// fields appear in every field dropdown.
        /// </summary>
        protected DropDownList ddlRuleTable;
        /// <summary>
        /// Holds the generated ddlRuleField select. Because it is raw HTML and not a server
        /// control, its choice comes back only through GetParam("ddlRuleField").
        /// </summary>
        protected Literal litRuleField;
        
        /// <summary>
        /// Filled once by FillDelimiterList; its SelectedValue is saved as the rule's block
        /// delimiter.
        /// </summary>
        protected DropDownList ddlBlockDelim;
        /// <summary>
        /// Receives the entire generated block editor markup, rebuilt from scratch on each editing
        /// request.
        /// </summary>
        protected Literal litRuleDetails;

        protected HtmlTable Table1;

        /// <summary>
        /// Set by SetupPermissions at the start of Page_Load; when false the request is redirected
        /// before any rule work.
        /// </summary>
        private bool isRuleAdmin = false;

        /// <summary>
        /// Fresh list of all rules, reloaded by LoadAllRules at the start of each request and again
        /// after each save or delete.
        /// </summary>
        protected BuildRuleList m_brlBuildRules;
        /// <summary>
        /// Index of the block whose Add Case / Remove Case button was pressed this request, or -1
        /// for none; m_strBlockCommandText holds the command part, e.g. "Add".
        /// </summary>
        protected int m_iBlockCommandID;
        protected string m_strBlockCommandText;

        /// <summary>
        /// Fields of the selected table that allow rules, filled lazily by FillFields together with
        /// m_licFields; offered in the rule-field selector.
        /// </summary>
        protected ListItemCollection m_licRuleAllowedFields;

        //list of fields a rule can use
        protected ListItemCollection m_licFields;
        /// <summary>
        /// Comparator choices, built on the first call to BuildComparatorDropDown and reused for
        /// every later dropdown in the same request.
        /// </summary>
        protected ListItemCollection m_licComparators;

        /// <summary>
        /// Field the rule writes to, taken from the posted ddlRuleField or from the rule being
        /// edited. Value and source dropdowns pass it as strExclude so it is not offered there.
        /// </summary>
        protected string ruleField;

        #region Properties

        /// <summary>
        /// Inline CSS for the rule details area. When unset it means hidden. Page_Load sets it to
        /// hidden on every request and clears it only while EditingRule is true.
        /// </summary>
        public string RuleDetailsStyle{
            get
            {
                // ViewState returns null for a key never written, which is what selects the
                // default.
                object o = this.ViewState["RuleDetailsStyle"];  
                if(o == null)
                    return "display:none;";         
                else  
                    return (string)o;
            }
            set
            { 
                this.ViewState["RuleDetailsStyle"] = value;         
            }
        }

        /// <summary>
        /// True while the editor is open. Its value survives postbacks in ViewState.
        /// </summary>
        public bool EditingRule{
            get
            {
                object o = this.ViewState["EditingRule"];  
                if(o == null)  
                    return false;         
                else  
                    return (bool)o;
            }
            set
            { 
                this.ViewState["EditingRule"] = value;
                // Leaving the editor (cancel, save or delete) resets the id to -1 and the table to
                // the first item, so no half-finished rule state carries into the next request.
                if(value == false)
                {
                    txtRuleID.Text = "-1";
                    ddlRuleTable.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// True just after Edit or New was pressed. It tells Page_Load to build the editor once
        /// from the stored XML or the blank template instead of from posted values; Page_Load
        /// clears it right after that build.
        /// </summary>
        public bool FirstEdit{
            get
            {
                object o = this.ViewState["FirstEdit"];  
                if(o == null)  
                    return false;         
                else  
                    return (bool)o;
            }
            set
            { 
                this.ViewState["FirstEdit"] = value;         
            }
        }
        #endregion

        #region Page_Level

        /// <summary>
        /// The order of steps matters. Rules are loaded and bound before the key scan so edit and
        /// delete can look up ids, and the editor is rendered only after the scan so block-count
        /// and case commands are already applied when it is rebuilt.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // This handles permissions.
            SetupPermissions();

            if(!isRuleAdmin)
                Response.Redirect("Search.aspx", true);
            
            //setup the header tab navigator
            HtmlTableCell cell = (HtmlTableCell)Master.Master.FindControl("admin_tab");
            // The tab cell may be absent from the outer master page, so it is styled only when
            // found.
            if (cell != null)
            {
                cell.Attributes["class"] = "current last"; 
            }

            // The section tab sits inside the content placeholder of the master page's own master,
            // hence the two lookups.
            ContentPlaceHolder plcHldr = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            if (plcHldr != null)
            {
                HtmlTableCell cell2 = (HtmlTableCell)plcHldr.FindControl("admin_rules_tab");
                if (cell2 != null)
                {
                    cell2.Attributes["class"] = "current";
                }
            }

            // The table and delimiter lists are filled only on the first GET; on postbacks the
            // DropDownLists restore their items from ViewState, and refilling would duplicate
            // them.
            if(!IsPostBack)
            {
                FillTableList(ddlRuleTable, Global.Configuration.ComponentTables, true);
                FillDelimiterList(ddlBlockDelim);
            }

            // Defaults for a request that is not editing; the editing branch further down
            // overrides both.
            RuleDetailsStyle = "display:none;"; 
            cmdUpdate.Text = "Update";

            // Reload and rebind on every request so the repeater is populated even when no command
            // was pressed.
            LoadAllRules();
            BuildRuleDataTable(rBuildRules);

            // Empty when the select was not posted, because GetParam returns "" rather than null.
            ruleField = GetParam("ddlRuleField");  


            // -1 means no block-level command this request; RecoverBlocks compares each block
            // index against it.
            m_iBlockCommandID = -1;
            // A submit button posts only its own name, so the presence of a key identifies which
            // button was clicked. The loop checks every key against each command prefix in turn.
            String[] keys = Request.Form.AllKeys;
            for (int i = 0; i <= keys.GetUpperBound(0); i++) 
            {
                // For example "cmdEdit_12" splits into ["cmdEdit","12"], giving rule id 12.
                if(keys[i].StartsWith("cmdEdit_"))
                {
                    String[] arrurl = keys[i].Split("_".ToCharArray ());

                    long iRuleID = Convert.ToInt32(arrurl[1]);
                    EditingRule = true;
                    litRuleID.Text = "Editing Rule: " + Convert.ToString(iRuleID);
                    txtRuleID.Text = Convert.ToString(iRuleID );

                    // Looks the rule up in the list loaded above.
                    BuildRule brRule = m_brlBuildRules.GetRuleByID(iRuleID);

                    // An empty Table means the rule is not tied to one table (BuildRuleDataTable
                    // shows it as "All"), so the first table is selected instead.
                    if(brRule.Table.Length > 0)
                        ddlRuleTable.SelectedValue = brRule.Table;
                    else
                        ddlRuleTable.SelectedIndex = 0;

                    ruleField = brRule.Field;

                    // The field dropdown needs the table selected first, because FillFields
                    // filters by ddlRuleTable.SelectedValue on its first call. The literal is
                    // cleared because BuildFieldDropDown appends rather than replaces.
                    litRuleField.Text = "";
                    BuildFieldDropDown(litRuleField, "ddlRuleField", brRule.Field, false, true, "", true);

                    // Selecting the stored delimiter requires it to be one of the values
                    // FillDelimiterList adds.
                    ddlBlockDelim.SelectedValue = brRule.BlockDelimiter;
                    // Makes the editing branch below build the blocks from this rule's stored XML.
                    FirstEdit = true;
                }
                else if(keys[i].StartsWith("cmdDelete_"))
                {
                    // For example "cmdDelete_7" gives rule id 7.
                    String[] arrurl = keys[i].Split("_".ToCharArray ());

                    int iRuleID = Convert.ToInt32(arrurl[1]);



                    //iRuleID is a number.
                    Global.dbAdapter.DeleteBuildRule(iRuleID);
                    // Reload after deleting so the repeater no longer lists the removed rule.
                    LoadAllRules();
                    BuildRuleDataTable(rBuildRules);

                    // Closes the editor and resets the id and table through the EditingRule
                    // setter.
                    EditingRule = false;
                }
                else if(keys[i].StartsWith("cmdNew"))
                {

                    // A new rule starts with FirstEdit set and id -1, which routes the editing
                    // branch to BuildNewRule. txtNumBlocks is set to "1" to match that template's
                    // single block.
                    EditingRule = true;
                    FirstEdit = true;
                    ddlRuleTable.SelectedIndex = 0;
                    litRuleID.Text = "New Rule";
                    txtRuleID.Text = "-1";
                    ruleField = "";
                    litRuleField.Text = "";
                    BuildFieldDropDown(litRuleField, "ddlRuleField", ruleField, false, true, "", true);
                    ddlBlockDelim.SelectedValue = "";
                    txtNumBlocks.Text = "1";
                }
                else if(keys[i].StartsWith(cmdCancel.UniqueID))
                {
                    // Closing the editor also resets the id and table through the setter.
                    EditingRule = false;
                }
                else if(keys[i].StartsWith(cmdUpdate.UniqueID)) 
                {
                    // txtRuleID is a TextBox, so a non-numeric value would throw FormatException
                    // here.
                    int iRuleID = Convert.ToInt32(txtRuleID.Text);
                    string strTable = ddlRuleTable.SelectedValue;

                    // Reads the block inputs posted by the browser, not the markup this request
                    // would regenerate.
                    string strRule = BuildXMLFromBlocks();
                    string strDelim = ddlBlockDelim.SelectedValue;

                    // Ids of 0 or less mean the rule is new, so it is created instead of updated.
                    if(iRuleID > 0)
                        Global.dbAdapter.UpdateBuildRule(iRuleID, strTable, ruleField, strRule, strDelim);
                    else
                        Global.dbAdapter.CreateBuildRule(strTable, ruleField, strRule, strDelim);

                    // Reload so the list shows the saved rule before it is rebound.
                    LoadAllRules();
                    BuildRuleDataTable(rBuildRules);

                    EditingRule = false;

                }
                else if(keys[i].StartsWith("cmdAction_"))
                {
                    // Trace: "cmdAction_Block_2_Add" splits into ["cmdAction","Block","2","Add"].
                    // Element 1, lowercased to "block", selects the case, element 2 is the block
                    // index and the rest is the command.
                    String[] arrurl = keys[i].Split("_".ToCharArray ());

                    //1 = command, 2 = arg1, 3 = arg2, 4 = arg3....
                    switch(arrurl[1].ToLower())
                    {
                        case "add":
                            // Adds one block. The new block has no posted ddlBlock_n_Type, so
                            // RecoverBlocks renders it as an empty value block.
                            txtNumBlocks.Text = Convert.ToString(Convert.ToInt32(txtNumBlocks.Text) + 1); 
                            break;
                        case "delete":
                            // Removes the last block: RecoverBlocks loops one fewer time, so that
                            // block's inputs are not rendered again.
                            txtNumBlocks.Text = Convert.ToString(Convert.ToInt32(txtNumBlocks.Text) - 1);
                            break;
                        case "block":
                            //e.g. block_0_add, block_0_delete
                            m_iBlockCommandID = Convert.ToInt16(arrurl[2]);
                            // Joining from element 3 keeps any underscores that were part of the
                            // command text.
                            m_strBlockCommandText = String.Join("_", arrurl, 3, arrurl.Length - 3);
                            break;
                        default:
                            break;
                    }
                }

            }

            // Rendered after the key scan so any block or case count changes made above are
            // applied to this render.
            if(EditingRule)
            {

                // Builds the rule-field dropdown only when nothing in this request has filled
                // litRuleField yet, since BuildFieldDropDown appends to the literal.
                if(litRuleField.Text.Length <= 0)
                    BuildFieldDropDown(litRuleField, "ddlRuleField", ruleField, false, true, "", true);
                    


                // Makes the details area visible and labels the button by whether the rule already
                // has an id.
                RuleDetailsStyle = "";
                if(Convert.ToInt32(txtRuleID.Text) > 0)
                    cmdUpdate.Text = "Update";
                else
                    cmdUpdate.Text = "Add";

                // First render of a new rule uses the one-block template.
                if(FirstEdit && Convert.ToInt32(txtRuleID.Text) <= 0)
                {
                    BuildNewRule(litRuleDetails);
                    FirstEdit = false;
                }
                else if(FirstEdit)
                {
                    // First render of an existing rule parses its stored XML; this also sets
                    // txtNumBlocks to the number of blocks found.
                    BuildBlocksFromXML(litRuleDetails, m_brlBuildRules.GetRuleByID(Convert.ToInt32(txtRuleID.Text)).Rule);
                    FirstEdit = false;
                }
                else
                {
                    // Every later postback rebuilds the editor from posted values and applies any
                    // case command to its block.
                    RecoverBlocks(litRuleDetails, m_iBlockCommandID, m_strBlockCommandText);
                }

                
            }
            

            // Binds the whole page last, so binding expressions see the values set above.
            this.Page.DataBind();
        }

        /// <summary>
        /// Requires Page.User to be a CIPPrinciple; the cast throws InvalidCastException otherwise.
        /// </summary>
        private void SetupPermissions()
        {
            CIPPrinciple user = (CIPPrinciple)this.Page.User;

            isRuleAdmin = user.HasPermission(CIPPermission.SetRules);
        }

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
        #endregion

        #region Control Scripts
        /// <summary>
        /// Renders a single empty value block with index 0, set to Constant with an empty text box.
        /// Remove Block is disabled because there is only one block; Add Block stays enabled.
        /// </summary>
        protected void BuildNewRule(Literal litDetails)
        {
            litDetails.Text = "";

            BeginBlockTable(litDetails);

            BuildBlockType(litDetails, 0, "value");

            //value stuff
            litDetails.Text += "<tr><td colspan=\"2\"><table class=\"info_table\" cellspacing=\"0\" cellpadding=\"0\">";

            litDetails.Text += "<tr><td class=\"header\">Value from Field?</td><td class=\"header\">";

            litDetails.Text += "Constant";

            litDetails.Text += "</td></tr><tr><td class=\"border\">";

            // The checkbox auto-posts, so switching between Constant and Field immediately
            // rebuilds the block through RecoverValueBlock, which swaps the text box for a field
            // dropdown.
            BuildCheckBox(litDetails, "chkblock_" + Convert.ToString(0) + "_FieldValue", true, false);
            litDetails.Text += "</td><td class=\"rule_data\">";

            BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(0) + "_Value", "");
           

            litDetails.Text += "</td></tr>";
            litDetails.Text += "</table></td></tr>";

            //end value stuff

            EndBlockTable(litDetails);


            //buttons
            litDetails.Text += "<tr><td class=\"info_table_buttons\" colspan=\"2\">";

             //New Button
            BuildButton(litDetails, "cmdAction_Add", "Add Block", false);
            litDetails.Text += "&nbsp;";

            //Remove Button
            BuildButton(litDetails, "cmdAction_Delete", "Remove Block", true);
              
            litDetails.Text += "</td></tr>";
            //end buttons
        }

        /// <summary>
        /// Serialises the posted editor into XML. For example, a constant value block "abc"
        /// followed by an if block gives a rule element containing block type="value"
        /// fieldvalue="False" with text abc, then a block type="if" with its attributes.
        /// </summary>
        protected string BuildXMLFromBlocks()
        {
            StringWriter sw = new StringWriter();
            XmlDocument doc = new XmlDocument();

            //add parent rule node
            XmlNode ruleNode = doc.CreateElement("rule");
            doc.AppendChild(ruleNode);

            // A non-numeric txtNumBlocks would throw FormatException, and a value above Int16
            // range would throw OverflowException.
            int numBlocks = Convert.ToInt16(txtNumBlocks.Text);
            string block;


            for(int i = 0; i < numBlocks; i++)
            {
                // A missing type parameter returns "" and hits the default branch, so that block
                // is not written to the XML.
                block = GetParam("ddlBlock_" + Convert.ToString(i) + "_Type");

                switch(block.ToLower())
                {
                    case "value":
                        BuildXmlFromValueBlock(doc, ruleNode, i);
                        break;
                    case "if":
                        BuildXmlFromIfBlock(doc, ruleNode, i);
                        break;
                    case "switch":
                        BuildXmlFromSwitchBlock(doc, ruleNode, i);
                        break;
                    default:
                        break;
                }
            }

            //write output
            doc.Save(sw);
            // The StringWriter collects the saved document, which becomes the rule body passed to
            // Create/UpdateBuildRule.
            return sw.ToString();
        }

        /// <summary>
        /// Rebuilds every block from posted values. Only the block whose index equals iActionBlock
        /// receives strBlockCommand; all the others get "", so a case command touches just one
        /// switch block.
        /// </summary>
        protected void RecoverBlocks(Literal litDetails, int iActionBlock, string strBlockCommand)
        {
            litDetails.Text = "";

            int numBlocks = Convert.ToInt16(txtNumBlocks.Text);
            string strBlockType;

            for(int i = 0; i < numBlocks; i++)
            {
                //new Block
                strBlockType = GetParam("ddlBlock_" + Convert.ToString(i) +
                                           "_Type");
                BeginBlockTable(litDetails);

                // A block with no posted type, such as one just added by Add Block, is drawn as a
                // value block.
                if(strBlockType.Length == 0)
                    BuildBlockType(litDetails, i, "value");
                else 
                    BuildBlockType(litDetails, i, strBlockType);

                string actionCmd = "";

                if(iActionBlock == i)
                    actionCmd = strBlockCommand;

                switch(strBlockType.ToLower())
                {
                    case "value":
                        RecoverValueBlock(litDetails, i, actionCmd);
                        break;
                    case "if":
                        RecoverIfBlock(litDetails, i, actionCmd);
                        break;
                    case "switch":
                        RecoverSwitchBlock(litDetails, i, actionCmd);
                        break;
                    default:
                        // Unknown types are recovered as value blocks, matching the "value"
                        // fallback of the type selector above.
                        RecoverValueBlock(litDetails, i, actionCmd);
                        break;
                }

                

                EndBlockTable(litDetails);
            }

            //buttons
            litDetails.Text += "<tr><td class=\"info_table_buttons\" colspan=\"2\">";

             //New Button
            BuildButton(litDetails, "cmdAction_Add", "Add Block", (numBlocks >= MAX_BLOCKS));
            litDetails.Text += "&nbsp;";

            //Remove Button
            BuildButton(litDetails, "cmdAction_Delete", "Remove Block", (numBlocks <= 1));
              
            litDetails.Text += "</td></tr>";
            //end buttons
        }

        /// <summary>
        /// Rebuilds the editor from a stored rule. Block indexes come from a running count rather
        /// than the child position, so comments or whitespace nodes between blocks leave no gaps in
        /// the ddlBlock_n names that RecoverBlocks and BuildXMLFromBlocks expect.
        /// </summary>
        protected void BuildBlocksFromXML(Literal litDetails, string strXmlRule)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external entities or DTDs while parsing
            // the stored rule.
            doc.XmlResolver = null;
            doc.LoadXml(strXmlRule);

            XmlNode ruleNode = null;
            int i;
            for(i = 0; i < doc.ChildNodes.Count; i++)
            {
                // Takes the first top-level node named "rule", compared case-insensitively.
                if(doc.ChildNodes[i].LocalName.ToLower().Equals("rule"))
                {
                    ruleNode = doc.ChildNodes[i];
                    break;
                }
            }

            litDetails.Text = "";

            // Without a rule element the editor stays empty and txtNumBlocks keeps its previous
            // value.
            if(ruleNode == null)
                return;

            int numBlocks = 0;

            for(int i2 = 0; i2 < ruleNode.ChildNodes.Count; i2++)
            {
                //required child
                if(ruleNode.ChildNodes[i2].LocalName.ToLower().Equals("block"))
                {
                    XmlNode nodeBlock = ruleNode.ChildNodes[i2];

                    BeginBlockTable(litDetails);

                    // Each block needs a type attribute. A block of unknown type still gets a type
                    // selector but no body.
                    BuildBlockType(litDetails, numBlocks, nodeBlock.Attributes["type"].Value);

                    
                    switch(nodeBlock.Attributes["type"].Value.ToLower())
                    {
                        case "value":
                            BuildValueBlockFromXML(litDetails, numBlocks, nodeBlock);
                            break;
                        case "if":
                            BuildIfBlockFromXML(litDetails, numBlocks, nodeBlock);
                            break;
                        case "switch":
                            BuildSwitchBlockFromXML(litDetails, numBlocks, nodeBlock);
                            break;
                        default:
                            break;
                    }

                    EndBlockTable(litDetails);

                    numBlocks++;
                }
            }

            // Records the block count for the next postback's RecoverBlocks and for saving.
            txtNumBlocks.Text = Convert.ToString(numBlocks);
            //buttons
            litDetails.Text += "<tr><td class=\"info_table_buttons\" colspan=\"2\">";

             //New Button
            BuildButton(litDetails, "cmdAction_Add", "Add Block", (numBlocks >= MAX_BLOCKS));
            litDetails.Text += "&nbsp;";

            //Remove Button
            BuildButton(litDetails, "cmdAction_Delete", "Remove Block", (numBlocks <= 1));
              
            litDetails.Text += "</td></tr>";
            //end buttons
        }

        /// <summary>
        /// Opens one block's wrapper row; every call must be paired with EndBlockTable to keep the
        /// table structure closed.
        /// </summary>
        protected void BeginBlockTable(Literal litDetails)
        {
            litDetails.Text += "<tr><td colspan=\"2\"><table id=\"block\" class=\"info_table\" cellspacing=\"0\" cellpadding=\"0\">";
        }

        protected void EndBlockTable(Literal litDetails)
        {
            litDetails.Text += "</table></td></tr>";
        }

        /// <summary>
        /// Writes the type selector for block n as ddlBlock_n_Type. It auto-posts on change, so the
        /// block is redrawn under the new type by RecoverBlocks. Matching is case-insensitive; when
        /// no option matches, none is marked selected.
        /// </summary>
        protected void BuildBlockType(Literal litDetails, int iBlockNum, string strCurrentType)
        {
                                
            litDetails.Text += "<tr><th>Block Type:</th><td class=\"data\">";

            litDetails.Text += "<select name=\"" + "ddlBlock_" + Convert.ToString(iBlockNum) + "_Type\"" +
                                AutoPostBackCode("ddlBlock_" + Convert.ToString(iBlockNum) + "_Type", "onChange") +
                                " id=\"" + "ddlBlock_" + Convert.ToString(iBlockNum) + "_Type\">";

            if((strCurrentType.ToLower()).Equals("if"))
                litDetails.Text += "<option selected =\"selected\" value=\"if\">If</option>";
            else
                litDetails.Text += "<option value=\"if\">If</option>";

            if((strCurrentType.ToLower()).Equals("switch"))
                litDetails.Text += "<option selected =\"selected\" value=\"switch\">Switch</option>";
            else
                litDetails.Text += "<option value=\"switch\">Switch</option>";

            if((strCurrentType.ToLower()).Equals("value"))
                litDetails.Text += "<option selected =\"selected\" value=\"value\">Value</option>";
            else
                litDetails.Text += "<option value=\"value\">Value</option>";

            //closing tags
            litDetails.Text += "</select></td></tr>";

            // Hidden field recording the type this block was last rendered with.
            BuildHidden(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_PrevType", strCurrentType);

        }


        /// <summary>
        /// Reads a value block. The fieldvalue attribute is parsed with Convert.ToBoolean, which
        /// accepts the "True"/"False" written by BuildXmlFromValueBlock, and the value is the text
        /// node that InnerText created.
        /// </summary>
        protected void BuildValueBlockFromXML(Literal litDetails, int iBlockNum, XmlNode xnBlock)
        {

            bool bValueFromField = Convert.ToBoolean(xnBlock.Attributes["fieldvalue"].Value);

            string strValue = "";

            if(xnBlock.HasChildNodes)
                strValue = xnBlock.FirstChild.Value;

            //value stuff
            litDetails.Text += "<tr><td colspan=\"2\"><table class=\"info_table\" cellspacing=\"0\" cellpadding=\"0\">";

            litDetails.Text += "<tr><td class=\"header\">Value from Field?</td><td class=\"header\">";

            if(bValueFromField)
                litDetails.Text += "Field";
            else
                litDetails.Text += "Constant";

            litDetails.Text += "</td></tr><tr><td class=\"border\">";

            BuildCheckBox(litDetails, "chkblock_" + Convert.ToString(iBlockNum) + "_FieldValue", true, bValueFromField);
            litDetails.Text += "</td><td class=\"rule_data\">";

            // A field-sourced value offers the searchable fields, including Table, minus the
            // rule's own field.
            if(bValueFromField)
                BuildFieldDropDown(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Value", strValue, true, false, ruleField, false);
            else
                BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Value", strValue);
            

            litDetails.Text += "</td></tr>";
            litDetails.Text += "</table></td></tr>";
            //end value stuff
        }

        /// <summary>
        /// The checkbox is posted only when ticked, so any non-empty posted value means the value
        /// comes from a field.
        /// </summary>
        protected void RecoverValueBlock(Literal litDetails, int iBlockNum, string strCommand)
        {
            string strFieldValue = GetParam("chkblock_" + Convert.ToString(iBlockNum) +
                                            "_FieldValue");
            string strValue = GetParam("txtBlock_" + Convert.ToString(iBlockNum) +
                                            "_Value");

            bool bFieldValue = false;
            if(strFieldValue.Length > 0)
                bFieldValue = true;

            //value stuff
            litDetails.Text += "<tr><td colspan=\"2\"><table class=\"info_table\" cellspacing=\"0\" cellpadding=\"0\">";

            litDetails.Text += "<tr><td class=\"header\">Value from Field?</td><td class=\"header\">";

            if(bFieldValue)
                litDetails.Text += "Field";
            else
                litDetails.Text += "Constant";

            litDetails.Text += "</td></tr><tr><td class=\"border\">";

            BuildCheckBox(litDetails, "chkblock_" + Convert.ToString(iBlockNum) + "_FieldValue", true, bFieldValue);
            litDetails.Text += "</td><td class=\"rule_data\">";

            if(bFieldValue)
                BuildFieldDropDown(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Value", strValue, true, false, ruleField, false);
            else
                BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Value", strValue);
            

            litDetails.Text += "</td></tr>";
            litDetails.Text += "</table></td></tr>";
            //end value stuff
        }

        /// <summary>
        /// Writes one value block: the type attribute is "value", fieldvalue is "True" or "False"
        /// from Convert.ToString(bool), and the text is the posted value.
        /// </summary>
        protected void BuildXmlFromValueBlock(XmlDocument xdDoc, XmlNode xnParent, int iBlockNum)
        {
            string strFieldValue = GetParam("chkblock_" + Convert.ToString(iBlockNum) +
                                           "_FieldValue");
            string strValue = GetParam("txtBlock_" + Convert.ToString(iBlockNum) +
                                            "_Value");

            bool bFieldValue = false;
            if(strFieldValue.Length > 0)
                bFieldValue = true;

            //parent
            XmlNode nodeValueBlock = xdDoc.CreateElement("block");
            xnParent.AppendChild(nodeValueBlock);
            
            //get the attribute
            XmlAttribute xattr = null;

            //build attributes
            //type
            xattr = xdDoc.CreateAttribute("type");
            xattr.Value = "value";
            nodeValueBlock.Attributes.Append(xattr);


            //fieldvalue
            xattr = xdDoc.CreateAttribute("fieldvalue");
            xattr.Value = Convert.ToString(bFieldValue);
            nodeValueBlock.Attributes.Append(xattr);

            // InnerText escapes markup characters, so any entered text is stored as a text node.
            nodeValueBlock.InnerText = strValue;
            
        }

        /// <summary>
        /// Reads an if block. Conditions containing "data" need no comparison value, so the compare
        /// column is omitted and the compare attribute is not read. Every other condition requires
        /// the compare attribute.
        /// </summary>
        protected void BuildIfBlockFromXML(Literal litDetails, int iBlockNum, XmlNode xnBlock)
        {

            bool bValueFromField = Convert.ToBoolean(xnBlock.Attributes["fieldvalue"].Value);

            bool bNoCompare = false;

            string strValue = "";

            if(xnBlock.HasChildNodes)
                strValue = xnBlock.FirstChild.Value;

            // For example, "!containsdata".IndexOf("data") is 10, so no compare value is needed;
            // for "=" it is -1.
            if(xnBlock.Attributes["condition"].Value.ToLower().IndexOf("data") > -1)
            {
                bNoCompare = true;
            }


            //value stuff
            litDetails.Text += "<tr><td colspan=\"2\"><table class=\"info_table\" cellspacing=\"0\" cellpadding=\"0\">";


            //header info
            litDetails.Text += "<tr><td class=\"header\">Data Source</td><td class=\"header\">Condition</td>";

            if(!bNoCompare)
            {
                litDetails.Text += "<td class=\"header\">Value to compare to</td>";
            }
            
            litDetails.Text += "<td class=\"header\">Value from Field?</td>";

            litDetails.Text += "<td class=\"header\">";



            if(bValueFromField)
                litDetails.Text += "Field";
            else
                litDetails.Text += "Constant";

            litDetails.Text += "</td></tr>";

            //data
            litDetails.Text += "<tr><td class=\"border\">";

            BuildFieldDropDown(litDetails, "ddlBlock_" + Convert.ToString(iBlockNum) + "_Source", 
                                           xnBlock.Attributes["source"].Value, true, false, ruleField, false);

            litDetails.Text += "</td><td class=\"border\">";
            // The last argument is false, so if blocks are not offered the Default Case
            // comparator.
            BuildComparatorDropDown(litDetails, "ddlBlock_" + Convert.ToString(iBlockNum) + "_Condition",
                                               xnBlock.Attributes["condition"].Value, false);

            litDetails.Text += "</td>";

            if(!bNoCompare)
            {
                litDetails.Text += "<td class=\"rule_data\">";

                BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Compare",
                                      xnBlock.Attributes["compare"].Value);
            
                        litDetails.Text += "</td>";
            }

            litDetails.Text += "<td class=\"border\">";

            // The value cell shows a field dropdown or a text box, chosen by fieldvalue, just as
            // in value blocks.
            BuildCheckBox(litDetails, "chkBlock_" + Convert.ToString(iBlockNum) + "_FieldValue",
                                     true, bValueFromField);
            litDetails.Text += "</td><td class=\"rule_data\">";

            if(bValueFromField)
                BuildFieldDropDown(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Value",
                                             strValue, true, false, ruleField, false);
            else
                BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Value", strValue);
            

            litDetails.Text += "</td></tr>";
            litDetails.Text += "</table></td></tr>";
            //end value stuff
        }

        /// <summary>
        /// Rebuilds an if block from posted values. Changing the condition auto-posts, and the
        /// compare column appears or disappears according to whether the new condition contains
        /// "data".
        /// </summary>
        protected void RecoverIfBlock(Literal litDetails, int iBlockNum, string strCommand)
        {
            string strSource = GetParam("ddlBlock_" + Convert.ToString(iBlockNum) + "_Source");
            string strCondition = GetParam("ddlBlock_" + Convert.ToString(iBlockNum) + "_Condition");
            string strCompare = GetParam("txtBlock_" + Convert.ToString(iBlockNum) + "_Compare");



            string strFieldValue = GetParam("chkBlock_" + Convert.ToString(iBlockNum) + "_FieldValue");
            string strValue = GetParam("txtBlock_" + Convert.ToString(iBlockNum) + "_Value");

            bool bFieldValue = false;
            if(strFieldValue.Length > 0)
                bFieldValue = true;

            bool bNoCompare = false;

            // An empty posted condition does not contain "data", so the compare box is shown;
            // BuildComparatorDropDown then shows "=" as selected.
            if(strCondition.ToLower().IndexOf("data") > -1)
            {
                bNoCompare = true;
            }

            //value stuff
            litDetails.Text += "<tr><td colspan=\"2\"><table class=\"info_table\" cellspacing=\"0\" cellpadding=\"0\">";


            //header info
            litDetails.Text += "<tr><td class=\"header\">Data Source</td><td class=\"header\">Condition</td>";

            if(!bNoCompare)
            {
                litDetails.Text += "<td class=\"header\">Value to compare to</td>";
            }
            
            litDetails.Text += "<td class=\"header\">Value from Field?</td>";

            litDetails.Text += "<td class=\"header\">";

            if(bFieldValue)
                litDetails.Text += "Field";
            else
                litDetails.Text += "Constant";

            litDetails.Text += "</td></tr>";

            //data
            litDetails.Text += "<tr><td class=\"border\">";

            BuildFieldDropDown(litDetails, "ddlBlock_" + Convert.ToString(iBlockNum) + "_Source", 
                                           strSource, true, false, ruleField, false);

            litDetails.Text += "</td><td class=\"border\">";
            BuildComparatorDropDown(litDetails, "ddlBlock_" + Convert.ToString(iBlockNum) + "_Condition",
                                               strCondition, false);

            litDetails.Text += "</td>";

            if(!bNoCompare)
            {
                litDetails.Text += "<td class=\"rule_data\">";

                BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Compare",
                                      strCompare);
            
                        litDetails.Text += "</td>";
            }

            litDetails.Text += "<td class=\"border\">";

            BuildCheckBox(litDetails, "chkBlock_" + Convert.ToString(iBlockNum) + "_FieldValue",
                                     true, bFieldValue);
            litDetails.Text += "</td><td class=\"rule_data\">";

            if(bFieldValue)
                BuildFieldDropDown(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Value",
                                             strValue, true, false, ruleField, false);
            else
                BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_Value", strValue);
            

            litDetails.Text += "</td></tr>";
            litDetails.Text += "</table></td></tr>";
            //end value stuff
        }

        /// <summary>
        /// Writes type="if" with source, condition, an optional compare and fieldvalue attributes,
        /// plus the value as text. Compare is left out for data conditions, which is also when
        /// BuildIfBlockFromXML skips reading it.
        /// </summary>
        protected void BuildXmlFromIfBlock(XmlDocument xdDoc, XmlNode xnParent, int iBlockNum)
        {
            string strSource = GetParam("ddlBlock_" + Convert.ToString(iBlockNum) + "_Source");
            string strCondition = GetParam("ddlBlock_" + Convert.ToString(iBlockNum) + "_Condition");
            string strCompare = GetParam("txtBlock_" + Convert.ToString(iBlockNum) + "_Compare");



            string strFieldValue = GetParam("chkBlock_" + Convert.ToString(iBlockNum) + "_FieldValue");
            string strValue = GetParam("txtBlock_" + Convert.ToString(iBlockNum) + "_Value");

            bool bFieldValue = false;
            if(strFieldValue.Length > 0)
                bFieldValue = true;

            bool bNoCompare = false;

            if(strCondition.ToLower().IndexOf("data") > -1)
            {
                bNoCompare = true;
            }

            XmlNode nodeIfBlock = xdDoc.CreateElement("block");
            xnParent.AppendChild(nodeIfBlock);
            
            //get the attribute
            XmlAttribute xattr = null;

            //build attributes
            //type
            xattr = xdDoc.CreateAttribute("type");
            xattr.Value = "if";
            nodeIfBlock.Attributes.Append(xattr); 

            //source
            xattr = xdDoc.CreateAttribute("source");
            xattr.Value = strSource;
            nodeIfBlock.Attributes.Append(xattr); 

            //condition
            xattr = xdDoc.CreateAttribute("condition");
            xattr.Value = strCondition;
            nodeIfBlock.Attributes.Append(xattr);

            // The same "data" test as when rendering, so saved XML and the editor agree on when
            // compare exists.
            if(!bNoCompare)
            {
                //compare
                xattr = xdDoc.CreateAttribute("compare");
                xattr.Value = strCompare;
                nodeIfBlock.Attributes.Append(xattr);
            }

            //fieldvalue
            xattr = xdDoc.CreateAttribute("fieldvalue");
            xattr.Value = Convert.ToString(bFieldValue);
            nodeIfBlock.Attributes.Append(xattr);

            nodeIfBlock.InnerText = strValue;
            
        }

        /// <summary>
        /// Reads a switch block: one source dropdown for the whole block, then one row per case
        /// child. Cases are numbered by a running count, and that count is written to the hidden
        /// _NumCases input for the next postback.
        /// </summary>
        protected void BuildSwitchBlockFromXML(Literal litDetails, int iBlockNum, XmlNode xnBlock)
        {
           
                                
            litDetails.Text += "<tr><th>Data Source</th><td class=\"data\">";

             BuildFieldDropDown(litDetails, "ddlBlock_" + Convert.ToString(iBlockNum) +
                                            "_Source",
                                            xnBlock.Attributes["source"].Value,
                                            true, false, ruleField, false);

            litDetails.Text += "</td></tr>";



            
            litDetails.Text += "<tr><td colspan=\"2\"><table class=\"info_table\" cellspacing=\"0\" cellpadding=\"0\">";

            //header info
            litDetails.Text += "<tr><td class=\"header\">Condition</td>";

            
            litDetails.Text += "<td class=\"header\">Value to compare to</td>";
            
            litDetails.Text += "<td class=\"header\">Value from Field?</td>";

            litDetails.Text += "<td class=\"header\">Output Value</td></tr>";

            int iNumCases = 0;  
            XmlNode nodeCase;

            for(int i = 0; i < xnBlock.ChildNodes.Count; i++)
            {
                nodeCase = xnBlock.ChildNodes[i];

                //required child
                if(nodeCase.LocalName.ToLower().Equals("case"))
                {
                    bool bFieldValue = Convert.ToBoolean(nodeCase.Attributes["fieldvalue"].Value);

                    bool bNoCompare = false;

                    string strValue = "";

                    if(nodeCase.HasChildNodes)
                        strValue = nodeCase.FirstChild.Value;

                    // Both the data conditions and "default" have no comparison value; the compare
                    // cell gets a non-breaking space instead.
                    if(nodeCase.Attributes["condition"].Value.ToLower().IndexOf("data") > -1 ||
                       nodeCase.Attributes["condition"].Value.ToLower().Equals("default"))
                    {
                        bNoCompare = true;
                    }

                    litDetails.Text += "<tr><td class=\"border\">";

                    // Passing true offers Default Case, which only switch cases may use.
                    BuildComparatorDropDown(litDetails, "ddlBlock_" + Convert.ToString(iBlockNum)
                                            + "_Case_" + Convert.ToString(iNumCases) + "_Condition",
                                               nodeCase.Attributes["condition"].Value, true);

                    litDetails.Text += "</td><td class=\"rule_data\">";

                    if(!bNoCompare)
                    {
                        BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum)
                                              + "_Case_" + Convert.ToString(iNumCases) + "_Compare",
                                              nodeCase.Attributes["compare"].Value);
                    }
                    else
                    {
                        litDetails.Text += "&nbsp;";

                    }

                    litDetails.Text += "</td><td class=\"border\">";

                    BuildCheckBox(litDetails, "chkBlock_" + Convert.ToString(iBlockNum) 
                                                      + "_Case_" + Convert.ToString(iNumCases) + "_FieldValue",
                                             true, bFieldValue);
                    litDetails.Text += "</td><td class=\"rule_data\">";

                    if(bFieldValue)
                        BuildFieldDropDown(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) 
                                                        + "_Case_" + Convert.ToString(iNumCases) + "_Value",
                                                     strValue, true, false, ruleField, false);
                    else
                        BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) 
                                                 + "_Case_" + Convert.ToString(iNumCases) + "_Value", 
                                                 strValue);
            

                    litDetails.Text += "</td></tr>";
                    iNumCases++;
                }

            }
            // Later postbacks read the case count from this hidden input.
            BuildHidden(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_NumCases", Convert.ToString(iNumCases));
            

            // The button row follows. Add Case uses the overload without a disabled flag, so it is
            // always enabled; Remove Case is disabled at one case. Their names,
            // cmdAction_Block_n_Add and _Delete, route the command to this block through
            // Page_Load.
            litDetails.Text += "</table></td></tr>";
            //end value stuff

            //buttons
            litDetails.Text += "<tr><td class=\"info_table_buttons\" colspan=\"2\">";

             //New Button
            BuildButton(litDetails, "cmdAction_Block_" + Convert.ToString(iBlockNum) + "_Add", "Add Case");
            litDetails.Text += "&nbsp;";

            //Remove Button
            BuildButton(litDetails, "cmdAction_Block_" + Convert.ToString(iBlockNum) + "_Delete", "Remove Case", (iNumCases <= 1));
              
            litDetails.Text += "</td></tr>";
            //end buttons
        }

        /// <summary>
        /// Rebuilds a switch block from posted values. The case count comes from hidden _NumCases,
        /// or 1 when absent, as for a block just switched to Switch. A command then adjusts it:
        /// with "2" and Add, three rows are drawn.
        /// </summary>
        protected void RecoverSwitchBlock(Literal litDetails, int iBlockNum, string strCommand)
        {
            string strSource = GetParam("ddlBlock_" + Convert.ToString(iBlockNum) + "_Source");

            string strNumCases = GetParam("txtBlock_" + Convert.ToString(iBlockNum) + "_NumCases");

            int iNumCases = 1;
            if(strNumCases.Length > 0)
                iNumCases = Convert.ToInt16(strNumCases);

            // Rows beyond the posted count have no posted inputs, so an added case appears empty
            // with "=" selected.
            switch(strCommand.ToLower())
            {
                //e.g. block_0_add, block_0_delete
                case "add":
                    iNumCases++;
                    break;
                case "delete":
                    iNumCases--;
                    break;
                default:
                    break;
            }

            int i;  
            string strCondition, strCompare, strFieldValue, strValue;
            bool bFieldValue, bNoCompare;


            litDetails.Text += "<tr><th>Data Source</th><td class=\"data\">";

             BuildFieldDropDown(litDetails, "ddlBlock_" + Convert.ToString(iBlockNum) +
                                            "_Source",
                                            strSource,
                                            true, false, ruleField, false);

            litDetails.Text += "</td></tr>";



            
            litDetails.Text += "<tr><td colspan=\"2\"><table class=\"info_table\" cellspacing=\"0\" cellpadding=\"0\">";

            //header info
            litDetails.Text += "<tr><td class=\"header\">Condition</td>";

            
            litDetails.Text += "<td class=\"header\">Value to compare to</td>";
            
            litDetails.Text += "<td class=\"header\">Value from Field?</td>";

            litDetails.Text += "<td class=\"header\">Output Value</td></tr>";

            // Delete lowers the count, so the last case's inputs are not redrawn and are lost.
            for(i = 0; i < iNumCases; i++)
            {
                strCondition = GetParam("ddlBlock_" + Convert.ToString(iBlockNum)
                                                    + "_Case_" + Convert.ToString(i) + "_Condition");

                strCompare = GetParam("txtBlock_" + Convert.ToString(iBlockNum)
                                              + "_Case_" + Convert.ToString(i) + "_Compare");

                strFieldValue = GetParam("chkBlock_" + Convert.ToString(iBlockNum) 
                                                      + "_Case_" + Convert.ToString(i) + "_FieldValue");

                strValue = GetParam("txtBlock_" + Convert.ToString(iBlockNum)
                                                 + "_Case_" + Convert.ToString(i) + "_Value");

                bFieldValue = false;
                if(strFieldValue.Length > 0)
                    bFieldValue = true;

                bNoCompare = false;

                // Same no-compare rule as when rendering from XML: data conditions and the default
                // case.
                if(strCondition.ToLower().IndexOf("data") > -1 ||
                   strCondition.ToLower().Equals("default"))
                {
                    bNoCompare = true;
                }

                litDetails.Text += "<tr><td class=\"border\">";

                BuildComparatorDropDown(litDetails, "ddlBlock_" + Convert.ToString(iBlockNum)
                                        + "_Case_" + Convert.ToString(i) + "_Condition",
                                               strCondition, true);

                litDetails.Text += "</td><td class=\"rule_data\">";

                if(!bNoCompare)
                {
                    BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum)
                                              + "_Case_" + Convert.ToString(i) + "_Compare",
                                              strCompare);
                }
                else
                {
                    litDetails.Text += "&nbsp;";
                }

                litDetails.Text += "</td><td class=\"border\">";

                BuildCheckBox(litDetails, "chkBlock_" + Convert.ToString(iBlockNum) 
                                                      + "_Case_" + Convert.ToString(i) + "_FieldValue",
                                             true, bFieldValue);
                litDetails.Text += "</td><td class=\"rule_data\">";

                if(bFieldValue)
                    BuildFieldDropDown(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) 
                                                        + "_Case_" + Convert.ToString(i) + "_Value",
                                                     strValue, true, false, ruleField, false);
                else
                    BuildTextBox(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) 
                                                 + "_Case_" + Convert.ToString(i) + "_Value", 
                                                 strValue);
            

                litDetails.Text += "</td></tr>";
            }
            // The hidden count is written after any Add/Delete adjustment, so saving and the next
            // postback use the new count.
            BuildHidden(litDetails, "txtBlock_" + Convert.ToString(iBlockNum) + "_NumCases", Convert.ToString(iNumCases));
            

            litDetails.Text += "</table></td></tr>";
            //end value stuff

            //buttons
            litDetails.Text += "<tr><td class=\"info_table_buttons\" colspan=\"2\">";

             //New Button
            BuildButton(litDetails, "cmdAction_Block_" + Convert.ToString(iBlockNum) + "_Add", "Add Case");
            litDetails.Text += "&nbsp;";

            //Remove Button
            BuildButton(litDetails, "cmdAction_Block_" + Convert.ToString(iBlockNum) + "_Delete", "Remove Case", (iNumCases <= 1));
              
            litDetails.Text += "</td></tr>";
            //end buttons
        }

        /// <summary>
        /// Writes type="switch" with a source attribute. Each case element has a condition, an
        /// optional compare and fieldvalue attributes, and the output value as text. No case
        /// command is applied here; the posted _NumCases is used as is, defaulting to 1.
        /// </summary>
        protected void BuildXmlFromSwitchBlock(XmlDocument xdDoc, XmlNode xnParent, int iBlockNum)
        {
            string strSource = GetParam("ddlBlock_" + Convert.ToString(iBlockNum) + "_Source");

            string strNumCases = GetParam("txtBlock_" + Convert.ToString(iBlockNum) + "_NumCases");

            int iNumCases = 1;
            if(strNumCases.Length > 0)
                iNumCases = Convert.ToInt16(strNumCases);

            int i;  
            string strCondition, strCompare, strFieldValue, strValue;
            bool bFieldValue, bNoCompare;

            XmlNode nodeSwitch = xdDoc.CreateElement("block");
            xnParent.AppendChild(nodeSwitch);
            
            //get the attribute
            XmlAttribute xattr = null;

            //build attributes
            //type
            xattr = xdDoc.CreateAttribute("type");
            xattr.Value = "switch";
            nodeSwitch.Attributes.Append(xattr);

            //source
            xattr = xdDoc.CreateAttribute("source");
            xattr.Value = strSource;
            nodeSwitch.Attributes.Append(xattr);

            for(i = 0; i < iNumCases; i++)
            {
                strCondition = GetParam("ddlBlock_" + Convert.ToString(iBlockNum)
                                                    + "_Case_" + Convert.ToString(i) + "_Condition");

                strCompare = GetParam("txtBlock_" + Convert.ToString(iBlockNum)
                                              + "_Case_" + Convert.ToString(i) + "_Compare");

                strFieldValue = GetParam("chkBlock_" + Convert.ToString(iBlockNum) 
                                                      + "_Case_" + Convert.ToString(i) + "_FieldValue");

                strValue = GetParam("txtBlock_" + Convert.ToString(iBlockNum)
                                                 + "_Case_" + Convert.ToString(i) + "_Value");

                bFieldValue = false;
                if(strFieldValue.Length > 0)
                    bFieldValue = true;

                bNoCompare = false;

                // An empty condition is not treated as no-compare, so its compare attribute is
                // still written, possibly empty.
                if(strCondition.ToLower().IndexOf("data") > -1 ||
                   strCondition.ToLower().Equals("default"))
                {
                    bNoCompare = true;
                }

                //case
                XmlNode nodeCase = xdDoc.CreateElement("case");
                nodeSwitch.AppendChild(nodeCase);
            
                //condition
                xattr = xdDoc.CreateAttribute("condition");
                xattr.Value = strCondition;
                nodeCase.Attributes.Append(xattr); 

                if(!bNoCompare)
                {
                    //compare
                    xattr = xdDoc.CreateAttribute("compare");
                    xattr.Value = strCompare;
                    nodeCase.Attributes.Append(xattr); 
                }

                //fieldvalue
                xattr = xdDoc.CreateAttribute("fieldvalue");
                xattr.Value = Convert.ToString(bFieldValue);
                nodeCase.Attributes.Append(xattr); 

                nodeCase.InnerText = strValue;
            }
        }

        /// <summary>
        /// Replaces the cached list on each call so later lookups see database changes.
        /// </summary>
        protected void LoadAllRules()
        {
            m_brlBuildRules = new BuildRuleList();
            m_brlBuildRules.Load();
        }

        /// <summary>
        /// Copies each rule's id, table and field into a three-column table for the repeater. An
        /// empty table name is shown as "All".
        /// </summary>
        protected void BuildRuleDataTable(Repeater rRuleTable)
        {
            DataTable dt = new DataTable();
            
            DataColumn idColumn = new DataColumn("RuleID");
            dt.Columns.Add(idColumn);

            DataColumn tableColumn = new DataColumn("RuleTable");
            dt.Columns.Add(tableColumn);

            DataColumn fieldColumn = new DataColumn("RuleField"); 
            dt.Columns.Add(fieldColumn);

            DataRow dr;

            for(int i = 0; i < m_brlBuildRules.Count; i++)
            {
                dr = dt.NewRow();

                dr["RuleID"] = Convert.ToString(
                    m_brlBuildRules[i].ID);

                if(m_brlBuildRules[i].Table.Length == 0)
                    dr["RuleTable"] = "All";
                else
                    dr["RuleTable"] = m_brlBuildRules[i].Table;


                dr["RuleField"] =
                    m_brlBuildRules[i].Field;
                
                dt.Rows.Add(dr);
                dr = null;

            }

            // Binding happens here, before the table is released.
            rRuleTable.DataSource = dt;
            rRuleTable.DataBind();
            dt.Dispose();
        }

        /// <summary>
        /// HtmlEncode keeps quotes and angle brackets in the value from ending the attribute early.
        /// </summary>
        protected void BuildHidden(Literal litDetails, string strControlID, string strValue)
        {
                litDetails.Text += "<input type=\"hidden\" id=\"" + strControlID +
                                                    "\" name=\"" + strControlID + 
                                                    "\" value=\"" + HttpUtility.HtmlEncode(strValue) + "\"\"/>";
        }

        /// <summary>
        /// The label goes into the markup unencoded; every caller in this class passes a fixed
        /// label.
        /// </summary>
        protected void BuildButton(Literal litDetails, string strControlID, string strValue)
        {
            litDetails.Text += "<input type=\"submit\" id=\"" + strControlID +
                                                "\" name=\"" + strControlID + 
                                                "\" value=\"" + strValue + "\"\"" +
                                                "/>";

        }

        /// <summary>
        /// Same as the three-argument overload, but when bDisabled is true it adds
        /// disabled="disabled". Disabled inputs are not submitted, so the button cannot trigger its
        /// cmdAction key.
        /// </summary>
        protected void BuildButton(Literal litDetails, string strControlID, string strValue, bool bDisabled)
        {
            if(bDisabled)
            {
                    litDetails.Text += "<input type=\"submit\" id=\"" + strControlID +
                                                "\" name=\"" + strControlID + 
                                                "\" value=\"" + strValue + "\"\"" +
                                                " disabled=\"disabled\"/>";
            }
            else
            {

                litDetails.Text += "<input type=\"submit\" id=\"" + strControlID +
                                                "\" name=\"" + strControlID + 
                                                "\" value=\"" + strValue + "\"\"" +
                                                "/>";
            }
        }

        /// <summary>
        /// No value attribute is written, so under the HTML form rules a ticked box posts "on" and
        /// an unticked one posts nothing. The readers rely on this by testing for a non-empty
        /// value.
        /// </summary>
        protected void BuildCheckBox(Literal litDetails, string strControlID, bool bAutoPostBack, bool bChecked)
        {
            litDetails.Text += "<input id=\"" + strControlID + 
                                 "\" type=\"checkbox\" name=\""+ strControlID + "\"";
            if(bAutoPostBack)
                litDetails.Text += AutoPostBackCode(strControlID, "onClick");


            if(bChecked)
                litDetails.Text += " checked";



            litDetails.Text += "/>";

        }

        /// <summary>
        /// With a null value no value attribute is written; otherwise the value is HTML-encoded
        /// into the attribute.
        /// </summary>
        protected void BuildTextBox(Literal litDetails, string strControlID, string strCurrentValue)
        {
            if(strCurrentValue != null)
            {
                litDetails.Text += "<input type=\"textbox\" id=\"" + strControlID + "\" name=\"" + 
                                                    strControlID + "\" value=\"" + 
                                                    HttpUtility.HtmlEncode(strCurrentValue) + "\"/>";
            }
            else
            {
                litDetails.Text += "<input type=\"textbox\" id=\"" + strControlID + "\" name=\"" + 
                                                    strControlID + "\"/>";
           }
        }

        /// <summary>
        /// The first call runs FillFields, which fills both field lists for the table selected at
        /// that moment; later calls reuse them. bUseRuleAllowedInstead picks the rules-allowed list
        /// over the searchable list.
        /// </summary>
        protected void BuildFieldDropDown(Literal litDetails, string strControlID, string strCurrentValue, bool bIncludeTable, bool bAutoPostBack, string strExclude,
                                          bool bUseRuleAllowedInstead)
        {
            ListItemCollection licFields = null;
            if(m_licFields == null)
                FillFields(Global.Configuration.ComponentTables);

            if(bUseRuleAllowedInstead)
                licFields = m_licRuleAllowedFields;
            else
                licFields = m_licFields;


            litDetails.Text += "<select id=\"" + strControlID + "\" name=\"" + strControlID + "\"";

            if(bAutoPostBack)
                litDetails.Text += AutoPostBackCode(strControlID, "onChange");
 
            litDetails.Text += "/>";

            for(int i = 0; i < licFields.Count; i++)
            {
                // The "table" entry is kept only when bIncludeTable is true, and the entry equal
                // to strExclude is dropped. For example, with ruleField "title", the Title field
                // is left out of value dropdowns. strExclude and strCurrentValue must be non-null.
                if((!licFields[i].Value.ToLower().Equals("table") || bIncludeTable) &&
                   (!licFields[i].Value.ToLower().Equals(strExclude.ToLower())))
                {
                if(strCurrentValue.ToLower().Equals(licFields[i].Value.ToLower()))
                    litDetails .Text  += "<option value=\"" + licFields[i].Value + "\" selected>" + licFields[i].Text + "</option>";
                else
                    litDetails .Text  += "<option value=\"" + licFields[i].Value + "\">" + licFields[i].Text + "</option>";
                }
            }
            litDetails.Text += "</select>";
        }

        /// <summary>
        /// Renders a comparator select that always auto-posts, so changing the condition re-renders
        /// the row with or without its compare box. The Default Case option is shown only when
        /// bIncludeDefault is true.
        /// </summary>
        protected void BuildComparatorDropDown(Literal litDetails, string strControlID, string strCurrentValue, bool bIncludeDefault)
        {
            if(m_licComparators == null)
            {
                DataFieldList dfl = new DataFieldList();

                dfl.Add(new DataField("default", "Default Case", (uint)0));
                dfl.Add(new DataField("=", "Equals", (uint)0));
                dfl.Add(new DataField("!=", "Does Not Equal", (uint)0));

                dfl.Add(new DataField("contains", "Contains", (uint)0));
                dfl.Add(new DataField("!contains", "Does Not Contain", (uint)0));

                dfl.Add(new DataField("containsdata", "Contains Data", (uint)0));
                dfl.Add(new DataField("!containsdata", "Does Not Contain Data", (uint)0));

                dfl.Add(new DataField("startswith", "Starts With", (uint)0));
                dfl.Add(new DataField("!startswith", "Does Not Start With", (uint)0));

                dfl.Add(new DataField("endswith", "Ends With", (uint)0));
                dfl.Add(new DataField("!endswith", "Does Not End With", (uint)0));

                // The order after sorting is whatever ordering DataField itself defines.
                ArrayList al = new ArrayList(dfl);
                al.Sort();

                

                m_licComparators = new ListItemCollection();

                for(int i = 0; i < al.Count; i++)
                {    
                    // Each ListItem has the display name as its text and the comparator token,
                    // such as "!contains", as its value; that value is what gets posted and
                    // stored.
                    m_licComparators.Add(new ListItem(((DataField)(al[i])).name, 
                                                       ((DataField)(al[i])).id));
                }

                dfl.Clear();
                al.Clear();
            }

            // A null or empty current value selects "=", so new conditions start as Equals.
            if(strCurrentValue == null)
                strCurrentValue = "=";
            else if(strCurrentValue.Length == 0)
                strCurrentValue = "=";


            litDetails.Text += "<select id=\"" + strControlID + "\" name=\"" + 
                                        strControlID + "\"" + AutoPostBackCode(strControlID, "onChange") + ">";


            for(int i = 0; i < m_licComparators.Count; i++)
            {
                if(!m_licComparators[i].Value.ToLower().Equals("default") || bIncludeDefault)
                {
                if(strCurrentValue.ToLower().Equals(m_licComparators[i].Value.ToLower()))
                    litDetails.Text += "<option value=\"" + m_licComparators[i].Value + "\" selected>" + m_licComparators[i].Text + "</option>";
                else
                    litDetails.Text += "<option value=\"" + m_licComparators[i].Value + "\">" + m_licComparators[i].Text + "</option>";
                }
            }
            litDetails.Text += "</select>";
        }

        /// <summary>
        /// For example, ("ddlBlock_0_Type","onChange") returns an onChange attribute calling
        /// __doPostBack('ddlBlock_0_Type',''), which submits the form. That control's name matches
        /// no command prefix in Page_Load, so the request only rebuilds the editor from posted
        /// values.
        /// </summary>
        protected string AutoPostBackCode(string strControlID, string strOnEvent)
        {
            // Must start with a space for the remainder of the code to be corrected printed out 
            return " " + strOnEvent + "=\"__doPostBack('" + strControlID + "','')\" language=\"javascript\"";   
        }
        #endregion

        #region Data Methods

        /// <summary>
        /// Only the table whose id matches ddlRuleTable.SelectedValue, compared case-insensitively,
        /// contributes fields. Searchable fields go to m_licFields and fields that allow rules go
        /// to m_licRuleAllowedFields; HasField skips duplicates in each.
        /// </summary>
        protected void FillFields(ComponentTableList dtlSchema)
        {
            DataFieldList licRuleFields = new DataFieldList();

            DataFieldList signupFields = new DataFieldList();

            for(int j = 0; j < dtlSchema.Count; j++)
            {

                if(dtlSchema[j].id.ToLower().Equals(ddlRuleTable.SelectedValue.ToLower()))
                {
                    //found our table to put fields into list.
                for(int i = 0; i < dtlSchema[j].fields.Count; i++)
                {
                    DataField df = dtlSchema[j].fields[i];

                    if(df.isSearchable &&
                       !licRuleFields.HasField(df))
                        licRuleFields.Add(df);

                    if(df.allowsRules &&
                       !signupFields.HasField(df))
                        signupFields.Add(df);
                }
                }
            }

			// The Table entry is added to the searchable list even when no table matched;
			// BuildFieldDropDown shows it only when bIncludeTable is true.
			licRuleFields.Add(new DataField("Table", "Table", (uint)0));

            ArrayList al = new ArrayList(licRuleFields);
                al.Sort();

            m_licFields = new ListItemCollection();

            // Both lists use the field name as the ListItem text and the field id as its value, so
            // posted values and stored rules refer to field ids.
            for(int i = 0; i < al.Count; i++)
            {    
                m_licFields.Add(new ListItem(((DataField)(al[i])).name, 
                                             ((DataField)(al[i])).id));
            }


            al = new ArrayList(signupFields);
            al.Sort();

            m_licRuleAllowedFields = new ListItemCollection();

            for(int i = 0; i < al.Count; i++)
            {    
                m_licRuleAllowedFields.Add(new ListItem(((DataField)(al[i])).name, 
                                                        ((DataField)(al[i])).id));
            }

            signupFields.Clear();
            al.Clear();
        }

        /// <summary>
        /// Fills the lists on demand, then adds the same ListItem instances held in
        /// m_licRuleAllowedFields to the dropdown.
        /// </summary>
        protected void FillFieldList(DropDownList ddlFields, ComponentTableList dtlSchema)
        {
            if(m_licRuleAllowedFields == null)
                FillFields(Global.Configuration.ComponentTables);


            for(int i = 0; i < m_licRuleAllowedFields.Count; i++)
            {    
                ddlFields.Items.Add(m_licRuleAllowedFields[i]);
            }
        }

        /// <summary>
        /// Page_Load passes bNoBlank true, so no blank item is added; the first table is then what
        /// SelectedIndex 0 resets to.
        /// </summary>
        protected void FillTableList(DropDownList ddlTables, ComponentTableList dtlSchema, bool bNoBlank)
        {
            if(!bNoBlank)
                ddlTables.Items.Add(new ListItem());

            ListItem item;
            for(int i = 0; i < dtlSchema.Count; i++)
            {
                item = new ListItem(dtlSchema[i].name, dtlSchema[i].id);
                ddlTables.Items.Add(item);
            }
        }


        /// <summary>
        /// The displayed names are labels; the values are what is saved as BlockDelimiter, with
        /// "None" stored as an empty string. Clearing first keeps repeated calls from duplicating
        /// entries.
        /// </summary>
        protected void FillDelimiterList(DropDownList ddlDelim)
        {
            ddlDelim.Items.Clear();

            ddlDelim.Items.Add(new ListItem("None", ""));
            ddlDelim.Items.Add(new ListItem("Backslash (\\)", "\\"));
            ddlDelim.Items.Add(new ListItem("Caret (^)", "^"));
            ddlDelim.Items.Add(new ListItem("Comma (,)", ","));
            ddlDelim.Items.Add(new ListItem("Comma Space (, )", ", "));
            ddlDelim.Items.Add(new ListItem("Exclamation (!)", "!"));
            ddlDelim.Items.Add(new ListItem("Pipe (|)", "|"));
            ddlDelim.Items.Add(new ListItem("Tilde (~)", "~"));

        }


        /// <summary>
        /// The form takes precedence over the query string. It returns "" when the name is absent
        /// and never null, which callers depend on when they call .Length or .ToLower on the
        /// result.
        /// </summary>
        protected string GetParam(string strParam)
        {
            // First check Form.
            if (Request.Form[strParam] != null)                          
                return Request.Form[strParam];

            // Next check QueryString.
            if (Request.QueryString[strParam] != null)                          
	            return Request.QueryString[strParam];

            // Not found in either collection
            return "";
        }
        #endregion


        #region Others
        /// <summary>
        /// For rows of the table built by BuildRuleDataTable, the item is a DataRowView. The column
        /// is one of RuleID, RuleTable or RuleField, all stored as strings.
        /// </summary>
        protected string GetDataColumn(object o, string columnName){
            return ((DataRowView)o).Row[columnName].ToString();
        }
        #endregion


    }
}
