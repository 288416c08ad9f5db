<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.EditTaskTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.EditTaskTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Edit Tasks" /></title>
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
      <asp:UpdatePanel ID="TaskTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:TaskTableControl ID="TaskTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="TaskTitle" runat="server" Text="Tasks" />
                <asp:TextBox ID="TaskSearchArea" runat="server" />
                <uc:ThemeButton ID="TaskSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="StartedDateLabel" runat="server" Text="Started Date" />
              </td><td>
                <asp:TextBox ID="StartedDateFromFilter" runat="server" />
                <asp:TextBox ID="StartedDateToFilter" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="UserIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:DropDownList ID="UserIDFilter" runat="server" AutoPostBack="true" />
              </td></tr>
              <tr><td colspan="2">
                <uc:ThemeButton ID="TaskFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" />
                <uc:Pagination ID="TaskPagination" runat="server" />
                <asp:ImageButton ID="TaskAddButton" runat="server" AlternateText="Add" CausesValidation="false" />
                <asp:ImageButton ID="TaskEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
                <asp:ImageButton ID="TaskDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                <asp:ImageButton ID="TaskSaveButton" runat="server" AlternateText="Save" />
                <asp:ImageButton ID="TaskRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                <asp:ImageButton ID="TaskResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                <asp:Label ID="TaskTotalItems" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th><asp:CheckBox ID="TaskToggleAll" runat="server" /></th>
                <th><asp:LinkButton ID="StartedDateLabel1" runat="server" Text="Started Date" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="TaskDscriptionLabel" runat="server" Text="Description" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="ExpectedEndDateLabel" runat="server" Text="Expected End Date" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="UserIDLabel1" runat="server" Text="User" CausesValidation="false" /></th>
              </tr>
              <asp:Repeater ID="TaskTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:TaskTableControlRow ID="TaskTableControlRow" runat="server">
                    <tr>
                      <td><asp:ImageButton ID="TaskRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /> <asp:ImageButton ID="TaskRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="TaskRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:CheckBox ID="TaskRecordRowSelection" runat="server" /></td>
                      <td><asp:TextBox ID="StartedDate" runat="server" /></td>
                      <td><asp:TextBox ID="TaskDscription" runat="server" /></td>
                      <td><asp:TextBox ID="ExpectedEndDate" runat="server" /></td>
                      <td><asp:DropDownList ID="UserId1" runat="server" /> <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td>
                    </tr>
                  </sel:TaskTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:TaskTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="TaskTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="TaskTableControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
