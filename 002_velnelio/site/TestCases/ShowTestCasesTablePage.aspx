<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowTestCasesTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowTestCasesTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="List Test Cases" /></title>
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
                <asp:ImageButton ID="TestCasesExportButton" runat="server" AlternateText="Export CSV" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesExportExcelButton" runat="server" AlternateText="Export Excel" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesPDFButton" runat="server" AlternateText="PDF" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesWordButton" runat="server" AlternateText="Word" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="taskIDLabel" runat="server" Text="Task" />
              </td><td>
                <asp:DropDownList ID="taskIDFilter" runat="server" AutoPostBack="true" />
              </td></tr>
              <tr><td colspan="2">
                <asp:ImageButton ID="TestCasesCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesImportButton" runat="server" AlternateText="Import" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesNewButton" runat="server" AlternateText="New" CausesValidation="false" />
                <uc:Pagination ID="TestCasesPagination" runat="server" />
                <asp:ImageButton ID="TestCasesRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                <asp:ImageButton ID="TestCasesResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                <asp:TextBox ID="TestCasesSearchArea" runat="server" />
                <uc:ThemeButton ID="TestCasesSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TestResultLabel" runat="server" Text="Test Result" />
              </td><td>
                <asp:DropDownList ID="TestResultFilter" runat="server" AutoPostBack="true" />
              </td></tr>
              <tr><td colspan="2">
                <asp:Label ID="TestCasesTotalItems" runat="server" />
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
                      <td><asp:CheckBox ID="TestCasesRecordRowSelection" runat="server" /> <asp:ImageButton ID="TestCasesRowCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton ID="TestCasesRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton ID="TestCasesRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="TestCasesRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td>
                      <td><asp:LinkButton ID="taskID" runat="server" CausesValidation="false" /></td>
                      <td><asp:Literal ID="TestCaseName" runat="server" /></td>
                      <td><asp:Literal ID="Requirements" runat="server" /></td>
                      <td><asp:Literal ID="Prerequisite" runat="server" /></td>
                      <td><asp:Literal ID="ReprSteps" runat="server" /></td>
                      <td><asp:Literal ID="ExpectedResult" runat="server" /></td>
                      <td><asp:LinkButton ID="TestResult" runat="server" CausesValidation="false" /></td>
                      <td><asp:LinkButton ID="UserId1" runat="server" CausesValidation="false" /></td>
                    </tr>
                  </sel:TestCasesTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:TestCasesTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
