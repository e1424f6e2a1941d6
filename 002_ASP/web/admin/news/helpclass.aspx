<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_news_helpclass" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>热门搜索</title></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowEditing="GridView1_RowEditing" OnRowUpdating="GridView1_RowUpdating"
 OnRowCancelingEdit="GridView1_RowCancelingEdit" OnRowCreated="GridView1_RowCreated">
<Columns>
<asp:TemplateField HeaderText="编号"><ItemTemplate><asp:Label ID="inf_Id" runat="server" Text='<%# Eval("id") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="选择"><ItemTemplate><asp:CheckBox ID="gcheck" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="关键词"><ItemTemplate><%# Eval("title") %></ItemTemplate>
<EditItemTemplate><asp:TextBox ID="mc" runat="server" Text='<%# Eval("title") %>' /></EditItemTemplate></asp:TemplateField>
<asp:CommandField ShowEditButton="true" EditText="编辑" UpdateText="更新" CancelText="取消" />
</Columns>
</asp:GridView>
<p><asp:LinkButton ID="LinkButton1" runat="server" Text="删除选中" OnClick="LinkButton1_Click" /></p>
<p>新关键词 <asp:TextBox ID="s_mc" runat="server" /> <asp:Button ID="Button4" runat="server" Text="添加" OnClick="Button4_Click" /></p>
</form>
</body>
</html>
