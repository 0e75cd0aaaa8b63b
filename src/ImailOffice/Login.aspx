<%@ Page Language="C#" Inherits="Priveren.Web.Client.Login" %>
<html>
<head runat="server">
    <title>Sign in</title>
</head>
<body>
    <form id="Form1" method="post" runat="server">
        <h1>Sign in</h1>
        <p><asp:Label id="lblError" runat="server" CssClass="error" EnableViewState="false" /></p>
        <p>User name <asp:TextBox id="txtUser" runat="server" /></p>
        <p>Password <asp:TextBox id="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button id="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></p>
    </form>
</body>
</html>
