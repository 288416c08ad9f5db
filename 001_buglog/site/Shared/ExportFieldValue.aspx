<%@ Page Language="C#" AutoEventWireup="false" Inherits="buglog.UI.ExportFieldValue" %>
