<%@ Control Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.PaginationShort" %>
<asp:ImageButton ID="_FirstPage" runat="server" AlternateText="First" CausesValidation="false" />
<asp:ImageButton ID="_PreviousPage" runat="server" AlternateText="Previous" CausesValidation="false" />
<asp:TextBox ID="_CurrentPage" runat="server" Columns="3" /> of <asp:Label ID="_TotalPages" runat="server" />
<asp:ImageButton ID="_NextPage" runat="server" AlternateText="Next" CausesValidation="false" />
<asp:ImageButton ID="_LastPage" runat="server" AlternateText="Last" CausesValidation="false" />
<asp:LinkButton ID="_PageSizeButton" runat="server" Text="Go" CausesValidation="false" />
