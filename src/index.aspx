<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="CustomerManagement.index1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>客户管理</title>
</head>
<frameset cols="180,*">
    <frame src="menu.aspx" name="left" />
    <frame src="main.aspx" name="main" />
</frameset>
</html>
