<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_taomanage" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>套餐列表</title></head>
<body>
<form id="form1" runat="server">
<p><a href="taoedit.aspx">添加套餐</a></p>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="s_mc" HeaderText="套餐名称" />
<asp:BoundColumn DataField="pid" HeaderText="商品编号" />
<asp:BoundColumn DataField="pjg" HeaderText="套餐价" />
<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="id" DataNavigateUrlFormatString="taoedit.aspx?Id={0}" HeaderText="编辑" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>没有套餐</td></tr></table>
<asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" />
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
</body>
</html>
