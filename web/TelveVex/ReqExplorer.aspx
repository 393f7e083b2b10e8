<%@ Page Language="C#" Inherits="TelveVex.ReqExplorer" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Requirement explorer</title></head>
<body>
  <form id="Form1" runat="server">
    <h3>System requirements</h3>
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="RequirementID" />
        <asp:BoundColumn DataField="RType" HeaderText="ID" />
        <asp:BoundColumn DataField="TypeID" HeaderText="No." />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:TemplateColumn HeaderText="Duplicate"><ItemTemplate><asp:ImageButton ID="ImageButtonDublicate" runat="server" ImageUrl="images/blank.png" AlternateText="duplicate" OnClick="ImageButton_Click" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Link"><ItemTemplate><asp:ImageButton ID="ImageButtonLink" runat="server" ImageUrl="images/blank.png" AlternateText="link" OnClick="ImageButton_Click" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Template"><ItemTemplate><asp:ImageButton ID="ImageButtonTemplate" runat="server" ImageUrl="images/blank.png" AlternateText="use as template" OnClick="ImageButtonTemplate_Click" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <h3>Use case requirements</h3>
    <asp:Label ID="Label4" runat="server" Text="Use case:" />
    <asp:DropDownList ID="UseCaseList" runat="server" AutoPostBack="true" DataSourceID="UCNamesDataSource" DataTextField="UseCaseName" DataValueField="UCID" />
    <asp:SqlDataSource ID="UCNamesDataSource" runat="server" ConnectionString="<%$ ConnectionStrings:TelveVex %>" ProviderName="<%$ ConnectionStrings:TelveVex.ProviderName %>"
      SelectCommand="SELECT UCID, UseCaseName FROM usecase WHERE SysID = ? ORDER BY UseCaseName">
      <SelectParameters><asp:Parameter Name="SysID" /></SelectParameters>
    </asp:SqlDataSource>
    <skm:PrettyDataGrid ID="PrettyDataGrid2" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="RequirementID" />
        <asp:BoundColumn DataField="RType" HeaderText="ID" />
        <asp:BoundColumn DataField="TypeID" HeaderText="No." />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:TemplateColumn HeaderText="Duplicate"><ItemTemplate><asp:ImageButton ID="ImageButtonDublicate" runat="server" ImageUrl="images/blank.png" AlternateText="duplicate" OnClick="ImageButton_Click" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Link"><ItemTemplate><asp:ImageButton ID="ImageButtonLink" runat="server" ImageUrl="images/blank.png" AlternateText="link" OnClick="ImageButton_Click" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Template"><ItemTemplate><asp:ImageButton ID="ImageButtonTemplate" runat="server" ImageUrl="images/blank.png" AlternateText="use as template" OnClick="ImageButtonTemplate_Click" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <h3>Action requirements</h3>
    <asp:Label ID="Label3" runat="server" Text="Action:" />
    <asp:DropDownList ID="ActionsList" runat="server" AutoPostBack="true" DataSourceID="ActionNameslDataSource" DataTextField="NatLang" DataValueField="AID" />
    <asp:SqlDataSource ID="ActionNameslDataSource" runat="server" ConnectionString="<%$ ConnectionStrings:TelveVex %>" ProviderName="<%$ ConnectionStrings:TelveVex.ProviderName %>"
      SelectCommand="SELECT AID, NatLang FROM action WHERE UCID = ? ORDER BY ActionID">
      <SelectParameters><asp:Parameter Name="UCID" /></SelectParameters>
    </asp:SqlDataSource>
    <skm:PrettyDataGrid ID="PrettyDataGrid3" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="RequirementID" />
        <asp:BoundColumn DataField="RType" HeaderText="ID" />
        <asp:BoundColumn DataField="TypeID" HeaderText="No." />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:TemplateColumn HeaderText="Duplicate"><ItemTemplate><asp:ImageButton ID="ImageButtonDublicate" runat="server" ImageUrl="images/blank.png" AlternateText="duplicate" OnClick="ImageButton_Click" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Link"><ItemTemplate><asp:ImageButton ID="ImageButtonLink" runat="server" ImageUrl="images/blank.png" AlternateText="link" OnClick="ImageButton_Click" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Template"><ItemTemplate><asp:ImageButton ID="ImageButtonTemplate" runat="server" ImageUrl="images/blank.png" AlternateText="use as template" OnClick="ImageButtonTemplate_Click" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
  </form>
</body>
</html>
