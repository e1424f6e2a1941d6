<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_BankManage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>支付帐号</title></head>
<body>
<form id="form1" runat="server">
<asp:DataGrid ID="RichData1" runat="server" AutoGenerateColumns="false" OnItemDataBound="RichData1_ItemDataBound"
 OnEditCommand="RichData1_EditCommand" OnCancelCommand="RichData1_CancelCommand" OnUpdateCommand="RichData1_UpdateCommand">
<%-- 可编辑列用模板: Mono 的 BoundColumn 会把空值以 &nbsp; 填入编辑框 --%>
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" ReadOnly="true" />
<asp:BoundColumn DataField="name" HeaderText="支付方式" ReadOnly="true" />
<asp:EditCommandColumn EditText="编辑" UpdateText="保存" CancelText="取消" HeaderText="操作" />
<asp:TemplateColumn HeaderText="商户号"><ItemTemplate><%# Eval("BankId") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="BankId" runat="server" Text='<%# Eval("BankId") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="密钥"><ItemTemplate><%# Eval("BankKey") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="BankKey" runat="server" Text='<%# Eval("BankKey") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="合作者/帐号"><ItemTemplate><%# Eval("BankPartner") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="BankPartner" runat="server" Text='<%# Eval("BankPartner") %>' /></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
