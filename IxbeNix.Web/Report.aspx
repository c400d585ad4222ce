<%@ Page Language="C#" Inherits="Report" %>
