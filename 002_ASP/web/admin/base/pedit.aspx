<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_base_pedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>编辑图片分类</title></head>
<body>
<form id="form1" runat="server">
<p><a href="pmanage.aspx">图片分类</a> <asp:Label ID="lab_id" runat="server" Visible="false" /></p>
<p>名称 <asp:TextBox ID="s_mc" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="s_mc" ErrorMessage="请填写名称" /></p>
<p><asp:Button ID="btn_ok" runat="server" Text="保存" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
