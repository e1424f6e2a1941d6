<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_pay" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Assembly="ObtaNia" Namespace="ObtaNia" TagPrefix="obtania" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>充值记录</title></head>
<body>
<form id="form1" runat="server">
<table><tr><td>从</td><td><obtania:DaintyDate ID="BeginTime" runat="server" /></td><td>到</td><td><obtania:DaintyDate ID="EndTime" runat="server" /></td>
<td><asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /><asp:Label ID="LAB_WHERE" runat="server" Visible="false" /></td></tr></table>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:HyperLinkColumn DataTextField="uid" DataNavigateUrlField="uid" DataNavigateUrlFormatString="uedit.aspx?Id={0}" HeaderText="会员" />
<asp:BoundColumn DataField="moneys" HeaderText="金额" />
<asp:BoundColumn DataField="addtime" HeaderText="时间" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>没有充值记录</td></tr></table>
<asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="Button2_Click" />
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
</body>
</html>
