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
      <asp:UpdatePanel ID="UsersRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:UsersRecordControl ID="UsersRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:TextBox ID="UsersSearchArea" runat="server" />
                <asp:TextBox ID="RegistrationDateFromFilter" runat="server" />
                <asp:TextBox ID="RegistrationDateToFilter" runat="server" />
                <asp:ListBox ID="UserNameFilter" runat="server" SelectionMode="Multiple" Rows="4" />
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
                <tr><td colspan="2">
                  <asp:TextBox ID="RegistrationDate" runat="server" />
                  <asp:TextBox ID="UserName1" runat="server" />
                  <asp:TextBox ID="Password" runat="server" />
                  <asp:TextBox ID="FirstName" runat="server" />
                  <asp:TextBox ID="LastName" runat="server" />
                  <asp:TextBox ID="EmailAddress" runat="server" />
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
