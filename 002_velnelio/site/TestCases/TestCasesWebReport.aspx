<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.TestCasesWebReport" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.TestCasesWebReport" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Report Test Cases" /></title>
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
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th></th>
                <th><asp:Literal ID="taskIDLabel1" runat="server" Text="Task" /></th>
                <th><asp:Literal ID="TestCaseNameLabel" runat="server" Text="Test Case Name" /></th>
                <th><asp:Literal ID="RequirementsLabel" runat="server" Text="Requirements" /></th>
                <th><asp:Literal ID="PrerequisiteLabel" runat="server" Text="Prerequisite" /></th>
                <th><asp:Literal ID="ReprStepsLabel" runat="server" Text="Repro Steps" /></th>
                <th><asp:Literal ID="ExpectedResultLabel" runat="server" Text="Expected Result" /></th>
                <th><asp:Literal ID="TestResultLabel1" runat="server" Text="Test Result" /></th>
                <th><asp:Literal ID="userIDLabel" runat="server" Text="User" /></th>
              </tr>
              <asp:Repeater ID="TestCasesTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:TestCasesTableControlRow ID="TestCasesTableControlRow" runat="server">
                    <tr>
                      <td></td>
                      <td><asp:Literal ID="taskID" runat="server" /></td>
                      <td><asp:Literal ID="TestCaseName" runat="server" /></td>
                      <td><asp:Literal ID="Requirements" runat="server" /></td>
                      <td><asp:Literal ID="Prerequisite" runat="server" /></td>
                      <td><asp:Literal ID="ReprSteps" runat="server" /></td>
                      <td><asp:Literal ID="ExpectedResult" runat="server" /></td>
                      <td><asp:Literal ID="TestResult" runat="server" /></td>
                      <td><asp:Literal ID="UserId1" runat="server" /></td>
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
