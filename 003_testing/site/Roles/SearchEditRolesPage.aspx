<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.SearchEditRolesPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.SearchEditRolesPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Search Edit Roles" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="RolesRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="RolesRecordControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="RolesRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:RolesRecordControl id="RolesRecordControl" runat="server">
<div><asp:Literal id="RolesTitle" runat="server" Text="Roles" /> <asp:TextBox id="RolesSearchArea" runat="server" /> <AJAX:AutoCompleteExtender id="RolesSearchAreaAutoCompleteExtender" runat="server" TargetControlID="RolesSearchArea" ServiceMethod="GetAutoCompletionList_RolesSearchArea" MinimumPrefixLength="2" /> <uc:ThemeButton id="RolesSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /> <uc:ThemeButton id="RolesFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></div>
<div><asp:Literal id="RoleLabel" runat="server" Text="Role" /> <asp:ListBox id="RoleFilter" runat="server" SelectionMode="Multiple" Rows="4" /></div>
<div><asp:Literal id="UserIDLabel" runat="server" Text="User" /> <asp:ListBox id="UserIDFilter" runat="server" SelectionMode="Multiple" Rows="4" /> <asp:ImageButton id="RolesNewButton" runat="server" AlternateText="New" CausesValidation="false" /> <asp:ImageButton id="RolesCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton id="RolesDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="RolesSaveButton" runat="server" AlternateText="Save" /> <asp:ImageButton id="RolesRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="RolesResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:PaginationShort id="RolesPagination" runat="server" /></div>
<asp:Panel id="RolesRecordControlPanel" runat="server">
<div><asp:Literal id="UserIDLabel1" runat="server" Text="User" /> <asp:DropDownList id="UserId1" runat="server" /> <app:FvLlsHyperLink id="UserId1FvLlsHyperLink" runat="server" Text="..." Target="_blank" onclick="window.open(this.href, '_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" NavigateUrl="~/Shared/LargeListSelector.aspx?Table=Users&amp;Field=UserID&amp;DisplayField=LastName&amp;Target=UserId1" /> <Sample:RequiredFieldValidator id="UserId1RequiredFieldValidator" runat="server" ControlToValidate="UserId1" ErrorMessage="User is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /> <asp:ImageButton id="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></div>
<div><asp:Literal id="RoleLabel1" runat="server" Text="Role" /> <asp:DropDownList id="Role" runat="server" /></div>
</asp:Panel>
</rc:RolesRecordControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
