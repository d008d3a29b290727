<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="menu.aspx.cs" Inherits="CustomerManagement.MenuPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>菜单</title>
</head>
<body>
    <form id="form1" runat="server">
        <h4>客户管理</h4>
        <div id="items2_1" runat="server">
            <a href="main.aspx" target="main">首页</a><br />
            <a href="Customers.aspx" target="main">客户列表</a><br />
            <a href="Customers_Add1.aspx" target="main">添加客户</a><br />
        </div>
        <h4>查询与预约</h4>
        <div id="items3_1" runat="server">
            <a href="advSearch.aspx" target="main">高级查询</a><br />
            <a href="yuyue.aspx" target="main">客户预约</a><br />
        </div>
        <h4>系统</h4>
        <div id="items4_1" runat="server">
            <a href="logout.aspx" target="main">注销</a><br />
        </div>
    </form>
</body>
</html>
