/*
 * Serves as a page whose load handler does nothing, so the page only renders its markup and form.
 */
namespace Request
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Security.Principal;

	/// <summary>
	/// Summary description for logging.
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
		{
		     
			
		}

    }
}
