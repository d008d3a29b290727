<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="CustomerManagement.login1" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>客户管理系统登陆</title>
</head>
<body>
    <form id="admin" runat="server">
        <table align="center">
            <tr><td>用户名：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox></td></tr>
            <tr><td>密&nbsp;&nbsp;码：</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td></td><td><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="登陆" OnClick="ImageButton1_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
