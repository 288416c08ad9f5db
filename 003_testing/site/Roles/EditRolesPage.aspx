<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.EditRolesPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.EditRolesPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Edit Roles" /></title></head>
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
<div><asp:Literal id="RolesTitle" runat="server" Text="Roles" /></div>
<div><asp:Literal id="UserIDLabel" runat="server" Text="User" /> <asp:DropDownList id="UserId1" runat="server" /> <app:FvLlsHyperLink id="UserId1FvLlsHyperLink" runat="server" Text="..." Target="_blank" onclick="window.open(this.href, '_blank', 'width=900, height=700, resizable, scrollbars, modal=yes'); return false;" NavigateUrl="~/Shared/LargeListSelector.aspx?Table=Users&amp;Field=UserID&amp;DisplayField=LastName&amp;Target=UserId1" /> <Sample:RequiredFieldValidator id="UserId1RequiredFieldValidator" runat="server" ControlToValidate="UserId1" ErrorMessage="User is required." Text="*" Display="Dynamic" InitialValue="--PLEASE_SELECT--" /> <asp:ImageButton id="UserId1AddRecordLink" runat="server" AlternateText="Add" CausesValidation="false" RedirectUrl="../Users/AddUsersPage.aspx" /></div>
<div><asp:Literal id="RoleLabel" runat="server" Text="Role" /> <asp:DropDownList id="Role" runat="server" /></div>
</rc:RolesRecordControl>
<div><uc:ThemeButton id="SaveButton" runat="server" Button-Text="Save" /> <uc:ThemeButton id="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
