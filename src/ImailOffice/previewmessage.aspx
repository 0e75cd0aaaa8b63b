<%@ Page Language="C#" Inherits="Priveren.Web.Client.PreviewMessage" %>
<%@ Register TagPrefix="pr" Namespace="Priveren.Web.Common" Assembly="ImailOffice" %>
<%@ Register TagPrefix="pr" TagName="PreviewMsg" Src="PreviewMsg.ascx" %>
<html>
<head runat="server">
    <title><asp:Literal id="litTitle" runat="server" /></title>
</head>
<body>
    <form id="Form1" method="post" runat="server">
        <input type="hidden" id="seqnum" runat="server" />
        <input type="hidden" id="folder" runat="server" />
        <input type="hidden" id="hdnMoveStatus" runat="server" />
        <h1><asp:Label id="lblHeader" runat="server" /></h1>
        <div id="divToolbar" class="toolbar">
            <pr:ImageLinkButton id="lnkDelete" runat="server" ImageUrl="images/delete.gif" OnClick="lnkDelete_Click" />
            <pr:ImageLinkButton id="lnkReply" runat="server" ImageUrl="images/reply.gif" OnClick="lnkReply_Click" />
            <pr:ImageLinkButton id="lnkReplyAll" runat="server" ImageUrl="images/replyall.gif" OnClick="lnkReplyAll_Click" />
            <pr:ImageLinkButton id="lnkForward" runat="server" ImageUrl="images/forward.gif" OnClick="lnkForward_Click" />
            <pr:ImageLinkButton id="lnkMoveMsg" runat="server" ImageUrl="images/move.gif" />
        </div>
        <div id="divMove" class="move" style="display:none">
            <asp:Label id="lblMoveMsgText" runat="server" />
            <asp:DropDownList id="drpMoveToFolder" runat="server" />
            <asp:Button id="btnMoveMsgMove" runat="server" OnClick="btnMoveMsgMove_Click" />
            <asp:Button id="btnMoveMsgCopy" runat="server" OnClick="btnMoveMsgCopy_Click" />
            <asp:Button id="btnMoveMsgCancel" runat="server" />
        </div>
        <pr:PreviewMsg id="ucPreviewMsg" runat="server" />
        <asp:Literal id="litJScript" runat="server" />
    </form>
</body>
</html>
