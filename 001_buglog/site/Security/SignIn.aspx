<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.SignIn" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Sign In</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<h1><asp:Literal ID="PageTitle" runat="server" Text="Sign In" /></h1>
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<table>
    <tr><th>User Name</th><td><asp:TextBox ID="UserName" runat="server" MaxLength="25" /></td></tr>
    <tr><th>Password</th><td><asp:TextBox ID="Password" runat="server" MaxLength="25" TextMode="Password" /></td></tr>
    <tr><th></th><td><asp:CheckBox ID="RememberUserName" runat="server" Text="Remember my user name" /></td></tr>
    <tr><th></th><td><asp:CheckBox ID="RememberPassword" runat="server" Text="Remember my password" /></td></tr>
</table>
<p><uc:ThemeButton ID="SignInButton" runat="server" Button-Text="Sign In" /></p>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
