<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.BugsSummaryWebReport" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.BugsSummaryWebReport" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Report Bugs" /></title>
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
      <asp:UpdatePanel ID="BugsSummaryTableControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:BugsSummaryTableControl ID="BugsSummaryTableControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="BugsSummaryTitle" runat="server" Text="Bugs" />
                <asp:Label ID="BugsSummaryTotalItems" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th></th>
                <th><asp:Literal ID="DateLabel" runat="server" Text="Date" /></th>
                <th><asp:Literal ID="userIDLabel1" runat="server" Text="User" /></th>
                <th><asp:Literal ID="PriorityIDLabel1" runat="server" Text="Priority" /></th>
                <th><asp:Literal ID="StatusIDLabel" runat="server" Text="Status" /></th>
                <th><asp:Literal ID="AssignedLabel" runat="server" Text="Assigned" /></th>
                <th><asp:Literal ID="FixedByLabel" runat="server" Text="Fixed By" /></th>
                <th><asp:Literal ID="DescriptionLabel" runat="server" Text="Description" /></th>
                <th><asp:Literal ID="EnvironmentLabel" runat="server" Text="Environment" /></th>
                <th><asp:Literal ID="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" /></th>
                <th><asp:Literal ID="NoteLabel" runat="server" Text="Note" /></th>
                <th><asp:Literal ID="ImageAttachmentLabel" runat="server" Text="Image Attachment" /></th>
                <th><asp:Literal ID="TaskIDLabel" runat="server" Text="Task" /></th>
                <th><asp:Literal ID="TestCaseIDLabel" runat="server" Text="Test Case" /></th>
              </tr>
              <asp:Repeater ID="BugsSummaryTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:BugsSummaryTableControlRow ID="BugsSummaryTableControlRow" runat="server">
                    <tr>
                      <td></td>
                      <td><asp:Literal ID="Date1" runat="server" /></td>
                      <td><asp:Literal ID="UserId1" runat="server" /></td>
                      <td><asp:Literal ID="PriorityID" runat="server" /></td>
                      <td><asp:Literal ID="StatusID" runat="server" /></td>
                      <td><asp:Literal ID="Assigned" runat="server" /></td>
                      <td><asp:Literal ID="FixedBy" runat="server" /></td>
                      <td><asp:Literal ID="Description" runat="server" /></td>
                      <td><asp:Literal ID="Environment" runat="server" /></td>
                      <td><asp:Literal ID="StepsToReproduce" runat="server" /></td>
                      <td><asp:Literal ID="Note" runat="server" /></td>
                      <td><asp:Image ID="ImageAttachment" runat="server" /></td>
                      <td><asp:Literal ID="TaskID" runat="server" /></td>
                      <td><asp:Literal ID="TestCaseID" runat="server" /></td>
                    </tr>
                  </sel:BugsSummaryTableControlRow>
                </ItemTemplate>
              </asp:Repeater>
            </table>
          </sel:BugsSummaryTableControl>
        </ContentTemplate>
      </asp:UpdatePanel>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
