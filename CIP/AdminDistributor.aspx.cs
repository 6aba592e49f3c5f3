/*
 * Runs an admin page that sets up distributor search options and starts or cancels a background
 * sync of distributor data. On each request it checks the user's two permissions, sends users with
 * neither to Search.aspx, and uses the stored sync start and end times to decide whether a sync is
 * running. On the first request it fills the Farnell, DigiKey and Mouser settings and the
 * distributor check boxes from properties held in Global.dbAdapter. After that, the posted
 * controls keep their values. Save handlers write those properties back. Cancel handlers reload
 * them. The country-dependent language and currency lists are rebuilt each time a country is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using SYDALIX.CIP.DistributorSearch;
using SYDALIX.CIP.DistributorSearch.DigiKey;
using SYDALIX.CIP.DistributorSearch.Mouser;
using SYDALIX.CIP.DistributorSearch.Premier;

namespace SYDALIX.CIP
{
    /// <summary>
    /// Requesting session state lets the page run with the session available. The two permission
    /// fields at the end of the class are filled per request by SetupPermissions and read by
    /// Page_Load and SetupControls.
    /// </summary>
    public class AdminDistributor : Page, IRequiresSessionState
    {
        #region Constants

        /// <summary>
        /// Shown in the matching distributor's message label after a save or cancel handler has
        /// run.
        /// </summary>
        private const string CONFIG_SAVE_TEXT = "Configuration Saved";
        private const string CONFIG_CANCEL_TEXT = "Changes Canceled";

        #endregion Constants

        #region Controls

        /// <summary>
        /// Protected fields that the page markup's controls are bound to by ID. The Farnell
        /// controls sit in the table named newarkConfigurationTable, which SetupControls hides
        /// together with the other configuration tables.
        /// </summary>
        protected CheckBoxList distributorCheckBoxList;
        protected CheckBoxListValidator distributorCheckBoxListValidator;
        protected Button syncButton;
        protected Button cancelSyncButton;
        protected HtmlTable distributorSyncTable;
        protected Label digikeyCountryLabel;
        protected DropDownList digikeyCountryDropDownList;
        protected Label digikeyLanguageLabel;
        protected DropDownList digikeyLanguageDropDownList;
        protected Label digikeyMessageLabel;
        protected Button digikeyCancelButton;
        protected Button digikeySaveButton;
        protected HtmlTable digikeyConfigurationTable;
        protected Label mouserContryLabel;
        protected DropDownList mouserCountryDropDownList;
        protected Label mouserLanguageLabel;
        protected DropDownList mouserLanguageDropDownList;
        protected Label mouserCurrencyLabel;
        protected DropDownList mouserCurrencyDropDownList;
        protected Label mouserMessageLabel;
        protected Button mouserCancelButton;
        protected Button mouserSaveButton;
        protected HtmlTable mouserConfigurationTable;
        protected Label farnellCustomerIDLabel;
        protected TextBox farnellCustomerIDTextBox;
        protected Label farnellCustomerKeyLabel;
        protected TextBox farnellCustomerKeyTextBox;
        protected Label farnellCustomerCountryLabel;
        protected DropDownList farnellCustomerCountryDropDownList;
        protected Label farnellMessageLabel;
        protected Button farnellCancelButton;
        protected Button farnellSaveButton;
        protected HtmlTable newarkConfigurationTable;

        #endregion Controls

        #region Properties

        /// <summary>
        /// Casts the request's profile to DefaultProfile so page code can use it with its specific
        /// type. The cast fails if the profile is of another type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// Gives the request's application object as the site's global_asax type rather than the
        /// base HttpApplication.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get { return (ASP.global_asax)this.Context.ApplicationInstance; }
        }
        #endregion properties

        #region Events
        /// <summary>
        /// Handles every request, including postbacks, before any button or list event handler
        /// runs. Because of that order, the check box enabled state set here is what
        /// GetSelectedDistributors sees when the sync button is clicked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set only when the stored times show a sync in progress. It then disables the
            // distributor check boxes at the end of the method.
            bool syncRunning = false;

            // Must come first: the redirect check below and SetupControls read the flags it sets.
            SetupPermissions();

            if (!isDistributorConfigAdmin && !isDistributorSyncAdmin)
            {
                // With the second argument true, the response ends here, so no control on the page
                // is filled for a user who has neither permission.
                Response.Redirect("Search.aspx", true);
            }

            // The tab cell lives in the outer master page, two levels up, so the lookup goes
            // through Master.Master. A missing cell is skipped rather than treated as an error.
            HtmlTableCell tab = (HtmlTableCell)Master.Master.FindControl("admin_tab");
            if (tab != null)
            {
                tab.Attributes["class"] = "current last";
            }

            // The distributor sub-tab is nested in the outer master's content placeholder, so it
            // is looked up inside that container rather than on the page.
            ContentPlaceHolder contentPlaceHolder = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            if (contentPlaceHolder != null)
            {
                HtmlTableCell ddTab = (HtmlTableCell)contentPlaceHolder.FindControl("admin_distributor_tab");
                if (ddTab != null)
                {
                    ddTab.Attributes["class"] = "current last";
                }
            }

            // Filling the controls only on the first request keeps the posted values on postbacks.
            // Otherwise a save click would write back the freshly reloaded stored values instead
            // of what the user entered.
            if (!IsPostBack)
            {
                // Load the Farnell config values from the database
                farnellCustomerIDTextBox.Text = Global.dbAdapter.GetProperty("FarnellCustomerID");
                // No default is passed for the ID and key, unlike the country, which falls back to
                // "US".
                farnellCustomerKeyTextBox.Text = Global.dbAdapter.GetProperty("FarnellCustomerKey");
                // The stored country must be one of the drop-down's values, or setting
                // SelectedValue throws.
                farnellCustomerCountryDropDownList.SelectedValue = Global.dbAdapter.GetProperty("FarnellCustomerCountry", "US");

                // Load the Digikey config values from the database
                digikeyCountryDropDownList.SelectedValue = Global.dbAdapter.GetProperty("DigiKeyCustomerSite", "US");
                // The country is set first because the language list is built from the selected
                // site. The stored language then overrides that site's default choice, for example
                // site "AT" with stored "EN" selects English instead of German.
                SetupDigikeyLanguageDropDown(digikeyCountryDropDownList.SelectedValue, Global.dbAdapter.GetProperty("DigiKeyCustomerLanguage", "EN"));

                // Load the Mouser config values from the database
                mouserCountryDropDownList.SelectedValue = Global.dbAdapter.GetProperty("MouserCountry", "US");
                // Same order as for DigiKey: the country is set, then currency and language lists
                // for that country are built, then the stored codes are selected. With all
                // defaults, country "US" gets currency "USDu" and language "en-US", both present
                // in the "US" lists.
                SetupMouserLocaleDropDowns(mouserCountryDropDownList.SelectedValue, Global.dbAdapter.GetProperty("MouserCurrency", "USDu"), Global.dbAdapter.GetProperty("MouserLanguage", "en-US"));

                // Load the distributor sync check box items
                foreach (IDistributorSearch distributor in DistributorSearchFactory.SearchEngines)
                {
                    // A ListItem built from text alone has its Value equal to that text. So each
                    // item's Value is the configuration name, which GetSelectedDistributors later
                    // passes to CreateDistributorSearch.
                    ListItem item = new ListItem(distributor.Configuration.Name);
                    distributorCheckBoxList.Items.Add(item);
                }

                // Select previously selected distributor sync check box items
                {
                    // The braces only scope this list to the restore step.
                    List<string> selectedDistributorSearches = new List<string>();

                    // Holds an XML list of names written by Sync. An empty string means no sync
                    // has ever saved a selection.
                    string data = Global.dbAdapter.GetProperty("DistributorSyncSearchEngines", "");
                    if (data != "")
                    {
                        // Each saved name checks every item whose Value matches ignoring case. A
                        // saved name with no matching search engine is simply ignored.
                        selectedDistributorSearches = XMLSerializationUtility.Deserialize<List<string>>(data);

                        foreach (string distributorName in selectedDistributorSearches)
                        {
                            foreach (ListItem item in distributorCheckBoxList.Items)
                            {
                                // Compared with the current culture, ignoring case. For example, a
                                // saved "digikey" would check an item named "DigiKey".
                                if (item.Value.Equals(distributorName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    item.Selected = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With nothing saved, all distributors start checked.
                        foreach (ListItem item in distributorCheckBoxList.Items)
                        {
                            item.Selected = true;
                        }
                    }
                }
            }

            // A sync counts as running when a start time is stored but no end time is. This is
            // checked on every request, so reloading the page during a sync shows the cancel
            // button. A run that never writes an end time keeps the page in this state.
            if (!String.IsNullOrEmpty(Global.dbAdapter.GetProperty("DistributorSyncStartTime")) && String.IsNullOrEmpty(Global.dbAdapter.GetProperty("DistributorSyncEndTime")))
            {
                syncButton.Visible = false;
                cancelSyncButton.Visible = true;
                syncRunning = true;
            }
            else
            {
                syncButton.Visible = true;
                cancelSyncButton.Visible = false;
            }

            // The check boxes are locked while a sync runs, so the selection can't change mid-run.
            // SetupControls then hides each section the user has no permission for.
            SetDistributorCheckBoxListEnabled(!syncRunning);
            SetupControls();
        }

        /// <summary>
        /// Runs after Page_Load, so when no sync is running the check boxes are enabled and their
        /// checked state is read as the user left it.
        /// </summary>
        protected void syncButton_Click(object sender, EventArgs e)
        {
            // Acts only if the page validators pass; an invalid selection starts nothing.
            if (this.Page.IsValid)
            {
                // The selection is read here: the page is gone while the sync runs
                List<IDistributorSearch> distributors = GetSelectedDistributors();
                // The delegate captures the list built above. The new thread uses only that list
                // and the shared database adapter, never the page, since the request may finish
                // first.
                System.Threading.Thread thread = new System.Threading.Thread(delegate() { Sync(distributors); });
                thread.Start();
                // The buttons swap and the check boxes are locked right away on this response,
                // without waiting for the stored start time to appear.
                cancelSyncButton.Visible = true;
                syncButton.Visible = false;
                SetDistributorCheckBoxListEnabled(false);
            }
        }

        /// <summary>
        /// Only a property is written here; the running thread is not touched by the page. On the
        /// next request, Page_Load will still show the cancel button if the stored start time is
        /// set and the end time is empty.
        /// </summary>
        protected void cancelSyncButton_Click(object sender, EventArgs e)
        {
            Global.dbAdapter.SetProperty("DistributorSyncCancel", "true");
            cancelSyncButton.Visible = false;
            syncButton.Visible = true;
            SetDistributorCheckBoxListEnabled(true);
        }

        /// <summary>
        /// Throws away unsaved edits by reading the stored values again, with the same defaults
        /// Page_Load uses.
        /// </summary>
        protected void farnellCancelButton_Click(object sender, EventArgs e)
        {
            farnellCustomerIDTextBox.Text = Global.dbAdapter.GetProperty("FarnellCustomerID");
            farnellCustomerKeyTextBox.Text = Global.dbAdapter.GetProperty("FarnellCustomerKey");
            farnellCustomerCountryDropDownList.SelectedValue = Global.dbAdapter.GetProperty("FarnellCustomerCountry", "US");

            farnellMessageLabel.Text = CONFIG_CANCEL_TEXT;
        }

        /// <summary>
        /// Values are stored as typed, with no checks on the ID or key text.
        /// </summary>
        protected void farnellSaveButton_Click(object sender, EventArgs e)
        {
            Global.dbAdapter.SetProperty("FarnellCustomerID", farnellCustomerIDTextBox.Text);
            Global.dbAdapter.SetProperty("FarnellCustomerKey", farnellCustomerKeyTextBox.Text);
            Global.dbAdapter.SetProperty("FarnellCustomerCountry", farnellCustomerCountryDropDownList.SelectedValue);
            // Called after all three properties are written, so whatever it does runs against the
            // new values.
            NewarkConfiguration.Unload();

            farnellMessageLabel.Text = CONFIG_SAVE_TEXT;
        }

        /// <summary>
        /// The country is restored before the language list is rebuilt, because the rebuild depends
        /// on the country and would otherwise offer the languages of the unsaved country.
        /// </summary>
        protected void digikeyCancelButton_Click(object sender, EventArgs e)
        {
            digikeyCountryDropDownList.SelectedValue = Global.dbAdapter.GetProperty("DigiKeyCustomerSite", "US");
            SetupDigikeyLanguageDropDown(digikeyCountryDropDownList.SelectedValue, Global.dbAdapter.GetProperty("DigiKeyCustomerLanguage", "EN"));

            digikeyMessageLabel.Text = CONFIG_CANCEL_TEXT;
        }

        /// <summary>
        /// The language saved is whatever is selected in the list last rebuilt for the chosen
        /// country, so the two values always match each other.
        /// </summary>
        protected void digikeySaveButton_Click(object sender, EventArgs e)
        {
            Global.dbAdapter.SetProperty("DigiKeyCustomerSite", digikeyCountryDropDownList.SelectedValue);
            Global.dbAdapter.SetProperty("DigiKeyCustomerLanguage", digikeyLanguageDropDownList.SelectedValue);
            // Runs only after both properties are stored.
            DigiKeyConfiguration.Unload();

            digikeyMessageLabel.Text = CONFIG_SAVE_TEXT;
        }

        /// <summary>
        /// Passing null language keeps each site's built-in default, such as German for "DE" or
        /// Italiano for "IT", instead of a stored choice that may not exist for the new site.
        /// </summary>
        protected void digikeyCountryDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string digikeyCountryCode = digikeyCountryDropDownList.SelectedValue;

            SetupDigikeyLanguageDropDown(digikeyCountryCode, null);
        }

        /// <summary>
        /// Reads all three stored values before touching any control. It then resets the country
        /// first so the rebuilt lists belong to the stored country, and reselects the stored
        /// currency and language.
        /// </summary>
        protected void mouserCancelButton_Click(object sender, EventArgs e)
        {
            string mouserCountry = Global.dbAdapter.GetProperty("MouserCountry", "US");
            string mouserCurrency = Global.dbAdapter.GetProperty("MouserCurrency", "USDu");
            string mouserLanguage = Global.dbAdapter.GetProperty("MouserLanguage", "en-US");

            mouserCountryDropDownList.SelectedValue = mouserCountry;
            SetupMouserLocaleDropDowns(mouserCountry, mouserCurrency, mouserLanguage);

            mouserMessageLabel.Text = CONFIG_CANCEL_TEXT;
        }

        /// <summary>
        /// Saves the current pairing of country, currency and language. Because the lists are
        /// rebuilt whenever the country changes, the currency and language come from that country's
        /// options.
        /// </summary>
        protected void mouserSaveButton_Click(object sender, EventArgs e)
        {
            Global.dbAdapter.SetProperty("MouserCountry", mouserCountryDropDownList.SelectedValue);
            Global.dbAdapter.SetProperty("MouserCurrency", mouserCurrencyDropDownList.SelectedValue);
            Global.dbAdapter.SetProperty("MouserLanguage", mouserLanguageDropDownList.SelectedValue);
            // Called after all three properties are stored.
            MouserConfiguration.Unload();

            mouserMessageLabel.Text = CONFIG_SAVE_TEXT;
        }

        /// <summary>
        /// Passing null for both codes leaves the first option of each rebuilt list selected. For
        /// example, switching to "GB" shows EUR and English ("en-GB").
        /// </summary>
        protected void mouserCountryDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string mouserCountryCode = mouserCountryDropDownList.SelectedValue;

            SetupMouserLocaleDropDowns(mouserCountryCode, null, null);
        }
        #endregion Events

        #region Private Methods

        /// <summary>
        /// Casts the current user to CIPPrinciple, so a request whose user is another principal
        /// type throws here. Each flag is set independently, so a user may have either permission,
        /// both, or neither.
        /// </summary>
        private void SetupPermissions()
        {
            CIPPrinciple principle = (CIPPrinciple)this.Page.User;
            isDistributorConfigAdmin = principle.HasPermission(CIPPermission.ConfigureDistributors);
            isDistributorSyncAdmin = principle.HasPermission(CIPPermission.SyncDistributorData);
        }

        /// <summary>
        /// The sync table follows the sync permission, and the three configuration tables follow
        /// the configure permission. A user with only one permission sees only that part of the
        /// page.
        /// </summary>
        private void SetupControls()
        {
            distributorSyncTable.Visible = isDistributorSyncAdmin;
            digikeyConfigurationTable.Visible = isDistributorConfigAdmin;
            mouserConfigurationTable.Visible = isDistributorConfigAdmin;
            newarkConfigurationTable.Visible = isDistributorConfigAdmin;
        }

        /// <summary>
        /// Looks for a specified querystring / form value
        /// </summary>
        /// <param name="strParam"></param>
        /// <returns></returns>
        protected string GetParam(string strParam)
        {
            // Check to see if the parameter was passed through the post
            if (Request.Form[strParam] != null) return Request.Form[strParam];

            // Parameter was not passed through post, check the query string
            if (Request.QueryString[strParam] != null) return Request.QueryString[strParam];

            // Reached when neither collection has the key. A key present with an empty value also
            // yields an empty string from the earlier checks, so the two cases look the same to
            // callers.
            return ("");
        }

        /// <summary>
        /// Runs on the thread started by syncButton_Click. It first stores the selected names in
        /// the format Page_Load reads back, then hands the same list to DistributorSync.
        /// </summary>
        protected void Sync(List<IDistributorSearch> distributors)
        {
            List<string> selectedDistributorSearches = new List<string>();
            foreach (IDistributorSearch distributor in distributors)
            {
                selectedDistributorSearches.Add(distributor.Configuration.Name);
            }

            // Stored before the sync call, so the saved selection is in place even if
            // DistributorSync throws or runs for a long time.
            Global.dbAdapter.SetProperty("DistributorSyncSearchEngines", XMLSerializationUtility.Serialize(selectedDistributorSearches));

            Global.dbAdapter.DistributorSync(distributors);
        }

        /// <summary>
        /// Builds a new search object for each item that is both checked and enabled. When the list
        /// is locked during a sync, every item is disabled and the result is empty.
        /// </summary>
        protected List<IDistributorSearch> GetSelectedDistributors()
        {
            List<IDistributorSearch> selectedDistributors = new List<IDistributorSearch>();
            foreach (ListItem item in distributorCheckBoxList.Items)
            {
                if (item.Selected && item.Enabled)
                {
                    // The item's Value is the configuration name from Page_Load, so this asks the
                    // factory for the engine of that name.
                    selectedDistributors.Add(DistributorSearchFactory.CreateDistributorSearch(item.Value));
                }
            }
            return selectedDistributors;
        }

        /// <summary>
        /// Changes only each item's Enabled flag; checked states stay as they are.
        /// </summary>
        protected void SetDistributorCheckBoxListEnabled(bool enabled)
        {
            foreach (ListItem item in distributorCheckBoxList.Items)
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// Clears the list, adds the languages for the given site code, and selects a default index
        /// for that site. A non-empty language then overrides that default. The language passed
        /// must be one of the codes just added, or setting SelectedValue throws. Codes not listed
        /// fall to the default case, which offers English only.
        /// </summary>
        protected void SetupDigikeyLanguageDropDown(string siteCode, string language)
        {
            digikeyLanguageDropDownList.Items.Clear();

            switch (siteCode)
            {
                // German is listed first, so index 0 makes German the default for this site.
                case "AT":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("German", "DE"));
                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "BE":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "CA":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "CN":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "DE":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("German", "DE"));
                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "DK":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "ES":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "FI":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "FR":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("French", "FR"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "GR":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "HK":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "IE":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "IT":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("German", "DE"));
                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));
                    digikeyLanguageDropDownList.Items.Add(new ListItem("Italiano", "IT"));

                    // Index 2 is the third item added, so Italiano, not English, is the default
                    // for "IT".
                    digikeyLanguageDropDownList.SelectedIndex = 2;

                    break;

                case "JP":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("Japanese", "JA"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "KR":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("Korean", "KO"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "LU":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "NL":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "NO":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "NZ":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "PT":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "SE":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "SG":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "TW":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "GB":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                case "US":

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;

                // Any site code not matched above, including null, gets English only.
                default:

                    digikeyLanguageDropDownList.Items.Add(new ListItem("English", "EN"));

                    digikeyLanguageDropDownList.SelectedIndex = 0;

                    break;
            }

            // Null or empty leaves the default chosen in the switch, which is how the
            // country-change handler gets a site's default language.
            if (!String.IsNullOrEmpty(language))
            {
                digikeyLanguageDropDownList.SelectedValue = language;
            }
        }

        /// <summary>
        /// Rebuilds the currency list and then the language list for the country, selecting the
        /// passed codes when they are given. Without a code, the drop-down's first item is
        /// selected. There is no default case, so an unlisted country leaves both lists empty. A
        /// given code must be among the values just added for that country.
        /// </summary>
        protected void SetupMouserLocaleDropDowns(string countryCode, string currencyCode, string languageCode)
        {
            mouserCurrencyDropDownList.Items.Clear();

            switch (countryCode)
            {
                case ("AT"):

                    // USD appears under different values for different countries ("USDe", "USDu",
                    // "USDm"). The stored currency must use the exact value listed for its
                    // country.
                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("AU"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("AUD", "AUD"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("BE"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("BR"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("CA"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("CAD", "CAD"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("CH"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("CHF", "CHF"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("CN"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("CZ"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("DE"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("DK"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("DKK", "DKK"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("ES"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("FI"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("FR"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("GB"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("GBP", "GBP"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("GR"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("HK"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("HKD", "HKD"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("HU"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("IE"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("IL"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("IN"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("IT"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("JP"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("JPY", "JPY"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("KR"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("KRW", "KRW"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("LI"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("CHF", "CHF"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("LU"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("MX"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("MXN", "MXN"));
                    // Here USD is stored as "USDm", which is not the value used for US or the
                    // European countries.
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDm"));

                    break;

                case ("MY"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("NL"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("NO"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("NOK", "NOK"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("NZ"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("NZD", "NZD"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("PH"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("PL"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("PT"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("RU"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("SE"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("EUR", "EUR"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("SEK", "SEK"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDe"));

                    break;

                case ("SG"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("SGD", "SGD"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("TH"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("TW"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("TWD", "TWD"));
                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;

                case ("US"):

                    mouserCurrencyDropDownList.Items.Add(new ListItem("USD", "USDu"));

                    break;
            }

            // Only a non-empty code overrides the first-item default. The country-change handler
            // passes null, so, for example, "CH" starts on CHF and "GB" on EUR.
            if (!String.IsNullOrEmpty(currencyCode))
            {
                mouserCurrencyDropDownList.SelectedValue = currencyCode;
            }

            // The language list is cleared and refilled only after the currency selection is set,
            // so the two lists are built from the same country independently.
            mouserLanguageDropDownList.Items.Clear();

            switch (countryCode)
            {
                case ("AT"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("German", "de-DE"));

                    break;

                case ("AU"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("BE"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("French", "fr-FR"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("German", "de-DE"));

                    break;

                case ("BR"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("Portuguese", "pt"));

                    break;

                case ("CA"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("French", "fr-FR"));

                    break;

                case ("CH"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("French", "fr-FR"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("German", "de-DE"));

                    break;

                case ("CN"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("CZ"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("Czech", "cs-CZ"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("DE"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("German", "de-DE"));

                    break;

                case ("DK"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("ES"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("Spanish", "es-ES"));

                    break;

                case ("FI"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("FR"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("French", "fr-FR"));

                    break;

                case ("GB"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("GR"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("HK"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("HU"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("IE"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("IL"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("IN"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("IT"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("Italian", "it-IT"));

                    break;

                case ("JP"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("KR"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("LI"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("German", "de-DE"));

                    break;

                case ("LU"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("French", "fr-FR"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("German", "de-DE"));

                    break;

                case ("MX"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("Spanish", "es-MX"));
                    break;

                case ("MY"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("NL"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("Dutch", "nl-NL"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("NO"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("NZ"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("PH"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("PL"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("PT"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("Portuguese", "pt"));

                    break;

                case ("RU"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));

                    break;

                case ("SE"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-GB"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("Swedish", "sv-SE"));

                    break;

                case ("SG"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("TH"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("TW"):

                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));

                    break;

                case ("US"):

                    // The US list offers Spanish as "es-MX", the same value Mexico uses.
                    mouserLanguageDropDownList.Items.Add(new ListItem("English", "en-US"));
                    mouserLanguageDropDownList.Items.Add(new ListItem("Spanish", "es-MX"));

                    break;
            }

            // As with currency, only a non-empty code overrides the first entry. For example, "NL"
            // with no code selects Dutch ("nl-NL").
            if (!String.IsNullOrEmpty(languageCode))
            {
                mouserLanguageDropDownList.SelectedValue = languageCode;
            }
        }
        #endregion Private Methods

        #region Fields

        /// <summary>
        /// Set by SetupPermissions from CIPPermission.ConfigureDistributors. It controls the
        /// visibility of the three configuration tables.
        /// </summary>
        private bool isDistributorConfigAdmin;
        /// <summary>
        /// Set by SetupPermissions from CIPPermission.SyncDistributorData. It controls the
        /// visibility of the sync table. Together with the other flag, it decides the redirect in
        /// Page_Load.
        /// </summary>
        private bool isDistributorSyncAdmin;
        #endregion Fields
    }
}
