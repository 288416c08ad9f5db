<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.UsersWebReport" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.UsersWebReport" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>User Report</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="User Report" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="UsersTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="UsersTableControlUpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="UsersTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:UsersTableControl ID="UsersTableControl" runat="server">
  <h2><asp:Literal ID="UsersTitle" runat="server" Text="User Report" /> (<asp:Label ID="UsersTotalItems" runat="server" Text="" />)</h2>
  <table border="1" cellspacing="0" cellpadding="3">
  <tr><th>Data Registration</th><th>User Name</th><th>Password</th><th>First Name</th><th>Last Name</th><th>Role</th><th>Tester E Mail</th></tr>
  <asp:Repeater ID="UsersTableControlRepeater" runat="server"><ItemTemplate>
    <buglog:UsersTableControlRow ID="UsersTableControlRow" runat="server"><tr>
      <td><asp:Literal ID="DataRegistration" runat="server" Text="" /></td>
      <td><asp:Literal ID="UserName1" runat="server" Text="" /></td>
      <td><asp:Literal ID="Password" runat="server" Text="" /></td>
      <td><asp:Literal ID="FirstName" runat="server" Text="" /></td>
      <td><asp:Literal ID="LastName" runat="server" Text="" /></td>
      <td><asp:Literal ID="Role" runat="server" Text="" /></td>
      <td><asp:Literal ID="TesterEMail" runat="server" Text="" /></td>
    </tr></buglog:UsersTableControlRow>
  </ItemTemplate></asp:Repeater>
  </table>
</buglog:UsersTableControl>
</ContentTemplate></asp:UpdatePanel>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
