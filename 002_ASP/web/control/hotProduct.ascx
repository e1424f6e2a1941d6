<%@ Control Language="C#" AutoEventWireup="true" Inherits="control_hotProduct" %>
<div class="hot"><h3>热销商品</h3>
<asp:Repeater ID="data1" runat="server"><ItemTemplate><div class="hot_pd"><a href="<%# STR.goURL("products", Eval("id").ToString()) %>"><img src="<%# STR.FirstLogo(Eval("s_logo").ToString(), "78_62/") %>" /><%# Eval("s_mc") %></a> 市场价:￥<%# STR.JG(Eval("s_jg1").ToString(), 1) %> 商城价:￥<%# STR.JG(Eval("s_jg").ToString(), 1) %></div></ItemTemplate></asp:Repeater>
</div>
