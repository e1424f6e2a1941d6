<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_shop_umanage" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员列表</title></head>
<body>
<form id="form1" runat="server">
<p><asp:DropDownList ID="dropAddPurview" runat="server">
<asp:ListItem Value="u.username">用户名</asp:ListItem><asp:ListItem Value="u.email">邮箱</asp:ListItem><asp:ListItem Value="u.name">姓名</asp:ListItem><asp:ListItem Value="u.phone">手机</asp:ListItem>
</asp:DropDownList> <asp:TextBox ID="txtkey" runat="server" /> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /><asp:Label ID="LAB_WHERE" runat="server" Visible="false" /></p>
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="username" HeaderText="用户名" />
<asp:BoundColumn DataField="uname" HeaderText="等级" />
<asp:BoundColumn DataField="email" HeaderText="邮箱" />
<asp:BoundColumn DataField="money1" HeaderText="余额" />
<asp:BoundColumn DataField="money2" HeaderText="累计消费" />
<asp:BoundColumn DataField="score" HeaderText="积分" />
<asp:BoundColumn DataField="state" HeaderText="审核" />
<asp:BoundColumn DataField="addtime" HeaderText="注册时间" />
<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="id" DataNavigateUrlFormatString="uedit.aspx?Id={0}" HeaderText="编辑" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>没有会员</td></tr></table>
<asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="Button2_Click" />
<asp:Button ID="Button3" runat="server" Text="审核选中" OnClick="Button3_Click" />
<webdiyer:AspNetPager ID="Pager1" runat="server" PageSize="10" OnPageChanging="Pager1_PageChanging" />
</form>
</body>
</html>
