<%@ Page Language="C#" AutoEventWireup="false" Inherits="tenpay.show_url" %>
