<%@ Page Language="C#" Inherits="Data" %>
