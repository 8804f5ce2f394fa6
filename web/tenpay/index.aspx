<%@ Page Language="C#" AutoEventWireup="false" Inherits="tenpay.index" %>
