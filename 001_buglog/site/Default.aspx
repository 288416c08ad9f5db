<%@ Page Language="C#" %>
<% Response.Redirect("BugsTrace/ShowBugsTraceTablePage.aspx"); %>
