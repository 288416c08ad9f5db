<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowTestCasesPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowTestCasesPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Show Test Cases" /></title>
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
                <asp:ImageButton ID="TestCasesDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="taskIDLabel" runat="server" Text="Task" />
              </td><td>
                <asp:LinkButton ID="taskID" runat="server" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TestCaseNameLabel" runat="server" Text="Test Case Name" />
              </td><td>
                <asp:Literal ID="TestCaseName" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="RequirementsLabel" runat="server" Text="Requirements" />
              </td><td>
                <asp:Literal ID="Requirements" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="PrerequisiteLabel" runat="server" Text="Prerequisite" />
              </td><td>
                <asp:Literal ID="Prerequisite" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="ReprStepsLabel" runat="server" Text="Repro Steps" />
              </td><td>
                <asp:Literal ID="ReprSteps" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="ExpectedResultLabel" runat="server" Text="Expected Result" />
              </td><td>
                <asp:Literal ID="ExpectedResult" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TestResultLabel" runat="server" Text="Test Result" />
              </td><td>
                <asp:LinkButton ID="TestResult" runat="server" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="userIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:LinkButton ID="UserId1" runat="server" CausesValidation="false" />
              </td></tr>
            </table>
          </sel:TestCasesRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="TestCasesRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="TestCasesRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
      <div>
        <uc:ThemeButton ID="OKButton" runat="server" Button-Text="OK" Button-CausesValidation="false" />
        <uc:ThemeButton ID="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" />
      </div>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
