<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Admin.Report_Delivery_Export" %>
