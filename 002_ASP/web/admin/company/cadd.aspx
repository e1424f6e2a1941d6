<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="admin_company_cadd" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加帮助页面</title></head>
<body>
<form id="form1" runat="server">
<p><a href="../base/cmanage.aspx">帮助栏目</a></p>
<p>栏目 <asp:DropDownList ID="s_lb" runat="server" /></p>
<p>标题 <asp:TextBox ID="s_mc" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="s_mc" ErrorMessage="请填写标题" /></p>
<p>内容<br /><textarea id="s_details" runat="server" cols="80" rows="15"></textarea></p>
<p><asp:Button ID="btn_ok" runat="server" Text="添加" OnClick="btn_ok_Click" /></p>
</form>
</body>
</html>
