<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台管理</title></head>
<frameset rows="60,*">
  <frame name="top" src="top.aspx" />
  <frameset cols="200,*">
    <frame name="left" src="left.aspx" />
    <frame name="main" src="system/default.aspx" />
  </frameset>
</frameset>
</html>
