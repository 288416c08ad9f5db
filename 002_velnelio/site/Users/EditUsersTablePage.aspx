<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.EditUsersTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.EditUsersTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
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
      <h2>Edit Users</h2>
      <asp:UpdatePanel ID="UsersTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:UsersTableControl ID="UsersTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:ImageButton ID="UsersSaveButton" runat="server" AlternateText="Save" />
                <uc:Pagination ID="UsersPagination" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th></th>
                <th>Registration Date</th>
                <th>User Name</th>
                <th>Password</th>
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
                      <td><asp:ImageButton ID="UsersRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /> <asp:ImageButton ID="UsersRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="UsersRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:CheckBox ID="UsersRecordRowSelection" runat="server" /></td>
                      <td><asp:TextBox ID="RegistrationDate" runat="server" /></td>
                      <td><asp:TextBox ID="UserName1" runat="server" /></td>
                      <td><asp:TextBox ID="Password" runat="server" /></td>
                      <td><asp:TextBox ID="FirstName" runat="server" /></td>
                      <td><asp:TextBox ID="LastName" runat="server" /></td>
                      <td><asp:TextBox ID="EmailAddress" runat="server" /></td>
                      <td><asp:TextBox ID="Role" runat="server" /></td>
                      <td><asp:TextBox ID="TaskID" runat="server" /></td>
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
