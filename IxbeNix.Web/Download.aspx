<%@ Page Language="C#" Inherits="Download" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>MSM - Upload</title>
    <link rel="stylesheet" href="Styles/site.css" />
    <script src="Scripts/site.js"></script>
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <form id="form1" runat="server" class="page" enctype="multipart/form-data">
        <h3 id="titleInfo" runat="server">Upload Firmware</h3>
        <table>
            <tr id="trtype" runat="server">
                <td>Firmware type:</td>
                <td>
                    <asp:DropDownList ID="typelist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="typelist_SelectedIndexChanged">
                        <asp:ListItem>NL4</asp:ListItem>
                        <asp:ListItem>NLX</asp:ListItem>
                        <asp:ListItem>NPR, NPX, POE, SWT</asp:ListItem>
                        <asp:ListItem>PDU</asp:ListItem>
                        <asp:ListItem>NG3</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr><td colspan="2"><asp:Label ID="firmverid" runat="server" /></td></tr>
            <tr>
                <td><asp:Label ID="typelbl" runat="server" /></td>
                <td><asp:FileUpload ID="MyFileUpload" runat="server" /><asp:Label ID="nametxt" runat="server" Visible="false" /></td>
            </tr>
        </table>
        <p id="downmsg"></p>
        <asp:Button ID="downbtnid" runat="server" Text="Upload" OnClick="downbtnid_Click" />
        <asp:Button ID="cancelbtnid" runat="server" Text="Cancel" OnClick="cancelbtnid_Click" />
        <input type="hidden" id="downmsgid" runat="server" />
        <script>document.getElementById('downmsg').textContent = document.getElementById('downmsgid').value;</script>
    </form>
</body>
</html>
