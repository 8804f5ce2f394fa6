<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Member.Advertisement_Ads_ClickCount" %>
