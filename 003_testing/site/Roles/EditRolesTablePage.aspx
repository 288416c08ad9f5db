<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.EditRolesTablePage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.EditRolesTablePage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Edit Roles Table" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="RolesTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="RolesTableControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="RolesTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:RolesTableControl id="RolesTableControl" runat="server">
<div><asp:Literal id="RolesTitle" runat="server" Text="Roles" /> <asp:Label id="RolesTotalItems" runat="server" /> <asp:TextBox id="RolesSearchArea" runat="server" /> <uc:ThemeButton id="RolesSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /></div>
<div><asp:Literal id="RoleLabel" runat="server" Text="Role" /> <asp:DropDownList id="RoleFilter" runat="server" AutoPostBack="true" /></div>
<div><asp:Literal id="UserIDLabel" runat="server" Text="User" /> <asp:DropDownList id="UserIDFilter" runat="server" AutoPostBack="true" /> <asp:ImageButton id="RolesAddButton" runat="server" AlternateText="Add" CausesValidation="false" /> <asp:ImageButton id="RolesEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton id="RolesDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="RolesSaveButton" runat="server" AlternateText="Save" /> <asp:ImageButton id="RolesRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="RolesResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:Pagination id="RolesPagination" runat="server" /> <asp:CheckBox id="RolesToggleAll" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th colspan="5"></th><th><asp:LinkButton id="RoleLabel1" runat="server" Text="Role" CausesValidation="false" /></th><th><asp:LinkButton id="UserIDLabel1" runat="server" Text="User" CausesValidation="false" /></th></tr>
<asp:Repeater id="RolesTableControlRepeater" runat="server"><ItemTemplate>
<rc:RolesTableControlRow id="RolesTableControlRow" runat="server"><tr><td><asp:CheckBox id="RolesRecordRowSelection" runat="server" /></td><td><asp:ImageButton id="RolesRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /></td><td><asp:ImageButton id="RolesRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></td><td><asp:ImageButton id="RolesRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td><td><asp:ImageButton id="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></td><td><asp:DropDownList id="Role" runat="server" /></td><td><asp:DropDownList id="UserId1" runat="server" /><Sample:RequiredFieldValidator id="UserId1RequiredFieldValidator" runat="server" ControlToValidate="UserId1" ErrorMessage="User is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></td></tr></rc:RolesTableControlRow>
</ItemTemplate></asp:Repeater>
</table>
</rc:RolesTableControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
