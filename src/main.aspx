<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="main.aspx.cs" Inherits="CustomerManagement.HomePage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>首页</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Label ID="Label1" runat="server"></asp:Label>&nbsp; 电话：<asp:Label ID="Label2" runat="server"></asp:Label>&nbsp; 地址：<asp:Label ID="Label3" runat="server"></asp:Label></p>
        <p><asp:Label ID="Label4" runat="server"></asp:Label></p>
        <table border="1">
            <tr><th colspan="5">客户跟进（距上次预约）</th></tr>
            <tr>
                <td><a href="Customers.aspx?otype=1">30天内：<%= gena %></a></td>
                <td><a href="Customers.aspx?otype=2">30-90天：<%= genb %></a></td>
                <td><a href="Customers.aspx?otype=3">90-360天：<%= genc %></a></td>
                <td><a href="Customers.aspx?otype=4">360天以上：<%= gend %></a></td>
                <td><a href="Customers.aspx?otype=5">未预约：<%= gene %></a></td>
            </tr>
        </table>
        <table border="1">
            <tr><th colspan="6">客户星级</th></tr>
            <tr>
                <td><a href="Customers.aspx?viplevel=1">★：<%= xinga %></a></td>
                <td><a href="Customers.aspx?viplevel=2">★★：<%= xingb %></a></td>
                <td><a href="Customers.aspx?viplevel=3">★★★：<%= xingc %></a></td>
                <td><a href="Customers.aspx?viplevel=4">★★★★：<%= xingd %></a></td>
                <td><a href="Customers.aspx?viplevel=5">★★★★★：<%= xinge %></a></td>
                <td><a href="Customers.aspx?viplevel=6">VIP：<%= xingf %></a></td>
            </tr>
        </table>
        <p><a href="yuyue.aspx">预约：<%= AppointmentCount %></a></p>
        <table><tr><th>公司动态</th></tr><%= AnnouncementsHtml %></table>
        <table><tr><th>最新客户</th></tr><%= CustomersHtml %></table>
        <table><tr><th>预约提醒</th></tr><%= tixing %></table>
        <table><tr><th>日程提醒</th></tr><%= richeng %></table>
    </form>
</body>
</html>
