/*
 * Finds machines on the local network over UDP and keeps the machine list, the machine group tree
 * and the group list view in step with their replies. It also holds helpers that read and write
 * file chunks, hash a file and format a size. ThreadSearchNetMachine starts a loop that sends a
 * request and, every five seconds, counts down a freshness value kept in the Tag of each machine
 * row's MAC cell. Each reply reaches udp_EvtGetValues, which parses key=value fields, derives a
 * type id, and then either resets that countdown or adds a new row. When a row is added, or its
 * countdown runs out, ComputeTreeViewMachinegroup marks the MAC online or offline, and every
 * control change goes through Invoke so it runs on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Security.Cryptography;

namespace server
{
    public partial class Server : Form
    {
        /// <summary>
        /// Handles one UDP reply. Only text starting with c_szKeywordReceviceStart is used, and
        /// anything else is dropped without effect. Fields are separated by ';' and read as
        /// key=value, with unknown keys ignored and a later duplicate key overwriting an earlier
        /// one.
        /// </summary>
        private void udp_EvtGetValues(byte[] ReceviceBuff)
        {
            // The full buffer is decoded with code page 936, and the field keys matched below are
            // all ASCII text.
            Encoding gb2312 = Encoding.GetEncoding(936);
            string ReceviceStr = gb2312.GetString(ReceviceBuff, 0, ReceviceBuff.Length);
            if (ReceviceStr.Length > 0 && ReceviceStr.StartsWith(c_szKeywordReceviceStart))
            {
                // Any matching reply counts as a response while bShouldChangeIpFlag is set,
                // whichever machine sent it.
                if (bShouldChangeIpFlag == true)
                {
                    bReceviceOkFlag = true;
                }
                // Only one trailing NUL is removed. Without this, the last field's value would end
                // with it and, for example, an ip or platform comparison would not match.
                if (ReceviceStr.EndsWith("\0") == true)
                {
                    ReceviceStr = ReceviceStr.Substring(0, ReceviceStr.Length - 1);
                }

                string[] temp = ReceviceStr.Split(';');
                string mac = "";
                // The default id is 3, kept when a reply has no boardId and none of the overrides
                // below apply.
                string id = "3";
                string ip = "";
                string extDisp_0 = "false";
                string extDisp_1 = "false";
                string extFlag = "";
                string platFormInfo = "";
                foreach (string v in temp)
                {
                    //------------------------mac--------------------------------
                    if (v.StartsWith("mac="))
                    {
                        mac = v.Substring("mac=".Length).ToLower();
                    }
                    //------------------------id--------------------------------
                    else if (v.StartsWith("boardId="))
                    {
                        // boardId is reduced to two values: "0" stays 0, and anything else,
                        // including an empty value, becomes 4.
                        id = v.Substring("boardId=".Length);
                        if (!id.Equals("0"))
                        {
                            id = "4";
                        }
                    }
                    //------------------------ip--------------------------------
                    else if (v.StartsWith("ip="))
                    {
                        ip = v.Substring("ip=".Length);
                    }
                    else if (v.StartsWith("extDisp_0="))
                    {
                        extDisp_0 = v.Substring("extDisp_0=".Length);
                    }
                    else if (v.StartsWith("extDisp_1="))
                    {
                        extDisp_1 = v.Substring("extDisp_1=".Length);
                    }
                    else if (v.StartsWith("extFlag="))
                    {
                        extFlag = v.Substring("extFlag=".Length);
                    }
                    else if (v.StartsWith("system"))
                    {
                        platFormInfo = v.Substring("system=".Length);
                    }
                }
                // extFlag, when present, overrides the boardId result. With extFlag 0 the id is
                // 16, plus 1 for extDisp_0 and plus 2 for extDisp_1. Only extDisp_0 gives 17, only
                // extDisp_1 gives 18, and both give 19; with neither true, the earlier id is kept.
                // extFlag 1 forces 4, extFlag 2 forces 16, and any other value leaves the id
                // unchanged.
                if (!string.IsNullOrEmpty(extFlag))
                {
                    if (extFlag.Equals("0"))
                    {
                        if (extDisp_0.Equals("true") || extDisp_1.Equals("true"))
                        {
                            int nTemp = 16;
                            if (extDisp_0.Equals("true")) {
                                nTemp++;
                            }
                            if (extDisp_1.Equals("true")) {
                                nTemp += 2;
                            }
                            id = nTemp.ToString();
                        }
                    }
                    else if (extFlag.Equals("1"))
                    {
                        id = "4";
                    }
                    else if (extFlag.Equals("2")) {
                        id = "16";
                    }
                }
                // This check comes last, so a "c56" platform wins over every earlier rule and sets
                // id 8.
                if (platFormInfo.Equals("c56"))
                {
                    id = "8";
                }

                // The list and tree are changed on the UI thread through Invoke. The countdown
                // loop in ThreadSearchNetMachine also edits the list only inside Invoke, so the
                // two never interleave.
                this.Invoke((MethodInvoker)delegate()
                {
                    bool bNewMachine = true;
                    foreach (ListViewItem v in listView_machinelist_back.Items)
                    {
                        // A known machine must match both ip and MAC, so a MAC seen at a new ip
                        // becomes a new row. Setting the Tag back to 3 restarts that row's
                        // countdown.
                        if (v.Text.Equals(ip) && v.SubItems[1].Text.Equals(mac))    //ip相等&&mac相等
                        {
                            v.SubItems[1].Tag = 3;
                            bNewMachine = false;
                            break;
                        }
                    }
                    if (bNewMachine == true)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = ip;
                        item.Name = id + "," + ip;
                        item.SubItems.Add(mac);
                        item.SubItems[1].Tag = 3;
                        item.SubItems.Add(id);

                        // Rows stay ordered by MAC. The new row goes before the first row whose
                        // MAC compares greater: with MACs a1, b2, d4 and a new c3, the position is
                        // 2. A row with an equal MAC goes after the existing ones.
                        int nInsertPos = 0;
                        foreach (ListViewItem v in listView_machinelist_back.Items)
                        {
                            if (v.SubItems[1].Text.CompareTo(mac) > 0) 
                            {
                                break;
                            }
                            nInsertPos++;
                        }
                        // An id that doesn't parse becomes -1, which still counts as non-zero for
                        // the useType query below.
                        int nIdInt = -1;
                        if (!Int32.TryParse(id, out nIdInt))
                        {
                            nIdInt = -1;
                        }
                        item.Tag = ConnectInfoHandle(ip, mac, nIdInt);
                        listView_machinelist_back.Items.Insert(nInsertPos, item);
                        // The useType property is asked only of machines whose id isn't 0, while
                        // the build property is asked of every new machine.
                        if (nIdInt != 0)
                        {
                            SocketGetprop(ip, "persist.midenex.merge.useType");
                        }
                        SocketGetprop(ip, "persist.merge.build.myclient");

                        // Only new rows reach the tree from here; a refreshed row was already
                        // marked online when it was first added.
                        ComputeTreeViewMachinegroup(mac, true, item.Name);
                    }
                });
            }
        }

        //----------------------------------------------------------------------------------

        private void ComputeListViewGroupVersion(string ip, string version)
        {
            // Writes the version into every group row whose ip column equals ip, not just the
            // first, and does nothing when no row matches.
            string temp;
            foreach (ListViewItem item in listView_group.Items)
            {
                temp = item.SubItems[c_nlistView_group_ip_loc].Text;
                if (temp.Equals(ip))
                {
                    item.SubItems[c_nlistView_group_ver_loc].Text = version;
                }
            }
        }

        /// <summary>
        /// Marks one MAC online or offline in the machine group tree and, for the group last
        /// selected, in listView_group. szRemoteEp is the "id,ip" text from the machine row when
        /// online, and empty when offline. Children are matched on their first 17 characters, so
        /// each child's text must start with the MAC and be at least that long. Only the first
        /// top-level group holding the MAC is updated.
        /// </summary>
        private void ComputeTreeViewMachinegroup(string mac, bool bOnlineFlag, string szRemoteEp)
        {
            bool bFind = false;
            int nTemp = 4;
            string temp = "";
            foreach (TreeNode tn in TreeView_machinegroup.Nodes)
            {
                // The not-assigned group is skipped when going online. When going offline, the
                // first child for this MAC is removed from it, the group turns red if it is left
                // empty, and the search ends here if a child was removed.
                if (tn.Text.Equals(c_szNotAssignedMachineStr))
                {
                    if (bOnlineFlag)
                    {
                        continue;
                    }
                    foreach (TreeNode tn_2 in tn.Nodes)
                    {
                        temp = tn_2.Text;
                        if (mac.Equals(temp.Substring(0, 17)))
                        {
                            bFind = true;
                            tn_2.Remove();
                            break;
                        }
                    }
                    if (tn.Nodes.Count == 0 && tn.ForeColor != Color.Red) 
                    {
                        tn.ForeColor = Color.Red;
                    }

                    if (bFind) {
                        break;
                    } else {
                        continue;
                    }
                }
                // In any other group, children for this MAC are updated until nTemp reaches 0.
                // nTemp starts at 4: a child whose text is exactly the MAC takes 2, and a longer
                // one takes 1. The loop therefore stops after two bare matches, after four longer
                // ones, or after one bare and two longer.
                foreach (TreeNode tn_2 in tn.Nodes)
                {
                    temp = tn_2.Text;
                    if (mac.Equals(temp.Substring(0, 17)))
                    {
                        if (temp.Length == 17) { nTemp -= 2;}
                        else {nTemp--;}
                        tn_2.ForeColor = bOnlineFlag ? Color.Green : Color.Red;
                        // The child's Name holds the endpoint while online and is cleared while
                        // offline.
                        tn_2.Name = bOnlineFlag ? szRemoteEp : "";
                        // A group turns green as soon as one child is online. On going offline it
                        // turns red only if no green child remains, so a group whose other child
                        // is still green keeps its colour.
                        if (bOnlineFlag)
                        {
                            if (tn.ForeColor != Color.Green)
                            {
                                tn.ForeColor = Color.Green;
                            }   
                        }
                        else
                        {
                            bool bFind_2 = false;
                            foreach (TreeNode tn_3 in tn.Nodes)
                            {
                                if (tn_3.ForeColor == Color.Green)
                                {
                                    bFind_2 = true;
                                    break;
                                }
                            }
                            if (!bFind_2)
                            {
                                if (tn.ForeColor != Color.Red)
                                {
                                    tn.ForeColor = Color.Red;
                                }
                            }
                        }
                            
                        //同时更新列表视图的组信息
                        if (tn.Text.Equals(g_szLastTreeViewMachineGroupSelectStr)
                            && listView_group.Items.Count > tn_2.Index) 
                        {
                            // Row n of listView_group stands for child n of the selected group.
                            // The count check keeps a shorter list from being indexed past its
                            // end.
                            if (bOnlineFlag)
                            {
                                listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_state_loc].Text = "在线";
                                int nTemp2 = szRemoteEp.IndexOf(",");
                                if (nTemp2 != -1)
                                {
                                    listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_ip_loc].Text = szRemoteEp.Substring(nTemp2 + 1);
                                }
                                else
                                {
                                    listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_ip_loc].Text = "";
                                }
                                // g_szMasterIp follows the master row: it is set to that row's ip
                                // while online and cleared when the row goes offline.
                                if (listView_group.Items[tn_2.Index].Text.Equals(c_szMasterMachineStr))
                                {
                                    this.g_szMasterIp = listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_ip_loc].Text;
                                }
                                // The version is looked up after the ip cell is set, because
                                // GetIpVersion is given that cell's text.
                                listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_ver_loc].Text = GetIpVersion(listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_ip_loc].Text);
                            }
                            else
                            {
                                listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_state_loc].Text = "离线";
                                listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_ip_loc].Text = "";
                                if (listView_group.Items[tn_2.Index].Text.Equals(c_szMasterMachineStr))
                                {
                                    this.g_szMasterIp = "";
                                }
                                listView_group.Items[tn_2.Index].SubItems[c_nlistView_group_ver_loc].Text = "";
                            }
                        }

                        bFind = true;
                        if (nTemp == 0)
                        {
                            break;
                        }
                    }   
                }
                // Stops after the first group that held the MAC, so a MAC filed in several groups
                // is updated only in the first.
                if (bFind)
                {
                    break;
                }
            }
            // A MAC found in no group is added only when going online, as a green child of the
            // first top-level node at its sorted place, and that node then turns green. The tree
            // must have at least one top-level node here. Going offline with an unknown MAC
            // changes nothing.
            if (!bFind) {
                //机群网络拓扑树内没有，重新连上时才添加
                if (bOnlineFlag) {
                    int nInsertPos = 0;
                    foreach (TreeNode tn in TreeView_machinegroup.Nodes[0].Nodes)
                    {
                        if (tn.Text.CompareTo(mac) > 0)
                        {
                            break;
                        }
                        nInsertPos++;
                    }
                    TreeNode newNode = new TreeNode();
                    newNode.Text = mac;
                    newNode.ForeColor = Color.Green;
                    newNode.Name = szRemoteEp;
                    TreeView_machinegroup.Nodes[0].Nodes.Insert(nInsertPos, newNode);
                    if (TreeView_machinegroup.Nodes[0].ForeColor != Color.Green)
                    {
                        TreeView_machinegroup.Nodes[0].ForeColor = Color.Green;
                    }
                }
            }
        }

        //----------------------------------------------------------------------------------

        private void ThreadSearchNetMachine()
        {
            // The loop builds the UDP service once and then runs forever. Each pass sleeps 5 s,
            // and the request goes out on even passes, so every 10 s. nSleepK wraps at 100, which
            // is even, so the parity is kept across the wrap.
            g_tSearchNetMachineThread = new Thread(() =>
            {
                int nSleepK = 0;

                string szLocalIp = "";
                string szDestIp = "255.255.255.255";
                szLocalIp = listBox_ip.Items[nIpRecentLoc].ToString();
                if (szLocalIp.StartsWith("192.168."))
                {
                    szDestIp = szLocalIp.Substring(0, szLocalIp.LastIndexOf(".")) + ".255";
                }
                //App.config中的UdpDestIp存在时替换搜索目标地址
                string szConfigDestIp = System.Configuration.ConfigurationManager.AppSettings["UdpDestIp"];
                if (!string.IsNullOrEmpty(szConfigDestIp))
                {
                    szDestIp = szConfigDestIp;
                }
                // The reply handler is attached before TurnOn is called.
                udp = new UdpService(szLocalIp, nUdpSendPort, szDestIp, nUdpRecvPort);
                udp.EvtGetValues += new UdpService.GetRecevice(udp_EvtGetValues);
                udp.TurnOn();
                byte[] buff = Encoding.UTF8.GetBytes(c_szKeywordSendRequest);
                while (true)
                {
                    // While g_nNotSearchMachineFlag is non-zero, no request is sent and no
                    // countdown runs, so no machine is dropped during the pause.
                    if (g_nNotSearchMachineFlag == 0)
                    {
                        if (nSleepK % 2 == 0)
                        {
                            udp.Send(buff);
                        }
                        this.Invoke((MethodInvoker)delegate()
                        {
                            int nTemp;
                            foreach (ListViewItem v in listView_machinelist_back.Items)
                            {
                                // Tag starts as int 3 and is written back as a string, so reading
                                // it through ToString and int.Parse handles both. With no reply, a
                                // row goes 3, 2, 1 and is removed on the third pass, 10 to 15 s
                                // after its last reply. Any reply in between resets it to 3.
                                nTemp = int.Parse(v.SubItems[1].Tag.ToString());
                                if (nTemp > 1)
                                {
                                    nTemp--;
                                    v.SubItems[1].Tag = nTemp.ToString();
                                }
                                else 
                                {
                                    // A dropped machine is disconnected by ip, then marked offline
                                    // in the tree with an empty endpoint, then removed from the
                                    // list.
                                    DisconnectIp(v.Text);
                                    ComputeTreeViewMachinegroup(v.SubItems[1].Text, false, "");
                                    listView_machinelist_back.Items.Remove(v);
                                }
                            }
                        });
                    }

                    nSleepK++;
                    if (nSleepK == 100)
                    {
                        nSleepK = 0;
                    }
                    // An interrupted sleep is logged, and the loop carries on.
                    try
                    {
                        Thread.Sleep(5000);
                    }
                    catch
                    {
                        Console.WriteLine("ThreadSearchNetMachine error");
                    }
                }
            });
            // As a background thread, the loop doesn't keep the process alive when the form
            // closes.
            g_tSearchNetMachineThread.IsBackground = true;
            g_tSearchNetMachineThread.Start();
        }

        //----------------------------------------------------------------------------------

        private void SetValue(string strValue)
        {
        }

        //-------------------------以下是文件传输------------------------------------//

        //从指定文件当中的指定位置读取指定内容的字节流

        private int ServerReadFile(string pInputFileName, long tInputOffset, int tInputPacketSize, byte[] pInputBuffer)
        {
            // Opens the file by the name as given and reads up to tInputPacketSize bytes from
            // tInputOffset into the start of pInputBuffer. It returns how many bytes were read:
            // fewer near the end of the file, and 0 at or past the end. pInputBuffer must hold at
            // least tInputPacketSize bytes.
            int nRetValue = 0;
            using (FileStream ifs = new FileStream(pInputFileName, FileMode.Open, FileAccess.Read))
            {
                ifs.Position = tInputOffset;
                nRetValue = ifs.Read(pInputBuffer, 0, tInputPacketSize);
                ifs.Close();
            }
            return nRetValue;
        }

        //向指定文件当中指定位置指入信息流

        private int ServerWriteFile(string pInputFileName, long tInputOffset, int tInputPacketSize, byte[] pInputBuffer, int nBufferLoc)
        {
            // Writes tInputPacketSize bytes, taken from pInputBuffer starting at nBufferLoc, into
            // szDirectory + pInputFileName at tInputOffset. Offset 0 creates or truncates the
            // file, while any other offset opens an existing one. The chunk at offset 0 must
            // therefore be written first, or opening fails.
            int nRetValue = 0;
            FileMode nFileMode = FileMode.Create;
            if (tInputOffset != 0)
            {
                nFileMode = FileMode.Open;
            }
            // The name is checked before anything is opened. It is then joined to szDirectory by
            // plain concatenation, with no separator added.
            if (!IsRelativeNameWithinDirectory(pInputFileName))
            {
                throw new ArgumentException("Invalid file name", "pInputFileName");
            }
            using (FileStream ofs = new FileStream(szDirectory + pInputFileName, nFileMode))
            {
                ofs.Seek(tInputOffset, SeekOrigin.Begin);
                ofs.Write(pInputBuffer, nBufferLoc, tInputPacketSize);
                ofs.Flush();
                ofs.Close();
            }
            return nRetValue;
        }

        /// <summary>
        /// Accepts only a non-empty, unrooted name. The name is split on both separator characters,
        /// and it fails if any segment is reduced to nothing by trimming whitespace and then
        /// trailing dots while also containing "..". For example, "a/b.txt" passes, "a/../b" and
        /// "..." fail, and "a//b" passes because its empty segment has no "..".
        /// </summary>
        private static bool IsRelativeNameWithinDirectory(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || Path.IsPathRooted(fileName))
            {
                return false;
            }
            string[] segments = fileName.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return !segments.Any(s => s.Trim().TrimEnd('.').Length == 0 && s.Contains(".."));
        }


        //以下是获取一个文件的信息（文件名、长度和MD5）

        private RecvFileArray GetInfoFromFile(string fileName)
        {
            // Returns null for an empty name, a missing file or any failure while reading.
            // Otherwise it fills name, length and md5 for the path as given.
            if (String.IsNullOrEmpty(fileName))
            {
                return null;
            }
            if (!File.Exists(fileName))
            {
                return null;
            }
            try
            {
                RecvFileArray tempFile = new RecvFileArray();
                // FileShare.ReadWrite lets the hash be taken while other handles have the file
                // open for reading or writing.
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    MD5 md5 = new MD5CryptoServiceProvider();
                    // The hash reads the stream to its end. Length is taken afterwards and doesn't
                    // depend on the stream position.
                    Byte[] retval = md5.ComputeHash(fs);
                    tempFile.length = fs.Length;
                    fs.Close();
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < retval.Length; i++)
                    {
                        // Each byte becomes two lowercase hex digits, so the 16-byte hash gives a
                        // 32-character string.
                        sb.Append(retval[i].ToString("x2"));
                    }
                    tempFile.name = fileName;
                    tempFile.md5 = sb.ToString();
                }
                return tempFile;
            }
            catch {
                Console.WriteLine("GetInfoFromFile error");
                return null;
            }
        }

        /// <summary>
        /// Formats a 64-bit size given as high and low 32-bit halves, truncated to a whole unit.
        /// When both halves are -1, the fixed label is returned instead.
        /// </summary>
        private string ShowHumanLen(int nTempFileLenHi, int nTempFileLenLo)
        {
            string szReturn = "";
            if (nTempFileLenHi == -1 && nTempFileLenLo == -1)
            {
                szReturn = "链接文件";
                return szReturn;
            }
            // A low half below 1024 (no bit above bit 9) prints bytes: 500 gives "500b". A low
            // half below 1 MiB (no bit above bit 19) prints low >> 10: 5000 gives "4k".
            if (nTempFileLenHi == 0 && (nTempFileLenLo & 0xFFFFFC00) == 0)
            {
                szReturn = nTempFileLenLo + "b";
                return szReturn;
            }
            if (nTempFileLenHi == 0 && (nTempFileLenLo & 0xFFF00000) == 0)
            {
                szReturn = (nTempFileLenLo >> 10) + "k";
                return szReturn;
            }
            // The cast to uint makes the shift unsigned, so a low half with its top bit set still
            // gives a positive count: 0x80000000 gives "2048m".
            if (nTempFileLenHi == 0)
            {
                szReturn = ((uint)nTempFileLenLo >> 20) + "m";
                return szReturn;
            }
            // With a non-zero high half, each unit of it is 4 GiB. So hi << 2, plus the top two
            // bits of low, gives gigabytes: hi 1 with low 0x40000000 gives 4 + 1, that is "5g".
            szReturn = ((nTempFileLenHi << 2) + ((uint)nTempFileLenLo >> 30)) + "g";
            return szReturn;
        }//这个将以byte,k,m,g来展示文件大小
    }
}
