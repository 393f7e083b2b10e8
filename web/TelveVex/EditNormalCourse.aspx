<%@ Page Language="C#" Inherits="TelveVex.EditNormalCourse" %>
<%@ Register TagPrefix="uc" TagName="ActionDataGrid1" Src="ActionDataGrid1.ascx" %>
<html>
<head><title>Use case normal course</title></head>
<body>
  <form id="Form2" runat="server">
    Triggering event: <asp:TextBox ID="TriggerEvent" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="TriggerEvent_TextChanged" /><br />
    Preconditions: <asp:TextBox ID="Preconditions" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="Preconditions_TextChanged" /><br />
    <h4>Normal course</h4>
    <uc:ActionDataGrid1 ID="ActionDataGrid1" runat="server" />
    Successful end states: <asp:TextBox ID="Successful" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="Successful_TextChanged" /><br />
    Unsuccessful end states: <asp:TextBox ID="Unsuccessful" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="Unsuccessful_TextChanged" /><br />
    <asp:ImageButton ID="Save2" runat="server" ImageUrl="images/blank.png" AlternateText="Save" />
    <asp:Button ID="Save" runat="server" Text="Save" Visible="false" />
  </form>
</body>
</html>
