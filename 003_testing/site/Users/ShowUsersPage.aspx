<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.ShowUsersPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.ShowUsersPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Show Users" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="UsersRecordControlUpdateProgress" runat="server" AssociatedUpdatePanelID="UsersRecordControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="UsersRecordControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:UsersRecordControl id="UsersRecordControl" runat="server">
<div><asp:Literal id="UsersTitle" runat="server" Text="Users" /> <asp:ImageButton id="UsersDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></div>
<div><asp:Literal id="RegistrationDateLabel" runat="server" Text="Registration Date" /> <asp:Literal id="RegistrationDate" runat="server" /></div>
<div><asp:Literal id="UserNameLabel" runat="server" Text="User Name" /> <asp:Literal id="UserName1" runat="server" /></div>
<div><asp:Literal id="PasswordLabel" runat="server" Text="Password" /> <asp:Literal id="Password" runat="server" /></div>
<div><asp:Literal id="FirstNameLabel" runat="server" Text="First Name" /> <asp:Literal id="FirstName" runat="server" /></div>
<div><asp:Literal id="LastNameLabel" runat="server" Text="Last Name" /> <asp:Literal id="LastName" runat="server" /></div>
<div><asp:Literal id="EmailAddressLabel" runat="server" Text="Email Address" /> <asp:Literal id="EmailAddress" runat="server" /></div>
<div><asp:Literal id="RoleLabel" runat="server" Text="Role" /> <asp:Literal id="Role" runat="server" /></div>
</rc:UsersRecordControl>
<div><uc:ThemeButton id="OKButton" runat="server" Button-Text="OK" /> <uc:ThemeButton id="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
