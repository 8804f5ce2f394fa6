<%@ Page Language="C#" AutoEventWireup="true" Inherits="member_CallBack_Info_EDMReturnPage_Alipay" %>
