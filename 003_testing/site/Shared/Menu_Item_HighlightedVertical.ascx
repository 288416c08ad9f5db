<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.Menu_Item_HighlightedVertical" %>
<div><b><asp:LinkButton id="_Button" runat="server" CausesValidation="false" /></b></div>
