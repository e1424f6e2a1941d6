<%@ Page Language="C#" AutoEventWireup="true" Inherits="passport_address" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/passport/left.ascx" TagName="left" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>收货地址</title></head>
<body>
<uc:header ID="Header1" runat="server" />
<uc:left ID="Passport_left1" runat="server" />
<form id="form1" runat="server">
<asp:DataGrid ID="data1" runat="server" AutoGenerateColumns="false" OnItemDataBound="data1_ItemDataBound" OnDeleteCommand="data1_DeleteCommand">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="name" HeaderText="收货人" />
<asp:BoundColumn DataField="phone" HeaderText="手机" />
<asp:BoundColumn DataField="tel" HeaderText="电话" />
<asp:TemplateColumn HeaderText="地区"><ItemTemplate><%# Eval("dq1") %> <%# Eval("dq2") %> <%# Eval("dq3") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="address" HeaderText="地址" />
<asp:BoundColumn DataField="code" HeaderText="邮编" />
<asp:BoundColumn DataField="state" HeaderText="默认" />
<asp:ButtonColumn CommandName="Delete" Text="删除" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="addressedit.aspx?Id={0}" />
</Columns>
</asp:DataGrid>
<table><tr id="nodata1" runat="server"><td>暂无收货地址</td></tr></table>
<p><a href="addressedit.aspx">新增收货地址</a></p>
</form>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
