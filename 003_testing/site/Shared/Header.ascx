<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.Header" %>
<%-- The site has no images: the dividers, the language button and the sign-in image stay hidden (the link signs in/out). --%>
<div>
<asp:HyperLink id="_SkipNavigationLinks" runat="server" NavigateUrl="#StartOfPageContent" Text="Skip navigation links" />
<asp:Image id="_PageHeader__Logo" runat="server" AlternateText="testing" Visible="false" />
<asp:Image id="_LeftImage" runat="server" AlternateText="" Visible="false" />
<asp:ImageButton id="_SignInBarSetLanguageButton" runat="server" style="display:none" AlternateText="Language" CausesValidation="false" Visible="false" />
<asp:Image id="_Divider1" runat="server" style="display:none" AlternateText="|" Visible="false" />
<asp:Label id="_UserStatusLbl" runat="server" />
<asp:Image id="_Divider2" runat="server" style="display:none" AlternateText="|" Visible="false" />
<asp:ImageButton id="_SIOImage" runat="server" style="display:none" CausesValidation="false" />
<asp:LinkButton id="_SignIn" runat="server" CausesValidation="false" />
<asp:Image id="_Divider3" runat="server" style="display:none" AlternateText="|" Visible="false" />
<asp:Image id="_SignInBarPrintButton" runat="server" AlternateText="Print" Visible="false" onclick="window.print();" />
</div>
<hr />
