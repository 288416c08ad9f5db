<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowTestResultsTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowTestResultsTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="List Test Results" /></title>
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
      <asp:UpdatePanel ID="TestResultsTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:TestResultsTableControl ID="TestResultsTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="TestResultsTitle" runat="server" Text="Test Results" />
                <asp:Label ID="TestResultsTotalItems" runat="server" />
                <uc:Pagination ID="TestResultsPagination" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th><asp:CheckBox ID="TestResultsToggleAll" runat="server" /></th>
                <th><asp:Literal ID="TestResultLabel1" runat="server" Text="Test Result" /></th>
              </tr>
              <asp:Repeater ID="TestResultsTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:TestResultsTableControlRow ID="TestResultsTableControlRow" runat="server">
                    <tr>
                      <td><asp:CheckBox ID="TestResultsRecordRowSelection" runat="server" /> <asp:ImageButton ID="TestResultsRowCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton ID="TestResultsRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton ID="TestResultsRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="TestResultsRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td>
                      <td><asp:Literal ID="TestResult" runat="server" /></td>
                    </tr>
                  </sel:TestResultsTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:TestResultsTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
