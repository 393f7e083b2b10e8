using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ClassComponents;

namespace TelveVex
{
public class Help : System.Web.UI.Page 
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.WebControls.Button button1;
    protected System.Web.UI.WebControls.Button button2;
    protected System.Web.UI.WebControls.Button button3;
    protected System.Web.UI.WebControls.Button button4;
    protected System.Web.UI.WebControls.Button button5;
    protected System.Web.UI.WebControls.Button button6;
    protected System.Web.UI.WebControls.Button button7;
    protected System.Web.UI.WebControls.Button button8;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
	/// <summary>
	/// Handler shared by the video buttons; the sender must be a Button, or the cast throws. Its
	/// CommandName names both the folder and the file. For example, "Intro" stores FilePath
	/// "videos/Intro/Intro.swf" and FileName "Intro.swf" in session. VideoFrame.aspx then opens
	/// with those values.
	/// </summary>
	protected void ViewVideo(object sender, EventArgs e)
	{
		string serverPath = "";
		serverPath = SettingsTool.GetSetting("HelpVideoPath");
		Button selectedVideo = (Button)sender;
		string videofilename = "";
		string videopath = "";

		videofilename = @"videos/" + selectedVideo.CommandName +  "/" + selectedVideo.CommandName + ".swf";
		Session["FileName"] = selectedVideo.CommandName + ".swf";
		Session["FilePath"] = videofilename;
		
		Response.Redirect("VideoFrame.aspx");
		
	}

}
}
