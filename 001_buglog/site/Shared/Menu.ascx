<%@ Control Language="C#" AutoEventWireup="false" Inherits="buglog.UI.Menu" %>
<div>
<a href="../BugsTrace/ShowBugsTraceTablePage.aspx">Bugs</a> |
<a href="../BugsTrace/EditBugsTraceTablePage.aspx">Edit Bugs</a> |
<a href="../BugsTrace/SelectEditBugsTracePage.aspx">Bugs One by One</a> |
<a href="../BugsTrace/SearchEditBugsTracePage.aspx">Search and Edit Bugs</a> |
<a href="../BugsTrace/BugsTraceWebReport.aspx">Bug Report</a> |
<a href="../Users/ShowUsersTablePage.aspx">Users</a> |
<a href="../Users/EditUsersTablePage.aspx">Edit Users</a> |
<a href="../Users/SelectEditUsersPage.aspx">Users One by One</a> |
<a href="../Users/UsersWebReport.aspx">User Report</a> |
<a href="../Roles/ShowRolesTablePage.aspx">Roles</a> |
<a href="../Roles/SelectEditRolesPage.aspx">Roles One by One</a>
</div>
