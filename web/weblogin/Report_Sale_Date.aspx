<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Report_Sale_Date" %>
