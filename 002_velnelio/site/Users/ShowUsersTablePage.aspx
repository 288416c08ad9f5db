<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowUsersTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowUsersTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="List Users" /></title>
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
      <h2>List Users</h2>
      <asp:UpdatePanel ID="UsersTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:UsersTableControl ID="UsersTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Label ID="UsersTotalItems" runat="server" />
                <uc:Pagination ID="UsersPagination" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th></th>
                <th>User Name</th>
                <th>Registration Date</th>
                <th>First Name</th>
                <th>Last Name</th>
                <th>Email Address</th>
                <th>Role</th>
                <th>Task</th>
              </tr>
              <asp:Repeater ID="UsersTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:UsersTableControlRow ID="UsersTableControlRow" runat="server">
                    <tr>
                      <td><asp:CheckBox ID="UsersRecordRowSelection" runat="server" /></td>
                      <td><asp:Literal ID="UserName1" runat="server" /></td>
                      <td><asp:Literal ID="RegistrationDate" runat="server" /></td>
                      <td><asp:Literal ID="FirstName" runat="server" /></td>
                      <td><asp:Literal ID="LastName" runat="server" /></td>
                      <td><asp:Literal ID="EmailAddress" runat="server" /></td>
                      <td><asp:Literal ID="Role" runat="server" /></td>
                      <td><asp:Literal ID="TaskID" runat="server" /></td>
                    </tr>
                  </sel:UsersTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:UsersTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
