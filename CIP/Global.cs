/*
 * ASP.NET application class that sets up the shared database adapter, application root path and
 * logging at startup, and swaps each authenticated user for a CIPPrinciple carrying roles and
 * permissions. Application_Start builds the ODBC adapter and records the root path, then
 * InitLogger replaces the default logger with a composite one that writes to a size-rolling file
 * under that root. Init subscribes to the role manager's GetRoles event so that a CIPPrinciple
 * installed in Application_AuthenticateRequest is left in place. Unhandled errors and application
 * shutdown are written through the static Logger.
 */
namespace SYDALIX.CIP
{
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Web;
	using System.Web.Security;
	using System.Security.Principal;
	using System.Security.Permissions;
	using System.Web.SessionState;
	using BitFactory.Logging;

	/// <summary>
	/// Application class handling startup, authentication and logging.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		const string LOG_PATH = @"Logs\Logfile{0}.log";

		/// <summary>
		/// Holds an empty CompositeLogger until InitLogger runs; the Logger getter falls back to a
		/// NullLogger only if this is set to null.
		/// </summary>
		static Logger logger = new CompositeLogger();

		private System.ComponentModel.IContainer components = null;

		static ICIPDatabase _dbAdapter;
		/// <summary>
		/// Gets the CIP database in use by a CIP Application.  This must be instatiated before webservices are called.
		/// </summary>
		public static ICIPDatabase dbAdapter
		{
			get
			{
				return _dbAdapter;
			}
		}

		/// <summary>
		/// Application specfic configuration from the database.
		/// </summary>
		public static CIPConfiguration Configuration
		{
			get
			{
				return CIPConfiguration.LoadFromDatabase();
			}
		}

		static string applicationPath;
		public static string ApplicationPath
		{
			get
			{
				return Global.applicationPath;
			}
		}

		public static Logger Logger
		{
			get
			{
				if(logger != null)
					return logger;
				else
					return new NullLogger();
			}
			set{logger = value;}
		}

		public Global()
		{
			InitializeComponent();
		}	
		
		public override void Init()
		{
			base.Init();
			Application_Init(this);
		}

		protected void Application_Init(HttpApplication context)
		{
			RoleManagerModule roleManager = (RoleManagerModule)context.Modules["RoleManager"];
			roleManager.GetRoles += new RoleManagerEventHandler(roleManager_GetRoles);

		}
		void roleManager_GetRoles(object sender, RoleManagerEventArgs e) {
			if(Context.User is CIPPrinciple) {
				// Marking roles as populated stops the role manager from replacing the
				// CIPPrinciple with its own principal.
				e.RolesPopulated = true;
			}
		}


		#region
		protected void Application_Start(Object sender, EventArgs e)
		{
			_dbAdapter = new CIPODBCDatabaseAdapter();
			// Must run before InitLogger, which combines this path with LOG_PATH.
			Global.applicationPath = Server.MapPath("~");
			InitLogger();
			Global.Logger.LogStatus("Application Started");
		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
			if(Request.IsAuthenticated)
			{
				String[] roles = Roles.GetRolesForUser();
				// The cast requires the configured role provider to be a CIPODBCRoleProvider,
				// otherwise an InvalidCastException is thrown for every authenticated request.
				String[] perms = ((CIPODBCRoleProvider)Roles.Provider).GetPermissionsForUser(User.Identity.Name);
				CIPPrinciple newUser = new CIPPrinciple(User.Identity, roles, perms);

				Context.User = newUser;
				// Setting both keeps code that reads Thread.CurrentPrincipal in step with
				// Context.User.
				System.Threading.Thread.CurrentPrincipal = newUser;
			}
		}

		protected void Application_Error(Object sender, EventArgs e)
		{
			Exception ex = Server.GetLastError();
			Global.Logger.LogError(System.Environment.NewLine + " -- Exception --> " + System.Environment.NewLine + ex.ToString() +
				System.Environment.NewLine + System.Environment.NewLine + " -- message --> " + System.Environment.NewLine + ex.Message +
				System.Environment.NewLine + System.Environment.NewLine + " -- stack --> " + System.Environment.NewLine + ex.StackTrace);

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}
 
		protected void Application_End(Object sender, EventArgs e)
		{
			Global.Logger.LogWarning("Application Ending");
		}
		#endregion

		protected void InitLogger(){
			String logPath = Path.Combine(applicationPath, Global.LOG_PATH);
			CompositeLogger consolidatedLog = new CompositeLogger();

			// The file rolls over at 5 * 1024 * 1024 = 5,242,880 bytes.
			RollingFileLogger rfl = new RollingFileLogger( new RollingFileLogger.RollOverSizeStrategy(logPath, 5*1024*1024));
			consolidatedLog.AddLogger("RollingFile", rfl);

			Global.logger = consolidatedLog;
		}

		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
	}

}
