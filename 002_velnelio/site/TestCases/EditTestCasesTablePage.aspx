<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.EditTestCasesTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.EditTestCasesTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Edit Test Cases" /></title>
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
      <asp:UpdatePanel ID="TestCasesTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:TestCasesTableControl ID="TestCasesTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="TestCasesTitle" runat="server" Text="Test Cases" />
                <asp:Label ID="TestCasesTotalItems" runat="server" />
                <asp:TextBox ID="TestCasesSearchArea" runat="server" />
                <AJAX:AutoCompleteExtender ID="TestCasesSearchAreaAutoCompleteExtender" runat="server" TargetControlID="TestCasesSearchArea" ServiceMethod="GetAutoCompletionList_TestCasesSearchArea" MinimumPrefixLength="1" />
                <uc:ThemeButton ID="TestCasesSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="taskIDLabel" runat="server" Text="Task" />
              </td><td>
                <asp:DropDownList ID="taskIDFilter" runat="server" AutoPostBack="true" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TestResultLabel" runat="server" Text="Test Result" />
              </td><td>
                <asp:DropDownList ID="TestResultFilter" runat="server" AutoPostBack="true" />
              </td></tr>
              <tr><td colspan="2">
                <asp:ImageButton ID="TestCasesAddButton" runat="server" AlternateText="Add" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesSaveButton" runat="server" AlternateText="Save" />
                <asp:ImageButton ID="TestCasesRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                <uc:Pagination ID="TestCasesPagination" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th><asp:CheckBox ID="TestCasesToggleAll" runat="server" /></th>
                <th><asp:LinkButton ID="taskIDLabel1" runat="server" Text="Task" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="TestCaseNameLabel" runat="server" Text="Test Case Name" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="RequirementsLabel" runat="server" Text="Requirements" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="PrerequisiteLabel" runat="server" Text="Prerequisite" CausesValidation="false" /></th>
                <th><asp:Literal ID="ReprStepsLabel" runat="server" Text="Repro Steps" /></th>
                <th><asp:LinkButton ID="ExpectedResultLabel" runat="server" Text="Expected Result" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="TestResultLabel1" runat="server" Text="Test Result" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="userIDLabel" runat="server" Text="User" CausesValidation="false" /></th>
              </tr>
              <asp:Repeater ID="TestCasesTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:TestCasesTableControlRow ID="TestCasesTableControlRow" runat="server">
                    <tr>
                      <td><asp:ImageButton ID="TestCasesRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /> <asp:ImageButton ID="TestCasesRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="TestCasesRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:CheckBox ID="TestCasesRecordRowSelection" runat="server" /></td>
                      <td><asp:DropDownList ID="taskID" runat="server" /> <asp:ImageButton ID="taskIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Task/AddTaskPage.aspx" /></td>
                      <td><asp:TextBox ID="TestCaseName" runat="server" /></td>
                      <td><asp:TextBox ID="Requirements" runat="server" /></td>
                      <td><asp:TextBox ID="Prerequisite" runat="server" /></td>
                      <td><FCKeditorV2:FCKeditor ID="ReprSteps" runat="server" /></td>
                      <td><asp:TextBox ID="ExpectedResult" runat="server" /></td>
                      <td><asp:DropDownList ID="TestResult" runat="server" /> <asp:ImageButton ID="TestResultAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../TestResults/AddTestResultsPage.aspx" /></td>
                      <td><asp:DropDownList ID="UserId1" runat="server" /> <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td>
                    </tr>
                  </sel:TestCasesTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:TestCasesTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="TestCasesTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="TestCasesTableControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
