<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Report_Payment_Export" %>
