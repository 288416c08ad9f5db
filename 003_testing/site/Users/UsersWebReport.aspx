<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.UsersWebReport" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.UsersWebReport" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Users Web Report" /></title></head>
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
<div><asp:Literal id="UsersTitle" runat="server" Text="Users" /> <asp:Label id="UsersTotalItems" runat="server" /> <asp:TextBox id="UsersSearchArea" runat="server" /> <AJAX:AutoCompleteExtender id="UsersSearchAreaAutoCompleteExtender" runat="server" TargetControlID="UsersSearchArea" ServiceMethod="GetAutoCompletionList_UsersSearchArea" MinimumPrefixLength="2" /> <uc:ThemeButton id="UsersSearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th><asp:Literal id="RegistrationDateLabel1" runat="server" Text="Registration Date" /></th><th><asp:Literal id="UserNameLabel1" runat="server" Text="User Name" /></th><th><asp:Literal id="FirstNameLabel" runat="server" Text="First Name" /></th><th><asp:Literal id="LastNameLabel" runat="server" Text="Last Name" /></th><th><asp:Literal id="EmailAddressLabel" runat="server" Text="Email Address" /></th><th><asp:Literal id="RoleLabel" runat="server" Text="Role" /></th></tr>
<asp:Repeater id="UsersTableControlRepeater" runat="server"><ItemTemplate>
<rc:UsersTableControlRow id="UsersTableControlRow" runat="server"><tr><td><asp:Literal id="RegistrationDate" runat="server" /></td><td><asp:Literal id="UserName1" runat="server" /></td><td><asp:Literal id="FirstName" runat="server" /></td><td><asp:Literal id="LastName" runat="server" /></td><td><asp:Literal id="EmailAddress" runat="server" /></td><td><asp:Literal id="Role" runat="server" /></td></tr></rc:UsersTableControlRow>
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
