<%@ Control Language="C#" AutoEventWireup="false" Inherits="buglog.UI.Pagination" %>
<div>
<asp:ImageButton ID="_FirstPage" runat="server" AlternateText="First" ToolTip="First page" CausesValidation="false" />
<asp:ImageButton ID="_PreviousPage" runat="server" AlternateText="Previous" ToolTip="Previous page" CausesValidation="false" />
Page <asp:TextBox ID="_CurrentPage" runat="server" Columns="3" /> of <asp:Label ID="_TotalPages" runat="server" />
<asp:ImageButton ID="_NextPage" runat="server" AlternateText="Next" ToolTip="Next page" CausesValidation="false" />
<asp:ImageButton ID="_LastPage" runat="server" AlternateText="Last" ToolTip="Last page" CausesValidation="false" />
Page size <asp:TextBox ID="_PageSize" runat="server" Columns="3" />
<asp:LinkButton ID="_PageSizeButton" runat="server" Text="Go" CausesValidation="false" />
Items: <asp:Label ID="_TotalItems" runat="server" />
</div>
