<%@ Page Language="C#" Inherits="Home3" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>MSM - Devices</title>
    <link rel="stylesheet" href="Styles/site.css" />
    <script src="Scripts/site.js"></script>
</head>
<body>
    <iframe class="navi" src="Navi.aspx"></iframe>
    <form id="form1" runat="server" class="page">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Timer ID="Timer1" runat="server" Interval="15000" OnTick="Timer1_Tick" />
        <div class="toolbar">
            Online: <asp:Label ID="onlineid" runat="server" />
            Offline: <asp:Label ID="offlineid" runat="server" />
            Control center: <asp:Label ID="contrlid" runat="server" />
            Group: <asp:DropDownList ID="multi_group" runat="server" onchange="changeGroup(this)" />
            <span id="switch_account" style="display:none">Account: <asp:DropDownList ID="multi_usr" runat="server" onchange="changeAccount(this)" /></span>
            <span id="newver" runat="server" visible="false">A newer firmware is available.</span>
        </div>
        <div class="toolbar">
            <input type="button" id="selectid" runat="server" value="SELECT ALL" onclick="selectAll(this)" />
            <input type="button" id="view_hide_btn" runat="server" value="SHOW UPGRADE STATUS" onclick="rightEvent('ViewHideEvent=1')" />
            <input type="button" id="sound_btn" runat="server" value="ENABLE SOUND" onclick="rightEvent('SoundEvent=1')" />
            <input type="button" value="CLEAR OFFLINE" onclick="rightEvent('clearOfflineEvent=1')" />
            <input type="button" id="upfirmdi" runat="server" value="UPLOAD FIRMWARE" onclick="uploadFirmware()" />
            <input type="button" id="batchupid" runat="server" value="BATCH UPGRADE" onclick="batchUpgrade()" />
            <input type="button" value="REBOOT" onclick="rightEvent('rebootSelectedDevices=1')" />
        </div>
        <asp:Table ID="Table1" runat="server" CssClass="devices">
            <asp:TableRow ID="col_tr" runat="server" />
            <asp:TableRow ID="mv_tr" runat="server" />
        </asp:Table>
        <input type="hidden" id="bgcstatus" runat="server" value="0" />
        <input type="hidden" id="playORpause" runat="server" value="0" />
        <input type="hidden" id="listcolid" runat="server" />
        <input type="hidden" id="loginright" runat="server" />
        <input type="hidden" id="upgradebtn" runat="server" />
        <input type="hidden" id="upgradestatus" runat="server" />
        <audio id="alarm" src="<%= strAudio %>" loop="loop"></audio>
    </form>
</body>
</html>
