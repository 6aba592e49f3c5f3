/*
 * Hosts the built-in password-change control. On the first request it points both the Cancel and
 * Continue destinations back to the page the user came from, or to Search.aspx when the browser
 * sent no referrer.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

public class ChangePassword : System.Web.UI.Page, IRequiresSessionState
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
	protected System.Web.UI.WebControls.ChangePassword ChangePasswordUser;
	#endregion
	/// <summary>
	/// Load, modify and initialize local page controls.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// This runs only on the first request, because on a postback the referrer would be this page
	/// itself.
	/// </summary>
	protected override void OnPreRender(EventArgs e)
	{
		base.OnPreRender(e);

		if (!IsPostBack)
		{
			string referringURL =
				this.Page.Request.UrlReferrer == null ?
				"~/Search.aspx" :
					this.Page.Request.UrlReferrer.ToString();

			this.ChangePasswordUser.CancelDestinationPageUrl = referringURL;
			this.ChangePasswordUser.ContinueDestinationPageUrl = referringURL;
		}
	}
}
