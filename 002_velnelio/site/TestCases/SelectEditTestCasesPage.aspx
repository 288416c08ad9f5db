<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.SelectEditTestCasesPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.SelectEditTestCasesPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<%@ Register TagPrefix="uc" TagName="PaginationShort" Src="~/Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Select and Edit Test Cases" /></title>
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
      <asp:UpdatePanel ID="TestCasesRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:TestCasesRecordControl ID="TestCasesRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="TestCasesTitle" runat="server" Text="Test Cases" />
                <asp:TextBox ID="TestCasesSearchArea" runat="server" />
                <AJAX:AutoCompleteExtender ID="TestCasesSearchAreaAutoCompleteExtender" runat="server" TargetControlID="TestCasesSearchArea" ServiceMethod="GetAutoCompletionList_TestCasesSearchArea" MinimumPrefixLength="1" />
                <uc:ThemeButton ID="TestCasesSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" />
                <uc:ThemeButton ID="TestCasesFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="taskIDLabel" runat="server" Text="Task" />
              </td><td>
                <asp:ListBox ID="taskIDFilter" runat="server" SelectionMode="Multiple" Rows="4" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TestResultLabel" runat="server" Text="Test Result" />
              </td><td>
                <asp:ListBox ID="TestResultFilter" runat="server" SelectionMode="Multiple" Rows="4" />
              </td></tr>
              <tr><td colspan="2">
                <asp:ImageButton ID="TestCasesNewButton" runat="server" AlternateText="New" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesSaveButton" runat="server" AlternateText="Save" />
                <asp:ImageButton ID="TestCasesRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                <uc:PaginationShort ID="TestCasesPagination" runat="server" />
              </td></tr>
            </table>
            <asp:Panel ID="TestCasesRecordControlPanel" runat="server">
              <table>
                <tr><td>
                  <asp:Literal ID="taskIDLabel1" runat="server" Text="Task" />
                </td><td>
                  <asp:DropDownList ID="taskID" runat="server" />
                  <velnelio:FvLlsHyperLink ID="taskIDFvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="taskIDRequiredFieldValidator" runat="server" ControlToValidate="taskID" InitialValue="--PLEASE_SELECT--" ErrorMessage="Task is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="taskIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Task/AddTaskPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="TestCaseNameLabel" runat="server" Text="Test Case Name" />
                </td><td>
                  <asp:TextBox ID="TestCaseName" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="TestCaseNameTextBoxMaxLengthValidator" runat="server" ControlToValidate="TestCaseName" MaxLength="25" ErrorMessage="Test Case Name is too long (at most 25 characters)." Text="*" Display="Dynamic" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="RequirementsLabel" runat="server" Text="Requirements" />
                </td><td>
                  <asp:TextBox ID="Requirements" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="RequirementsTextBoxMaxLengthValidator" runat="server" ControlToValidate="Requirements" MaxLength="250" ErrorMessage="Requirements is too long (at most 250 characters)." Text="*" Display="Dynamic" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="PrerequisiteLabel" runat="server" Text="Prerequisite" />
                </td><td>
                  <asp:TextBox ID="Prerequisite" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="PrerequisiteTextBoxMaxLengthValidator" runat="server" ControlToValidate="Prerequisite" MaxLength="250" ErrorMessage="Prerequisite is too long (at most 250 characters)." Text="*" Display="Dynamic" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="ReprStepsLabel" runat="server" Text="Repro Steps" />
                </td><td>
                  <FCKeditorV2:FCKeditor ID="ReprSteps" runat="server" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="ExpectedResultLabel" runat="server" Text="Expected Result" />
                </td><td>
                  <asp:TextBox ID="ExpectedResult" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="ExpectedResultTextBoxMaxLengthValidator" runat="server" ControlToValidate="ExpectedResult" MaxLength="250" ErrorMessage="Expected Result is too long (at most 250 characters)." Text="*" Display="Dynamic" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="TestResultLabel1" runat="server" Text="Test Result" />
                </td><td>
                  <asp:DropDownList ID="TestResult" runat="server" />
                  <velnelio:FvLlsHyperLink ID="TestResultFvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="TestResultRequiredFieldValidator" runat="server" ControlToValidate="TestResult" InitialValue="--PLEASE_SELECT--" ErrorMessage="Test Result is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="TestResultAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../TestResults/AddTestResultsPage.aspx" />
                </td></tr>
                <tr><td>
                  <asp:Literal ID="userIDLabel" runat="server" Text="User" />
                </td><td>
                  <asp:DropDownList ID="UserId1" runat="server" />
                  <velnelio:FvLlsHyperLink ID="UserId1FvLlsHyperLink" runat="server" />
                  <Compat:RequiredFieldValidator ID="UserId1RequiredFieldValidator" runat="server" ControlToValidate="UserId1" InitialValue="--PLEASE_SELECT--" ErrorMessage="User is required." Text="*" Display="Dynamic" />
                  <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
                </td></tr>
              </table>
            </asp:Panel>
            <AJAX:TabContainer ID="TestCasesTabContainer" runat="server">
              <AJAX:TabPanel ID="BugsSummaryTabPanel" runat="server" HeaderText="Bugs">
                <asp:UpdatePanel ID="BugsSummaryTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
                  <ContentTemplate>
                    <sel:BugsSummaryTableControl ID="BugsSummaryTableControl" runat="server">
                      <table>
                        <tr><td colspan="2">
                          <asp:Label ID="BugsSummaryTotalItems" runat="server" />
                          <asp:ImageButton ID="BugsSummaryAddButton" runat="server" AlternateText="Add" CausesValidation="false" />
                          <asp:ImageButton ID="BugsSummaryEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
                          <asp:ImageButton ID="BugsSummaryDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                          <asp:ImageButton ID="BugsSummaryRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                          <asp:ImageButton ID="BugsSummaryResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                          <uc:Pagination ID="BugsSummaryPagination" runat="server" />
                        </td></tr>
                      </table>
                      <table border="1">
                        <tr>
                          <th><asp:CheckBox ID="BugsSummaryToggleAll" runat="server" /></th>
                          <th><asp:LinkButton ID="DateLabel" runat="server" Text="Date" CausesValidation="false" /></th>
                          <th><asp:LinkButton ID="userIDLabel2" runat="server" Text="User" CausesValidation="false" /></th>
                          <th><asp:LinkButton ID="PriorityIDLabel1" runat="server" Text="Priority" CausesValidation="false" /></th>
                          <th><asp:LinkButton ID="StatusIDLabel" runat="server" Text="Status" CausesValidation="false" /></th>
                          <th><asp:LinkButton ID="AssignedLabel" runat="server" Text="Assigned" CausesValidation="false" /></th>
                          <th><asp:LinkButton ID="FixedByLabel" runat="server" Text="Fixed By" CausesValidation="false" /></th>
                          <th><asp:LinkButton ID="DescriptionLabel" runat="server" Text="Description" CausesValidation="false" /></th>
                          <th><asp:LinkButton ID="EnvironmentLabel" runat="server" Text="Environment" CausesValidation="false" /></th>
                          <th><asp:LinkButton ID="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" CausesValidation="false" /></th>
                          <th><asp:Literal ID="NoteLabel" runat="server" Text="Note" /></th>
                          <th><asp:LinkButton ID="TaskIDLabel2" runat="server" Text="Task" CausesValidation="false" /></th>
                        </tr>
                        <asp:Repeater ID="BugsSummaryTableControlRepeater" runat="server">
                          <ItemTemplate>
                            <sel:BugsSummaryTableControlRow ID="BugsSummaryTableControlRow" runat="server">
                              <tr>
                                <td><asp:ImageButton ID="BugsSummaryRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /> <asp:ImageButton ID="BugsSummaryRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="BugsSummaryRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:CheckBox ID="BugsSummaryRecordRowSelection" runat="server" /></td>
                                <td><asp:TextBox ID="Date1" runat="server" /></td>
                                <td><asp:DropDownList ID="UserId2" runat="server" /> <asp:ImageButton ID="UserId2AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td>
                                <td><asp:DropDownList ID="PriorityID" runat="server" /> <asp:ImageButton ID="PriorityIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../PriorityLevel/AddPriorityLevelPage.aspx" /></td>
                                <td><asp:DropDownList ID="StatusID" runat="server" /> <asp:ImageButton ID="StatusIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Status/AddStatusPage.aspx" /></td>
                                <td><asp:DropDownList ID="Assigned" runat="server" /> <asp:ImageButton ID="AssignedAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td>
                                <td><asp:DropDownList ID="FixedBy" runat="server" /> <asp:ImageButton ID="FixedByAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td>
                                <td><asp:TextBox ID="Description" runat="server" /></td>
                                <td><asp:TextBox ID="Environment" runat="server" /></td>
                                <td><asp:TextBox ID="StepsToReproduce" runat="server" /></td>
                                <td><FCKeditorV2:FCKeditor ID="Note" runat="server" /></td>
                                <td><asp:DropDownList ID="TaskID1" runat="server" /> <asp:ImageButton ID="TaskID1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Task/AddTaskPage.aspx" /></td>
                              </tr>
                            </sel:BugsSummaryTableControlRow>
                          </ItemTemplate>
                        </asp:Repeater>
                      </table>
                    </sel:BugsSummaryTableControl>
                  </ContentTemplate>
                </asp:UpdatePanel>
                <asp:UpdateProgress ID="BugsSummaryTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="BugsSummaryTableControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
              </AJAX:TabPanel>
            </AJAX:TabContainer>
          </sel:TestCasesRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="TestCasesRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="TestCasesRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
