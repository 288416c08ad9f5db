<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.SearchEditUsersPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.SearchEditUsersPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="PaginationShort" Src="~/Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Search and Edit Users" /></title>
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
      <h2>Search and Edit Users</h2>
      <asp:UpdatePanel ID="UsersRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:UsersRecordControl ID="UsersRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:TextBox ID="UsersSearchArea" runat="server" />
              </td></tr>
              <tr><td>Registration Date</td><td>
                <asp:TextBox ID="RegistrationDateFromFilter" runat="server" />
                <asp:TextBox ID="RegistrationDateToFilter" runat="server" />
              </td></tr>
              <tr><td>User Name</td><td>
                <asp:ListBox ID="UserNameFilter" runat="server" SelectionMode="Multiple" Rows="4" />
              </td></tr>
              <tr><td colspan="2">
                <asp:ImageButton ID="UsersNewButton" runat="server" AlternateText="New" CausesValidation="false" />
                <asp:ImageButton ID="UsersCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" />
                <asp:ImageButton ID="UsersDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                <asp:ImageButton ID="UsersSaveButton" runat="server" AlternateText="Save" />
                <asp:ImageButton ID="UsersRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                <asp:ImageButton ID="UsersResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                <uc:ThemeButton ID="UsersSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" />
                <uc:ThemeButton ID="UsersFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" />
                <uc:PaginationShort ID="UsersPagination" runat="server" />
              </td></tr>
            </table>
            <asp:Panel ID="UsersRecordControlPanel" runat="server">
              <table>
                <tr><td>Registration Date</td><td>
                  <asp:TextBox ID="RegistrationDate" runat="server" />
                </td></tr>
                <tr><td>User Name</td><td>
                  <asp:TextBox ID="UserName1" runat="server" />
                </td></tr>
                <tr><td>Password</td><td>
                  <asp:TextBox ID="Password" runat="server" />
                </td></tr>
                <tr><td>First Name</td><td>
                  <asp:TextBox ID="FirstName" runat="server" />
                </td></tr>
                <tr><td>Last Name</td><td>
                  <asp:TextBox ID="LastName" runat="server" />
                </td></tr>
                <tr><td>Email Address</td><td>
                  <asp:TextBox ID="EmailAddress" runat="server" />
                </td></tr>
                <tr><td>Role</td><td>
                  <asp:DropDownList ID="Role" runat="server" />
                </td></tr>
              </table>
            </asp:Panel>
          </sel:UsersRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
