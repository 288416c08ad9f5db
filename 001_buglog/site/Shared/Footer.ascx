<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.Footer" %>
<hr /><div><asp:Literal ID="_Copyright" runat="server" Text="Bug Log" /></div>
