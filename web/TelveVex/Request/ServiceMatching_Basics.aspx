<%@ Page Language="C#" Inherits="TelveVex.ServiceMatching_Basics" %>
<html>
<head><title>Use case and service</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Query <asp:Label ID="QueryID" runat="server" />, service <asp:Label ID="ServiceID" runat="server" /> <asp:Label ID="ServiceName" runat="server" /></p>
    <asp:Label ID="Label1" runat="server" Text="Use case" /> <asp:Label ID="Label2" runat="server" Text="Service" /> <asp:Label ID="Label3" runat="server" />
    <table>
      <tr><td><asp:Label ID="LusecaseName" runat="server" Text="Use case name" /> <asp:ImageButton ID="busecaseName" runat="server" ImageUrl="../images/blank.png" AlternateText="terms" /></td><td><asp:Label ID="usecaseName" runat="server" /></td><td><asp:Label ID="LserviceGoal" runat="server" Text="Service goal" /></td><td><asp:Label ID="serviceGoal" runat="server" /></td></tr>
      <tr><td><asp:Label ID="Lactor" runat="server" Text="Actors" /> <asp:ImageButton ID="bactor" runat="server" ImageUrl="../images/blank.png" AlternateText="terms" /></td><td><asp:Label ID="actor" runat="server" /></td><td><asp:Label ID="LserviceConsumer" runat="server" Text="Service consumers" /></td><td><asp:Label ID="serviceConsumer" runat="server" /></td></tr>
      <tr><td><asp:Label ID="Lprecis" runat="server" Text="Precis" /> <asp:ImageButton ID="bprecis" runat="server" ImageUrl="../images/blank.png" AlternateText="terms" /></td><td><asp:Label ID="precis" runat="server" /></td><td><asp:Label ID="LshortDes" runat="server" Text="Short description" /></td><td><asp:Label ID="shortDes" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LprobS" runat="server" Text="Problem statement" /> <asp:ImageButton ID="bprobS" runat="server" ImageUrl="../images/blank.png" AlternateText="terms" /></td><td><asp:Label ID="probS" runat="server" /></td><td><asp:Label ID="Lrational" runat="server" Text="Rationale" /></td><td><asp:Label ID="rational" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LAssumUC" runat="server" Text="Assumptions" /> <asp:ImageButton ID="bAssumUC" runat="server" ImageUrl="../images/blank.png" AlternateText="terms" /></td><td><asp:Label ID="AssumUC" runat="server" /></td><td><asp:Label ID="LAssumService" runat="server" Text="Assumptions" /></td><td><asp:Label ID="AssumService" runat="server" /></td></tr>
      <tr><td></td><td></td><td><asp:Label ID="LBAssum" runat="server" Text="Business" /></td><td><asp:Label ID="BAssumService" runat="server" /></td></tr>
      <tr><td></td><td></td><td><asp:Label ID="LTAssum" runat="server" Text="Technical" /></td><td><asp:Label ID="TAssumService" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LucPreC" runat="server" Text="Preconditions" /> <asp:ImageButton ID="bucPreC" runat="server" ImageUrl="../images/blank.png" AlternateText="terms" /></td><td><asp:Label ID="ucPreC" runat="server" /></td><td><asp:Label ID="LsPreC" runat="server" Text="Preconditions" /></td><td><asp:Label ID="sPreC" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LsuccEnd" runat="server" Text="Success end" /> <asp:ImageButton ID="bsuccEnd" runat="server" ImageUrl="../images/blank.png" AlternateText="terms" /></td><td><asp:Label ID="succEnd" runat="server" /></td><td><asp:Label ID="LpostCon" runat="server" Text="Postconditions" /></td><td><asp:Label ID="postCon" runat="server" /></td></tr>
      <tr><td><asp:Label ID="Lother" runat="server" Text="Other" /> <asp:ImageButton ID="bother" runat="server" ImageUrl="../images/blank.png" AlternateText="terms" /></td><td><asp:Label ID="other" runat="server" /></td><td><asp:Label ID="Lmiscel" runat="server" Text="Miscellaneous" /></td><td><asp:Label ID="miscel" runat="server" /></td></tr>
    </table>
    <asp:ListBox ID="ListBox1" runat="server" Visible="false" />
    <asp:ImageButton ID="submit" runat="server" ImageUrl="../images/blank.png" AlternateText="Save" Visible="false" />
    <asp:Label ID="SavedOK" runat="server" ForeColor="Green" /> <asp:Label ID="SavedFailed" runat="server" ForeColor="Red" />
  </form>
</body>
</html>
