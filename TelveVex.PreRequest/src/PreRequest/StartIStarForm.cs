namespace PreRequest
{
	/// <summary>
	/// Frame of the pre-request screens for an i* model: as StartForm, with SelectIStar.aspx
	/// showing the requirements of the model file passed as iStarFileName.
	/// </summary>
	public class StartIStarForm : StartForm
	{
		protected override string Src()
		{
			return "SelectIStar.aspx?iStarFileName=" + Server.UrlEncode(Request.QueryString["iStarFileName"]);
		}
	}
}
