/// <summary>
///		Summary description for _Default.
/// </summary>
public class _Default : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    /// <summary>
    /// Nothing is loaded here; the page only hosts its form.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
    }
}
