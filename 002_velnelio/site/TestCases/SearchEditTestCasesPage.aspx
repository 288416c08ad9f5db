<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.SearchEditTestCasesPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.SearchEditTestCasesPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="PaginationShort" Src="~/Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Search and Edit Test Cases" /></title>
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
          </sel:TestCasesRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="TestCasesRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="TestCasesRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
