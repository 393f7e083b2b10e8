<%@ Page Language="C#" Inherits="Crawler.EditRule" %>
<html>
<head><title>Crawler - Edit rule</title></head>
<body>
  <form id="form1" runat="server">
    <div id="RuleElements" runat="server">
      <h4><asp:Label ID="Label1" runat="server" Text="Rule" /></h4>
      <asp:Label ID="infoName" runat="server" Text="A name for the rule." /><br />
      <asp:Label ID="Label_Name" runat="server" Text="Name:" />
      <asp:TextBox ID="txtName" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="Please type a name." /><br />
      <asp:Label ID="infoFacet" runat="server" Text="The facet of the service description that the rule checks." /><br />
      <asp:Label ID="Label_Facet" runat="server" Text="Facet:" />
      <asp:DropDownList ID="dropFacet" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropFacet_SelectedIndexChanged">
        <asp:ListItem>[Select Facet]</asp:ListItem>
        <asp:ListItem>ServiceSpecification</asp:ListItem>
        <asp:ListItem>Signature</asp:ListItem>
        <asp:ListItem>QualityOfService</asp:ListItem>
        <asp:ListItem>Commercial</asp:ListItem>
        <asp:ListItem>Other</asp:ListItem>
      </asp:DropDownList>
      <asp:Label ID="LabelFacetValidate" runat="server" Text="Please choose a facet." Visible="false" />
      <asp:Label ID="LabelOther" runat="server" Text="Other facet:" Enabled="false" />
      <asp:TextBox ID="txtOtherFacet" runat="server" Enabled="false" /><br />
      <asp:Label ID="infoPath" runat="server" Text="The XPath of the node, below the facet." /><br />
      <asp:Label ID="Label32" runat="server" Text="Path:" />
      <asp:TextBox ID="txtPath" runat="server" />
      <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="http://www.w3.org/TR/xpath" Target="_blank" Text="XPath" />
      <asp:Label ID="LabelXPathError" runat="server" />
      <h4><asp:Label ID="Label12" runat="server" Text="Type of check" /></h4>
      <asp:Label ID="infoTypeOfCheck" runat="server" Text="What the rule checks on the node." /><br />
      <asp:Label ID="LabelTypeOfCheck" runat="server" Text="Check:" />
      <asp:RadioButtonList ID="RadioButtonListTypeOfCheck" runat="server" AutoPostBack="true" OnSelectedIndexChanged="RadioButtonListTypeOfCheck_SelectedIndexChanged">
        <asp:ListItem>existence</asp:ListItem>
        <asp:ListItem>specific value</asp:ListItem>
        <asp:ListItem>cardinality</asp:ListItem>
        <asp:ListItem>range</asp:ListItem>
        <asp:ListItem>keyword</asp:ListItem>
      </asp:RadioButtonList>
      <asp:Label ID="infoValue" runat="server" /><br />
      <asp:Label ID="Label_Value" runat="server" Text="Value:" />
      <asp:DropDownList ID="dropExistence" runat="server"><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList>
      <asp:Panel ID="panelSpecValue" runat="server">
      <asp:DropDownList ID="dropSpecValue" runat="server">
        <asp:ListItem>exactly</asp:ListItem><asp:ListItem>starts with</asp:ListItem><asp:ListItem>ends with</asp:ListItem><asp:ListItem>contains</asp:ListItem>
      </asp:DropDownList>
      <asp:TextBox ID="txtSpecValue" runat="server" />
      </asp:Panel>
      <asp:Panel ID="panelCardinality" runat="server">
      <asp:DropDownList ID="dropCardinality" runat="server">
        <asp:ListItem>exactly</asp:ListItem><asp:ListItem>more than</asp:ListItem><asp:ListItem>less than</asp:ListItem>
      </asp:DropDownList>
      <asp:TextBox ID="txtCardinality" runat="server" />
      </asp:Panel>
      <asp:Panel ID="panelRange" runat="server">
      <asp:Label ID="LabelFrom" runat="server" Text="From:" /><asp:TextBox ID="txtFrom" runat="server" />
      <asp:Label ID="LabelTo" runat="server" Text="To:" /><asp:TextBox ID="txtTo" runat="server" />
      </asp:Panel>
      <asp:Panel ID="panelKeyword" runat="server">
      <asp:DropDownList ID="dropKeyword" runat="server">
        <asp:ListItem>match any word</asp:ListItem><asp:ListItem>match all words</asp:ListItem>
      </asp:DropDownList>
      <asp:TextBox ID="txtKeywords" runat="server" TextMode="MultiLine" />
      </asp:Panel>
      <asp:Label ID="ValidateSummaryStep2" runat="server" />
      <h4><asp:Label ID="Labell12" runat="server" Text="Weight" /></h4>
      <asp:Label ID="infoWeight" runat="server" Text="How much the rule counts." /><br />
      <asp:Label ID="LabelWeight" runat="server" Text="Weight:" />
      <asp:TextBox ID="txtWeight" runat="server" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtWeight"
      ValidationExpression="\d+(\.\d+)?" ErrorMessage="Please type a number." /><br />
      <asp:Label ID="infoActive" runat="server" Text="Only active rules are applied." /><br />
      <asp:Label ID="LabelActive" runat="server" Text="Active:" />
      <asp:CheckBox ID="CheckBoxActive" runat="server" Checked="true" /><br />
      <asp:Label ID="infoMultiRule" runat="server" Text="A multi-rule holds when all its rules hold." /><br />
      <asp:Label ID="infoMultiple" runat="server" Text="Multi-rule:" />
      <asp:CheckBox ID="CheckBoxMultiRule" runat="server" />
      <h4><asp:Label ID="Heading4Label" runat="server" Text="Taxonomy - Rule Mapping" /></h4>
      <asp:Label ID="LabelRuleTrue" runat="server" Text="Classes of the services for which the rule holds:" />
      <asp:ListBox ID="ListBoxRuleTrue" runat="server" SelectionMode="Multiple" DataSourceID="ObjectDataSource1" DataTextField="Class" DataValueField="ClassID" />
      <asp:Label ID="LabelRuleFalse" runat="server" Text="Classes of the services for which it does not hold:" />
      <asp:ListBox ID="ListBoxRuleFalse" runat="server" OnDataBound="ListBoxRuleFalse_DataBound" SelectionMode="Multiple" DataSourceID="ObjectDataSource1" DataTextField="Class" DataValueField="ClassID" />
      <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="Crawler.DBSelect_.DBSelect" SelectMethod="GetAllClassesDS" />
      <asp:Label ID="ValidateSummaryStep4" runat="server" />
      <asp:ImageButton ID="Cancel" runat="server" ImageUrl="images/blank.png" AlternateText="Cancel" CausesValidation="false" OnClick="Cancel_Click" />
      <asp:ImageButton ID="Submit" runat="server" ImageUrl="images/blank.png" AlternateText="Save" OnClick="Submit_Click" />
    </div>
    <asp:Label ID="ErrorLabel" runat="server" Text="There is no such rule." Visible="false" />
  </form>
</body>
</html>
