<%@ Control Language="C#" AutoEventWireup="false" Inherits="testing.UI.Menu" %>
<%@ Register TagPrefix="mi" TagName="Menu_ItemVertical" Src="Menu_ItemVertical.ascx" %>
<%@ Register TagPrefix="mi" TagName="Menu_Item_HighlightedVertical" Src="Menu_Item_HighlightedVertical.ascx" %>
<%-- The item of the current page is shown highlighted. --%>
<div>
<mi:Menu_ItemVertical id="_BugsSummaryMenuItem" runat="server" Button-Text="Bugs Summary" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/BugsSummary/ShowBugsSummaryTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_BugsSummaryMenuItemHilited" runat="server" Button-Text="Bugs Summary" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/BugsSummary/ShowBugsSummaryTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_ItemVertical id="_Submit_BugMenuItem" runat="server" Button-Text="Submit Bug" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/BugsSummary/AddBugsSummaryPage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_Submit_BugMenuItemHilited" runat="server" Button-Text="Submit Bug" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/BugsSummary/AddBugsSummaryPage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_ItemVertical id="_Web_ReportMenuItem" runat="server" Button-Text="Web Report" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/BugsSummary/BugsSummaryWebReport.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_Web_ReportMenuItemHilited" runat="server" Button-Text="Web Report" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/BugsSummary/BugsSummaryWebReport.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_ItemVertical id="_UsersMenuItem" runat="server" Button-Text="Users" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/Users/ShowUsersTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_UsersMenuItemHilited" runat="server" Button-Text="Users" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/Users/ShowUsersTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_ItemVertical id="_Add_UserMenuItem" runat="server" Button-Text="Add User" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/Users/AddUsersPage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_Add_UserMenuItemHilited" runat="server" Button-Text="Add User" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/Users/AddUsersPage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_ItemVertical id="_Roles1MenuItem" runat="server" Button-Text="Roles" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/Roles/ShowRolesTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_Roles1MenuItemHilited" runat="server" Button-Text="Roles" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/Roles/ShowRolesTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_ItemVertical id="_RolesMenuItem" runat="server" Button-Text="Add Role" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/Roles/AddRolesPage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_RolesMenuItemHilited" runat="server" Button-Text="Add Role" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/Roles/AddRolesPage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_ItemVertical id="_StatusMenuItem" runat="server" Button-Text="Status" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/Status/ShowStatusTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_StatusMenuItemHilited" runat="server" Button-Text="Status" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/Status/ShowStatusTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_ItemVertical id="_PriorityLevelMenuItem" runat="server" Button-Text="Priority Level" Visible='<%# !Request.AppRelativeCurrentExecutionFilePath.Equals("~/PriorityLevel/ShowPriorityLevelTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
<mi:Menu_Item_HighlightedVertical id="_PriorityLevelMenuItemHilited" runat="server" Button-Text="Priority Level" Visible='<%# Request.AppRelativeCurrentExecutionFilePath.Equals("~/PriorityLevel/ShowPriorityLevelTablePage.aspx", StringComparison.OrdinalIgnoreCase) %>' />
</div>
