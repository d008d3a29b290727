<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="yuyue.aspx.cs" Inherits="CustomerManagement.AppointmentPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>客户预约</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button2" runat="server" Text="添加预约" CausesValidation="false" OnClick="Button2_Click" />
        <asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="yuyue.aspx">预约列表</asp:HyperLink>
        <asp:Panel ID="Panel2" runat="server" Visible="false">
            <h4><asp:Label ID="Label18" runat="server" Text="添加预约"></asp:Label></h4>
            <table>
                <tr><td>客户：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox>
                    <asp:Button ID="Button4" runat="server" Text="选择客户" CausesValidation="false" OnClick="Button4_Click" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="*" ValidationGroup="add"></asp:RequiredFieldValidator></td></tr>
                <tr><td>预约日期：</td><td><asp:TextBox ID="TextBox2" runat="server"></asp:TextBox>
                    <asp:Button ID="Button5" runat="server" Text="选择日期" CausesValidation="false" OnClick="Button5_Click" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2" ErrorMessage="*" ValidationGroup="add"></asp:RequiredFieldValidator>
                    <asp:Calendar ID="Calendar1" runat="server" Visible="false" OnSelectionChanged="Calendar1_SelectionChanged"></asp:Calendar></td></tr>
                <tr><td>预约类型：</td><td><asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="">请选择!</asp:ListItem></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="DropDownList1" ErrorMessage="*" ValidationGroup="add"></asp:RequiredFieldValidator></td></tr>
                <tr><td>提前提醒天数：</td><td><asp:TextBox ID="TextBox3" runat="server"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TextBox3" ErrorMessage="*" ValidationGroup="add"></asp:RequiredFieldValidator>
                    <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="TextBox3" Type="Integer" MinimumValue="0" MaximumValue="365" ErrorMessage="请输入天数" ValidationGroup="add"></asp:RangeValidator></td></tr>
                <tr><td>内容：</td><td><asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:Button ID="Button3" runat="server" Text="添加" ValidationGroup="add" OnClick="Button3_Click" /></td></tr>
            </table>
        </asp:Panel>
        <asp:Panel ID="Panel3" runat="server">
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="id" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand" OnRowDeleting="GridView1_RowDeleting">
                <Columns>
                    <asp:BoundField DataField="bname" HeaderText="客户" />
                    <asp:BoundField DataField="yulei" HeaderText="预约类型" />
                    <asp:BoundField DataField="yyren" HeaderText="预约人" />
                    <asp:BoundField DataField="yusj" HeaderText="预约日期" />
                    <asp:BoundField DataField="txri" HeaderText="提醒天数" />
                    <asp:BoundField DataField="content" HeaderText="内容" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:LinkButton ID="LinkButton1" runat="server" CommandName="Increase" Text="修改" CausesValidation="false"></asp:LinkButton>
                            <asp:LinkButton ID="LinkButton2" runat="server" CommandName="Delete" Text="删除" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');"></asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            共<asp:Label ID="Label15" runat="server"></asp:Label>条记录
            第<asp:Label ID="Label17" runat="server"></asp:Label>/<asp:Label ID="Label16" runat="server"></asp:Label>页
            <asp:LinkButton ID="LinkButton1" runat="server" CausesValidation="false" OnClick="LinkButton1_Click">首页</asp:LinkButton>
            <asp:LinkButton ID="LinkButton2" runat="server" CausesValidation="false" OnClick="LinkButton2_Click">上一页</asp:LinkButton>
            <asp:LinkButton ID="LinkButton3" runat="server" CausesValidation="false" OnClick="LinkButton3_Click">下一页</asp:LinkButton>
            <asp:LinkButton ID="LinkButton4" runat="server" CausesValidation="false" OnClick="LinkButton4_Click">尾页</asp:LinkButton>
            转到<asp:TextBox ID="TextBox5" runat="server" Width="30px"></asp:TextBox>页
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox5" ErrorMessage="*" ValidationGroup="go"></asp:RequiredFieldValidator>
            <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="TextBox5" Type="Integer" MinimumValue="1" MaximumValue="1" ErrorMessage="页码无效" ValidationGroup="go"></asp:RangeValidator>
            <asp:Button ID="Button6" runat="server" Text="GO" ValidationGroup="go" OnClick="Button6_Click" />
        </asp:Panel>
    </form>
</body>
</html>
