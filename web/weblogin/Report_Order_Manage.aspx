<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Report_Order_Manage" %>
