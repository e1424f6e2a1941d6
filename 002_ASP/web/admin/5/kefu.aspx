<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_5_kefu" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>在线客服</title></head>
<body>
<form id="form1" runat="server">
<p><a href="kefus.aspx">添加客服</a></p>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false" OnItemDataBound="data1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="s_lb" HeaderText="类型" />
<asp:BoundColumn DataField="s_mc" HeaderText="名称" />
<asp:BoundColumn DataField="s_details" HeaderText="帐号" />
<asp:BoundColumn DataField="addtime" HeaderText="时间" />
<asp:TemplateColumn><ItemTemplate><a href="kefus.aspx?Id=<%# Eval("id") %>">编辑</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>没有客服</td></tr></table>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
<p><asp:Button ID="btn_del" runat="server" Text="删除选中" OnClick="LinkButton1_Click" /></p>
</form>
</body>
</html>
