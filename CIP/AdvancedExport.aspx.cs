/*
 * Lets a signed-in user upload a delimited bill-of-materials file. The user picks which column
 * holds part numbers, adds dropdowns of searchable component fields, and then views or downloads
 * the file enriched by a database lookup. The upload is kept in a per-user folder under the site
 * root and is re-read from disk whenever it is needed. Page_Load finds the stored file, binds its
 * headers and rows on the first request, and rebuilds the dynamic field dropdowns from the
 * AdditionalCount kept in ViewState. UpdateBom reads the user's choices back from those rebuilt
 * dropdowns, so BuildAdditionalControls has to run in Page_Load before any click handler uses
 * them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using System.Web.SessionState;
using LumenWorks.Framework.IO.Csv;
using AjaxControlToolkit;

namespace SYDALIX.CIP
{
    public class AdvancedExport : System.Web.UI.Page, IRequiresSessionState
    {
        /// <summary>
        /// Added to every field dropdown as a divider between component fields and manufacturer
        /// fields, with an empty item value; UpdateBom ignores any selection whose text equals this
        /// string.
        /// </summary>
        protected const string MFR_SEPERATOR = "***************  Manufacturer  ***************";
		protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }

		protected ASP.global_asax ApplicationInstance
		{
			get
			{
				return (ASP.global_asax)(this.Context.ApplicationInstance);
			}
		}
        protected Label bomErrorLbl;
        protected FileUpload fileUpload;
        protected Button uploadBtn;
        protected Button clearUploadButton;
        protected Label configErrorLbl;
        protected Label primaryKeyFieldLabel;
        protected DropDownList partNumberFieldDDL;
        protected PlaceHolder AdditionalControls;
        protected Button cmdAddField;
        protected Button cmdRemoveField;
        protected Button updateBomBtn;
        protected Button cmdExport;
        protected CheckBox cbExcel;
        protected DataGrid bomGV;
        /// <summary>
        /// Per-user folder path ending in a backslash, recomputed in Page_Load on each request so
        /// handlers can append a file name to it directly.
        /// </summary>
        protected string savePath;
        /// <summary>
        /// Full path of the stored upload, set from the folder in Page_Load or by a new upload; it
        /// stays null when the folder is empty, and UpdateBom checks for that.
        /// </summary>
        protected string bomFile;

        /// <summary>
        /// Rebuilt on every request with AdditionalCount entries; the search extender at the same
        /// index targets the dropdown by its ID.
        /// </summary>
        protected DropDownList[] additionalFieldList;
        protected ListSearchExtender[] additionalFieldListSearchExtender;

		/// <summary>
		/// Item list built from the configured component tables; each item's value has the form
		/// name|id.
		/// </summary>
		protected ListItemCollection searchableFields;

        /// <summary>
        /// Number of extra field dropdowns, stored in ViewState so it survives postbacks; it reads
        /// 0 when nothing has been stored yet, as on a first visit.
        /// </summary>
        public int AdditionalCount
        {
            get
            {
                object c = ViewState["AdditionalCount"];
                if (c == null) { return 0; }
                return (int)c;
            }
            set
            {
                ViewState["AdditionalCount"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Highlights this page's tab in the master page when that cell exists.
            HtmlTableCell tab = (HtmlTableCell)this.Master.FindControl("export_tab");
            if (tab != null) { tab.Attributes["class"] = "current"; }

            // Produces a path of the form <site root>\BOMs\<user name>\; the trailing backslash
            // matters because the upload and read code join file names straight onto it.
            savePath = Server.MapPath("~") + "\\BOMs\\" + User.Identity.Name + "\\";
            if (System.IO.Directory.Exists(savePath))
            {
                if (System.IO.Directory.GetFiles(savePath).Length > 0)
                {
                    string[] files = System.IO.Directory.GetFiles(savePath);
                    // Only the first file is used; an upload deletes the folder's other files
                    // before saving, so normally just one is present.
                    this.bomFile = files[0];

                    try
                    {
                        // Binding only on the first request leaves the column list and grid to
                        // their own state on postbacks, so a rebind does not overwrite the user's
                        // chosen part-number column.
                        if (!this.IsPostBack)
                        {
                            this.bomErrorLbl.Text = "";
                            this.partNumberFieldDDL.DataSource = GetCSVFields(this.bomFile);
                            this.partNumberFieldDDL.DataBind();
                            this.bomGV.DataSource = GetBaseData(this.bomFile);
                            this.bomGV.DataBind();
                        }

                        this.partNumberFieldDDL.Enabled = true;
                        this.cmdAddField.Enabled = true;
                        this.primaryKeyFieldLabel.Enabled = true;
                    }
                    catch (LumenWorks.Framework.IO.Csv.MalformedCsvException ex)
                    {
                        this.bomErrorLbl.Text = "The CSV file seems to be malformed. " + ex.Message;
                        // A file that fails to parse is deleted, so the next request does not hit
                        // the same error and the user is left to upload again.
                        foreach (string f in files) { System.IO.File.Delete(f); }
                    }
                    catch (Exception ex)
                    {
                        this.bomErrorLbl.Text = "Problem reading file.<br>" + ex.Message;
                        foreach (string f in files) { System.IO.File.Delete(f); }
                    }
                }
            }
            else
            {
                // Creates the folder on a first visit so that later GetFiles and SaveAs calls have
                // somewhere to work.
                System.IO.Directory.CreateDirectory(savePath);
            }

            this.searchableFields = GetSearchableFields(Global.Configuration.ComponentTables);

            // The add and remove buttons are detected by their UniqueID in the posted form rather
            // than through their click events, because click events fire after Page_Load, and the
            // count must change before BuildAdditionalControls runs in this same request.
            if (GetParam(this.cmdAddField.UniqueID).Length > 0)
            {
                this.AdditionalCount = this.AdditionalCount + 1;
            }
            else if (GetParam(this.cmdRemoveField.UniqueID).Length > 0)
            {
                this.AdditionalCount = this.AdditionalCount - 1;
            }
            
            if (this.AdditionalCount <= 1) { this.cmdRemoveField.Enabled = false; }
            else { this.cmdRemoveField.Enabled = true; this.updateBomBtn.Enabled = true; }
            
            this.BuildAdditionalControls();

            // Only empty dropdowns are filled, such as one that was just added, so a dropdown
            // whose items are restored from ViewState does not get them twice.
            for (int f = 0; f < this.additionalFieldList.Length; f++)
            {
                if (this.additionalFieldList[f].Items.Count == 0)
                {
                    for (int s = 0; s < this.searchableFields.Count; s++)
                    {
						// Compares against the name|id value format that GetSearchableFields
						// builds, leaving out the first component table's primary key field, which
						// the part-number column mapping already covers.
						if (this.searchableFields[s].Value != Global.Configuration.ComponentTables[0].primaryKeyField.name + "|" + Global.Configuration.ComponentTables[0].primaryKeyField.id)
                        {
                            this.additionalFieldList[f].Items.Add(this.searchableFields[s]);
                        }
                    }
                    // Preselects the first entry; the divider stays in the list as a choice.
                    this.additionalFieldList[f].SelectedIndex = 0;
                }
            }

			//Refresh page after session timeout.
			HtmlMeta meta = new HtmlMeta();
			meta.HttpEquiv = "Refresh";
			// Refreshes one minute before the session ends and sends the browser to the login page
			// with action=logout; for example, a Timeout of 20 gives 20*60-60 = 1140 seconds.
			meta.Content = Convert.ToString((Session.Timeout * 60) - 60) + "; url='" + FormsAuthentication.LoginUrl + "?action=logout" + "'";
			this.Header.Controls.Add(meta); 
        }

        /// <summary>
        /// Replaces any earlier file with the new upload, then binds its headers and rows the same
        /// way Page_Load does on a first request.
        /// </summary>
        protected void uploadBtn_Click(object sender, EventArgs e)
        {
            this.bomErrorLbl.Text = "";

            if (this.fileUpload.HasFile)
            {
                if (this.fileUpload.FileName.EndsWith(".csv", StringComparison.CurrentCultureIgnoreCase))
                {
                    string[] files = System.IO.Directory.GetFiles(savePath);
                    // Clearing the folder first means Page_Load's choice of the first file will
                    // find this upload on later requests.
                    foreach (string f in files) { System.IO.File.Delete(f); }

                    this.fileUpload.SaveAs(savePath + this.fileUpload.FileName);
                    // The folder is listed again after saving, so that if reading fails, the catch
                    // blocks also delete the file just saved.
                    files = System.IO.Directory.GetFiles(savePath);
                    if (File.Exists(savePath + this.fileUpload.FileName))
                    {
                        try
                        {
                            this.bomFile = savePath + this.fileUpload.FileName;
                            this.partNumberFieldDDL.DataSource = GetCSVFields(this.bomFile);
                            this.partNumberFieldDDL.DataBind();
                            this.bomGV.DataSource = GetBaseData(this.bomFile);
                            this.bomGV.DataBind();
                            this.partNumberFieldDDL.Enabled = true;
                            this.cmdAddField.Enabled = true;
                            this.primaryKeyFieldLabel.Enabled = true;
                        }
                        catch (LumenWorks.Framework.IO.Csv.MalformedCsvException ex)
                        {
                            this.bomErrorLbl.Text = "The CSV file seems to be malformed. " + ex.Message;
                            foreach (string f in files) { System.IO.File.Delete(f); }
                        }
                        catch (Exception ex)
                        {
                            this.bomErrorLbl.Text = "Problem reading file.<br>" + ex.Message;
                            foreach (string f in files) { System.IO.File.Delete(f); }
                        }
                    }

                    
                }
                else
                {
                    // The file is accepted by its extension alone; its content is only checked
                    // when the CSV reader parses it.
                    this.bomErrorLbl.Text = "File uploaded must be an CSV file (.csv)";
                    return;
                }
            }
            else
            {
                this.bomErrorLbl.Text = "You did not specify a file to upload.";
            }
        }

        /// <summary>
        /// Opens the file only to read the header row, using the first character of the configured
        /// separator as the delimiter; the true argument tells the reader that the first record
        /// holds the headers.
        /// </summary>
        private List<string> GetCSVFields(string filePath)
        {
            List<string> finalfields = new List<string>();

            StreamReader stream = null;
            CsvReader csv = null;

            try
            {
                stream = new StreamReader(File.OpenRead(filePath));
                csv = new CsvReader(stream, true, Global.Configuration.ImportExportSeparator.ToCharArray()[0]);
                string[] fields;

                try
                {
                    fields = csv.GetFieldHeaders();
                    finalfields.AddRange(fields);
                }
                catch (ArgumentException ex)
                {
                    // Rewraps the reader's ArgumentException with a duplicate-header message and
                    // keeps the original as the inner exception; callers display the message and
                    // delete the file.
                    throw new ArgumentException("File contains duplicate headers.", ex);
                }
            }
            finally
            {
                // The CSV reader is disposed before the underlying stream is closed; each is
                // skipped if its constructor never ran.
                if (csv != null) { csv.Dispose(); }
                if (stream != null) { stream.Close(); }
            }

            return finalfields;
        }

        /// <summary>
        /// Loads every data row into a table whose columns come from the header row; the file is
        /// read again on each call, so the grid and UpdateBom always see what is currently on disk.
        /// </summary>
        protected DataTable GetBaseData(string filePath)
        {
            DataTable dt = new DataTable();
            StreamReader stream = null;
            CsvReader csv = null;

            try
            {
                stream = new StreamReader(File.OpenRead(filePath));
                csv = new CsvReader(stream, true, Global.Configuration.ImportExportSeparator.ToCharArray()[0]);

                dt.Load(csv);
            }
            finally
            {
                if (csv != null) { csv.Dispose(); }
                if (stream != null) { stream.Close(); }
            }

            return dt;
        }

        /// <summary>
        /// Gathers the searchable fields of all component tables into two lists. Component fields
        /// are listed first, sorted; then the divider; then manufacturer fields, sorted. A
        /// manufacturer that uses a table adds its fields unchanged. For any other manufacturer, a
        /// copy of each field is added with the manufacturer's 1-based position appended to its
        /// name.
        /// </summary>
        protected ListItemCollection GetSearchableFields(ComponentTableList dtlSchema)
        {
            DataFieldList fieldsToUse = new DataFieldList();
            DataFieldList manufacturersToUse = new DataFieldList();

            for (int counter = 0; counter < dtlSchema.Count; counter++)
            {
                for (int dfIndex = 0; dfIndex < dtlSchema[counter].fields.Count; dfIndex++)
                {
                    DataField cf = dtlSchema[counter].fields[dfIndex];
                    // A field that several tables share is listed once, as far as HasField judges
                    // two fields to match.
                    if (cf.isSearchable && !fieldsToUse.HasField(cf))
                    {
                        fieldsToUse.Add(cf);
                    }
                }
                for (int mfrCounter = 0; mfrCounter < dtlSchema[counter].manufacturers.Count; mfrCounter++)
                {
                    if (dtlSchema[counter].manufacturers[mfrCounter].UsesTable)
                    {
                        foreach (DataField cf in dtlSchema[counter].manufacturers[mfrCounter].Fields)
                        {
                            if (cf.isSearchable && !manufacturersToUse.HasField(cf))
                            {
                                manufacturersToUse.Add(cf);
                            }
                        }
                    }
                    else
                    {
                        for (int fieldCountr = 0; fieldCountr < dtlSchema[counter].manufacturers[mfrCounter].Fields.Count; fieldCountr++)
                        {
                            DataField cf = dtlSchema[counter].manufacturers[mfrCounter].Fields[fieldCountr];
                            // For manufacturers without a table, the duplicate check is made
                            // against the component field list, not the manufacturer list.
                            if (cf.isSearchable && !fieldsToUse.HasField(cf))
                            {
                                DataField cmfg = cf.Copy();
                                // For example, a field "Part" of the second manufacturer becomes
                                // "Part (2)", which keeps each manufacturer's copy distinct by
                                // name.
                                cmfg.name = cmfg.name + " (" + (mfrCounter + 1).ToString() + ")";
                                manufacturersToUse.Add(cmfg);
                            }
                        }
                    }
                }
            }

            List<DataField> sortedFields = new List<DataField>(fieldsToUse);
            // The order comes from DataField's own comparison.
            sortedFields.Sort();

            ListItemCollection searchableFields = new ListItemCollection();
            for (int i = 0; i < sortedFields.Count; i++)
            {
                searchableFields.Add(new ListItem(sortedFields[i].name, sortedFields[i].name + "|" + sortedFields[i].id));
            }

            // The divider item has an empty value, which UpdateBom's length check leaves unsplit.
            searchableFields.Add(new ListItem(MFR_SEPERATOR, ""));
            
            sortedFields = new List<DataField>(manufacturersToUse);
            sortedFields.Sort();

            for (int i = 0; i < sortedFields.Count; i++)
            {
                searchableFields.Add(new ListItem(sortedFields[i].name, sortedFields[i].name + "|" + sortedFields[i].id));
            }

            fieldsToUse.Clear();
            manufacturersToUse.Clear();
            sortedFields.Clear();

            return searchableFields;
        }

        /// <summary>
        /// Recreates the dropdowns and their search extenders from scratch with the fixed IDs
        /// AdditionalField0, AdditionalField1, and so on. This lets posted selections and state map
        /// back to the same controls on every request. The action buttons are enabled only when at
        /// least one dropdown exists.
        /// </summary>
        protected void BuildAdditionalControls()
        {
            this.additionalFieldList = new DropDownList[this.AdditionalCount];
            this.additionalFieldListSearchExtender = new ListSearchExtender[this.AdditionalCount];

            this.AdditionalControls.Controls.Clear();

            for (int i = 0; i < this.AdditionalCount; i++)
            {
                this.additionalFieldList[i] = new DropDownList();
                this.additionalFieldList[i].ID = "AdditionalField" + i;
                this.additionalFieldList[i].Enabled = true;

                this.additionalFieldListSearchExtender[i] = new ListSearchExtender();
                this.additionalFieldListSearchExtender[i].ID = "additionalFieldListSearchExtender" + i;
                // The extender finds its dropdown by ID, so this must match the dropdown ID set
                // above.
                this.additionalFieldListSearchExtender[i].TargetControlID = "AdditionalField" + i;

                this.AdditionalControls.Controls.Add(this.additionalFieldList[i]);
                this.AdditionalControls.Controls.Add(this.additionalFieldListSearchExtender[i]);
                // Places a line break between dropdowns but not after the last one.
                if (i < this.AdditionalCount - 1) { this.AdditionalControls.Controls.Add(new LiteralControl("<br>")); }
            }
            this.cmdRemoveField.Enabled = this.AdditionalCount > 0;
            this.updateBomBtn.Enabled = this.AdditionalCount > 0;
            this.cmdExport.Enabled = this.AdditionalCount > 0;
            this.cbExcel.Enabled = this.AdditionalCount > 0;
        }

        /// <summary>
        /// Looks in posted form values first, then the query string, and returns an empty string
        /// when the key is in neither.
        /// </summary>
        protected string GetParam(string strParam)
        {
            string param = "";
            if (Request.Form[strParam] != null) { param = Request.Form[strParam]; }
            else if (Request.QueryString[strParam] != null) { param = Request.QueryString[strParam]; }
            return param;
        }

        protected void updateBomBtn_Click(object sender, EventArgs e)
        {
            DataTable dt = UpdateBom();
            this.bomGV.DataSource = dt;
            this.bomGV.DataBind();
        }

        /// <summary>
        /// Re-reads the stored file and builds a list of the configured part-number field plus each
        /// distinct mapped field. It passes the rows, the chosen part-number column and that list
        /// to the database adapter and returns what the adapter returns. It returns an empty table
        /// and shows a message when no file is stored or no field is mapped.
        /// </summary>
        protected DataTable UpdateBom()
        {
            string partNumberField;

            string aField = "";
            string aFieldText = "";
            SearchField sf;
            List<SearchField> additionalFields = new List<SearchField>();

            DataTable bomDataTable = new DataTable();

            partNumberField = this.partNumberFieldDDL.SelectedValue;
            if (this.bomFile == null)
            {
                this.bomErrorLbl.Text = "You did not specify a file to upload.";
                return new DataTable();
            }
            bomDataTable = GetBaseData(this.bomFile);
            // The list always starts with the configured part-number field, so a count of one or
            // fewer below means the user mapped nothing.
            additionalFields.Add(new SearchField(Global.Configuration.ComponentPartNumberField));

            for (int i = 0; i < this.additionalFieldList.Length; i++)
            {
                aField = "";
                aFieldText = "";

                aField = this.additionalFieldList[i].SelectedItem.Text;
                aFieldText = aField;
                // Recovers the id from the name|id value by skipping the text and the bar; for
                // example, text "Package" with value "Package|12" gives Substring(8) = "12". For
                // the divider, whose value is empty, the text itself is kept.
                if (this.additionalFieldList[i].SelectedItem.Value.Length > (aField.Length + 1))
                {
                    aFieldText = this.additionalFieldList[i].SelectedItem.Value.Substring(aField.Length + 1);
                }

                if (aField != MFR_SEPERATOR)
                {
                    sf = new SearchField(aFieldText, aField);
                    // Repeated picks are skipped as far as SearchField equality judges two entries
                    // the same.
                    if (!additionalFields.Contains(sf))
                    {
                        additionalFields.Add(sf);
                    }
                }
            }
            if (additionalFields.Count <= 1)
            {
                configErrorLbl.Text = "No Fields Mapped";
                configErrorLbl.Visible = true;
                return new DataTable();
            }
            else
            {
                configErrorLbl.Visible = false;
            }

            return Global.dbAdapter.AdvancedExport(ref bomDataTable, partNumberField, additionalFields);
        }

        /// <summary>
        /// Names the download after the stored file; for example, parts.csv becomes parts_U.csv.
        /// When no file name is available, GetFileNameWithoutExtension returns null or blank and
        /// the name falls back to BOM.csv.
        /// </summary>
        protected void ExportSearchResults(object sender, EventArgs e)
        {
            DataTable bomDataTable;
            string file = Path.GetFileNameWithoutExtension(this.bomFile);

            if (file != null && file.Trim() != "") { file = file + "_U"; } else { file = "BOM"; }
            
            bomDataTable = UpdateBom();

            Response.ClearHeaders();
            Response.ClearContent();
            Response.ContentType = "text/csv";
            Response.AddHeader("Content-Disposition", "inline;filename=" + file + ".csv");
            // Writes the table through CSV.CreateCSV with the configured separator, passing the
            // Excel checkbox state along.
            Response.Write(CSV.CreateCSV(bomDataTable, Global.Configuration.ImportExportSeparator, true, this.cbExcel.Checked));
            Response.Flush();
            // Ending the response here keeps the page's own markup from being appended after the
            // CSV data.
            Response.End();
        }

        /// <summary>
        /// Deletes the user's stored upload and empties the grid; the field dropdowns and
        /// AdditionalCount are left as they are.
        /// </summary>
        protected void clearUploadButton_Click(object sender, EventArgs e)
        {
            this.savePath = Server.MapPath("~") + "\\BOMs\\" + User.Identity.Name + "\\";
            if (System.IO.Directory.Exists(savePath))
            {
                string[] files = System.IO.Directory.GetFiles(savePath);
                foreach (string f in files)
                {
                    File.Delete(f);
                }
            }
            this.bomGV.DataSource = null;
            this.bomGV.DataBind();
        }
    }
}
