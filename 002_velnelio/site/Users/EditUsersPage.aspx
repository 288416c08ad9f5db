<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.EditUsersPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.EditUsersPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Edit Users" /></title>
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
      <asp:UpdatePanel ID="UsersRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:UsersRecordControl ID="UsersRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="UsersTitle" runat="server" Text="Users" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="RegistrationDateLabel" runat="server" Text="Registration Date" />
              </td><td>
                <asp:TextBox ID="RegistrationDate" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="UserNameLabel" runat="server" Text="User Name" />
              </td><td>
                <asp:TextBox ID="UserName1" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="PasswordLabel" runat="server" Text="Password" />
              </td><td>
                <asp:TextBox ID="Password" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="FirstNameLabel" runat="server" Text="First Name" />
              </td><td>
                <asp:TextBox ID="FirstName" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="LastNameLabel" runat="server" Text="Last Name" />
              </td><td>
                <asp:TextBox ID="LastName" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="EmailAddressLabel" runat="server" Text="Email Address" />
              </td><td>
                <asp:TextBox ID="EmailAddress" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="RoleLabel" runat="server" Text="Role" />
              </td><td>
                <asp:DropDownList ID="Role" runat="server" />
              </td></tr>
            </table>
          </sel:UsersRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="UsersRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="UsersRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
      <div>
        <uc:ThemeButton ID="SaveButton" runat="server" Button-Text="Save" />
        <uc:ThemeButton ID="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" />
      </div>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
