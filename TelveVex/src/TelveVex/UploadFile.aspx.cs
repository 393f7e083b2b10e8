/*
 * Upload page that stores a client's XML file in a TempUseCases directory, creating the directory
 * if needed. The saved name is a 32-hex-digit GUID, an underscore and the client's file name, so
 * uploads with equal names don't collide. After saving, the full path goes into session under
 * "ImportedUseCaseFilePath", and script refreshes the opener windows and closes this popup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
namespace TelveVex
{
    public class UploadFile : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected FileUpload FileUpload;
        protected Button UploadButton;
        protected Label MessageLabel;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void Upload_Click(Object sender, EventArgs e)
        {
            //the physical file path of the temporary directory to store imported usecases
            String physicalPath = HttpContext.Current.Server.MapPath(@"..\TelveVex") + @"\TempUseCases\";
            
            //if the temporary use cases directory does not exist, create it.
            DirectoryInfo curDir = new DirectoryInfo(physicalPath);

            if (!curDir.Exists)
            {
                curDir.Create();
            }
            
            //write the physical xml file to the server
            String importedFileName = physicalPath + Guid.NewGuid().ToString("N") + "_" + FileUpload.FileName;

            // The last four characters decide the type and are compared case-sensitively, so
            // report.XML is rejected. With no file, FileName is empty and the name ends in the
            // GUID's last digits plus "_", which fails the test, but !HasFile still lets control
            // reach the no-file message.
            String suffix = importedFileName.Substring(importedFileName.Length - 4, 4);
            if (suffix == ".xml" || !FileUpload.HasFile)
            {
                if (FileUpload.HasFile)
                {
                    try
                    {
                        // Both paths are made absolute, so a client name whose ".." segments lead
                        // outside the temp directory is refused; if GetFullPath throws on bad
                        // characters, control lands in the catch.
                        if (!Path.GetFullPath(importedFileName).StartsWith(Path.GetFullPath(physicalPath), StringComparison.OrdinalIgnoreCase))
                        {
                            this.MessageLabel.Text = "File could not be uploaded. Please choose another file.";
                            return;
                        }

                        FileUpload.SaveAs(importedFileName);

                        //confirm the save, and redirect the page to refresh
                        FileInfo importedFileInfo = new FileInfo(importedFileName);
                        // The save is confirmed by checking that the file exists before its path
                        // is put into session.
                        if (importedFileInfo.Exists)
                        {
                            Session["ImportedUseCaseFilePath"] = importedFileName;
                            
                            //refresh the page just in case.
                            Response.Write("<script language=JavaScript> var sLocation=opener.location.href;window.opener.location.href=sLocation;void(window.close()); </script>");
                            // Also reloads the opener's own opener, for when this popup was itself
                            // opened from another popup.
                            Response.Write("<script language=JavaScript> var sLocation=opener.opener.location.href;window.opener.opener.location.href=sLocation;void(window.close()); </script>");
                        }
                        else
                            this.MessageLabel.Text = "File could not be uploaded. Please choose another file.";
                    }
                    catch (Exception)
                    {
                        this.MessageLabel.Text = "File could not be uploaded. Please choose another file.";
                    }
                }
                else
                {
                    this.MessageLabel.Text = "No file chosen. Please enter a file path or browse for the file.";
                }


            }
            else
            {
                this.MessageLabel.Text = "File chosen is not of the correct type. Please select a valid XML file.";
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {

        }

    }
}
