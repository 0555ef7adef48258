/*
 * Provides the network side of the server form: a UDP socket for discovery with its own receive
 * thread, plus per-board TCP links kept in the ClientInfos slot table. ConnectInfoHandle picks a
 * slot by IP, opens the myclient command socket and a mergeapp socket that may be missing, marks
 * the slot online and starts Receive on its own thread. CloseClientConnectInfo tears a slot down
 * and runs before any reuse. Every Socket* sender finds the slot by IP, builds a frame and writes
 * it in one Send. A frame has an 8-byte header: family byte, command byte, two flag bytes and a
 * little-endian payload length. Senders return the bytes sent, or 0 (−1 for packet requests) on
 * any failure.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace server
{
    /// <summary>
    /// Discovery over UDP. One socket both sends and receives: it is bound to localIp:recvPort
    /// and sends to destIp:sendPort, so a box that answers the request's source endpoint is heard.
    /// EvtGetValues is raised on the receive thread with exactly the bytes of each datagram.
    /// </summary>
    class UdpService
    {
        /// <summary>
        /// Handlers get a fresh array for each datagram, so they may keep it; the sender's endpoint
        /// is not passed on.
        /// </summary>
        public delegate void GetRecevice(byte[] ReceviceBuff);
        public event GetRecevice EvtGetValues;

        /// <summary>
        /// Bound address, localIp with recvPort; it is fixed at construction, so other ports need a
        /// new UdpService.
        /// </summary>
        private IPEndPoint ipLocalPoint;
        /// <summary>
        /// Destination for every Send, destIp with sendPort; with EnableBroadcast set in TurnOn
        /// this may be a broadcast address.
        /// </summary>
        private IPEndPoint ipDestPoint;
        private Socket skUdpSocket;
        private Thread tdReceive;
        /// <summary>
        /// volatile so the receive thread sees TurnOff's false without caching it; it is checked at
        /// the top of every loop pass and again inside the catch.
        /// </summary>
        private volatile bool bRunFlag = false;

        /// <summary>
        /// The ports are paired crosswise: recvPort goes with localIp and sendPort with destIp.
        /// IPAddress.Parse throws FormatException on a malformed address, so a bad string fails
        /// here rather than in TurnOn.
        /// </summary>
        public UdpService(string localIp, int sendPort, string destIp, int recvPort)
        {
            ipLocalPoint = new IPEndPoint(IPAddress.Parse(localIp), recvPort);
            ipDestPoint = new IPEndPoint(IPAddress.Parse(destIp), sendPort);
        }

        public void TurnOn()
        {
            // A new socket is made on every call, so TurnOn must run before Send and can run again
            // after TurnOff.
            skUdpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            skUdpSocket.EnableBroadcast = true;
            // Bind throws SocketException if the port is already taken; this happens before the
            // flag and thread are set, so a failed TurnOn leaves no receive thread running.
            skUdpSocket.Bind(ipLocalPoint);
            // Set before Start so the loop's first check of bRunFlag cannot see false and exit at
            // once.
            bRunFlag = true;
            tdReceive = new Thread(ReceiveLoop);
            // Background so this thread does not keep the process alive after the form closes.
            tdReceive.IsBackground = true;
            tdReceive.Start();
        }

        //关闭socket，同一端口可以被新的UdpService再次绑定
        public void TurnOff()
        {
            // Cleared before closing so that the exception thrown in the blocked ReceiveFrom is
            // read as a shutdown and is not logged as an error.
            bRunFlag = false;
            if (skUdpSocket != null)
            {
                // Close wakes the receive thread; that thread holds its own reference to the
                // socket, so nulling the field here does not change what it reads.
                skUdpSocket.Close();
                skUdpSocket = null;
            }
        }

        /// <summary>
        /// Sends without reporting a result: every error is only logged, including a null socket
        /// before TurnOn or after TurnOff.
        /// </summary>
        public void Send(byte[] data)
        {
            try
            {
                skUdpSocket.SendTo(data, ipDestPoint);
            }
            catch
            {
                Console.WriteLine("UdpService Send error");
            }
        }

        private void ReceiveLoop()
        {
            // 65536 bytes holds any UDP datagram, so ReceiveFrom never truncates one; the buffer
            // is reused on every pass.
            byte[] buff = new byte[65536];
            // Local copy taken once because TurnOff sets the field to null. Reading the field on
            // each pass would then give a NullReferenceException instead of the disposed-socket
            // error that the catch treats as shutdown.
            Socket sk = skUdpSocket;
            while (bRunFlag)
            {
                try
                {
                    // ReceiveFrom needs a ref EndPoint of the socket's family; it is refilled with
                    // the sender's address, which is then dropped.
                    EndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                    int n = sk.ReceiveFrom(buff, ref ep);
                    // Only n bytes are copied, so each handler sees exactly one datagram and the
                    // shared buffer can be reused at once; a zero-length datagram gives an empty
                    // array.
                    byte[] data = new byte[n];
                    Array.Copy(buff, 0, data, 0, n);
                    if (EvtGetValues != null)
                    {
                        // Runs on the receive thread; handlers that touch WinForms controls have
                        // to marshal to the UI thread themselves.
                        EvtGetValues(data);
                    }
                }
                catch (Exception e)
                {
                    // Any error after TurnOff, or a disposed socket, ends the thread; other errors
                    // are logged and receiving goes on.
                    if (!bRunFlag || e is ObjectDisposedException)
                    {
                        break;
                    }
                    Console.WriteLine("UdpService Receive error " + e.Message);
                }
            }
        }
    }

    public partial class Server : Form
    {
        //bCheckState为true时只返回在线(bOwnState)的连接；没有找到返回c_nMaxClientConnectNum
        int GetClientConnectInfo(string ip, bool bCheckState)
        {
            // A null or empty IP never matches a slot; the sentinel c_nMaxClientConnectNum, one
            // past the last index, means not found.
            if (string.IsNullOrEmpty(ip))
            {
                return c_nMaxClientConnectNum;
            }
            // Linear scan where the first matching slot wins. The comparison is ordinal and
            // case-sensitive, and slots whose szOwnIp is null never match.
            for (int i = 0; i < c_nMaxClientConnectNum; i++)
            {
                if (ip.Equals(ClientInfos[i].szOwnIp) && (!bCheckState || ClientInfos[i].bOwnState))
                {
                    return i;
                }
            }
            return c_nMaxClientConnectNum;
        }

        /// <summary>
        /// Registers a board and returns its slot index, or c_nMaxClientConnectNum when no slot is
        /// free or the command connection fails. A board already known by IP keeps its slot whether
        /// online or not; otherwise GetNotUseClientConnectInfo supplies one. nId is stored as
        /// nOwnMasterFlag. The TCP connects block, so this call waits until each one finishes or
        /// fails.
        /// </summary>
        int ConnectInfoHandle(string ip, string mac, int nId)
        {
            int nNum = GetClientConnectInfo(ip, false);
            if (nNum == c_nMaxClientConnectNum)
            {
                nNum = GetNotUseClientConnectInfo();
                if (nNum == c_nMaxClientConnectNum)
                {
                    Console.WriteLine("ConnectInfoHandle no free slot " + ip);
                    return nNum;
                }
            }
            // Tears down any sockets and receive thread the slot still holds before its fields are
            // overwritten, so an old thread cannot keep working on the reused slot.
            CloseClientConnectInfo(nNum);
            ClientConnectInfo info = ClientInfos[nNum];
            info.szOwnIp = ip;
            info.szOwnMac = mac;
            // Values from the board's last session are cleared; the version and transfer handles
            // are filled in later from board replies.
            info.szOwnVersion = "";
            info.nOwnMasterFlag = nId;
            info.nOwnSetListViewFlag = 0;
            info.bOwnUploadFlag = false;
            info.sOwnSendFileHandler = 0;
            info.sOwnRecvFileHandler = 0;
            try
            {
                // The myclient socket is required: if it cannot connect, the slot is closed again
                // and the call fails.
                info.skOwnMyclientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                info.skOwnMyclientSocket.Connect(IPAddress.Parse(ip), nTcpSendPort);
            }
            catch
            {
                Console.WriteLine("ConnectInfoHandle myclient connect error " + ip);
                CloseClientConnectInfo(nNum);
                return c_nMaxClientConnectNum;
            }
            try
            {
                // The mergeapp socket connects to nTcpMergeappPort; if it fails, the slot still
                // goes online with only the myclient socket.
                info.skOwnMergeappSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                info.skOwnMergeappSocket.Connect(IPAddress.Parse(ip), nTcpMergeappPort);
            }
            catch
            {
                //mergeapp连不上不影响myclient，SocketSendDebugCmd会提示
                Console.WriteLine("ConnectInfoHandle mergeapp connect error " + ip);
                info.skOwnMergeappSocket.Close();
                info.skOwnMergeappSocket = null;
            }
            // Resets reassembly state so Receive treats the first bytes it reads as the start of a
            // new frame.
            info.nMyclientRecvOffsetNum = 0;
            info.bOwnMylientSocketRecvOverFlag = true;
            // Must be true before the thread starts, because Receive loops only while bOwnState is
            // set.
            info.bOwnState = true;
            info.tdOwnThreadReceive = new Thread(new ParameterizedThreadStart(Receive));
            info.tdOwnThreadReceive.IsBackground = true;
            // The slot index is passed boxed as the thread argument; Receive unboxes it and
            // range-checks it.
            info.tdOwnThreadReceive.Start(nNum);
            Console.WriteLine("ConnectInfoHandle " + nNum + " " + ip + " " + mac);
            return nNum;
        }

        //关闭一个连接的socket并清掉传输状态；szOwnIp保留，槽位可被再次使用
        private void CloseClientConnectInfo(int nNum)
        {
            ClientConnectInfo info = ClientInfos[nNum];
            // bOwnState is cleared first so the receive loop stops at its next check; closing the
            // socket below makes its blocked Receive throw, which also ends it.
            info.bOwnState = false;
            // Transfer flags are cleared so SocketFilePut and SocketFileGet accept new requests on
            // this slot.
            info.bOwnRestartState = false;
            info.bOwnSendFileStarted = false;
            info.bOwnRecvFileStarted = false;
            if (info.skOwnMyclientSocket != null)
            {
                // Shutdown throws on a socket that never connected; that error is ignored so Close
                // still runs.
                try { info.skOwnMyclientSocket.Shutdown(SocketShutdown.Both); } catch { }
                info.skOwnMyclientSocket.Close();
                info.skOwnMyclientSocket = null;
            }
            if (info.skOwnMergeappSocket != null)
            {
                try { info.skOwnMergeappSocket.Shutdown(SocketShutdown.Both); } catch { }
                info.skOwnMergeappSocket.Close();
                info.skOwnMergeappSocket = null;
            }
            //旧的接收线程醒来后还会按槽位号改bOwnState和socket，等它退出后槽位才能再用；它可能正在Invoke里等UI线程，所以只等有限时间
            if (info.tdOwnThreadReceive != null && info.tdOwnThreadReceive.Join(1000))
            {
                // The field is cleared only when the thread really exited; after a timeout the
                // reference is kept, and a later close waits on it again.
                info.tdOwnThreadReceive = null;
            }
        }

        /// <summary>
        /// Closes the slot with this IP, whether it is online or not, and ignores unknown IPs. The
        /// slot keeps its IP, so a later ConnectInfoHandle for the same board reuses it.
        /// </summary>
        void DisconnectIp(string ip)
        {
            int nNum = GetClientConnectInfo(ip, false);
            if (nNum == c_nMaxClientConnectNum)
            {
                return;
            }
            Console.WriteLine("DisconnectIp " + nNum + " " + ip);
            CloseClientConnectInfo(nNum);
        }

        //板卡重启：关闭连接并删除通讯列表中的这一行，板卡重启后回应搜索时重新连接
        void CloseInfo(string ip, int nNum)
        {
            // Must run on the UI thread because it edits listView_machinelist_back. Only the first
            // row whose text equals the IP is removed, and its second column is passed to
            // ComputeTreeViewMachinegroup before removal.
            Console.WriteLine("CloseInfo " + nNum + " " + ip);
            CloseClientConnectInfo(nNum);
            foreach (ListViewItem v in listView_machinelist_back.Items)
            {
                if (v.Text.Equals(ip))
                {
                    ComputeTreeViewMachinegroup(v.SubItems[1].Text, false, "");
                    listView_machinelist_back.Items.Remove(v);
                    break;
                }
            }
        }

        //64位：+0..3为高32位(LE)，+4..7为低32位(LE)，与SetU8toLong64Buffer一致
        private void SetLong64toU8Buffer(byte[] pbBuffer, long lParam, int nLoc)
        {
            // Example: 0x0000000100000002 at nLoc writes 01 00 00 00, then 02 00 00 00.
            SetInt32toU8Buffer(pbBuffer, (int)(lParam >> 32), nLoc);
            SetInt32toU8Buffer(pbBuffer, (int)lParam, nLoc + 4);
        }

        /// <summary>
        /// Asks the board for a directory listing, which ComputeTcpData handles when it arrives.
        /// nSetListViewFlag is stored on the slot and tells that handler how to use the reply; a
        /// value of 2 counts down g_nGetSetupFileMachineNum. Returns the bytes sent, or 0.
        /// </summary>
        int SocketFileLoadList(string ip, Byte ucInputType, String szInputPath, int nSetListViewFlag)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                ClientInfos[nNum].nOwnSetListViewFlag = nSetListViewFlag;
                ClientInfos[nNum].szOwnGetListPath = szInputPath;
                // The path goes out NUL-terminated. Example: "/a" gives 3 bytes, a 13-byte frame
                // and a payload length of 5 (the 2-byte version field plus the path).
                byte[] bTempdata = Encoding.UTF8.GetBytes(szInputPath + "\0");
                byte[] pbTcpData = new byte[10 + bTempdata.Length];

                // ComputeTcpData dispatches on byte 0; it accepts replies to this command only
                // when byte 2 is 1, while requests go out with 0.
                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_File_GetList;
                pbTcpData[2] = 0;
                pbTcpData[3] = ucInputType;//Type
                SetInt32toU8Buffer(pbTcpData, 2 + bTempdata.Length, 4);
                // The version field at offset 8 is always 0 here; the reply handlers also reject
                // nonzero versions.
                SetShort16toU8Buffer(pbTcpData, 0, 8);
                Array.Copy(bTempdata, 0, pbTcpData, 10, bTempdata.Length);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketFileLoadList error");
            }
            return 0;
        }

        /// <summary>
        /// Starts an upload by recording what to send on the slot and asking the board to accept
        /// it; it returns 0 while another upload on the slot is running. The board's reply, handled
        /// in ComputeTcpData, supplies the handle and packet size, which stay zero until then.
        /// </summary>
        int SocketFilePut(string ip, long lFileLength, string szFileMd5, string szComputeFileName, Byte ucInputType, string szBoardFileName)
        {
            int nNum = GetClientConnectInfo(ip, false);
            if (nNum == c_nMaxClientConnectNum)
            {
                return 0;
            }
            try
            {
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                if (ClientInfos[nNum].bOwnSendFileStarted)
                {
                    return 0;
                }
                byte[] bTempdata = Encoding.UTF8.GetBytes(szBoardFileName);
                // Layout: 8-byte header, 2 version, 2 unused (left zero), 2 handle, 4 packet size,
                // 8 file length, 32 MD5 characters, then the board-side name with no terminator.
                // The payload length excludes the header, hence 50 plus the name.
                byte[] pbTcpData = new byte[58 + bTempdata.Length];
                ClientInfos[nNum].szOwnSendComputeFileName = szComputeFileName;
                ClientInfos[nNum].szOwnSendBoardFileName = szBoardFileName;
                ClientInfos[nNum].lOwnSendFileLength = lFileLength;
                ClientInfos[nNum].szOwnSendFileMd5Str = szFileMd5;
                ClientInfos[nNum].sOwnSendFileHandler = 0;
                ClientInfos[nNum].nOwnSendFilePacketSize = 0;
                // Set before the send so a second call is refused; if anything below throws, the
                // catch clears it again.
                ClientInfos[nNum].bOwnSendFileStarted = true;

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_File_PutFile;
                pbTcpData[2] = 0;
                pbTcpData[3] = ucInputType;//Type
                SetInt32toU8Buffer(pbTcpData, 50 + bTempdata.Length, 4);
                SetShort16toU8Buffer(pbTcpData, 0, 8);//version
                SetShort16toU8Buffer(pbTcpData, 0, 12);//handle
                SetInt32toU8Buffer(pbTcpData, 0, 14);//packet size
                SetLong64toU8Buffer(pbTcpData, lFileLength, 18);
                byte[] bMd5 = Encoding.ASCII.GetBytes(szFileMd5);
                // At most 32 characters are copied; a shorter hash leaves the remaining bytes
                // zero.
                Array.Copy(bMd5, 0, pbTcpData, 26, Math.Min(32, bMd5.Length));
                Array.Copy(bTempdata, 0, pbTcpData, 58, bTempdata.Length);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketFilePut error");
                ClientInfos[nNum].bOwnSendFileStarted = false;
            }
            return 0;
        }

        /// <summary>
        /// Answers the board's packet request with nLength bytes of pbData at lOffset, tagged with
        /// the upload handle. pbData must hold at least nLength bytes, or the copy throws and 0 is
        /// returned.
        /// </summary>
        int SocketInterSendSendPacket(string ip, long lOffset, int nLength, byte[] pbData)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                // 24 = 8 header + 2 version + 2 handle + 8 offset + 4 length, so the payload
                // length is 16 + nLength.
                byte[] pbTcpData = new byte[24 + nLength];

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_File_GetPacket;
                // Byte 2 set to 1 marks a packet that carries data; the request form of the same
                // command uses 0.
                pbTcpData[2] = 1;
                pbTcpData[3] = 0;
                SetInt32toU8Buffer(pbTcpData, 16 + nLength, 4);
                SetShort16toU8Buffer(pbTcpData, 0, 8);
                SetShort16toU8Buffer(pbTcpData, ClientInfos[nNum].sOwnSendFileHandler, 10);
                SetLong64toU8Buffer(pbTcpData, lOffset, 12);
                SetInt32toU8Buffer(pbTcpData, nLength, 20);
                Array.Copy(pbData, 0, pbTcpData, 24, nLength);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketInterSendSendPacket error");
            }
            return 0;
        }

        //失败返回负数，调用处判断 < 0
        int SocketInterSendRecvPacket(string ip, long lOffset)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return -1;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return -1;
                }
                // Asks the board for one download packet at lOffset, using the download handle and
                // the packet size from the board's GetFile reply; it is the same command as a data
                // packet but with byte 2 = 0 and no data.
                byte[] pbTcpData = new byte[24];

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_File_GetPacket;
                pbTcpData[2] = 0;
                pbTcpData[3] = 0;
                SetInt32toU8Buffer(pbTcpData, 16, 4);
                SetShort16toU8Buffer(pbTcpData, 0, 8);
                SetShort16toU8Buffer(pbTcpData, ClientInfos[nNum].sOwnRecvFileHandler, 10);
                SetLong64toU8Buffer(pbTcpData, lOffset, 12);
                SetInt32toU8Buffer(pbTcpData, ClientInfos[nNum].nOwnRecvFilePacketSize, 20);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketInterSendRecvPacket error");
            }
            return -1;
        }

        /// <summary>
        /// Ends a transfer with an error code, 0 for success; sHandler goes at offset 10.
        /// </summary>
        int SocketInterSendTransferEnd(string ip, short sHandler, Byte ucErrorCode)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                byte[] pbTcpData = new byte[12];

                // Byte 2 is 1 only while an upload is active and sHandler equals its handle; any
                // other handle gives 0.
                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_File_GetPacketEnd;
                //上传(本机发送)的句柄为1，下载为0
                pbTcpData[2] = (byte)((ClientInfos[nNum].bOwnSendFileStarted && (sHandler == ClientInfos[nNum].sOwnSendFileHandler)) ? 1 : 0);
                pbTcpData[3] = ucErrorCode;
                // The payload is 4 bytes, the version at 8 and the handle at 10; the receive side
                // accepts an end frame only with exactly that length.
                SetInt32toU8Buffer(pbTcpData, 4, 4);
                SetShort16toU8Buffer(pbTcpData, 0, 8);
                SetShort16toU8Buffer(pbTcpData, sHandler, 10);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketInterSendTransferEnd error");
            }
            return 0;
        }

        /// <summary>
        /// Requests a property by key; ComputeTcpData parses the reply and acts on known keys. The
        /// key length goes in one byte at offset 8, so it keeps only its low 8 bits. Byte 9, the
        /// value length, is 0 in a request.
        /// </summary>
        int SocketGetprop(string ip, string szKey)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                byte[] bTempdata = Encoding.UTF8.GetBytes(szKey);
                byte[] pbTcpData = new byte[10 + bTempdata.Length];

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_Sys_GetProp;
                pbTcpData[2] = 0;
                pbTcpData[3] = 0;
                SetInt32toU8Buffer(pbTcpData, 2 + bTempdata.Length, 4);
                pbTcpData[8] = (byte)bTempdata.Length;
                pbTcpData[9] = 0;
                Array.Copy(bTempdata, 0, pbTcpData, 10, bTempdata.Length);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketGetprop error");
            }
            return 0;
        }

        /// <summary>
        /// Sends a command string for the board to run; the reply, with the command echoed and its
        /// output, is handled in ComputeTcpData. Payload: 4 zero bytes, the command length as a
        /// short at 12, reply length 0 at 14, then the command without a terminator.
        /// </summary>
        int SocketSystemCall(string ip, string szCmd)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                byte[] bTempdata = Encoding.UTF8.GetBytes(szCmd);
                byte[] pbTcpData = new byte[16 + bTempdata.Length];

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_Sys_SystemCall;
                pbTcpData[2] = 0;
                pbTcpData[3] = 0;
                SetInt32toU8Buffer(pbTcpData, 8 + bTempdata.Length, 4);
                SetInt32toU8Buffer(pbTcpData, 0, 8);
                SetShort16toU8Buffer(pbTcpData, (short)bTempdata.Length, 12);
                SetShort16toU8Buffer(pbTcpData, 0, 14);
                Array.Copy(bTempdata, 0, pbTcpData, 16, bTempdata.Length);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketSystemCall error");
            }
            return 0;
        }

        /// <summary>
        /// The payload is empty (length 0) and bFlag travels in byte 3 as 1 or 0. ComputeTcpData
        /// sends it with true after a setup or scene upload and uses a nonzero return to set
        /// bOwnRestartState.
        /// </summary>
        int SocketRestartApp(string ip, bool bFlag)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                byte[] pbTcpData = new byte[8];

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_Sys_RestartApp;
                pbTcpData[2] = 0;
                pbTcpData[3] = (byte)(bFlag ? 1 : 0);
                SetInt32toU8Buffer(pbTcpData, 0, 4);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketRestartApp error");
            }
            return 0;
        }

        /// <summary>
        /// The scene number is sent as a short, and the cast keeps all 16 bits, so 65535 is written
        /// as FF FF. The text follows without a terminator.
        /// </summary>
        int SocketSceneSetup(string ip, ushort usScene, string szSceneTxt)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                byte[] bTempdata = Encoding.UTF8.GetBytes(szSceneTxt);
                byte[] pbTcpData = new byte[10 + bTempdata.Length];

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_Scene_Setup;
                pbTcpData[2] = 0;
                pbTcpData[3] = 0;
                SetInt32toU8Buffer(pbTcpData, 2 + bTempdata.Length, 4);
                SetShort16toU8Buffer(pbTcpData, (short)usScene, 8);
                Array.Copy(bTempdata, 0, pbTcpData, 10, bTempdata.Length);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketSceneSetup error");
            }
            return 0;
        }

        /// <summary>
        /// The payload is only the 2-byte scene number.
        /// </summary>
        int SocketSceneUse(string ip, ushort usScene)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                byte[] pbTcpData = new byte[10];

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_Scene_Use;
                pbTcpData[2] = 0;
                pbTcpData[3] = 0;
                SetInt32toU8Buffer(pbTcpData, 2, 4);
                SetShort16toU8Buffer(pbTcpData, (short)usScene, 8);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketSceneUse error");
            }
            return 0;
        }

        /// <summary>
        /// Byte 3 selects the player; the path is NUL-terminated, as in SocketFileLoadList.
        /// </summary>
        int SocketPlayerStart(string ip, Byte ucPlayer, string szPath)
        {
            try
            {
                int nNum = GetClientConnectInfo(ip, false);
                if (nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if (ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                byte[] bTempdata = Encoding.UTF8.GetBytes(szPath + "\0");
                byte[] pbTcpData = new byte[10 + bTempdata.Length];

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_PlayerStart;
                pbTcpData[2] = 0;
                pbTcpData[3] = ucPlayer;
                SetInt32toU8Buffer(pbTcpData, 2 + bTempdata.Length, 4);
                SetShort16toU8Buffer(pbTcpData, 0, 8);
                Array.Copy(bTempdata, 0, pbTcpData, 10, bTempdata.Length);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketPlayerStart error");
            }
            return 0;
        }
    }
}
