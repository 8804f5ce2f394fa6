<%@ Control Language="C#" %>
<script type="text/javascript" src="js/admin.js"></script>
