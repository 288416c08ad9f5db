<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.SearchEditBugsSummaryPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.SearchEditBugsSummaryPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="PaginationShort" Src="~/Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Search and Edit Bugs" /></title>
</head>
<body id="Body1" runat="server">
  <form id="Form1" runat="server" enctype="multipart/form-data">
    <BaseClasses:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
    <BaseClasses:BasePageSettings ID="PageSettings" runat="server" />
    <asp:ScriptManager ID="scriptManager1" runat="server" EnablePartialRendering="false" EnablePageMethods="true" />
    <uc:Header ID="PageHeader" runat="server" />
    <uc:Menu ID="MenuV" runat="server" />
    <div>
      <Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
      <asp:UpdatePanel ID="BugsSummaryRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:BugsSummaryRecordControl ID="BugsSummaryRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="BugsSummaryTitle" runat="server" Text="Bugs" />
                <asp:TextBox ID="BugsSummarySearchArea" runat="server" />
                <AJAX:AutoCompleteExtender ID="BugsSummarySearchAreaAutoCompleteExtender" runat="server" TargetControlID="BugsSummarySearchArea" ServiceMethod="GetAutoCompletionList_BugsSummarySearchArea" MinimumPrefixLength="1" />
                <uc:ThemeButton ID="BugsSummarySearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" />
                <uc:ThemeButton ID="BugsSummaryFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="userIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:ListBox ID="userIDFilter" runat="server" SelectionMode="Multiple" Rows="4" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="PriorityIDLabel" runat="server" Text="Priority" />
              </td><td>
                <asp:ListBox ID="PriorityIDFilter" runat="server" SelectionMode="Multiple" Rows="4" />
              </td></tr>
              <tr><td colspan="2">
                <asp:ImageButton ID="BugsSummaryNewButton" runat="server" AlternateText="New" CausesValidation="false" />
                <asp:ImageButton ID="BugsSummaryCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" />
                <asp:ImageButton ID="BugsSummaryDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                <asp:ImageButton ID="BugsSummarySaveButton" runat="server" AlternateText="Save" />
                <asp:ImageButton ID="BugsSummaryRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                <asp:ImageButton ID="BugsSummaryResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                <uc:PaginationShort ID="BugsSummaryPagination" runat="server" />
              </td></tr>
            </table>
            <asp:Panel ID="BugsSummaryRecordControlPanel" runat="server">
              <table>
                <tr><td>
                  <asp:Literal ID="DateLabel" runat="server" Text="Date" />
                </td><td>
                  <asp:TextBox ID="Date1" runat="server" />
                  <velnelio:CalendarExtendarClass ID="Date1CalendarExtender" runat="server" TargetControlID="Date1" />
                  <Compat:RequiredFieldValidator ID="Date1RequiredFieldValidator" runat="server" ControlToValidate="Date1" ErrorMessage="Date is required." Text="*" Display="Dynamic" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="Date1TextBoxMaxLengthValidator" runat="server" ControlToValidate="Date1" ErrorMessage="Date is too long." Text="*" Display="Dynamic" EnableClientScript="false" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="TaskIDLabel" runat="server" Text="Task" />
                </td><td>
                  <asp:DropDownList ID="TaskID" runat="server" />
                  <velnelio:FvLlsHyperLink ID="TaskIDFvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="TaskIDRequiredFieldValidator" runat="server" ControlToValidate="TaskID" InitialValue="--PLEASE_SELECT--" ErrorMessage="Task is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="TaskIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Task/AddTaskPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="TestCaseIDLabel" runat="server" Text="Test Case" />
                </td><td>
                  <asp:DropDownList ID="TestCaseID" runat="server" />
                  <velnelio:FvLlsHyperLink ID="TestCaseIDFvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="TestCaseIDRequiredFieldValidator" runat="server" ControlToValidate="TestCaseID" InitialValue="--PLEASE_SELECT--" ErrorMessage="Test Case is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="TestCaseIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../TestCases/AddTestCasesPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="userIDLabel1" runat="server" Text="User" />
                </td><td>
                  <asp:DropDownList ID="UserId1" runat="server" />
                  <velnelio:FvLlsHyperLink ID="UserId1FvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="UserId1RequiredFieldValidator" runat="server" ControlToValidate="UserId1" InitialValue="--PLEASE_SELECT--" ErrorMessage="User is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="PriorityIDLabel1" runat="server" Text="Priority" />
                </td><td>
                  <asp:DropDownList ID="PriorityID" runat="server" />
                  <velnelio:FvLlsHyperLink ID="PriorityIDFvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="PriorityIDRequiredFieldValidator" runat="server" ControlToValidate="PriorityID" InitialValue="--PLEASE_SELECT--" ErrorMessage="Priority is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="PriorityIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../PriorityLevel/AddPriorityLevelPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="StatusIDLabel" runat="server" Text="Status" />
                </td><td>
                  <asp:DropDownList ID="StatusID" runat="server" />
                  <velnelio:FvLlsHyperLink ID="StatusIDFvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="StatusIDRequiredFieldValidator" runat="server" ControlToValidate="StatusID" InitialValue="--PLEASE_SELECT--" ErrorMessage="Status is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="StatusIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Status/AddStatusPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="AssignedLabel" runat="server" Text="Assigned" />
                </td><td>
                  <asp:DropDownList ID="Assigned" runat="server" />
                  <velnelio:FvLlsHyperLink ID="AssignedFvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="AssignedRequiredFieldValidator" runat="server" ControlToValidate="Assigned" InitialValue="--PLEASE_SELECT--" ErrorMessage="Assigned is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="AssignedAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="FixedByLabel" runat="server" Text="Fixed By" />
                </td><td>
                  <asp:DropDownList ID="FixedBy" runat="server" />
                  <velnelio:FvLlsHyperLink ID="FixedByFvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="FixedByRequiredFieldValidator" runat="server" ControlToValidate="FixedBy" InitialValue="--PLEASE_SELECT--" ErrorMessage="Fixed By is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="FixedByAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="DescriptionLabel" runat="server" Text="Description" />
                </td><td>
                  <asp:TextBox ID="Description" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="DescriptionTextBoxMaxLengthValidator" runat="server" ControlToValidate="Description" MaxLength="450" ErrorMessage="Description is too long (at most 450 characters)." Text="*" Display="Dynamic" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="EnvironmentLabel" runat="server" Text="Environment" />
                </td><td>
                  <asp:TextBox ID="Environment" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="EnvironmentTextBoxMaxLengthValidator" runat="server" ControlToValidate="Environment" MaxLength="450" ErrorMessage="Environment is too long (at most 450 characters)." Text="*" Display="Dynamic" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" />
                </td><td>
                  <asp:TextBox ID="StepsToReproduce" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="StepsToReproduceTextBoxMaxLengthValidator" runat="server" ControlToValidate="StepsToReproduce" MaxLength="450" ErrorMessage="Steps To Reproduce is too long (at most 450 characters)." Text="*" Display="Dynamic" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="NoteLabel" runat="server" Text="Note" />
                </td><td>
                  <FCKeditorV2:FCKeditor ID="Note" runat="server" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="ImageAttachmentLabel" runat="server" Text="Image Attachment" />
                </td><td>
                  <asp:FileUpload ID="ImageAttachment" runat="server" />
                </td></tr>
              </table>
            </asp:Panel>
          </sel:BugsSummaryRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="BugsSummaryRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="BugsSummaryRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
