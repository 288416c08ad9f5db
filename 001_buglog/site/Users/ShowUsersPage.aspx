<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.ShowUsersPage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.ShowUsersPage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>User</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="User" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="UsersRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="UsersRecordControlUpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="UsersRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:UsersRecordControl ID="UsersRecordControl" runat="server">
  <h2><asp:Literal ID="UsersTitle" runat="server" Text="User" /> <asp:ImageButton ID="UsersDialogEditButton" runat="server" AlternateText="Edit" ToolTip="Edit" CausesValidation="false" /></h2>
  <table>
    <tr><th><asp:Literal ID="DataRegistrationLabel" runat="server" Text="Data Registration" /></th><td><asp:Literal ID="DataRegistration" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="UserNameLabel" runat="server" Text="User Name" /></th><td><asp:Literal ID="UserName1" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="PasswordLabel" runat="server" Text="Password" /></th><td><asp:Literal ID="Password" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="FirstNameLabel" runat="server" Text="First Name" /></th><td><asp:Literal ID="FirstName" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="LastNameLabel" runat="server" Text="Last Name" /></th><td><asp:Literal ID="LastName" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="RoleLabel" runat="server" Text="Role" /></th><td><asp:Literal ID="Role" runat="server" Text="" /></td></tr>
    <tr><th><asp:Literal ID="TesterEMailLabel" runat="server" Text="Tester E Mail" /></th><td><asp:Literal ID="TesterEMail" runat="server" Text="" /></td></tr>
  </table>
</buglog:UsersRecordControl>
</ContentTemplate></asp:UpdatePanel>
<p><uc:ThemeButton ID="OKButton" runat="server" Button-Text="OK" Button-CausesValidation="false" /> <uc:ThemeButton ID="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" /></p>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
