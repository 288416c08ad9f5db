<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.SignIn_Control" %>
<table>
<tr><td>User name</td><td><asp:TextBox id="_UserName" runat="server" MaxLength="25" /></td></tr>
<tr><td>Password</td><td><asp:TextBox id="_Password" runat="server" TextMode="Password" MaxLength="25" /></td></tr>
<tr><td></td><td><asp:CheckBox id="_RememberUserName" runat="server" Text="Remember my user name" /></td></tr>
<tr><td></td><td><asp:CheckBox id="_RememberPassword" runat="server" Text="Remember my password" /></td></tr>
</table>
