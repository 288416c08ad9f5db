<%@ Control Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.Footer" %>
<hr />
<p>velnelio</p>
