<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="advSearch.aspx.cs" Inherits="CustomerManagement.advSearch" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>高级查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>部门：</td><td><asp:CheckBoxList ID="CheckBoxList1" runat="server" RepeatDirection="Horizontal"></asp:CheckBoxList></td></tr>
            <tr><td>客户名称：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox></td></tr>
            <tr><td>地址：</td><td><asp:TextBox ID="TextBox2" runat="server"></asp:TextBox></td></tr>
            <tr><td>电话：</td><td><asp:TextBox ID="TextBox3" runat="server"></asp:TextBox></td></tr>
            <tr><td>联系人：</td><td><asp:TextBox ID="TextBox4" runat="server"></asp:TextBox></td></tr>
            <tr><td>客户来源：</td><td><asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="">不限</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>省份：</td><td><asp:DropDownList ID="DropDownList2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged"><asp:ListItem Value="">不限</asp:ListItem></asp:DropDownList>
                城市：<asp:DropDownList ID="DropDownList5" runat="server"><asp:ListItem Value="">不限</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>客户类型：</td><td><asp:DropDownList ID="DropDownList3" runat="server"><asp:ListItem Value="">不限</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>星级评定：</td><td><asp:DropDownList ID="DropDownList4" runat="server"><asp:ListItem Value="">不限</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
                <asp:Button ID="Button4" runat="server" Text="导出Excel" OnClick="Button4_Click" /></td></tr>
        </table>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="id" OnRowDataBound="GridView1_RowDataBound" OnRowDeleting="GridView1_RowDeleting">
            <Columns>
                <asp:BoundField DataField="id" HeaderText="编号" />
                <asp:BoundField DataField="customName" HeaderText="客户名称" />
                <asp:BoundField DataField="lianxiren" HeaderText="联系人" />
                <asp:BoundField DataField="bumen" HeaderText="部门" />
                <asp:BoundField DataField="tjren" HeaderText="添加人" />
                <asp:BoundField DataField="klei" HeaderText="客户类型" />
                <asp:BoundField DataField="xingp" HeaderText="星级" />
                <asp:BoundField DataField="sj" HeaderText="添加时间" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:HyperLink ID="HyperLink1" runat="server" Text="编辑"></asp:HyperLink>
                        <asp:LinkButton ID="LinkButton5" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');"></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        共<asp:Label ID="Label3" runat="server"></asp:Label>条记录
        第<asp:Label ID="Label2" runat="server"></asp:Label>/<asp:Label ID="Label1" runat="server"></asp:Label>页
        <asp:LinkButton ID="LinkButton1" runat="server" CausesValidation="false" OnClick="LinkButton1_Click">首页</asp:LinkButton>
        <asp:LinkButton ID="LinkButton2" runat="server" CausesValidation="false" OnClick="LinkButton2_Click">上一页</asp:LinkButton>
        <asp:LinkButton ID="LinkButton3" runat="server" CausesValidation="false" OnClick="LinkButton3_Click">下一页</asp:LinkButton>
        <asp:LinkButton ID="LinkButton4" runat="server" CausesValidation="false" OnClick="LinkButton4_Click">尾页</asp:LinkButton>
        转到<asp:TextBox ID="TextBox5" runat="server" Width="30px"></asp:TextBox>页
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox5" ErrorMessage="*" ValidationGroup="go"></asp:RequiredFieldValidator>
        <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="TextBox5" Type="Integer" MinimumValue="1" MaximumValue="1" ErrorMessage="页码无效" ValidationGroup="go"></asp:RangeValidator>
        <asp:Button ID="Button3" runat="server" Text="GO" ValidationGroup="go" OnClick="Button3_Click" />
    </form>
</body>
</html>
