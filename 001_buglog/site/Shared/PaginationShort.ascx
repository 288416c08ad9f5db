<%@ Control Language="C#" AutoEventWireup="false" Inherits="buglog.UI.PaginationShort" %>
<div>
<asp:ImageButton ID="_FirstPage" runat="server" AlternateText="First" ToolTip="First" CausesValidation="false" />
<asp:ImageButton ID="_PreviousPage" runat="server" AlternateText="Previous" ToolTip="Previous" CausesValidation="false" />
<asp:TextBox ID="_CurrentPage" runat="server" Columns="3" /> of <asp:Label ID="_TotalPages" runat="server" />
<asp:LinkButton ID="_PageSizeButton" runat="server" Text="Go" CausesValidation="false" />
<asp:ImageButton ID="_NextPage" runat="server" AlternateText="Next" ToolTip="Next" CausesValidation="false" />
<asp:ImageButton ID="_LastPage" runat="server" AlternateText="Last" ToolTip="Last" CausesValidation="false" />
</div>
