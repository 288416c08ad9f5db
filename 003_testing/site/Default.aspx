<%@ Page Language="C#" %>
<%-- The start page: opens the list of bugs. --%>
<% Response.Redirect("~/BugsSummary/ShowBugsSummaryTablePage.aspx"); %>
