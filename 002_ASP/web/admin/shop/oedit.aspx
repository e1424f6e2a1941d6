<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_oedit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>发货</title></head>
<body>
<form id="form1" runat="server">
<p>订单编号：<asp:Label ID="lab_id" runat="server" /></p>
<p>发货时间：<asp:TextBox ID="kd_sj" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="kd_sj" ErrorMessage="必填" /></p>
<p>物流名称：<asp:TextBox ID="kd_name" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="kd_name" ErrorMessage="必填" /></p>
<p>物流单号：<asp:TextBox ID="kd_no" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="kd_no" ErrorMessage="必填" /></p>
<p>处理客服：<asp:TextBox ID="name" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="name" ErrorMessage="必填" /></p>
<p><asp:Button ID="Button1" runat="server" Text="确认发货" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
