<%@ Control Language="C#" Inherits="Priveren.Web.Client.PreviewMsg" %>
<%@ Import Namespace="Priveren.Web.Resources" %>
<div id="divPreviewPane">
    <table class="headers">
        <tr><th><%= ResourceText.GetString("From") %></th><td><asp:Label id="lblFrom" runat="server" /></td></tr>
        <tr><th><%= ResourceText.GetString("To") %></th><td><asp:Label id="lblTo" runat="server" /></td></tr>
        <tr><th><%= ResourceText.GetString("Cc") %></th><td><asp:Label id="lblCc" runat="server" /></td></tr>
        <tr><th><%= ResourceText.GetString("Date") %></th><td><asp:Label id="lblDate" runat="server" /></td></tr>
        <tr><th><%= ResourceText.GetString("Subject") %></th><td><asp:Label id="lblSubject" runat="server" /></td></tr>
    </table>
    <pre class="body"><asp:Literal id="litBody" runat="server" /></pre>
</div>
