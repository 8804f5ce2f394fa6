<%@ Page Language="C#" %>
<%-- 用户信息中心接口的替代页：信息中心（同步登录、退出、改密码到其他应用的服务）在这里无法获得，
     本站已自己完成登录、退出或改密码，这里只把访客送回 ic_url（相对地址从站点根算起）。 --%>
<% string ic_url = Request.QueryString["ic_url"]; Response.Redirect(string.IsNullOrEmpty(ic_url) ? "../../index.aspx" : ic_url.StartsWith("/") || ic_url.Contains("://") ? ic_url : "~/" + ic_url); %>
