<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.EditUsersPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.EditUsersPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Edit Users" /></title></head>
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
<div><asp:Literal id="UsersTitle" runat="server" Text="Users" /></div>
<div><asp:Literal id="RegistrationDateLabel" runat="server" Text="Registration Date" /> <asp:TextBox id="RegistrationDate" runat="server" /> <app:CalendarExtendarClass id="RegistrationDateCalendarExtender" runat="server" /> <Sample:RequiredFieldValidator id="RegistrationDateRequiredFieldValidator" runat="server" ControlToValidate="RegistrationDate" ErrorMessage="Registration Date is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="RegistrationDateTextBoxMaxLengthValidator" runat="server" ControlToValidate="RegistrationDate" MaxLength="20" ErrorMessage="Registration Date is too long (at most 20 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="UserNameLabel" runat="server" Text="User Name" /> <asp:TextBox id="UserName1" runat="server" /> <Sample:RequiredFieldValidator id="UserName1RequiredFieldValidator" runat="server" ControlToValidate="UserName1" ErrorMessage="User Name is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="UserName1TextBoxMaxLengthValidator" runat="server" ControlToValidate="UserName1" MaxLength="25" ErrorMessage="User Name is too long (at most 25 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="PasswordLabel" runat="server" Text="Password" /> <asp:TextBox id="Password" runat="server" /> <Sample:RequiredFieldValidator id="PasswordRequiredFieldValidator" runat="server" ControlToValidate="Password" ErrorMessage="Password is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="PasswordTextBoxMaxLengthValidator" runat="server" ControlToValidate="Password" MaxLength="25" ErrorMessage="Password is too long (at most 25 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="FirstNameLabel" runat="server" Text="First Name" /> <asp:TextBox id="FirstName" runat="server" /> <Sample:RequiredFieldValidator id="FirstNameRequiredFieldValidator" runat="server" ControlToValidate="FirstName" ErrorMessage="First Name is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="FirstNameTextBoxMaxLengthValidator" runat="server" ControlToValidate="FirstName" MaxLength="25" ErrorMessage="First Name is too long (at most 25 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="LastNameLabel" runat="server" Text="Last Name" /> <asp:TextBox id="LastName" runat="server" /> <Sample:RequiredFieldValidator id="LastNameRequiredFieldValidator" runat="server" ControlToValidate="LastName" ErrorMessage="Last Name is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="LastNameTextBoxMaxLengthValidator" runat="server" ControlToValidate="LastName" MaxLength="25" ErrorMessage="Last Name is too long (at most 25 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="EmailAddressLabel" runat="server" Text="Email Address" /> <asp:TextBox id="EmailAddress" runat="server" /> <Sample:RequiredFieldValidator id="EmailAddressRequiredFieldValidator" runat="server" ControlToValidate="EmailAddress" ErrorMessage="Email Address is required." Text="*" Display="Dynamic" /> <BaseClasses:TextBoxMaxLengthValidator id="EmailAddressTextBoxMaxLengthValidator" runat="server" ControlToValidate="EmailAddress" MaxLength="30" ErrorMessage="Email Address is too long (at most 30 characters)." Text="*" Display="Dynamic" /></div>
<div><asp:Literal id="RoleLabel" runat="server" Text="Role" /> <asp:DropDownList id="Role" runat="server" /> <Sample:RequiredFieldValidator id="RoleRequiredFieldValidator" runat="server" ControlToValidate="Role" ErrorMessage="Role is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /></div>
</rc:UsersRecordControl>
<div><uc:ThemeButton id="SaveButton" runat="server" Button-Text="Save" /> <uc:ThemeButton id="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
