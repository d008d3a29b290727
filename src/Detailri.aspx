<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Detailri.aspx.cs" Inherits="CustomerManagement.Detailri" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>详细信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="Label1" runat="server"></asp:Label></h3>
        <h4><asp:Label ID="Label2" runat="server"></asp:Label></h4>
        <p><asp:Label ID="Label3" runat="server"></asp:Label></p>
        <div><asp:Label ID="Label4" runat="server"></asp:Label></div>
    </form>
</body>
</html>
