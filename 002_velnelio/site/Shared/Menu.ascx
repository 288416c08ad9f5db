<%@ Control Language="C#" AutoEventWireup="false" Inherits="velnelio.UI.Menu" %>
<asp:SiteMapDataSource ID="MenuSiteMapDataSource" runat="server" ShowStartingNode="false" />
<asp:Repeater ID="MenuItems" runat="server" DataSourceID="MenuSiteMapDataSource">
  <HeaderTemplate><ul></HeaderTemplate>
  <ItemTemplate>
    <li><asp:HyperLink ID="MenuItem" runat="server" NavigateUrl='<%# Eval("Url") %>' Text='<%# Eval("Title") %>' />
      <asp:Repeater ID="SubMenuItems" runat="server" DataSource='<%# ((SiteMapNode)Container.DataItem).ChildNodes %>'>
        <HeaderTemplate>(</HeaderTemplate>
        <ItemTemplate><asp:HyperLink ID="SubMenuItem" runat="server" NavigateUrl='<%# Eval("Url") %>' Text='<%# Eval("Title") %>' /></ItemTemplate>
        <SeparatorTemplate> | </SeparatorTemplate>
        <FooterTemplate>)</FooterTemplate>
      </asp:Repeater>
    </li>
  </ItemTemplate>
  <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
