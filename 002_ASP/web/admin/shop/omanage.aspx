<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_omanage" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>订单列表</title></head>
<body>
<form id="form1" runat="server">
<p><a href="omanage.aspx">全部</a> | <a href="omanage.aspx?ty=0">普通订单</a> |
<a href="omanage.aspx?ty=0&amp;Id=000">未付款</a> | <a href="omanage.aspx?ty=0&amp;Id=100">待发货</a> |
<a href="omanage.aspx?ty=0&amp;Id=110">已发货</a> | <a href="omanage.aspx?ty=0&amp;Id=111">已完成</a></p>
<p>订单号：<asp:TextBox ID="txtkey" runat="server" /> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click1" /><asp:Label ID="LAB_WHERE" runat="server" Visible="false" /></p>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false" OnItemDataBound="data1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:HyperLinkColumn DataTextField="ono" DataNavigateUrlField="id" DataNavigateUrlFormatString="odetail.aspx?Id={0}" HeaderText="订单号" />
<asp:BoundColumn DataField="oname" HeaderText="收货人" />
<asp:BoundColumn DataField="moneys" HeaderText="金额" />
<asp:BoundColumn DataField="payment" HeaderText="付款方式" />
<asp:BoundColumn DataField="ship" HeaderText="配送方式" />
<asp:BoundColumn DataField="oscore" HeaderText="积分" />
<asp:BoundColumn DataField="time1" HeaderText="下单时间" />
<asp:BoundColumn DataField="state" HeaderText="状态" />
<asp:HyperLinkColumn Text="处理" DataNavigateUrlField="id" DataNavigateUrlFormatString="odetail.aspx?Id={0}" HeaderText="处理" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>没有订单</td></tr></table>
<asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="Button2_Click" />
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
</body>
</html>
