<%@ Control Language="C#" %>
<script type="text/javascript" src="js/admin.js"></script>
<div style="clear:both;padding:8px;text-align:center;color:#999;font-size:12px">后台管理系统</div>
