<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>菜单</title>
<base target="main" />
<script>function showHide(id) { var o = document.getElementById(id); o.style.display = o.style.display == 'none' ? 'block' : 'none'; }</script>
</head>
<body>
<dl><dt><b>系统设置</b></dt><dd><ul>
<li><a href="system/default.aspx">后台首页</a></li>
<li><a href="system/config.aspx">网站设置</a></li>
<li><a href="system/banktype.aspx">支付帐号</a></li>
<li><a href="system/createIndexHtml.aspx">生成首页静态</a></li>
<li><a href="system/umanage.aspx">管理员列表</a></li>
<li><a href="system/uedit.aspx">添加管理员</a></li>
<li><a href="system/pwdedit.aspx">修改密码</a></li>
<li><a href="95shop.aspx" target="_top">刷新后台</a> <a href="top.aspx" target="top">顶栏</a> <a href="left.aspx" target="_self">菜单</a></li>
<li><a href="login.aspx" target="_top">登录</a> <a href="exit.aspx" target="_top">退出</a></li>
</ul></dd></dl>
<dl><dt><b>商品管理</b></dt><dd><ul>
<li><a href="shop/cpedit.aspx">添加商品</a></li>
<li><a href="shop/cpmanage.aspx">上架商品</a></li>
<li><a href="shop/cpmanages.aspx">下架商品</a></li>
<li><a href="base/cpmanage.aspx">商品分类</a></li>
<li><a href="base/cpedit.aspx">添加分类</a></li>
<li><a href="shop/taomanage.aspx">套餐列表</a></li>
<li><a href="shop/taoedit.aspx">添加套餐</a></li>
<li><a href="shop/dialog.aspx?lb=0&amp;Id=0" target="_blank">商品选择</a> <a href="shop/productselect.aspx">列表</a></li>
<li><a href="pic/upload.aspx">上传图片</a></li>
</ul></dd></dl>
<dl><dt><b>订单管理</b></dt><dd><ul>
<li><a href="shop/omanage.aspx">全部订单</a></li>
<li><a href="shop/omanage.aspx?ty=0&amp;Id=000">未付款</a></li>
<li><a href="shop/omanage.aspx?ty=0&amp;Id=100">待发货</a></li>
<li><a href="shop/omanage.aspx?ty=0&amp;Id=110">已发货</a></li>
<li><a href="shop/omanage.aspx?ty=0&amp;Id=111">已完成</a></li>
<li><a href="shop/pay.aspx">充值记录</a></li>
</ul></dd></dl>
<dl><dt><b>会员管理</b></dt><dd><ul>
<li><a href="shop/umanage.aspx">会员列表</a></li>
<li><a href="system/ulManage.aspx">会员等级</a></li>
</ul></dd></dl>
<dl><dt><b>新闻与帮助</b></dt><dd><ul>
<li><a href="news/manage.aspx">新闻列表</a></li>
<li><a href="news/edit.aspx">添加新闻</a></li>
<li><a href="base/nmanage.aspx">新闻栏目</a></li>
<li><a href="base/nedit.aspx">添加新闻栏目</a></li>
<li><a href="base/cmanage.aspx">帮助栏目</a></li>
<li><a href="base/cedit.aspx">添加帮助栏目</a></li>
<li><a href="company/cadd.aspx">添加帮助页</a></li>
<li><a href="news/fb.aspx">留言反馈</a></li>
<li><a href="news/helpclass.aspx">热门搜索</a></li>
</ul></dd></dl>
<dl><dt><b>广告与首页</b></dt><dd><ul>
<li><a href="5/admanage.aspx">广告列表</a></li>
<li><a href="5/adedit.aspx">添加广告</a></li>
<li><a href="system/indexad.aspx">首页广告位</a></li>
<li><a href="system/indexada.aspx?lb=a">广告位A</a> <a href="system/indexadb.aspx?lb=c">广告位C</a></li>
<li><a href="5/indexmanage.aspx">首页分类块</a></li>
<li><a href="5/indexedit.aspx">添加分类块</a></li>
<li><a href="system/lmanage.aspx">友情链接</a></li>
<li><a href="system/ledit.aspx">添加链接</a></li>
<li><a href="5/kefu.aspx">在线客服</a></li>
<li><a href="5/kefus.aspx">添加客服</a></li>
<li><a href="base/pmanage.aspx">图片分类</a></li>
<li><a href="base/pedit.aspx">添加图片分类</a></li>
</ul></dd></dl>
<dl><dt><b>从列表打开的页面</b></dt><dd><ul>
<li><a href="shop/odetail.aspx">订单详情</a> <a href="shop/oedit.aspx">发货</a> <a href="shop/op.aspx">评价</a></li>
<li><a href="shop/uedit.aspx">会员编辑</a> <a href="news/view.aspx">新闻预览</a> <a href="news/fbview.aspx">留言回复</a></li>
<li><a href="company/cedit.aspx">帮助页编辑</a> <a href="pic/picdel.aspx">删除缩略图</a></li>
</ul></dd></dl>
<b>帮助页面</b>
<%= disglelist %>
</body>
</html>
