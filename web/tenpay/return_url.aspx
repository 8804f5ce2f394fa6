<%@ Page Language="C#" AutoEventWireup="false" Inherits="tenpay.return_url" %>
