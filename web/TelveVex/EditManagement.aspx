<%@ Page Language="C#" Inherits="TelveVex.EditManagement" %>
<html>
<head><title>Use case management</title></head>
<body>
  <form id="Form1" runat="server">
    Date: <asp:Label ID="Date" runat="server" />
    <asp:ImageButton ID="Edit" runat="server" ImageUrl="images/blank.png" AlternateText="Edit" Visible="false" /><br />
    System: <asp:DropDownList ID="DropDownSystem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownSystem_SelectedIndexChanged" />
    <asp:TextBox ID="NewDomain" runat="server" Visible="false" /> <asp:Label ID="CheckDomain" runat="server" ForeColor="Red" /><br />
    Author: <asp:TextBox ID="Author" runat="server" AutoPostBack="true" OnTextChanged="Author_TextChanged" />
    <asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" ControlToValidate="Author" ErrorMessage="Please enter the author" /><br />
    Source: <asp:TextBox ID="Source" runat="server" AutoPostBack="true" OnTextChanged="Source_TextChanged" />
    <asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" ControlToValidate="Source" ErrorMessage="Please enter the source" /><br />
    Added value: <asp:TextBox ID="AddedValue" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="AddedValue_TextChanged" /><br />
    Justification: <asp:TextBox ID="Justification" runat="server" TextMode="MultiLine" AutoPostBack="true" OnTextChanged="Justification_TextChanged" /><br />
    <asp:ImageButton ID="Save2" runat="server" ImageUrl="images/blank.png" AlternateText="Save" OnClick="Save2_Click" />
    <asp:Button ID="Button1" runat="server" Text="OK" Visible="false" />
  </form>
</body>
</html>
