<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.ThemeButton" %>
<asp:LinkButton id="_Button" runat="server" />
