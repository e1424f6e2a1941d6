<%@ Page Language="C#" AutoEventWireup="true" Inherits="install_Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装</title></head>
<body>
<form id="form1" runat="server">
<h1>网上商城安装</h1>
<p>根目录写入：<asp:Label ID="Obj_Write" runat="server" /></p>
<p>attached目录写入：<asp:Label ID="Obj_Write2" runat="server" /></p>
<p>数据库服务器：<asp:TextBox ID="dataip" runat="server" Text="127.0.0.1,14330" /></p>
<p>数据库名：<asp:TextBox ID="dataname" runat="server" /></p>
<p>数据库用户：<asp:TextBox ID="datauser" runat="server" /></p>
<p>数据库密码：<asp:TextBox ID="datapass" runat="server" /></p>
<p>管理员帐号：<asp:TextBox ID="username" runat="server" /></p>
<p>管理员密码：<asp:TextBox ID="password" runat="server" /></p>
<p>网站地址：<asp:TextBox ID="domain" runat="server" Text="http://127.0.0.1:8080/" />（以/结尾）</p>
<p><asp:CheckBox ID="wurl" runat="server" Text="启用URL重写" /> 扩展名：<asp:TextBox ID="ext" runat="server" Text="aspx" /></p>
<p><asp:Button ID="btn3" runat="server" Text="安装" OnClick="btn3_Click" /></p>
</form>
</body>
</html>
