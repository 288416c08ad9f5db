<%@ Application Language="C#" Inherits="testing.Global" %>
