<%@ Page Language="C#" AutoEventWireup="true" Inherits="BrineRio.Install.index" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商城安装向导</title>
    <style type="text/css">
        body { font-size: 12px; font-family: Arial; }
        .box { width: 640px; margin: 20px auto; border: 1px solid #ccc; padding: 10px; }
        td { padding: 3px; }
    </style>
</head>
<body>
<form id="form1" runat="server">
<div class="box">
    <h2>商城安装向导</h2>
    <asp:Panel ID="Panel_1" runat="server">
        <h3>许可协议</h3>
        <p>欢迎使用本商城系统。继续安装即表示您同意本软件的使用协议。</p>
    </asp:Panel>
    <asp:Panel ID="Panel_6" runat="server" Visible="false">
        <h3>安装环境检测</h3>
        <p>下一步将检查网站文件夹和配置文件的写入权限。</p>
    </asp:Panel>
    <asp:Panel ID="Panel_2" runat="server" Visible="false">
        <h3>环境检测结果</h3>
        <table>
            <tr><td>Bin</td><td><asp:Label ID="lbBin" runat="server" /></td></tr>
            <tr><td>Config</td><td><asp:Label ID="lbConfig" runat="server" /></td></tr>
            <tr><td>Html</td><td><asp:Label ID="lbHtml" runat="server" /></td></tr>
            <tr><td>Images</td><td><asp:Label ID="lbImages" runat="server" /></td></tr>
            <tr><td>Temp</td><td><asp:Label ID="lbTemp" runat="server" /></td></tr>
            <tr><td>Template</td><td><asp:Label ID="lbTemplate" runat="server" /></td></tr>
            <tr><td>UploadFile</td><td><asp:Label ID="lbUploadFile" runat="server" /></td></tr>
            <tr><td>Install</td><td><asp:Label ID="lbInstall" runat="server" /></td></tr>
            <tr><td>DataBase</td><td><asp:Label ID="lbDataBase" runat="server" /></td></tr>
            <tr><td>Web.Config</td><td><asp:Label ID="lbWeb" runat="server" /></td></tr>
            <tr><td>BrineRio.Config</td><td><asp:Label ID="lbBrineRio" runat="server" /></td></tr>
            <tr><td>JMail</td><td><asp:Label ID="lbJmail" runat="server" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="Panel_5" runat="server" Visible="false">
        <h3>远程验证</h3>
        <p><asp:Label ID="lbServerVerify" runat="server" /></p>
    </asp:Panel>
    <asp:Panel ID="Panel_3" runat="server" Visible="false">
        <h3>数据库设置</h3>
        <table>
            <tr><td>数据库类型</td><td><asp:RadioButtonList ID="rblDataBase" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="MsSql" Selected="True">MsSql</asp:ListItem>
                <asp:ListItem Value="Access">Access</asp:ListItem>
            </asp:RadioButtonList></td></tr>
            <tr><td>服务器地址</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
            <tr><td>数据库名</td><td><asp:TextBox ID="TextBox2" runat="server" Text="BrineRio" /></td></tr>
            <tr><td>用户名</td><td><asp:TextBox ID="TextBox3" runat="server" Text="sa" /></td></tr>
            <tr><td>密码</td><td><asp:TextBox ID="TextBox4" runat="server" /></td></tr>
            <tr><td></td><td><asp:Button ID="TestConnect" runat="server" Text="测试连接" OnClick="btnTestDB_Click" CausesValidation="false" />
                <asp:Label ID="lbDBStatus" runat="server" /></td></tr>
            <tr><td>安装数据</td><td><asp:RadioButtonList ID="rblInstallData" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="1" Selected="True">空数据</asp:ListItem>
                <asp:ListItem Value="2">示例数据</asp:ListItem>
            </asp:RadioButtonList></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="Panel_4" runat="server" Visible="false">
        <h3>管理员设置</h3>
        <table>
            <tr><td>虚拟目录</td><td><asp:TextBox ID="txtVirtualPath" runat="server" /></td></tr>
            <tr><td>后台目录</td><td><asp:TextBox ID="txtAdminPath" runat="server" /></td></tr>
            <tr><td>管理员名</td><td><asp:TextBox ID="txtAdminName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtAdminName" ErrorMessage="请输入管理员名" /></td></tr>
            <tr><td>管理员密码</td><td><asp:TextBox ID="txtAdminPass" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtAdminPass" ErrorMessage="请输入密码" /></td></tr>
            <tr><td>电子邮件</td><td><asp:TextBox ID="txtAdminEmail" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtAdminEmail" ErrorMessage="请输入电子邮件" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="Panel_7" runat="server" Visible="false">
        <p><asp:Label ID="lbInstallStatus" runat="server" /></p>
        <table>
            <tr><td>手机</td><td><asp:TextBox ID="tbPhone" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="tbPhone" ErrorMessage="请输入手机号" /></td></tr>
            <tr><td>QQ</td><td><asp:TextBox ID="tbQQ" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="tbQQ" ErrorMessage="请输入QQ号" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="Panel_8" runat="server" Visible="false">
        <p><asp:Label ID="lbOver" runat="server" /></p>
    </asp:Panel>
    <p>
        <asp:Button ID="NextStep" runat="server" Text="同意协议，下一步" OnClick="btnStep1_Click" CausesValidation="false" />
        <asp:Button ID="NextStep_6" runat="server" Text="开始检测" OnClick="btnStep6_Click" Visible="false" CausesValidation="false" />
        <asp:Button ID="NextStep_2" runat="server" Text="下一步" OnClick="btnStep2_Click" Visible="false" CausesValidation="false" />
        <asp:Button ID="NextStep_5" runat="server" Text="跳过验证" OnClick="btnStep5_Click" Visible="false" CausesValidation="false" />
        <asp:Button ID="NextStep_3" runat="server" Text="下一步" OnClick="btnStep3_Click" Visible="false" CausesValidation="false" />
        <asp:Button ID="NextStep_4" runat="server" Text="开始安装" OnClick="btnStep4_Click" Visible="false" />
        <asp:Button ID="NextStep_7" runat="server" Text="完成" OnClick="btnStep7_Click" Visible="false" />
        <input type="button" id="NextStep_8" runat="server" value="进入后台" visible="false" />
    </p>
</div>
</form>
</body>
</html>
