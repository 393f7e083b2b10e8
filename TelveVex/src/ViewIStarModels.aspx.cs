/*
 * Lists the i* models: every .xml file in the ServiceRequest\IStar folder under the configured
 * XmlFilePath is copied to a temporary file. A FileName element holding the source file's name is
 * appended to the root's first child, the copy is read into one shared DataSet and then deleted.
 * The grid is then bound to that DataSet. Editing a grid row stores the system name and file name
 * and opens the i* form page with them in the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.IO;
using System.Xml;

public class ViewIStarModels : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.ImageButton SystemView;
    protected System.Web.UI.WebControls.ImageButton Logout;
    protected skmDataGrid.PrettyDataGrid IStarModelsGrid;

    protected void Page_Load(object sender, EventArgs e)
    {
        // One DataSet collects every file; each ReadXml adds rows to the tables already built from
        // earlier files.
        DataSet XmlDataSet = new DataSet();

        //go through all xml files
        DirectoryInfo IStarDir = new DirectoryInfo(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "ServiceRequest\\IStar");
        // If the folder is missing or holds no .xml files, the grid is never bound and shows
        // nothing.
        if (IStarDir.Exists)
        {
            FileInfo[] xmlFiles = IStarDir.GetFiles("*.xml", SearchOption.TopDirectoryOnly);
            if (xmlFiles.Length > 0)
            {
                for (int i = 0; i < xmlFiles.Length; i++)
                {
                    // Every model is staged through a uniquely named temp copy in its own folder, so
                    // concurrent requests do not share a staging file.
                    String tempXmlString = xmlFiles[i].DirectoryName + "//temp" + Guid.NewGuid().ToString("N") + ".tmp";
                    FileInfo tempFile = new FileInfo(tempXmlString);
                    if (tempFile.Exists)
                    {
                        xmlFiles[i].CopyTo(tempXmlString, true);
                    }
                    else
                    {
                        xmlFiles[i].CopyTo(tempXmlString);
                    }

                    XmlDocument doc = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities referenced
                    // by a model file.
                    doc.XmlResolver = null;
                    doc.Load(tempXmlString);
                    // The new FileName becomes a column of the table built from the root's first
                    // child element, which lets each row report its source file.
                    XmlNode mainNode = doc.DocumentElement.FirstChild;
                    XmlElement newel = doc.CreateElement("FileName");
                    newel.InnerText = xmlFiles[i].Name;
                    mainNode.AppendChild(newel);
                    // The edits are saved to the copy only, so the source model file is never
                    // modified.
                    doc.Save(tempXmlString);

                    FileStream fsSource = tempFile.OpenRead();
                    XmlDataSet.ReadXml(fsSource);
                    fsSource.Close();

                    tempFile.Delete();
                }
                IStarModelsGrid.DataSource = XmlDataSet;
                IStarModelsGrid.DataBind();
            }
        }
    }
    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.SystemView.Click += new System.Web.UI.ImageClickEventHandler(this.SystemView_Click);
        this.Logout.Click += new System.Web.UI.ImageClickEventHandler(this.Logout_Click);
    }

    private void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        Session.Abandon();
        FormsAuthentication.SignOut();
        Roles.DeleteCookie();
        Response.Redirect("login.aspx");
    }

    private void SystemView_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (Session["SystemDomName"] != null)
            Session.Remove("SystemDomName");
        Response.Redirect("ViewSystems.aspx");
    }

    protected void IStarModelsGrid_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Cell 0 is read as the file name and cell 1 as the system name, so the grid's column order
    /// must match. Cache is shared by the whole application, unlike Session.
    /// </summary>
    protected void IStarModelsGrid__EditCommand(object source, DataGridCommandEventArgs e)
    {
        TableCell filenamecell = e.Item.Cells[0];
        TableCell systemcell = e.Item.Cells[1];

        Session["TriggerForPreEddie"] = "System";
        Session["SystemName"] = systemcell.Text;
        Cache["IStarFileName"] = filenamecell.Text;
        Session["DomainName"] = "";

        // DomainName is set to an empty string just above, so domName goes out empty; passing
        // false lets the page finish instead of aborting the request thread.
        Response.Redirect("PreRequest/StartIStarForm.aspx?triggerForPreEddie=" + Session["TriggerForPreEddie"].ToString() +
             "&iStarFileName=" + Cache["IStarFileName"].ToString() + "&username=" + User.Identity.Name +
             "&domName=" + Session["DomainName"].ToString() + "&sysName=" + Session["SystemName"].ToString(), false);
    }
}
