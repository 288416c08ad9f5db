<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.SignIn" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Sign In</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BaseClasses:BasePageSettings id="PageSettings" runat="server" />
<BaseClasses:ScrollCoordinates id="ScrollCoordinates" runat="server" />
<asp:ScriptManager id="scriptManager1" runat="server" EnablePartialRendering="true" />
<uc:Header id="PageHeader" runat="server" />
<table><tr><td valign="top"><uc:Menu id="MenuV" runat="server" /></td><td valign="top">
<h3><asp:Literal id="DialogTitle" runat="server" Text="Sign In" /></h3>
<uc:SignIn_Control id="SignInControl" runat="server" />
<div><uc:ThemeButton id="OKButton" runat="server" Button-Text="OK" /> <uc:ThemeButton id="CancelButton" runat="server" Button-Text="Cancel" Button-CausesValidation="false" /></div>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</td></tr></table>
<uc:Footer id="PageFooter" runat="server" />
</form>
</body>
</html>
