<%@ Page Language="C#" AutoEventWireup="true" Inherits="member_CallBack_ReturnPage_Ips" %>
