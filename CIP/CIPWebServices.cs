/*
 * Exposes script-callable web methods that let a browser client keep its membership session active
 * and poll the state of a distributor sync. The sync state lives in four stored properties (start
 * time, end time, progress and error) read through Global.dbAdapter. The status methods only read
 * those properties and never change them. GetDistributorSyncReport returns all four together as a
 * DistributorSyncReport.
 */
using System;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Reflection;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Net.Mail;
using BitFactory.Logging;
using SYDALIX.CIP;
using SYDALIX.CIP.DistributorSearch;
using SYDALIX.CIP.DistributorSearch.Premier;

namespace SYDALIX.CIP
{
    [WebService(Namespace = "http://cip.example/cip")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    public class CIPWebServices : WebService
    {
        public CIPWebServices()
        {
        }

        [WebMethod]
        public void Heartbeat()
        {
            //Don't remove this line, causes the update of last activity time stamp
            CIPODBCMembershipUser user = (CIPODBCMembershipUser)Membership.GetUser();
        }

        [WebMethod]
        public int GetUserIsOnlineTimeWindow()
        {
            // The value is in minutes: it is how long after its last activity a user still counts
            // as online. A client can use it to space its Heartbeat calls.
            return Membership.UserIsOnlineTimeWindow;
        }

        [WebMethod]
        public String GetDistributorSyncProgress()
        {
            String progress = "";
            // Error text takes precedence over progress, so a failed sync reports its error here
            // even if progress text is also stored.
            if (this.DistributorSyncHasError())
            {
                progress = Global.dbAdapter.GetProperty("DistributorSyncError", "");
            }
            else
            {
                progress = Global.dbAdapter.GetProperty("DistributorSyncProgress", "");
            }

            return progress;
        }

        [WebMethod]
        public Boolean DistributorSyncInProgress()
        {
            Boolean inProgress = false;
            // Only the end time decides this. An end time that is absent or empty reads as in
            // progress, even if no sync has ever started.
            if (String.IsNullOrEmpty(Global.dbAdapter.GetProperty("DistributorSyncEndTime", "")))
            {
                inProgress = true;
            }

            return inProgress;
        }

        [WebMethod]
        public Boolean DistributorSyncHasError()
        {
            Boolean hasError = true;

            // A missing or empty error property counts as no error; any other text, even
            // whitespace, counts as an error.
            if (String.IsNullOrEmpty(Global.dbAdapter.GetProperty("DistributorSyncError", "")))
            {
                hasError = false;
            }

            return hasError;
        }

        [WebMethod]
        public DistributorSyncReport GetDistributorSyncReport()
        {
            String startTime = "";
            String endTime = "";
            String progress = "";
            String error = "";

            // The four properties are read one after another rather than together, so a sync that
            // writes between reads can yield a mixed report.
            startTime = Global.dbAdapter.GetProperty("DistributorSyncStartTime", "");
            endTime = Global.dbAdapter.GetProperty("DistributorSyncEndTime", "");
            progress = Global.dbAdapter.GetProperty("DistributorSyncProgress", "");
            error = Global.dbAdapter.GetProperty("DistributorSyncError", "");

            DistributorSyncReport report = new DistributorSyncReport(startTime, endTime, progress, error);

            return report;
        }
    }

    /// <summary>
    /// Carries the four sync values as plain strings. The public parameterless constructor and
    /// read/write properties let XmlSerializer write it as a web method result.
    /// </summary>
    public class DistributorSyncReport
    {
        private String startTime = "";
        private String endTime = "";
        private String progress = "";
        private String error = "";

        public DistributorSyncReport() { }

        public DistributorSyncReport(String startTime, String endTime, String progress, String error)
        {
            this.startTime = startTime;
            this.endTime = endTime;
            this.progress = progress;
            this.error = error;
        }

        public String StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public String EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public String Progress
        {
            get { return progress; }
            set { progress = value; }
        }

        public String Error
        {
            get { return error; }
            set { error = value; }
        }
    }
}
