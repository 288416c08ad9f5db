<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.AddRolesPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.AddRolesPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Add Roles" /></title>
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
      <asp:UpdatePanel ID="RolesRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:RolesRecordControl ID="RolesRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="RolesTitle" runat="server" Text="Roles" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="RoleLabel" runat="server" Text="Role" />
              </td><td>
                <asp:TextBox ID="Role" runat="server" />
                <BaseClasses:TextBoxMaxLengthValidator ID="RoleTextBoxMaxLengthValidator" runat="server" ControlToValidate="Role" MaxLength="25" ErrorMessage="Role is too long (at most 25 characters)." Text="*" Display="Dynamic" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="UserIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:DropDownList ID="UserId1" runat="server" />
                <velnelio:FvLlsHyperLink ID="UserId1FvLlsHyperLink" runat="server" />
                <Compat:RequiredFieldValidator ID="UserId1RequiredFieldValidator" runat="server" ControlToValidate="UserId1" InitialValue="--PLEASE_SELECT--" ErrorMessage="User is required." Text="*" Display="Dynamic" />
                <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
              </td></tr>
            </table>
          </sel:RolesRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="RolesRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="RolesRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
      <div>
        <uc:ThemeButton ID="SaveButton" runat="server" Button-Text="Save" />
        <uc:ThemeButton ID="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" />
      </div>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
