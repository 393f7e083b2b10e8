/*
 * Declares the server controls of a form with a registry choice, a result limit, a position list
 * and a text box, plus three event handlers. Every handler has an empty body, so loading the page,
 * changing the limit or pressing save changes no state.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ClassComponents;


public class ConstructAnalogyQuery : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.WebControls.Label LabelRegistry;
    protected System.Web.UI.WebControls.RadioButtonList ListRegistry;
    protected System.Web.UI.WebControls.Label LabelMaxResults;
    protected System.Web.UI.WebControls.DropDownList MaxResults;
    protected System.Web.UI.WebControls.Label LabelPos;
    protected System.Web.UI.WebControls.ListBox PosSelection;
    protected System.Web.UI.WebControls.Label Date;
    protected System.Web.UI.WebControls.ImageButton Edit;
    protected System.Web.UI.WebControls.Label LabelPrecis;
    protected System.Web.UI.WebControls.TextBox Precis;
    protected System.Web.UI.WebControls.Label NoContent;
    protected System.Web.UI.WebControls.Button Save2;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void MaxResults_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Pressing save stores nothing, and no control value is read here.
    /// </summary>
    protected void Save2_Click(object sender, EventArgs e)
    {

    }



}
