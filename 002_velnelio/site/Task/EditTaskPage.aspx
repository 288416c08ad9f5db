<%@ Page Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.EditTaskPage" %>
<%@ Register TagPrefix="sel" Namespace="velnelio.UI.Controls.EditTaskPage" Assembly="velnelio" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title><asp:Literal ID="PageTitle" runat="server" Text="Edit Tasks" /></title>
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
      <asp:UpdatePanel ID="TaskRecordControlUpdatePanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
          <sel:TaskRecordControl ID="TaskRecordControl" runat="server">
            <table>
              <tr><td colspan="2">
                <asp:Literal ID="TaskTitle" runat="server" Text="Tasks" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="StartedDateLabel" runat="server" Text="Started Date" />
              </td><td>
                <asp:TextBox ID="StartedDate" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="TaskDscriptionLabel" runat="server" Text="Description" />
              </td><td>
                <asp:TextBox ID="TaskDscription" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="ExpectedEndDateLabel" runat="server" Text="Expected End Date" />
              </td><td>
                <asp:TextBox ID="ExpectedEndDate" runat="server" />
              </td></tr>
              <tr><td>
                <asp:Literal ID="UserIDLabel" runat="server" Text="User" />
              </td><td>
                <asp:DropDownList ID="UserId1" runat="server" />
                <asp:ImageButton ID="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" />
              </td></tr>
            </table>
          </sel:TaskRecordControl>
        </ContentTemplate>
      </asp:UpdatePanel>
      <asp:UpdateProgress ID="TaskRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="TaskRecordControlUpdatePanel"><ProgressTemplate>Loading…</ProgressTemplate></asp:UpdateProgress>
      <div>
        <uc:ThemeButton ID="SaveButton" runat="server" Button-Text="Save" />
        <uc:ThemeButton ID="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" />
      </div>
    </div>
    <uc:Footer ID="PageFooter" runat="server" />
  </form>
</body>
</html>
