<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.ThemeButton" %>
<asp:LinkButton ID="_Button" runat="server" />
