namespace TelveVex
{
    public partial class ConstructQueryUC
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
        protected global::System.Web.UI.WebControls.TextBox Owner;
        protected global::System.Web.UI.WebControls.Label LabelProvider;
        protected global::System.Web.UI.WebControls.TextBox Provider;
        protected global::System.Web.UI.WebControls.Label LabelUCName;
        protected global::System.Web.UI.WebControls.TextBox UCName;
        protected global::System.Web.UI.WebControls.Label LabelActors;
        protected global::System.Web.UI.WebControls.TextBox TBoxActors;
        protected global::System.Web.UI.WebControls.Label LabelPrecis;
        protected global::System.Web.UI.WebControls.TextBox Precis;
        protected global::System.Web.UI.WebControls.Label LabelProblemStmt;
        protected global::System.Web.UI.WebControls.TextBox ProblemStmt;
        protected global::System.Web.UI.WebControls.Label LabelAssumptions;
        protected global::System.Web.UI.WebControls.TextBox Assumptions;
        protected global::System.Web.UI.WebControls.Label LabelPreconditions;
        protected global::System.Web.UI.WebControls.TextBox Preconditions;
        protected global::System.Web.UI.WebControls.Label LabelSuccEnd;
        protected global::System.Web.UI.WebControls.TextBox SuccessEnd;
        protected global::System.Web.UI.WebControls.Label LabelUnSuccEnd;
        protected global::System.Web.UI.WebControls.TextBox UnSuccessEnd;
        protected global::System.Web.UI.WebControls.Label LabelTrigger;
        protected global::System.Web.UI.WebControls.TextBox TriggerEvent;
        protected global::System.Web.UI.WebControls.Label LabelOther;
        protected global::System.Web.UI.WebControls.TextBox Other;
        protected global::System.Web.UI.WebControls.ImageButton Refresh2;
        protected AllReqDataGrid AllReqDataGrid1;
        protected global::System.Web.UI.WebControls.Label NoContent;
        protected global::System.Web.UI.WebControls.Button Save2;
        protected global::System.Web.UI.WebControls.ImageButton requestp;
        protected global::System.Web.UI.WebControls.Label ReqLab;
        protected global::System.Web.UI.WebControls.ListBox Listbox2;
        protected global::System.Web.UI.WebControls.TextBox Textbox1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
    }
}
