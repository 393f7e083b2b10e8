<%@ Page Language="C#" Inherits="TelveVex.EditReqVolere" %>
<html>
<head><title>Edit requirement</title></head>
<body>
  <form id="Form1" runat="server">
    <table>
      <tr><td>Requirement</td><td><asp:Label ID="ReqID" runat="server" /></td></tr>
      <tr><td>Requirement type</td><td><asp:DropDownList ID="ReqType" runat="server" /></td></tr>
      <tr><td>Requirement for</td><td><asp:DropDownList ID="AddReqFor" runat="server" /> <asp:DropDownList ID="Dropdownlist1" runat="server" Visible="false" /></td></tr>
      <tr><td>Description</td><td><asp:TextBox ID="Description" runat="server" TextMode="MultiLine" Columns="60" Rows="3" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Description" ErrorMessage="Please enter a description" /></td></tr>
      <tr><td>Rationale</td><td><asp:TextBox ID="Rational" runat="server" TextMode="MultiLine" Columns="60" Rows="2" /></td></tr>
      <tr><td>Owner</td><td><asp:TextBox ID="Owner" runat="server" /></td></tr>
      <tr><td>Source</td><td><asp:TextBox ID="Source" runat="server" /></td></tr>
      <tr><td>Fit criteria</td><td><asp:ImageButton ID="EditFC" runat="server" ImageUrl="images/blank.png" AlternateText="Edit fit criteria" CausesValidation="false" OnClick="EditFC_Click" />
        <asp:Label ID="FitCriteriaID" runat="server" /></td></tr>
      <tr><td>Stability</td><td><asp:DropDownList ID="Stability" runat="server" /></td></tr>
      <tr><td>Customer satisfaction</td><td><asp:DropDownList ID="CustSatisfaction" runat="server" /></td></tr>
      <tr><td>Customer dissatisfaction</td><td><asp:DropDownList ID="CustDissatisfaction" runat="server" /></td></tr>
      <tr><td>Supporting material</td><td><asp:TextBox ID="SupportMaterial" runat="server" /></td></tr>
      <tr><td>Feedback</td><td><asp:TextBox ID="ReqFeedback" runat="server" /></td></tr>
      <tr id="ReqExplorerFunctionsTR" runat="server"><td>Into the target</td><td>
        <asp:ImageButton ID="ImageButtonDublicate" runat="server" ImageUrl="images/blank.png" AlternateText="Duplicate" CausesValidation="false" OnClick="ImageButton_Click" />
        <asp:ImageButton ID="ImageButtonLink" runat="server" ImageUrl="images/blank.png" AlternateText="Link" CausesValidation="false" OnClick="ImageButton_Click" />
        <asp:ImageButton ID="ImageButtonTemplate" runat="server" ImageUrl="images/blank.png" AlternateText="Use as template" OnClick="ImageButton_Click" /></td></tr>
    </table>
    <asp:Label ID="UpdateFailed" runat="server" /><br />
    <asp:Button ID="Cancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="Cancel_Click" />
    <asp:Button ID="Submit" runat="server" Text="Submit" OnClick="Submit_Click" />
  </form>
</body>
</html>
