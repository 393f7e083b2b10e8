<%@ Page Language="C#" Inherits="TelveVex.EditBasics" %>
<%@ Register TagPrefix="uc" TagName="ReqDataGrid2" Src="ReqDataGrid2.ascx" %>
<%@ Register TagPrefix="uc" TagName="NFReqDataGrid" Src="NFReqDataGrid.ascx" %>
<html>
<head><title>Use case basics</title></head>
<body>
  <form id="Form1" runat="server">
    Name: <asp:TextBox ID="UCName" runat="server" AutoPostBack="true" OnTextChanged="UCName_TextChanged" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="UCName" ErrorMessage="Please enter a use case name" /><br />
    Actors: <asp:TextBox ID="TBoxActors" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="TBoxActors_TextChanged" /><br />
    Precis: <asp:TextBox ID="Precis" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="Precis_TextChanged" /><br />
    Problem statement: <asp:TextBox ID="ProblemStmt" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="ProblemStmt_TextChanged" /><br />
    Assumptions: <asp:TextBox ID="Assumptions" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="Assumptions_TextChanged" /><br />
    <asp:ImageButton ID="Save2" runat="server" ImageUrl="images/blank.png" AlternateText="Save" OnClick="Save2_Click" />
    <h4>Functional requirements</h4>
    <asp:ImageButton ID="Refresh" runat="server" ImageUrl="images/blank.png" AlternateText="Refresh" OnClick="Refresh_Click" CausesValidation="false" />
    <uc:ReqDataGrid2 ID="Reqdatagrid21" runat="server" />
    <h4>Non-functional requirements</h4>
    <asp:ImageButton ID="Refresh2" runat="server" ImageUrl="images/blank.png" AlternateText="Refresh" OnClick="Refresh2_Click" CausesValidation="false" />
    <uc:NFReqDataGrid ID="NFReqDataGrid1" runat="server" />
  </form>
</body>
</html>
