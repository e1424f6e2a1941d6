<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_uedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑管理员</title></head>
<body>
<form id="form1" runat="server">
<p>编号：<asp:Label ID="lab_id" runat="server" Text="0" /><asp:Label ID="lab_state" runat="server" Visible="false" /></p>
<p>帐号：<asp:TextBox ID="s_mc" runat="server" /></p>
<p>密码：<asp:TextBox ID="s_mm" runat="server" TextMode="Password" />（添加时必填，修改时不填则不变）</p>
<p>类型：<asp:RadioButtonList ID="s_lb" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="0">普通管理员</asp:ListItem><asp:ListItem Value="1">超级管理员</asp:ListItem></asp:RadioButtonList></p>
<p>允许登录的IP：<asp:TextBox ID="s_ip" runat="server" />（不填则不限）</p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /> <a href="umanage.aspx">返回列表</a></p>
</form>
</body>
</html>
