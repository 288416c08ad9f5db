<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.SearchEditBugsTracePage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.SearchEditBugsTracePage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PaginationShort" Src="~/Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="tc" Namespace="testing.UI" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Search and Edit Bugs</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Search and Edit Bugs" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="BugsTraceRecordControl1UpdateProgress" runat="server" AssociatedUpdatePanelID="BugsTraceRecordControl1UpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="BugsTraceRecordControl1UpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:BugsTraceRecordControl1 ID="BugsTraceRecordControl1" runat="server">
  <h2><asp:Literal ID="BugsTraceTitle1" runat="server" Text="Bugs" /></h2>
  <table>
    <tr><th><asp:Literal ID="AssignedToLabel3" runat="server" Text="Assigned To" /></th><td><asp:ListBox ID="AssignedToFilter1" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><th><asp:Literal ID="FixedByLabel3" runat="server" Text="Fixed By" /></th><td><asp:ListBox ID="FixedByFilter1" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><th></th><td><uc:ThemeButton ID="BugsTraceFilterButton1" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></td></tr>
  </table>
  <p><asp:ImageButton ID="BugsTraceNewButton1" runat="server" AlternateText="New" ToolTip="New" CausesValidation="false" /> <asp:ImageButton ID="BugsTraceCopyButton1" runat="server" AlternateText="Copy" ToolTip="Copy" CausesValidation="false" /> <asp:ImageButton ID="BugsTraceDeleteButton1" runat="server" AlternateText="Delete" ToolTip="Delete" CausesValidation="false" /> <asp:ImageButton ID="BugsTraceSaveButton1" runat="server" AlternateText="Save" ToolTip="Save" /> <asp:ImageButton ID="BugsTraceRefreshButton1" runat="server" AlternateText="Refresh" ToolTip="Refresh" CausesValidation="false" /> <asp:ImageButton ID="BugsTraceResetButton1" runat="server" AlternateText="Reset" ToolTip="Reset" CausesValidation="false" /></p>
  <uc:PaginationShort ID="BugsTracePagination1" runat="server" />
  <asp:Panel ID="BugsTraceRecordControl1Panel" runat="server">
  <table>
    <tr><th><asp:Literal ID="DataLabel1" runat="server" Text="Data" /></th><td><asp:TextBox ID="Data2" runat="server" /> <asp:ImageButton ID="Data2PopupButton" runat="server" AlternateText="..." CausesValidation="false" OnClientClick="return false;" /> <ajax:CalendarExtender ID="Data2CalendarExtender" runat="server" TargetControlID="Data2" PopupButtonID="Data2PopupButton" /> <Compat:RequiredFieldValidator ID="Data2RequiredFieldValidator" runat="server" ControlToValidate="Data2" ErrorMessage="Data is required." Text="*" Display="Dynamic" /> <BC:TextBoxMaxLengthValidator ID="Data2TextBoxMaxLengthValidator" runat="server" ControlToValidate="Data2" MaxLength="20" ErrorMessage="Data is too long (at most 20 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="PriorityLabel1" runat="server" Text="Priority" /></th><td><asp:DropDownList ID="Priority1" runat="server" /> <Compat:RequiredFieldValidator ID="Priority1RequiredFieldValidator" runat="server" ControlToValidate="Priority1" ErrorMessage="Priority is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></td></tr>
    <tr><th><asp:Literal ID="StatusLabel1" runat="server" Text="Status" /></th><td><asp:DropDownList ID="Status1" runat="server" /> <Compat:RequiredFieldValidator ID="Status1RequiredFieldValidator" runat="server" ControlToValidate="Status1" ErrorMessage="Status is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></td></tr>
    <tr><th><asp:Literal ID="AssignedToLabel2" runat="server" Text="Assigned To" /></th><td><asp:DropDownList ID="AssignedTo1" runat="server" /> <tc:FvLlsHyperLink ID="AssignedTo1FvLlsHyperLink" runat="server" Visible="false" /> <asp:ImageButton ID="AssignedTo1AddRecordLink" runat="server" AlternateText="Add user" ToolTip="Add user" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td></tr>
    <tr><th><asp:Literal ID="FixedByLabel2" runat="server" Text="Fixed By" /></th><td><asp:DropDownList ID="FixedBy1" runat="server" /> <tc:FvLlsHyperLink ID="FixedBy1FvLlsHyperLink" runat="server" Visible="false" /> <asp:ImageButton ID="FixedBy1AddRecordLink" runat="server" AlternateText="Add user" ToolTip="Add user" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td></tr>
    <tr><th><asp:Literal ID="BugDescriptionLabel1" runat="server" Text="Bug Description" /></th><td><asp:TextBox ID="BugDescription1" runat="server" Columns="50" /> <BC:TextBoxMaxLengthValidator ID="BugDescription1TextBoxMaxLengthValidator" runat="server" ControlToValidate="BugDescription1" MaxLength="2000" ErrorMessage="Bug Description is too long (at most 2000 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="EnviromentLabel1" runat="server" Text="Enviroment" /></th><td><asp:TextBox ID="Enviroment1" runat="server" Columns="50" /> <BC:TextBoxMaxLengthValidator ID="Enviroment1TextBoxMaxLengthValidator" runat="server" ControlToValidate="Enviroment1" MaxLength="2000" ErrorMessage="Enviroment is too long (at most 2000 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="StepsToReproduceLabel1" runat="server" Text="Steps To Reproduce" /></th><td><asp:TextBox ID="StepsToReproduce1" runat="server" Columns="50" /> <BC:TextBoxMaxLengthValidator ID="StepsToReproduce1TextBoxMaxLengthValidator" runat="server" ControlToValidate="StepsToReproduce1" MaxLength="2000" ErrorMessage="Steps To Reproduce is too long (at most 2000 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="NoteLabel1" runat="server" Text="Note" /></th><td><asp:TextBox ID="Note1" runat="server" Columns="50" /> <BC:TextBoxMaxLengthValidator ID="Note1TextBoxMaxLengthValidator" runat="server" ControlToValidate="Note1" MaxLength="2000" ErrorMessage="Note is too long (at most 2000 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="UserIDLabel1" runat="server" Text="User" /></th><td><asp:DropDownList ID="UserId2" runat="server" /> <tc:FvLlsHyperLink ID="UserId2FvLlsHyperLink" runat="server" Visible="false" /> <asp:ImageButton ID="UserId2AddRecordLink" runat="server" AlternateText="Add user" ToolTip="Add user" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /> <Compat:RequiredFieldValidator ID="UserId2RequiredFieldValidator" runat="server" ControlToValidate="UserId2" ErrorMessage="User is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></td></tr>
  </table>
  </asp:Panel>
</buglog:BugsTraceRecordControl1>
</ContentTemplate></asp:UpdatePanel>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
