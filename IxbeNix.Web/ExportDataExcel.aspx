<%@ Page Language="C#" Inherits="ExportDataExcel" %>
