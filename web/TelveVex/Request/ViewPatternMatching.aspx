<%@ Page Language="C#" Inherits="TelveVex.ViewPatternMatching" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Pattern matching</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Query <asp:Label ID="QueryID" runat="server" />, pattern <asp:Label ID="PatternID" runat="server" /> <asp:Label ID="PatternName" runat="server" /></p>
    <asp:Button ID="BackToOriPattern" runat="server" Text="&lt;&lt;" OnClick="BackToOriPattern_Click" />
    <asp:Label ID="Label4" runat="server" Text="Solution actions" />
    <skm:PrettyDataGrid ID="ActionDataGrid" runat="server" AutoGenerateColumns="false" RowSelectionEnabled="false">
      <Columns>
        <asp:TemplateColumn HeaderText="Action"><ItemTemplate><%# XPath(".") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Use"><ItemTemplate><asp:CheckBox ID="selectActions" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="Label2" runat="server" />
    <asp:Label ID="ServiceClass" runat="server" Text="Services" />
    <skm:PrettyDataGrid ID="ServiceDataGrid" runat="server" AutoGenerateColumns="false" RowSelectionEnabled="false" OnSelectedIndexChanged="ServiceDataGrid_SelectedIndexChanged">
      <Columns>
        <asp:TemplateColumn HeaderText="ID"><ItemTemplate><asp:Label ID="SerID" runat="server" Text='<%# XPath("@ServiceId") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Service"><ItemTemplate><%# XPath("@ServiceName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Description"><ItemTemplate><%# XPath(".") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Use"><ItemTemplate><asp:CheckBox ID="selectService" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:RadioButtonList ID="RadioButtonList1" runat="server" OnSelectedIndexChanged="RadioButtonList1_SelectedIndexChanged">
      <asp:ListItem Selected="True">Adding to the Service Request</asp:ListItem>
      <asp:ListItem>Generating New Service Request</asp:ListItem>
    </asp:RadioButtonList>
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" Visible="false" />
    <asp:ImageButton ID="Save2" runat="server" ImageUrl="../images/blank.png" AlternateText="Save" />
  </form>
</body>
</html>
