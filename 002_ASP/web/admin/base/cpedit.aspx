<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_base_cpedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑商品分类</title></head>
<body>
<form id="form1" runat="server">
<p>编号：<asp:Label ID="lab_id" runat="server" /></p>
<p>所属分类：<asp:DropDownList ID="s_lb" runat="server" /></p>
<p>分类名称：<asp:TextBox ID="s_mc" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="s_mc" ErrorMessage="请填写分类名称" /></p>
<p>排序：<asp:TextBox ID="sort" runat="server" Text="0" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /> <a href="cpmanage.aspx">返回分类</a></p>
</form>
</body>
</html>
