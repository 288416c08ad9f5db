<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.Pagination" %>
<div>
<asp:ImageButton id="_FirstPage" runat="server" AlternateText="First" CausesValidation="false" />
<asp:ImageButton id="_PreviousPage" runat="server" AlternateText="Previous" CausesValidation="false" />
Page <asp:TextBox id="_CurrentPage" runat="server" Columns="3" /> of <asp:Label id="_TotalPages" runat="server" />
<asp:ImageButton id="_NextPage" runat="server" AlternateText="Next" CausesValidation="false" />
<asp:ImageButton id="_LastPage" runat="server" AlternateText="Last" CausesValidation="false" />
Page size <asp:TextBox id="_PageSize" runat="server" Columns="3" />
<asp:LinkButton id="_PageSizeButton" runat="server" Text="Go" CausesValidation="false" />
Items: <asp:Label id="_TotalItems" runat="server" />
</div>
