<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.SearchEditTaskPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.SearchEditTaskPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="PaginationShort" Src="~/Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Search and Edit Tasks" /></title>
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
      <asp:UpdatePanel ID="TaskRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:TaskRecordControl ID="TaskRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="TaskTitle" runat="server" Text="Tasks" />
                <asp:TextBox ID="TaskSearchArea" runat="server" />
                <AJAX:AutoCompleteExtender ID="TaskSearchAreaAutoCompleteExtender" runat="server" TargetControlID="TaskSearchArea" ServiceMethod="GetAutoCompletionList_TaskSearchArea" MinimumPrefixLength="1" />
                <uc:ThemeButton ID="TaskSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" />
                <uc:ThemeButton ID="TaskFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="StartedDateLabel" runat="server" Text="Started Date" />
              </td><td>
                <asp:TextBox ID="StartedDateFromFilter" runat="server" />
                <velnelio:CalendarExtendarClass ID="StartedDateFromFilterCalenderExtender" runat="server" TargetControlID="StartedDateFromFilter" />
                <asp:Label ID="StartedDateRangeFilterText" runat="server" />
                <asp:TextBox ID="StartedDateToFilter" runat="server" />
                <velnelio:CalendarExtendarClass ID="StartedDateToFilterCalenderExtender" runat="server" TargetControlID="StartedDateToFilter" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="UserIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:ListBox ID="UserIDFilter" runat="server" SelectionMode="Multiple" Rows="4" />
              </td></tr>
              <tr><td colspan="2">
                <asp:ImageButton ID="TaskNewButton" runat="server" AlternateText="New" CausesValidation="false" />
                <asp:ImageButton ID="TaskCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" />
                <asp:ImageButton ID="TaskDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                <asp:ImageButton ID="TaskSaveButton" runat="server" AlternateText="Save" />
                <asp:ImageButton ID="TaskRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                <asp:ImageButton ID="TaskResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                <uc:PaginationShort ID="TaskPagination" runat="server" />
              </td></tr>
            </table>
            <asp:Panel ID="TaskRecordControlPanel" runat="server">
              <table>
                <tr><td>
                  <asp:Literal ID="StartedDateLabel1" runat="server" Text="Started Date" />
                </td><td>
                  <asp:TextBox ID="StartedDate" runat="server" />
                  <velnelio:CalendarExtendarClass ID="StartedDateCalendarExtender" runat="server" TargetControlID="StartedDate" />
                  <Compat:RequiredFieldValidator ID="StartedDateRequiredFieldValidator" runat="server" ControlToValidate="StartedDate" ErrorMessage="Started Date is required." Text="*" Display="Dynamic" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="StartedDateTextBoxMaxLengthValidator" runat="server" ControlToValidate="StartedDate" ErrorMessage="Started Date is too long." Text="*" Display="Dynamic" EnableClientScript="false" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="TaskDscriptionLabel" runat="server" Text="Description" />
                </td><td>
                  <asp:TextBox ID="TaskDscription" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="TaskDscriptionTextBoxMaxLengthValidator" runat="server" ControlToValidate="TaskDscription" MaxLength="450" ErrorMessage="Description is too long (at most 450 characters)." Text="*" Display="Dynamic" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="ExpectedEndDateLabel" runat="server" Text="Expected End Date" />
                </td><td>
                  <asp:TextBox ID="ExpectedEndDate" runat="server" />
                  <velnelio:CalendarExtendarClass ID="ExpectedEndDateCalendarExtender" runat="server" TargetControlID="ExpectedEndDate" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="ExpectedEndDateTextBoxMaxLengthValidator" runat="server" ControlToValidate="ExpectedEndDate" ErrorMessage="Expected End Date is too long." Text="*" Display="Dynamic" EnableClientScript="false" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="UserIDLabel1" runat="server" Text="User" />
                </td><td>
                  <asp:DropDownList ID="UserId1" runat="server" />
                  <velnelio:FvLlsHyperLink ID="UserId1FvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="UserId1RequiredFieldValidator" runat="server" ControlToValidate="UserId1" InitialValue="--PLEASE_SELECT--" ErrorMessage="User is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
                </td></tr>
              </table>
            </asp:Panel>
          </sel:TaskRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="TaskRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="TaskRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
