/*
 * Page code for managing taxonomy classes. An image button switches the form view to insert mode,
 * and an insert finished through the second data source rebinds the grid. Two link buttons copy
 * their command argument into the ClassID update or delete parameter of the first data source.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Crawler
{
    /// <summary>
    /// Taxonomy Manager
    /// </summary>
    public class Taxonomy : System.Web.UI.Page
    {
        protected HtmlGenericControl Classes;
        protected GridView GridView1;
        protected ObjectDataSource ObjectDataSource1;
        protected FormView FormView1;
        protected ObjectDataSource ObjectDataSource2;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void AddClass_Click(object sender, ImageClickEventArgs e)
        {
            FormView1.ChangeMode(FormViewMode.Insert);
        }
        protected void ObjectDataSource2_Inserted(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // Rebinding reloads the grid from its data source, so the newly inserted class
            // appears.
            GridView1.DataBind();
        }
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            // The clicked button's CommandArgument becomes the default ClassID value for updates.
            ObjectDataSource1.UpdateParameters["ClassID"].DefaultValue = ((LinkButton)sender).CommandArgument;
        }
        protected void LinkButton2_Click(object sender, EventArgs e)
        {
            ObjectDataSource1.DeleteParameters["ClassID"].DefaultValue = ((LinkButton)sender).CommandArgument;
        }
    }
}
