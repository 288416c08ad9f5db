<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowUsersPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowUsersPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Show Users" /></title>
</head>
<body id="Body1" runat="server">
  <form id="Form1" runat="server">
    <BaseClasses:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
    <BaseClasses:BasePageSettings ID="PageSettings" runat="server" />
    <asp:ScriptManager ID="scriptManager1" runat="server" EnablePartialRendering="false" EnablePageMethods="true" />
    <uc:Header ID="PageHeader" runat="server" />
    <uc:Menu ID="MenuV" runat="server" />
    <div>
      <Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
      <h2>Show Users</h2>
      <asp:UpdatePanel ID="UsersRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:UsersRecordControl ID="UsersRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:ImageButton ID="UsersDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
              </td></tr>
              <tr><td>Registration Date</td><td>
                <asp:Literal ID="RegistrationDate" runat="server" />
              </td></tr>
              <tr><td>User Name</td><td>
                <asp:Literal ID="UserName1" runat="server" />
              </td></tr>
              <tr><td>Password</td><td>
                <asp:Literal ID="Password" runat="server" />
              </td></tr>
              <tr><td>First Name</td><td>
                <asp:Literal ID="FirstName" runat="server" />
              </td></tr>
              <tr><td>Last Name</td><td>
                <asp:Literal ID="LastName" runat="server" />
              </td></tr>
              <tr><td>Email Address</td><td>
                <asp:Literal ID="EmailAddress" runat="server" />
              </td></tr>
              <tr><td>Role</td><td>
                <asp:Literal ID="Role" runat="server" />
              </td></tr>
            </table>
          </sel:UsersRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="UsersRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="UsersRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
      <div>
        <uc:ThemeButton ID="OKButton" runat="server" Button-Text="OK" Button-CausesValidation="false" />
        <uc:ThemeButton ID="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" />
      </div>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
