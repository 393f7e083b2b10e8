<%@ Page Language="C#" Inherits="Crawler.Taxonomy" %>
<html>
<head><title>Crawler - Taxonomy</title></head>
<body>
  <form id="form1" runat="server">
    <h3>Taxonomy</h3>
    <div id="Classes" runat="server">
      <%-- Mono's GridView reads an Update/Delete button's CommandArgument as a row index, so the rows' ClassID comes from DataKeyNames --%>
      <asp:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" DataKeyNames="ClassID" AutoGenerateColumns="false">
        <Columns>
          <asp:BoundField DataField="ClassID" HeaderText="ID" ReadOnly="true" />
          <asp:TemplateField HeaderText="Class">
            <ItemTemplate><%# Eval("Class") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="ClassBox" runat="server" Text='<%# Bind("Class") %>' /></EditItemTemplate>
          </asp:TemplateField>
          <asp:TemplateField HeaderText="Notes">
            <ItemTemplate><%# Eval("Notes") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="NotesBox" runat="server" Text='<%# Bind("Notes") %>' /></EditItemTemplate>
          </asp:TemplateField>
          <asp:TemplateField>
            <ItemTemplate>
              <asp:LinkButton ID="EditButton" runat="server" CommandName="Edit" Text="Edit" />
              <asp:LinkButton ID="LinkButton2" runat="server" CommandName="Delete" Text="Delete" OnClick="LinkButton2_Click" />
            </ItemTemplate>
            <EditItemTemplate>
              <asp:LinkButton ID="LinkButton1" runat="server" CommandName="Update" Text="Save" OnClick="LinkButton1_Click" />
              <asp:LinkButton ID="CancelButton" runat="server" CommandName="Cancel" Text="Cancel" />
            </EditItemTemplate>
          </asp:TemplateField>
        </Columns>
      </asp:GridView>
      <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="Crawler.DBDelete_.DBDelete"
          SelectMethod="GetAllClassesDS" UpdateMethod="UpdateClass" DeleteMethod="DeleteClass">
        <UpdateParameters>
          <asp:Parameter Name="Class" Type="String" />
          <asp:Parameter Name="Notes" Type="String" />
          <asp:Parameter Name="ClassID" Type="Int32" />
        </UpdateParameters>
        <DeleteParameters>
          <asp:Parameter Name="ClassID" Type="Int32" />
        </DeleteParameters>
      </asp:ObjectDataSource>
    </div>
    <asp:ImageButton ID="AddClass" runat="server" ImageUrl="images/blank.png" AlternateText="Add a class" OnClick="AddClass_Click" />
    <asp:FormView ID="FormView1" runat="server" DataSourceID="ObjectDataSource2">
      <InsertItemTemplate>
        Class: <asp:TextBox ID="ClassBox" runat="server" Text='<%# Bind("Class") %>' />
        Notes: <asp:TextBox ID="NotesBox" runat="server" Text='<%# Bind("Notes") %>' />
        <asp:LinkButton ID="InsertButton" runat="server" CommandName="Insert" Text="Add" />
        <asp:LinkButton ID="CancelInsert" runat="server" CommandName="Cancel" Text="Cancel" />
      </InsertItemTemplate>
    </asp:FormView>
    <asp:ObjectDataSource ID="ObjectDataSource2" runat="server" TypeName="Crawler.DBInsert_.DBInsert" SelectMethod="GetAllClassesDS"
        InsertMethod="InsertClass" OnInserted="ObjectDataSource2_Inserted">
      <InsertParameters>
        <asp:Parameter Name="Class" Type="String" />
        <asp:Parameter Name="Notes" Type="String" />
      </InsertParameters>
    </asp:ObjectDataSource>
    <p><a href="CrawlerRules.aspx">Rules</a> | <a href="Default.aspx">Home</a></p>
  </form>
</body>
</html>
