<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ShowBugsSummaryPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.ShowBugsSummaryPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Show Bugs" /></title>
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
      <asp:UpdatePanel ID="BugsSummaryRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:BugsSummaryRecordControl ID="BugsSummaryRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="BugsSummaryTitle" runat="server" Text="Bugs" />
                <asp:ImageButton ID="BugsSummaryDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="DateLabel" runat="server" Text="Date" />
              </td><td>
                <asp:Literal ID="Date1" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="userIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:LinkButton ID="UserId1" runat="server" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="PriorityIDLabel" runat="server" Text="Priority" />
              </td><td>
                <asp:LinkButton ID="PriorityID" runat="server" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="StatusIDLabel" runat="server" Text="Status" />
              </td><td>
                <asp:LinkButton ID="StatusID" runat="server" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="AssignedLabel" runat="server" Text="Assigned" />
              </td><td>
                <asp:LinkButton ID="Assigned" runat="server" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="FixedByLabel" runat="server" Text="Fixed By" />
              </td><td>
                <asp:LinkButton ID="FixedBy" runat="server" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="DescriptionLabel" runat="server" Text="Description" />
              </td><td>
                <asp:Literal ID="Description" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="EnvironmentLabel" runat="server" Text="Environment" />
              </td><td>
                <asp:Literal ID="Environment" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" />
              </td><td>
                <asp:Literal ID="StepsToReproduce" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="NoteLabel" runat="server" Text="Note" />
              </td><td>
                <asp:Literal ID="Note" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="ImageAttachmentLabel" runat="server" Text="Image Attachment" />
              </td><td>
                <asp:Image ID="ImageAttachment" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TaskIDLabel" runat="server" Text="Task" />
              </td><td>
                <asp:LinkButton ID="TaskID" runat="server" CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TestCaseIDLabel" runat="server" Text="Test Case" />
              </td><td>
                <asp:LinkButton ID="TestCaseID" runat="server" CausesValidation="false" />
              </td></tr>
            </table>
          </sel:BugsSummaryRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <div>
        <uc:ThemeButton ID="OKButton" runat="server" Button-Text="OK" Button-CausesValidation="false" />
        <uc:ThemeButton ID="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" />
      </div>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
