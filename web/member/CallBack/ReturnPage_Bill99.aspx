<%@ Page Language="C#" AutoEventWireup="true" Inherits="member_CallBack_ReturnPage_Bill99" %>
<!DOCTYPE html>
<html>
<head><title>支付结果</title></head>
<body>
<form id="form1" runat="server"></form>
</body>
</html>
