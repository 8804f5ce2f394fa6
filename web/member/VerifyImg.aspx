<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Member.VerifyImg" %>
