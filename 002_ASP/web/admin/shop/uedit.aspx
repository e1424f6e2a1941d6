<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_uedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑会员</title></head>
<body>
<form id="form1" runat="server">
<p>编号：<asp:Label ID="lab_id" runat="server" /> 注册：<asp:Label ID="addtime" runat="server" /> 最后登录：<asp:Label ID="logintime" runat="server" />
登录次数：<asp:Label ID="hits" runat="server" /> IP：<asp:Label ID="ip" runat="server" /></p>
<p>用户名：<asp:TextBox ID="username" runat="server" /> 邮箱：<asp:TextBox ID="email" runat="server" /></p>
<p><asp:CheckBox ID="state" runat="server" Text="已审核" /> 等级：<asp:DropDownList ID="ul" runat="server" /></p>
<p>余额：<asp:TextBox ID="Money1" runat="server" /> 积分：<asp:TextBox ID="score" runat="server" /></p>
<p><asp:CheckBox ID="class1_chk" runat="server" Text="重设密码" onclick="document.getElementById('password').style.display = document.getElementById('class1_chk').checked ? '' : 'none'" />
<asp:TextBox ID="password" runat="server" /></p>
<p>姓名：<asp:TextBox ID="name" runat="server" /> 性别：<asp:RadioButtonList ID="sex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:RadioButtonList></p>
<p>电话：<asp:TextBox ID="tel2" runat="server" /> 手机：<asp:TextBox ID="phone" runat="server" /></p>
<p>地区：<input name="cmbProvince" value="<%: cmbProvince %>" /> <input name="cmbCity" value="<%: cmbCity %>" /> <input name="cmbArea" value="<%: cmbArea %>" /></p>
<p>地址：<asp:TextBox ID="address" runat="server" /> 邮编：<asp:TextBox ID="code" runat="server" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /> <a href="umanage.aspx">返回列表</a></p>
</form>
</body>
</html>
