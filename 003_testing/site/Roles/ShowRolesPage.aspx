<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.ShowRolesPage" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.ShowRolesPage" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Show Roles" /></title></head>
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
<div><asp:Literal id="UserIDLabel" runat="server" Text="User" /> <asp:LinkButton id="UserId1" runat="server" CausesValidation="false" /></div>
<div><asp:Literal id="RoleLabel" runat="server" Text="Role" /> <asp:Literal id="Role" runat="server" /> <asp:ImageButton id="RolesDialogEditButton" runat="server" AlternateText="Edit" CausesValidation="false" /></div>
</rc:RolesRecordControl>
<div><uc:ThemeButton id="OKButton" runat="server" Button-Text="OK" /> <uc:ThemeButton id="EditButton" runat="server" Button-Text="Edit" Button-CausesValidation="false" /></div>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
