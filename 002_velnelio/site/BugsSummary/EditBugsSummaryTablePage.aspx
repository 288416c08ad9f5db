<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.EditBugsSummaryTablePage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.EditBugsSummaryTablePage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Edit Bugs" /></title>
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
                <asp:ImageButton ID="BugsSummarySaveButton" runat="server" AlternateText="Save" />
                <asp:ImageButton ID="BugsSummaryAddButton" runat="server" AlternateText="Add" CausesValidation="false" />
                <asp:ImageButton ID="BugsSummaryDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" />
                <asp:ImageButton ID="BugsSummaryEditButton" runat="server" AlternateText="Edit" CausesValidation="false" />
                <uc:Pagination ID="BugsSummaryPagination" runat="server" />
                <asp:ImageButton ID="BugsSummaryRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" />
                <asp:ImageButton ID="BugsSummaryResetButton" runat="server" AlternateText="Reset" CausesValidation="false" />
                <asp:TextBox ID="BugsSummarySearchArea" runat="server" />
                <uc:ThemeButton ID="BugsSummarySearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="PriorityIDLabel" runat="server" Text="Priority" />
              </td><td>
                <asp:DropDownList ID="PriorityIDFilter" runat="server" AutoPostBack="true" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="userIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:DropDownList ID="userIDFilter" runat="server" AutoPostBack="true" />
              </td></tr>
              <tr><td colspan="2">
                <asp:Label ID="BugsSummaryTotalItems" runat="server" />
              </td></tr>
            </table>
            <table border="1">
              <tr>
                <th><asp:CheckBox ID="BugsSummaryToggleAll" runat="server" /></th>
                <th><asp:LinkButton ID="DateLabel" runat="server" Text="Date" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="userIDLabel1" runat="server" Text="User" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="PriorityIDLabel1" runat="server" Text="Priority" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="StatusIDLabel" runat="server" Text="Status" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="AssignedLabel" runat="server" Text="Assigned" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="FixedByLabel" runat="server" Text="Fixed By" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="DescriptionLabel" runat="server" Text="Description" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="EnvironmentLabel" runat="server" Text="Environment" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" CausesValidation="false" /></th>
                <th><asp:Literal ID="NoteLabel" runat="server" Text="Note" /></th>
                <th><asp:Literal ID="ImageAttachmentLabel" runat="server" Text="Image Attachment" /></th>
                <th><asp:LinkButton ID="TaskIDLabel" runat="server" Text="Task" CausesValidation="false" /></th>
                <th><asp:LinkButton ID="TestCaseIDLabel" runat="server" Text="Test Case" CausesValidation="false" /></th>
              </tr>
              <asp:Repeater ID="BugsSummaryTableControlRepeater" runat="server">
                <ItemTemplate>
                  <sel:BugsSummaryTableControlRow ID="BugsSummaryTableControlRow" runat="server">
                    <tr>
                      <td><asp:CheckBox ID="BugsSummaryRecordRowSelection" runat="server" /> <asp:ImageButton ID="BugsSummaryRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton ID="BugsSummaryRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="BugsSummaryRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td>
                      <td><asp:TextBox ID="Date1" runat="server" /></td>
                      <td><asp:DropDownList ID="UserId1" runat="server" /> <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td>
                      <td><asp:DropDownList ID="PriorityID" runat="server" /> <asp:ImageButton ID="PriorityIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../PriorityLevel/AddPriorityLevelPage.aspx" /></td>
                      <td><asp:DropDownList ID="StatusID" runat="server" /> <asp:ImageButton ID="StatusIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Status/AddStatusPage.aspx" /></td>
                      <td><asp:DropDownList ID="Assigned" runat="server" /> <asp:ImageButton ID="AssignedAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td>
                      <td><asp:DropDownList ID="FixedBy" runat="server" /> <asp:ImageButton ID="FixedByAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td>
                      <td><asp:TextBox ID="Description" runat="server" /></td>
                      <td><asp:TextBox ID="Environment" runat="server" /></td>
                      <td><asp:TextBox ID="StepsToReproduce" runat="server" /></td>
                      <td><FCKeditorV2:FCKeditor ID="Note" runat="server" /></td>
                      <td><asp:Image ID="ImageAttachment" runat="server" /></td>
                      <td><asp:DropDownList ID="TaskID" runat="server" /> <asp:ImageButton ID="TaskIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Task/AddTaskPage.aspx" /></td>
                      <td><asp:DropDownList ID="TestCaseID" runat="server" /> <asp:ImageButton ID="TestCaseIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../TestCases/AddTestCasesPage.aspx" /></td>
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
