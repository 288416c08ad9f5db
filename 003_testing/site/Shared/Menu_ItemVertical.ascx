<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.Menu_ItemVertical" %>
<div><asp:LinkButton id="_Button" runat="server" CausesValidation="false" /></div>
