/*
 * Parses what boards send on their myclient sockets and drives file transfers from it. Receive
 * runs one thread per slot and reassembles the TCP byte stream into frames, each an 8-byte header
 * followed by the payload length read at offset 4. It passes each complete frame to
 * ComputeTcpData, which switches on the family and command bytes. Uploads and downloads are state
 * machines kept in the slot: the board's reply to a put or get supplies the handle and packet
 * size, and packets then flow until an end frame or an error clears the started flag. UI work goes
 * through Invoke, and the byte helpers pack and unpack the numeric fields.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace server
{
    public partial class Server : Form
    {
        /// <summary>
        /// pbTcpData is the reassembly buffer with the frame at offset 0, and nInputLen is the
        /// payload length from the header, so the frame ends at nInputLen + 8 and later bytes
        /// belong to other frames or old data. Runs on the slot's receive thread.
        /// </summary>
        private void ComputeTcpData(byte[] pbTcpData, int nInputLen, int nNum)
        {
            // One context per frame carries the buffer, slot and IP to the UI-thread callbacks;
            // Invoke blocks until they finish, so the shared buffer does not change while they
            // read it.
            TcpCommandContext ctx = new TcpCommandContext { Host = this, pbTcpData = pbTcpData, nNum = nNum, szInputIp = ClientInfos[nNum].szOwnIp };
            switch(pbTcpData[0])
            {
                case 234:
                switch((CMD_ARRAY)pbTcpData[1])
                {
                case CMD_ARRAY.dMergeCmd_File_GetList:
                    {
                        // Only a reply (byte 2 = 1) with no error in byte 3 and version 0 at
                        // offset 8 is listed; the list view is refreshed first, then each entry is
                        // added.
                        if((pbTcpData[2] == 1) && (pbTcpData[3] == 0) && (pbTcpData[8] == 0))
                        {
                            Invoke(new MethodInvoker(ctx.RefreshListView));
                            short fileTotalNum = SetU8toShort16Buffer(pbTcpData, 10);
                            // Entries start after the 2-byte count at offset 10. Each has a 2-byte
                            // total length, a flag byte at +2, the size as two 4-byte halves at +4
                            // and +8, and a name from +12 to its end.
                            int nPos = 12;
                            short snFileInfoLen = 0;
                            int nFileLenHi = 0;
                            int nFileLenLo = 0;
                            string szFileString;
                            Console.WriteLine("totalnum is " + fileTotalNum);
                            for(int i = 0; i < fileTotalNum; ++i)
                            {
                                snFileInfoLen = SetU8toShort16Buffer(pbTcpData, nPos);
                                // Stops at an entry too short for its 12-byte head, or one that
                                // runs past the frame or the buffer, so a wrong count cannot read
                                // out of range. Example: an entry of length 20 at nPos 12 needs
                                // the frame to reach byte 32 and has an 8-byte name.
                                if((snFileInfoLen < 12) || (nPos + snFileInfoLen > nInputLen + 8) || (nPos + snFileInfoLen > pbTcpData.Length))
                                {
                                    break;
                                }
                                nFileLenHi = SetU8toInt32Buffer(pbTcpData, nPos + 4, false);
                                nFileLenLo = SetU8toInt32Buffer(pbTcpData, nPos + 8, false);
                                byte[] tempstr = new byte[snFileInfoLen - 12];
                                Array.Copy(pbTcpData, nPos + 12, tempstr, 0, snFileInfoLen - 12);
                                // The name ends at the first NUL if there is one; otherwise all
                                // bytes of the entry are used.
                                int zero = Array.IndexOf<byte>(tempstr, 0);
                                if(zero == (-1))
                                {
                                    szFileString = Encoding.UTF8.GetString(tempstr);
                                }
                                else
                                {
                                    szFileString = Encoding.UTF8.GetString(tempstr, 0, zero);
                                }
                                
                                // Entries with a zero flag byte whose name ends in ".md5" are left
                                // out of the list.
                                if((pbTcpData[nPos + 2] == 0) && (szFileString.EndsWith(".md5")))
                                {
                                    //NOP
                                }
                                else
                                {
                                    // sNowLoc hands the entry's offset to the UI callback, which
                                    // reads from the same buffer.
                                    FileListContext flc = new FileListContext { Context = ctx, sNowLoc = (short)nPos, nFileLenHi = nFileLenHi, nFileLenLo = nFileLenLo, szFileString = szFileString };
                                    Invoke(new MethodInvoker(flc.AddFileListItem));
                                }

                                nPos += snFileInfoLen;
                            }
                        }
                        // Runs for every GetList reply, accepted or not, on slots whose listing
                        // was requested with flag 2. When the last machine has answered, the setup
                        // file count is read from listView_setupfile on the UI thread.
                        if(ClientInfos[nNum].nOwnSetListViewFlag == 2)
                        {
                            --g_nGetSetupFileMachineNum;
                            if(g_nGetSetupFileMachineNum == 0)
                            {
                                MethodInvoker mi_get_files = delegate()
                                {
                                    g_nGetSetupFileFileNum = listView_setupfile.Items.Count;
                                };
                                Invoke(mi_get_files);
                            }
                        }

                    }
                break;

                case CMD_ARRAY.dMergeCmd_File_PutFile:
                    {
                        // Only replies (byte 2 = 1) are handled. An empty payload, an error code
                        // in byte 3 or a nonzero version at 10 each end the upload and remove it
                        // from the UI list.
                        if(pbTcpData[2] != 1)
                        {

                            break;
                        }
                        if(nInputLen == 0)
                        {
                            Console.WriteLine("Put File Fail: len is 0");
                            ClientInfos[nNum].bOwnSendFileStarted = false;
                            RemoveListViewComputer(nNum);
                            break;
                        }
                        if(pbTcpData[3] != 0)
                        {
                            Console.WriteLine("Put File Fail! ErrorCode= " + pbTcpData[3].ToString("X"));
                            ClientInfos[nNum].bOwnSendFileStarted = false;
                            RemoveListViewComputer(nNum);
                            break;
                        }
                        if(pbTcpData[10] != 0)
                        {
                            Console.WriteLine("Put File Fail:Version Not Match! \n");
                            ClientInfos[nNum].bOwnSendFileStarted = false;
                            RemoveListViewComputer(nNum);
                            break;
                        }
                        // Stores the board's handle from offset 12 and its packet size from 14;
                        // later packet requests must carry this handle.
                        ClientInfos[nNum].sOwnSendFileHandler = SetU8toShort16Buffer(pbTcpData, 12);
                        ClientInfos[nNum].nOwnSendFilePacketSize = SetU8toInt32Buffer(pbTcpData, 14, false);
                        // Handle and packet size both zero mean the board already has an identical
                        // file, so the upload ends without data; for the setup or scene file
                        // outside upload mode, nOwnRecvFlag records this.
                        if((ClientInfos[nNum].sOwnSendFileHandler == 0) && (ClientInfos[nNum].nOwnSendFilePacketSize == 0))
                        {
                            Console.WriteLine("Put File Finish:Target has same file, no necessary Transfer!");
                            if(ClientInfos[nNum].bOwnUploadFlag == false)
                            {
                                if(ClientInfos[nNum].szOwnSendComputeFileName.EndsWith(@"\merge_setup.txt"))
                                {
                                    nOwnRecvFlag = c_nSendSameSetupFlag;
                                }
                                else if(ClientInfos[nNum].szOwnSendComputeFileName.EndsWith(@"\merge_scene.txt"))
                                {
                                    nOwnRecvFlag = c_nSendSameSceneFlag;
                                }
                            }
                            ClientInfos[nNum].bOwnSendFileStarted = false;
                            RemoveListViewComputer(nNum);
                            break;
                        }
                        // Otherwise the upload stays active and the board now pulls data with
                        // GetPacket requests; a file sent under the permit path sets nOwnRecvFlag
                        // at once.
                        if(ClientInfos[nNum].szOwnSendBoardFileName.StartsWith("/data/upgrade/permit."))
                        {
                            nOwnRecvFlag = c_nSendPermitFlag;
                        }

                    }
                break;

                case CMD_ARRAY.dMergeCmd_File_GetFile:
                    {
                        // A reply with no payload cancels the download.
                        if(nInputLen == 0)
                        {
                            ClientInfos[nNum].bOwnRecvFileStarted = false;
                            break;
                        }
                        // Byte 3 zero means the board found the file. The reply then holds the
                        // version at 10, handle at 12, packet size at 14, length at 18 and 32 MD5
                        // characters at 26.
                        if(pbTcpData[3] == 0)
                        {
                            if(pbTcpData[10] != 0)
                            {
                                Console.WriteLine("Send Transfer not match");
                            }
                            else
                            {
                                ClientInfos[nNum].sOwnRecvFileHandler = SetU8toShort16Buffer(pbTcpData, 12);
                                ClientInfos[nNum].nOwnRecvFilePacketSize = SetU8toInt32Buffer(pbTcpData, 14, false);
                                ClientInfos[nNum].lOwnRecvFileLength = SetU8toLong64Buffer(pbTcpData, 18);
                                ClientInfos[nNum].szOwnRecvFileMd5Str = Encoding.UTF8.GetString(pbTcpData, 26,32);
                                if(ClientInfos[nNum].lOwnRecvFileLength > 0)
                                {
                                    // szOwnRecvFileName is relative to szDirectory. If the local
                                    // file has the same MD5 text and length, the board is told the
                                    // transfer ended with code 0 and no data is fetched; return
                                    // leaves ComputeTcpData at once.
                                    rfnFile = GetInfoFromFile(szDirectory + ClientInfos[nNum].szOwnRecvFileName);
                                    if((rfnFile != null) && (rfnFile.md5.Equals(ClientInfos[nNum].szOwnRecvFileMd5Str)) && (rfnFile.length == ClientInfos[nNum].lOwnRecvFileLength))
                                    {
                                        Console.WriteLine("Send Transfer File exist "+nNum);
                                        SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp, ClientInfos[nNum].sOwnRecvFileHandler,0);
                                        ClientInfos[nNum].bOwnRecvFileStarted = false;

                                        if(g_nGetSetupFileFileNum == 0 && ClientInfos[nNum].bOwnUploadFlag == false)
                                        {
                                            if(ClientInfos[nNum].szOwnRecvFileName.EndsWith(@"\merge_scene.txt"))
                                            {
                                                nOwnRecvFlag = c_nRecvSameSceneFlag;
                                            }
                                            else if(ClientInfos[nNum].szOwnRecvFileName.EndsWith(@"\merge_setup.txt"))
                                            {
                                                nOwnRecvFlag = c_nRecvSameSetupFlag;
                                            }
                                        }
                                        return;
                                    }
                                    // Up to three requests are sent ahead, at offsets 0, P and 2P
                                    // for packet size P, stopping once the next offset reaches the
                                    // length. Example: P 4096 and length 10000 send 0, 4096 and
                                    // 8192, while length 5000 sends only 0 and 4096. Each packet
                                    // received later adds one request.
                                    ClientInfos[nNum].nOwnRecvFileOffset = 0;
                                    ClientInfos[nNum].nOwnRecvFileOffsetRequest = 0;
                                    for(int i = 0; i < 3; ++i)
                                    {
                                        if(SocketInterSendRecvPacket(ClientInfos[nNum].szOwnIp, ClientInfos[nNum].nOwnRecvFileOffsetRequest) < 0)
                                        {
                                            ClientInfos[nNum].bOwnRecvFileStarted = false;
                                            break;
                                        }
                                        ClientInfos[nNum].nOwnRecvFileOffsetRequest += ClientInfos[nNum].nOwnRecvFilePacketSize;
                                        if(ClientInfos[nNum].nOwnRecvFileOffsetRequest >= ClientInfos[nNum].lOwnRecvFileLength)
                                        {
                                            break;
                                        }
                                    }
                                    // Still started means requests are in flight. Otherwise (zero
                                    // length, version mismatch or a failed request) the code below
                                    // ends the transfer with the handle from the frame.
                                    if(ClientInfos[nNum].bOwnRecvFileStarted)
                                    {
                                        break;
                                    }

                                }
                                else
                                {
                                    Console.WriteLine("Get File is 0, Transfer Over.");
                                }
                            }
                            SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp, SetU8toShort16Buffer(pbTcpData, 12),0);
                            ClientInfos[nNum].bOwnRecvFileStarted = false;
                        }
                        else
                        {
                            // A missing file sets nOwnRecvFlag by file type, but only when no
                            // setup file count is pending and the slot is not in upload mode.
                            ClientInfos[nNum].bOwnRecvFileStarted = false;
                            Console.WriteLine("no this file");
                            if(g_nGetSetupFileFileNum == 0 && ClientInfos[nNum].bOwnUploadFlag == false)
                            {
                                if(ClientInfos[nNum].szOwnRecvFileName.EndsWith(@"\merge_scene.txt"))
                                {
                                    nOwnRecvFlag = c_nRecvNoneSceneFlag;
                                }
                                else if(ClientInfos[nNum].szOwnRecvFileName.EndsWith(@"\merge_setup.txt"))
                                {
                                    nOwnRecvFlag = c_nRecvNoneSetupFlag;
                                }
                            }
                        }
                    }
                break;

                case CMD_ARRAY.dMergeCmd_File_GetPacket:
                        // Byte 2 = 0 means the board asks for a piece of our upload; byte 2 = 1
                        // means it delivers a piece of our download.
                        if(pbTcpData[2] == 0)
                        {
                            long lTempOffset;
                            if(pbTcpData[8] == 0)
                            {
                                short nHandle;
                                nHandle = SetU8toShort16Buffer(pbTcpData, 10);
                                lTempOffset = SetU8toLong64Buffer(pbTcpData, 12);
                                int nTempLength = SetU8toInt32Buffer(pbTcpData, 20, false);
                                

                                // A request for a different handle is refused with code 1, and the
                                // current upload keeps running.
                                if(nHandle == ClientInfos[nNum].sOwnSendFileHandler)
                                {
                                    if(lTempOffset < ClientInfos[nNum].lOwnSendFileLength)
                                    {
                                        // A short last packet is sent when the request runs past
                                        // the end. Example: with length 10000, offset 8192 and
                                        // 4096 requested, 1808 bytes are sent.
                                        if(lTempOffset + nTempLength > ClientInfos[nNum].lOwnSendFileLength)
                                        {
                                            nTempLength = (int)(ClientInfos[nNum].lOwnSendFileLength - lTempOffset);
                                        }

                                        byte[] tempbData = new byte[nTempLength];
                                        if(tempbData != null)
                                        {
                                            int Ret;
                                            // A read of zero or fewer bytes aborts the upload with
                                            // code 3; otherwise only Ret bytes are sent, which may
                                            // be fewer than requested.
                                            Ret = ServerReadFile(ClientInfos[nNum].szOwnSendComputeFileName, lTempOffset, nTempLength, tempbData);
                                            if(Ret <= 0)
                                            {
                                                SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp,ClientInfos[nNum].sOwnSendFileHandler,3);
                                                ClientInfos[nNum].bOwnSendFileStarted = false;
                                                RemoveListViewComputer(nNum);
                                            }
                                            else
                                            {
                                                PacketRequestContext prc = new PacketRequestContext { Context = ctx, lTempOffset = lTempOffset };
                                                // Progress is updated on the UI thread before the
                                                // data goes out; the board's next request then
                                                // drives the following packet.
                                                this.Invoke(new MethodInvoker(prc.UpdateUploadPercent));
                                                SocketInterSendSendPacket(ClientInfos[nNum].szOwnIp, lTempOffset, Ret,tempbData);
                                            }
                                        }
                                        else
                                        {
                                            SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp,ClientInfos[nNum].sOwnSendFileHandler,20);
                                            ClientInfos[nNum].bOwnSendFileStarted = false;
                                            RemoveListViewComputer(nNum);
                                        }
                                    }
                                    else
                                    {
                                        // A request at or past the end means the board has all the
                                        // data, so the upload is closed with code 0.
                                        Console.WriteLine("Send Transfer File Over "+nNum);
                                        SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp, ClientInfos[nNum].sOwnSendFileHandler,0);
                                        ClientInfos[nNum].bOwnSendFileStarted = false;
                                        RemoveListViewComputer(nNum);
                                    }
                                }
                                else
                                {
                                    SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp, nHandle,1);
                                    Console.WriteLine("Send Transfer Fail:Handler Not Match");
                                }
                            }
                            else
                            {
                                // A nonzero version in a request drops the upload without telling
                                // the board.
                                ClientInfos[nNum].bOwnSendFileStarted = false;
                                RemoveListViewComputer(nNum);
                            }

                        }
                        else if(pbTcpData[2] == 1)//Recv Transfer Packet Response
                        {
                            if(pbTcpData[8] != 0)
                            {
                                Console.WriteLine("Recv Transfer Fail:Version Not Match!");
                                ClientInfos[nNum].bOwnRecvFileStarted = false;
                                break;
                            }
                            short nHandle;
                            long lOffset;
                            int nLength;

                            nHandle = SetU8toShort16Buffer(pbTcpData,10);
                            lOffset = SetU8toLong64Buffer(pbTcpData,12);
                            nLength = SetU8toInt32Buffer(pbTcpData,20,false);
                            if(nHandle == ClientInfos[nNum].sOwnRecvFileHandler)
                            {
                                // Accepts 1 to nInputLen - 16 data bytes (the payload minus its
                                // 16-byte packet head), and only as many as the buffer holds.
                                // Example: nInputLen 4112 allows up to 4096. A bad length aborts
                                // the download with code 2.
                                if((nLength <= 0) || (nLength > nInputLen - 16) || (24 + nLength > pbTcpData.Length))
                                {
                                    SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp, ClientInfos[nNum].sOwnRecvFileHandler, 2);
                                    ClientInfos[nNum].bOwnRecvFileStarted = false;
                                    Console.WriteLine("Recv Transfer Fail:Packet Length Error" + nLength);
                                    break;
                                }
                                // Keeps the pipeline full: one new request per packet received,
                                // advanced by the size received, until the requests cover the
                                // whole length.
                                if(ClientInfos[nNum].nOwnRecvFileOffsetRequest < ClientInfos[nNum].lOwnRecvFileLength)
                                {
                                    if(SocketInterSendRecvPacket(ClientInfos[nNum].szOwnIp, ClientInfos[nNum].nOwnRecvFileOffsetRequest) < 0)
                                    {
                                        Console.WriteLine("Recv Transfer Fail:Send Request Fail "+ClientInfos[nNum].nOwnRecvFileOffsetRequest);
                                        // A failed request clears the flag, but the packet in hand
                                        // is still written below.
                                        ClientInfos[nNum].bOwnRecvFileStarted = false;
                                    }
                                    ClientInfos[nNum].nOwnRecvFileOffsetRequest += nLength;
                                }
                                ClientInfos[nNum].nOwnRecvFileOffset += nLength;
                                // Data is written at the board's offset, not at the running count,
                                // so packets may arrive in any order; completion is judged only by
                                // the byte count.
                                ServerWriteFile(ClientInfos[nNum].szOwnRecvFileName, lOffset, nLength, pbTcpData, 24);
                                if(ClientInfos[nNum].nOwnRecvFileOffset >= ClientInfos[nNum].lOwnRecvFileLength)
                                {
                                    // When the counted bytes reach the length, the download ends
                                    // with code 0, and for the scene or setup file nOwnRecvFlag
                                    // records that a different file arrived.
                                    SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp, ClientInfos[nNum].sOwnRecvFileHandler, 0);
                                    ClientInfos[nNum].bOwnRecvFileStarted = false;

                                    if(g_nGetSetupFileFileNum == 0 && ClientInfos[nNum].bOwnUploadFlag == false)
                                    {
                                        if(ClientInfos[nNum].szOwnRecvFileName.EndsWith(@"\merge_scene.txt"))
                                        {
                                             nOwnRecvFlag =  c_nRecvDiffSceneFlag;
                                        }
                                        else if(ClientInfos[nNum].szOwnRecvFileName.EndsWith(@"\merge_setup.txt"))
                                        {
                                            nOwnRecvFlag =  c_nRecvDiffSetupFlag; 
                                        }                                        
                                    }
                                    
                                }

                            }
                            else
                            {
                                SocketInterSendTransferEnd(ClientInfos[nNum].szOwnIp, nHandle, 1);
                                Console.WriteLine("Recv Transfer Fail:Handler Not Match\n");
                            }
                        }
                break;

                case CMD_ARRAY.dMergeCmd_File_GetPacketEnd:
                    {
                        // An end frame has exactly 4 payload bytes, the version at 8 and the
                        // handle at 10. Byte 2 nonzero means an upload ended and zero a download;
                        // byte 3 is the error code.
                        if(nInputLen != 4)
                        {
                            break;
                        }
                        if(pbTcpData[8] != 0)
                        {
                            Console.WriteLine("Version Not Match");
                            break;
                        }
                        if(pbTcpData[2] != 0)//Put File Over
                        {
                            ClientInfos[nNum].bOwnSendFileStarted = false;
                            if(pbTcpData[3] == 0)
                            {
                                Console.WriteLine("Put File Over "+ nNum + " "+ClientInfos[nNum].szOwnSendComputeFileName);

                                // After a successful setup or scene upload outside upload mode the
                                // board app is restarted; bOwnRestartState is set only if that
                                // request was actually sent.
                                if((ClientInfos[nNum].bOwnUploadFlag == false)&&((ClientInfos[nNum].szOwnSendBoardFileName.Equals(c_szMergeSetupFileName))||(ClientInfos[nNum].szOwnSendBoardFileName.Equals(c_szMergeSceneFileName))))
                                {
                                    if(SocketRestartApp(ClientInfos[nNum].szOwnIp, true) != 0)
                                    {
                                        ClientInfos[nNum].bOwnRestartState = true;
                                    }
                                    
                                }
                                
                            }
                            else
                            {
                                Console.WriteLine("Put File Error "+pbTcpData[3].ToString("X"));
                            }
                            RemoveListViewComputer(nNum);
                        }
                        else//Get File Over
                        {
                            if(pbTcpData[3] == 0)
                            {
                                Console.WriteLine("Get File Over "+nNum+" "+ClientInfos[nNum].szOwnRecvFileName);
                            }
                            else
                            {
                                Console.WriteLine("Get File Error "+pbTcpData[3].ToString("X"));
                            }

                            ClientInfos[nNum].bOwnRecvFileStarted = false;
                        }
                    }
                break;

                case CMD_ARRAY.dMergeCmd_Sys_SystemCall:
                    // Only replies are parsed: 4 bytes at 8, the command length at 12, the reply
                    // length at 14, then the command text followed by the reply text.
                    if(pbTcpData[2] == 1)
                    {
                        int nLength;
                        nLength = SetU8toInt32Buffer(pbTcpData, 8,false);
                        short nCmdLength;
                        short nReplyLength;
                        nCmdLength = SetU8toShort16Buffer(pbTcpData, 12);
                        nReplyLength = SetU8toShort16Buffer(pbTcpData, 14);
                        string szCmdString;
                        string szReplyString;
                        // Both lengths must be positive and lie inside the frame and the buffer,
                        // or the reply is dropped. Example: nInputLen 30 puts the frame end at 38,
                        // so a 10-byte command and a 12-byte reply just fit (16 + 22 = 38).
                        if((nCmdLength <= 0) || (16 + nCmdLength > nInputLen + 8) || (16 + nCmdLength > pbTcpData.Length))
                        {
                            break;
                        }
                        szCmdString = Encoding.UTF8.GetString(pbTcpData, 16, nCmdLength);
                        if((nReplyLength <= 0) || (16 + nCmdLength + nReplyLength > nInputLen + 8) || (16 + nCmdLength + nReplyLength > pbTcpData.Length))
                        {
                            break;
                        }
                        szReplyString = Encoding.UTF8.GetString(pbTcpData, 16 + nCmdLength, nReplyLength);
                        // The strings are captured in the delegate, so the UI-thread handler does
                        // not depend on the receive buffer.
                        MethodInvoker mi = delegate()
                        {
                            new SystemCallContext { Context = ctx, szCmdString = szCmdString, szReplyString = szReplyString }.HandleFreeSizeReply();
                        };
                        Invoke(mi);

                    }
                break;

                case CMD_ARRAY.dMergeCmd_Sys_GetProp:
                    {

                        if(pbTcpData[2] == 1)
                        {
                        MethodInvoker mi = null;
                        
                        // Key length at 8 and value length at 9 are single bytes; the key text
                        // starts at 10 and the value follows it, and NUL characters are removed
                        // from both.
                        byte ubLenOfKey = pbTcpData[8];
                        byte ubLenOfValue = pbTcpData[9];
                        string szKey = "";
                        string szPropContextString = "";
                        if(ubLenOfKey != 0)
                        {
                            szKey = Encoding.UTF8.GetString(pbTcpData, 10, ubLenOfKey);
                            szKey = szKey.Replace("\0","");
                        }
                        if(ubLenOfValue == 0)
                        {
                            Console.WriteLine("Get Prop empty: " + szKey);
                        }
                        else
                        {
                            szPropContextString = Encoding.UTF8.GetString(pbTcpData, (10 + ubLenOfKey), ubLenOfValue);
                            szPropContextString = szPropContextString.Replace("\0","");
                            Console.WriteLine("Get Prop success: " + szKey + "=" + szPropContextString);
                        }
                        

                        // Only two keys have effects; all others are only logged above.
                        switch(szKey)
                        {
                            case "persist.midenex.merge.useType":

                             Int32 value = -1;
                             // A value that does not parse, or any number other than the four
                             // checked, leaves nOwnMasterFlag unchanged.
                             if (Int32.TryParse(szPropContextString, out value))
                            {
                                if(value == 110 || value == 111)//110 usual, 111 simulator
                                {
                                    ClientInfos[nNum].nOwnMasterFlag = 0;
                                    Invoke(new MethodInvoker(ctx.MarkMachineOffline));
                                }
                                else if(value == 101 || value == 100)//spec debug, 100 debug
                                {
                                    ClientInfos[nNum].nOwnMasterFlag = 1;
                                    Invoke(new MethodInvoker(ctx.MarkMachineOnline));
                                }
                            }

                            break;

                            case "persist.merge.build.myclient":
                                // One leading underscore is dropped before the text is stored as
                                // the slot's version.
                                if(szPropContextString.StartsWith("_"))
                                {
                                    szPropContextString = szPropContextString.Substring(1, szPropContextString.Length - 1);
                                }
                                ClientInfos[nNum].szOwnVersion = szPropContextString;
                                // Invoke waits until the group view has been updated with the new
                                // version.
                                mi = new PropContext { Context = ctx, szPropContextString = szPropContextString }.UpdateGroupVersion;
                                this.Invoke(mi);
                                break;
                            default:
                                break;
                        }
                        }
                    }
                    break;
                case CMD_ARRAY.dMergeCmd_Sys_SetProp:
                    break;
                }
                
                break;

                // Frames of family 229, other first bytes and SetProp replies are all ignored.
                case 229://Server Route Cmd
                    break;

                
            }
        }

        //获取硬盘剩余大小
        private void GetMachineFreeSize(string szReplyString)
        {
            // Must run on the UI thread because it adds to listView_machine_size. The text is
            // split on single spaces, so runs of spaces give empty pieces; more than four pieces
            // are required, and the first four non-empty ones fill the columns. Example: "/data
            // 1.5G 1.0G 512M" gives five pieces and the values "/data", "1.5G", "1.0G", "512M".
            string[] data=szReplyString.Split(new char[] {' '}); 
            if(data.Length<=4)
            {
                return;
            }
            string[] info = new string[4];
            int sum = 0;
            for(int i = 0; i < data.Length; i++)
            {
                if(!string.IsNullOrEmpty(data[i]))
                {
                    info[sum] = data[i];
                    sum++;
                    if(sum == 4)
                    {
                        break;
                    }
                }
            }
            // /data, or any path not under /mnt/media_rw/, gets flag 0 and the first label; paths
            // under /mnt/media_rw/ get the second.
            int flag = 0;
            if(info[0].Equals("/data"))
            {
                flag = 0;
            }
            else if(info[0].StartsWith("/mnt/media_rw/"))
            {
                flag = 1;
            }

            ListViewItem itemSize = new ListViewItem();
            itemSize.Text = flag == 0 ? "内部存贮" : "外部存贮";//files
            itemSize.SubItems.Add(info[1]);//size
            itemSize.SubItems.Add(info[2]);//状态
            itemSize.SubItems.Add(info[3]); 
            listView_machine_size.Items.Add(itemSize);
        }


        /// <summary>
        /// Thread body for one slot, started by ConnectInfoHandle with the slot index. It reads the
        /// myclient socket until bOwnState clears, the peer closes, a length check fails or any
        /// exception occurs, including the socket being closed by CloseClientConnectInfo; each of
        /// these leaves bOwnState false. A true bOwnMylientSocketRecvOverFlag means the next bytes
        /// start a new frame. False means tempTotalBuff holds part of a frame,
        /// nMyclientRecvOffsetNum bytes so far.
        /// </summary>
        private void Receive(object arg)
        {
            int RecvLen = 0;
            int nTotalLength = 0;
            int nRecvResetNum = 0;//每个板卡的接收线程各用一个
            int nNum = (int)arg;


            if((nNum < 0) || (nNum >= c_nMaxClientConnectNum))
            {
                return;
            }

            // 4 MB per thread; a frame whose header claims more than this, minus the 8 header
            // bytes, is rejected.
            byte[] tempTotalBuff = new byte[4096 * 1024];
            try
            {
                while(ClientInfos[nNum].bOwnState)
                {
                    // A fresh zeroed buffer for each read, so when fewer than 8 bytes arrive, the
                    // length field beyond the data reads as zeros rather than old bytes.
                    byte[] nRecvBuffer = new byte[1024 * 1024 * 2 + 24];

                    RecvLen = ClientInfos[nNum].skOwnMyclientSocket.Receive(nRecvBuffer);
                    // Zero bytes means the board closed the connection.
                    if(RecvLen == 0)
                    {
                        Console.WriteLine("Receive disconnect "+nNum);
                        ClientInfos[nNum].bOwnState = false;
                        ClientInfos[nNum].skOwnMyclientSocket.Dispose();
                        ClientInfos[nNum].skOwnMyclientSocket.Close();
                        ClientInfos[nNum].skOwnMyclientSocket = null;
                        break;
                    }
                    if(ClientInfos[nNum].bOwnMylientSocketRecvOverFlag)
                    {
                        nTotalLength = SetU8toInt32Buffer(nRecvBuffer, 4, false);
                        // A negative or oversized length ends the loop, since the stream can no
                        // longer be split into frames.
                        if((nTotalLength < 0) || (nTotalLength + 8 > tempTotalBuff.Length))
                        {
                            Console.WriteLine("Receive length error " + nNum);
                            ClientInfos[nNum].bOwnState = false;
                            break;
                        }
                        // Example: a header of 100 and a 60-byte read store 60 bytes and wait for
                        // 48 more; a 130-byte read holds the whole 108-byte frame and leaves 22
                        // bytes for the next.
                        if((nTotalLength + 8) > RecvLen)
                        {
                            ClientInfos[nNum].bOwnMylientSocketRecvOverFlag = false;
                            ClientInfos[nNum].nMyclientRecvOffsetNum = RecvLen;
                        }
                        else
                        {
                            ClientInfos[nNum].nMyclientRecvOffsetNum = 0;
                            nRecvResetNum = RecvLen - (nTotalLength + 8);
                        }
                        Array.Copy(nRecvBuffer, 0, tempTotalBuff, 0, RecvLen);
                    }
                    else
                    {
                        Array.Copy(nRecvBuffer, 0, tempTotalBuff, ClientInfos[nNum].nMyclientRecvOffsetNum, RecvLen);
                        ClientInfos[nNum].nMyclientRecvOffsetNum += RecvLen;
                        if(ClientInfos[nNum].nMyclientRecvOffsetNum >= 8)
                            nTotalLength = SetU8toInt32Buffer(tempTotalBuff, 4, false);     //帧头可能分几次收到
                        // nTotalLength keeps its last value until 8 bytes are held, so this test
                        // waits for the full header.
                        if(ClientInfos[nNum].nMyclientRecvOffsetNum >= (nTotalLength + 8))
                        {
                            ClientInfos[nNum].bOwnMylientSocketRecvOverFlag = true;
                            nRecvResetNum = ClientInfos[nNum].nMyclientRecvOffsetNum - (nTotalLength + 8);
                        }
                    }

                    if(ClientInfos[nNum].bOwnMylientSocketRecvOverFlag)
                    {
                        // The frame is passed with the payload length from its header;
                        // nRecvResetNum counts the bytes after it in the same buffer.
                        ComputeTcpData(tempTotalBuff, nTotalLength, nNum);
                        while(nRecvResetNum != 0)
                        {
                            ClientInfos[nNum].bOwnMylientSocketRecvOverFlag = true;

                            // Surplus bytes move to the start so the next frame again begins at
                            // offset 0. With fewer than 8 bytes left, the length counts as 0, and
                            // the test below keeps them as a partial frame.
                            Array.Copy(tempTotalBuff, (nTotalLength + 8), tempTotalBuff, 0, nRecvResetNum);
                            nTotalLength = nRecvResetNum < 8 ? 0 : SetU8toInt32Buffer(tempTotalBuff, 4, false);
                            if((nTotalLength < 0) || (nTotalLength + 8 > tempTotalBuff.Length))
                            {
                                Console.WriteLine("Receive length error " + nNum);
                                ClientInfos[nNum].bOwnState = false;
                                break;
                            }

                            // Either the next frame is incomplete and reading resumes, or it is
                            // whole and is handled in this pass with its bytes taken off the
                            // count. Example: 22 surplus bytes with a header of 10 handle an
                            // 18-byte frame and leave 4.
                            if((nTotalLength + 8) > nRecvResetNum)
                            {
                                ClientInfos[nNum].bOwnMylientSocketRecvOverFlag = false;
                                ClientInfos[nNum].nMyclientRecvOffsetNum = nRecvResetNum;
                            }
                            else
                            {
                                ClientInfos[nNum].nMyclientRecvOffsetNum = 0;
                                nRecvResetNum -= (nTotalLength + 8);
                            }
                            if(ClientInfos[nNum].bOwnMylientSocketRecvOverFlag == false)
                            {
                                break;
                            }
                            ComputeTcpData(tempTotalBuff, nTotalLength, nNum);
                        }
                    }
                }
            }
            catch
            {
                Console.WriteLine("Receive error1 "+nNum);
                // Any exception ends the thread with the slot marked offline.
                ClientInfos[nNum].bOwnState = false;
            }
        }

        //short
        private void SetShort16toU8Buffer(byte[] pbBuffer, short nParam, int nLoc)
        {
            // Writes the short lowest byte first; a null or too-short buffer is left untouched
            // with no error, so a wrong offset drops the field without notice.
            if(pbBuffer == null)
            {
                return;
            }
            if(pbBuffer.Length < (2 + nLoc))
            {
                return;
            }
            pbBuffer[nLoc] = (byte)nParam;
            pbBuffer[nLoc+1] = (byte)(nParam >> 8);
        }

        /// <summary>
        /// Same rule for 32 bits, lowest byte first: 0x12345678 becomes 78 56 34 12.
        /// </summary>
        private void SetInt32toU8Buffer(byte[] pbBuffer, int nParam, int nLoc)
        {
            if(pbBuffer == null)
            {
                return;
            }
            if(pbBuffer.Length < (4 + nLoc))
            {
                return;
            }

            pbBuffer[nLoc] = (byte)nParam;
            pbBuffer[nLoc + 1] = (byte)(nParam >> 8);
            pbBuffer[nLoc + 2] = (byte)(nParam >> 16);
            pbBuffer[nLoc + 3] = (byte)(nParam >> 24);
        }

        /// <summary>
        /// Reads two bytes, lowest first. FF 7F gives 32767, and 00 80 gives -32768 because the sum
        /// wraps in the short. Returns 0 for a null or too-short buffer, which looks the same as a
        /// real zero.
        /// </summary>
        private short SetU8toShort16Buffer(byte[] pbBuffer, int nLoc)
        {
            if(pbBuffer == null)
            {
                return 0;
            }
            if(pbBuffer.Length < (2 + nLoc))
            {
                return 0;
            }
            short nParam = pbBuffer[nLoc];
            nParam += (short)(pbBuffer[nLoc + 1] << 8);
            return nParam;
        }

        /// <summary>
        /// With bLittleFlag false, the value every caller here passes, the lowest byte comes first,
        /// so 10 27 00 00 gives 10000; true reads the highest byte first. A top byte of 0x80 or
        /// more gives a negative int, which Receive's length check rejects.
        /// </summary>
        private int SetU8toInt32Buffer(byte[] pbBuffer, int nLoc, bool bLittleFlag = false)
        {
            int nParam = 0;
            if(pbBuffer == null)
            {
                return 0;
            }
            if(pbBuffer.Length < (4 + nLoc))
            {
                return 0;
            }
            if(bLittleFlag == false)
            {
                nParam = pbBuffer[nLoc];
                nParam += (pbBuffer[nLoc + 1] << 8);
                nParam += (pbBuffer[nLoc + 2] << 16);
                nParam += (pbBuffer[nLoc + 3] << 24);
            }
            else
            {
                nParam = pbBuffer[nLoc + 3];
                nParam += (pbBuffer[nLoc + 2] << 8);
                nParam += (pbBuffer[nLoc + 1] << 16);
                nParam += (pbBuffer[nLoc] << 24);
            }

            return nParam;
        }
        /// <summary>
        /// Reads what SetLong64toU8Buffer writes: the first four bytes are the high half and the
        /// next four the low half, each lowest byte first. Example: 01 00 00 00 02 00 00 00 gives
        /// 0x100000002. Returns 0 for a null or too-short buffer.
        /// </summary>
        private long SetU8toLong64Buffer(byte[] pbBuffer, int nLoc)
        {
            long lParam = 0;
            if(pbBuffer == null)
            {
                return 0;
            }
            if(pbBuffer.Length < (8 + nLoc))
            {
                return 0;
            }
            lParam = ((long)(pbBuffer[nLoc]) << 8 * 4);//1-8
            lParam += ((long)(pbBuffer[nLoc + 1]) << 8 * 5);//2-8
            lParam += ((long)(pbBuffer[nLoc + 2]) << 8 * 6);//3-8
            lParam += ((long)(pbBuffer[nLoc + 3]) << 8 * 7);//4-8
            lParam += pbBuffer[nLoc + 4];//5
            lParam += ((long)(pbBuffer[nLoc + 5]) << 8);//6
            lParam += ((long)(pbBuffer[nLoc + 6]) << 8 * 2);//7
            lParam += ((long)(pbBuffer[nLoc + 7]) << 8 * 3);//8
            return lParam;
        }

        /// <summary>
        /// Sends an 8-byte frame over the mergeapp socket, not the myclient socket, with family
        /// byte 236 and an empty payload. Mode and parameter keep only their low byte, so 300 goes
        /// out as 44. With no mergeapp socket, a message box is shown from the calling thread and 0
        /// is returned.
        /// </summary>
        int SocketSendDebugCmd(string ip, int tInputMode, byte tInputCmd, int tInputParam)
        {
            try
            {
                if(string.IsNullOrEmpty(ip))
                {
                    return 0;
                }
                int nNum = GetClientConnectInfo(ip, false);
                if(nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if(ClientInfos[nNum].skOwnMergeappSocket == null)
                {
                    MessageBox.Show("连接失败，请重启PC控制台或者重启板卡！", "提示！");
                                    
                    return 0;
                }
                byte[] pbTcpData = new byte[8];

                pbTcpData[0] = 236;
                pbTcpData[1] = tInputCmd;
                pbTcpData[2] = (byte)tInputMode;
                pbTcpData[3] = (byte)tInputParam;
                SetInt32toU8Buffer(pbTcpData, 0, 4);
                return ClientInfos[nNum].skOwnMergeappSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketSendDebugCmd error");
            }
            return 0;
        }


        /// <summary>
        /// Starts a download of szInputPath into the local folder of the selected machine group,
        /// optionally in the subfolder szFolder. It is refused while another download on the slot
        /// runs; the started flag is set before sending and cleared if anything throws. The board's
        /// reply is handled in the GetFile case of ComputeTcpData, and the flag stays set until a
        /// reply or end frame clears it.
        /// </summary>
        int SocketFileGet(string ip, Byte ucInputType, String szInputPath, string szFolder = null)
        {
            // Preset to the sentinel so the catch can tell whether a slot was found.
            int nNum = c_nMaxClientConnectNum;
            try
            {
                nNum = GetClientConnectInfo(ip, false);
                if(nNum == c_nMaxClientConnectNum)
                {
                    return 0;
                }
                if(ClientInfos[nNum].skOwnMyclientSocket == null)
                {
                    return 0;
                }
                if(ClientInfos[nNum].bOwnRecvFileStarted)
                {
                    return 0;
                }
                byte[] bTempdata = Encoding.UTF8.GetBytes(szInputPath);
                byte[] pbTcpData = new byte[10 + bTempdata.Length];
                ClientInfos[nNum].bOwnRecvFileStarted = true;

                // Only the part after the last "/" names the local file, so
                // "/data/x/merge_scene.txt" is saved as merge_scene.txt. The stored name is
                // relative to szDirectory, which only the directory check adds.
                int n = szInputPath.LastIndexOf("/");
                string szSubFolder = "";
                if(!string.IsNullOrEmpty(szFolder))
                {
                    szSubFolder = szFolder + "\\";
                }

                if(!Directory.Exists(szDirectory +  g_szMergeUserDirectoryName +  g_szLastTreeViewMachineGroupSelectStr + "\\" + szSubFolder))
                {
                    Directory.CreateDirectory(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\" + szSubFolder);
                }
                
                if(n != -1)
                {
                    ClientInfos[nNum].szOwnRecvFileName = g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\" + szSubFolder + szInputPath.Substring(n + 1);
                }
                else
                {
                    ClientInfos[nNum].szOwnRecvFileName = g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr + "\\" + szSubFolder + szInputPath ;
                }

                // A trailing NUL is dropped from the local name but still sent to the board, since
                // the path bytes go out as given.
                if(ClientInfos[nNum].szOwnRecvFileName.EndsWith("\0"))
                {
                    ClientInfos[nNum].szOwnRecvFileName = ClientInfos[nNum].szOwnRecvFileName.Substring(0, ClientInfos[nNum].szOwnRecvFileName.Length - 1);
                }

                pbTcpData[0] = 234;
                pbTcpData[1] = (byte)CMD_ARRAY.dMergeCmd_File_GetFile;
                pbTcpData[2] = 0;
                pbTcpData[3] = ucInputType;//Type
                SetInt32toU8Buffer(pbTcpData, 2 + bTempdata.Length,4);
                SetShort16toU8Buffer(pbTcpData, 0, 8);
                Array.Copy(bTempdata, 0, pbTcpData, 10, bTempdata.Length);
                return ClientInfos[nNum].skOwnMyclientSocket.Send(pbTcpData);
            }
            catch
            {
                Console.WriteLine("SocketFileGet error");
                if(nNum != c_nMaxClientConnectNum)
                {
                    ClientInfos[nNum].bOwnRecvFileStarted = false;
                }
            }
            return 0;


        }
    }
}
