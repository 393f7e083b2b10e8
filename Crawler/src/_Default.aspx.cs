/*
 * On every page load, builds a CrawlerAPI, shows its GetFrequency value in label1, then calls
 * GetPercentages and discards its result.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Globalization;
using CultureInfo = System.Globalization.CultureInfo;

namespace Crawler
{
    public class _Default : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected System.Web.UI.WebControls.Label label1;

        protected void Page_Load(object sender, EventArgs e)
        {
            ClassComponents.CrawlerAPI myC = new ClassComponents.CrawlerAPI();

            // Appending an empty string turns the value into text for the label.
            label1.Text = myC.GetFrequency() + "";

            myC.GetPercentages();

        }
    }
}
