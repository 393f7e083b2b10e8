namespace TelveVex
{
    public partial class ConstructQueryAction
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.LinkButton BtnHideOrShowHistory;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList DDLDateFilter;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.DropDownList DDLOwner;
        protected global::Request.UserControls.RequestHistoryDataGrid RequestHistoryDataGrid1;
        protected global::System.Web.UI.WebControls.LinkButton CheckAllRegistries;
        protected global::System.Web.UI.WebControls.LinkButton UnCheckAllRegistries;
        protected global::System.Web.UI.WebControls.Label LabelRegistry;
        protected global::skmDataGrid.PrettyDataGrid PrettyDataGrid1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected global::skmDataGrid.PrettyDataGrid PrettyDataGrid2;
        protected global::System.Web.UI.WebControls.Label LabelPos;
        protected global::System.Web.UI.WebControls.ListBox PosSelection;
        protected global::System.Web.UI.WebControls.Label LabelExpansionType;
        protected global::System.Web.UI.WebControls.ListBox ExpansionType;
        protected global::System.Web.UI.WebControls.Label LabelMaxResults;
        protected global::System.Web.UI.WebControls.DropDownList MaxResults;
        protected global::System.Web.UI.WebControls.Label LabelDecompose;
        protected global::System.Web.UI.WebControls.CheckBox DecomposeCheckBox;
        protected global::System.Web.UI.WebControls.Label Date;
        protected global::System.Web.UI.WebControls.ImageButton Edit;
        protected global::System.Web.UI.WebControls.TextBox Owner;
        protected global::System.Web.UI.WebControls.Label LabelProvider;
        protected global::System.Web.UI.WebControls.TextBox Provider;
        protected global::System.Web.UI.WebControls.Label LabelUseCaseName;
        protected global::System.Web.UI.WebControls.Label UseCaseName;
        protected global::System.Web.UI.WebControls.Label LabelOther;
        protected global::System.Web.UI.WebControls.TextBox Other;
        protected global::System.Web.UI.WebControls.ImageButton Refresh2;
        protected global::Request.ActionDataGrid1 ActionDataGrid1;
        protected global::System.Web.UI.WebControls.Label NoContent;
        protected global::System.Web.UI.WebControls.Button Save;
    }
}
