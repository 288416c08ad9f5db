<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.SignOut" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Sign Out</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<h3><asp:Literal id="DialogTitle" runat="server" Text="Sign Out" /></h3>
<div><asp:Label id="SignOutMessage" runat="server" Text="You have been signed out." /></div>
<div><uc:ThemeButton id="ForgetSignInButton" runat="server" Button-Text="Forget me" Button-CausesValidation="false" /> <uc:ThemeButton id="OKButton" runat="server" Button-Text="OK" Button-CausesValidation="false" /></div>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
