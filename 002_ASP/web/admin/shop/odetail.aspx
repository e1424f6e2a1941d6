<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_odetail" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>订单详情</title>
<script>
// lb 1 发货(oedit), 2 收货确认并评价(op)
function fhMessageBox(lb, id) { window.open('dialog.aspx?lb=' + lb + '&Id=' + id, 'dialog', 'width=700,height=500'); }
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="omanage.aspx">返回订单列表</a></p>
<p>编号：<asp:Label ID="lab_id" runat="server" /> 订单号：<asp:Label ID="ono" runat="server" /> 买家：<asp:Label ID="buyer" runat="server" /></p>
<p>收货人：<asp:Label ID="name" runat="server" /> 地址：<asp:Label ID="address1" runat="server" /> 邮编：<asp:Label ID="code" runat="server" />
电话：<asp:Label ID="tel" runat="server" /> 手机：<asp:Label ID="phone" runat="server" /></p>
<p>付款方式：<asp:Label ID="payment" runat="server" /> 配送方式：<asp:Label ID="ship" runat="server" /> 备注：<asp:Label ID="bz" runat="server" /></p>
<p>状态：<asp:Label ID="state" runat="server" /></p>
<p><asp:Label ID="time1" runat="server" /> <asp:Label ID="time2" runat="server" /> <asp:Label ID="time3" runat="server" /> <asp:Label ID="time4" runat="server" /></p>
<p>发货信息：<%= fh_list %></p>
<asp:DataGrid ID="RichData1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pid" HeaderText="商品编号" />
<asp:BoundColumn DataField="pname" HeaderText="商品" />
<asp:BoundColumn DataField="pbz" HeaderText="包装" />
<asp:BoundColumn DataField="psl" HeaderText="数量" />
<asp:BoundColumn DataField="pjg" HeaderText="单价" />
<asp:BoundColumn DataField="moneys" HeaderText="小计" />
<asp:BoundColumn DataField="pa" HeaderText="评分1" />
<asp:BoundColumn DataField="pb" HeaderText="评分2" />
<asp:BoundColumn DataField="pc" HeaderText="评分3" />
<asp:BoundColumn DataField="pvalue" HeaderText="评价" />
</Columns>
</asp:DataGrid>
<p>订单金额：<asp:TextBox ID="moneys" runat="server" /> <asp:Button ID="btn_tz" runat="server" Text="调整金额" OnClick="btn_tz_Click" /></p>
<p><asp:Button ID="Button1" runat="server" Text="手工付款" OnClick="Button1_Click" /> <%= btn_ok3 %> <%= btn_ok4 %></p>
</form>
</body>
</html>
