<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.SignOut" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/Shared/Header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Shared/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/Shared/Footer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ThemeButton" Src="~/Shared/ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Sign Out</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<BC:ScrollCoordinates ID="ScrollCoordinates" runat="server" />
<BC:BasePageSettings ID="PageSettings" runat="server" />
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePageMethods="true" />
<uc:Header ID="PageHeader" runat="server" />
<uc:Menu ID="MenuV" runat="server" />
<Compat:ValidationSummary ID="ValidationSummary1" runat="server" />
<h2><asp:Literal ID="DialogTitle" runat="server" Text="Sign Out" /></h2>
<p><asp:Label ID="SignOutMessage" runat="server" Text="You have been signed out." /></p>
<p><uc:ThemeButton ID="ForgetSignInButton" runat="server" Button-Text="Forget my sign-in" Button-CausesValidation="false" /> <uc:ThemeButton ID="OKButton" runat="server" Button-Text="OK" Button-CausesValidation="false" /></p>
<uc:Footer ID="PageFooter" runat="server" />
</form>
</body>
</html>
