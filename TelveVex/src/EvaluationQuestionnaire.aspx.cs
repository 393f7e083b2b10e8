/*
 * Code-behind for a page showing a repeater; the data source's Selecting event is wired to a
 * handler that does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class EvaluationQuestionnaire : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected Repeater Repeater1;
    protected SqlDataSource SqlDataSource1;

    protected void Page_Load(object sender, EventArgs e)
    {
       
        // Runs on every request, postbacks included, so the repeater re-reads its data each time.
        Repeater1.DataBind();


    }
    protected void SqlDataSource1_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
    {

    }
}
