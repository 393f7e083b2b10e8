using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
	/// <summary>
	/// The ContentPreRequest class redirects to a request input form page - checks on the type of query 
	/// to house in the redirected html page from the designer/coder, and returns information from an old 
	/// (or new) request in the appropriate form, complete with values as required for the designer/coder 
	/// to 'tweak' their request with.
	/// </summary>
	public class ContentPreRequest : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
                // A source page saved in the session from an earlier visit takes priority over the
                // trigger type.
                string src = (string)Session["src"];
		
                if(src == null) {
                    // If this session key is missing, the trigger is empty and the default page is used.
                    string trig = Convert.ToString(Session["TriggerForPreEddie"]);
                    if (trig == "System")
                        src = "SelectSystem.aspx";
                    else if (trig == "UseCase")
                        src = "SelectBasics.aspx";
                    else if (trig == "UseCase_Action")
                        src = "SelectAction.aspx";
                    else // default
                        src = "SelectBasics.aspx";
                }
                // Remembering the choice means later visits skip the trigger lookup.
                Session["src"] = src;
                // Response.Redirect ends the request with ThreadAbortException, which the catch
                // below also receives and traces.
                Response.Redirect(src);
			}
			catch (Exception ex) 
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}              	
		}
	}
}
