<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.EditBugsSummaryPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.EditBugsSummaryPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Edit Bugs" /></title>
</head>
<body id="Body1" runat="server">
  <form id="Form1" runat="server" enctype="multipart/form-data">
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
              </td></tr>
              <tr><td>
                <asp:Literal ID="DateLabel" runat="server" Text="Date" />
              </td><td>
                <asp:TextBox ID="Date1" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="userIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:DropDownList ID="UserId1" runat="server" />
                <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="PriorityIDLabel" runat="server" Text="Priority" />
              </td><td>
                <asp:DropDownList ID="PriorityID" runat="server" />
                <asp:ImageButton ID="PriorityIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../PriorityLevel/AddPriorityLevelPage.aspx" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="StatusIDLabel" runat="server" Text="Status" />
              </td><td>
                <asp:DropDownList ID="StatusID" runat="server" />
                <asp:ImageButton ID="StatusIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Status/AddStatusPage.aspx" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="AssignedLabel" runat="server" Text="Assigned" />
              </td><td>
                <asp:DropDownList ID="Assigned" runat="server" />
                <asp:ImageButton ID="AssignedAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="FixedByLabel" runat="server" Text="Fixed By" />
              </td><td>
                <asp:DropDownList ID="FixedBy" runat="server" />
                <asp:ImageButton ID="FixedByAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="DescriptionLabel" runat="server" Text="Description" />
              </td><td>
                <asp:TextBox ID="Description" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="EnvironmentLabel" runat="server" Text="Environment" />
              </td><td>
                <asp:TextBox ID="Environment" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="StepsToReproduceLabel" runat="server" Text="Steps To Reproduce" />
              </td><td>
                <asp:TextBox ID="StepsToReproduce" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="NoteLabel" runat="server" Text="Note" />
              </td><td>
                <FCKeditorV2:FCKeditor ID="Note" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="ImageAttachmentLabel" runat="server" Text="Image Attachment" />
              </td><td>
                <asp:FileUpload ID="ImageAttachment" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TaskIDLabel" runat="server" Text="Task" />
              </td><td>
                <asp:DropDownList ID="TaskID" runat="server" />
                <asp:ImageButton ID="TaskIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Task/AddTaskPage.aspx" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TestCaseIDLabel" runat="server" Text="Test Case" />
              </td><td>
                <asp:DropDownList ID="TestCaseID" runat="server" />
                <asp:ImageButton ID="TestCaseIDAddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../TestCases/AddTestCasesPage.aspx" />
              </td></tr>
            </table>
          </sel:BugsSummaryRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <div>
        <uc:ThemeButton ID="SaveButton" runat="server" Button-Text="Save" />
        <uc:ThemeButton ID="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" />
      </div>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
