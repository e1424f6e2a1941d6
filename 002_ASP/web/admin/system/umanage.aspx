<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_umanage" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员列表</title></head>
<body>
<form id="form1" runat="server">
<p><a href="uedit.aspx">添加管理员</a></p>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false" OnItemDataBound="data1_ItemDataBound" OnDeleteCommand="data1_DeleteCommand">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="s_mc" HeaderText="帐号" />
<asp:BoundColumn DataField="ip" HeaderText="最后登录IP" />
<asp:BoundColumn DataField="hits" HeaderText="登录次数" />
<asp:BoundColumn DataField="LoginTime" HeaderText="最后登录" />
<asp:BoundColumn DataField="AddTime" HeaderText="添加时间" />
<asp:BoundColumn DataField="s_lb" HeaderText="类型" />
<asp:ButtonColumn ButtonType="LinkButton" CommandName="Delete" Text="删除" HeaderText="删除" />
<asp:TemplateColumn HeaderText="编辑" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
</body>
</html>
