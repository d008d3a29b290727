<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="customEdit.aspx.cs" Inherits="CustomerManagement.customEdit" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>修改客户</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>客户名称：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="*"></asp:RequiredFieldValidator></td></tr>
            <tr><td>地址：</td><td><asp:TextBox ID="TextBox2" runat="server"></asp:TextBox></td></tr>
            <tr><td>电话：</td><td><asp:TextBox ID="TextBox3" runat="server"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox3" ErrorMessage="*"></asp:RequiredFieldValidator></td></tr>
            <tr><td>传真：</td><td><asp:TextBox ID="TextBox4" runat="server"></asp:TextBox></td></tr>
            <tr><td>网址：</td><td><asp:TextBox ID="TextBox5" runat="server"></asp:TextBox></td></tr>
            <tr><td>E-mail：</td><td><asp:TextBox ID="TextBox6" runat="server"></asp:TextBox></td></tr>
            <tr><td>客户来源：</td><td><asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="">请选择!</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="DropDownList1" ErrorMessage="*"></asp:RequiredFieldValidator></td></tr>
            <tr><td>省份：</td><td><asp:DropDownList ID="DropDownList4" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList4_SelectedIndexChanged"><asp:ListItem Value="">请选择!</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="DropDownList4" ErrorMessage="*"></asp:RequiredFieldValidator>
                城市：<asp:DropDownList ID="DropDownList5" runat="server" OnSelectedIndexChanged="DropDownList5_SelectedIndexChanged"><asp:ListItem Value="">请选择!</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="DropDownList5" ErrorMessage="*"></asp:RequiredFieldValidator></td></tr>
            <tr><td>联系人：</td><td><asp:TextBox ID="TextBox8" runat="server"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="TextBox8" ErrorMessage="*"></asp:RequiredFieldValidator>
                <asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem>先生</asp:ListItem><asp:ListItem>女士</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="DropDownList2" ErrorMessage="*"></asp:RequiredFieldValidator></td></tr>
            <tr><td>职位：</td><td><asp:DropDownList ID="DropDownList3" runat="server"><asp:ListItem Value="">请选择!</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="DropDownList3" ErrorMessage="*"></asp:RequiredFieldValidator></td></tr>
            <tr><td>手机：</td><td><asp:TextBox ID="TextBox9" runat="server"></asp:TextBox></td></tr>
            <tr><td>客户类型：</td><td><asp:DropDownList ID="DropDownList6" runat="server"><asp:ListItem Value="">请选择!</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="DropDownList6" ErrorMessage="*"></asp:RequiredFieldValidator></td></tr>
            <tr><td>星级评定：</td><td><asp:DropDownList ID="DropDownList7" runat="server"><asp:ListItem Value="">请选择!</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="DropDownList7" ErrorMessage="*"></asp:RequiredFieldValidator></td></tr>
            <tr><td>邮编：</td><td><asp:TextBox ID="TextBox10" runat="server"></asp:TextBox></td></tr>
            <tr><td>主营：</td><td><asp:TextBox ID="TextBox11" runat="server"></asp:TextBox></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="TextBox12" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
