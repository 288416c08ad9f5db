<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.EditUsersTablePage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.EditUsersTablePage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Edit Users Table" /></title></head>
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
<div><asp:Label id="UsersTotalItems" runat="server" /> <asp:TextBox id="UsersSearchArea" runat="server" /> <uc:ThemeButton id="UsersSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /> <asp:ImageButton id="UsersAddButton" runat="server" AlternateText="Add" CausesValidation="false" /> <asp:ImageButton id="UsersEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton id="UsersDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /> <asp:ImageButton id="UsersSaveButton" runat="server" AlternateText="Save" /> <asp:ImageButton id="UsersRefreshButton" runat="server" AlternateText="Refresh" CausesValidation="false" /> <asp:ImageButton id="UsersResetButton" runat="server" AlternateText="Reset" CausesValidation="false" /></div>
<div><uc:Pagination id="UsersPagination" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th colspan="4"></th><th>Email Address</th><th>First Name</th><th>Last Name</th><th>Password</th><th>Registration Date</th><th>Role</th><th>User Name</th></tr>
<asp:Repeater id="UsersTableControlRepeater" runat="server"><ItemTemplate>
<rc:UsersTableControlRow id="UsersTableControlRow" runat="server"><tr><td><asp:CheckBox id="UsersRecordRowSelection" runat="server" /></td><td><asp:ImageButton id="UsersRowDeleteButton" runat="server" AlternateText="Delete" CausesValidation="false" /></td><td><asp:ImageButton id="UsersRowEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></td><td><asp:ImageButton id="UsersRowViewButton" runat="server" AlternateText="View" CausesValidation="false" /></td><td><asp:TextBox id="EmailAddress" runat="server" /><Sample:RequiredFieldValidator id="EmailAddressRequiredFieldValidator" runat="server" ControlToValidate="EmailAddress" ErrorMessage="Email Address is required." Text="*" Display="Dynamic" /></td><td><asp:TextBox id="FirstName" runat="server" /><Sample:RequiredFieldValidator id="FirstNameRequiredFieldValidator" runat="server" ControlToValidate="FirstName" ErrorMessage="First Name is required." Text="*" Display="Dynamic" /></td><td><asp:TextBox id="LastName" runat="server" /><Sample:RequiredFieldValidator id="LastNameRequiredFieldValidator" runat="server" ControlToValidate="LastName" ErrorMessage="Last Name is required." Text="*" Display="Dynamic" /></td><td><asp:TextBox id="Password" runat="server" /><Sample:RequiredFieldValidator id="PasswordRequiredFieldValidator" runat="server" ControlToValidate="Password" ErrorMessage="Password is required." Text="*" Display="Dynamic" /></td><td><asp:TextBox id="RegistrationDate" runat="server" /><Sample:RequiredFieldValidator id="RegistrationDateRequiredFieldValidator" runat="server" ControlToValidate="RegistrationDate" ErrorMessage="Registration Date is required." Text="*" Display="Dynamic" /></td><td><asp:TextBox id="Role" runat="server" /><Sample:RequiredFieldValidator id="RoleRequiredFieldValidator" runat="server" ControlToValidate="Role" ErrorMessage="Role is required." Text="*" Display="Dynamic" /></td><td><asp:TextBox id="UserName1" runat="server" /><Sample:RequiredFieldValidator id="UserName1RequiredFieldValidator" runat="server" ControlToValidate="UserName1" ErrorMessage="User Name is required." Text="*" Display="Dynamic" /></td></tr></rc:UsersTableControlRow>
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
