<%@ Control Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.ThemeButton" %>
<asp:LinkButton ID="_Button" runat="server" />
