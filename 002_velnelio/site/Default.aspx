<%@ Page Language="C#" %>
<% Response.Redirect("~/BugsSummary/ShowBugsSummaryTablePage.aspx"); %>
