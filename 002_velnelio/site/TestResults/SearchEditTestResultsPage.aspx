<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.SearchEditTestResultsPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.SearchEditTestResultsPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Search and Edit Test Results" /></title>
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
      <asp:UpdatePanel ID="TestResultsRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:TestResultsRecordControl ID="TestResultsRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="TestResultsTitle" runat="server" Text="Test Results" />
                <asp:ImageButton ID="TestResultsSaveButton" runat="server" AlternateText="Save" />
              </td></tr>
            </table>
            <asp:Panel ID="TestResultsRecordControlPanel" runat="server">
              <table>
                <tr><td>
                  <asp:Literal ID="TestResultLabel1" runat="server" Text="Test Result" />
                </td><td>
                  <asp:TextBox ID="TestResult" runat="server" />
                  <BaseClasses:TextBoxMaxLengthValidator ID="TestResultTextBoxMaxLengthValidator" runat="server" ControlToValidate="TestResult" MaxLength="25" ErrorMessage="Test Result is too long (at most 25 characters)." Text="*" Display="Dynamic" />
                </td></tr>
              </table>
            </asp:Panel>
          </sel:TestResultsRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="TestResultsRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="TestResultsRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
