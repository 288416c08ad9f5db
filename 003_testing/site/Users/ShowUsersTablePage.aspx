<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.ShowUsersTablePage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.ShowUsersTablePage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Show Users Table" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="UsersTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="UsersTableControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="UsersTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:UsersTableControl id="UsersTableControl" runat="server">
<div><asp:Literal id="UsersTitle" runat="server" Text="Users" /> <asp:Label id="UsersTotalItems" runat="server" /> <asp:TextBox id="UsersSearchArea" runat="server" /> <AJAX:AutoCompleteExtender id="UsersSearchAreaAutoCompleteExtender" runat="server" TargetControlID="UsersSearchArea" ServiceMethod="GetAutoCompletionList_UsersSearchArea" MinimumPrefixLength="2" /> <uc:ThemeButton id="UsersSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /> <uc:ThemeButton id="UsersFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></div>
<div><asp:Literal id="RegistrationDateLabel" runat="server" Text="Registration Date" /> <asp:TextBox id="RegistrationDateFromFilter" runat="server" /> <app:CalendarExtendarClass id="RegistrationDateFromFilterCalenderExtender" runat="server" /> <asp:Label id="RegistrationDateRangeFilterText" runat="server" Text="to" /> <asp:TextBox id="RegistrationDateToFilter" runat="server" /> <app:CalendarExtendarClass id="RegistrationDateToFilterCalenderExtender" runat="server" /></div>
<div><asp:Literal id="UserNameLabel" runat="server" Text="User Name" /> <asp:DropDownList id="UserNameFilter" runat="server" /> <asp:ImageButton id="UsersNewButton" runat="server" AlternateText="New" CausesValidation="false" /> <asp:ImageButton id="UsersEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton id="UsersCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /> <asp:ImageButton id="UsersDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="UsersPDFButton" runat="server" AlternateText="PDF" CausesValidation="false" /> <asp:ImageButton id="UsersWordButton" runat="server" AlternateText="Word" CausesValidation="false" /> <asp:ImageButton id="UsersExportExcelButton" runat="server" AlternateText="Excel" CausesValidation="false" /> <asp:ImageButton id="UsersExportButton" runat="server" AlternateText="CSV" CausesValidation="false" /> <asp:ImageButton id="UsersImportButton" runat="server" AlternateText="Import" CausesValidation="false" /> <asp:ImageButton id="UsersRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="UsersResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:Pagination id="UsersPagination" runat="server" /> <asp:CheckBox id="UsersToggleAll" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th colspan="5"></th><th><asp:LinkButton id="RegistrationDateLabel1" runat="server" Text="Registration Date" CausesValidation="false" /></th><th><asp:LinkButton id="UserNameLabel1" runat="server" Text="User Name" CausesValidation="false" /></th><th><asp:Literal id="PasswordLabel" runat="server" Text="Password" /></th><th><asp:LinkButton id="FirstNameLabel" runat="server" Text="First Name" CausesValidation="false" /></th><th><asp:LinkButton id="LastNameLabel" runat="server" Text="Last Name" CausesValidation="false" /></th><th><asp:LinkButton id="EmailAddressLabel" runat="server" Text="Email Address" CausesValidation="false" /></th><th><asp:LinkButton id="RoleLabel" runat="server" Text="Role" CausesValidation="false" /></th></tr>
<asp:Repeater id="UsersTableControlRepeater" runat="server"><ItemTemplate>
<rc:UsersTableControlRow id="UsersTableControlRow" runat="server"><tr><td><asp:CheckBox id="UsersRecordRowSelection" runat="server" /></td><td><asp:ImageButton id="UsersRowCopyButton" runat="server" AlternateText="Copy" CausesValidation="false" /></td><td><asp:ImageButton id="UsersRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /></td><td><asp:ImageButton id="UsersRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></td><td><asp:ImageButton id="UsersRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td><td><asp:Literal id="RegistrationDate" runat="server" /></td><td><asp:Literal id="UserName1" runat="server" /></td><td><asp:Literal id="Password" runat="server" /></td><td><asp:Literal id="FirstName" runat="server" /></td><td><asp:Literal id="LastName" runat="server" /></td><td><asp:Literal id="EmailAddress" runat="server" /></td><td><asp:Literal id="Role" runat="server" /></td></tr></rc:UsersTableControlRow>
</ItemTemplate></asp:Repeater>
</table>
</rc:UsersTableControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
