<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.RolesWebReport" %>
<%@ Register TagPrefix="rc" Namespace="testing.UI.Controls.RolesWebReport" Assembly="testing" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title><asp:Literal id="PageTitle" runat="server" Text="Roles Web Report" /></title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" EnablePageMethods="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<asp:UpdateProgress id="RolesTableControlUpdateProgress" runat="server" AssociatedUpdatePanelID="RolesTableControlUpdatePanel"><ProgressTemplate>Loading...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel id="RolesTableControlUpdatePanel" runat="server" UpdateMode="Conditional"><ContentTemplate>
<rc:RolesTableControl id="RolesTableControl" runat="server">
<div><asp:Literal id="RolesTitle" runat="server" Text="Roles" /> <asp:Label id="RolesTotalItems" runat="server" /></div>
<table border="1" cellspacing="0" cellpadding="3">
<tr><th><asp:Literal id="RoleLabel1" runat="server" Text="Role" /></th><th><asp:Literal id="UserIDLabel1" runat="server" Text="User" /></th></tr>
<asp:Repeater id="RolesTableControlRepeater" runat="server"><ItemTemplate>
<rc:RolesTableControlRow id="RolesTableControlRow" runat="server"><tr><td><asp:Literal id="Role" runat="server" /></td><td><asp:Literal id="UserId1" runat="server" /></td></tr></rc:RolesTableControlRow>
</ItemTemplate></asp:Repeater>
</table>
</rc:RolesTableControl>
</ContentTemplate></asp:UpdatePanel>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
