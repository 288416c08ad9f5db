<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.AddBugsTracePage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.AddBugsTracePage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<%@ Register TagPrefix="tc" Namespace="testing.UI" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Add Bug</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" AuthorizedRoles="NOT_ANONYMOUS" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Add Bug" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="BugsTraceRecordControl1UpdateProgress" runat="server" AssociatedUpdatePanelID="BugsTraceRecordControl1UpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="BugsTraceRecordControl1UpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:BugsTraceRecordControl1 ID="BugsTraceRecordControl1" runat="server">
  <h2><asp:Literal ID="BugsTraceTitle1" runat="server" Text="Add Bug" /></h2>
  <table>
    <tr><th><asp:Literal ID="DataLabel1" runat="server" Text="Data" /></th><td><asp:TextBox ID="Data2" runat="server" /> <asp:ImageButton ID="Data2PopupButton" runat="server" AlternateText="..." CausesValidation="false" OnClientClick="return false;" /> <ajax:CalendarExtender ID="Data2CalendarExtender" runat="server" TargetControlID="Data2" PopupButtonID="Data2PopupButton" /> <Compat:RequiredFieldValidator ID="Data2RequiredFieldValidator" runat="server" ControlToValidate="Data2" ErrorMessage="Data is required." Text="*" Display="Dynamic" /> <BC:TextBoxMaxLengthValidator ID="Data2TextBoxMaxLengthValidator" runat="server" ControlToValidate="Data2" MaxLength="20" ErrorMessage="Data is too long (at most 20 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="PriorityLabel1" runat="server" Text="Priority" /></th><td><asp:DropDownList ID="Priority1" runat="server" /> <Compat:RequiredFieldValidator ID="Priority1RequiredFieldValidator" runat="server" ControlToValidate="Priority1" ErrorMessage="Priority is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></td></tr>
    <tr><th><asp:Literal ID="StatusLabel1" runat="server" Text="Status" /></th><td><asp:DropDownList ID="Status1" runat="server" /> <Compat:RequiredFieldValidator ID="Status1RequiredFieldValidator" runat="server" ControlToValidate="Status1" ErrorMessage="Status is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></td></tr>
    <tr><th><asp:Literal ID="AssignedToLabel1" runat="server" Text="Assigned To" /></th><td><asp:DropDownList ID="AssignedTo1" runat="server" /> <tc:FvLlsHyperLink ID="AssignedTo1FvLlsHyperLink" runat="server" Visible="false" /> <asp:ImageButton ID="AssignedTo1AddRecordLink" runat="server" AlternateText="Add user" ToolTip="Add user" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td></tr>
    <tr><th><asp:Literal ID="FixedByLabel1" runat="server" Text="Fixed By" /></th><td><asp:DropDownList ID="FixedBy1" runat="server" /> <tc:FvLlsHyperLink ID="FixedBy1FvLlsHyperLink" runat="server" Visible="false" /> <asp:ImageButton ID="FixedBy1AddRecordLink" runat="server" AlternateText="Add user" ToolTip="Add user" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td></tr>
    <tr><th><asp:Literal ID="BugDescriptionLabel1" runat="server" Text="Bug Description" /></th><td><asp:TextBox ID="BugDescription1" runat="server" Columns="50" /> <BC:TextBoxMaxLengthValidator ID="BugDescription1TextBoxMaxLengthValidator" runat="server" ControlToValidate="BugDescription1" MaxLength="2000" ErrorMessage="Bug Description is too long (at most 2000 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="EnviromentLabel1" runat="server" Text="Enviroment" /></th><td><asp:TextBox ID="Enviroment1" runat="server" Columns="50" /> <BC:TextBoxMaxLengthValidator ID="Enviroment1TextBoxMaxLengthValidator" runat="server" ControlToValidate="Enviroment1" MaxLength="2000" ErrorMessage="Enviroment is too long (at most 2000 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="StepsToReproduceLabel1" runat="server" Text="Steps To Reproduce" /></th><td><asp:TextBox ID="StepsToReproduce1" runat="server" Columns="50" /> <BC:TextBoxMaxLengthValidator ID="StepsToReproduce1TextBoxMaxLengthValidator" runat="server" ControlToValidate="StepsToReproduce1" MaxLength="2000" ErrorMessage="Steps To Reproduce is too long (at most 2000 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="NoteLabel1" runat="server" Text="Note" /></th><td><asp:TextBox ID="Note1" runat="server" Columns="50" /> <BC:TextBoxMaxLengthValidator ID="Note1TextBoxMaxLengthValidator" runat="server" ControlToValidate="Note1" MaxLength="2000" ErrorMessage="Note is too long (at most 2000 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th>User</th><td><asp:Label ID="UserId2" runat="server" Text="" /></td></tr>
  </table>
</buglog:BugsTraceRecordControl1>
</ContentTemplate></asp:UpdatePanel>
<p><uc:ThemeButton ID="SaveButton" runat="server" Button-Text="Save" /> <uc:ThemeButton ID="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" /></p>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
