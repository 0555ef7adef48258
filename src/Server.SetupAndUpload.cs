/*
 * Builds and sends a channel setup file, and queues local files for upload to the boxes, as part
 * of the Server form. button_setup_over_Click checks the channel assignments in listView_group,
 * writes merge_setup.txt and sends it with SocketFilePut. For uploads, button_selectfile_Click and
 * Button_openfolder_Click add rows to listView_computerfile, filtered by g_nBoardFilePathType and
 * placed with GetUploadFolder. button_upload_Click then moves those rows into listView_uploadfile.
 * The thread started by UploadFile sends only the head of that queue, and RemoveListViewComputer
 * removes the head when it matches a client's szOwnSendComputeFileName, so files go out one at a
 * time in queue order.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Linq;

namespace server
{
    public partial class Server : Form
    {
        /// <summary>
        /// Checks the channel assignments for the selected group, writes merge_setup.txt into the
        /// group's folder under szDirectory, then sends it. With sync mode on it goes to every box
        /// listed in comboBox_sync; otherwise it goes to the master only. The folder is made first;
        /// a failed check then returns, with a message unless the screen count does not parse.
        /// </summary>
        private void button_setup_over_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr))
            {
                Directory.CreateDirectory(szDirectory + g_szMergeUserDirectoryName + g_szLastTreeViewMachineGroupSelectStr);
            }
            // Two or more counted masters stop the setup at once, before the screen count is even
            // read.
            if (g_nTotalMasterNum >= 2)
            {
                MessageBox.Show("你添加的机器中有两个以上的主控，请查证！", "提示！");
                return;
            }
            // This check runs only when no master is counted and no g_szTrueMasterMacStr is known.
            // It compares every pair of rows by the first 17 characters of their MAC cell, so each
            // MAC cell must have at least 17 characters. bMasterFlag becomes true as soon as two
            // rows differ. Rows such as "...-1" and "...-2" that share one MAC leave the flag
            // false, so they raise no warning.
            if (g_nTotalMasterNum == 0 && string.IsNullOrEmpty(g_szTrueMasterMacStr))
            {
                Boolean bMasterFlag = false;
                String szMacAddSimple1 = "", szMacAddSimple2 = "";
                for (int i = 0; i < listView_group.Items.Count; i++)
                {
                    szMacAddSimple1 = listView_group.Items[i].SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17);
                    for (int j = i + 1; j < listView_group.Items.Count; j++)
                    {
                        szMacAddSimple2 = listView_group.Items[j].SubItems[c_nlistView_group_mac_loc].Text.Substring(0, 17);
                        if (!szMacAddSimple1.Equals(szMacAddSimple2))
                        {
                            bMasterFlag = true;
                            break;
                        }
                    }
                    if (bMasterFlag)
                    {
                        break;
                    }
                }
                // With sync mode on, rows from different MACs are accepted without a master.
                if (bMasterFlag && !checkBox_sync.Checked)
                {
                    MessageBox.Show("你添加的机器中没有主控，请查证，如果你确保已将双通道设为4K播放器，可以重新打开PC控制台或重启机顶盒！", "提示！");
                    return;
                }
            }

            int nScreenNum = 0;
            // If the screen count does not parse as a number, the method returns with no message.
            if (!Int32.TryParse(textBox_screennum.Text, out nScreenNum))
            {
                return;
            }

            int nNotAssignedMachNum = 0;
            int nScreenAssignedMachNum = 0;
            String szScreenAssignedMachineIndex = "";
            bool bMasterMachineFlag = false;
            // Each row is counted by its first column. Exact matches give unassigned or master
            // rows, and the screen prefix gives screen rows. Rows that match none of these are
            // ignored. szScreenAssignedMachineIndex ends up holding the text of the last screen
            // row in list order.
            foreach (ListViewItem l in listView_group.Items)
            {
                if (l.Text.Equals(c_szNotAssignedMachineStr))
                {
                    nNotAssignedMachNum++;
                }
                else if (l.Text.Equals(c_szMasterMachineStr))
                {
                    bMasterMachineFlag = true;
                }
                else if (l.Text.StartsWith(c_szScreenMachineStr))
                {
                    nScreenAssignedMachNum++;
                    szScreenAssignedMachineIndex = l.Text;
                }
            }
            // An odd screen count fails only when exactly two rows are unassigned, while an even
            // count fails on any unassigned row. For example, 3 screens with 1 unassigned row
            // pass, and 4 screens with 1 unassigned row stop here.
            if ((((nScreenNum % 2) == 1) && nNotAssignedMachNum == 2) ||
                ((nScreenNum % 2) == 0) && nNotAssignedMachNum != 0)
            {
                MessageBox.Show("还有未分配的通道！", "警告！");
                return;
            }
            // Sync mode lets the setup go on without a row marked as master.
            if (!bMasterMachineFlag && !checkBox_sync.Checked)
            {
                MessageBox.Show("没有分配主控，请重新配置！", "警告！");
                return;
            }
            // This mismatch is tolerated when g_nRoomMachineState equals
            // c_nRoomStateOneMasterAssigned. In that case the code falls through and skips the
            // name check in the else branch.
            if ((nScreenNum == 2 && nScreenAssignedMachNum == 0) ||
                (nScreenNum > 2 && nScreenAssignedMachNum != nScreenNum))
            {
                if (g_nRoomMachineState != c_nRoomStateOneMasterAssigned)
                {
                    MessageBox.Show("通道数和已设置完毕的通道数不符，请重新配置！", "警告！");
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(szScreenAssignedMachineIndex))
            {
                if (!szScreenAssignedMachineIndex.Equals(c_szScreenMachineStr + nScreenNum.ToString("D2")))
                {
                    MessageBox.Show("通道数和已设置完毕的通道数不符，请重新配置！", "警告！");
                    return;
                }
            }

            // This case, more than two screens with no screen rows assigned, relies on
            // g_nTotal1tuo4ChannelNum to decide which layouts are allowed.
            if (nScreenNum > 2 && nScreenAssignedMachNum == 0) // 多通道1托4的检查配置
            {
                if (g_nTotal1tuo4ChannelNum == 0) //所有的机器都是单板2出序列，且大于2个通道
                {
                    MessageBox.Show("仅有一台机器，宽高请设置成1x1、1x2或2x1！", "警告！");
                    return;
                }
                else if (g_nTotal1tuo4ChannelNum == 1)
                {
                    // Only three index pairs of (comboBox_buju01, comboBox_buju02) pass: (1,1),
                    // (0,3) and (0,2). Below, max_xnum is taken from comboBox_buju02 and max_ynum
                    // from comboBox_buju01, each index plus one. So these pairs give 2x2, 4x1 and
                    // 3x1 as x by y.
                    if ((comboBox_buju01.SelectedIndex != 1 || comboBox_buju02.SelectedIndex != 1) &&
                       (comboBox_buju01.SelectedIndex != 0 || comboBox_buju02.SelectedIndex != 3) &&
                       (comboBox_buju01.SelectedIndex != 0 || comboBox_buju02.SelectedIndex != 2))
                    {
                        MessageBox.Show("这是单板四通道机器，宽高请设置成2x2或4x1或3x1！", "警告！");
                        return;
                    }
                }
            }

            /* Device config file to project folder. */
            {
                string szConfigFullName = this.szDirectory + g_szMergeUserDirectoryName 
                    + g_szLastTreeViewMachineGroupSelectStr + "\\merge_setup.txt";
                // FileMode.Create truncates any earlier merge_setup.txt in the group folder.
                // Disposing the StreamWriter at the end of the using block also closes this
                // stream.
                FileStream fs = new FileStream(szConfigFullName, FileMode.Create);
                /* code to write the machine config to file. */
                using (StreamWriter sw = new StreamWriter(fs)) //创建写数据流对象
                {
                    String szContent = "[base]\r\n";
                    if (checkBox_sync.Checked)
                    {
                        // Sync mode writes only these [base] keys. The usetype, max_xnum/max_ynum
                        // and dispFormat keys in the else branch are never written in sync mode.
                        szContent += "usertype=0\r\nsyncplayer=ok\r\n";
                    }
                    else
                    {
                        if (g_nRoomMachineState == c_nRoomStateOneMasterAssigned)
                        {
                            szContent += ("usetype=" + "0" + "\r\n");
                            // Each axis count is the combo box index plus one. For example,
                            // comboBox_buju02 index 3 gives max_xnum=4.
                            szContent += ("max_xnum=" + ((this.comboBox_buju02.SelectedIndex) + 1).ToString() + "\r\n");
                            szContent += ("max_ynum=" + ((this.comboBox_buju01.SelectedIndex) + 1).ToString() + "\r\n");
                        }
                        else
                        {
                            szContent += ("usetype=" + "101" + "\r\n");
                        }
                        // dispFormat lines are written only when g_nTotal1tuo4ChannelNum is 0.
                        // They are written only for screen-size index 0 (1080p) or 1 (720p), and
                        // any other index writes none.
                        if (g_nTotal1tuo4ChannelNum == 0)
                        {
                            if (this.comboBox_screensize.SelectedIndex == 1)
                            {
                                szContent += "dispFormat0=720p\r\ndispFormat1=720p\r\n";
                            }
                            else if (this.comboBox_screensize.SelectedIndex == 0)
                            {
                                szContent += "dispFormat0=1080p\r\ndispFormat1=1080p\r\n";
                            }
                        }
                    }
                    /*写入界面隐藏融合线的机器*/
                    System.Windows.Forms.ListView.CheckedListViewItemCollection checkeditems = this.listView_hideronghe.CheckedItems;
                    // Every checked row in listView_hideronghe hides the seam to its right. The
                    // row at index 2, for example, writes "2-right=1" and "3-left=1". The section
                    // header appears only if at least one row is checked.
                    if (checkeditems.Count != 0)
                    {
                        szContent += "\r\n[hideMerge]\r\n";
                        foreach (ListViewItem l in checkeditems)
                        {
                            szContent = szContent + l.Index + "-right=1\r\n" + (l.Index + 1).ToString() + "-left=1\r\n";
                        }
                    }

                    if (checkBox_sync.Checked)
                    {
                        // In the sync [capture] section, Layout_XCnt comes from comboBox_buju02
                        // and Layout_YCnt from comboBox_buju01, each index plus one. SortType is
                        // written as the raw combo box index.
                        szContent += "\r\n[capture]\r\nLayout_XCnt=";
                        szContent += ((this.comboBox_buju02.SelectedIndex) + 1).ToString() + "\r\n";
                        szContent += "Layout_YCnt=";
                        szContent += ((this.comboBox_buju01.SelectedIndex) + 1).ToString() + "\r\n";
                        szContent += "TotalNum=" + nScreenNum + "\r\n";
                        szContent += ("SortType=" + this.comboBox_sorttype.SelectedIndex) + "\r\n";
                        szContent += ("CaptureRoll=0\r\n");

                        int i = 0;
                        String macAddress2;
                        // Entries follow list order, but each disp number comes from the row's
                        // screen text and not from its position in the list.
                        foreach (ListViewItem l in listView_group.Items)
                        {
                            if (l.Text.StartsWith(c_szScreenMachineStr))
                            {
                                macAddress2 = l.SubItems[c_nlistView_group_mac_loc].Text.ToLower();
                                // A trailing "-1" to "-4" after the 17-character MAC is lowered by
                                // one, so a 1-based suffix becomes 0-based. For example, "...-2"
                                // becomes "...-1". Any other ending is written unchanged.
                                if (macAddress2.EndsWith("-4"))
                                {
                                    macAddress2 = macAddress2.Substring(0, 17) + "-3";
                                }
                                else if (macAddress2.EndsWith("-3"))
                                {
                                    macAddress2 = macAddress2.Substring(0, 17) + "-2";
                                }
                                else if (macAddress2.EndsWith("-2"))
                                {
                                    macAddress2 = macAddress2.Substring(0, 17) + "-1";
                                }
                                else if (macAddress2.EndsWith("-1"))
                                {
                                    macAddress2 = macAddress2.Substring(0, 17) + "-0";
                                }

                                // The screen number after the prefix becomes a 0-based disp index.
                                // For example, prefix + "03" gives disp2.
                                i = Convert.ToInt32(l.Text.Substring(c_szScreenMachineStr.Length)) - 1;
                                if(i == 0 && checkBox_sync.Checked)
                                {
                                    // The row for the first screen also supplies the master line,
                                    // written as the bare 17-character MAC without the channel
                                    // suffix.
                                    szContent = szContent + "master=" + macAddress2.Substring(0, 17) + "\r\n";
                                }
                                szContent = szContent + "disp" + i + "=" + macAddress2 + "\r\n";
                            }
                        }
                        szContent += "\r\n";
                    }
                    else if (g_nTotal1tuo4ChannelNum == 0)
                    {
                        szContent += "\r\n[capture]\r\nLayout_XCnt=";
                        szContent += ((this.comboBox_buju02.SelectedIndex) + 1).ToString() + "\r\n";
                        szContent += "Layout_YCnt=";
                        szContent += ((this.comboBox_buju01.SelectedIndex) + 1).ToString() + "\r\n";
                        // Both states write TotalNum and SortType. Only the other state goes on to
                        // list the master and disp lines.
                        if (g_nRoomMachineState == c_nRoomStateOneMasterAssigned)
                        {
                            szContent += "TotalNum=" + nScreenNum + "\r\n";
                            szContent += "SortType=" + this.comboBox_sorttype.SelectedIndex + "\r\n";
                        }
                        else if (g_nRoomMachineState != c_nRoomStateOneMasterAssigned)
                        {
                            szContent += "TotalNum=" + nScreenNum + "\r\n";
                            szContent += "SortType=" + this.comboBox_sorttype.SelectedIndex + "\r\n";
                            int i = 0;
                            int j = 0;
                            String macAddress2;
                            foreach (ListViewItem l in listView_group.Items)
                            {
                                if (l.Text.Equals(c_szMasterMachineStr))
                                {
                                    // The master line uses the whole lowercased MAC cell, and its
                                    // suffix is not shifted.
                                    szContent = szContent + "master=" + l.SubItems[c_nlistView_group_mac_loc].Text.ToLower() + "\r\n";
                                }
                                else if (l.Text.StartsWith(c_szScreenMachineStr))
                                {
                                    macAddress2 = l.SubItems[c_nlistView_group_mac_loc].Text.ToLower();
                                    if (macAddress2.EndsWith("-4"))
                                    {
                                        macAddress2 = macAddress2.Substring(0, 17) + "-3";
                                    }
                                    else if (macAddress2.EndsWith("-3"))
                                    {
                                        macAddress2 = macAddress2.Substring(0, 17) + "-2";
                                    }
                                    else if (macAddress2.EndsWith("-2"))
                                    {
                                        macAddress2 = macAddress2.Substring(0, 17) + "-1";
                                    }
                                    else if (macAddress2.EndsWith("-1"))
                                    {
                                        macAddress2 = macAddress2.Substring(0, 17) + "-0";
                                    }

                                    i = Convert.ToInt32(l.Text.Substring(c_szScreenMachineStr.Length)) - 1;
                                    // When a screen row names a capture channel in its capture
                                    // column, that channel is converted to a 0-based index j. If j
                                    // differs from the screen index, "-capture:j" is added. For
                                    // example, screen 02 taking capture 03 writes
                                    // "disp1=<mac>-capture:2".
                                    if (l.SubItems[c_nlistView_group_capture_loc].Text.StartsWith(c_szCaptureMachineStr))
                                    {
                                        j = Convert.ToInt32(l.SubItems[c_nlistView_group_capture_loc].Text.Substring(c_szCaptureMachineStr.Length)) - 1;
                                        if (i == j)
                                        {
                                            szContent = szContent + "disp" + i + "=" + macAddress2 + "\r\n";
                                        }
                                        else
                                        {
                                            szContent = szContent + "disp" + i + "=" + macAddress2 + "-capture:" + j + "\r\n";
                                        }
                                    }
                                    else
                                    {
                                        if (i == 0 && checkBox_sync.Checked)
                                        {
                                            szContent = szContent + "master=" + macAddress2.Substring(0, 17) + "\r\n";
                                        }
                                        szContent = szContent + "disp" + i + "=" + macAddress2 + "\r\n";
                                    }
                                }
                            }
                            szContent += "\r\n";
                        }
                    }

                    // All content is built in memory first and written in a single call, so a
                    // check that fails above leaves no partial file. The only exception is an
                    // exception thrown while building the string.
                    sw.Write(szContent); //写入Text
                    sw.Flush();
                }

                // The file is read back only after the writer has been disposed, so the length and
                // md5 handed to SocketFilePut match what is on disk. A null result means nothing
                // is sent.
                RecvFileArray machConfigStrs = this.GetInfoFromFile(szConfigFullName);
                if (machConfigStrs != null)
                {
                    if (checkBox_sync.Checked && (this.listView_group.Items.Count != 0))
                    {
                        // comboBox_sync entry 0 is skipped, and every later entry is used as a
                        // target address. An empty listView_group falls through to the master-only
                        // send.
                        for (int i = 1; i < this.comboBox_sync.Items.Count; i++)
                        {
                            SocketFilePut(this.comboBox_sync.Items[i].ToString(), 
                                machConfigStrs.length, machConfigStrs.md5,
                                szConfigFullName, 0, c_szMergeSetupFileName);
                        }
                    }
                    else
                    {
                        // Outside sync mode the file goes only to g_szMasterIp, under the remote
                        // name c_szMergeSetupFileName.
                        SocketFilePut(this.g_szMasterIp, 
                            machConfigStrs.length, machConfigStrs.md5,
                            szConfigFullName, 0, c_szMergeSetupFileName);
                    }
                }
            }
        }
        /// <summary>
        /// Runs ServerInit when the form loads.
        /// </summary>
        private void Server_Load(object sender, EventArgs e)
        {
            ServerInit();
        }

        /// <summary>
        /// Returns the last path segment of a folder to use as the remote subfolder. With
        /// bFolderFlag the argument is already a folder, and otherwise its directory is used. For
        /// example, "D:\movies\a.mp4" gives "movies". With bCreateFolderFlag the name is returned
        /// as is. Without it, the name is returned only if listView_boardfile already has a "目录"
        /// row with that name in its second column, and "" is returned otherwise.
        /// </summary>
        private string GetUploadFolder(string szFileName, bool bFolderFlag, bool bCreateFolderFlag)
        {
            string strFolder;
            if (bFolderFlag)
            {
                strFolder = szFileName;
            }
            else
            {
                strFolder = Path.GetDirectoryName(szFileName);
            }
            // A directory ending in a backslash, such as "D:\" for "D:\a.mp4", has no segment to
            // use, so no subfolder is given.
            if (strFolder.EndsWith("\\"))
            {
                return "";
            }
            int i = strFolder.LastIndexOf("\\");
            strFolder = strFolder.Substring(i + 1);
            if (bCreateFolderFlag)
            {
                return strFolder;
            }

            bool bFlag = false;
            foreach (ListViewItem l in listView_boardfile.Items)
            {
                if (l.Text.Equals("目录") && l.SubItems[1].Text.Equals(strFolder))
                {
                    bFlag = true;
                    break;
                }
            }
            if (bFlag)
            {
                return strFolder;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取文本框里的机顶盒路径，看在哪个子目录。
        /// </summary>
        /// <returns>0是无效路径，1是默认路径，2是merge路径，3是video路径，4是picture路径，5是upgrade路径，6是通配符视频路径</returns>
        private int ValidTextBoxBoardFile()
        {
            String szStorageBeginStr = "/storage/", szStorageVideoStr = "/video";
            if (textBox_boardfile_path.Text.Equals("/data/video")) {
                return c_nPathTypeVideo;// video路径
            }
            if (textBox_boardfile_path.Text.Equals("/data/picture")) {
                return c_nPathTypePic;// picture路径
            }
            if (textBox_boardfile_path.Text.Equals("/data/upgrade")) {
                return c_nPathTypeUpgrade;// upgrade路径
            }
            if (textBox_boardfile_path.Text.Equals("/data/merge")) {
                return c_nPathTypeMerge;// merge路径
            }
            if (textBox_boardfile_path.Text.Equals("/storage")) {
                return c_nPathTypeStorage;// 默认路径
            }
            if (textBox_boardfile_path.Text.StartsWith("/data/video/") ||
                textBox_boardfile_path.Text.StartsWith("/data/picture/")) {
                return c_nPathTypeCustomerFile;// video通配符路径
            }
            if (!textBox_boardfile_path.Text.StartsWith("/storage")) {
                return c_nPathTypeError;// 无效路径
            }

            // The loop walks the type codes from c_nPathTypeVideo through c_nPathTypeUpgrade and
            // gives each its suffix. A path ending in one of these suffixes returns that type.
            for (int i = c_nPathTypeVideo; i <= c_nPathTypeUpgrade; i++)
            {
                if (i == c_nPathTypeVideo) {
                    szStorageVideoStr = "/video";
                }
                else if (i == c_nPathTypePic) {
                    szStorageVideoStr = "/picture";
                }
                else if (i == c_nPathTypeUpgrade) {
                    szStorageVideoStr = "/upgrade";
                }

                if (textBox_boardfile_path.Text.EndsWith(szStorageVideoStr))
                {
                    // The storage name is the text between "/storage/" and the suffix. For
                    // example, in "/storage/usb1/video" the positions are 0 and 14, so the length
                    // is 14-0-9=5 and the name is "usb1". For "/storage/video" the length is
                    // 8-0-9=-1, and the path is refused.
                    int nMediaStoragePre = textBox_boardfile_path.Text.IndexOf(szStorageBeginStr);
                    int nMediaStoragePos = textBox_boardfile_path.Text.IndexOf(szStorageVideoStr);
                    if (nMediaStoragePos - nMediaStoragePre - szStorageBeginStr.Length <= 0)
                    {
                        return c_nPathTypeError;
                    }
                    string szStorageName = textBox_boardfile_path.Text.Substring(
                        nMediaStoragePre + szStorageBeginStr.Length, 
                        (nMediaStoragePos - nMediaStoragePre - szStorageBeginStr.Length));
                    // A storage name containing "/", as in "/storage/a/b/video", is refused, so
                    // only one level under /storage is accepted.
                    if (szStorageName.IndexOf("/") != -1)
                    {
                        return c_nPathTypeError;
                    }
                    // The first valid storage name is kept in g_szStorageName, and later paths do
                    // not replace it.
                    if (string.IsNullOrEmpty(this.g_szStorageName))
                    {
                        this.g_szStorageName = szStorageName;
                    }
                    return i;
                }
            }
            // Deeper paths such as "/storage/usb1/video/clips" fall through the suffix loop and
            // are classed as the customer-file type here.
            if (textBox_boardfile_path.Text.IndexOf("/video/") != -1 ||
                textBox_boardfile_path.Text.IndexOf("/picture/") != -1)
            {
                return c_nPathTypeCustomerFile; //差是视频的通配符/video/或视频的通配符/picture/
            }
            else
            {
                return c_nPathTypeError;
            }
        }

        /// <summary>
        /// Adds one picked local file to listView_computerfile. It needs an online master and a
        /// path type above c_nPathTypeStorage.
        /// </summary>
        private void button_selectfile_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.g_szMasterIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }
            // Any type code not above c_nPathTypeStorage is refused. If the path box is empty,
            // under /data or "/", it is reset to "/storage" and button_boardfile_up_Click is
            // called on it.
            if (c_nPathTypeStorage >= this.g_nBoardFilePathType)
            {
                MessageBox.Show("请把路径设成U盘的video目录，以/storage/开头，或设成/data/video！", "警告！");
                if (string.IsNullOrEmpty(textBox_boardfile_path.Text) ||
                    textBox_boardfile_path.Text.StartsWith("/data") || textBox_boardfile_path.Text.Equals("/"))
                {
                    textBox_boardfile_path.Text = "/storage";
                    button_boardfile_up_Click(this, null);
                }
                return;
            }

            // The dialog filter follows the path type, and the upgrade type allows every file.
            // Types not listed here keep whatever filter the dialog already has.
            if (c_nPathTypeVideo == this.g_nBoardFilePathType)
            {
                ofd.Filter = "视频、图片、文档|*.avi;*.mkv;*.mp4;*.mpeg;*.mpg;*.mov;*.ts;*.pst;*.vob;*.wmv;*.cmv;*.jpg;*.bmp;*.png;*.txt";
            }
            else if (c_nPathTypeUpgrade == this.g_nBoardFilePathType)
            {
                ofd.Filter = "";
            }
            else if (c_nPathTypeMerge == this.g_nBoardFilePathType)
            {
                ofd.Filter = "图片、文档|*.jpg;*.png;*.txt";
            }
            else if (c_nPathTypePic == this.g_nBoardFilePathType)
            {
                ofd.Filter = "图片、文档|*.jpg;*.bmp;*.png;*.txt";
            }
            if (this.ofd.ShowDialog() == DialogResult.OK)
            {
                string szFileName = Path.GetFileName(this.ofd.FileName);
                // Names containing any character that GetFileNameValid rejects are skipped with no
                // message.
                if (!GetFileNameValid(szFileName))
                {
                    return;
                }
                if (c_nPathTypeUpgrade == this.g_nBoardFilePathType)
                {
                    // For upgrade, the name must start with one of these prefixes and must not end
                    // in .md5. Otherwise the file is dropped silently.
                    if (!szFileName.StartsWith("myclient") &&
                        !szFileName.StartsWith("mergeapp") &&
                        !szFileName.StartsWith("mergenetd") &&
                        !szFileName.StartsWith("permit.lic") &&
                        !szFileName.StartsWith("permit.list_") &&
                        !szFileName.StartsWith("mergeweb") &&
                        !szFileName.StartsWith("mergepad.apk") &&
                        !szFileName.StartsWith("merge_upgrade"))
                    {
                        return;
                    }
                    if (szFileName.EndsWith(".md5"))
                    {
                        return;
                    }
                }
                else if (c_nPathTypeMerge == this.g_nBoardFilePathType)
                {
                    // In the merge folder, .jpg and .png files must start with merge_mask, and
                    // .txt files must be one of four fixed names. Other extensions are not checked
                    // here.
                    if (szFileName.EndsWith(".jpg") || szFileName.EndsWith(".png"))
                    {
                        if (!szFileName.StartsWith("merge_mask"))
                        {
                            return;
                        }
                    }
                    else if (szFileName.EndsWith(".txt"))
                    {
                        if (!szFileName.Equals("merge_scene.txt") &&
                            !szFileName.Equals("merge_cmd.txt") &&
                            !szFileName.Equals("merge_alpha.txt") &&
                            !szFileName.Equals("merge_setup.txt"))
                        {
                            return;
                        }
                    }
                }
                else if (c_nPathTypePic == this.g_nBoardFilePathType)
                {
                    int val = -1;
                    // Picture names must be a whole number before the extension. For example,
                    // "000001.jpg" passes and "a1.jpg" is refused with a message.
                    if (!(Int32.TryParse(Path.GetFileNameWithoutExtension(szFileName), out val)))
                    {
                        MessageBox.Show("上传文件请以数字命名，比如000001.jpg、300001.txt！", "警告！");
                        return;
                    }
                }

                string szFolder = "";
                // Only video uploads get a remote subfolder, and it comes from GetUploadFolder
                // with the create-folder box deciding whether the folder must already exist.
                if (c_nPathTypeVideo == this.g_nBoardFilePathType) //视频文件要处理是否建文件夹
                {
                    szFolder = GetUploadFolder(this.ofd.FileName, false, checkBox_createfolder.Checked);
                }

                foreach (ListViewItem l in listView_computerfile.Items)
                {
                    // A local path that is already listed is ignored, so one file appears at most
                    // once in listView_computerfile.
                    if (l.Text.Equals(this.ofd.FileName)) //已有
                    {
                        return;
                    }
                }

                ListViewItem item = new ListViewItem();
                item.Text = this.ofd.FileName;
                item.SubItems.Add(szFolder);
                // Name holds the remote target folder with a trailing slash. For example,
                // "/data/video" plus folder "movies" gives "/data/video/movies/". UploadFile later
                // adds the file name to it.
                item.Name = (textBox_boardfile_path.Text + "/");
                if (!string.IsNullOrEmpty(szFolder))
                {
                    item.Name = item.Name + szFolder + "/";
                }

                // Tag holds the target address. It is the comboBox_sync text when that box is
                // visible and has entries, and g_szMasterIp otherwise. The text "全部" is expanded
                // by button_upload_Click.
                if (comboBox_sync.Visible && comboBox_sync.Items.Count != 0)
                {
                    item.Tag = comboBox_sync.Text;
                }
                else
                {
                    item.Tag = this.g_szMasterIp;
                }
                listView_computerfile.Items.Add(item);
            }
        }

        /// <summary>
        /// Each call starts another background polling thread and stores it in tUploadFileThread.
        /// The thread reads the head of listView_uploadfile every 100 ms and sends it if it is
        /// still pending. The item stays in the queue until RemoveListViewComputer or one of the
        /// drop paths below removes it, so later items wait behind it.
        /// </summary>
        private void UploadFile()
        {
            this.tUploadFileThread = new Thread(() =>
            {
                string szTargetFolder = null;
                string szFileName = null;
                string szFileIp = null;
                string szFileState = null;
                while (true)
                {
                    if (this.listView_uploadfile.Items.Count == 0)
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    {
                        // The count above is read off the UI thread and a finish report can
                        // empty the queue after it, so the head is read with its own check.
                        ListViewItem item = null;
                        this.Invoke(new MethodInvoker(() => item = this.listView_uploadfile.Items.Count == 0 ? null : this.listView_uploadfile.Items[0]));
                        if (item == null)
                        {
                            continue;
                        }
                        szFileName = item.Text;
                        szFileState = item.SubItems[1].Text;
                        szTargetFolder = item.Name;
                        szFileIp = item.Tag.ToString();

                        // c_nMaxClientConnectNum means no connected client matches this address, so
                        // the item is dropped instead of blocking the queue.
                        int i = this.GetClientConnectInfo(szFileIp, true);
                        if (i == c_nMaxClientConnectNum)
                        {
                            this.Invoke(new MethodInvoker(() => this.listView_uploadfile.Items.Remove(item)));
                            continue;
                        }
                        else
                        {
                            // Marks the client as busy uploading. RemoveListViewComputer clears
                            // the mark when no queued item is left for this client.
                            this.ClientInfos[i].bOwnUploadFlag = true;
                        }

                        // Only pending items are sent. Once an item is marked "传递中" the loop just
                        // sleeps until it leaves the queue. If SocketFilePut returns 0, the status
                        // stays pending and the send is tried again on the next pass.
                        if (szFileState.Equals("待传递"))
                        {
                            RecvFileArray recvFile = this.GetInfoFromFile(szFileName);
                            if (szFileIp == null || recvFile == null)
                            {
                                this.Invoke(new MethodInvoker(() => this.listView_uploadfile.Items.Remove(item)));
                                continue;
                            }
                            else
                            {
                                // The remote name is the target folder plus the local file name,
                                // ending in a null character. For example, "/data/video/movies/"
                                // and "C:\m\a.mp4" give "/data/video/movies/a.mp4\0".
                                int flag = this.SocketFilePut(szFileIp, recvFile.length, recvFile.md5, szFileName, 0,
                                     szTargetFolder + Path.GetFileName(szFileName) + "\0");
                                if (flag != 0)
                                {
                                    this.Invoke(new MethodInvoker(() => item.SubItems[1].Text = "传递中"));
                                }
                            }
                        }
                    }
                    Thread.Sleep(100);
                }
            });
            this.tUploadFileThread.IsBackground = true;
            this.tUploadFileThread.Start();
        }
        /// <summary>
        /// Runs on the UI thread and removes the queue head only if its local path equals the file
        /// that client nNum last reported in szOwnSendComputeFileName. Otherwise it changes
        /// nothing.
        /// </summary>
        private void RemoveListViewComputer(int nNum)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if (listView_uploadfile.Items.Count == 0)
                {
                    return;
                }

                if (this.listView_uploadfile.Items[0].Text.Equals(this.ClientInfos[nNum].szOwnSendComputeFileName))
                {
                    this.listView_uploadfile.Items.RemoveAt(0);

                    // The client is marked idle once no queued item is for it.
                    if (!this.listView_uploadfile.Items.Cast<ListViewItem>().Any(it => it.Tag.ToString().Equals(this.ClientInfos[nNum].szOwnIp)))
                    {
                        this.ClientInfos[nNum].bOwnUploadFlag = false;
                    }

                    // When the queue is empty, the box listing for the current path is requested
                    // again, showing the new files.
                    if (this.listView_uploadfile.Items.Count == 0)
                    {
                        this.SocketFileLoadList(this.ClientInfos[nNum].szOwnIp, 0,
                            this.textBox_boardfile_path.Text, 0);
                    }
                }
            }));
        }

        /// <summary>
        /// Moves every row of listView_computerfile into the upload queue and empties the list. It
        /// is refused while g_nGetSetupFileFileNum is nonzero or no master is online.
        /// </summary>
        private void button_upload_Click(object sender, EventArgs e)
        {
            if (this.g_nGetSetupFileFileNum != 0)
            {
                MessageBox.Show("获取配置中，请等待！", "提示！");
                return;
            }
            if (string.IsNullOrEmpty(this.g_szMasterIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }

            int i = 0;
            int count = listView_computerfile.Items.Count;
            if (count != 0)
            {
                ListViewItem itemOnList = null;
                bool bAdd = true;
                // The rows are walked from last to first, so RemoveAt(i - 1) never shifts a row
                // that has not been visited yet.
                for (i = count; i != 0; i--)
                {
                    itemOnList = listView_computerfile.Items[i - 1];
                    bAdd = true;
                    // A local path already in the queue for any target is not queued again, but
                    // its row is still removed from the list below.
                    foreach (ListViewItem l in this.listView_uploadfile.Items)
                    {
                        if (l.Text.Equals(itemOnList.Text))
                        {
                            bAdd = false;
                            break;
                        }
                    }
                    if (bAdd)
                    {
                        // A "全部" target becomes one queue item for each non-empty comboBox_sync
                        // entry from index 1 onward, all sharing the same file and remote folder.
                        if (itemOnList.Tag.Equals("全部"))
                        {
                            for (int j = 1; j < this.comboBox_sync.Items.Count; j++)
                            {
                                if (!string.IsNullOrEmpty(this.comboBox_sync.Items[j].ToString()))
                                {
                                    ListViewItem item0 = new ListViewItem();
                                    item0.Text = itemOnList.Text;
                                    item0.SubItems.Add("待传递");
                                    item0.Name = itemOnList.Name;
                                    item0.Tag = this.comboBox_sync.Items[j].ToString();
                                    this.listView_uploadfile.Items.Add(item0);
                                }
                            }
                        }
                        else
                        {
                            ListViewItem item = new ListViewItem();
                            item.Text = itemOnList.Text;
                            item.SubItems.Add("待传递");
                            item.Name = itemOnList.Name;
                            item.Tag = itemOnList.Tag;
                            this.listView_uploadfile.Items.Add(item);
                        }
                    }
                    // Each visited row is removed whether or not it was queued.
                    listView_computerfile.Items.RemoveAt(i - 1);
                }
            }
        }

        #region 上传文件列表
        /* 界面系统目录全选 */
        private void ListViewSelectall(ListView ListViewSelect)
        {
            foreach (ListViewItem l in ListViewSelect.Items)
            {
                l.Checked = true;
            }
        }
        /// <summary>
        /// Flips the check mark of each row.
        /// </summary>
        private void ListViewSelectopposite(ListView ListViewSelect)
        {
            foreach (ListViewItem l in ListViewSelect.Items)
            {
                if (l.Checked)
                {
                    l.Checked = false;
                }
                else
                {
                    l.Checked = true;
                }
            }
        }
        /// <summary>
        /// g_nOperateFlag counts the press sequence select-all, invert, select-all, invert.
        /// Select-all moves it from 0 to 1 or from 2 to 3. Pressing it at 1 or 3 resets the count
        /// to 0 and clears g_bOperateFlag.
        /// </summary>
        private void Button_uploadselectall_Click(object sender, EventArgs e)
        {
            if (this.g_nOperateFlag == 0 || this.g_nOperateFlag == 2)
            {
                this.g_nOperateFlag++;
            }
            else
            {
                this.g_nOperateFlag = 0;
                this.g_bOperateFlag = false;
            }
            this.ListViewSelectall(this.listView_computerfile);
        }
        private void Button_uploadselectoppo_Click(object sender, EventArgs e)
        {
            // An invert press at 1 or 3 advances the count. Reaching 4 completes the sequence,
            // which sets g_bOperateFlag and restarts the count at 0. Any invert press out of order
            // resets both.
            if (this.g_nOperateFlag == 1 || this.g_nOperateFlag == 3)
            {
                this.g_nOperateFlag++;
                if (g_nOperateFlag == 4)
                {
                    this.g_nOperateFlag = 0;
                    this.g_bOperateFlag = true;
                }
            }
            else
            {
                this.g_nOperateFlag = 0;
                this.g_bOperateFlag = false;
            }
            this.ListViewSelectopposite(this.listView_computerfile);
        }

        /* 判断文件名是否合法 */
        private Boolean GetFileNameValid(String n)
        {
            // Returns false if the name contains any of the listed characters: brackets,
            // parentheses, braces, space, ampersand, backquote, quote, percent, path separators,
            // colon, wildcards, double quote, angle brackets or pipe. An empty name passes.
            if (n.IndexOf("[") != -1 || n.IndexOf("]") != -1 || n.IndexOf(" ") != -1 || n.IndexOf("&") != -1)
            {
                return false;
            }
            if (n.IndexOf("(") != -1 || n.IndexOf(")") != -1 || n.IndexOf("{") != -1 || n.IndexOf("}") != -1)
            {
                return false;
            }
            if (n.IndexOf("`") != -1 || n.IndexOf("'") != -1 || n.IndexOf("%") != -1)
            {
                return false;
            }
            if (n.IndexOf("\\") != -1 || n.IndexOf("/") != -1 || n.IndexOf(":") != -1 || n.IndexOf("*") != -1)
            {
                return false;
            }
            if (n.IndexOf("?") != -1 || n.IndexOf("\"") != -1 || n.IndexOf("<") != -1 || n.IndexOf(">") != -1 || n.IndexOf("|") != -1)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds the files of a picked local folder to listView_computerfile, under the same master
        /// and path-type checks as button_selectfile_Click.
        /// </summary>
        private void Button_openfolder_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.g_szMasterIp))
            {
                MessageBox.Show("主控不在线！", "提示！");
                return;
            }
            if (c_nPathTypeStorage >= this.g_nBoardFilePathType)
            {
                MessageBox.Show("请把路径设成U盘的video目录，以/storage/开头！", "警告！");
                if (string.IsNullOrEmpty(textBox_boardfile_path.Text) ||
                    textBox_boardfile_path.Text.StartsWith("/data") || textBox_boardfile_path.Text.Equals("/"))
                {
                    textBox_boardfile_path.Text = "/storage";
                    button_boardfile_up_Click(this, null);
                }
                return;
            }

            if (this.fbd.ShowDialog() == DialogResult.OK)
            {
                // This local szDirectory hides the form field of the same name that
                // button_setup_over_Click uses.
                string szDirectory = this.fbd.SelectedPath;
                string ext;
                string szFileName;
                Boolean bAdd;

                // With a folder named "video" and the video path type, each immediate subfolder is
                // also scanned, one level deep. Its files get that subfolder's name as their
                // remote folder.
                if (szDirectory.EndsWith("\\video") && this.g_nBoardFilePathType == c_nPathTypeVideo)// 是video子目录
                {
                    string[] szDirectories = Directory.GetDirectories(szDirectory);
                    foreach (string sd in szDirectories)
                    {
                        string[] szFileEntries = Directory.GetFiles(sd);
                        string szFolder = this.GetUploadFolder(sd, true, checkBox_createfolder.Checked);
                        foreach (string l in szFileEntries)
                        {
                            bAdd = false;
                            szFileName = Path.GetFileName(l);
                            // Extensions are lowercased, so ".MP4" matches ".mp4".
                            ext = Path.GetExtension(szFileName).ToLower();
                            if (ext.Equals(".3gp"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".avi"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".mkv"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".mp4"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".mpeg"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".mpg"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".mov"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".ts"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".pst"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".vob"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".wmv"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".jpg"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".bmp"))
                            {
                                bAdd = true;
                            }
                            else if (ext.Equals(".png"))
                            {
                                bAdd = true;
                            }

                            if (bAdd)
                            {
                                bAdd = GetFileNameValid(szFileName);
                            }

                            if (bAdd)
                            {
                                foreach (ListViewItem l2 in listView_computerfile.Items)
                                {
                                    if (l2.Text.Equals(l))
                                    {
                                        bAdd = false;
                                        break;
                                    }
                                }
                            }

                            if (bAdd)
                            {
                                ListViewItem item = new ListViewItem();
                                item.Text = l;
                                item.SubItems.Add(szFolder);
                                item.Name = (textBox_boardfile_path.Text + "/");
                                if (!string.IsNullOrEmpty(szFolder))
                                {
                                    item.Name = item.Name + szFolder + "/";
                                }
                                if (comboBox_sync.Visible && comboBox_sync.Items.Count != 0)
                                {
                                    item.Tag = comboBox_sync.Text;
                                }
                                else
                                {
                                    item.Tag = this.g_szMasterIp;
                                }
                                listView_computerfile.Items.Add(item);
                            }
                        }
                    }
                }

                // The selected folder's own files use its own name as the remote folder, through
                // GetUploadFolder.
                string szFolder2 = GetUploadFolder(szDirectory, true, checkBox_createfolder.Checked);

                string[] szFiles = Directory.GetFiles(szDirectory);
                foreach (string szFile in szFiles)
                {
                    bAdd = false;
                    szFileName = Path.GetFileName(szFile);
                    ext = Path.GetExtension(szFileName).ToLower();
                    // Each path type allows its own set of files. Video uses a fixed extension
                    // list, upgrade uses name prefixes without .md5, merge uses exact names, and
                    // picture uses numeric names. Any other type adds nothing.
                    if (this.g_nBoardFilePathType == c_nPathTypeVideo)//跳转视频
                    {
                        if (ext.Equals(".3gp"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".avi"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".mkv"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".mp4"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".mpeg"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".mpg"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".mov"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".ts"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".pst"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".vob"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".wmv"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".jpg"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".bmp"))
                        {
                            bAdd = true;
                        }
                        else if (ext.Equals(".png"))
                        {
                            bAdd = true;
                        }
                    }
                    else if (this.g_nBoardFilePathType == c_nPathTypeUpgrade)//升级文件上传
                    {
                        if (szFileName.EndsWith(".md5"))
                        {
                            continue;
                        }
                        if (szFileName.StartsWith("myclient"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.StartsWith("mergeapp"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.StartsWith("mergenetd"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.StartsWith("permit.lic"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.StartsWith("mergeweb"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.StartsWith("mergepad.apk"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.StartsWith("merge_upgrade"))
                        {
                            bAdd = true;
                        }
                    }
                    else if (this.g_nBoardFilePathType == c_nPathTypeMerge)
                    {
                        if (szFileName.Equals("merge_mask.png"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.Equals("merge_scene.txt"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.Equals("merge_cmd.txt"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.Equals("merge_alpha.txt"))
                        {
                            bAdd = true;
                        }
                        else if (szFileName.Equals("merge_setup.txt"))
                        {
                            bAdd = true;
                        }
                    }
                    else if (c_nPathTypePic == this.g_nBoardFilePathType)
                    {
                        if (ext.Equals(".jpg") || ext.Equals(".bmp") || ext.Equals(".png") || ext.Equals(".txt"))
                        {
                            int val = -1;
                            if (!(Int32.TryParse(Path.GetFileNameWithoutExtension(szFileName), out val)))
                            {
                                // A message box appears for every non-numeric picture file in the
                                // folder, and the file is skipped.
                                MessageBox.Show("上传文件请以数字命名，比如000001.jpg、300001.txt！", "警告！");
                            }
                            else
                            {
                                bAdd = true;
                            }
                        }
                    }
                    if (bAdd)
                    {
                        bAdd = GetFileNameValid(szFileName);
                    }

                    if (bAdd)
                    {
                        // A local path already listed is not added again.
                        foreach (ListViewItem l in listView_computerfile.Items)
                        {
                            if (l.Text.Equals(szFile))
                            {
                                bAdd = false;
                                break;
                            }
                        }
                    }

                    if (bAdd)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = szFile;
                        item.SubItems.Add(szFolder2);
                        item.Name = (textBox_boardfile_path.Text + "/");
                        if (!string.IsNullOrEmpty(szFolder2))
                        {
                            item.Name = item.Name + szFolder2 + "/";
                        }
                        // Files from the selected folder always target g_szMasterIp, whatever
                        // comboBox_sync shows.
                        item.Tag = this.g_szMasterIp;
                        listView_computerfile.Items.Add(item);
                    }
                }
            }
        }

        private void Button_uploaddel_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ListView.CheckedIndexCollection indices = this.listView_computerfile.CheckedIndices;
            int i;
            int count = indices.Count;
            // Checked rows are removed from the highest checked index down. Each removal therefore
            // leaves the lower indices still to be used unchanged.
            for (i = count; i != 0; i--)
            {
                this.listView_computerfile.Items.RemoveAt(indices[i - 1]);
            }
        }
        #endregion
    }
}
