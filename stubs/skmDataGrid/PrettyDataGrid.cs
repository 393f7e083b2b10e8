// Stand-in for the outside grid control skmDataGrid.PrettyDataGrid, which can't be had here:
// a DataGrid whose rows, when RowSelectionEnabled, post back on a click and raise ItemCommand
// with RowClickEventCommandName (and the matching EditCommand, DeleteCommand... as a button would).
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace skmDataGrid
{
    public class PrettyDataGrid : DataGrid, IPostBackEventHandler
    {
        public bool RowSelectionEnabled
        {
            get { object o = ViewState["RowSelectionEnabled"]; return o == null || (bool)o; }
            set { ViewState["RowSelectionEnabled"] = value; }
        }

        public string RowClickEventCommandName
        {
            get { return (string)ViewState["RowClickEventCommandName"] ?? "Select"; }
            set { ViewState["RowClickEventCommandName"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (RowSelectionEnabled)
                foreach (DataGridItem item in Items)
                {
                    item.Attributes["onclick"] = "var t = (event.target || event.srcElement).tagName; if (t != 'A' && t != 'INPUT' && t != 'SELECT') "
                        + Page.ClientScript.GetPostBackClientHyperlink(this, item.ItemIndex.ToString(), true);
                    item.Style["cursor"] = "pointer";
                }
            base.Render(writer);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int index = Convert.ToInt32(eventArgument);
            OnBubbleEvent(this, new DataGridCommandEventArgs(Items[index], this, new CommandEventArgs(RowClickEventCommandName, null)));
        }
    }
}
