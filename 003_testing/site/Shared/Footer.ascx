<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.Footer" %>
<hr />
<div><asp:Literal id="_Copyright" runat="server" /> <asp:HyperLink id="isd10" runat="server" NavigateUrl="~/Default.aspx" Text="Home" /></div>
