<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_5_kefus" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑客服</title></head>
<body>
<form id="form1" runat="server">
<p><a href="kefu.aspx">客服列表</a> <asp:Label ID="LAB_ID" runat="server" Visible="false" /></p>
<p>类型 <asp:DropDownList ID="s_lb" runat="server">
<asp:ListItem Value="0">QQ</asp:ListItem>
<asp:ListItem Value="1">阿里旺旺</asp:ListItem>
</asp:DropDownList></p>
<p>名称 <asp:TextBox ID="s_mc" runat="server" /></p>
<p>帐号 <asp:TextBox ID="s_details" runat="server" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
