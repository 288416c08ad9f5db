<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.SelectEditUsersPage" %>
<%@ Register TagPrefix="buglog" Namespace="buglog.UI.Controls.SelectEditUsersPage" Assembly="buglog" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PaginationShort" Src="~/Shared/PaginationShort.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Users One by One</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Users One by One" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:UpdateProgress ID="UsersRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="UsersRecordControlUpdatePanel"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="UsersRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<buglog:UsersRecordControl ID="UsersRecordControl" runat="server">
  <h2><asp:Literal ID="UsersTitle" runat="server" Text="Users" /></h2>
  <table>
    <tr><th>Search</th><td><asp:TextBox ID="UsersSearchArea" runat="server" /> <ajax:AutoCompleteExtender ID="UsersSearchAreaAutoCompleteExtender" runat="server" TargetControlID="UsersSearchArea" ServiceMethod="GetAutoCompletionList_UsersSearchArea" MinimumPrefixLength="1" CompletionSetCount="10" /> <uc:ThemeButton ID="UsersSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /></td></tr>
    <tr><th><asp:Literal ID="DataRegistrationLabel" runat="server" Text="Data Registration" /></th><td><asp:TextBox ID="DataRegistrationFromFilter" runat="server" Columns="10" /> <asp:ImageButton ID="DataRegistrationFromFilterPopupButton" runat="server" AlternateText="..." CausesValidation="false" OnClientClick="return false;" /> <ajax:CalendarExtender ID="DataRegistrationFromFilterCalenderExtender" runat="server" TargetControlID="DataRegistrationFromFilter" PopupButtonID="DataRegistrationFromFilterPopupButton" /> <asp:Label ID="DataRegistrationRangeFilterText" runat="server" Text="to" /> <asp:TextBox ID="DataRegistrationToFilter" runat="server" Columns="10" /> <asp:ImageButton ID="DataRegistrationToFilterPopupButton" runat="server" AlternateText="..." CausesValidation="false" OnClientClick="return false;" /> <ajax:CalendarExtender ID="DataRegistrationToFilterCalenderExtender" runat="server" TargetControlID="DataRegistrationToFilter" PopupButtonID="DataRegistrationToFilterPopupButton" /></td></tr>
    <tr><th><asp:Literal ID="UserNameLabel" runat="server" Text="User Name" /></th><td><asp:ListBox ID="UserNameFilter" runat="server" SelectionMode="Multiple" Rows="4" /></td></tr>
    <tr><th></th><td><uc:ThemeButton ID="UsersFilterButton" runat="server" Button-Text="Filter" Button-CausesValidation="false" /></td></tr>
  </table>
  <p><asp:ImageButton ID="UsersNewButton" runat="server" AlternateText="New" ToolTip="New" CausesValidation="false" /> <asp:ImageButton ID="UsersCopyButton" runat="server" AlternateText="Copy" ToolTip="Copy" CausesValidation="false" /> <asp:ImageButton ID="UsersDeleteButton" runat="server" AlternateText="Delete" ToolTip="Delete" CausesValidation="false" /> <asp:ImageButton ID="UsersSaveButton" runat="server" AlternateText="Save" ToolTip="Save" /> <asp:ImageButton ID="UsersRefreshButton" runat="server" AlternateText="Refresh" ToolTip="Refresh" CausesValidation="false" /> <asp:ImageButton ID="UsersResetButton" runat="server" AlternateText="Reset" ToolTip="Reset" CausesValidation="false" /></p>
  <uc:PaginationShort ID="UsersPagination" runat="server" />
  <asp:Panel ID="UsersRecordControlPanel" runat="server">
  <table>
    <tr><th><asp:Literal ID="DataRegistrationLabel1" runat="server" Text="Data Registration" /></th><td><asp:TextBox ID="DataRegistration" runat="server" Columns="10" /> <asp:ImageButton ID="DataRegistrationPopupButton" runat="server" AlternateText="..." CausesValidation="false" OnClientClick="return false;" /> <ajax:CalendarExtender ID="DataRegistrationCalendarExtender" runat="server" TargetControlID="DataRegistration" PopupButtonID="DataRegistrationPopupButton" /> <Compat:RequiredFieldValidator ID="DataRegistrationRequiredFieldValidator" runat="server" ControlToValidate="DataRegistration" ErrorMessage="Data Registration is required." Text="*" Display="Dynamic" /> <BC:TextBoxMaxLengthValidator ID="DataRegistrationTextBoxMaxLengthValidator" runat="server" ControlToValidate="DataRegistration" MaxLength="20" ErrorMessage="Data Registration is too long (at most 20 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="UserNameLabel1" runat="server" Text="User Name" /></th><td><asp:TextBox ID="UserName1" runat="server" MaxLength="25" /> <Compat:RequiredFieldValidator ID="UserName1RequiredFieldValidator" runat="server" ControlToValidate="UserName1" ErrorMessage="User Name is required." Text="*" Display="Dynamic" /> <BC:TextBoxMaxLengthValidator ID="UserName1TextBoxMaxLengthValidator" runat="server" ControlToValidate="UserName1" MaxLength="25" ErrorMessage="User Name is too long (at most 25 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="PasswordLabel" runat="server" Text="Password" /></th><td><asp:TextBox ID="Password" runat="server" MaxLength="25" /> <Compat:RequiredFieldValidator ID="PasswordRequiredFieldValidator" runat="server" ControlToValidate="Password" ErrorMessage="Password is required." Text="*" Display="Dynamic" /> <BC:TextBoxMaxLengthValidator ID="PasswordTextBoxMaxLengthValidator" runat="server" ControlToValidate="Password" MaxLength="25" ErrorMessage="Password is too long (at most 25 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="FirstNameLabel" runat="server" Text="First Name" /></th><td><asp:TextBox ID="FirstName" runat="server" MaxLength="25" /> <Compat:RequiredFieldValidator ID="FirstNameRequiredFieldValidator" runat="server" ControlToValidate="FirstName" ErrorMessage="First Name is required." Text="*" Display="Dynamic" /> <BC:TextBoxMaxLengthValidator ID="FirstNameTextBoxMaxLengthValidator" runat="server" ControlToValidate="FirstName" MaxLength="25" ErrorMessage="First Name is too long (at most 25 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="LastNameLabel" runat="server" Text="Last Name" /></th><td><asp:TextBox ID="LastName" runat="server" MaxLength="25" /> <Compat:RequiredFieldValidator ID="LastNameRequiredFieldValidator" runat="server" ControlToValidate="LastName" ErrorMessage="Last Name is required." Text="*" Display="Dynamic" /> <BC:TextBoxMaxLengthValidator ID="LastNameTextBoxMaxLengthValidator" runat="server" ControlToValidate="LastName" MaxLength="25" ErrorMessage="Last Name is too long (at most 25 characters)." Text="*" Display="Dynamic" /></td></tr>
    <tr><th><asp:Literal ID="RoleLabel" runat="server" Text="Role" /></th><td><asp:DropDownList ID="Role" runat="server" /> <Compat:RequiredFieldValidator ID="RoleRequiredFieldValidator" runat="server" ControlToValidate="Role" ErrorMessage="Role is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></td></tr>
    <tr><th><asp:Literal ID="TesterEMailLabel" runat="server" Text="Tester E Mail" /></th><td><asp:TextBox ID="TesterEMail" runat="server" MaxLength="50" /> <Compat:RequiredFieldValidator ID="TesterEMailRequiredFieldValidator" runat="server" ControlToValidate="TesterEMail" ErrorMessage="Tester E Mail is required." Text="*" Display="Dynamic" /> <BC:TextBoxMaxLengthValidator ID="TesterEMailTextBoxMaxLengthValidator" runat="server" ControlToValidate="TesterEMail" MaxLength="50" ErrorMessage="Tester E Mail is too long (at most 50 characters)." Text="*" Display="Dynamic" /></td></tr>
  </table>
  </asp:Panel>
</buglog:UsersRecordControl>
</ContentTemplate></asp:UpdatePanel>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
