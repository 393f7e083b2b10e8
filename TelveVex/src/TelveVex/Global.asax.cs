/*
 * Application-level event handlers; both the start and end handlers are empty, so no work runs at
 * startup or shutdown.
 */
namespace TelveVex
{
	using System;
	using System.Web;
	using System.Web.SessionState;
    using System.Web.Security;
    using DBSelect_;
    using DBUpdate_;

	/// <summary>
	/// Summary description for Global.asax.
	/// </summary>
	public class Global1 : System.Web.HttpApplication
	{
        protected void Application_Start(Object sender, EventArgs e)
        {
        }

		protected void Application_End(Object sender, EventArgs e)
		{

		}
	}
}
