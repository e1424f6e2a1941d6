<%@ Application ClassName="ShopApplication" Inherits="ASP.global_asax" %>
