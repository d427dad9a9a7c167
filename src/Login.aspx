<%@ Page Language="C#" AutoEventWireup="false" Inherits="Login" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
<title>Sign in</title>
</head>
<body>
<form id="form1" runat="server">
    <div id="divMessage" runat="server"></div>
    <span>User name</span> <input id="txtUserName" type="text" runat="server" /><br/>
    <span>Password</span> <input id="txtPassword" type="password" runat="server" /><br/>
    <button id="btnLogin" runat="server" onserverclick="btnLogin_ServerClick">Sign in</button>
</form>
</body>
</html>
