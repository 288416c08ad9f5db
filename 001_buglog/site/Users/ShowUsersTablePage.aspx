<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.ShowUsersTablePage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.ShowUsersTablePage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pagination" Src="~/Shared/Pagination.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Users</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Users" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="UsersTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="UsersTableControlUpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="UsersTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:UsersTableControl ID="UsersTableControl" runat="server">
  <h2><asp:Literal ID="UsersTitle" runat="server" Text="Users" /> (<asp:Label ID="UsersTotalItems" runat="server" Text="" />)</h2>
  <table>
    <tr><th>Search</th><td><asp:TextBox ID="UsersSearchArea" runat="server" /> <ajax:AutoCompleteExtender ID="UsersSearchAreaAutoCompleteExtender" runat="server" TargetControlID="UsersSearchArea" ServiceMethod="GetAutoCompletionList_UsersSearchArea" MinimumPrefixLength="1" CompletionSetCount="10" /> <uc:ThemeButton ID="UsersSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /></td></tr>
    <tr><th><asp:Literal ID="DataRegistrationLabel" runat="server" Text="Data Registration" /></th><td><asp:TextBox ID="DataRegistrationFromFilter" runat="server" Columns="10" /> <asp:ImageButton ID="DataRegistrationFromFilterPopupButton" runat="server" AlternateText="..." CausesValidation="false" OnClientClick="return false;" /> <ajax:CalendarExtender ID="DataRegistrationFromFilterCalenderExtender" runat="server" TargetControlID="DataRegistrationFromFilter" PopupButtonID="DataRegistrationFromFilterPopupButton" /> <asp:Label ID="DataRegistrationRangeFilterText" runat="server" Text="to" /> <asp:TextBox ID="DataRegistrationToFilter" runat="server" Columns="10" /> <asp:ImageButton ID="DataRegistrationToFilterPopupButton" runat="server" AlternateText="..." CausesValidation="false" OnClientClick="return false;" /> <ajax:CalendarExtender ID="DataRegistrationToFilterCalenderExtender" runat="server" TargetControlID="DataRegistrationToFilter" PopupButtonID="DataRegistrationToFilterPopupButton" /></td></tr>
    <tr><th><asp:Literal ID="UserNameLabel" runat="server" Text="User Name" /></th><td><asp:DropDownList ID="UserNameFilter" runat="server" AutoPostBack="true" /></td></tr>
    <tr><th></th><td><uc:ThemeButton ID="UsersFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></td></tr>
  </table>
  <p><asp:ImageButton ID="UsersNewButton" runat="server" AlternateText="New" ToolTip="New" CausesValidation="false" /> <asp:ImageButton ID="UsersEditButton" runat="server" AlternateText="Edit" ToolTip="Edit" CausesValidation="false" /> <asp:ImageButton ID="UsersCopyButton" runat="server" AlternateText="Copy" ToolTip="Copy" CausesValidation="false" /> <asp:ImageButton ID="UsersDeleteButton" runat="server" AlternateText="Delete" ToolTip="Delete" CausesValidation="false" /> <asp:ImageButton ID="UsersPDFButton" runat="server" AlternateText="PDF" ToolTip="PDF" CausesValidation="false" /> <asp:ImageButton ID="UsersWordButton" runat="server" AlternateText="Word" ToolTip="Word" CausesValidation="false" /> <asp:ImageButton ID="UsersExportExcelButton" runat="server" AlternateText="Excel" ToolTip="Excel" CausesValidation="false" /> <asp:ImageButton ID="UsersExportButton" runat="server" AlternateText="CSV" ToolTip="CSV" CausesValidation="false" /> <asp:ImageButton ID="UsersImportButton" runat="server" AlternateText="Import" ToolTip="Import" CausesValidation="false" /> <asp:ImageButton ID="UsersRefreshButton" runat="server" AlternateText="Refresh" ToolTip="Refresh" CausesValidation="false" /> <asp:ImageButton ID="UsersResetButton" runat="server" AlternateText="Reset" ToolTip="Reset" CausesValidation="false" /></p>
  <uc:Pagination ID="UsersPagination" runat="server" />
  <table border="1" cellspacing="0" cellpadding="3">
  <tr><th><asp:CheckBox ID="UsersToggleAll" runat="server" onclick="var c=this.form.getElementsByTagName('input');for(var i=0;i<c.length;i++){if(c[i].type=='checkbox'&&c[i]!=this)c[i].checked=this.checked;}" /></th><th></th><th><asp:LinkButton ID="DataRegistrationLabel1" runat="server" Text="Data Registration" CausesValidation="false" /></th><th><asp:LinkButton ID="UserNameLabel1" runat="server" Text="User Name" CausesValidation="false" /></th><th><asp:Literal ID="PasswordLabel" runat="server" Text="Password" /></th><th><asp:LinkButton ID="FirstNameLabel" runat="server" Text="First Name" CausesValidation="false" /></th><th><asp:LinkButton ID="LastNameLabel" runat="server" Text="Last Name" CausesValidation="false" /></th><th><asp:LinkButton ID="RoleLabel" runat="server" Text="Role" CausesValidation="false" /></th><th><asp:LinkButton ID="TesterEMailLabel" runat="server" Text="Tester E Mail" CausesValidation="false" /></th></tr>
  <asp:Repeater ID="UsersTableControlRepeater" runat="server"><ItemTemplate>
    <buglog:UsersTableControlRow ID="UsersTableControlRow" runat="server"><tr>
      <td><asp:CheckBox ID="UsersRecordRowSelection" runat="server" /></td>
      <td><asp:ImageButton ID="UsersRowViewButton" runat="server" AlternateText="View" ToolTip="View" CausesValidation="false" /> <asp:ImageButton ID="UsersRowEditButton" runat="server" AlternateText="Edit" ToolTip="Edit" CausesValidation="false" /> <asp:ImageButton ID="UsersRowCopyButton" runat="server" AlternateText="Copy" ToolTip="Copy" CausesValidation="false" /> <asp:ImageButton ID="UsersRowDeleteButton" runat="server" AlternateText="Delete" ToolTip="Delete" CausesValidation="false" /></td>
      <td><asp:Literal ID="DataRegistration" runat="server" Text="" /></td>
      <td><asp:Literal ID="UserName1" runat="server" Text="" /></td>
      <td><asp:Literal ID="Password" runat="server" Text="" /></td>
      <td><asp:Literal ID="FirstName" runat="server" Text="" /></td>
      <td><asp:Literal ID="LastName" runat="server" Text="" /></td>
      <td><asp:Literal ID="Role" runat="server" Text="" /></td>
      <td><asp:Literal ID="TesterEMail" runat="server" Text="" /></td>
    </tr></buglog:UsersTableControlRow>
  </ItemTemplate></asp:Repeater>
  </table>
</buglog:UsersTableControl>
</ContentTemplate></asp:UpdatePanel>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
