<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_pic_picdel" %>
