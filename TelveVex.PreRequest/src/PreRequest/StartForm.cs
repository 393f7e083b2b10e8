using System;
using System.Web.UI.WebControls;
using DBSelect_;

namespace PreRequest
{
	/// <summary>
	/// Frame of the pre-request screens: takes the choice of the calling page into the session,
	/// shows ContentPreRequest.aspx (which opens the matching Select page), and leads on to the
	/// request once a Select page has saved.
	/// </summary>
	public class StartForm : System.Web.UI.Page
	{
		protected Panel UseCaseTabs;
		protected Label Message;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (IsPostBack) return;
			if (Request.QueryString["triggerForPreEddie"] != null) Session["TriggerForPreEddie"] = Request.QueryString["triggerForPreEddie"];
			if (Request.QueryString["ucid"] != null) Session["SelectedUCID"] = Request.QueryString["ucid"];
			if (Session["SelectedUCID"] == null) Session["SelectedUCID"] = Session["UCID"] ?? Session["CurrentUCID"];
			string trigger = Convert.ToString(Session["TriggerForPreEddie"]);
			if (Request.QueryString["sysName"] != null)
			{
				// a new start from a system or an i* model
				Session["DomainName"] = Request.QueryString["domName"];
				Session["SystemName"] = Request.QueryString["sysName"];
				if (Request.QueryString["applicationPath"] != null) Session["ApplicationPath"] = Request.QueryString["applicationPath"];
				NewRequest();
			}
			else if (trigger.StartsWith("UseCase") && Session["CurrentServiceRequestID"] != null
				&& new DBSelect().GetUCPrimaryKeyID(Convert.ToInt32(Session["CurrentServiceRequestID"])) != Convert.ToInt32(Session["SelectedUCID"]))
				NewRequest(); // the current request is of another use case
			UseCaseTabs.Visible = trigger.StartsWith("UseCase");
			Session["src"] = Src();
		}

		/// <summary>The Select page for ContentPreRequest; null lets it follow TriggerForPreEddie.</summary>
		protected virtual string Src()
		{
			if (Convert.ToString(Session["TriggerForPreEddie"]) == "IStar")
				return "SelectIStar.aspx?iStarFileName=" + Server.UrlEncode(Convert.ToString(Cache["IStarFileName"]));
			return null;
		}

		private void NewRequest()
		{
			Session.Remove("CurrentServiceRequestID");
			Session.Remove("CurrentQueryID");
			Session.Remove("CreatePreRequestButton");
		}

		protected void Request_Click(object sender, EventArgs e)
		{
			if (Session["CreatePreRequestButton"] != null)
				Response.Redirect("../Request/RequestStartForm.aspx");
			else
				Message.Text = "Please save your selection first!";
		}
	}
}
