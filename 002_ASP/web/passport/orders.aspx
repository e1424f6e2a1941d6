<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_orders" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>订单详情</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<p>订单号：<asp:Label ID="ono" runat="server" />（编号 <asp:Label ID="lab_id" runat="server" />）　买家：<asp:Label ID="buyer" runat="server" /></p>
<p>收货人：<asp:Label ID="name" runat="server" />　地址：<asp:Label ID="address1" runat="server" />　邮编：<asp:Label ID="code" runat="server" /></p>
<p>电话：<asp:Label ID="tel" runat="server" />　手机：<asp:Label ID="phone" runat="server" /></p>
<p>支付方式：<asp:Label ID="payment" runat="server" />　配送方式：<asp:Label ID="ship" runat="server" />　运费：<asp:Label ID="ships" runat="server" /></p>
<p>备注：<asp:Label ID="bz" runat="server" /></p>
<p><asp:Label ID="time1" runat="server" /> <asp:Label ID="time2" runat="server" /> <asp:Label ID="time3" runat="server" /> <asp:Label ID="time4" runat="server" /></p>
<p>发货信息：<%= fh_list %></p>
<asp:DataGrid ID="RichData1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="pname" HeaderText="商品" />
<asp:BoundColumn DataField="psl" HeaderText="数量" />
<asp:BoundColumn DataField="pjg" HeaderText="单价" />
<asp:BoundColumn DataField="moneys" HeaderText="小计" />
<asp:BoundColumn DataField="pbz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<p>订单总额：<asp:Label ID="moneys" runat="server" /> 元　状态：<asp:Label ID="state" runat="server" /></p>
<p><asp:Button ID="btn_state1" runat="server" Text="用余额支付" Visible="false" OnClick="Button1_Click" />
<asp:Button ID="btn_state2" runat="server" Text="在线支付" Visible="false" OnClick="Button2_Click" />
<asp:Button ID="btn_state3" runat="server" Text="确认收货" Visible="false" OnClick="Button3_Click" /></p>
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
