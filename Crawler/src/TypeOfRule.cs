/*
 * Names the five kinds of rule check; each member shares its name with one of the Check methods in
 * Checkers.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Crawler.DataService_;

namespace Crawler
{
    public enum TypeOfRule
    {
        Existence,
        SpecificValue,
        Cardinality,
        Range,
        Keyword
    }
}
