<%@ Page Language="C#" AutoEventWireup="false" Inherits="testing.UI.LargeListSelector" %>
<%@ Register TagPrefix="sh" TagName="ThemeButton" Src="ThemeButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Select</title></head>
<body id="Body1" runat="server">
<form id="Form1" runat="server">
<asp:ScriptManager id="scriptManager1" runat="server" />
<div><asp:TextBox id="SearchText" runat="server" /> <sh:ThemeButton id="SearchButton" runat="server" Button-Text="Search" Button-CausesValidation="false" /></div>
<table>
<asp:Repeater id="ItemsTableRepeater" runat="server" EnableViewState="false"><ItemTemplate>
<tr><td><asp:HyperLink id="ItemLink" runat="server" /></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<Sample:ValidationSummary id="ValidationSummary1" runat="server" />
</form>
</body>
</html>
