<%@ Control Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.Header" %>
<h1><a href="<%= ResolveUrl("~/Default.aspx") %>">velnelio</a></h1>
