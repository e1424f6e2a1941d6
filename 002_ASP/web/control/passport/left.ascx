<%@ Control Language="C#" AutoEventWireup="true" Inherits="control_passport_left" %>
<div class="passport_left">
<a href="default.aspx">用户中心首页</a><br />
<a href="order.aspx">我的订单</a><br />
<a href="pinlun.aspx">我的评论</a><br />
<a href="wishlist.aspx">我的收藏</a><br />
<a href="score.aspx">我的积分</a><br />
<a href="ye.aspx">帐户余额</a><br />
<a href="userinfo.aspx">个人资料</a><br />
<a href="password.aspx">修改密码</a><br />
<a href="address.aspx">收货地址</a><br />
<a href="addressedit.aspx">新增收货地址</a><br />
<a href="feedback.aspx">意见反馈</a><br />
<a href="exit.aspx">退出登录</a>
</div>
