<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowRolesTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowRolesTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="List Roles" /></title>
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
      <asp:UpdatePanel ID="RolesTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:RolesTableControl ID="RolesTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="RolesTitle" runat="server" Text="Roles" />
                <asp:Label ID="RolesTotalItems" runat="server" />
                <uc:Pagination ID="RolesPagination" runat="server" />
                <asp:ImageButton ID="RolesNewButton" runat="server" AlternateText="New" CausesValidation="false" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th><asp:CheckBox ID="RolesToggleAll" runat="server" /></th>
                <th><asp:Literal ID="RoleLabel1" runat="server" Text="Role" /></th>
                <th><asp:Literal ID="UserIDLabel1" runat="server" Text="User" /></th>
              </tr>
              <asp:Repeater ID="RolesTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:RolesTableControlRow ID="RolesTableControlRow" runat="server">
                    <tr>
                      <td><asp:CheckBox ID="RolesRecordRowSelection" runat="server" /></td>
                      <td><asp:Literal ID="Role" runat="server" /></td>
                      <td><asp:Literal ID="UserId1" runat="server" /></td>
                    </tr>
                  </sel:RolesTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:RolesTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="RolesTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="RolesTableControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
