// TEMPORARY compile stubs owned by the network developer (issue 4); each is deleted when the real member lands. This file must be gone before commit of issue 4.
using System.Windows.Forms;
namespace server {
    class UdpService { public delegate void GetRecevice(byte[] b); public event GetRecevice EvtGetValues; public UdpService(string a, int b, string c, int d) { } public void TurnOn() { } public void TurnOff() { } public void Send(byte[] b) { EvtGetValues(b); } }
    public partial class Server {
        int GetClientConnectInfo(string ip, bool b) { return 100; }
        int ConnectInfoHandle(string ip, string mac, int id) { return 100; }
        void DisconnectIp(string ip) { }
        void CloseInfo(string ip, int n) { }
        int SocketFileLoadList(string ip, byte t, string p, int f) { return -1; }
        int SocketFilePut(string ip, long l, string md5, string c, byte t, string b) { return -1; }
        int SocketInterSendSendPacket(string ip, long o, int n, byte[] d) { return -1; }
        int SocketInterSendRecvPacket(string ip, long o) { return -1; }
        int SocketInterSendTransferEnd(string ip, short h, byte e) { return -1; }
        int SocketSystemCall(string ip, string c) { return -1; }
        int SocketGetprop(string ip, string k) { return -1; }
        int SocketRestartApp(string ip, bool b) { return -1; }
        int SocketSceneSetup(string ip, ushort s, string t) { return -1; }
        int SocketSceneUse(string ip, ushort s) { return -1; }
        int SocketPlayerStart(string ip, byte p, string s) { return -1; }
        // foreign members used only by the GetProp/SystemCall branches of ComputeTcpData, to be removed with those lines
        TreeView treeView1; ListView listView_machine_opera; ComboBox comboBox_BoardMode; string g_szMergeUnknownBoardGroupName, g_szMergeAllBoardGroupName; int indexPos;
        void SaveSettingData() { } void LoadParam(int n) { } void ShowTxtMessage(string s) { }
    }
}
