<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_op" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>收货确认并评价</title></head>
<body>
<form id="form1" runat="server">
<p>订单编号：<asp:Label ID="lab_id" runat="server" /></p>
<asp:Repeater ID="data1" runat="server"><ItemTemplate>
<p><%# Eval("s_mc") %> × <%# Eval("psl") %><br />
评分：<select name="a<%# Eval("id") %>"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select>
<select name="b<%# Eval("id") %>"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select>
<select name="c<%# Eval("id") %>"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select>
评价：<input name="d<%# Eval("id") %>" value="<%# HttpUtility.HtmlAttributeEncode(Eval("pvalue").ToString()) %>" size="40" /></p>
</ItemTemplate></asp:Repeater>
<p><asp:Button ID="Button1" runat="server" Text="确认收货并评价" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
